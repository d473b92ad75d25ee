/*
 * Shows the live state of 32 digital inputs on a chosen PCI1564 board in a list, one row per bit.
 * On load the form counts the boards and fills the selector with their indexes; Select opens one
 * board and resets the rows. Start hands the board to a BackgroundWorker that reads all 32 inputs
 * about every 100 ms and reports each word. The progress handler repaints only the bits that
 * changed since the last word. Stop asks the loop to cancel, and completion restores the controls.
 */
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using System.ComponentModel;

using PCI1564_NET;

namespace Read32DigitalInputs
{
    public class MainForm : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.GroupBox boardSelectionGroupBox;
        private System.Windows.Forms.Button selectButton;
        private System.Windows.Forms.ComboBox boardSelectionComboBox;
        private System.Windows.Forms.Label boardSelectionLabel;

        private System.Windows.Forms.GroupBox digitalInputsGroupBox;
        private System.Windows.Forms.StatusStrip mainStatusStrip;
        private System.Windows.Forms.ListView statusListView;
        private System.Windows.Forms.ColumnHeader indexColumnHeader;
        private System.Windows.Forms.ColumnHeader stateColumnHeader;

        private System.Windows.Forms.Button startButton;
        private System.Windows.Forms.Button stopButton;

        private System.ComponentModel.BackgroundWorker  readBackgroundWorker;
        private ToolStripProgressBar                    statusToolStripProgressBar;
        private ToolStripStatusLabel                    statusToolStripStatusLabel;

        /// <summary>
        /// Set by a successful Select and passed to the worker on Start; the inputs group stays
        /// disabled until it is set, so Start cannot run without an open board.
        /// </summary>
        private PCI1564             board;
        /// <summary>
        /// Last input word shown, kept so later reads can be compared bit by bit.
        /// </summary>
        private uint                last;
        /// <summary>
        /// True until the first word after Start has been painted, forcing all 32 rows to be
        /// written once.
        /// </summary>
        private bool                first;

