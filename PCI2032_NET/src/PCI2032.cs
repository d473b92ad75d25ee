/*
 * Wraps one PCI2032 board opened through the native driver, passing each call to the matching
 * DllImport entry with the handle stored at open time and returning the driver's code widened to
 * int. OpenBoard is the only way to get an instance: it checks the index against GetBoardCount,
 * opens the board and fills in index and handle. SetBoardIntRoutine registers InterruptFunction
 * with the driver, which turns output interrupts into DigitalOutputEventReceived events. Close, or
 * else the finalizer, releases the handle; Close also unregisters the interrupt routine first.
 */
using System;
using System.Runtime.InteropServices;

namespace PCI2032_NET
{
    public class PCI2032
    {
        #region Members

        /// <summary>
        /// Zero-based board index, or -1 for an object that is not bound to an opened board.
        /// </summary>
        private int index;
        private IntPtr handle;
        /// <summary>
        /// Holding the delegate in a field keeps it referenced for as long as this object is, since
        /// the driver keeps only the function pointer passed in SetBoardIntRoutine.
        /// </summary>
        private DllImport.InterruptFunctionEventHandler interruptFunctionHandler;
        /// <summary>
        /// One instance is reused for every interrupt, so a handler that stores the args sees its
        /// fields overwritten by the next interrupt.
        /// </summary>
        private DigitalOutputEventArgs digitalOutputEventArgs;

        #endregion

        #region Events

        public delegate void DigitalOutputEventHandler(object source, DigitalOutputEventArgs eventArgs);

        public event DigitalOutputEventHandler DigitalOutputEventReceived;

        #endregion

        #region Constructors

        /// <summary>
        /// Private so callers must go through OpenBoard, which sets index and handle after a
        /// successful open.
        /// </summary>
        private PCI2032()
        {
            index = -1;
            handle = IntPtr.Zero;
            digitalOutputEventArgs = new DigitalOutputEventArgs();
            interruptFunctionHandler = new DllImport.InterruptFunctionEventHandler(InterruptFunction);

            GC.KeepAlive(interruptFunctionHandler);
        }

        #endregion

        #region Destructors

        /// <summary>
        /// Closes the driver handle when the object is collected, for a board that Close did not
        /// close already.
        /// </summary>
        ~PCI2032()
        {
            DllImport.i_PCI2032_CloseBoard(handle);
            index = -1;
            handle = IntPtr.Zero;
        }

        #endregion

        #region Open/Close

        /// <summary>
        /// Returns null on any failure and writes the reason to the console. With two boards,
        /// indices 0 and 1 are accepted and 2 is rejected before the driver is called.
        /// </summary>
        public static PCI2032 OpenBoard(int index)
        {
            PCI2032 instance = null;
            IntPtr handle = IntPtr.Zero;
            int boardCount;

            boardCount = GetBoardCount();
            if (boardCount == -1)
            {
                Console.WriteLine("GetBoardCount failed!");
                return null;
            }
            if (index < 0 || index >= boardCount)
            {
                Console.WriteLine("Invalid index!");
                return null;
            }

            // The byte cast cannot truncate here, because the count from GetBoardCount fits in a
            // byte and index is below it.
            if (DllImport.i_PCI2032_OpenBoardViaIndex((byte)index, out handle) != 0)
            {
                Console.WriteLine("i_PCI2032_OpenBoardViaIndex failed!");
                return null;
            }

            instance = new PCI2032();
            instance.index = index;
            instance.handle = handle;
            return instance;

        }

        /// <summary>
        /// Resets the interrupt routine and closes the driver handle now, so the finalizer has
        /// nothing left to close; the object takes no further calls.
        /// </summary>
        public int Close()
        {
            // Unregistering first stops the driver calling into this object once the handle is
            // gone; its return code is discarded and only CloseBoard's is returned.
            ResetBoardIntRoutine();
            int returnCode = DllImport.i_PCI2032_CloseBoard(handle);
            handle = IntPtr.Zero;
            GC.SuppressFinalize(this);
            return returnCode;
        }

        /// <summary>
        /// Returns -1 when the driver reports a nonzero code, else a count from 0 to 255.
        /// </summary>
        public static int GetBoardCount()
        {
            int returnCode;
            byte numberOfBoards = 0;

            returnCode = DllImport.i_PCI2032_GetNumberOfBoards(out numberOfBoards);
            if (returnCode != 0)
            {
                return -1;
            }
            return numberOfBoards;
        }

        #endregion

        #region Diagnostics

