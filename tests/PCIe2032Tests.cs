/*
 * Exercises the PCIe2032 wrapper on board 0: outputs switched by line groups, inputs read by
 * groups, input and output events, timers, counters and the watchdog. Every call returns zero on
 * success and nonzero on failure, with GetLastError giving the reason. Each test writes
 * BOARD_INPUTS, whose line for board 0 holds the inputs and then the value watched for output
 * events. It then reads events, which the handlers subscribed by the constructor before
 * SetBoardIntRoutine fill.
 */
using System.Collections.Generic;
using PCIe2032_NET;
using Xunit;

public class PCIe2032Tests : StandInTest
{
    /// <summary>
    /// Field initializers run before the base constructor, so board 0 is already open when the
    /// environment is reset there.
    /// </summary>
    private readonly PCIe2032 board = PCIe2032.OpenBoard(0);
    private readonly List<string> events = new List<string>();

    public PCIe2032Tests()
    {
        board.DigitalInputEventLogicEventReceived += (source, e) =>
            events.Add(string.Format("input {0:X} {1} {2:X} {3}", e.interruptMask, e.size, e.args[0], e.fifoOverflow));
        board.DigitalOutputEventReceived += (source, e) => events.Add(string.Format("output {0:X}", e.interruptMask));
        board.TimerEventReceived += (source, e) => events.Add(string.Format("timer {0:X}", e.interruptMask));
        board.CounterEventReceived += (source, e) => events.Add(string.Format("counter {0:X}", e.interruptMask));
        board.SetBoardIntRoutine();
    }

    [Fact]
    public void CountsOpensAndTellsTheLastError()
    {
        Assert.Equal(1, PCIe2032.GetBoardCount());
        Assert.Null(PCIe2032.OpenBoard(1));
        Assert.NotEqual(0, board.Set1DigitalOutputOn(32));
        Assert.Contains("range", board.GetLastError());
    }

    [Fact]
    public void SwitchesOutputsByLinesAndReadsThemBack()
    {
        uint outputs;
        byte status;
        Assert.Equal(0, board.SetDigitalOutputMemoryOn());
        Assert.Equal(0, board.SetAllDigitalOutputs(0x80000000));
        Assert.Equal(0, board.Set1DigitalOutputOn(0));
        Assert.Equal(0, board.Set4DigitalOutputsOn(1, 0x3));
        Assert.Equal(0, board.Set8DigitalOutputsOn(2, 0x81));
        Assert.Equal(0, board.Set16DigitalOutputsOn(1, 0x0100));
        Assert.Equal(0, board.Set32DigitalOutputsOn(0x00001000));
        Assert.Equal(0, board.Get32DigitalOutputsStatus(out outputs));
        Assert.Equal(0x81811031u, outputs);
        Assert.Equal(0, board.Get1DigitalOutputStatus(4, out status));
        Assert.Equal(1, status);
        Assert.Equal(0, board.Set1DigitalOutputOff(0));
        Assert.Equal(0, board.Set4DigitalOutputsOff(1, 0x1));
        Assert.Equal(0, board.Set8DigitalOutputsOff(2, 0x01));
        // 0x8100 at half 1 clears 0x81000000; together with the other clears, the status ends at
        // 0x00800020.
        Assert.Equal(0, board.Set16DigitalOutputsOff(1, 0x8100));
        Assert.Equal(0, board.Set32DigitalOutputsOff(0x00001000));
        board.Get32DigitalOutputsStatus(out outputs);
        Assert.Equal(0x00800020u, outputs);
        Assert.Equal(0, board.SetDigitalOutputMemoryOff());
        // With output memory off, switching lines off is refused.
        Assert.NotEqual(0, board.Set32DigitalOutputsOff(0x20));
    }

    [Fact]
    public void ReadsInputsByLines()
    {
        byte one, four, eight;
        ushort sixteen;
        uint all;
        Inputs("0x12345678");
        Assert.Equal(0, board.Read32DigitalInputs(out all));
        Assert.Equal(0x12345678u, all);
        Assert.Equal(0, board.Read1DigitalInput(3, out one));
        Assert.Equal(0, board.Read4DigitalInputs(1, out four));
        // Indices count groups of the read's width: in 0x12345678, nibble 1 is 0x7 and byte 3 is
        // 0x12.
        Assert.Equal(0, board.Read8DigitalInputs(3, out eight));
        Assert.Equal(0, board.Read16DigitalInputs(1, out sixteen));
        Assert.Equal(new[] { 1, 0x7, 0x12, 0x1234 }, new int[] { one, four, eight, sixteen });
    }

