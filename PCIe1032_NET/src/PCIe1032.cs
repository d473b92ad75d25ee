/*
 * Wraps one opened board behind an object. OpenBoard checks the board count and index, opens the
 * board through the native library and builds an instance holding the handle. The read, event
 * logic and timer methods then pass that handle to the matching native call and return its status
 * as an int. When SetBoardIntRoutine registers the stored delegate, the native side calls
 * InterruptFunction, which decodes the source bits and raises DigitalInputEventLogicEventReceived,
 * TimerEventReceived or both. Close resets the interrupt routine and closes the handle; if Close
 * is never called, the finalizer closes it instead.
 */
using System;
using System.Runtime.InteropServices;


[assembly: System.Reflection.AssemblyVersion("1.0.7.13")]
namespace PCIe1032_NET
{
    /// <summary>
    /// Instances come only from OpenBoard, because the constructor is private.
    /// </summary>
    public class PCIe1032
    {
        public delegate void DigitalInputEventLogicEventHandler(object source, DigitalInputEventLogicEventArgs eventArgs);
        public delegate void TimerEventHandler(object source, TimerEventArgs eventArgs);

        public event DigitalInputEventLogicEventHandler DigitalInputEventLogicEventReceived;
        public event TimerEventHandler TimerEventReceived;

        private int index;
        /// <summary>
        /// Native device handle: IntPtr.Zero before OpenBoard assigns it and again after Close or
        /// finalization.
        /// </summary>
        private IntPtr handle;
        /// <summary>
        /// Kept in a field so the delegate stays reachable as long as this object does. After
        /// SetBoardIntRoutine, the native library holds only a function pointer to it.
        /// </summary>
        private DllImport.InterruptFunctionEventHandler interruptFunctionHandler;
        /// <summary>
        /// A single instance is reused for every digital input interrupt, and InterruptFunction
        /// overwrites its fields each time. A handler that keeps the reference will see the values
        /// change on the next interrupt.
        /// </summary>
        private DigitalInputEventLogicEventArgs digitalInputEventLogicEventArgs;
        /// <summary>
        /// Reused for every timer interrupt in the same way, so its two fields are overwritten each
        /// time.
        /// </summary>
        private TimerEventArgs timerEventArgs;

        private PCIe1032()
        {
            // -1 marks an object with no board. OpenBoard's object initializer replaces index and
            // handle after this constructor runs.
            index = -1;
            handle = IntPtr.Zero;
            digitalInputEventLogicEventArgs = new DigitalInputEventLogicEventArgs();
            timerEventArgs = new TimerEventArgs();
            // The delegate targets this instance's InterruptFunction, so native interrupts reach
            // this object's subscribers.
            interruptFunctionHandler = new DllImport.InterruptFunctionEventHandler(InterruptFunction);
            GC.KeepAlive(interruptFunctionHandler);
        }

        /// <summary>
        /// The finalizer closes the native handle when the object is collected, unless Close has
        /// already closed it.
        /// </summary>
        ~PCIe1032()
        {
            DllImport.i_PCIe1032_CloseBoard(handle);
            index = -1;
            handle = IntPtr.Zero;
        }

        /// <summary>
        /// Resets the interrupt routine and closes the native handle now; the object takes no
        /// further calls.
        /// </summary>
        public int Close()
        {
            // Must run before handle is zeroed; otherwise it would be passed IntPtr.Zero.
            ResetBoardIntRoutine();
            int returnCode = DllImport.i_PCIe1032_CloseBoard(handle);
            handle = IntPtr.Zero;
            // Without this, the finalizer would later call CloseBoard a second time, with the
            // zeroed handle.
            GC.SuppressFinalize(this);
            return returnCode;
        }

        public static PCIe1032 OpenBoard(int index)
        {
            int count;
            IntPtr handle = IntPtr.Zero;

            // On any failure, OpenBoard prints a message and returns null rather than throwing. A
            // count of -1 means the native count query failed.
            count = GetBoardCount();
            if (count == -1)
            {
                Console.WriteLine("GetBoardCount failed!");
                return null;
            }
            // Valid indexes run from 0 to count - 1, so with count 2, index 2 is rejected. The
            // count fits in a byte, so the cast below cannot truncate.
            if ((index < 0) || (index >= count))
            {
                Console.WriteLine("Invalid index!");
                return null;
            }
            if (DllImport.i_PCIe1032_OpenBoardViaIndex((byte)index, out handle) != 0)
            {
                Console.WriteLine("i_PCIe1032_OpenBoardViaIndex failed!");
                return null;
            }
            // The object initializer runs after the private constructor, so handle and index
            // overwrite its defaults.
            return new PCIe1032
            {
                index = index,
                handle = handle
            };
        }

        public static int GetBoardCount()
        {
            byte boardCount = 0;

            // A nonzero native status becomes -1. Otherwise the count is returned, which is 0 to
            // 255 because it comes back as a byte.
            if (DllImport.i_PCIe1032_GetNumberOfBoards(out boardCount) != 0)
            {
                return -1;
            }
            return boardCount;
        }

        public string GetLastError()
        {
            return Marshal.PtrToStringAnsi(DllImport.pc_PCIe1032_GetLastError(handle));
        }



        // EVENT HANDLING
        protected virtual void OnDigitalInputEventLogicEventReceived(DigitalInputEventLogicEventArgs eventArgs)
        {
            // Skips raising the event when nobody has subscribed. The method is virtual so a
            // subclass can intercept the event.
            if (DigitalInputEventLogicEventReceived != null)
            {
                DigitalInputEventLogicEventReceived(this, eventArgs);
            }
        }

