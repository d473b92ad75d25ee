/*
 * Wraps one opened board handle in an object whose methods forward to the native calls in
 * DllImport and return their codes as int. OpenBoard is the only way to get an instance: it checks
 * the board count and index, opens the board and stores the handle. SetBoardIntRoutine hands the
 * library a delegate bound to InterruptFunction. InterruptFunction splits each interrupt by source
 * bit into four events, refilling one reused args object per kind. Close detaches that routine and
 * closes the handle; if Close is never called, the finalizer closes the handle instead.
 */
using System;
using System.Runtime.InteropServices;

namespace PCIe2032_NET
{
    /// <summary>
    /// Each instance owns one handle. OpenBoard's object initializer sets index and handle after
    /// the private constructor has run.
    /// </summary>
    public class PCIe2032
    {
        /// <summary>
        /// Stays -1 until OpenBoard stores the index the board was opened with.
        /// </summary>
        private int index;
        /// <summary>
        /// Passed as the first argument to every instance call. It is IntPtr.Zero before opening
        /// and after Close.
        /// </summary>
        private IntPtr handle;
        /// <summary>
        /// Holds the delegate bound to InterruptFunction for the object's lifetime. The native side
        /// receives only a function pointer, so this reference is what keeps the delegate from
        /// being collected while it is registered.
        /// </summary>
        private DllImport.InterruptFunctionEventHandler interruptFunctionHandler;
        /// <summary>
        /// Each args object is created once and refilled on every interrupt of its kind. A handler
        /// that keeps one sees its fields overwritten by later interrupts.
        /// </summary>
        private DigitalInputEventLogicEventArgs digitalInputEventLogicEventArgs;
        private DigitalOutputEventArgs digitalOutputEventArgs;
        private TimerEventArgs timerEventArgs;
        private CounterEventArgs counterEventArgs;

        // Callback delegates
        public delegate void CounterEventHandler(object source, CounterEventArgs eventArgs);
        public delegate void DigitalInputEventLogicEventHandler(object source, DigitalInputEventLogicEventArgs eventArgs);
        public delegate void DigitalOutputEventHandler(object source, DigitalOutputEventArgs eventArgs);
        public delegate void TimerEventHandler(object source, TimerEventArgs eventArgs);

        /// <summary>
        /// These events can only be raised from InterruptFunction, so nothing fires until
        /// SetBoardIntRoutine has registered it; each handler receives this wrapper as source.
        /// </summary>
        public event DigitalInputEventLogicEventHandler DigitalInputEventLogicEventReceived;
        public event DigitalOutputEventHandler DigitalOutputEventReceived;
        public event TimerEventHandler TimerEventReceived;
        public event CounterEventHandler CounterEventReceived;

        #region Setup API
        /// <summary>
        /// Private, so instances come only from OpenBoard. It leaves the board marked closed (index
        /// -1, zero handle) and prepares the args objects and the callback delegate.
        /// </summary>
        private PCIe2032()
        {
            index = -1;
            handle = IntPtr.Zero;
            digitalInputEventLogicEventArgs = new DigitalInputEventLogicEventArgs();
            digitalOutputEventArgs = new DigitalOutputEventArgs();
            timerEventArgs = new TimerEventArgs();
            counterEventArgs = new CounterEventArgs();

            // The delegate is bound once here, so every call to SetBoardIntRoutine registers the
            // same instance that the field holds.
            interruptFunctionHandler = new DllImport.InterruptFunctionEventHandler(InterruptFunction);
            GC.KeepAlive(interruptFunctionHandler);
        }

        /// <summary>
        /// Runs only when Close was never called, because Close suppresses finalization. It closes
        /// whatever handle is stored, without resetting the interrupt routine first.
        /// </summary>
        ~PCIe2032()
        {
            DllImport.i_PCIe2032_CloseBoard(this.handle);
            index = -1;
            handle = IntPtr.Zero;
        }

