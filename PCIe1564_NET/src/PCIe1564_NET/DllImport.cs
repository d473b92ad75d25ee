/*
 * Declares the entry points of the native board library and the delegate type it calls back on
 * interrupts. Every import except pc_PCIe1564_GetLastError returns a 16-bit status, which PCIe1564
 * widens to Int32; OpenBoard and GetBoardCount treat any nonzero status as failure. Most functions
 * take a device handle written by one of the two Open functions. GetNumberOfBoards,
 * GetBoardInformation, GetBoardRevision and GetDLLVersion need no handle, so they work before any
 * board is opened. Values come back through out parameters. The callback is declared Cdecl, while
 * the imports keep the default DllImport calling convention.
 */
using System;
using System.Runtime.InteropServices;

namespace PCIe1564_NET
{
    /// <summary>
    /// Has no state: it holds only static extern declarations and the callback delegate type, so
    /// all per-board state lives with the caller.
    /// </summary>
    public class DllImport
    {
        #region Public Methods

        // General Library Functions
        [DllImport("PCIe1564.dll")]
        public static extern Int16 i_PCIe1564_GetNumberOfBoards(out byte pb_NbrOfBoards);
        /// <summary>
        /// Works by board index, before opening. The caller allocates pc_Identifier with at least
        /// dw_IdentifierStringSize bytes, and [Out] makes the marshaler copy what the native side
        /// writes back into that array. The four base addresses and the interrupt line return
        /// through the out parameters.
        /// </summary>
        [DllImport("PCIe1564.dll")]
        public static extern Int16 i_PCIe1564_GetBoardInformation(byte b_BoardIndex, UInt32 dw_IdentifierStringSize, [Out] byte[] pc_Identifier, out UInt32 pdw_UINumber, out UInt32 pdw_DeviceNumber, out UInt32 pdw_BusNumber, out UInt32 pdw_BaseAddress0, out UInt32 pdw_BaseAddress1, out UInt32 pdw_BaseAddress2, out UInt32 pdw_BaseAddress3, out byte pb_Interrupt);
        /// <summary>
        /// The index is a byte, so only 0 to 255 can be passed; OpenBoard checks the index against
        /// the board count before it casts.
        /// </summary>
        [DllImport("PCIe1564.dll")]
        public static extern Int16 i_PCIe1564_OpenBoardViaIndex(byte b_BoardIndex, out IntPtr ph_DeviceHandle);
        /// <summary>
        /// The identifier bytes are passed as a pointer to the array's first element, and the
        /// handle returns through the out parameter.
        /// </summary>
        [DllImport("PCIe1564.dll")]
        public static extern Int16 i_PCIe1564_OpenBoardViaIdentifier(byte[] pc_Identifier, out IntPtr ph_DeviceHandle);
        /// <summary>
        /// Called both by PCIe1564.Close and by its finalizer. Close suppresses the finalizer, so
        /// the wrapper closes a handle only once.
        /// </summary>
        [DllImport("PCIe1564.dll")]
        public static extern Int16 i_PCIe1564_CloseBoard(IntPtr h_DeviceHandle);
        /// <summary>
        /// Needs no handle. The driver version, declared next, does need an open device handle.
        /// </summary>
        [DllImport("PCIe1564.dll")]
        public static extern Int16 i_PCIe1564_GetDLLVersion(out Int32 pdw_Version);
        [DllImport("PCIe1564.dll")]
        public static extern Int16 i_PCIe1564_GetDeviceDriverVersion(IntPtr h_DeviceHandle, out Int32 pdw_Version);
        /// <summary>
        /// Declared as IntPtr rather than string, so the marshaler never tries to free the native
        /// buffer. The wrapper turns the pointer into a managed string with
        /// Marshal.PtrToStringAnsi.
        /// </summary>
        [DllImport("PCIe1564.dll")]
        public static extern IntPtr pc_PCIe1564_GetLastError(IntPtr h_DeviceHandle);

