/*
 * Wraps the native PCI1564.dll library for .NET code. DllImport declares the exported functions,
 * and PCI1564 holds one opened board's native handle and forwards each call to the matching
 * function. A caller gets an instance only through OpenBoard, which checks the index against
 * GetBoardNumber before opening the board. The caller then uses the digital I/O, watchdog, timer,
 * counter and interrupt methods, each of which returns the native Int16 status widened to int, and
 * ends with Close. If Close is never called, the finalizer closes the handle instead.
 */
using System;
using System.Runtime.InteropServices;


namespace PCI1564_NET
{
    /// <summary>
    /// Each instance owns the native handle for one board, and every instance method passes that
    /// stored handle to its native function unchanged.
    /// </summary>
    public class PCI1564
    {
        /// <summary>
        /// Holds the position given to OpenBoard, in the range 0 to count minus 1; the constructor
        /// and finalizer set it to -1, but Close leaves it as it was.
        /// </summary>
        int index;                          //Board Index
        /// <summary>
        /// Holds the native handle filled in by i_PCI1564_OpenBoardViaIndex; Close and the
        /// finalizer set it back to IntPtr.Zero after closing.
        /// </summary>
        IntPtr handle;                       //Board handle
        /// <summary>
        /// Keeps a managed reference to the delegate given to the native library, so the garbage
        /// collector cannot collect it while native code may still call through the function
        /// pointer.
        /// </summary>
        DllImport.InterruptFunctionEventHandler interruptHandler;

        // open and close
        PCI1564()                            // This class is for internal use only.
        {
            // Sets the not-opened values; OpenBoard overwrites both fields right after
            // construction, once the native open has succeeded.
            index = -1;
            handle = IntPtr.Zero;
        }
        /// <summary>
        /// The finalizer closes the board when the garbage collector gets to this object, unless
        /// Close has already released the native handle.
        /// </summary>
        ~PCI1564()
        {
            // The return code is discarded here because a finalizer has no caller to report it to.
            DllImport.i_PCI1564_CloseBoard(handle);
            // Clears both fields after closing, matching the values the constructor sets.
            index = -1;
            handle = IntPtr.Zero;
        }
        /// <summary>
        /// Resets the interrupt routine and closes the board now; the object takes no further calls.
        /// </summary>
        public int Close()
        {
            // The interrupt routine is reset while the handle is still open, because the reset
            // call needs a valid handle. Its return code is discarded, so Close reports only the
            // result of closing.
            ResetBoardIntRoutine();
            int returnCode = DllImport.i_PCI1564_CloseBoard(handle);
            // Clears the handle so the object no longer refers to the released board.
            handle = IntPtr.Zero;
            // Close has already released the handle, so finalization is suppressed; otherwise the
            // finalizer would call i_PCI1564_CloseBoard a second time.
            GC.SuppressFinalize(this);
            return returnCode;
        }
        /// <summary>
        /// Returns null, after printing a message to the console, in three cases: the count query
        /// fails, the index is out of range, or the native open returns a nonzero status. Otherwise
        /// it returns a new instance that owns the handle.
        /// </summary>
        public static PCI1564 OpenBoard(int index)
        {
            PCI1564 card = null;
            int numBoards = 0;
            IntPtr handle = IntPtr.Zero;

            // GetBoardNumber returns -1 only when the native count call fails, so -1 here means
            // the query failed and not that no boards exist.
            if ((numBoards = GetBoardNumber()) == -1)
            {
                Console.WriteLine("GetBoardNumber failed");
                return null;
            }
            // With two boards, indexes 0 and 1 pass and 2 is rejected. With zero boards, every
            // index is rejected, because index >= 0 holds for all indexes that pass the first
            // test.
            if (index < 0 || index >= numBoards)
            {
                Console.WriteLine("index not valid");
                return null;
            }

            // The cast to byte cannot lose bits here, because index is below numBoards, and
            // numBoards comes from a byte and is at most 255. The native function writes the new
            // handle into the local through ref.
            if (DllImport.i_PCI1564_OpenBoardViaIndex((byte)index, ref handle) != 0)
            {
                Console.WriteLine("i_PCI1564_OpenBoardViaIndex failed");
                return null;
            }

            // The instance is created only after the native open succeeds, so a returned object
            // always holds a handle that was opened.
            card = new PCI1564();
            card.index = index;
            card.handle = handle;

            return card;
        }