        /// <summary>
        /// Resets the interrupt routine and closes the handle now, so the finalizer has nothing
        /// left to close; the object takes no further calls.
        /// </summary>
        public int Close()
        {
            // The routine is detached before the handle is closed, so the library no longer holds
            // the callback pointer afterwards. The reset's return code is discarded, and only the
            // close result is returned.
            ResetBoardIntRoutine();
            int returnCode = DllImport.i_PCIe2032_CloseBoard(this.handle);
            // A zero handle marks the object as closed.
            handle = IntPtr.Zero;
            // Without this call, the finalizer would later call CloseBoard again for this object.
            GC.SuppressFinalize(this);
            return returnCode;
        }

        /// <summary>
        /// Returns null, after writing a message to the console, in three cases: counting fails,
        /// the index is out of range, or the open call returns nonzero.
        /// </summary>
        public static PCIe2032 OpenBoard(int index)
        {
            int count;
            IntPtr handle = IntPtr.Zero;
            // GetBoardCount returns -1 only when the native count call fails.
            count = PCIe2032.GetBoardCount();
            if (count == -1)
            {
                Console.WriteLine("GetBoardCount failed!");
                return null;
            }
            // Valid indices run from 0 to count-1. With 2 boards, index 2 is rejected and index 1
            // is opened.
            if (index < 0
                || index >= count)
            {
                Console.WriteLine("Invalid index!");
                return null;
            }
            // The cast to Byte cannot wrap, because count is at most 255 and any index that passes
            // the check is below it.
            if (DllImport.i_PCIe2032_OpenBoardViaIndex((Byte)index, out handle) != 0)
            {
                Console.WriteLine("i_PCIe2032_OpenBoardViaIndex failed!");
                return null;
            }
            // The initializer runs after the constructor and overwrites its -1 index and zero
            // handle.
            return new PCIe2032 { index = index, handle = handle };
        }

        /// <summary>
        /// The count is read as a byte and widened, so a successful result lies in 0–255 and -1
        /// cannot be mistaken for a real count.
        /// </summary>
        public static int GetBoardCount()
        {
            byte count = 0;
            if (DllImport.i_PCIe2032_GetNumberOfBoards(out count) != 0)
            {
                return -1;
            }
            return count;
        }

        /// <summary>
        /// Copies the library's ANSI message into a managed string; a zero pointer yields null.
        /// </summary>
        public String GetLastError()
        {
            return Marshal.PtrToStringAnsi(DllImport.pc_PCIe2032_GetLastError(this.handle));
        }

        // Called when shared data events available
        protected virtual void OnDigitalInputEventLogicEventReceived(DigitalInputEventLogicEventArgs eventArgs)
        {
            // The null check skips raising when no handler is subscribed. Being virtual, these
            // methods let a subclass change how each event is raised.
            if (DigitalInputEventLogicEventReceived != null) DigitalInputEventLogicEventReceived(this, eventArgs);
        }

        protected virtual void OnDigitalOutputEventReceived(DigitalOutputEventArgs eventArgs)
        {
            // Same pattern for output events.
            if (DigitalOutputEventReceived != null) DigitalOutputEventReceived(this, eventArgs);
        }

        protected virtual void OnTimerEventReceived(TimerEventArgs eventArgs)
        {
            // Same pattern for timer events.
            if (TimerEventReceived != null) TimerEventReceived(this, eventArgs);
        }

        protected virtual void OnCounterEventReceived(CounterEventArgs eventArgs)
        {
            // Same pattern for counter events.
            if (CounterEventReceived != null) CounterEventReceived(this, eventArgs);
        }

