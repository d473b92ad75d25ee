/*
 * Declares the P/Invoke entry points of PCIe2032.dll and the delegate type the library calls back
 * on interrupts. Each import returns an Int16 status code, which the PCIe2032 wrapper passes on
 * widened to int. Results come back through out parameters or through arrays the caller supplies.
 * The calls that take no device handle are the board count, board information, the two open calls
 * and the DLL version. Every other call needs the IntPtr handle written by OpenBoardViaIndex or
 * OpenBoardViaIdentifier.
 */
using System;
using System.Runtime.InteropServices;

namespace PCIe2032_NET
{
    /// <summary>
    /// Has only static members. The callback delegate is declared Cdecl, while the imports name no
    /// calling convention and so use the platform default.
    /// </summary>
    public class DllImport
    {
        // pragma region DLL_IntRoutine_PCIe2032
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate void InterruptFunctionEventHandler(IntPtr handle, byte overflow, uint source, uint mask, IntPtr args, uint argsSize);
        
        // pragma region DLL_Characteristic_PCIe2032
        [DllImport("PCIe2032.dll")]
        public static extern Int16 i_PCIe2032_GetNumberOfBoards(out byte pb_NbrOfBoards);
        /// <summary>
        /// The caller allocates pc_Identifier and passes its length as dw_IdentifierStringSize;
        /// [Out] makes the marshaller copy the filled bytes back into that array. The remaining out
        /// parameters are numbers describing the board at b_BoardIndex.
        /// </summary>
        [DllImport("PCIe2032.dll")]
        public static extern Int16 i_PCIe2032_GetBoardInformation(byte b_BoardIndex, uint dw_IdentifierStringSize, [Out] Byte[] pc_Identifier, out uint pdw_UINumber, out uint pdw_DeviceNumber, out uint pdw_BusNumber, out uint pdw_BaseAddress0, out uint pdw_BaseAddress1, out uint pdw_BaseAddress2, out uint pdw_BaseAddress3, out Byte pb_Interrupt);
        /// <summary>
        /// Writes the new device handle through ph_DeviceHandle; PCIe2032.OpenBoard treats any
        /// nonzero return as failure and then discards the handle.
        /// </summary>
        [DllImport("PCIe2032.dll")]
        public static extern Int16 i_PCIe2032_OpenBoardViaIndex(byte b_BoardIndex, out IntPtr ph_DeviceHandle);
        /// <summary>
        /// Selects the board by identifier bytes instead of by index; the byte array is passed as a
        /// pointer to its first element.
        /// </summary>
        [DllImport("PCIe2032.dll")]
        public static extern Int16 i_PCIe2032_OpenBoardViaIdentifier(Byte[] pc_Identifier, out IntPtr ph_DeviceHandle);
        /// <summary>
        /// Takes the handle produced by one of the open calls; PCIe2032 calls it from both Close
        /// and the finalizer.
        /// </summary>
        [DllImport("PCIe2032.dll")]
        public static extern Int16 i_PCIe2032_CloseBoard(IntPtr h_DeviceHandle);
        /// <summary>
        /// Needs no handle, so it can be called before any board is opened.
        /// </summary>
        [DllImport("PCIe2032.dll")]
        public static extern Int16 i_PCIe2032_GetDLLVersion(out int pdw_Version);
        /// <summary>
        /// Unlike the DLL version, this one needs an open handle.
        /// </summary>
        [DllImport("PCIe2032.dll")]
        public static extern Int16 i_PCIe2032_GetDeviceDriverVersion(IntPtr h_DeviceHandle, out int pdw_Version);
        /// <summary>
        /// Returns a raw pointer rather than a managed string; PCIe2032.GetLastError reads it as an
        /// ANSI string.
        /// </summary>
        [DllImport("PCIe2032.dll")]
        public static extern IntPtr pc_PCIe2032_GetLastError(IntPtr h_DeviceHandle);

        /// <summary>
        /// FunctionPtr makes the marshaller pass a native entry point for the delegate. The
        /// marshaller does not keep the delegate alive, so the caller must hold its own reference
        /// for as long as the routine stays registered.
        /// </summary>
        [DllImport("PCIe2032.dll")]
        public static extern Int16 i_PCIe2032_SetBoardIntRoutine(IntPtr h_DeviceHandle, [MarshalAs(UnmanagedType.FunctionPtr)] InterruptFunctionEventHandler interruptFunction);
        /// <summary>
        /// Removes the registration made through SetBoardIntRoutine.
        /// </summary>
        [DllImport("PCIe2032.dll")]
        public static extern Int16 i_PCIe2032_ResetBoardIntRoutine(IntPtr h_DeviceHandle);