        /// <summary>
        /// GetBoardNumber
        /// </summary>
        /// <returns>number of available PCI1564, -1 upon failure</returns>
        public static int GetBoardNumber()
        {
            int ret = 0;

            byte numBoards = 0;

            // The native function writes the count into a byte, so at most 255 boards can be
            // reported.
            ret = DllImport.i_PCI1564_GetNumberOfBoards(ref numBoards);
            if (ret != 0)
            {
                return -1;
            }
            else
            {
                // The byte is widened to int, so every count from 0 to 255 stays distinct from the
                // -1 failure value.
                return numBoards;
            }
        }

        /// <summary>
        /// SetDigitalOutputMemoryOn
        /// </summary>
        public int SetDigitalOutputMemoryOn()
        {
            // Passes only the handle, and returns the native status as it comes back; OpenBoard
            // treats 0 from the native library as success.
            return DllImport.i_PCI1564_SetDigitalOutputMemoryOn(handle);
        }
        /// <summary>
        /// SetDigitalOutputMemoryOff
        /// </summary>
        public int SetDigitalOutputMemoryOff()
        {
            return DllImport.i_PCI1564_SetDigitalOutputMemoryOff(handle);
        }

        /// <summary>
        /// Set1DigitalOutputOn
        /// </summary>
        public int Set1DigitalOutputOn(byte channel)
        {
            // The channel byte is forwarded without a range check, so the native library alone
            // decides what an out-of-range channel does.
            return DllImport.i_PCI1564_Set1DigitalOutputOn(handle, channel);
        }

        /// <summary>
        /// Set1DigitalOutputOff
        /// </summary>
        public int Set1DigitalOutputOff(byte channel)
        {
            return DllImport.i_PCI1564_Set1DigitalOutputOff(handle, channel);
        }

        /// <summary>
        /// Set4DigitalOutputsOn
        /// </summary>
        public int Set4DigitalOutputsOn(byte port, byte value)
        {
            // Port selects which group is written and value supplies the bits for it; both bytes
            // are passed through unchecked.
            return DllImport.i_PCI1564_Set4DigitalOutputsOn(handle, port, value);
        }

        /// <summary>
        /// Set4DigitalOutputsOff
        /// </summary>
        public int Set4DigitalOutputsOff(byte port, byte value)
        {
            return DllImport.i_PCI1564_Set4DigitalOutputsOff(handle, port, value);
        }

        /// <summary>
        /// Set8DigitalOutputsOn
        /// </summary>
        public int Set8DigitalOutputsOn(byte port, byte value)
        {
            // Takes the same byte pair as the 4-output calls but goes to the 8-output native entry
            // point.
            return DllImport.i_PCI1564_Set8DigitalOutputsOn(handle, port, value);
        }

        /// <summary>
        /// Set8DigitalOutputsOff
        /// </summary>
        public int Set8DigitalOutputsOff(byte port, byte value)
        {
            return DllImport.i_PCI1564_Set8DigitalOutputsOff(handle, port, value);
        }

        /// <summary>
        /// Set16DigitalOutputsOn
        /// </summary>
        public int Set16DigitalOutputsOn(byte port, UInt16 value)
        {
            // The value is a UInt16 here, one bit wider per position than the 8-output calls, and
            // the port byte is still passed alongside it.
            return DllImport.i_PCI1564_Set16DigitalOutputsOn(handle, port, value);
        }

        /// <summary>
        /// Set16DigitalOutputsOff
        /// </summary>
        public int Set16DigitalOutputsOff(byte port, UInt16 value)
        {
            return DllImport.i_PCI1564_Set16DigitalOutputsOff(handle, port, value);
        }

        /// <summary>
        /// Set32DigitalOutputsOn
        /// </summary>
        public int Set32DigitalOutputsOn(UInt32 value)
        {
            // Has no port argument, so the single UInt32 value covers the whole 32-bit range at
            // once.
            return DllImport.i_PCI1564_Set32DigitalOutputsOn(handle, value);
        }

        /// <summary>
        /// Set32DigitalOutputsOff
        /// </summary>
        public int Set32DigitalOutputsOff(UInt32 value)
        {
            return DllImport.i_PCI1564_Set32DigitalOutputsOff(handle, value);
        }

        /// <summary>
        /// SetAllDigitalOutputs
        /// </summary>
        public int SetAllDigitalOutputs(UInt32 value)
        {
            // Has the same signature as the 32-output calls but uses a separate native entry
            // point, i_PCI1564_SetAllDigitalOutputs.
            return DllImport.i_PCI1564_SetAllDigitalOutputs(handle, value);
        }