        //InterruptFunction
        private void InterruptFunction(IntPtr handle, byte overflow, uint source, uint mask, IntPtr args, uint argsSize)
        {
            // source is a bit set: 0x1 input event logic, 0x2 outputs, 0x4 timer, 0x8 counter. The
            // checks are independent, so a source of 0x5 raises the input event and then the timer
            // event, both with the same overflow flag and mask.
            if ((source & 0x1) > 0)
            {
                // argsSize counts 32-bit values, so the byte buffer is four times larger: for
                // argsSize 3 it holds 12 bytes.
                byte[] pargs = new byte[argsSize * 4];
                digitalInputEventLogicEventArgs.fifoOverflow = overflow != 0;
                digitalInputEventLogicEventArgs.interruptMask = mask;
                digitalInputEventLogicEventArgs.size = argsSize;
                // The array is allocated fresh on each interrupt, unlike the reused args object,
                // so an array a handler keeps retains its contents.
                digitalInputEventLogicEventArgs.args = new uint[argsSize];
                // The raw bytes are copied out of native memory before decoding; args must point
                // to at least argsSize*4 readable bytes.
                Marshal.Copy(args, pargs, 0, (Int32)argsSize * 4);
                for (int i = 0; i < argsSize; i++)
                {
                    // Each value is built from four consecutive bytes in the machine's byte order.
                    // For argsSize 3, args[1] comes from bytes 4–7.
                    digitalInputEventLogicEventArgs.args[i] = BitConverter.ToUInt32(pargs, i * 4);
                }
                OnDigitalInputEventLogicEventReceived(digitalInputEventLogicEventArgs);
            }
            // Output, timer and counter events carry only the overflow flag and mask; the args
            // pointer is read only for input events.
            if ((source & 0x2) > 0)
            {
                digitalOutputEventArgs.fifoOverflow = overflow != 0;
                digitalOutputEventArgs.interruptMask = mask;
                OnDigitalOutputEventReceived(digitalOutputEventArgs);
            }
            if ((source & 0x4) > 0)
            {
                timerEventArgs.fifoOverflow = overflow != 0;
                timerEventArgs.interruptMask = mask;
                OnTimerEventReceived(timerEventArgs);
            }
            if ((source & 0x8) > 0)
            {
                counterEventArgs.fifoOverflow = overflow != 0;
                counterEventArgs.interruptMask = mask;
                OnCounterEventReceived(counterEventArgs);
            }
        }

        /// <summary>
        /// Registers the delegate held in the field. InterruptFunction is reached only through this
        /// registration, so no event fires before it.
        /// </summary>
        public int SetBoardIntRoutine()
        {
            return DllImport.i_PCIe2032_SetBoardIntRoutine(this.handle, this.interruptFunctionHandler);
        }

        /// <summary>
        /// Removes the registration; Close calls this before closing the handle.
        /// </summary>
        public int ResetBoardIntRoutine()
        {
            return DllImport.i_PCIe2032_ResetBoardIntRoutine(this.handle);
        }
        #endregion

        #region DigitalOutput API
        /// <summary>
        /// Each wrapper from here on passes the stored handle and its arguments unchanged to the
        /// matching native call and widens the Int16 result to int. No range checks are done in
        /// this class.
        /// </summary>
        public int SetDigitalOutputMemoryOn()
        {
            return DllImport.i_PCIe2032_SetDigitalOutputMemoryOn(this.handle);
        }

        public int SetDigitalOutputMemoryOff()
        {
            return DllImport.i_PCIe2032_SetDigitalOutputMemoryOff(this.handle);
        }

        /// <summary>
        /// channel goes to the library as-is.
        /// </summary>
        public int Set1DigitalOutputOn(byte channel)
        {
            return DllImport.i_PCIe2032_Set1DigitalOutputOn(this.handle, channel);
        }

        public int Set1DigitalOutputOff(byte channel)
        {
            return DllImport.i_PCIe2032_Set1DigitalOutputOff(this.handle, channel);
        }

        /// <summary>
        /// Mask width grows with the variant: byte for 4 and 8 outputs, ushort for 16, uint for 32
        /// and for SetAllDigitalOutputs.
        /// </summary>
        public int Set4DigitalOutputsOn(byte port, byte mask)
        {
            return DllImport.i_PCIe2032_Set4DigitalOutputsOn(this.handle, port, mask);
        }

