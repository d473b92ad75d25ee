/*
 * Exercises one PCIe1032 board: digital reads at every width, a read past the last input, input
 * event logic with a wait of up to 60 s for one event, and the timer. Each result is printed
 * through Program.Show and values come back through out arguments. Run returns 1 if board 0 cannot
 * be opened, otherwise 0 after Close. The input-event handler sets a ManualResetEvent, which is
 * how the waiting thread learns that an event has arrived.
 */
using System;
using System.Threading;
using PCIe1032_NET;

namespace Examples
{
    /// <summary>
    /// Opens PCIe1032 board 0 and runs each of its jobs once. The input event waits for an edit
    /// of the board's line in the BOARD_INPUTS file.
    /// </summary>
    static class PCIe1032Example
    {
        public static int Run()
        {
            Console.WriteLine("boards: {0}", PCIe1032.GetBoardCount());
            PCIe1032 board = PCIe1032.OpenBoard(0);
            if (board == null)
            {
                return 1;
            }
            // Starts unset; the input handler sets it and WaitOne blocks on it. Being
            // manual-reset, it stays set after the first event.
            ManualResetEvent inputEvent = new ManualResetEvent(false);
            byte value, softTrigger;
            ushort word;
            uint inputs;

            // The handler prints the event's mask and first argument, then releases the wait
            // below.
            board.DigitalInputEventLogicEventReceived += (source, e) =>
            {
                Console.WriteLine("  input event: mask 0x{0:X}, inputs 0x{1:X8}", e.interruptMask, e.args[0]);
                inputEvent.Set();
            };
            board.TimerEventReceived += (source, e) => Console.WriteLine("  timer event: mask 0x{0:X}", e.interruptMask);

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
            // Group 4 of 8 inputs would start at bit 32, past the 32 inputs, so this read is
            // expected to fail and GetLastError gives the reason.
            if (Program.Show("Read8DigitalInputs(4)", board.Read8DigitalInputs(4, out value)) != 0)
            {
                Console.WriteLine("  GetLastError: {0}", board.GetLastError());
            }

            // The routine is installed before the event logic starts and removed only at the end,
            // after the timer, so both input and timer events can be raised while it is in place.
            Program.Show("SetBoardIntRoutine", board.SetBoardIntRoutine());
            Program.Show("InitDigitalInputEventLogic(0, 0xFFFFFFFF, 0)", board.InitDigitalInputEventLogic(0, 0xFFFFFFFF, 0));
            Program.Show("StartDigitalInputEventLogic", board.StartDigitalInputEventLogic());
            Console.WriteLine("  waiting up to 60 s for an input change: edit line 1 of BOARD_INPUTS");
            // WaitOne returns false only when the 60000 ms pass without the handler setting the
            // event; the run reports this and still stops and releases the logic.
            if (!inputEvent.WaitOne(60000))
            {
                Console.WriteLine("  no input event");
            }
            // The logic is stopped before it is released, the reverse of initialising and then
            // starting it.
            Program.Show("StopDigitalInputEventLogic", board.StopDigitalInputEventLogic());
            Program.Show("ReleaseDigitalInputEventLogic", board.ReleaseDigitalInputEventLogic());

            // Any timer event is printed by the TimerEventReceived handler attached at the start,
            // while the routine is still installed.
            Program.Show("InitAndStartTimer(0, 500, 1)", board.InitAndStartTimer(0, 500, 1));
            Program.Show("TriggerTimer", board.TriggerTimer());
            Program.Show("ReadTimerValue", board.ReadTimerValue(out word));
            Console.WriteLine("  timer value: {0}", word);
            // ReadTimerStatus reuses value, softTrigger and word, overwriting the timer value
            // already printed.
            Program.Show("ReadTimerStatus", board.ReadTimerStatus(out value, out softTrigger, out word));
            Console.WriteLine("  timer status {0}, software trigger {1}, value {2}", value, softTrigger, word);
            Program.Show("StopAndReleaseTimer", board.StopAndReleaseTimer());

            Program.Show("ResetBoardIntRoutine", board.ResetBoardIntRoutine());
            Program.Show("Close", board.Close());
            return 0;
        }
    }
}