        /// <summary>
        /// Get1DigitalOutputsStatus
        /// </summary>
        public int Get1DigitalOutputsStatus(byte channel, ref byte outputStatus)
        {
            // The native function writes the result into the caller's outputStatus variable
            // through ref; the managed name says Outputs but calls the singular entry point
            // Get1DigitalOutputStatus.
            return DllImport.i_PCI1564_Get1DigitalOutputStatus(handle, channel, ref outputStatus);
        }

        /// <summary>
        /// Get32DigitalOutputsStatus
        /// </summary>
        public int Get32DigitalOutputsStatus(ref UInt32 outputStatus)
        {
            // The 32-bit status is written into the caller's variable through ref, in the same way
            // as the single-channel query.
            return DllImport.i_PCI1564_Get32DigitalOutputsStatus(handle, ref outputStatus);
        }

        /// <summary>
        /// Read1DigitalInput
        /// </summary>
        public int Read1DigitalInput(byte channel, ref byte value)
        {
            // The input state is written through ref into the caller's byte. The int return
            // carries only the native status, not the input value.
            return DllImport.i_PCI1564_Read1DigitalInput(handle, channel, ref value);
        }

        /// <summary>
        /// Read4DigitalInputs
        /// </summary>
        public int Read4DigitalInputs(byte port, ref byte value)
        {
            return DllImport.i_PCI1564_Read4DigitalInputs(handle, port, ref value);
        }

        /// <summary>
        /// Read8DigitalInputs
        /// </summary>
        public int Read8DigitalInputs(byte port, ref byte value)
        {
            // Read4DigitalInputs and Read8DigitalInputs both fill a byte, so the caller reads a
            // 4-input or 8-input result from that one byte variable.
            return DllImport.i_PCI1564_Read8DigitalInputs(handle, port, ref value);
        }

        /// <summary>
        /// Read16DigitalInputs
        /// </summary>
        public int Read16DigitalInputs(byte port, ref UInt16 value)
        {
            // The result is written into a UInt16 through ref, matching the wider 16-input group.
            return DllImport.i_PCI1564_Read16DigitalInputs(handle, port, ref value);
        }

        /// <summary>
        /// Read32DigitalInputs
        /// </summary>
        public int Read32DigitalInputs(ref UInt32 value)
        {
            // Has no port argument; one UInt32 receives all 32 input bits through ref.
            return DllImport.i_PCI1564_Read32DigitalInputs(handle, ref value);
        }

        /// <summary>
        /// InitAndStartWatchdog
        /// </summary>
        public int InitAndStartWatchdog(UInt16 value)
        {
            // The UInt16 value is passed straight to the native initialisation call.
            return DllImport.i_PCI1564_InitAndStartWatchdog(handle, value);
        }

        /// <summary>
        /// TriggerWatchdog
        /// </summary>
        public int TriggerWatchdog()
        {
            // Passes only the handle; any timing rules between the watchdog calls belong to the
            // native library.
            return DllImport.i_PCI1564_TriggerWatchdog(handle);
        }

        /// <summary>
        /// ReadWatchdogStatus
        /// </summary>
        public int ReadWatchdogStatus(ref byte status)
        {
            // The native library writes the watchdog status byte into the caller's variable
            // through ref.
            return DllImport.i_PCI1564_ReadWatchdogStatus(handle, ref status);
        }

        /// <summary>
        /// StopAndReleaseWatchdog
        /// </summary>
        public int StopAndReleaseWatchdog()
        {
            return DllImport.i_PCI1564_StopAndReleaseWatchdog(handle);
        }

        /// <summary>
        /// InitAndStartTimer
        /// </summary>
        public int InitAndStartTimer(UInt16 timebase, UInt16 reloadValue, UInt16 interruptFlag)
        {
            // interruptFlag is a UInt16 here, while the counter method takes a byte for its
            // interruptFlag; each type matches its native declaration.
            return DllImport.i_PCI1564_InitAndStartTimer(handle, timebase, reloadValue, interruptFlag);
        }

        /// <summary>
        /// ReadTimerValue
        /// </summary>
        public int ReadTimerValue(ref UInt16 value)
        {
            // The current timer value is written into the caller's UInt16 through ref.
            return DllImport.i_PCI1564_ReadTimerValue(handle, ref value);
        }

        /// <summary>
        /// StopAndReleaseTimer
        /// </summary>
        public int StopAndReleaseTimer()
        {
            return DllImport.i_PCI1564_StopAndReleaseTimer(handle);
        }

