/*
 * Wraps one opened board. The static OpenBoard checks the requested index against GetBoardCount,
 * opens the board through the native library, and returns an instance holding the device handle,
 * or null on any failure. Most instance methods pass that handle and their arguments to the
 * matching DllImport function and return its 16-bit status widened to Int32. For interrupts,
 * SetBoardIntRoutine registers the instance's InterruptFunction delegate, which copies the
 * callback data into reusable args objects and raises up to four events. Close resets the routine,
 * closes the handle and cancels the finalizer, which otherwise closes the handle itself.
 */
using System;
using System.Runtime.InteropServices;

namespace PCIe1564_NET
{
    public class PCIe1564
    {
        #region Public Methods

        /// <summary>
        /// Prints a message to the console and returns null on each failure, so callers must check
        /// for null. Example: with two boards, indexes 0 and 1 open, and index 2 fails the range
        /// check.
        /// </summary>
        public static PCIe1564 OpenBoard(int index)
        {
            int count;
            IntPtr handle = IntPtr.Zero;

            count = GetBoardCount();
            // The -1 sentinel separates a failed query from zero boards. Zero boards passes this
            // check, but then every index fails the range test that follows.
            if (count == -1)
            {
                Console.WriteLine("GetBoardCount failed!");
                return (null);
            }

            // The range test runs before the byte cast below. The count comes from a byte, so any
            // index that passes is at most 254, and the cast cannot truncate.
            if (index < 0 || index >= count)
            {
                Console.WriteLine("Invalid index!");
                return (null);
            }

            // If the native open fails, no instance is built, so no finalizer ever runs on an
            // unopened handle.
            if (DllImport.i_PCIe1564_OpenBoardViaIndex((byte)index, out handle) != 0)
            {
                Console.WriteLine("i_PCIe1564_OpenBoardViaIndex failed!");
                return (null);
            }

            // The private constructor has already created the callback delegate and the args
            // objects; the index and handle are filled in only after a successful open.
            PCIe1564 board = new PCIe1564();
            board.index = index;
            board.handle = handle;
            return (board);
        }

        /// <summary>
        /// Returns -1 when the native query reports a nonzero status, otherwise the board count, 0
        /// to 255.
        /// </summary>
        public static int GetBoardCount()
        {
            byte count = 0;
            if (DllImport.i_PCIe1564_GetNumberOfBoards(out count) != 0)
            {
                return (-1);
            }
            else
                return (count);
        }

        public string GetLastError()
        {
            // Marshal.PtrToStringAnsi returns null when the native pointer is zero, so the result
            // can be null.
            return Marshal.PtrToStringAnsi(DllImport.pc_PCIe1564_GetLastError(handle));
        }

        #endregion        

        #region Public Interrupt Methods

        // Digital Input Event Logic
        public delegate void DigitalInputEventLogicEventHandler(Object source, DigitalInputEventLogicEventArgs eventArgs);
        /// <summary>
        /// Raised from InterruptFunction when bit 0 of the source mask is set. Handlers run
        /// synchronously inside the native callback, so a slow handler delays its return.
        /// </summary>
        public event DigitalInputEventLogicEventHandler DigitalInputEventLogicEventReceived;

        // Digital Output
        public delegate void DigitalOutputEventHandler(Object source, DigitalOutputEventArgs eventArgs);
        /// <summary>
        /// Raised for source bit 2 (value 2), after any input event from the same callback.
        /// </summary>
        public event DigitalOutputEventHandler DigitalOutputEventReceived;

        // Timer
        public delegate void TimerEventHandler(Object source, TimerEventArgs eventArgs);
        /// <summary>
        /// Raised for source bit 4, after any input or output event from the same callback.
        /// </summary>
        public event TimerEventHandler TimerEventReceived;

        // Counter
        public delegate void CounterEventHandler(Object source, CounterEventArgs eventArgs);
        /// <summary>
        /// Raised for source bit 8, last of the four.
        /// </summary>
        public event CounterEventHandler CounterEventReceived;

        /// <summary>
        /// The four On methods are virtual so a subclass can intercept an event. Each one raises
        /// its event only when a handler is attached, so an unsubscribed source is silently
        /// dropped.
        /// </summary>
        protected virtual void OnDigitalInputEventLogicEventReceived(DigitalInputEventLogicEventArgs eventArgs)
        {
            if (DigitalInputEventLogicEventReceived != null)
            {
                DigitalInputEventLogicEventReceived(this, eventArgs);
            }
        }