        protected override void Dispose(bool disposing)
        {
            if (disposing) 
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Stop starts disabled, the inputs group stays disabled until a board is selected, and the
        /// marquee and status label stay hidden until monitoring starts.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources;
            resources = new ComponentResourceManager(typeof(MainForm));

            this.boardSelectionGroupBox = new System.Windows.Forms.GroupBox();
            this.boardSelectionLabel = new System.Windows.Forms.Label();
            this.boardSelectionComboBox = new System.Windows.Forms.ComboBox();
            this.selectButton = new System.Windows.Forms.Button();
            this.digitalInputsGroupBox = new System.Windows.Forms.GroupBox();
            this.mainStatusStrip = new System.Windows.Forms.StatusStrip();
            this.statusListView = new System.Windows.Forms.ListView();
            this.indexColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.stateColumnHeader = new System.Windows.Forms.ColumnHeader();

            this.startButton = new System.Windows.Forms.Button();
            this.stopButton = new System.Windows.Forms.Button();

            this.readBackgroundWorker = new System.ComponentModel.BackgroundWorker();
            this.statusToolStripProgressBar = new System.Windows.Forms.ToolStripProgressBar();
            this.statusToolStripStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();

            this.boardSelectionGroupBox.SuspendLayout();
            this.digitalInputsGroupBox.SuspendLayout();
            this.mainStatusStrip.SuspendLayout();
            this.SuspendLayout();

            this.boardSelectionGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top |
            System.Windows.Forms.AnchorStyles.Left |
            System.Windows.Forms.AnchorStyles.Right)));
            this.boardSelectionGroupBox.Controls.Add(this.selectButton);
            this.boardSelectionGroupBox.Controls.Add(this.boardSelectionComboBox);
            this.boardSelectionGroupBox.Controls.Add(this.boardSelectionLabel);
            this.boardSelectionGroupBox.Location = new System.Drawing.Point(12, 12);
            this.boardSelectionGroupBox.Name = "boardSelectionGroupBox";
            this.boardSelectionGroupBox.Size = new System.Drawing.Size(768, 61);
            this.boardSelectionGroupBox.TabIndex = 0;
            this.boardSelectionGroupBox.TabStop = false;
            this.boardSelectionGroupBox.Text = "APCI-1564 Board Selection";

            this.boardSelectionLabel.AutoSize = true;
            this.boardSelectionLabel.Location = new System.Drawing.Point(28, 28);
            this.boardSelectionLabel.Name = "boardSelectionLabel";
            this.boardSelectionLabel.Size = new System.Drawing.Size(38, 13);
            this.boardSelectionLabel.TabIndex = 0;
            this.boardSelectionLabel.Text = "Board:";

            this.boardSelectionComboBox.FormattingEnabled = true;
            this.boardSelectionComboBox.Location = new System.Drawing.Point(72, 25);
            this.boardSelectionComboBox.Name = "boardSelectionComboBox";
            this.boardSelectionComboBox.Size = new System.Drawing.Size(121, 21);
            this.boardSelectionComboBox.TabIndex = 1;

            this.selectButton.Location = new System.Drawing.Point(199, 23);
            this.selectButton.Name = "selectButton";
            this.selectButton.Size = new System.Drawing.Size(75, 23);
            this.selectButton.TabIndex = 2;
            this.selectButton.Text = "Select";
            this.selectButton.UseVisualStyleBackColor = true;
            this.selectButton.Click += new System.EventHandler(this.selectButton_Click);

            this.digitalInputsGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top |
            System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.digitalInputsGroupBox.Controls.Add(this.stopButton);
            this.digitalInputsGroupBox.Controls.Add(this.startButton);
            this.digitalInputsGroupBox.Controls.Add(this.statusListView);
            this.digitalInputsGroupBox.Enabled = false;
            this.digitalInputsGroupBox.Location = new System.Drawing.Point(12, 79);
            this.digitalInputsGroupBox.Name = "digitalInputsGroupBox";
            this.digitalInputsGroupBox.Size = new System.Drawing.Size(768, 462);
            this.digitalInputsGroupBox.TabIndex = 1;
            this.digitalInputsGroupBox.TabStop = false;
            this.digitalInputsGroupBox.Text = "Digital inputs";

            this.mainStatusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.statusToolStripProgressBar,
            this.statusToolStripStatusLabel});
            this.mainStatusStrip.Location = new System.Drawing.Point(0, 544);
            this.mainStatusStrip.Name = "mainStatusStrip";
            this.mainStatusStrip.Size = new System.Drawing.Size(792, 22);
            this.mainStatusStrip.TabIndex = 2;
            this.mainStatusStrip.Text = "statusStrip1";

            this.statusListView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top |
            System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.statusListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.indexColumnHeader,
            this.stateColumnHeader});
            this.statusListView.FullRowSelect = true;
            this.statusListView.Location = new System.Drawing.Point(6, 19);
            this.statusListView.MultiSelect = false;
            this.statusListView.Name = "statusListView";
            this.statusListView.Size = new System.Drawing.Size(756, 397);
            this.statusListView.TabIndex = 0;
            this.statusListView.UseCompatibleStateImageBehavior = false;
            this.statusListView.View = System.Windows.Forms.View.Details;

            this.indexColumnHeader.Text = "Index";

            this.stateColumnHeader.Text = "State";
            this.stateColumnHeader.Width = 200;

            this.startButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.startButton.Image = global::Read32DigitalInputs.Properties.Resources.start;
            this.startButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.startButton.Location = new System.Drawing.Point(6, 422);
            this.startButton.Name = "startButton";
            this.startButton.Size = new System.Drawing.Size(120, 34);
            this.startButton.TabIndex = 1;
            this.startButton.Text = "Start monitoring";
            this.startButton.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.startButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.startButton.UseVisualStyleBackColor = true;
            this.startButton.Click += new System.EventHandler(this.startButton_Click);

            this.stopButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.stopButton.Enabled = false;
            this.stopButton.Image = global::Read32DigitalInputs.Properties.Resources.stop;
            this.stopButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.stopButton.Location = new System.Drawing.Point(132, 422);
            this.stopButton.Name = "stopButton";
            this.stopButton.Size = new System.Drawing.Size(120, 34);
            this.stopButton.TabIndex = 2;
            this.stopButton.Text = "Stop monitoring";
            this.stopButton.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.stopButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.stopButton.UseVisualStyleBackColor = true;
            this.stopButton.Click += new System.EventHandler(this.stopButton_Click);

            this.readBackgroundWorker.WorkerReportsProgress = true;
            this.readBackgroundWorker.WorkerSupportsCancellation = true;
            this.readBackgroundWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.readBackgroundWorker_DoWork);
            this.readBackgroundWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.readBackgroundWorker_RunWorkerCompleted);
            this.readBackgroundWorker.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.readBackgroundWorker_ProgressChanged);

            this.statusToolStripProgressBar.Name = "statusToolStripProgressBar";
            this.statusToolStripProgressBar.Size = new System.Drawing.Size(100, 16);
            this.statusToolStripProgressBar.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            this.statusToolStripProgressBar.Visible = false;

            this.statusToolStripStatusLabel.Name = "statusToolStripStatusLabel";
            this.statusToolStripStatusLabel.Size = new System.Drawing.Size(118, 17);
            this.statusToolStripStatusLabel.Text = "Monitoring is running...";
            this.statusToolStripStatusLabel.Visible = false;

            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(221)))), ((int)(((byte)(224)))), ((int)(((byte)(227)))));
            this.ClientSize = new System.Drawing.Size(792, 566);
            this.Controls.Add(this.mainStatusStrip);
            this.Controls.Add(this.digitalInputsGroupBox);
            this.Controls.Add(this.boardSelectionGroupBox);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "MainForm";
            this.Text = "APCI-1564 - Read 32 digital inputs";
            this.Load += new System.EventHandler(this.MainForm_Load);

            this.boardSelectionGroupBox.ResumeLayout(false);
            this.boardSelectionGroupBox.PerformLayout();
            this.digitalInputsGroupBox.ResumeLayout(false);
            this.mainStatusStrip.ResumeLayout(false);
            this.mainStatusStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        public MainForm()
        {
            InitializeComponent();
        }

        private void MainForm_Load(object sender, System.EventArgs e)
        {
            int         number;
            string[]    indexes;

            try
            {
                number = PCI1564.GetBoardNumber();
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error while getting the number of APCI-1564: " + ex.Message, "Error",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                Close();
                return;
            }

            // A zero or negative count closes the form, since there is nothing to select.
            if (number <= 0)
            {
                MessageBox.Show("No APCI-1564 available...", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Close();
                return;
            }

            // Index i in the combo box becomes board index i, because Select passes SelectedIndex
            // straight to OpenBoard.
            indexes = new string[number];
            for (int i = 0; i < number; i++)
            {
                indexes[i] = i.ToString();
            }

            boardSelectionComboBox.DataSource = indexes;
            boardSelectionComboBox.Invalidate();
        }

        private void selectButton_Click(object sender, System.EventArgs e)
        {
            // Disabling first keeps Start out of reach if the open fails and returns early.
            digitalInputsGroupBox.Enabled = false;
            try
            {
                board = PCI1564.OpenBoard(boardSelectionComboBox.SelectedIndex);
                if (board == null)
                {
                    throw new Exception("Error opening the board.");
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error while opening the board: " + ex.Message, "Error",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            digitalInputsGroupBox.Enabled = true;

            statusListView.Items.Clear();
            for (int i = 0; i < 32; i++)
            {
                ListViewItem aux = new ListViewItem(new string[] { i.ToString(), "Waiting data..." });
                // Needed so the state cell can have its own back colour, apart from the index
                // cell.
                aux.UseItemStyleForSubItems = false;
                aux.SubItems[1].BackColor = Color.Coral;
                statusListView.Items.Add(aux);
            }
        }

        private void startButton_Click(object sender, System.EventArgs e)
        {
            startButton.Enabled = false;
            stopButton.Enabled = true;
            boardSelectionGroupBox.Enabled = false;
            statusToolStripProgressBar.Visible = true;
            statusToolStripStatusLabel.Visible = true;

            // Resetting here makes a restart repaint every row, even if the inputs have not
            // changed since the previous run.
            last = 0;
            first = true;

            // The board goes in as the worker argument, so the loop reads from the reference it
            // was given at Start.
            readBackgroundWorker.RunWorkerAsync(board);
        }

        private void stopButton_Click(object sender, System.EventArgs e)
        {
            stopButton.Enabled = false;
            // Only sets a flag; the loop sees it on its next pass, within about one 100 ms sleep,
            // and RunWorkerCompleted then re-enables Start.
            readBackgroundWorker.CancelAsync();
        }

        private void readBackgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker    backgroundWorker;
            PCI1564             localBoard;

            backgroundWorker    = (BackgroundWorker)sender;
            localBoard          = (PCI1564)e.Argument;

            while (true)
            {
                int     errorCode;
                uint    data = 0;

                if (backgroundWorker.CancellationPending)
                {
                    return;
                }

                errorCode = localBoard.Read32DigitalInputs(ref data);
                // A nonzero code ends the loop after the message, which also raises
                // RunWorkerCompleted and restores the buttons.
                if (errorCode != 0)
                {
                    MessageBox.Show("Error while reading the digital inputs: " + errorCode,
                        "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                // The percentage argument is not read; the word travels boxed in UserState.
                backgroundWorker.ReportProgress(1, data);

                Thread.Sleep(100);
            }
        }

        private void readBackgroundWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            uint data;

            data = (uint)e.UserState;

            // Unchanged words after the first are dropped without touching the list.
            if (!first && data == last)
            {
                return;
            }

            for (int i = 0; i < 32; i++)
            {
                uint    current;

                current = ((data >> i) & 0x01);

                // Example: last = 0x5, data = 0x4; only bit 0 differs, so only row 0 changes, to
                // "0" on light green.
                if (first || current != ((last >> i) & 0x01))
                {
                    if (current == 1)
                    {
                        statusListView.Items[i].SubItems[1].Text = "1";
                        statusListView.Items[i].SubItems[1].BackColor = System.Drawing.Color.Red;
                    }
                    else
                    {
                        statusListView.Items[i].SubItems[1].Text = "0";
                        statusListView.Items[i].SubItems[1].BackColor = System.Drawing.Color.LightGreen;
                    }
                }
            }

            // Cleared only after a full pass, so the first word paints every row.
            first = false;
            last = data;
        }

        private void readBackgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            startButton.Enabled = true;
            boardSelectionGroupBox.Enabled = true;

            statusToolStripProgressBar.Visible = false;
            statusToolStripStatusLabel.Visible = false;
        }
    }
}