        /// <summary>
        /// InitAndStartCounter
        /// </summary>
        public int InitAndStartCounter(byte counterNbr, byte direction, byte level, UInt16 reloadValue, byte interruptFlag)
        {
            // All five arguments are forwarded in the same order as the native signature;
            // counterNbr selects which counter is set up.
            return DllImport.i_PCI1564_InitAndStartCounter(handle, counterNbr, direction, level, reloadValue, interruptFlag);
        }

        /// <summary>
        /// ReadCounterStatusAndValue
        /// </summary>
        public int ReadCounterStatusAndValue(byte counterNbr, ref byte softTrg, ref byte clear, ref UInt16 value)
        {
            // The native call fills three separate outputs for the chosen counter: softTrg, clear
            // and value.
            return DllImport.i_PCI1564_ReadCounterStatusAndValue(handle, counterNbr, ref softTrg, ref clear, ref value);
        }

        /// <summary>
        /// StopAndReleaseCounter
        /// </summary>
        public int StopAndReleaseCounter(byte counterNbr)
        {
            return DllImport.i_PCI1564_StopAndReleaseCounter(handle, counterNbr);
        }

        /// <summary>
        /// ClearCounter
        /// </summary>
        public int ClearCounter(byte counterNbr)
        {
            // Takes only the counter number, like StopAndReleaseCounter and TriggerCounter.
            return DllImport.i_PCI1564_ClearCounter(handle, counterNbr);
        }

        /// <summary>
        /// TriggerCounter
        /// </summary>
        public int TriggerCounter(byte counterNbr)
        {
            return DllImport.i_PCI1564_TriggerCounter(handle, counterNbr);
        }

        /// <summary>
        /// This is the method SetBoardIntRoutine hands to the native library. Its parameters match
        /// InterruptFunctionEventHandler, and its body performs no action with the values it
        /// receives.
        /// </summary>
        private void InterruptFunction(IntPtr handle, byte overflow, byte mask, IntPtr args, uint argsSize)
        {
        }

        /// <summary>
        /// SetBoardIntRoutine
        /// </summary>
        public int SetBoardIntRoutine()
        {
            // The delegate is stored in the field before registration so it stays reachable for as
            // long as the native side holds its function pointer. Calling this again replaces the
            // field with a new delegate.
            interruptHandler = InterruptFunction;
            return DllImport.i_PCI1564_SetBoardIntRoutine(handle, interruptHandler);
        }

        /// <summary>
        /// ResetBoardIntRoutine
        /// </summary>
        public int ResetBoardIntRoutine()
        {
            // Close also calls this method, so calling it directly leaves Close to make the call a
            // second time.
            return DllImport.i_PCI1564_ResetBoardIntRoutine(handle);
        }
    }
    /// <summary>
    /// Declares one static extern method for each native export. Each method is bound by its exact
    /// EntryPoint name and returns Int16, which the PCI1564 wrappers widen to int.
    /// </summary>
    public class DllImport
    {
        /// <summary>
        /// The board count comes back through a ref byte, and the Int16 return is the status that
        /// GetBoardNumber compares with 0.
        /// </summary>
        [DllImport("PCI1564.dll", EntryPoint = "i_PCI1564_GetNumberOfBoards")]
        public static extern Int16 i_PCI1564_GetNumberOfBoards(ref byte boardNumber);

        /// <summary>
        /// The handle is marshalled as a pointer-sized IntPtr through ref, so the native function
        /// can write the new device handle into it.
        /// </summary>
        [DllImport("PCI1564.dll", EntryPoint = "i_PCI1564_OpenBoardViaIndex")]
        public static extern Int16 i_PCI1564_OpenBoardViaIndex(byte index, ref IntPtr deviceHandle);

        /// <summary>
        /// The same close call is reached from both Close and the finalizer.
        /// </summary>
        [DllImport("PCI1564.dll", EntryPoint = "i_PCI1564_CloseBoard")]
        public static extern Int16 i_PCI1564_CloseBoard(IntPtr deviceHandle);

        [DllImport("PCI1564.dll", EntryPoint = "i_PCI1564_SetDigitalOutputMemoryOn")]
        public static extern Int16 i_PCI1564_SetDigitalOutputMemoryOn(IntPtr deviceHandle);

        [DllImport("PCI1564.dll", EntryPoint = "i_PCI1564_SetDigitalOutputMemoryOff")]
        public static extern Int16 i_PCI1564_SetDigitalOutputMemoryOff(IntPtr deviceHandle);