        protected virtual void OnDigitalOutputEventReceived(DigitalOutputEventArgs eventArgs)
        {
            if (DigitalOutputEventReceived != null)
            {
                DigitalOutputEventReceived(this, eventArgs);
            }
        }

        protected virtual void OnTimerEventReceived(TimerEventArgs eventArgs)
        {
            if (TimerEventReceived != null)
            {
                TimerEventReceived(this, eventArgs);
            }
        }

        protected virtual void OnCounterEventReceived(CounterEventArgs eventArgs)
        {
            if (CounterEventReceived != null)
            {
                CounterEventReceived(this, eventArgs);
            }
        }
        #endregion

        #region Private Members
        private int index;
        /// <summary>
        /// The native device handle: zero before a successful open and after Close or finalization.
        /// </summary>
        private IntPtr handle;

        /// <summary>
        /// Private so that instances come only from OpenBoard. The delegate is built once here, so
        /// every SetBoardIntRoutine call registers the same delegate object.
        /// </summary>
        private PCIe1564()
        {
            index = -1;
            handle = (IntPtr)0;
            digitalInputEventLogicEventArgs = new DigitalInputEventLogicEventArgs();
            digitalOutputEventArgs= new DigitalOutputEventArgs();
            timerEventArgs = new TimerEventArgs();
            counterEventArgs= new CounterEventArgs();
            interruptFunctionHandler        = new DllImport.InterruptFunctionEventHandler(InterruptFunction);
            GC.KeepAlive(interruptFunctionHandler);
        }

        /// <summary>
        /// The finalizer closes the board without first resetting the interrupt routine, so callers
        /// should call Close, or ResetBoardIntRoutine, before releasing the object.
        /// </summary>
        ~PCIe1564()
        {
            // Not reached after Close, because Close calls GC.SuppressFinalize, so the handle is
            // never closed twice.
            DllImport.i_PCIe1564_CloseBoard(handle);
            index = -1;
            handle = (IntPtr)0;
        }

        /// <summary>
        /// Resets the interrupt routine and closes the board now; the object takes no further calls.
        /// </summary>
        public Int32 Close()
        {
            // Unregisters the callback before the handle closes, so the native side stops calling
            // into this object first. The reset's status is discarded; only the close status is
            // returned.
            ResetBoardIntRoutine();
            Int32 returnCode = DllImport.i_PCIe1564_CloseBoard(handle);
            handle = (IntPtr)0;
            // Stops the finalizer from closing the same handle a second time.
            GC.SuppressFinalize(this);
            return (returnCode);
        }
        #endregion

        #region Interrupt Methods

        /// <summary>
        /// Holding the delegate in a field keeps it reachable for the object's lifetime. The native
        /// side keeps only a function pointer, and that pointer would dangle if the delegate were
        /// collected.
        /// </summary>
        private DllImport.InterruptFunctionEventHandler interruptFunctionHandler;
        
        /// <summary>
        /// These four args objects are reused for every interrupt, so a handler that stores one
        /// will see its fields overwritten by the next callback.
        /// </summary>
        private DigitalInputEventLogicEventArgs digitalInputEventLogicEventArgs;

        private DigitalOutputEventArgs digitalOutputEventArgs;

        private TimerEventArgs timerEventArgs;

        private CounterEventArgs counterEventArgs;

        /// <summary>
        /// Tests the source bits 1, 2, 4 and 8 independently. Example: source 5 raises the
        /// input-logic event and then the timer event. Every event raised in one call gets the same
        /// mask, and an overflow value of nonzero becomes true.
        /// </summary>
        private void InterruptFunction(IntPtr handle, byte overflow, UInt32 source, UInt32 mask, IntPtr args, UInt32 argsSize)
        {
            if ((source & 1) != 0)
            {
                // argsSize counts 32-bit words, so the buffer needs four bytes per word. Example:
                // argsSize 3 gives 12 bytes, with words at offsets 0, 4 and 8. For argsSize 0, the
                // arrays are empty and the copy moves nothing.
                byte[] buffer = new byte[argsSize * 4];
                digitalInputEventLogicEventArgs.fifoOverflow = overflow != 0;
                digitalInputEventLogicEventArgs.interruptMask = mask;
                digitalInputEventLogicEventArgs.size = argsSize;
                // A fresh array is made on each event, so a handler may keep the args array even
                // though the object holding it is reused.
                digitalInputEventLogicEventArgs.args = new UInt32[argsSize];
                Marshal.Copy(args, buffer, 0, (int)(argsSize * 4));
                for (int i = 0; i < argsSize; i++)
                    digitalInputEventLogicEventArgs.args[i] = BitConverter.ToUInt32(buffer, i * 4);
                OnDigitalInputEventLogicEventReceived(digitalInputEventLogicEventArgs);
            }
            // Checked whether or not bit 0 was set, so one callback can raise several events in a
            // fixed order.
            if ((source & 2) != 0)
            {
                digitalOutputEventArgs.fifoOverflow = overflow != 0;
                digitalOutputEventArgs.interruptMask = mask;
                OnDigitalOutputEventReceived(digitalOutputEventArgs);
            }
            if ((source & 4) != 0)
            {
                timerEventArgs.fifoOverflow = overflow != 0;
                timerEventArgs.interruptMask = mask;
                OnTimerEventReceived(timerEventArgs);
            }
            if ((source & 8) != 0)
            {
                counterEventArgs.fifoOverflow = overflow != 0;
                counterEventArgs.interruptMask = mask;
                OnCounterEventReceived(counterEventArgs);
            }
        }
        #endregion 

