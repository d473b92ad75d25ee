/*
 * Checks the Set32DigitalOutputs form against board 0 of PCI2032, whose state this class reads and
 * changes directly and which the form shows. The constructor turns output memory on and every
 * output off, so each test starts from zero outputs.
 */
using System.Windows.Forms;
using PCI2032_NET;
using Xunit;
using OutputsForm = Set32DigitalOutputs.Set32DigitalOutputs;

public class Set32DigitalOutputsTests : StandInTest
{
    private readonly PCI2032 board = PCI2032.OpenBoard(0);

    public Set32DigitalOutputsTests()
    {
        board.SetDigitalOutputMemoryOn();
        board.Set32DigitalOutputsOff(0xFFFFFFFF);
    }

    private static CheckBox Box(Form form, string name)
    {
        return (CheckBox)form.Controls.Find(name, true)[0];
    }

    private uint Outputs()
    {
        uint outputs;
        board.Get32DigitalOutputsStatus(out outputs);
        return outputs;
    }

    [Fact]
    public void StartTicksTheBoxesOfTheOutputsThatAreOnWithMemoryOff()
    {
        // The outputs are set before the form opens, so showing it must tick boxes 0 and 2; the
        // refused switch-off afterwards shows the form has turned output memory off.
        board.Set32DigitalOutputsOn(0x5);
        using (OutputsForm form = new OutputsForm())
        {
            form.Show();
            for (int i = 0; i < 32; i++)
            {
                Assert.Equal(i == 0 || i == 2, Box(form, "output" + i + "CheckBox").Checked);
            }
            Assert.NotEqual(0, board.Set32DigitalOutputsOff(0x1));
        }
    }

    [Fact]
    public void TickingSwitchesOnAndUntickingNeedsOutputMemory()
    {
        using (OutputsForm form = new OutputsForm())
        {
            form.Show();
            CheckBox box = Box(form, "output3CheckBox");
            box.Checked = true;
            Assert.Equal(0x8u, Outputs());
            // Without output memory the untick is refused, and the box is ticked again from the
            // board.
            box.Checked = false;
            Assert.Equal(0x8u, Outputs());
            Assert.True(box.Checked);
            Box(form, "outputMemoryCheckBox").Checked = true;
            box.Checked = false;
            Assert.Equal(0u, Outputs());
            Assert.False(box.Checked);
        }
    }

    [Fact]
    public void EveryClickShowsTheBoardAgainWithoutWritingItBack()
    {
        using (OutputsForm form = new OutputsForm())
        {
            form.Show();
            Box(form, "outputMemoryCheckBox").Checked = true;
            // This change bypasses the form. The next click reloads every box from the board, and
            // box 7's stale state is not written back, so outputs end at 0.
            board.Set32DigitalOutputsOn(0x80);
            Box(form, "output1CheckBox").Checked = true;
            Assert.True(Box(form, "output7CheckBox").Checked);
            board.Set32DigitalOutputsOff(0x80);
            Box(form, "output1CheckBox").Checked = false;
            Assert.False(Box(form, "output7CheckBox").Checked);
            Assert.Equal(0u, Outputs());
        }
    }
}