        [DllImport("PCI1564.dll", EntryPoint = "i_PCI1564_Set1DigitalOutputOn")]
        public static extern Int16 i_PCI1564_Set1DigitalOutputOn(IntPtr deviceHandle, byte channel);

        [DllImport("PCI1564.dll", EntryPoint = "i_PCI1564_Set1DigitalOutputOff")]
        public static extern Int16 i_PCI1564_Set1DigitalOutputOff(IntPtr deviceHandle, byte channel);

        [DllImport("PCI1564.dll", EntryPoint = "i_PCI1564_Set4DigitalOutputsOn")]
        public static extern Int16 i_PCI1564_Set4DigitalOutputsOn(IntPtr deviceHandle, byte port, byte value);

        [DllImport("PCI1564.dll", EntryPoint = "i_PCI1564_Set4DigitalOutputsOff")]
        public static extern Int16 i_PCI1564_Set4DigitalOutputsOff(IntPtr deviceHandle, byte port, byte value);

        [DllImport("PCI1564.dll", EntryPoint = "i_PCI1564_Set8DigitalOutputsOn")]
        public static extern Int16 i_PCI1564_Set8DigitalOutputsOn(IntPtr deviceHandle, byte port, byte value);

        [DllImport("PCI1564.dll", EntryPoint = "i_PCI1564_Set8DigitalOutputsOff")]
        public static extern Int16 i_PCI1564_Set8DigitalOutputsOff(IntPtr deviceHandle, byte port, byte value);

        [DllImport("PCI1564.dll", EntryPoint = "i_PCI1564_Set16DigitalOutputsOn")]
        public static extern Int16 i_PCI1564_Set16DigitalOutputsOn(IntPtr deviceHandle, byte port, UInt16 value);

        [DllImport("PCI1564.dll", EntryPoint = "i_PCI1564_Set16DigitalOutputsOff")]
        public static extern Int16 i_PCI1564_Set16DigitalOutputsOff(IntPtr deviceHandle, byte port, UInt16 value);

        [DllImport("PCI1564.dll", EntryPoint = "i_PCI1564_Set32DigitalOutputsOn")]
        public static extern Int16 i_PCI1564_Set32DigitalOutputsOn(IntPtr deviceHandle, UInt32 value);

        [DllImport("PCI1564.dll", EntryPoint = "i_PCI1564_Set32DigitalOutputsOff")]
        public static extern Int16 i_PCI1564_Set32DigitalOutputsOff(IntPtr deviceHandle, UInt32 value);

        [DllImport("PCI1564.dll", EntryPoint = "i_PCI1564_SetAllDigitalOutputs")]
        public static extern Int16 i_PCI1564_SetAllDigitalOutputs(IntPtr deviceHandle, UInt32 value);

        /// <summary>
        /// Every ref parameter in these declarations marshals the managed variable by reference, so
        /// the native function writes its result straight into the caller's variable.
        /// </summary>
        [DllImport("PCI1564.dll", EntryPoint = "i_PCI1564_Get1DigitalOutputStatus")]
        public static extern Int16 i_PCI1564_Get1DigitalOutputStatus(IntPtr deviceHandle, byte channel, ref byte outputStatus);

        [DllImport("PCI1564.dll", EntryPoint = "i_PCI1564_Get32DigitalOutputsStatus")]
        public static extern Int16 i_PCI1564_Get32DigitalOutputsStatus(IntPtr deviceHandle, ref UInt32 outputStatus);

        [DllImport("PCI1564.dll", EntryPoint = "i_PCI1564_Read1DigitalInput")]
        public static extern Int16 i_PCI1564_Read1DigitalInput(IntPtr deviceHandle, byte channel, ref byte value);

        [DllImport("PCI1564.dll", EntryPoint = "i_PCI1564_Read4DigitalInputs")]
        public static extern Int16 i_PCI1564_Read4DigitalInputs(IntPtr deviceHandle, byte port, ref byte value);

        [DllImport("PCI1564.dll", EntryPoint = "i_PCI1564_Read8DigitalInputs")]
        public static extern Int16 i_PCI1564_Read8DigitalInputs(IntPtr deviceHandle, byte port, ref byte value);

        [DllImport("PCI1564.dll", EntryPoint = "i_PCI1564_Read16DigitalInputs")]
        public static extern Int16 i_PCI1564_Read16DigitalInputs(IntPtr deviceHandle, byte port, ref UInt16 value);

