/*
 * Exercises one PCIe2032 board with the same sequence as the PCIe1564 example, minus the
 * identification and load-logic calls: outputs with memory on and then off, input reads, input
 * event logic with output interrupts, timer 0, counter 1 and the watchdog. Four handlers are
 * attached before SetBoardIntRoutine, and the input handler sets a ManualResetEvent that the main
 * thread waits on for up to 60 s. Each result is printed through Program.Show and values come back
 * through out arguments. Run returns 1 if board 0 cannot be opened, otherwise 0 after Close.
 */
using System;
using System.Threading;
using PCIe2032_NET;

namespace Examples
{
    /// <summary>
    /// Opens PCIe2032 board 0 and runs each of its jobs once. The input event waits for an edit
    /// of the board's line in the BOARD_INPUTS file.
    /// </summary>
    static class PCIe2032Example
    {
        public static int Run()
        {
            Console.WriteLine("boards: {0}", PCIe2032.GetBoardCount());
            PCIe2032 board = PCIe2032.OpenBoard(0);
            if (board == null)
            {
                return 1;
            }
            // Starts unset and is set only by the input handler; being manual-reset, it stays set
            // after the first event.
            ManualResetEvent inputEvent = new ManualResetEvent(false);
            byte value, softTrigger, clear;
            ushort word;
            // counterValue takes the 32-bit counter value this wrapper returns.
            uint outputs, inputs, counterValue;

            // The handler prints the event's mask and first argument as eight hex digits, then
            // releases the wait on inputEvent.
            board.DigitalInputEventLogicEventReceived += (source, e) =>
            {
                Console.WriteLine("  input event: mask 0x{0:X}, inputs 0x{1:X8}", e.interruptMask, e.args[0]);
                inputEvent.Set();
            };
            board.DigitalOutputEventReceived += (source, e) => Console.WriteLine("  output event: mask 0x{0:X}", e.interruptMask);
            board.TimerEventReceived += (source, e) => Console.WriteLine("  timer event: mask 0x{0:X}", e.interruptMask);
            board.CounterEventReceived += (source, e) => Console.WriteLine("  counter event: mask 0x{0:X}", e.interruptMask);

            // Output memory goes on before any switching, because switching off is refused while
            // it is off.
            Program.Show("SetDigitalOutputMemoryOn", board.SetDigitalOutputMemoryOn());
            // Writing pattern 0 to all outputs gives the On calls a known starting state.
            Program.Show("SetAllDigitalOutputs(0)", board.SetAllDigitalOutputs(0));
            Program.Show("Set1DigitalOutputOn(0)", board.Set1DigitalOutputOn(0));
            // The first argument picks a group and the second the pattern within it; each Off call
            // below repeats its On call's arguments, so the block ends with these outputs off.
            Program.Show("Set4DigitalOutputsOn(1, 0xF)", board.Set4DigitalOutputsOn(1, 0xF));
            Program.Show("Set8DigitalOutputsOn(1, 0xFF)", board.Set8DigitalOutputsOn(1, 0xFF));
            Program.Show("Set16DigitalOutputsOn(1, 0x8000)", board.Set16DigitalOutputsOn(1, 0x8000));
            Program.Show("Set32DigitalOutputsOn(0x4)", board.Set32DigitalOutputsOn(0x4));
            Program.Show("Get1DigitalOutputStatus(0)", board.Get1DigitalOutputStatus(0, out value));
            Console.WriteLine("  output 0: {0}", value);
            Program.Show("Get32DigitalOutputsStatus", board.Get32DigitalOutputsStatus(out outputs));
            Console.WriteLine("  outputs: 0x{0:X8}", outputs);
            Program.Show("Set1DigitalOutputOff(0)", board.Set1DigitalOutputOff(0));
            Program.Show("Set4DigitalOutputsOff(1, 0xF)", board.Set4DigitalOutputsOff(1, 0xF));
            Program.Show("Set8DigitalOutputsOff(1, 0xFF)", board.Set8DigitalOutputsOff(1, 0xFF));
            Program.Show("Set16DigitalOutputsOff(1, 0x8000)", board.Set16DigitalOutputsOff(1, 0x8000));
            Program.Show("Set32DigitalOutputsOff(0x4)", board.Set32DigitalOutputsOff(0x4));
            Program.Show("SetDigitalOutputMemoryOff", board.SetDigitalOutputMemoryOff());
            // With memory off this switch-off is expected to fail, and GetLastError then gives the
            // reason.
            if (Program.Show("Set32DigitalOutputsOff(0x1) with memory off", board.Set32DigitalOutputsOff(0x1)) != 0)
            {
                Console.WriteLine("  GetLastError: {0}", board.GetLastError());
            }

            // Each read width starts at group 0, the lowest inputs.
            Program.Show("Read1DigitalInput(0)", board.Read1DigitalInput(0, out value));
            Console.WriteLine("  input 0: {0}", value);
            Program.Show("Read4DigitalInputs(0)", board.Read4DigitalInputs(0, out value));
            Console.WriteLine("  inputs 0-3: 0x{0:X}", value);
            Program.Show("Read8DigitalInputs(0)", board.Read8DigitalInputs(0, out value));
            Console.WriteLine("  inputs 0-7: 0x{0:X}", value);
            Program.Show("Read16DigitalInputs(0)", board.Read16DigitalInputs(0, out word));
            Console.WriteLine("  inputs 0-15: 0x{0:X}", word);
            Program.Show("Read32DigitalInputs", board.Read32DigitalInputs(out inputs));
            Console.WriteLine("  inputs: 0x{0:X8}", inputs);

            // The routine goes in before output interrupts and input event logic, and stays until
            // the end, so timer and counter events can also be printed.
            Program.Show("SetBoardIntRoutine", board.SetBoardIntRoutine());
            // 0xFF enables output interrupts here and the same call with 0 disables them after the
            // wait.
            Program.Show("EnableDisableOutputInterrupts(0xFF)", board.EnableDisableOutputInterrupts(0xFF));
            Program.Show("InitDigitalInputEventLogic(0, 0xFFFFFFFF, 0)", board.InitDigitalInputEventLogic(0, 0xFFFFFFFF, 0));
            Program.Show("StartDigitalInputEventLogic", board.StartDigitalInputEventLogic());
            Console.WriteLine("  waiting up to 60 s for an input change: edit line 1 of BOARD_INPUTS");
            // A false result means 60000 ms passed with no input event; the logic is stopped and
            // released anyway.
            if (!inputEvent.WaitOne(60000))
            {
                Console.WriteLine("  no input event");
            }
            Program.Show("StopDigitalInputEventLogic", board.StopDigitalInputEventLogic());
            Program.Show("ReleaseDigitalInputEventLogic", board.ReleaseDigitalInputEventLogic());
            Program.Show("EnableDisableOutputInterrupts(0)", board.EnableDisableOutputInterrupts(0));

            // Each timer call names timer 0 through its first argument.
            Program.Show("InitAndStartTimer(0, 0, 500, 1)", board.InitAndStartTimer(0, 0, 500, 1));
            Program.Show("TriggerTimer(0)", board.TriggerTimer(0));
            Program.Show("ReadTimerValue(0)", board.ReadTimerValue(0, out word));
            Console.WriteLine("  timer value: {0}", word);
            // ReadTimerStatus overwrites value, softTrigger and word, which were already printed.
            Program.Show("ReadTimerStatus(0)", board.ReadTimerStatus(0, out value, out softTrigger, out word));
            Console.WriteLine("  timer status {0}, software trigger {1}, value {2}", value, softTrigger, word);
            Program.Show("StopAndReleaseTimer(0)", board.StopAndReleaseTimer(0));

            // The counter is cleared before it is read, so the printed status and value show the
            // cleared counter.
            Program.Show("InitAndStartCounter(1, 0, 0, 40, 1)", board.InitAndStartCounter(1, 0, 0, 40, 1));
            Program.Show("TriggerCounter(1)", board.TriggerCounter(1));
            Program.Show("ClearCounter(1)", board.ClearCounter(1));
            Program.Show("ReadCounterStatusAndValue(1)", board.ReadCounterStatusAndValue(1, out softTrigger, out clear, out counterValue));
            Console.WriteLine("  software trigger {0}, clear {1}, value {2}", softTrigger, clear, counterValue);
            Program.Show("StopAndReleaseCounter(1)", board.StopAndReleaseCounter(1));

            // The watchdog is triggered and read twice before it is released; the released
            // watchdog is not used again.
            Program.Show("InitAndStartWatchdog(0, 300, 0)", board.InitAndStartWatchdog(0, 300, 0));
            Program.Show("TriggerWatchdog", board.TriggerWatchdog());
            Program.Show("ReadWatchdogValue", board.ReadWatchdogValue(out word));
            Console.WriteLine("  watchdog value: {0}", word);
            Program.Show("ReadWatchdogStatus", board.ReadWatchdogStatus(out value, out softTrigger, out word));
            Console.WriteLine("  watchdog status {0}, software trigger {1}, value {2}", value, softTrigger, word);
            Program.Show("StopAndReleaseWatchdog", board.StopAndReleaseWatchdog());

            // The routine is removed only after every event-raising block, then the board is
            // closed.
            Program.Show("ResetBoardIntRoutine", board.ResetBoardIntRoutine());
            Program.Show("Close", board.Close());
            return 0;
        }
    }
}