        #region General Library Functions

        /// <summary>
        /// No event fires until this registers the callback. The native status is returned as is,
        /// so a nonzero result means the events will not arrive.
        /// </summary>
        public Int32 SetBoardIntRoutine()
        {
            return (DllImport.i_PCIe1564_SetBoardIntRoutine(handle, interruptFunctionHandler));
        }

        /// <summary>
        /// Close calls this too, so calling it directly is needed only to stop events while keeping
        /// the board open.
        /// </summary>
        public Int32 ResetBoardIntRoutine()
        {
            return (DllImport.i_PCIe1564_ResetBoardIntRoutine(handle));
        }

        #endregion

        #region Board Functions

        /// <summary>
        /// Uses the open handle and returns the native status widened to Int32, like the rest of
        /// the wrappers below.
        /// </summary>
        public Int32 GetBoardFirmwareVersion(out UInt32 version)
        {
            return (DllImport.i_PCIe1564_GetBoardFirmwareVersion(handle, out version));
        }
        #endregion

        #region Digital Output Functions
        /// <summary>
        /// The wrapper keeps no output state; each call forwards the handle and arguments unchanged
        /// and returns the native status.
        /// </summary>
        public Int32 SetDigitalOutputMemoryOn()
        {
            return (DllImport.i_PCIe1564_SetDigitalOutputMemoryOn(handle));
        }

        public Int32 SetDigitalOutputMemoryOff()
        {
            return (DllImport.i_PCIe1564_SetDigitalOutputMemoryOff(handle));
        }

        /// <summary>
        /// The channel byte is passed through unchanged; the wrapper checks no range, so the native
        /// status reports any invalid channel.
        /// </summary>
        public Int32 Set1DigitalOutputOn(byte channel)
        {
            return (DllImport.i_PCIe1564_Set1DigitalOutputOn(handle, channel));
        }

        public Int32 Set1DigitalOutputOff(byte channel)
        {
            return (DllImport.i_PCIe1564_Set1DigitalOutputOff(handle, channel));
        }

        /// <summary>
        /// The port and mask go to the native library exactly as given.
        /// </summary>
        public Int32 Set4DigitalOutputsOn(byte port, byte mask)
        {
            return (DllImport.i_PCIe1564_Set4DigitalOutputsOn(handle, port, mask));
        }

        public Int32 Set4DigitalOutputsOff(byte port, byte mask)
        {
            return (DllImport.i_PCIe1564_Set4DigitalOutputsOff(handle, port, mask));
        }

        public Int32 Set8DigitalOutputsOn(byte port, byte mask)
        {
            return (DllImport.i_PCIe1564_Set8DigitalOutputsOn(handle, port, mask));
        }

        public Int32 Set8DigitalOutputsOff(byte port, byte mask)
        {
            return (DllImport.i_PCIe1564_Set8DigitalOutputsOff(handle, port, mask));
        }

        /// <summary>
        /// The 16-output variants take a UInt16 mask, twice the width of the 4- and 8-output masks.
        /// </summary>
        public Int32 Set16DigitalOutputsOn(byte port, UInt16 mask)
        {
            return (DllImport.i_PCIe1564_Set16DigitalOutputsOn(handle, port, mask));
        }

        public Int32 Set16DigitalOutputsOff(byte port, UInt16 mask)
        {
            return (DllImport.i_PCIe1564_Set16DigitalOutputsOff(handle, port, mask));
        }

        /// <summary>
        /// There is no port here; the mask covers a full 32-bit word.
        /// </summary>
        public Int32 Set32DigitalOutputsOn(UInt32 mask)
        {
            return (DllImport.i_PCIe1564_Set32DigitalOutputsOn(handle, mask));
        }

