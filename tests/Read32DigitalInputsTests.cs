/*
 * Drives the Read32DigitalInputs MainForm through its controls, found by name, and checks what its
 * status list shows. BOARD_COUNT 3 gives three boards to choose from, and the BOARD_INPUTS lines
 * give board 0 the value 0 and board 1 the value 0x80000005. A test selects a board and starts
 * monitoring. It then waits with Until, which pumps window messages so the form's updates arrive,
 * and rewrites the inputs file to see whether the list follows.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Read32DigitalInputs;
using Xunit;

public class Read32DigitalInputsTests : StandInTest
{
    /// <summary>
    /// WithForm sets this for the length of one test, and Find searches it.
    /// </summary>
    private MainForm form;

    public Read32DigitalInputsTests()
    {
        // The base constructor has already run and cleared BOARD_COUNT, so this value holds for
        // the tests here.
        Environment.SetEnvironmentVariable("BOARD_COUNT", "3");
        Inputs("0", "0x80000005");
    }

    /// <summary>
    /// Shows the form as Program does and runs the test on it, on the test's own thread, then
    /// stops monitoring and closes it.
    /// </summary>
    private void WithForm(Action test)
    {
        // The form's BackgroundWorker reports through the context of the thread that starts it.
        SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
        using (form = new MainForm())
        {
            form.Show();
            try
            {
                test();
            }
            finally
            {
                Click("stopButton");
                Until(() => Find<Button>("startButton").Enabled);
            }
        }
    }

    private T Find<T>(string name) where T : Control
    {
        // The search covers nested controls too, and indexing [0] throws if no control has the
        // name.
        return (T)form.Controls.Find(name, true)[0];
    }

    private void Click(string button)
    {
        Find<Button>(button).PerformClick();
    }

    private ListViewItem.ListViewSubItem State(int input)
    {
        // Row i is input i, and sub-item 1 holds its shown state.
        return Find<ListView>("statusListView").Items[input].SubItems[1];
    }

    private void SelectAndStart(int board)
    {
        Find<ComboBox>("boardSelectionComboBox").SelectedIndex = board;
        Click("selectButton");
        Click("startButton");
        // Row 0 leaving its placeholder marks the first report.
        Assert.True(Until(() => State(0).Text != "Waiting data..."));
    }

    [Fact]
    public void ListsOneEntryABoard()
    {
        WithForm(() =>
        {
            ComboBox boards = Find<ComboBox>("boardSelectionComboBox");
            Assert.Equal(new[] { "0", "1", "2" }, boards.Items.Cast<string>());
        });
    }

    [Fact]
    public void SelectOpensTheBoardAndWaitsForData()
    {
        WithForm(() =>
        {
            Find<ComboBox>("boardSelectionComboBox").SelectedIndex = 1;
            Click("selectButton");
            Assert.True(Find<GroupBox>("digitalInputsGroupBox").Enabled);
            ListView rows = Find<ListView>("statusListView");
            Assert.Equal(32, rows.Items.Count);
            // Selection fills all 32 rows with the placeholder before any data is read.
            Assert.All(rows.Items.Cast<ListViewItem>(), row => Assert.Equal("Waiting data...", row.SubItems[1].Text));
        });
    }

    [Fact]
    public void MonitoringShowsAndFollowsTheSelectedBoardsInputs()
    {
        WithForm(() =>
        {
            SelectAndStart(1);
            // 0x80000005 sets bits 0, 2 and 31: a 1 shows on red and a 0 on light green.
            Assert.Equal("1", State(0).Text);
            Assert.Equal(Color.Red, State(0).BackColor);
            Assert.Equal("0", State(1).Text);
            Assert.Equal(Color.LightGreen, State(1).BackColor);
            Assert.Equal("1", State(31).Text);
            ToolStripItem status = ((StatusStrip)form.Controls.Find("mainStatusStrip", true)[0]).Items["statusToolStripStatusLabel"];
            Assert.True(status.Visible);
            Assert.Equal("Monitoring is running...", status.Text);
            Inputs("0", "0x2");
            Assert.True(Until(() => State(1).Text == "1"));
            Assert.Equal("0", State(0).Text);
        });
    }

    [Fact]
    public void StopEndsPollingAndGivesBackStartAndSelection()
    {
        WithForm(() =>
        {
            SelectAndStart(1);
            Click("stopButton");
            Assert.True(Until(() => Find<Button>("startButton").Enabled));
            Assert.True(Find<GroupBox>("boardSelectionGroupBox").Enabled);
            Assert.False(Find<Button>("stopButton").Enabled);
            Inputs("0", "0x2");
            // This is a full two-second wait; the shown state must stay at its value from before
            // Stop.
            Until(() => false);
            Assert.Equal("1", State(0).Text);
        });
    }

    [Fact]
    public void RewritesEveryRowOnTheFirstReportAndOnlyChangedRowsAfter()
    {
        WithForm(() =>
        {
            SelectAndStart(1);
            State(5).Text = "mark";
            // From 0x80000005 only bit 0 changes, so only row 0 is rewritten and the mark stays.
            Inputs("0", "0x80000004");
            Assert.True(Until(() => State(0).Text == "0"));
            Assert.Equal("mark", State(5).Text);
            Click("stopButton");
            Assert.True(Until(() => Find<Button>("startButton").Enabled));
            Click("startButton");
            // A new start rewrites every row, and bit 5 of 0x80000004 is 0.
            Assert.True(Until(() => State(5).Text == "0"));
        });
    }
}