    [Fact]
    public void InputEventLogicReportsTheInputsThatChange()
    {
        Inputs("0x100");
        Assert.Equal(0, board.InitDigitalInputEventLogic(0, 0x0F, 0x100));
        Assert.Equal(0, board.StartDigitalInputEventLogic());
        Inputs("0xF3");
        Assert.True(Until(() => events.Count > 0));
        // 0x100 XOR 0xF3 is 0x1F3, and only bits in 0x0F or 0x100 count, giving 0x103.
        Assert.Equal("input 103 1 F3 False", events[0]);
        Assert.Equal(0, board.StopDigitalInputEventLogic());
        Assert.Equal(0, board.ReleaseDigitalInputEventLogic());
        Inputs("0");
        // This is a fixed two-second wait, and Until's result is ignored because the point is that
        // no second event arrives.
        Until(() => events.Count > 1);
        Assert.Single(events);
        Assert.NotEqual(0, board.StartDigitalInputEventLogic());
    }

    [Fact]
    public void OutputEventReportsNewFaultsOfTheMask()
    {
        Assert.Equal(0, board.EnableDisableOutputInterrupts(0x30));
        // Bit 0 lies outside 0x30, so this line only sets the baseline and should raise nothing.
        Inputs("0 0x1");
        Until(() => events.Count > 0);
        Inputs("0 0x11");
        Assert.True(Until(() => events.Count > 0));
        Assert.Equal(new[] { "output 10" }, events);
    }

    [Fact]
    public void TimerAndCounterRunAndRaiseTheirEventsWhenTriggered()
    {
        byte status, softTrigger, clear;
        ushort timerValue;
        uint counterValue;
        Assert.Equal(0, board.InitAndStartTimer(1, 0, 500, 1));
        Assert.Equal(0, board.InitAndStartCounter(2, 0, 0, 70000, 1));
        Assert.Equal(0, board.TriggerTimer(1));
        Assert.Equal(0, board.TriggerCounter(2));
        // Each unit's event mask has the bit of its index: timer 1 gives 0x2 and counter 2 gives
        // 0x4.
        Assert.Equal(new[] { "timer 2", "counter 4" }, events);
        Assert.Equal(0, board.ReadTimerValue(1, out timerValue));
        Assert.Equal(500, timerValue);
        Assert.Equal(0, board.ReadTimerStatus(1, out status, out softTrigger, out timerValue));
        Assert.Equal(new[] { 1, 1, 500 }, new int[] { status, softTrigger, timerValue });
        Assert.Equal(0, board.ClearCounter(2));
        Assert.Equal(0, board.ReadCounterStatusAndValue(2, out softTrigger, out clear, out counterValue));
        Assert.Equal(new uint[] { 1, 1, 0 }, new uint[] { softTrigger, clear, counterValue });
        Assert.Equal(0, board.StopAndReleaseTimer(1));
        Assert.Equal(0, board.StopAndReleaseCounter(2));
        Assert.NotEqual(0, board.TriggerTimer(1));
        Assert.NotEqual(0, board.ReadCounterStatusAndValue(2, out softTrigger, out clear, out counterValue));
    }

    [Fact]
    public void TriggerWithoutTheInterruptFlagRaisesNothing()
    {
        // With the last argument zero, the trigger still succeeds but no event is raised, unlike
        // the calls that pass 1.
        Assert.Equal(0, board.InitAndStartTimer(0, 0, 10, 0));
        Assert.Equal(0, board.TriggerTimer(0));
        Assert.Empty(events);
        // Index 4 is refused for a counter.
        Assert.NotEqual(0, board.InitAndStartCounter(4, 0, 0, 1, 1));
    }

    [Fact]
    public void RunsTheWatchdog()
    {
        byte status, softTrigger;
        ushort value;
        Assert.Equal(0, board.InitAndStartWatchdog(0, 300, 0));
        Assert.Equal(0, board.TriggerWatchdog());
        Assert.Equal(0, board.ReadWatchdogValue(out value));
        Assert.Equal(300, value);
        Assert.Equal(0, board.ReadWatchdogStatus(out status, out softTrigger, out value));
        // Only status and soft trigger are checked; the value read here is not asserted.
        Assert.Equal(new[] { 1, 1 }, new int[] { status, softTrigger });
        Assert.Equal(0, board.StopAndReleaseWatchdog());
        Assert.NotEqual(0, board.ReadWatchdogValue(out value));
    }

    [Fact]
    public void CloseResetsTheRoutineAndClosesTheBoard()
    {
        PCIe2032 other = PCIe2032.OpenBoard(0);
        Assert.Equal(0, other.InitAndStartTimer(3, 0, 10, 1));
        // Closing this wrapper resets the routine on the shared board, so the event from other's
        // triggered timer reaches none of the handlers, and this wrapper's later calls fail.
        Assert.Equal(0, board.Close());
        Assert.Equal(0, other.TriggerTimer(3));
        Assert.Empty(events);
        Assert.NotEqual(0, board.TriggerTimer(3));
        Assert.Equal(0, other.StopAndReleaseTimer(3));
    }
}