        public Int32 Set32DigitalOutputsOff(UInt32 mask)
        {
            return (DllImport.i_PCIe1564_Set32DigitalOutputsOff(handle, mask));
        }

        /// <summary>
        /// A separate native call from Set32DigitalOutputsOn and Off, with the same 32-bit
        /// argument.
        /// </summary>
        public Int32 SetAllDigitalOutputs(UInt32 mask)
        {
            return (DllImport.i_PCIe1564_SetAllDigitalOutputs(handle, mask));
        }

        /// <summary>
        /// The status is written by the native call through the out parameter.
        /// </summary>
        public Int32 Get1DigitalOutputStatus(byte channel, out byte status)
        {
            return (DllImport.i_PCIe1564_Get1DigitalOutputStatus(handle, channel, out status));
        }

        public Int32 Get32DigitalOutputsStatus(out UInt32 status)
        {
            return (DllImport.i_PCIe1564_Get32DigitalOutputsStatus(handle, out status));
        }

        /// <summary>
        /// The mask byte is passed through unchanged.
        /// </summary>
        public Int32 EnableDisableOutputInterrupts(byte mask)
        {
            return (DllImport.i_PCIe1564_EnableDisableOutputInterrupts(handle, mask));
        }
        #endregion

        #region Digital Input Functions
        /// <summary>
        /// Each read fills its out value from the native call and returns the native status; check
        /// the status before using the value.
        /// </summary>
        public Int32 Read1DigitalInput(byte channel, out byte value)
        {
            return (DllImport.i_PCIe1564_Read1DigitalInput(handle, channel, out value));
        }

        public Int32 Read4DigitalInputs(byte port, out byte value)
        {
            return (DllImport.i_PCIe1564_Read4DigitalInputs(handle, port, out value));
        }

        public Int32 Read8DigitalInputs(byte port, out byte value)
        {
            return (DllImport.i_PCIe1564_Read8DigitalInputs(handle, port, out value));
        }

        /// <summary>
        /// Returns a UInt16, matching the 16-bit output functions.
        /// </summary>
        public Int32 Read16DigitalInputs(byte port, out UInt16 value)
        {
            return (DllImport.i_PCIe1564_Read16DigitalInputs(handle, port, out value));
        }

        public Int32 Read32DigitalInputs(out UInt32 value)
        {
            return (DllImport.i_PCIe1564_Read32DigitalInputs(handle, out value));
        }
        #endregion

        #region Digital Input Event Logic
        /// <summary>
        /// The wrapper tracks no state across Init, Start, Stop and Release, so any required call
        /// order is checked, if at all, only by the native library.
        /// </summary>
        public Int32 InitDigitalInputEventLogic(byte interruptLogic, UInt32 digitalInputMode1, UInt32 digitalInputMode2)
        {
            return (DllImport.i_PCIe1564_InitDigitalInputEventLogic(handle, interruptLogic, digitalInputMode1, digitalInputMode2));
        }

        public Int32 StartDigitalInputEventLogic()
        {
            return (DllImport.i_PCIe1564_StartDigitalInputEventLogic(handle));
        }

        public Int32 StopDigitalInputEventLogic()
        {
            return (DllImport.i_PCIe1564_StopDigitalInputEventLogic(handle));
        }

        public Int32 ReleaseDigitalInputEventLogic()
        {
            return (DllImport.i_PCIe1564_ReleaseDigitalInputEventLogic(handle));
        }
        #endregion

        #region Counter Functions
        /// <summary>
        /// The counter reload value is 32-bit, while the timer and watchdog reload values are
        /// UInt16, limited to 0 to 65535.
        /// </summary>
        public Int32 InitAndStartCounter(byte counterNbr, byte direction, byte extEdgeDetection, UInt32 reloadValue, byte interruptFlag)
        {
            return (DllImport.i_PCIe1564_InitAndStartCounter(handle, counterNbr, direction, extEdgeDetection, reloadValue, interruptFlag));
        }

        /// <summary>
        /// One call returns two flag bytes and the 32-bit counter value.
        /// </summary>
        public Int32 ReadCounterStatusAndValue(byte counterNbr, out byte softTrg, out byte clear, out UInt32 value)
        {
            return (DllImport.i_PCIe1564_ReadCounterStatusAndValue(handle, counterNbr, out softTrg, out clear, out value));
        }

        public Int32 StopAndReleaseCounter(byte counterNbr)
        {
            return (DllImport.i_PCIe1564_StopAndReleaseCounter(handle, counterNbr));
        }

