/*
 * Drives one PCI1564 board through its output, input, watchdog, timer, counter and
 * interrupt-routine calls in a fixed order, printing each call's integer result through
 * Program.Show. Run returns 1 only when board 0 cannot be opened; after that it returns 0 whatever
 * the calls returned, so a failed call shows only in the printed text. Values come back through
 * ref arguments. The watchdog, timer and counter blocks each start their unit and stop and release
 * it before the next block begins, and Close comes last.
 */
using System;
using PCI1564_NET;

namespace Examples
{
    /// <summary>
    /// Opens PCI1564 board 0 and runs each of its jobs once.
    /// </summary>
    static class PCI1564Example
    {
        public static int Run()
        {
            Console.WriteLine("boards: {0}", PCI1564.GetBoardNumber());
            PCI1564 board = PCI1564.OpenBoard(0);
            // A null board means index 0 could not be opened, so the run ends with exit code 1
            // before any board call is made.
            if (board == null)
            {
                return 1;
            }
            // The wrapper reports through ref arguments, which C# requires to be assigned before
            // the call, hence the zero initialisers; value is reused for every byte result and
            // word for every 16-bit one.
            byte value = 0, softTrigger = 0, clear = 0;
            ushort word = 0;
            uint outputs = 0, inputs = 0;

            // Output memory goes on first: the PCI1564 tests expect Set32DigitalOutputsOff to be
            // refused while memory is off, so the Off calls later in this block depend on this
            // order.
            Program.Show("SetDigitalOutputMemoryOn", board.SetDigitalOutputMemoryOn());
            // Writing the full 32-bit pattern 0 clears every output, so the On calls start from a
            // known state.
            Program.Show("SetAllDigitalOutputs(0)", board.SetAllDigitalOutputs(0));
            Program.Show("Set1DigitalOutputOn(0)", board.Set1DigitalOutputOn(0));
            // The first argument picks a group of lines and the second is the pattern within it,
            // so group n starts at bit n times the width. Here outputs 4-7 come on,
            // Set8DigitalOutputsOn(1, 0xFF) sets 8-15 and Set16DigitalOutputsOn(1, 0x8000) sets
            // 31. With output 0 and the 0x4 from Set32DigitalOutputsOn, the status read gives
            // 0x8000FFF5 when the board follows the mapping the tests expect.
            Program.Show("Set4DigitalOutputsOn(1, 0xF)", board.Set4DigitalOutputsOn(1, 0xF));
            Program.Show("Set8DigitalOutputsOn(1, 0xFF)", board.Set8DigitalOutputsOn(1, 0xFF));
            Program.Show("Set16DigitalOutputsOn(1, 0x8000)", board.Set16DigitalOutputsOn(1, 0x8000));
            Program.Show("Set32DigitalOutputsOn(0x4)", board.Set32DigitalOutputsOn(0x4));
            Program.Show("Get1DigitalOutputsStatus(0)", board.Get1DigitalOutputsStatus(0, ref value));
            Console.WriteLine("  output 0: {0}", value);
            Program.Show("Get32DigitalOutputsStatus", board.Get32DigitalOutputsStatus(ref outputs));
            Console.WriteLine("  outputs: 0x{0:X8}", outputs);
            // Each Off call repeats the arguments of its On call, so after
            // Set32DigitalOutputsOff(0x4) all outputs are back to 0.
            Program.Show("Set1DigitalOutputOff(0)", board.Set1DigitalOutputOff(0));
            Program.Show("Set4DigitalOutputsOff(1, 0xF)", board.Set4DigitalOutputsOff(1, 0xF));
            Program.Show("Set8DigitalOutputsOff(1, 0xFF)", board.Set8DigitalOutputsOff(1, 0xFF));
            Program.Show("Set16DigitalOutputsOff(1, 0x8000)", board.Set16DigitalOutputsOff(1, 0x8000));
            Program.Show("Set32DigitalOutputsOff(0x4)", board.Set32DigitalOutputsOff(0x4));
            Program.Show("SetDigitalOutputMemoryOff", board.SetDigitalOutputMemoryOff());

            // Input reads use the same group indexing as outputs; index 0 gives the lowest 1, 4, 8
            // or 16 inputs.
            Program.Show("Read1DigitalInput(0)", board.Read1DigitalInput(0, ref value));
            Console.WriteLine("  input 0: {0}", value);
            Program.Show("Read4DigitalInputs(0)", board.Read4DigitalInputs(0, ref value));
            Console.WriteLine("  inputs 0-3: 0x{0:X}", value);
            Program.Show("Read8DigitalInputs(0)", board.Read8DigitalInputs(0, ref value));
            Console.WriteLine("  inputs 0-7: 0x{0:X}", value);
            Program.Show("Read16DigitalInputs(0)", board.Read16DigitalInputs(0, ref word));
            Console.WriteLine("  inputs 0-15: 0x{0:X}", word);
            Program.Show("Read32DigitalInputs", board.Read32DigitalInputs(ref inputs));
            Console.WriteLine("  inputs: 0x{0:X8}", inputs);

            // The watchdog is triggered and read before it is released; the tests expect
            // TriggerWatchdog to fail once it has been stopped and released.
            Program.Show("InitAndStartWatchdog(100)", board.InitAndStartWatchdog(100));
            Program.Show("TriggerWatchdog", board.TriggerWatchdog());
            Program.Show("ReadWatchdogStatus", board.ReadWatchdogStatus(ref value));
            Console.WriteLine("  watchdog status: {0}", value);
            Program.Show("StopAndReleaseWatchdog", board.StopAndReleaseWatchdog());

            // The tests expect ReadTimerValue to return 500 straight after InitAndStartTimer(1,
            // 500, 0) and to fail once the timer is released.
            Program.Show("InitAndStartTimer(1, 500, 0)", board.InitAndStartTimer(1, 500, 0));
            Program.Show("ReadTimerValue", board.ReadTimerValue(ref word));
            Console.WriteLine("  timer value: {0}", word);
            Program.Show("StopAndReleaseTimer", board.StopAndReleaseTimer());

            // ClearCounter has to come before StopAndReleaseCounter, because the tests expect
            // calls on a released counter to fail.
            Program.Show("InitAndStartCounter(0, 0, 0, 40, 0)", board.InitAndStartCounter(0, 0, 0, 40, 0));
            Program.Show("TriggerCounter(0)", board.TriggerCounter(0));
            Program.Show("ReadCounterStatusAndValue(0)", board.ReadCounterStatusAndValue(0, ref softTrigger, ref clear, ref word));
            Console.WriteLine("  software trigger {0}, clear {1}, value {2}", softTrigger, clear, word);
            Program.Show("ClearCounter(0)", board.ClearCounter(0));
            Program.Show("StopAndReleaseCounter(0)", board.StopAndReleaseCounter(0));

            // The routine is installed and removed at once; no handler is attached to any event in
            // this example.
            Program.Show("SetBoardIntRoutine", board.SetBoardIntRoutine());
            Program.Show("ResetBoardIntRoutine", board.ResetBoardIntRoutine());
            // Close is last; the tests expect reads on a closed board to fail.
            Program.Show("Close", board.Close());
            return 0;
        }
    }
}