        protected virtual void OnTimerEventReceived(TimerEventArgs eventArgs)
        {
            if (TimerEventReceived != null)
            {
                TimerEventReceived(this, eventArgs);
            }
        }

        /// <summary>
        /// Called by the native library through the registered delegate. Each source bit is tested
        /// on its own, so one call can raise both the digital input event and the timer event.
        /// </summary>
        private void InterruptFunction(IntPtr handle, byte overflow, UInt32 source, UInt32 mask, IntPtr args, UInt32 argsSize)
        {
            byte[] buffer;

            if ((source & 1u) != 0)
            {
                // argsSize counts 32-bit values, so the byte buffer is four times larger. With
                // argsSize 3, 12 bytes are copied, and args[0], args[1] and args[2] come from
                // bytes 0–3, 4–7 and 8–11.
                buffer = new byte[argsSize * 4];
                digitalInputEventLogicEventArgs.fifoOverflow = overflow != 0;
                digitalInputEventLogicEventArgs.interruptMask = mask;
                digitalInputEventLogicEventArgs.size = argsSize;
                // A new array is allocated on each interrupt, so arrays handed out earlier keep
                // their values even though the args object itself is reused.
                digitalInputEventLogicEventArgs.args = new UInt32[argsSize];
                Marshal.Copy(args, buffer, 0, (int)argsSize * 4);
                for (int i = 0; i < argsSize; i++)
                {
                    // BitConverter reads the bytes in the machine's byte order.
                    digitalInputEventLogicEventArgs.args[i] = BitConverter.ToUInt32(buffer, i * 4);
                }
                OnDigitalInputEventLogicEventReceived(digitalInputEventLogicEventArgs);
            }
            // Bit 2 of source marks a timer interrupt. Timer events carry only the overflow flag
            // and the mask, with no values.
            if ((source & 4u) != 0)
            {
                timerEventArgs.fifoOverflow = overflow != 0;
                timerEventArgs.interruptMask = mask;
                OnTimerEventReceived(timerEventArgs);
            }
        }


        // MISC

        public int SetBoardIntRoutine()
        {
            // Registers the stored delegate rather than a new one, so the native pointer stays
            // tied to a delegate this object keeps alive. No events are raised before this call
            // succeeds.
            return DllImport.i_PCIe1032_SetBoardIntRoutine(handle,
                interruptFunctionHandler);
        }

        public int ResetBoardIntRoutine()
        {
            return DllImport.i_PCIe1032_ResetBoardIntRoutine(handle);
        }



        // INPUT FUNCTIONS

        public int Read1DigitalInput(byte channel, out byte value)
        {
            // Each read writes value through the native call and returns the native status widened
            // to int.
            return DllImport.i_PCIe1032_Read1DigitalInput(handle, channel, out value);
        }

        public int Read4DigitalInputs(byte port, out byte value)
        {
            return DllImport.i_PCIe1032_Read4DigitalInputs(handle, port, out value);
        }

        public int Read8DigitalInputs(byte port, out byte value)
        {
            return DllImport.i_PCIe1032_Read8DigitalInputs(handle, port, out value);
        }

        public int Read16DigitalInputs(byte port, out ushort value)
        {
            return DllImport.i_PCIe1032_Read16DigitalInputs(handle, port, out value);
        }

        public int Read32DigitalInputs(out UInt32 value)
        {
            return DllImport.i_PCIe1032_Read32DigitalInputs(handle, out value);
        }

        /// <summary>
        /// Events from this logic reach DigitalInputEventLogicEventReceived only if
        /// SetBoardIntRoutine has registered the interrupt routine.
        /// </summary>
        public int InitDigitalInputEventLogic(byte interruptLogic, UInt32 digitalInputMode1, UInt32 digitalInputMode2)
        {
            return DllImport.i_PCIe1032_InitDigitalInputEventLogic(handle, interruptLogic, digitalInputMode1, digitalInputMode2);
        }

        public int StartDigitalInputEventLogic()
        {
            return DllImport.i_PCIe1032_StartDigitalInputEventLogic(handle);
        }

        public int StopDigitalInputEventLogic()
        {
            return DllImport.i_PCIe1032_StopDigitalInputEventLogic(handle);
        }

        public int ReleaseDigitalInputEventLogic()
        {
            return DllImport.i_PCIe1032_ReleaseDigitalInputEventLogic(handle);
        }



        // TIMER FUNCTIONS

        public int InitAndStartTimer(byte timeBase, ushort reloadValue, byte interruptFlag)
        {
            // The arguments pass through unchanged. Timer interrupts arrive as TimerEventReceived
            // only once the interrupt routine is registered.
            return DllImport.i_PCIe1032_InitAndStartTimer(handle, timeBase, reloadValue, interruptFlag);
        }

        public int ReadTimerValue(out ushort value)
        {
            return DllImport.i_PCIe1032_ReadTimerValue(handle, out value);
        }

        public int ReadTimerStatus(out byte timerStatus, out byte softwareTriggerStatus, out ushort timerValue)
        {
            return DllImport.i_PCIe1032_ReadTimerStatus(handle, out timerStatus, out softwareTriggerStatus, out timerValue);
        }

        public int StopAndReleaseTimer()
        {
            return DllImport.i_PCIe1032_StopAndReleaseTimer(handle);
        }

        public int TriggerTimer()
        {
            return DllImport.i_PCIe1032_TriggerTimer(handle);
        }
    }
}