        public int Set4DigitalOutputsOff(byte port, byte mask)
        {
            return DllImport.i_PCIe2032_Set4DigitalOutputsOff(this.handle, port, mask);
        }

        public int Set8DigitalOutputsOn(byte port, byte mask)
        {
            return DllImport.i_PCIe2032_Set8DigitalOutputsOn(this.handle, port, mask);
        }

        public int Set8DigitalOutputsOff(byte port, byte mask)
        {
            return DllImport.i_PCIe2032_Set8DigitalOutputsOff(this.handle, port, mask);
        }

        public int Set16DigitalOutputsOn(byte port, ushort mask)
        {
            return DllImport.i_PCIe2032_Set16DigitalOutputsOn(this.handle, port, mask);
        }

        public int Set16DigitalOutputsOff(byte port, ushort mask)
        {
            return DllImport.i_PCIe2032_Set16DigitalOutputsOff(this.handle, port, mask);
        }

        public int Set32DigitalOutputsOn(uint mask)
        {
            return DllImport.i_PCIe2032_Set32DigitalOutputsOn(this.handle, mask);
        }

        public int Set32DigitalOutputsOff(uint mask)
        {
            return DllImport.i_PCIe2032_Set32DigitalOutputsOff(this.handle, mask);
        }

        public int SetAllDigitalOutputs(uint mask)
        {
            return DllImport.i_PCIe2032_SetAllDigitalOutputs(this.handle, mask);
        }

        /// <summary>
        /// The value comes back through the out parameter, and the int return is the library's
        /// status code, so check the code before using the value.
        /// </summary>
        public int Get1DigitalOutputStatus(byte channel, out byte status)
        {
            return DllImport.i_PCIe2032_Get1DigitalOutputStatus(this.handle, channel, out status);
        }

        public int Get32DigitalOutputsStatus(out uint status)
        {
            return DllImport.i_PCIe2032_Get32DigitalOutputsStatus(this.handle, out status);
        }

        /// <summary>
        /// The mask byte is forwarded without interpretation.
        /// </summary>
        public int EnableDisableOutputInterrupts(byte mask)
        {
            return DllImport.i_PCIe2032_EnableDisableOutputInterrupts(this.handle, mask);
        }
        #endregion

        #region DigitalInput API
        /// <summary>
        /// The width of the out value matches the number of inputs read: byte for 1, 4 and 8,
        /// ushort for 16, uint for 32.
        /// </summary>
        public int Read1DigitalInput(byte channel, out byte value)
        {
            return DllImport.i_PCIe2032_Read1DigitalInput(this.handle, channel, out value);
        }

        public int Read4DigitalInputs(byte port, out byte value)
        {
            return DllImport.i_PCIe2032_Read4DigitalInputs(this.handle, port, out value);
        }

        public int Read8DigitalInputs(byte port, out byte value)
        {
            return DllImport.i_PCIe2032_Read8DigitalInputs(this.handle, port, out value);
        }

        public int Read16DigitalInputs(byte port, out ushort value)
        {
            return DllImport.i_PCIe2032_Read16DigitalInputs(this.handle, port, out value);
        }

        public int Read32DigitalInputs(out uint value)
        {
            return DllImport.i_PCIe2032_Read32DigitalInputs(this.handle, out value);
        }

        /// <summary>
        /// Init, Start, Stop and Release only forward to the library. This class keeps no state
        /// about whether the logic is initialised or running and enforces no call order.
        /// </summary>
        public int InitDigitalInputEventLogic(byte interruptLogic, uint digitalInputMode1, uint digitalInputMode2)
        {
            return DllImport.i_PCIe2032_InitDigitalInputEventLogic(this.handle, interruptLogic, digitalInputMode1, digitalInputMode2);
        }

        public int StartDigitalInputEventLogic()
        {
            return DllImport.i_PCIe2032_StartDigitalInputEventLogic(this.handle);
        }

        public int StopDigitalInputEventLogic()
        {
            return DllImport.i_PCIe2032_StopDigitalInputEventLogic(this.handle);
        }