        // Interrupt Functions Prototypes
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate void InterruptFunctionEventHandler(IntPtr handle, byte overflow, UInt32 source, UInt32 mask, IntPtr args, UInt32 argsSize);
        /// <summary>
        /// FunctionPtr marshaling hands the native side a raw function pointer that does not keep
        /// the delegate alive, so the caller must keep its own reference until
        /// ResetBoardIntRoutine. In the callback, overflow is nonzero on FIFO overflow, source is a
        /// bit mask, and args points to argsSize 32-bit words, as the wrapper reads them.
        /// </summary>
        [DllImport("PCIe1564.dll")]
        public static extern Int16 i_PCIe1564_SetBoardIntRoutine(IntPtr h_DeviceHandle, [MarshalAs(UnmanagedType.FunctionPtr)] InterruptFunctionEventHandler interruptFunction);
        /// <summary>
        /// Unregisters the callback. PCIe1564.Close calls this before closing the handle.
        /// </summary>
        [DllImport("PCIe1564.dll")]
        public static extern Int16 i_PCIe1564_ResetBoardIntRoutine(IntPtr h_DeviceHandle);

        // Board Functions
        [DllImport("PCIe1564.dll")]
        public static extern Int16 i_PCIe1564_GetBoardRevision(byte b_BoardIndex, out UInt32 pdw_BoardRevision);
        /// <summary>
        /// Takes an open handle, unlike GetBoardRevision above, which takes a board index.
        /// </summary>
        [DllImport("PCIe1564.dll")]
        public static extern Int16 i_PCIe1564_GetBoardFirmwareVersion(IntPtr deviceHandle, out UInt32 version);

        // Digital Output Functions
        [DllImport("PCIe1564.dll")]
        public static extern Int16 i_PCIe1564_SetDigitalOutputMemoryOn(IntPtr deviceHandle);
        /// <summary>
        /// Takes only the handle; the On variant above has the same signature.
        /// </summary>
        [DllImport("PCIe1564.dll")]
        public static extern Int16 i_PCIe1564_SetDigitalOutputMemoryOff(IntPtr deviceHandle);
        /// <summary>
        /// A single output is addressed by a byte channel number, with no port.
        /// </summary>
        [DllImport("PCIe1564.dll")]
        public static extern Int16 i_PCIe1564_Set1DigitalOutputOn(IntPtr deviceHandle, byte channel);
        [DllImport("PCIe1564.dll")]
        public static extern Int16 i_PCIe1564_Set1DigitalOutputOff(IntPtr deviceHandle, byte channel);
        /// <summary>
        /// The 4- and 8-output variants take a port and a byte mask. The 16-output variants take a
        /// UInt16 mask, and the 32-output variants take no port at all.
        /// </summary>
        [DllImport("PCIe1564.dll")]
        public static extern Int16 i_PCIe1564_Set4DigitalOutputsOn(IntPtr deviceHandle, byte port, byte mask);
        [DllImport("PCIe1564.dll")]
        public static extern Int16 i_PCIe1564_Set4DigitalOutputsOff(IntPtr deviceHandle, byte port, byte mask);
        [DllImport("PCIe1564.dll")]
        public static extern Int16 i_PCIe1564_Set8DigitalOutputsOn(IntPtr deviceHandle, byte port, byte mask);
        [DllImport("PCIe1564.dll")]
        public static extern Int16 i_PCIe1564_Set8DigitalOutputsOff(IntPtr deviceHandle, byte port, byte mask);
        [DllImport("PCIe1564.dll")]
        public static extern Int16 i_PCIe1564_Set16DigitalOutputsOn(IntPtr deviceHandle, byte port, UInt16 mask);
        [DllImport("PCIe1564.dll")]
        public static extern Int16 i_PCIe1564_Set16DigitalOutputsOff(IntPtr deviceHandle, byte port, UInt16 mask);
        /// <summary>
        /// Takes the handle and a full 32-bit mask, with no port argument.
        /// </summary>
        [DllImport("PCIe1564.dll")]
        public static extern Int16 i_PCIe1564_Set32DigitalOutputsOn(IntPtr deviceHandle, UInt32 mask);
        [DllImport("PCIe1564.dll")]
        public static extern Int16 i_PCIe1564_Set32DigitalOutputsOff(IntPtr deviceHandle, UInt32 mask);
        /// <summary>
        /// A separate entry point from Set32DigitalOutputsOn and Off, though it takes the same
        /// 32-bit argument.
        /// </summary>
        [DllImport("PCIe1564.dll")]
        public static extern Int16 i_PCIe1564_SetAllDigitalOutputs(IntPtr deviceHandle, UInt32 mask);
        /// <summary>
        /// The single-channel status returns as a byte; the 32-channel status below returns as a
        /// UInt32 word.
        /// </summary>
        [DllImport("PCIe1564.dll")]
        public static extern Int16 i_PCIe1564_Get1DigitalOutputStatus(IntPtr deviceHandle, byte channel, out byte status);
        [DllImport("PCIe1564.dll")]
        public static extern Int16 i_PCIe1564_Get32DigitalOutputsStatus(IntPtr deviceHandle, out UInt32 status);
        /// <summary>
        /// The output interrupt mask is a single byte, passed through unchanged.
        /// </summary>
        [DllImport("PCIe1564.dll")]
        public static extern Int16 i_PCIe1564_EnableDisableOutputInterrupts(IntPtr deviceHandle, byte mask);

