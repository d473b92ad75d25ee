/*
 * xUnit facts for the PCI1564 wrapper, checking return codes (0 for success, nonzero for a
 * refusal) and the values read back. xUnit builds a new instance for each fact, so the board field
 * is reopened every time. Two facts open board 1 after setting BOARD_COUNT, and one sets inputs
 * through the inherited Inputs helper before reading them. Each fact that starts a watchdog, timer
 * or counter also checks that calls fail once it is released.
 */
using System;
using PCI1564_NET;
using Xunit;

public class PCI1564Tests : StandInTest
{
    /// <summary>
    /// Opened while the instance is built, before any fact body sets BOARD_COUNT, so it relies on
    /// the count in force at construction.
    /// </summary>
    private readonly PCI1564 board = PCI1564.OpenBoard(0);

    [Fact]
    public void CountsAndOpensTheBoards()
    {
        // With BOARD_COUNT at 2, indices 0 and 1 open and index 2 gives null.
        Environment.SetEnvironmentVariable("BOARD_COUNT", "2");
        Assert.Equal(2, PCI1564.GetBoardNumber());
        Assert.NotNull(PCI1564.OpenBoard(1));
        Assert.Null(PCI1564.OpenBoard(2));
    }

    [Fact]
    public void SwitchesOutputsByLinesAndReadsThemBack()
    {
        uint outputs = 0;
        byte status = 0;
        Assert.Equal(0, board.SetDigitalOutputMemoryOn());
        Assert.Equal(0, board.SetAllDigitalOutputs(0x80000000));
        Assert.Equal(0, board.Set1DigitalOutputOn(0));
        Assert.Equal(0, board.Set4DigitalOutputsOn(1, 0x3));
        Assert.Equal(0, board.Set8DigitalOutputsOn(2, 0x81));
        Assert.Equal(0, board.Set16DigitalOutputsOn(1, 0x0100));
        Assert.Equal(0, board.Set32DigitalOutputsOn(0x00001000));
        Assert.Equal(0, board.Get32DigitalOutputsStatus(ref outputs));
        // The expected 0x81811031 is the OR of bit 31 from SetAllDigitalOutputs, bit 0, bits 4-5
        // from group 1 of four with 0x3, bits 16 and 23 from group 2 of eight with 0x81, bit 24
        // from group 1 of sixteen with 0x0100, and bit 12 from the 32-bit mask.
        Assert.Equal(0x81811031u, outputs);
        // Output 4 is bit 4, set by Set4DigitalOutputsOn(1, 0x3).
        Assert.Equal(0, board.Get1DigitalOutputsStatus(4, ref status));
        Assert.Equal(1, status);
        Assert.Equal(0, board.Set1DigitalOutputOff(0));
        Assert.Equal(0, board.Set4DigitalOutputsOff(1, 0x1));
        Assert.Equal(0, board.Set8DigitalOutputsOff(2, 0x01));
        Assert.Equal(0, board.Set16DigitalOutputsOff(1, 0x8100));
        Assert.Equal(0, board.Set32DigitalOutputsOff(0x00001000));
        board.Get32DigitalOutputsStatus(ref outputs);
        // From 0x81811031, the Off calls clear bit 0, bit 4, bit 16, bits 24 and 31 (0x8100 in
        // group 1 of sixteen) and bit 12, leaving 0x00800020.
        Assert.Equal(0x00800020u, outputs);
    }

    [Fact]
    public void RefusesPortsOutOfRangeAndSwitchingOffWithoutMemory()
    {
        uint outputs = 0;
        board.SetAllDigitalOutputs(0x1);
        board.SetDigitalOutputMemoryOff();
        // With memory off, the switch-off is refused. Group 8 of four and group 2 of sixteen both
        // start at bit 32, past the last output, so they are refused too. The final read shows
        // output 0 still on.
        Assert.NotEqual(0, board.Set32DigitalOutputsOff(0x1));
        Assert.NotEqual(0, board.Set4DigitalOutputsOn(8, 0x1));
        Assert.NotEqual(0, board.Set16DigitalOutputsOn(2, 0x1));
        board.Get32DigitalOutputsStatus(ref outputs);
        Assert.Equal(0x1u, outputs);
    }

