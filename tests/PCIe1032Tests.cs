/*
 * Checks the PCIe1032 wrapper on board 0, where each call returns zero on success and nonzero on
 * failure, with GetLastError giving the reason. Tests set inputs by writing the BOARD_INPUTS file,
 * and the constructor's handlers turn every input or timer event into one string in events that
 * the tests assert on. The event logic and the timer fail before they are initialised and again
 * once released.
 */
using System.Collections.Generic;
using PCIe1032_NET;
using Xunit;

public class PCIe1032Tests : StandInTest
{
    /// <summary>
    /// Field initializers run before the base constructor, so this opens board 0 before BOARD_COUNT
    /// and BOARD_INPUTS are reset there; holding it in a field keeps the base constructor's forced
    /// collection from finalizing it.
    /// </summary>
    private readonly PCIe1032 board = PCIe1032.OpenBoard(0);
    private readonly List<string> events = new List<string>();

    public PCIe1032Tests()
    {
        // Handlers are added before SetBoardIntRoutine. Each event becomes one line: the hex mask,
        // the size, the first argument in hex and the overflow flag. An input event masked 0x30
        // with argument 0x3F therefore reads "input 30 1 3F False".
        board.DigitalInputEventLogicEventReceived += (source, e) =>
            events.Add(string.Format("input {0:X} {1} {2:X} {3}", e.interruptMask, e.size, e.args[0], e.fifoOverflow));
        board.TimerEventReceived += (source, e) => events.Add(string.Format("timer {0:X} {1}", e.interruptMask, e.fifoOverflow));
        board.SetBoardIntRoutine();
    }

    [Fact]
    public void CountsOpensAndTellsTheLastError()
    {
        Assert.Equal(1, PCIe1032.GetBoardCount());
        Assert.Null(PCIe1032.OpenBoard(1));
        byte value;
        // The 32 inputs make four groups of eight, so group 4 is past the end.
        Assert.NotEqual(0, board.Read8DigitalInputs(4, out value));
        Assert.Contains("range", board.GetLastError());
    }

    [Fact]
    public void ReadsInputsByLines()
    {
        byte one, four, eight;
        ushort sixteen;
        uint all;
        Inputs("0x87654321");
        Assert.Equal(0, board.Read32DigitalInputs(out all));
        Assert.Equal(0x87654321u, all);
        Assert.Equal(0, board.Read1DigitalInput(31, out one));
        Assert.Equal(0, board.Read4DigitalInputs(7, out four));
        Assert.Equal(0, board.Read8DigitalInputs(0, out eight));
        Assert.Equal(0, board.Read16DigitalInputs(1, out sixteen));
        Assert.Equal(new[] { 1, 0x8, 0x21, 0x8765 }, new int[] { one, four, eight, sixteen });
    }

    [Fact]
    public void InputEventLogicReportsTheInputsThatChangeUntilStopped()
    {
        Assert.Equal(0, board.InitDigitalInputEventLogic(0, 0, 0xF0));
        Assert.Equal(0, board.StartDigitalInputEventLogic());
        Inputs("0x0F");
        Inputs("0x3F");
        Assert.True(Until(() => events.Count > 0));
        Assert.Equal("input 30 1 3F False", events[0]);
        Assert.Equal(0, board.StopDigitalInputEventLogic());
        Inputs("0");
        Until(() => events.Count > 1);
        Assert.Single(events);
        Assert.Equal(0, board.ReleaseDigitalInputEventLogic());
    }

    [Fact]
    public void TimerRunsAndRaisesItsEventWhenTriggered()
    {
        byte status, softTrigger;
        ushort value;
        Assert.NotEqual(0, board.TriggerTimer());
        Assert.Equal(0, board.InitAndStartTimer(0, 250, 1));
        Assert.Equal(0, board.TriggerTimer());
        Assert.Equal(new[] { "timer 1 False" }, events);
        Assert.Equal(0, board.ReadTimerValue(out value));
        Assert.Equal(250, value);
        Assert.Equal(0, board.ReadTimerStatus(out status, out softTrigger, out value));
        Assert.Equal(new[] { 1, 1, 250 }, new int[] { status, softTrigger, value });
        Assert.Equal(0, board.StopAndReleaseTimer());
        Assert.NotEqual(0, board.ReadTimerValue(out value));
    }

    [Fact]
    public void CloseResetsTheRoutineAndClosesTheBoard()
    {
        PCIe1032 other = PCIe1032.OpenBoard(0);
        Assert.Equal(0, other.InitAndStartTimer(0, 10, 1));
        Assert.Equal(0, board.Close());
        Assert.Equal(0, other.TriggerTimer());
        Assert.Empty(events);
        Assert.NotEqual(0, board.TriggerTimer());
        Assert.Equal(0, other.StopAndReleaseTimer());
    }
}