        // Digital Input Functions
        [DllImport("PCIe1564.dll")]
        public static extern Int16 i_PCIe1564_Read1DigitalInput(IntPtr deviceHandle, byte channel, out byte value);
        /// <summary>
        /// Input reads mirror the output widths: byte results for 4 and 8 inputs, UInt16 for 16,
        /// and UInt32 with no port for 32.
        /// </summary>
        [DllImport("PCIe1564.dll")]
        public static extern Int16 i_PCIe1564_Read4DigitalInputs(IntPtr deviceHandle, byte port, out byte value);
        [DllImport("PCIe1564.dll")]
        public static extern Int16 i_PCIe1564_Read8DigitalInputs(IntPtr deviceHandle, byte port, out byte value);
        [DllImport("PCIe1564.dll")]
        public static extern Int16 i_PCIe1564_Read16DigitalInputs(IntPtr deviceHandle, byte port, out UInt16 value);
        [DllImport("PCIe1564.dll")]
        public static extern Int16 i_PCIe1564_Read32DigitalInputs(IntPtr deviceHandle, out UInt32 value);

        // Digital Input Event Logic
        [DllImport("PCIe1564.dll")]
        public static extern Int16 i_PCIe1564_InitDigitalInputEventLogic(IntPtr deviceHandle, byte interruptLogic, UInt32 digitalInputMode1, UInt32 digitalInputMode2);
        /// <summary>
        /// Init, declared above, takes a byte of logic plus two 32-bit mode words. Start, Stop and
        /// Release take only the handle.
        /// </summary>
        [DllImport("PCIe1564.dll")]
        public static extern Int16 i_PCIe1564_StartDigitalInputEventLogic(IntPtr deviceHandle);
        [DllImport("PCIe1564.dll")]
        public static extern Int16 i_PCIe1564_StopDigitalInputEventLogic(IntPtr deviceHandle);
        [DllImport("PCIe1564.dll")]
        public static extern Int16 i_PCIe1564_ReleaseDigitalInputEventLogic(IntPtr deviceHandle);

        // Counter Functions
        [DllImport("PCIe1564.dll")]
        public static extern Int16 i_PCIe1564_InitAndStartCounter(IntPtr deviceHandle, byte counterNbr, byte direction, byte extEdgeDetection, UInt32 reloadValue, byte interruptFlag);
        /// <summary>
        /// A single call returns three values: two byte flags and the 32-bit counter value.
        /// </summary>
        [DllImport("PCIe1564.dll")]
        public static extern Int16 i_PCIe1564_ReadCounterStatusAndValue(IntPtr deviceHandle, byte counterNbr, out byte softTrg, out byte clear, out UInt32 value);
        /// <summary>
        /// Stop, Clear and Trigger each address one counter by its byte number.
        /// </summary>
        [DllImport("PCIe1564.dll")]
        public static extern Int16 i_PCIe1564_StopAndReleaseCounter(IntPtr deviceHandle, byte counterNbr);
        [DllImport("PCIe1564.dll")]
        public static extern Int16 i_PCIe1564_ClearCounter(IntPtr deviceHandle, byte counterNbr);
        [DllImport("PCIe1564.dll")]
        public static extern Int16 i_PCIe1564_TriggerCounter(IntPtr deviceHandle, byte counterNbr);