        public string GetLastError()
        {
            // The driver's message pointer is read as an ANSI string; a zero pointer gives null.
            return Marshal.PtrToStringAnsi(DllImport.pc_PCI2032_GetLastError(handle));
        }
        #endregion

        #region Interrupt Handler

        protected virtual void OnDigitalOutputEventReceived(DigitalOutputEventArgs eventArgs)
        {
            // With no subscribers the interrupt is dropped.
            if (DigitalOutputEventReceived != null)
            {
                DigitalOutputEventReceived(this, eventArgs);
            }
        }

        /// <summary>
        /// Only bit 0 of source is handled: a source of 3 raises the event, 2 does nothing. The
        /// args and argsSize values are not used.
        /// </summary>
        private void InterruptFunction(IntPtr handle, byte overflow, uint source, uint mask, IntPtr args, uint argsSize)
        {
            if ((source & 1u) != 0u)
            {
                digitalOutputEventArgs.fifoOverflow = overflow != 0;
                digitalOutputEventArgs.interruptMask = mask;
                OnDigitalOutputEventReceived(digitalOutputEventArgs);
            }
        }

        /// <summary>
        /// Until this is called no interrupts reach DigitalOutputEventReceived; SetOutputInterrupts
        /// selects what the board signals.
        /// </summary>
        public int SetBoardIntRoutine()
        {
            return DllImport.i_PCI2032_SetBoardIntRoutine(handle, interruptFunctionHandler);
        }

        public int ResetBoardIntRoutine()
        {
            return DllImport.i_PCI2032_ResetBoardIntRoutine(handle);
        }

        #endregion

        #region Digital IO

        /// <summary>
        /// Each method below returns the driver's code as is, where 0 means success, as OpenBoard
        /// and GetBoardCount treat it.
        /// </summary>
        public int SetDigitalOutputMemoryOn()
        {
            int returnCode = DllImport.i_PCI2032_SetDigitalOutputMemoryOn(handle);
            return returnCode;
        }

        public int SetDigitalOutputMemoryOff()
        {
            int returnCode = DllImport.i_PCI2032_SetDigitalOutputMemoryOff(handle);
            return returnCode;
        }

        public int Set1DigitalOutputOn(byte channel)
        {
            int returnCode = DllImport.i_PCI2032_Set1DigitalOutputOn(handle, channel);
            return returnCode;
        }

        public int Set1DigitalOutputOff(byte channel)
        {
            int returnCode = DllImport.i_PCI2032_Set1DigitalOutputOff(handle, channel);
            return returnCode;
        }

        public int Set32DigitalOutputsOn(uint mask)
        {
            int returnCode = DllImport.i_PCI2032_Set32DigitalOutputsOn(handle, mask);
            return returnCode;
        }

        public int Set32DigitalOutputsOff(uint mask)
        {
            int returnCode = DllImport.i_PCI2032_Set32DigitalOutputsOff(handle, mask);
            return returnCode;
        }

        public int Get1DigitalOutputStatus(byte channel, out byte outputStatus)
        {
            int returnCode = DllImport.i_PCI2032_Get1DigitalOutputStatus(handle, channel, out outputStatus);
            return returnCode;
        }

        public int Get32DigitalOutputsStatus(out uint outputStatus)
        {
            int returnCode = DllImport.i_PCI2032_Get32DigitalOutputsStatus(handle, out outputStatus);
            return returnCode;
        }

        public int SetOutputInterrupts(byte mask)
        {
            int returnCode = DllImport.i_PCI2032_SetOutputInterrupts(handle, mask);
            return returnCode;
        }

        #endregion

        #region Watchdog

        /// <summary>
        /// interruptEnabled is passed as a byte flag straight to the driver; when set, watchdog
        /// interrupts also arrive through the registered routine, but InterruptFunction reacts only
        /// to source bit 0.
        /// </summary>
        public int InitAndStartWatchdog(uint reloadValue, byte interruptEnabled)
        {
            int returnCode = DllImport.i_PCI2032_InitAndStartWatchdog(handle, reloadValue, interruptEnabled);
            return returnCode;
        }

        public int StopAndReleaseWatchdog()
        {
            int returnCode = DllImport.i_PCI2032_StopAndReleaseWatchdog(handle);
            return returnCode;
        }

        public int ReadWatchdogStatus(out byte status)
        {
            int returnCode = DllImport.i_PCI2032_ReadWatchdogStatus(handle, out status);
            return returnCode;
        }

        #endregion
    }
}
