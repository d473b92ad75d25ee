using System;
using System.Security;
using System.Runtime.InteropServices;

namespace PCI2032_NET
{
	/// <summary>
	/// Raw P/Invoke entry points into PCI2032.dll; every function returns 0 on success and a
	/// nonzero value on error.
	/// </summary>
	public class DllImport
    {
        #region Driver

        #region Open/Close

        [DllImport("PCI2032.dll")]
        public static extern Int16 i_PCI2032_GetNumberOfBoards(out byte pb_NbrOfBoards);

        /// <summary>
        /// The caller passes a buffer of dw_IdentifierStringSize bytes, which the driver fills
        /// with the identifier string.
        /// </summary>
        [DllImport("PCI2032.dll")]
        public static extern Int16 i_PCI2032_GetBoardInformation(
           byte b_BoardIndex,
           UInt32 dw_IdentifierStringSize,
           [Out] Byte[] pc_Identifier,
           out UInt32 pdw_UINumber,
           out UInt32 pdw_DeviceNumber,
           out UInt32 pdw_BusNumber,
           out UInt32 pdw_BaseAddress0,
           out UInt32 pdw_BaseAddress1,
           out UInt32 pdw_BaseAddress2,
           out UInt32 pdw_BaseAddress3,
           out byte pb_Interrupt);

        /// <summary>
        /// The handle written here is the one every later call takes, and it must be passed to
        /// CloseBoard.
        /// </summary>
        [DllImport("PCI2032.dll")]
        public static extern Int16 i_PCI2032_OpenBoardViaIndex(
            //=========Board Access (Reading/Writing)==========
            // uint8_t  Index      IN       Index of the Board. First Index is 0.
            // uint32*  Handle     OUT      Device Handle. Set by driver.
            byte b_BoardIndex,
            out IntPtr ph_DeviceHandle);

        [DllImport("PCI2032.dll")]
        public static extern Int16 i_PCI2032_OpenBoardViaIdentifier(
            //=========Board Access (Reading/Writing)==========
            // uint8_t*  Identifier  IN       Identifier of the board.
            // uint32*   Handle      OUT      Device Handle. Set by driver.
            Byte[] pc_Identifier,
            out IntPtr ph_DeviceHandle);

        [DllImport("PCI2032.dll")]
        public static extern Int16 i_PCI2032_CloseBoard(
            //=========Board Access (Reading/Writing)==========
            // uint32  Handle  IN       Device Handle.
            IntPtr h_DeviceHandle);

        #endregion

        #region Helper Functions

        /// <summary>
        /// This function returns the DLL version.
        /// </summary>
        /// <param name="pdw_Version">DLL version. Format: Validity byte + unused byte + major version (2 bytes) + minor version (2 bytes)</param>
        [DllImport("PCI2032.dll")]
        public static extern Int16 i_PCI2032_GetDLLVersion(out Int32 pdw_Version);

        /// <summary>
        /// This function returns the device driver version. 
        /// </summary>
        /// <param name="pdw_Version">Format: Validity byte + unused byte + major version (2 bytes) + minor version (2 bytes)</param>
        [DllImport("PCI2032.dll")]
        public static extern Int16 i_PCI2032_GetDeviceDriverVersion(
            IntPtr h_DeviceHandle,
            out Int32 pdw_Version);


        /// <summary>
        /// This function returns the last error occured. For more information
        /// see Chapter 6.8 of the Documentation.
        /// </summary>
        [DllImport("PCI2032.dll")]
        public static extern IntPtr pc_PCI2032_GetLastError(
            IntPtr h_DeviceHandle);

        #endregion

        #region Interrupt Handler

        /// <summary>
        /// Cdecl must match the convention the driver uses when it calls back into managed code; a
        /// mismatch corrupts the stack.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate void InterruptFunctionEventHandler(IntPtr handle,
           byte overflow,
           UInt32 source,
           UInt32 mask,
           IntPtr args,
           UInt32 argsSize);

        /// <summary>
        /// The driver keeps only the raw function pointer, so the caller must keep the delegate
        /// alive until ResetBoardIntRoutine.
        /// </summary>
        [DllImport("PCI2032.dll")]
        public static extern Int16 i_PCI2032_SetBoardIntRoutine(
          IntPtr h_DeviceHandle,
          [MarshalAs(UnmanagedType.FunctionPtr)] 
          InterruptFunctionEventHandler interruptFunction);

        [DllImport("PCI2032.dll")]
        public static extern Int16 i_PCI2032_ResetBoardIntRoutine(
          IntPtr h_DeviceHandle);

        #endregion

        #region Digital IO

        [DllImport("PCI2032.dll")]
        public static extern Int16 i_PCI2032_SetDigitalOutputMemoryOn(
           IntPtr deviceHandle);

        [DllImport("PCI2032.dll")]
        public static extern Int16 i_PCI2032_SetDigitalOutputMemoryOff(
           IntPtr deviceHandle);

        [DllImport("PCI2032.dll")]
        public static extern Int16 i_PCI2032_Set1DigitalOutputOn(
           IntPtr deviceHandle,
           byte channel);

        [DllImport("PCI2032.dll")]
        public static extern Int16 i_PCI2032_Set1DigitalOutputOff(
           IntPtr deviceHandle,
           byte channel);

        /// <summary>
        /// Bits set in mask switch those outputs on; the other outputs are left unchanged.
        /// </summary>
        [DllImport("PCI2032.dll")]
        public static extern Int16 i_PCI2032_Set32DigitalOutputsOn(
           IntPtr deviceHandle,
           UInt32 mask);

        [DllImport("PCI2032.dll")]
        public static extern Int16 i_PCI2032_Set32DigitalOutputsOff(
           IntPtr deviceHandle,
           UInt32 mask);

        [DllImport("PCI2032.dll")]
        public static extern Int16 i_PCI2032_Get1DigitalOutputStatus(
           IntPtr deviceHandle,
           byte channel,
           out byte outputStatus);

        [DllImport("PCI2032.dll")]
        public static extern Int16 i_PCI2032_Get32DigitalOutputsStatus(
           IntPtr deviceHandle,
           out UInt32 outputStatus);

        /// <summary>
        /// Unlike the 32-bit output masks, this mask is a single byte.
        /// </summary>
        [DllImport("PCI2032.dll")]
        public static extern Int16 i_PCI2032_SetOutputInterrupts(
           IntPtr deviceHandle,
           byte mask);

        #endregion

        #region Watchdog

        // watchdogs
        [DllImport("PCI2032.dll")]
        public static extern Int16 i_PCI2032_InitAndStartWatchdog(
           IntPtr deviceHandle,
           UInt32 reloadValue,
           byte interruptEnabled);

        /// <summary>
        /// Stops the watchdog that InitAndStartWatchdog started on this handle.
        /// </summary>
        [DllImport("PCI2032.dll")]
        public static extern Int16 i_PCI2032_StopAndReleaseWatchdog(
           IntPtr deviceHandle);

        [DllImport("PCI2032.dll")]
        public static extern Int16 i_PCI2032_ReadWatchdogStatus(
           IntPtr deviceHandle,
           out byte status);

        #endregion

        #endregion
    }
}