        // pragma region DLL_DigitalOutput_PCIe2032
        [DllImport("PCIe2032.dll")]
        public static extern Int16 i_PCIe2032_SetDigitalOutputMemoryOn(IntPtr deviceHandle);
        /// <summary>
        /// The memory on/off pair takes only the handle.
        /// </summary>
        [DllImport("PCIe2032.dll")]
        public static extern Int16 i_PCIe2032_SetDigitalOutputMemoryOff(IntPtr deviceHandle);
        /// <summary>
        /// Addresses a single output by channel number.
        /// </summary>
        [DllImport("PCIe2032.dll")]
        public static extern Int16 i_PCIe2032_Set1DigitalOutputOn(IntPtr deviceHandle, byte channel);
        [DllImport("PCIe2032.dll")]
        public static extern Int16 i_PCIe2032_Set1DigitalOutputOff(IntPtr deviceHandle, byte channel);
        /// <summary>
        /// Mask width follows the group size: byte for 4 and 8 outputs, ushort for 16, uint for 32
        /// and for SetAllDigitalOutputs. The 4-, 8- and 16-output calls also take a port byte.
        /// </summary>
        [DllImport("PCIe2032.dll")]
        public static extern Int16 i_PCIe2032_Set4DigitalOutputsOn(IntPtr deviceHandle, byte port, byte mask);
        [DllImport("PCIe2032.dll")]
        public static extern Int16 i_PCIe2032_Set4DigitalOutputsOff(IntPtr deviceHandle, byte port, byte mask);
        [DllImport("PCIe2032.dll")]
        public static extern Int16 i_PCIe2032_Set8DigitalOutputsOn(IntPtr deviceHandle, byte port, byte mask);
        [DllImport("PCIe2032.dll")]
        public static extern Int16 i_PCIe2032_Set8DigitalOutputsOff(IntPtr deviceHandle, byte port, byte mask);
        [DllImport("PCIe2032.dll")]
        public static extern Int16 i_PCIe2032_Set16DigitalOutputsOn(IntPtr deviceHandle, byte port, ushort mask);
        [DllImport("PCIe2032.dll")]
        public static extern Int16 i_PCIe2032_Set16DigitalOutputsOff(IntPtr deviceHandle, byte port, ushort mask);
        [DllImport("PCIe2032.dll")]
        public static extern Int16 i_PCIe2032_Set32DigitalOutputsOn(IntPtr deviceHandle, uint mask);
        [DllImport("PCIe2032.dll")]
        public static extern Int16 i_PCIe2032_Set32DigitalOutputsOff(IntPtr deviceHandle, uint mask);
        [DllImport("PCIe2032.dll")]
        public static extern Int16 i_PCIe2032_SetAllDigitalOutputs(IntPtr deviceHandle, uint mask);
        /// <summary>
        /// Reports one output through a byte; the 32-output variant below fills a uint instead.
        /// </summary>
        [DllImport("PCIe2032.dll")]
        public static extern Int16 i_PCIe2032_Get1DigitalOutputStatus(IntPtr deviceHandle, byte channel, out byte status);
        [DllImport("PCIe2032.dll")]
        public static extern Int16 i_PCIe2032_Get32DigitalOutputsStatus(IntPtr deviceHandle, out uint status);
        /// <summary>
        /// Takes a single mask byte and the handle.
        /// </summary>
        [DllImport("PCIe2032.dll")]
        public static extern Int16 i_PCIe2032_EnableDisableOutputInterrupts(IntPtr deviceHandle, byte mask);

