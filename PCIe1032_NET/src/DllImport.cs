/*
 * Declares the native entry points of PCIe1032.dll that the PCIe1032 class wraps: board
 * enumeration and opening, error text, interrupt routine registration, digital input reads and
 * event logic, and the timer. Every declaration except pc_PCIe1032_GetLastError returns an Int16
 * status, and OpenBoard treats a nonzero status as failure. Results come back through out
 * parameters. Every call made after opening takes the device handle that an open call writes out.
 */
using System;
using System.Runtime.InteropServices;


namespace PCIe1032_NET
{
    public class DllImport
    {
        /// <summary>
        /// This is the signature the native library calls on an interrupt, using the C calling
        /// convention. source is tested bit by bit by the wrapper. args points to argsSize 32-bit
        /// values, which is why PCIe1032.InterruptFunction copies argsSize * 4 bytes from it.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate void InterruptFunctionEventHandler(IntPtr handle, byte overflow, UInt32 source, UInt32 mask, IntPtr args, UInt32 argsSize);

        [DllImport("PCIe1032.dll")]
        public static extern Int16 i_PCIe1032_GetNumberOfBoards(out byte pb_NbrOfBoards);

        /// <summary>
        /// The caller allocates pc_Identifier and passes its length in dw_IdentifierStringSize.
        /// [Out] copies what the native side wrote back into that array, and every other result
        /// arrives through the out parameters.
        /// </summary>
        [DllImport("PCIe1032.dll")]
        public static extern Int16 i_PCIe1032_GetBoardInformation(byte b_BoardIndex, UInt32 dw_IdentifierStringSize, [Out] byte[] pc_Identifier, out UInt32 pdw_UINumber, out UInt32 pdw_DeviceNumber, out UInt32 pdw_BusNumber, out UInt32 pdw_BaseAddress0, out UInt32 pdw_BaseAddress1, out UInt32 pdw_BaseAddress2, out UInt32 pdw_BaseAddress3, out byte pb_Interrupt);

        /// <summary>
        /// b_BoardIndex is a byte, so only indexes 0 to 255 can be passed. OpenBoard checks the
        /// index against the board count before calling this.
        /// </summary>
        [DllImport("PCIe1032.dll")]
        public static extern Int16 i_PCIe1032_OpenBoardViaIndex(byte b_BoardIndex, out IntPtr ph_DeviceHandle);

        [DllImport("PCIe1032.dll")]
        public static extern Int16 i_PCIe1032_OpenBoardViaIdentifier(byte[] pc_Identifier, out IntPtr ph_DeviceHandle);

        [DllImport("PCIe1032.dll")]
        public static extern Int16 i_PCIe1032_CloseBoard(IntPtr h_DeviceHandle);

        [DllImport("PCIe1032.dll")]
        public static extern Int16 i_PCIe1032_GetDLLVersion(out int pdw_Version);

        [DllImport("PCIe1032.dll")]
        public static extern Int16 i_PCIe1032_GetDeviceDriverVersion(IntPtr h_DeviceHandle, out int pdw_Version);

        /// <summary>
        /// Returns a pointer to an ANSI string, not a status. PCIe1032.GetLastError reads it with
        /// Marshal.PtrToStringAnsi.
        /// </summary>
        [DllImport("PCIe1032.dll")]
        public static extern IntPtr pc_PCIe1032_GetLastError(IntPtr h_DeviceHandle);




        // MISC

        [DllImport("PCIe1032.dll")]
        public static extern Int16 i_PCIe1032_SetBoardIntRoutine(IntPtr h_DeviceHandle, [MarshalAs(UnmanagedType.FunctionPtr)] InterruptFunctionEventHandler interruptFunction);

        /// <summary>
        /// Counterpart to SetBoardIntRoutine, whose delegate argument is marshaled as a native
        /// function pointer. The garbage collector does not track that native copy, so the managed
        /// delegate must stay referenced while it is registered. PCIe1032.Close calls this before
        /// closing the handle.
        /// </summary>
        [DllImport("PCIe1032.dll")]
        public static extern Int16 i_PCIe1032_ResetBoardIntRoutine(IntPtr h_DeviceHandle);



        // DIGITAL INPUT

        [DllImport("PCIe1032.dll")]
        public static extern Int16 i_PCIe1032_Read1DigitalInput(IntPtr deviceHandle, byte channel, out byte value);

        [DllImport("PCIe1032.dll")]
        public static extern Int16 i_PCIe1032_Read4DigitalInputs(IntPtr deviceHandle, byte port, out byte value);

        [DllImport("PCIe1032.dll")]
        public static extern Int16 i_PCIe1032_Read8DigitalInputs(IntPtr deviceHandle, byte port, out byte value);

        [DllImport("PCIe1032.dll")]
        public static extern Int16 i_PCIe1032_Read16DigitalInputs(IntPtr deviceHandle, byte port, out ushort value);

        /// <summary>
        /// Unlike the narrower reads, this takes no port and returns all 32 inputs in one value.
        /// </summary>
        [DllImport("PCIe1032.dll")]
        public static extern Int16 i_PCIe1032_Read32DigitalInputs(IntPtr deviceHandle, out UInt32 value);

        /// <summary>
        /// interruptLogic and both mode words pass through unchanged. PCIe1032.InterruptFunction
        /// treats source bit 0 as an event from this logic.
        /// </summary>
        [DllImport("PCIe1032.dll")]
        public static extern Int16 i_PCIe1032_InitDigitalInputEventLogic(IntPtr deviceHandle, byte interruptLogic, UInt32 digitalInputMode1, UInt32 digitalInputMode2);

        [DllImport("PCIe1032.dll")]
        public static extern Int16 i_PCIe1032_StartDigitalInputEventLogic(IntPtr deviceHandle);

        [DllImport("PCIe1032.dll")]
        public static extern Int16 i_PCIe1032_StopDigitalInputEventLogic(IntPtr deviceHandle);

        [DllImport("PCIe1032.dll")]
        public static extern Int16 i_PCIe1032_ReleaseDigitalInputEventLogic(IntPtr deviceHandle);



        // TIMER

        [DllImport("PCIe1032.dll")]
        public static extern Int16 i_PCIe1032_InitAndStartTimer(IntPtr deviceHandle, byte timeBase, UInt16 reloadValue, byte interruptFlag);

        /// <summary>
        /// Returns only the 16-bit timer value. ReadTimerStatus returns the same value together
        /// with the two status bytes.
        /// </summary>
        [DllImport("PCIe1032.dll")]
        public static extern Int16 i_PCIe1032_ReadTimerValue(IntPtr deviceHandle, out UInt16 value);

        [DllImport("PCIe1032.dll")]
        public static extern Int16 i_PCIe1032_ReadTimerStatus(IntPtr deviceHandle, out byte timerStatus, out byte softwareTriggerStatus, out UInt16 timerValue);

        [DllImport("PCIe1032.dll")]
        public static extern Int16 i_PCIe1032_StopAndReleaseTimer(IntPtr deviceHandle);

        [DllImport("PCIe1032.dll")]
        public static extern Int16 i_PCIe1032_TriggerTimer(IntPtr deviceHandle);
    }
}
