/*
 * Exercises one PCI2032 board: output switching by channel and by mask, a switch-off refused while
 * output memory is off, an output event delivered through the interrupt routine, and the watchdog.
 * Each result is printed through Program.Show, and values come back through out arguments. Run
 * returns 1 if board 0 cannot be opened, otherwise 0 after Close, whatever the calls returned.
 */
using System;
using System.Threading;
using PCI2032_NET;

namespace Examples
{
    /// <summary>
    /// Opens PCI2032 board 0 and runs each of its jobs once.
    /// </summary>
    static class PCI2032Example
    {
        public static int Run()
        {
            Console.WriteLine("boards: {0}", PCI2032.GetBoardCount());
            PCI2032 board = PCI2032.OpenBoard(0);
            if (board == null)
            {
                return 1;
            }
            byte status;
            uint outputs;

            Program.Show("SetDigitalOutputMemoryOn", board.SetDigitalOutputMemoryOn());
            Program.Show("Set1DigitalOutputOn(3)", board.Set1DigitalOutputOn(3));
            // Outputs 0 and 2 join output 3, so the 32-bit status should read 0x0000000D.
            Program.Show("Set32DigitalOutputsOn(0x5)", board.Set32DigitalOutputsOn(0x5));
            Program.Show("Get1DigitalOutputStatus(3)", board.Get1DigitalOutputStatus(3, out status));
            Console.WriteLine("  output 3: {0}", status);
            Program.Show("Get32DigitalOutputsStatus", board.Get32DigitalOutputsStatus(out outputs));
            Console.WriteLine("  outputs: 0x{0:X8}", outputs);
            Program.Show("Set1DigitalOutputOff(3)", board.Set1DigitalOutputOff(3));
            Program.Show("Set32DigitalOutputsOff(0x5)", board.Set32DigitalOutputsOff(0x5));
            Program.Show("SetDigitalOutputMemoryOff", board.SetDigitalOutputMemoryOff());
            // This call is expected to fail, because switching off is refused while memory is off;
            // on a nonzero result GetLastError gives the reason, which the tests expect to mention
            // memory.
            if (Program.Show("Set32DigitalOutputsOff(0x1) with memory off", board.Set32DigitalOutputsOff(0x1)) != 0)
            {
                Console.WriteLine("  GetLastError: {0}", board.GetLastError());
            }

            // The handler is attached before SetBoardIntRoutine, so it is already in place when
            // events can first arrive.
            board.DigitalOutputEventReceived += (source, e) => Console.WriteLine("  output event: mask 0x{0:X}", e.interruptMask);
            Program.Show("SetBoardIntRoutine", board.SetBoardIntRoutine());
            // The tests show the event's mask is the enabled bits that are also reported: with 0x3
            // enabled and 0x6 reported, the mask is 0x2.
            Program.Show("SetOutputInterrupts(0xFF)", board.SetOutputInterrupts(0xFF));
            // The 200 ms pause only gives a pending event time to print before the routine is
            // removed; nothing waits for an event here.
            Thread.Sleep(200);
            Program.Show("ResetBoardIntRoutine", board.ResetBoardIntRoutine());

            Program.Show("InitAndStartWatchdog(1000, 0)", board.InitAndStartWatchdog(1000, 0));
            Program.Show("ReadWatchdogStatus", board.ReadWatchdogStatus(out status));
            Console.WriteLine("  watchdog status: {0}", status);
            Program.Show("StopAndReleaseWatchdog", board.StopAndReleaseWatchdog());
            Program.Show("Close", board.Close());
            return 0;
        }
    }
}