        // Timer Functions
        [DllImport("PCIe1564.dll")]
        public static extern Int16 i_PCIe1564_InitAndStartTimer(IntPtr deviceHandle, byte timerNbr, byte timeBase, UInt16 reloadValue, byte interruptFlag);
        /// <summary>
        /// Timer values are 16-bit, while counter values are 32-bit.
        /// </summary>
        [DllImport("PCIe1564.dll")]
        public static extern Int16 i_PCIe1564_ReadTimerValue(IntPtr deviceHandle, byte timerNbr, out UInt16 value);
        /// <summary>
        /// Returns both status bytes and the current timer value in one call.
        /// </summary>
        [DllImport("PCIe1564.dll")]
        public static extern Int16 i_PCIe1564_ReadTimerStatus(IntPtr deviceHandle, byte timerNbr, out byte timerStatus, out byte softwareTriggerStatus, out UInt16 timerValue);
        [DllImport("PCIe1564.dll")]
        public static extern Int16 i_PCIe1564_StopAndReleaseTimer(IntPtr deviceHandle, byte timerNbr);
        [DllImport("PCIe1564.dll")]
        public static extern Int16 i_PCIe1564_TriggerTimer(IntPtr deviceHandle, byte timerNbr);

        // Watchdog Functions
        [DllImport("PCIe1564.dll")]
        public static extern Int16 i_PCIe1564_InitAndStartWatchdog(IntPtr deviceHandle, byte timeBase, UInt16 reloadValue, byte interruptFlag);
        /// <summary>
        /// The watchdog functions take no unit number, unlike the counter and timer functions.
        /// </summary>
        [DllImport("PCIe1564.dll")]
        public static extern Int16 i_PCIe1564_StopAndReleaseWatchdog(IntPtr deviceHandle);
        [DllImport("PCIe1564.dll")]
        public static extern Int16 i_PCIe1564_ReadWatchdogValue(IntPtr deviceHandle, out UInt16 value);
        /// <summary>
        /// Returns both status bytes together with the current 16-bit watchdog value.
        /// </summary>
        [DllImport("PCIe1564.dll")]
        public static extern Int16 i_PCIe1564_ReadWatchdogStatus(IntPtr deviceHandle, out byte watchdogStatus, out byte softwareTriggerStatus, out UInt16 watchdogValue);
        [DllImport("PCIe1564.dll")]
        public static extern Int16 i_PCIe1564_TriggerWatchdog(IntPtr deviceHandle);

        // Miscellaneous Functions
        [DllImport("PCIe1564.dll")]
        public static extern Int16 i_PCIe1564_GetHardwareRevision(IntPtr deviceHandle, out sbyte revision);
        /// <summary>
        /// The hardware revision, declared above, returns a signed byte; the serial number returns
        /// as a UInt32.
        /// </summary>
        [DllImport("PCIe1564.dll")]
        public static extern Int16 i_PCIe1564_GetSerialNumber(IntPtr deviceHandle, out UInt32 serialNumber);

        // Xilinx Logic Functions
        [DllImport("PCIe1564.dll")]
        public static extern Int16 i_PCIe1564_LoadLogicCommand(IntPtr deviceHandle, UInt32 command);
        /// <summary>
        /// The load-logic calls move raw 32-bit command and data words, and they read status as a
        /// byte.
        /// </summary>
        [DllImport("PCIe1564.dll")]
        public static extern Int16 i_PCIe1564_LoadLogicWrite(IntPtr deviceHandle, UInt32 data);
        [DllImport("PCIe1564.dll")]
        public static extern Int16 i_PCIe1564_LoadLogicRead(IntPtr deviceHandle, out UInt32 data);
        [DllImport("PCIe1564.dll")]
        public static extern Int16 i_PCIe1564_GetLoadLogicStatus(IntPtr deviceHandle, out byte status);
        #endregion
    }
}