        public int ReleaseDigitalInputEventLogic()
        {
            return DllImport.i_PCIe2032_ReleaseDigitalInputEventLogic(this.handle);
        }
        #endregion

        #region Counter API
        /// <summary>
        /// reloadValue is a uint here, while the timer and watchdog take a ushort.
        /// </summary>
        public int InitAndStartCounter(byte counterNbr, byte direction, byte extEdgeDetection, uint reloadValue, byte interruptFlag)
        {
            return DllImport.i_PCIe2032_InitAndStartCounter(this.handle, counterNbr, direction, extEdgeDetection, reloadValue, interruptFlag);
        }

        /// <summary>
        /// Fills all three out parameters from one native call.
        /// </summary>
        public int ReadCounterStatusAndValue(byte counterNbr, out byte softTrg, out byte clear, out uint value)
        {
            return DllImport.i_PCIe2032_ReadCounterStatusAndValue(this.handle, counterNbr, out softTrg, out clear, out value);
        }

        public int StopAndReleaseCounter(byte counterNbr)
        {
            return DllImport.i_PCIe2032_StopAndReleaseCounter(this.handle, counterNbr);
        }

        public int ClearCounter(byte counterNbr)
        {
            return DllImport.i_PCIe2032_ClearCounter(this.handle, counterNbr);
        }

        public int TriggerCounter(byte counterNbr)
        {
            return DllImport.i_PCIe2032_TriggerCounter(this.handle, counterNbr);
        }
        #endregion

        #region Timer API
        /// <summary>
        /// The timer number chosen here is the one the read, stop and trigger calls expect.
        /// </summary>
        public int InitAndStartTimer(byte timerNbr, byte timeBase, ushort reloadValue, byte interruptFlag)
        {
            return DllImport.i_PCIe2032_InitAndStartTimer(this.handle, timerNbr, timeBase, reloadValue, interruptFlag);
        }

        public int ReadTimerValue(byte timerNbr, out ushort value)
        {
            return DllImport.i_PCIe2032_ReadTimerValue(this.handle, timerNbr, out value);
        }

        public int ReadTimerStatus(byte timerNbr, out byte timerStatus, out byte softwareTriggerStatus, out ushort timerValue)
        {
            return DllImport.i_PCIe2032_ReadTimerStatus(this.handle, timerNbr, out timerStatus, out softwareTriggerStatus, out timerValue);
        }

        public int StopAndReleaseTimer(byte timerNbr)
        {
            return DllImport.i_PCIe2032_StopAndReleaseTimer(this.handle, timerNbr);
        }

        public int TriggerTimer(byte timerNbr)
        {
            return DllImport.i_PCIe2032_TriggerTimer(this.handle, timerNbr);
        }
        #endregion

        #region Watchdog API
        /// <summary>
        /// The watchdog calls take no number, unlike the counter and timer calls.
        /// </summary>
        public int InitAndStartWatchdog(byte timeBase, ushort reloadValue, byte interruptFlag)
        {
            return DllImport.i_PCIe2032_InitAndStartWatchdog(this.handle, timeBase, reloadValue, interruptFlag);
        }

        public int StopAndReleaseWatchdog()
        {
            return DllImport.i_PCIe2032_StopAndReleaseWatchdog(this.handle);
        }
        
        public int ReadWatchdogValue(out ushort value)
        {
            return DllImport.i_PCIe2032_ReadWatchdogValue(this.handle, out value);
        }

        public int ReadWatchdogStatus(out byte watchdogStatus, out byte softwareTriggerStatus, out ushort watchdogValue)
        {
            return DllImport.i_PCIe2032_ReadWatchdogStatus(this.handle, out watchdogStatus, out softwareTriggerStatus, out watchdogValue);
        }

        /// <summary>
        /// Like every wrapper here, returns the library's code unchanged.
        /// </summary>
        public int TriggerWatchdog()
        {
            return DllImport.i_PCIe2032_TriggerWatchdog(this.handle);
        }
        #endregion
    }
}