    [Fact]
    public void ReadsInputsByLinesFromTheBoardsLine()
    {
        byte one = 0, four = 0, eight = 0;
        ushort sixteen = 0;
        uint all = 0;
        Environment.SetEnvironmentVariable("BOARD_COUNT", "2");
        // The reads that follow expect board 1 to hold 0x12345678. Input 3 is bit 3 of 0x8, which
        // is 1; group 1 of four is nibble 0x7; group 3 of eight is the top byte 0x12; group 0 of
        // sixteen is 0x5678.
        Inputs("0", "0x12345678");
        PCI1564 second = PCI1564.OpenBoard(1);
        Assert.Equal(0, second.Read32DigitalInputs(ref all));
        Assert.Equal(0x12345678u, all);
        Assert.Equal(0, second.Read1DigitalInput(3, ref one));
        Assert.Equal(1, one);
        Assert.Equal(0, second.Read4DigitalInputs(1, ref four));
        Assert.Equal(0x7, four);
        Assert.Equal(0, second.Read8DigitalInputs(3, ref eight));
        Assert.Equal(0x12, eight);
        Assert.Equal(0, second.Read16DigitalInputs(0, ref sixteen));
        Assert.Equal(0x5678, sixteen);
    }

    [Fact]
    public void RunsTheWatchdog()
    {
        byte status = 0;
        Assert.Equal(0, board.InitAndStartWatchdog(100));
        Assert.Equal(0, board.TriggerWatchdog());
        Assert.Equal(0, board.ReadWatchdogStatus(ref status));
        // After TriggerWatchdog the status reads 1; once released, the trigger is refused.
        Assert.Equal(1, status);
        Assert.Equal(0, board.StopAndReleaseWatchdog());
        Assert.NotEqual(0, board.TriggerWatchdog());
    }

    [Fact]
    public void RunsTheTimer()
    {
        ushort value = 0;
        Assert.Equal(0, board.InitAndStartTimer(1, 500, 0));
        Assert.Equal(0, board.ReadTimerValue(ref value));
        // The value reads back as the 500 given to InitAndStartTimer, and the read is refused
        // after release.
        Assert.Equal(500, value);
        Assert.Equal(0, board.StopAndReleaseTimer());
        Assert.NotEqual(0, board.ReadTimerValue(ref value));
    }

    [Fact]
    public void RunsACounter()
    {
        byte softTrigger = 0, clear = 0;
        ushort value = 0;
        Assert.Equal(0, board.InitAndStartCounter(2, 0, 0, 40, 0));
        Assert.Equal(0, board.TriggerCounter(2));
        Assert.Equal(0, board.ReadCounterStatusAndValue(2, ref softTrigger, ref clear, ref value));
        // After a trigger, counter 2 reports software trigger 1, clear 0 and value 40, as
        // initialised. After ClearCounter it reports clear 1 and value 0. Once released it refuses
        // a trigger, and index 4 is refused outright.
        Assert.Equal(new[] { 1, 0, 40 }, new int[] { softTrigger, clear, value });
        Assert.Equal(0, board.ClearCounter(2));
        board.ReadCounterStatusAndValue(2, ref softTrigger, ref clear, ref value);
        Assert.Equal(new[] { 1, 0 }, new int[] { clear, value });
        Assert.Equal(0, board.StopAndReleaseCounter(2));
        Assert.NotEqual(0, board.TriggerCounter(2));
        Assert.NotEqual(0, board.TriggerCounter(4));
    }

    [Fact]
    public void SetsAndResetsTheInterruptRoutine()
    {
        // Counter 0 is started and triggered while the routine is installed, and the routine is
        // then reset without error.
        Assert.Equal(0, board.SetBoardIntRoutine());
        Assert.Equal(0, board.InitAndStartCounter(0, 0, 0, 1, 1));
        Assert.Equal(0, board.TriggerCounter(0));
        Assert.Equal(0, board.ResetBoardIntRoutine());
    }

    [Fact]
    public void CloseClosesTheBoard()
    {
        uint inputs = 0;
        // Close succeeds with the routine still installed, and every later read is refused.
        Assert.Equal(0, board.SetBoardIntRoutine());
        Assert.Equal(0, board.Close());
        Assert.NotEqual(0, board.Read32DigitalInputs(ref inputs));
    }
}
