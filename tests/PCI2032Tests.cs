/*
 * xUnit facts for the PCI2032 wrapper. Each fact opens its own board rather than sharing a field.
 * They check board counting under BOARD_COUNT, switching outputs by channel and by mask, refusals
 * and their GetLastError text, the output event raised through the interrupt routine, the
 * watchdog, and that Close stops both events and later calls. The inherited Until helper's result
 * is asserted true where an event must arrive and false where none may.
 */
using System;
using PCI2032_NET;
using Xunit;

public class PCI2032Tests : StandInTest
{
    [Fact]
    public void CountsAndOpensTheBoardsOfBoardCount()
    {
        // Before this fact sets BOARD_COUNT, one board is counted.
        Assert.Equal(1, PCI2032.GetBoardCount());
        Environment.SetEnvironmentVariable("BOARD_COUNT", "3");
        Assert.Equal(3, PCI2032.GetBoardCount());
        Assert.NotNull(PCI2032.OpenBoard(2));
        // Only indices 0 to count minus 1 open: 3 and -1 give null, and with a count of 0 even
        // index 0 does.
        Assert.Null(PCI2032.OpenBoard(3));
        Assert.Null(PCI2032.OpenBoard(-1));
        Environment.SetEnvironmentVariable("BOARD_COUNT", "0");
        Assert.Null(PCI2032.OpenBoard(0));
    }

    [Fact]
    public void SwitchesOutputsByChannelAndByMask()
    {
        PCI2032 board = PCI2032.OpenBoard(0);
        byte status;
        uint outputs;
        Assert.Equal(0, board.SetDigitalOutputMemoryOn());
        Assert.Equal(0, board.Set32DigitalOutputsOff(0xFFFFFFFF));
        Assert.Equal(0, board.Set1DigitalOutputOn(31));
        Assert.Equal(0, board.Set32DigitalOutputsOn(0x5));
        Assert.Equal(0, board.Get1DigitalOutputStatus(31, out status));
        Assert.Equal(1, status);
        Assert.Equal(0, board.Get32DigitalOutputsStatus(out outputs));
        // Clearing all 32 outputs, then setting channel 31 and mask 0x5, gives 0x80000005.
        // Switching off channel 0 and bit 31 leaves 0x4.
        Assert.Equal(0x80000005u, outputs);
        Assert.Equal(0, board.Set1DigitalOutputOff(0));
        Assert.Equal(0, board.Set32DigitalOutputsOff(0x80000000));
        board.Get32DigitalOutputsStatus(out outputs);
        Assert.Equal(0x4u, outputs);
    }

    [Fact]
    public void RefusesWhatTheBoardCannotDoAndSaysWhy()
    {
        PCI2032 board = PCI2032.OpenBoard(0);
        uint outputs;
        board.Set32DigitalOutputsOn(0x1);
        board.SetDigitalOutputMemoryOff();
        // With memory off, switching off is refused both by mask and by channel, and output 0
        // stays on. Channel 32 is past the last accepted channel, 31, and is refused with an error
        // that mentions range.
        Assert.NotEqual(0, board.Set32DigitalOutputsOff(0x1));
        Assert.Contains("memory", board.GetLastError());
        Assert.NotEqual(0, board.Set1DigitalOutputOff(0));
        board.Get32DigitalOutputsStatus(out outputs);
        Assert.Equal(1u, outputs & 1);
        Assert.NotEqual(0, board.Set1DigitalOutputOn(32));
        Assert.Contains("range", board.GetLastError());
    }

    [Fact]
    public void RaisesTheOutputEventWithTheFaultMask()
    {
        PCI2032 board = PCI2032.OpenBoard(0);
        uint received = 0;
        // overflow starts true, so the False assertion passes only if the handler ran and copied
        // fifoOverflow.
        bool overflow = true;
        board.DigitalOutputEventReceived += (source, e) => { overflow = e.fifoOverflow; received = e.interruptMask; };
        Assert.Equal(0, board.SetBoardIntRoutine());
        Assert.Equal(0, board.SetOutputInterrupts(0x3));
        Inputs("0 0x6");
        Assert.True(Until(() => received != 0));
        // Only 0x3 is enabled, so of the reported 0x6 just bit 1 comes through: 0x3 AND 0x6 gives
        // 0x2.
        Assert.Equal(0x2u, received);
        Assert.False(overflow);
        Assert.Equal(0, board.ResetBoardIntRoutine());
    }

    [Fact]
    public void StartsReadsAndStopsTheWatchdog()
    {
        PCI2032 board = PCI2032.OpenBoard(0);
        byte status;
        Assert.Equal(0, board.InitAndStartWatchdog(1000, 0));
        Assert.Equal(0, board.ReadWatchdogStatus(out status));
        Assert.Equal(1, status);
        Assert.Equal(0, board.StopAndReleaseWatchdog());
        // Once released, the watchdog refuses a status read.
        Assert.NotEqual(0, board.ReadWatchdogStatus(out status));
    }

    [Fact]
    public void CloseResetsTheRoutineAndClosesTheBoard()
    {
        PCI2032 board = PCI2032.OpenBoard(0);
        bool received = false;
        uint outputs;
        board.DigitalOutputEventReceived += (source, e) => received = true;
        Assert.Equal(0, board.SetBoardIntRoutine());
        Assert.Equal(0, board.SetOutputInterrupts(0x1));
        Assert.Equal(0, board.Close());
        Inputs("0 0x1");
        // After Close, a reported input no longer raises the event, and reading outputs is
        // refused.
        Assert.False(Until(() => received));
        Assert.NotEqual(0, board.Get32DigitalOutputsStatus(out outputs));
    }
}