        [DllImport("PCI1564.dll", EntryPoint = "i_PCI1564_Read32DigitalInputs")]
        public static extern Int16 i_PCI1564_Read32DigitalInputs(IntPtr deviceHandle, ref UInt32 value);

        [DllImport("PCI1564.dll", EntryPoint = "i_PCI1564_InitAndStartWatchdog")]
        public static extern Int16 i_PCI1564_InitAndStartWatchdog(IntPtr deviceHandle, UInt16 value);

        [DllImport("PCI1564.dll", EntryPoint = "i_PCI1564_ReadWatchdogStatus")]
        public static extern Int16 i_PCI1564_ReadWatchdogStatus(IntPtr deviceHandle, ref byte status);

        [DllImport("PCI1564.dll", EntryPoint = "i_PCI1564_TriggerWatchdog")]
        public static extern Int16 i_PCI1564_TriggerWatchdog(IntPtr deviceHandle);

        [DllImport("PCI1564.dll", EntryPoint = "i_PCI1564_StopAndReleaseWatchdog")]
        public static extern Int16 i_PCI1564_StopAndReleaseWatchdog(IntPtr deviceHandle);

        /// <summary>
        /// The timer's interruptFlag is declared as UInt16 here, and the managed wrapper uses the
        /// same type.
        /// </summary>
        [DllImport("PCI1564.dll", EntryPoint = "i_PCI1564_InitAndStartTimer")]
        public static extern Int16 i_PCI1564_InitAndStartTimer(IntPtr deviceHandle, UInt16 timebase, UInt16 reloadValue, UInt16 interruptFlag);

        [DllImport("PCI1564.dll", EntryPoint = "i_PCI1564_ReadTimerValue")]
        public static extern Int16 i_PCI1564_ReadTimerValue(IntPtr deviceHandle, ref UInt16 value);

        [DllImport("PCI1564.dll", EntryPoint = "i_PCI1564_StopAndReleaseTimer")]
        public static extern Int16 i_PCI1564_StopAndReleaseTimer(IntPtr deviceHandle);

        /// <summary>
        /// The byte and UInt16 arguments must stay in this order, because they are passed by
        /// position to the native function.
        /// </summary>
        [DllImport("PCI1564.dll", EntryPoint = "i_PCI1564_InitAndStartCounter")]
        public static extern Int16 i_PCI1564_InitAndStartCounter(IntPtr deviceHandle, byte counterNbr, byte direction, byte level, UInt16 reloadValue, byte interruptFlag);

        [DllImport("PCI1564.dll", EntryPoint = "i_PCI1564_ReadCounterStatusAndValue")]
        public static extern Int16 i_PCI1564_ReadCounterStatusAndValue(IntPtr deviceHandle, byte counterNbr, ref byte softTrg, ref byte clear, ref UInt16 value);

        [DllImport("PCI1564.dll", EntryPoint = "i_PCI1564_StopAndReleaseCounter")]
        public static extern Int16 i_PCI1564_StopAndReleaseCounter(IntPtr deviceHandle, byte counterNbr);

        [DllImport("PCI1564.dll", EntryPoint = "i_PCI1564_ClearCounter")]
        public static extern Int16 i_PCI1564_ClearCounter(IntPtr deviceHandle, byte counterNbr);

        [DllImport("PCI1564.dll", EntryPoint = "i_PCI1564_TriggerCounter")]
        public static extern Int16 i_PCI1564_TriggerCounter(IntPtr deviceHandle, byte counterNbr);

        /// <summary>
        /// MarshalAs FunctionPtr turns the delegate into a native function pointer. That pointer
        /// stays valid only while the delegate object is still reachable from managed code.
        /// </summary>
        [DllImport("PCI1564.dll", EntryPoint = "i_PCI1564_SetBoardIntRoutine")]
        public static extern Int16 i_PCI1564_SetBoardIntRoutine(IntPtr deviceHandle, [MarshalAs(UnmanagedType.FunctionPtr)] InterruptFunctionEventHandler interruptFunction);

        [DllImport("PCI1564.dll", EntryPoint = "i_PCI1564_ResetBoardIntRoutine")]
        public static extern Int16 i_PCI1564_ResetBoardIntRoutine(IntPtr deviceHandle);

        /// <summary>
        /// The delegate is marked Cdecl, so the native library calls it with that convention. The
        /// DllImport declarations set no CallingConvention and use the platform default.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate void InterruptFunctionEventHandler(IntPtr handle, byte overflow, byte mask, IntPtr args, uint argsSize);
    }
}