        // pragma region DLL_DigitalInpu_PCIet2032
        [DllImport("PCIe2032.dll")]
        public static extern Int16 i_PCIe2032_Read1DigitalInput(IntPtr deviceHandle, byte channel, out byte value);
        /// <summary>
        /// The width of the out value follows the number of inputs read: byte for 1, 4 and 8,
        /// ushort for 16, uint for 32.
        /// </summary>
        [DllImport("PCIe2032.dll")]
        public static extern Int16 i_PCIe2032_Read4DigitalInputs(IntPtr deviceHandle, byte port, out byte value);
        [DllImport("PCIe2032.dll")]
        public static extern Int16 i_PCIe2032_Read8DigitalInputs(IntPtr deviceHandle, byte port, out byte value);
        [DllImport("PCIe2032.dll")]
        public static extern Int16 i_PCIe2032_Read16DigitalInputs(IntPtr deviceHandle, byte port, out ushort value);
        [DllImport("PCIe2032.dll")]
        public static extern Int16 i_PCIe2032_Read32DigitalInputs(IntPtr deviceHandle, out uint value);
        /// <summary>
        /// Takes one logic byte and two 32-bit mode words.
        /// </summary>
        [DllImport("PCIe2032.dll")]
        public static extern Int16 i_PCIe2032_InitDigitalInputEventLogic(IntPtr deviceHandle, byte interruptLogic, uint digitalInputMode1, uint digitalInputMode2);
        /// <summary>
        /// Start, stop and release take only the handle.
        /// </summary>
        [DllImport("PCIe2032.dll")]
        public static extern Int16 i_PCIe2032_StartDigitalInputEventLogic(IntPtr deviceHandle);
        [DllImport("PCIe2032.dll")]
        public static extern Int16 i_PCIe2032_StopDigitalInputEventLogic(IntPtr deviceHandle);
        [DllImport("PCIe2032.dll")]
        public static extern Int16 i_PCIe2032_ReleaseDigitalInputEventLogic(IntPtr deviceHandle);

        // pragma region DLL_Counter_PCIe2032
        [DllImport("PCIe2032.dll")]
        public static extern Int16 i_PCIe2032_InitAndStartCounter(IntPtr deviceHandle, byte counterNbr, byte direction, byte extEdgeDetection, uint reloadValue, byte interruptFlag);
        /// <summary>
        /// Returns the 32-bit counter value and two status bytes together in one call.
        /// </summary>
        [DllImport("PCIe2032.dll")]
        public static extern Int16 i_PCIe2032_ReadCounterStatusAndValue(IntPtr deviceHandle, byte counterNbr, out byte softTrg, out byte clear, out uint value);
        [DllImport("PCIe2032.dll")]
        public static extern Int16 i_PCIe2032_StopAndReleaseCounter(IntPtr deviceHandle, byte counterNbr);
        [DllImport("PCIe2032.dll")]
        public static extern Int16 i_PCIe2032_ClearCounter(IntPtr deviceHandle, byte counterNbr);
        [DllImport("PCIe2032.dll")]
        public static extern Int16 i_PCIe2032_TriggerCounter(IntPtr deviceHandle, byte counterNbr);

        // pragma region DLL_Timer_PCIe2032
        [DllImport("PCIe2032.dll")]
        public static extern Int16 i_PCIe2032_InitAndStartTimer(IntPtr deviceHandle, byte timerNbr, byte timeBase, ushort reloadValue, byte interruptFlag);
        /// <summary>
        /// Timer values are 16-bit here and in ReadTimerStatus, while counter values are 32-bit.
        /// </summary>
        [DllImport("PCIe2032.dll")]
        public static extern Int16 i_PCIe2032_ReadTimerValue(IntPtr deviceHandle, byte timerNbr, out ushort value);
        [DllImport("PCIe2032.dll")]
        public static extern Int16 i_PCIe2032_ReadTimerStatus(IntPtr deviceHandle, byte timerNbr, out byte timerStatus, out byte softwareTriggerStatus, out ushort timerValue);
        /// <summary>
        /// Takes the same timer number used to start the timer.
        /// </summary>
        [DllImport("PCIe2032.dll")]
        public static extern Int16 i_PCIe2032_StopAndReleaseTimer(IntPtr deviceHandle, byte timerNbr);
        [DllImport("PCIe2032.dll")]
        public static extern Int16 i_PCIe2032_TriggerTimer(IntPtr deviceHandle, byte timerNbr);

        // pragma region DLL_Watchdog_PCIe2032
        [DllImport("PCIe2032.dll")]
        public static extern Int16 i_PCIe2032_InitAndStartWatchdog(IntPtr deviceHandle, byte timeBase, ushort reloadValue, byte interruptFlag);
        /// <summary>
        /// The watchdog calls take no number argument, unlike the counter and timer calls.
        /// </summary>
        [DllImport("PCIe2032.dll")]
        public static extern Int16 i_PCIe2032_StopAndReleaseWatchdog(IntPtr deviceHandle);
        [DllImport("PCIe2032.dll")]
        public static extern Int16 i_PCIe2032_ReadWatchdogValue(IntPtr deviceHandle, out ushort value);
        [DllImport("PCIe2032.dll")]
        public static extern Int16 i_PCIe2032_ReadWatchdogStatus(IntPtr deviceHandle, out byte watchdogStatus, out byte softwareTriggerStatus, out ushort watchdogValue);
        [DllImport("PCIe2032.dll")]
        public static extern Int16 i_PCIe2032_TriggerWatchdog(IntPtr deviceHandle);
    }
}