        /// <summary>
        /// Each counter is addressed by the byte counterNbr, passed through unchanged.
        /// </summary>
        public Int32 ClearCounter(byte counterNbr)
        {
            return (DllImport.i_PCIe1564_ClearCounter(handle, counterNbr));
        }

        public Int32 TriggerCounter(byte counterNbr)
        {
            return (DllImport.i_PCIe1564_TriggerCounter(handle, counterNbr));
        }
        #endregion

        #region Timer Functions
        /// <summary>
        /// reloadValue is 16-bit, so it ranges from 0 to 65535.
        /// </summary>
        public Int32 InitAndStartTimer(byte timerNbr, byte timeBase, UInt16 reloadValue, byte interruptFlag)
        {
            return (DllImport.i_PCIe1564_InitAndStartTimer(handle, timerNbr, timeBase, reloadValue, interruptFlag));
        }

        public Int32 ReadTimerValue(byte timerNbr, out UInt16 value)
        {
            return (DllImport.i_PCIe1564_ReadTimerValue(handle, timerNbr, out value));
        }

        /// <summary>
        /// Returns both status bytes and the current timer value in one native call.
        /// </summary>
        public Int32 ReadTimerStatus(byte timerNbr, out byte timerStatus, out byte softwareTriggerStatus, out UInt16 timerValue)
        {
            return (DllImport.i_PCIe1564_ReadTimerStatus(handle, timerNbr, out timerStatus, out softwareTriggerStatus, out timerValue));
        }

        public Int32 StopAndReleaseTimer(byte timerNbr)
        {
            return (DllImport.i_PCIe1564_StopAndReleaseTimer(handle, timerNbr));
        }

        public Int32 TriggerTimer(byte timerNbr)
        {
            return (DllImport.i_PCIe1564_TriggerTimer(handle, timerNbr));
        }
        #endregion

        #region Watchdog Functions
        /// <summary>
        /// Takes no unit number; the watchdog is addressed through the handle alone.
        /// </summary>
        public Int32 InitAndStartWatchdog(byte timeBase, UInt16 reloadValue, byte interruptFlag)
        {
            return (DllImport.i_PCIe1564_InitAndStartWatchdog(handle, timeBase, reloadValue, interruptFlag));
        }

        public Int32 StopAndReleaseWatchdog()
        {
            return (DllImport.i_PCIe1564_StopAndReleaseWatchdog(handle));
        }

        public Int32 ReadWatchdogValue(out UInt16 value)
        {
            return (DllImport.i_PCIe1564_ReadWatchdogValue(handle, out value));
        }

        /// <summary>
        /// Returns both status bytes and the current watchdog value in one native call.
        /// </summary>
        public Int32 ReadWatchdogStatus(out byte watchdogStatus, out byte softwareTriggerStatus, out UInt16 watchdogValue)
        {
            return (DllImport.i_PCIe1564_ReadWatchdogStatus(handle, out watchdogStatus, out softwareTriggerStatus, out watchdogValue));
        }

        public Int32 TriggerWatchdog()
        {
            return (DllImport.i_PCIe1564_TriggerWatchdog(handle));
        }
        #endregion

        #region Miscellaneous Functions
        /// <summary>
        /// The revision is a signed byte, as the native declaration gives it.
        /// </summary>
        public Int32 GetHardwareRevision(out sbyte revision)
        {
            return (DllImport.i_PCIe1564_GetHardwareRevision(handle, out revision));
        }

        /// <summary>
        /// The serial number returns through the out parameter, widened to nothing; it stays a
        /// UInt32.
        /// </summary>
        public Int32 GetSerialNumber(out UInt32 serialNumber)
        {
            return (DllImport.i_PCIe1564_GetSerialNumber(handle, out serialNumber));
        }
        #endregion

        #region Xilinx Logic Functions
        /// <summary>
        /// These four calls move raw 32-bit words and a status byte; nothing here interprets them.
        /// </summary>
        public Int32 LoadLogicCommand(UInt32 command)
        {
            return (DllImport.i_PCIe1564_LoadLogicCommand(handle, command));
        }

        public Int32 LoadLogicWrite(UInt32 data)
        {
            return (DllImport.i_PCIe1564_LoadLogicWrite(handle, data));
        }

        public Int32 LoadLogicRead(out UInt32 data)
        {
            return (DllImport.i_PCIe1564_LoadLogicRead(handle, out data));
        }

        public Int32 GetLoadLogicStatus(out byte status)
        {
            return (DllImport.i_PCIe1564_GetLoadLogicStatus(handle, out status));
        }
        #endregion
    }
}
