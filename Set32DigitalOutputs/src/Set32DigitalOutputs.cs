/*
 * Shows a window of 32 check boxes that mirror the digital outputs of board 0 and switch single
 * outputs on or off when a box is clicked. On load the form opens the board, turns output memory
 * off and reads the 32-bit output status into the boxes. Each box handler passes its bit number to
 * CheckBoxChanged. That method sends a one-bit mask to the board and then re-reads the whole
 * status, so the boxes always end up showing what the board reports. The locked flag stops those
 * programmatic box updates from sending board commands again.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using PCI2032_NET;

namespace Set32DigitalOutputs
{
	/// <summary>
	/// Manage status of the 32 digital outputs
	/// </summary>
	public class Set32DigitalOutputs : Form
	{
		// Required designer variable
		private System.ComponentModel.IContainer components = null;
		/// Designer-generated code
		internal GroupBox GroupBox4;
		/// <summary>
		/// Each output box's Text and TabIndex equal its bit number in the 32-bit output word.
		/// </summary>
		internal CheckBox output15CheckBox;
		internal CheckBox output14CheckBox;
		internal CheckBox output13CheckBox;
		internal CheckBox output12CheckBox;
		internal CheckBox output11CheckBox;
		internal CheckBox output10CheckBox;
		internal CheckBox output9CheckBox;
		internal CheckBox output8CheckBox;
		internal CheckBox output7CheckBox;
		internal CheckBox output6CheckBox;
		internal CheckBox output5CheckBox;
		internal CheckBox output4CheckBox;
		internal CheckBox output3CheckBox;
		internal CheckBox output2CheckBox;
		internal CheckBox output1CheckBox;
		internal CheckBox output0CheckBox;
		internal CheckBox outputMemoryCheckBox;
		internal GroupBox GroupBox;
		internal Label Label1;
		internal CheckBox output31CheckBox;
		internal CheckBox output30CheckBox;
		internal CheckBox output29CheckBox;
		internal CheckBox output28CheckBox;
		internal CheckBox output27CheckBox;
		internal CheckBox output26CheckBox;
		internal CheckBox output25CheckBox;
		internal CheckBox output24CheckBox;
		internal CheckBox output23CheckBox;
		internal CheckBox output22CheckBox;
		internal CheckBox output21CheckBox;
		internal CheckBox output20CheckBox;
		internal CheckBox output19CheckBox;
		internal CheckBox output18CheckBox;
		internal CheckBox output17CheckBox;
		internal CheckBox output16CheckBox;

		/// Clean up any resources being used.
		protected override void Dispose( bool disposing )
		{
			// Owned components are released only on an explicit Dispose call, not during
			// finalization.
			if( disposing )
			{
				if( components != null ) 
					components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Set32DigitalOutputs));
			this.GroupBox4 = new System.Windows.Forms.GroupBox();
			this.output31CheckBox = new System.Windows.Forms.CheckBox();
			this.output30CheckBox = new System.Windows.Forms.CheckBox();
			this.output29CheckBox = new System.Windows.Forms.CheckBox();
			this.output28CheckBox = new System.Windows.Forms.CheckBox();
			this.output27CheckBox = new System.Windows.Forms.CheckBox();
			this.output26CheckBox = new System.Windows.Forms.CheckBox();
			this.output25CheckBox = new System.Windows.Forms.CheckBox();
			this.output24CheckBox = new System.Windows.Forms.CheckBox();
			this.output23CheckBox = new System.Windows.Forms.CheckBox();
			this.output22CheckBox = new System.Windows.Forms.CheckBox();
			this.output21CheckBox = new System.Windows.Forms.CheckBox();
			this.output20CheckBox = new System.Windows.Forms.CheckBox();
			this.output19CheckBox = new System.Windows.Forms.CheckBox();
			this.output18CheckBox = new System.Windows.Forms.CheckBox();
			this.output17CheckBox = new System.Windows.Forms.CheckBox();
			this.output16CheckBox = new System.Windows.Forms.CheckBox();
			this.output15CheckBox = new System.Windows.Forms.CheckBox();
			this.output14CheckBox = new System.Windows.Forms.CheckBox();
			this.output13CheckBox = new System.Windows.Forms.CheckBox();
			this.output12CheckBox = new System.Windows.Forms.CheckBox();
			this.output11CheckBox = new System.Windows.Forms.CheckBox();
			this.output10CheckBox = new System.Windows.Forms.CheckBox();
			this.output9CheckBox = new System.Windows.Forms.CheckBox();
			this.output8CheckBox = new System.Windows.Forms.CheckBox();
			this.output7CheckBox = new System.Windows.Forms.CheckBox();
			this.output6CheckBox = new System.Windows.Forms.CheckBox();
			this.output5CheckBox = new System.Windows.Forms.CheckBox();
			this.output4CheckBox = new System.Windows.Forms.CheckBox();
			this.output3CheckBox = new System.Windows.Forms.CheckBox();
			this.output2CheckBox = new System.Windows.Forms.CheckBox();
			this.output1CheckBox = new System.Windows.Forms.CheckBox();
			this.output0CheckBox = new System.Windows.Forms.CheckBox();
			this.outputMemoryCheckBox = new System.Windows.Forms.CheckBox();
			this.GroupBox = new System.Windows.Forms.GroupBox();
			this.Label1 = new System.Windows.Forms.Label();
			this.GroupBox4.SuspendLayout();
			this.GroupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// GroupBox4
			// 
			this.GroupBox4.Controls.Add(this.output31CheckBox);
			this.GroupBox4.Controls.Add(this.output30CheckBox);
			this.GroupBox4.Controls.Add(this.output29CheckBox);
			this.GroupBox4.Controls.Add(this.output28CheckBox);
			this.GroupBox4.Controls.Add(this.output27CheckBox);
			this.GroupBox4.Controls.Add(this.output26CheckBox);
			this.GroupBox4.Controls.Add(this.output25CheckBox);
			this.GroupBox4.Controls.Add(this.output24CheckBox);
			this.GroupBox4.Controls.Add(this.output23CheckBox);
			this.GroupBox4.Controls.Add(this.output22CheckBox);
			this.GroupBox4.Controls.Add(this.output21CheckBox);
			this.GroupBox4.Controls.Add(this.output20CheckBox);
			this.GroupBox4.Controls.Add(this.output19CheckBox);
			this.GroupBox4.Controls.Add(this.output18CheckBox);
			this.GroupBox4.Controls.Add(this.output17CheckBox);
			this.GroupBox4.Controls.Add(this.output16CheckBox);
			this.GroupBox4.Controls.Add(this.output15CheckBox);
			this.GroupBox4.Controls.Add(this.output14CheckBox);
			this.GroupBox4.Controls.Add(this.output13CheckBox);
			this.GroupBox4.Controls.Add(this.output12CheckBox);
			this.GroupBox4.Controls.Add(this.output11CheckBox);
			this.GroupBox4.Controls.Add(this.output10CheckBox);
			this.GroupBox4.Controls.Add(this.output9CheckBox);
			this.GroupBox4.Controls.Add(this.output8CheckBox);
			this.GroupBox4.Controls.Add(this.output7CheckBox);
			this.GroupBox4.Controls.Add(this.output6CheckBox);
			this.GroupBox4.Controls.Add(this.output5CheckBox);
			this.GroupBox4.Controls.Add(this.output4CheckBox);
			this.GroupBox4.Controls.Add(this.output3CheckBox);
			this.GroupBox4.Controls.Add(this.output2CheckBox);
			this.GroupBox4.Controls.Add(this.output1CheckBox);
			this.GroupBox4.Controls.Add(this.output0CheckBox);
			this.GroupBox4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.GroupBox4.Location = new System.Drawing.Point(12, 89);
			this.GroupBox4.Name = "GroupBox4";
			this.GroupBox4.Size = new System.Drawing.Size(682, 134);
			this.GroupBox4.TabIndex = 2;
			this.GroupBox4.TabStop = false;
			this.GroupBox4.Text = "Outputs";
			// 
			// output31CheckBox
			// 
			this.output31CheckBox.AutoSize = true;
			this.output31CheckBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.output31CheckBox.Location = new System.Drawing.Point(630, 104);
			this.output31CheckBox.Name = "output31CheckBox";
			this.output31CheckBox.Size = new System.Drawing.Size(38, 17);
			this.output31CheckBox.TabIndex = 31;
			this.output31CheckBox.Text = "31";
			this.output31CheckBox.UseVisualStyleBackColor = true;
			this.output31CheckBox.CheckedChanged += new System.EventHandler(this.output31CheckBox_CheckedChanged);
			// 
			// output30CheckBox
			// 
			this.output30CheckBox.AutoSize = true;
			this.output30CheckBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.output30CheckBox.Location = new System.Drawing.Point(630, 81);
			this.output30CheckBox.Name = "output30CheckBox";
			this.output30CheckBox.Size = new System.Drawing.Size(38, 17);
			this.output30CheckBox.TabIndex = 30;
			this.output30CheckBox.Text = "30";
			this.output30CheckBox.UseVisualStyleBackColor = true;
			this.output30CheckBox.CheckedChanged += new System.EventHandler(this.output30CheckBox_CheckedChanged);
			// 
			// output29CheckBox
			// 
			this.output29CheckBox.AutoSize = true;
			this.output29CheckBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.output29CheckBox.Location = new System.Drawing.Point(537, 104);
			this.output29CheckBox.Name = "output29CheckBox";
			this.output29CheckBox.Size = new System.Drawing.Size(38, 17);
			this.output29CheckBox.TabIndex = 29;
			this.output29CheckBox.Text = "29";
			this.output29CheckBox.UseVisualStyleBackColor = true;
			this.output29CheckBox.CheckedChanged += new System.EventHandler(this.output29CheckBox_CheckedChanged);
			// 
			// output28CheckBox
			// 
			this.output28CheckBox.AutoSize = true;
			this.output28CheckBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.output28CheckBox.Location = new System.Drawing.Point(537, 81);
			this.output28CheckBox.Name = "output28CheckBox";
			this.output28CheckBox.Size = new System.Drawing.Size(38, 17);
			this.output28CheckBox.TabIndex = 28;
			this.output28CheckBox.Text = "28";
			this.output28CheckBox.UseVisualStyleBackColor = true;
			this.output28CheckBox.CheckedChanged += new System.EventHandler(this.output28CheckBox_CheckedChanged);
			// 
			// output27CheckBox
			// 
			this.output27CheckBox.AutoSize = true;
			this.output27CheckBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.output27CheckBox.Location = new System.Drawing.Point(444, 104);
			this.output27CheckBox.Name = "output27CheckBox";
			this.output27CheckBox.Size = new System.Drawing.Size(38, 17);
			this.output27CheckBox.TabIndex = 27;
			this.output27CheckBox.Text = "27";
			this.output27CheckBox.UseVisualStyleBackColor = true;
			this.output27CheckBox.CheckedChanged += new System.EventHandler(this.output27CheckBox_CheckedChanged);
			// 
			// output26CheckBox
			// 
			this.output26CheckBox.AutoSize = true;
			this.output26CheckBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.output26CheckBox.Location = new System.Drawing.Point(444, 81);
			this.output26CheckBox.Name = "output26CheckBox";
			this.output26CheckBox.Size = new System.Drawing.Size(38, 17);
			this.output26CheckBox.TabIndex = 26;
			this.output26CheckBox.Text = "26";
			this.output26CheckBox.UseVisualStyleBackColor = true;
			this.output26CheckBox.CheckedChanged += new System.EventHandler(this.output26CheckBox_CheckedChanged);
			// 
			// output25CheckBox
			// 
			this.output25CheckBox.AutoSize = true;
			this.output25CheckBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.output25CheckBox.Location = new System.Drawing.Point(357, 104);
			this.output25CheckBox.Name = "output25CheckBox";
			this.output25CheckBox.Size = new System.Drawing.Size(38, 17);
			this.output25CheckBox.TabIndex = 25;
			this.output25CheckBox.Text = "25";
			this.output25CheckBox.UseVisualStyleBackColor = true;
			this.output25CheckBox.CheckedChanged += new System.EventHandler(this.output25CheckBox_CheckedChanged);
			// 
			// output24CheckBox
			// 
			this.output24CheckBox.AutoSize = true;
			this.output24CheckBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.output24CheckBox.Location = new System.Drawing.Point(357, 81);
			this.output24CheckBox.Name = "output24CheckBox";
			this.output24CheckBox.Size = new System.Drawing.Size(38, 17);
			this.output24CheckBox.TabIndex = 24;
			this.output24CheckBox.Text = "24";
			this.output24CheckBox.UseVisualStyleBackColor = true;
			this.output24CheckBox.CheckedChanged += new System.EventHandler(this.output24CheckBox_CheckedChanged);
			// 
			// output23CheckBox
			// 
			this.output23CheckBox.AutoSize = true;
			this.output23CheckBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.output23CheckBox.Location = new System.Drawing.Point(270, 104);
			this.output23CheckBox.Name = "output23CheckBox";
			this.output23CheckBox.Size = new System.Drawing.Size(38, 17);
			this.output23CheckBox.TabIndex = 23;
			this.output23CheckBox.Text = "23";
			this.output23CheckBox.UseVisualStyleBackColor = true;
			this.output23CheckBox.CheckedChanged += new System.EventHandler(this.output23CheckBox_CheckedChanged);
			// 
			// output22CheckBox
			// 
			this.output22CheckBox.AutoSize = true;
			this.output22CheckBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.output22CheckBox.Location = new System.Drawing.Point(270, 81);
			this.output22CheckBox.Name = "output22CheckBox";
			this.output22CheckBox.Size = new System.Drawing.Size(38, 17);
			this.output22CheckBox.TabIndex = 22;
			this.output22CheckBox.Text = "22";
			this.output22CheckBox.UseVisualStyleBackColor = true;
			this.output22CheckBox.CheckedChanged += new System.EventHandler(this.output22CheckBox_CheckedChanged);
			// 
			// output21CheckBox
			// 
			this.output21CheckBox.AutoSize = true;
			this.output21CheckBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.output21CheckBox.Location = new System.Drawing.Point(183, 104);
			this.output21CheckBox.Name = "output21CheckBox";
			this.output21CheckBox.Size = new System.Drawing.Size(38, 17);
			this.output21CheckBox.TabIndex = 21;
			this.output21CheckBox.Text = "21";
			this.output21CheckBox.UseVisualStyleBackColor = true;
			this.output21CheckBox.CheckedChanged += new System.EventHandler(this.output21CheckBox_CheckedChanged);
			// 
			// output20CheckBox
			// 
			this.output20CheckBox.AutoSize = true;
			this.output20CheckBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.output20CheckBox.Location = new System.Drawing.Point(183, 81);
			this.output20CheckBox.Name = "output20CheckBox";
			this.output20CheckBox.Size = new System.Drawing.Size(38, 17);
			this.output20CheckBox.TabIndex = 20;
			this.output20CheckBox.Text = "20";
			this.output20CheckBox.UseVisualStyleBackColor = true;
			this.output20CheckBox.CheckedChanged += new System.EventHandler(this.output20CheckBox_CheckedChanged);
			// 
			// output19CheckBox
			// 
			this.output19CheckBox.AutoSize = true;
			this.output19CheckBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.output19CheckBox.Location = new System.Drawing.Point(96, 104);
			this.output19CheckBox.Name = "output19CheckBox";
			this.output19CheckBox.Size = new System.Drawing.Size(38, 17);
			this.output19CheckBox.TabIndex = 19;
			this.output19CheckBox.Text = "19";
			this.output19CheckBox.UseVisualStyleBackColor = true;
			this.output19CheckBox.CheckedChanged += new System.EventHandler(this.output19CheckBox_CheckedChanged);
			// 
			// output18CheckBox
			// 
			this.output18CheckBox.AutoSize = true;
			this.output18CheckBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.output18CheckBox.Location = new System.Drawing.Point(96, 81);
			this.output18CheckBox.Name = "output18CheckBox";
			this.output18CheckBox.Size = new System.Drawing.Size(38, 17);
			this.output18CheckBox.TabIndex = 18;
			this.output18CheckBox.Text = "18";
			this.output18CheckBox.UseVisualStyleBackColor = true;
			this.output18CheckBox.CheckedChanged += new System.EventHandler(this.output18CheckBox_CheckedChanged);
			// 
			// output17CheckBox
			// 
			this.output17CheckBox.AutoSize = true;
			this.output17CheckBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.output17CheckBox.Location = new System.Drawing.Point(9, 104);
			this.output17CheckBox.Name = "output17CheckBox";
			this.output17CheckBox.Size = new System.Drawing.Size(38, 17);
			this.output17CheckBox.TabIndex = 17;
			this.output17CheckBox.Text = "17";
			this.output17CheckBox.UseVisualStyleBackColor = true;
			this.output17CheckBox.CheckedChanged += new System.EventHandler(this.output17CheckBox_CheckedChanged);
			// 
			// output16CheckBox
			// 
			this.output16CheckBox.AutoSize = true;
			this.output16CheckBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.output16CheckBox.Location = new System.Drawing.Point(9, 81);
			this.output16CheckBox.Name = "output16CheckBox";
			this.output16CheckBox.Size = new System.Drawing.Size(38, 17);
			this.output16CheckBox.TabIndex = 16;
			this.output16CheckBox.Text = "16";
			this.output16CheckBox.UseVisualStyleBackColor = true;
			this.output16CheckBox.CheckedChanged += new System.EventHandler(this.output16CheckBox_CheckedChanged);
			// 
			// output15CheckBox
			// 
			this.output15CheckBox.AutoSize = true;
			this.output15CheckBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.output15CheckBox.Location = new System.Drawing.Point(630, 42);
			this.output15CheckBox.Name = "output15CheckBox";
			this.output15CheckBox.Size = new System.Drawing.Size(38, 17);
			this.output15CheckBox.TabIndex = 15;
			this.output15CheckBox.Text = "15";
			this.output15CheckBox.UseVisualStyleBackColor = true;
			this.output15CheckBox.CheckedChanged += new System.EventHandler(this.output15CheckBox_CheckedChanged);
			// 
			// output14CheckBox
			// 
			this.output14CheckBox.AutoSize = true;
			this.output14CheckBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.output14CheckBox.Location = new System.Drawing.Point(630, 19);
			this.output14CheckBox.Name = "output14CheckBox";
			this.output14CheckBox.Size = new System.Drawing.Size(38, 17);
			this.output14CheckBox.TabIndex = 14;
			this.output14CheckBox.Text = "14";
			this.output14CheckBox.UseVisualStyleBackColor = true;
			this.output14CheckBox.CheckedChanged += new System.EventHandler(this.output14CheckBox_CheckedChanged);
			// 
			// output13CheckBox
			// 
			this.output13CheckBox.AutoSize = true;
			this.output13CheckBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.output13CheckBox.Location = new System.Drawing.Point(537, 42);
			this.output13CheckBox.Name = "output13CheckBox";
			this.output13CheckBox.Size = new System.Drawing.Size(38, 17);
			this.output13CheckBox.TabIndex = 13;
			this.output13CheckBox.Text = "13";
			this.output13CheckBox.UseVisualStyleBackColor = true;
			this.output13CheckBox.CheckedChanged += new System.EventHandler(this.output13CheckBox_CheckedChanged);
			// 
			// output12CheckBox
			// 
			this.output12CheckBox.AutoSize = true;
			this.output12CheckBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.output12CheckBox.Location = new System.Drawing.Point(537, 19);
			this.output12CheckBox.Name = "output12CheckBox";
			this.output12CheckBox.Size = new System.Drawing.Size(38, 17);
			this.output12CheckBox.TabIndex = 12;
			this.output12CheckBox.Text = "12";
			this.output12CheckBox.UseVisualStyleBackColor = true;
			this.output12CheckBox.CheckedChanged += new System.EventHandler(this.output12CheckBox_CheckedChanged);
			// 
			// output11CheckBox
			// 
			this.output11CheckBox.AutoSize = true;
			this.output11CheckBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.output11CheckBox.Location = new System.Drawing.Point(444, 42);
			this.output11CheckBox.Name = "output11CheckBox";
			this.output11CheckBox.Size = new System.Drawing.Size(38, 17);
			this.output11CheckBox.TabIndex = 11;
			this.output11CheckBox.Text = "11";
			this.output11CheckBox.UseVisualStyleBackColor = true;
			this.output11CheckBox.CheckedChanged += new System.EventHandler(this.output11CheckBox_CheckedChanged);
			// 
			// output10CheckBox
			// 
			this.output10CheckBox.AutoSize = true;
			this.output10CheckBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.output10CheckBox.Location = new System.Drawing.Point(444, 19);
			this.output10CheckBox.Name = "output10CheckBox";
			this.output10CheckBox.Size = new System.Drawing.Size(38, 17);
			this.output10CheckBox.TabIndex = 10;
			this.output10CheckBox.Text = "10";
			this.output10CheckBox.UseVisualStyleBackColor = true;
			this.output10CheckBox.CheckedChanged += new System.EventHandler(this.output10CheckBox_CheckedChanged);
			// 
			// output9CheckBox
			// 
			this.output9CheckBox.AutoSize = true;
			this.output9CheckBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.output9CheckBox.Location = new System.Drawing.Point(357, 42);
			this.output9CheckBox.Name = "output9CheckBox";
			this.output9CheckBox.Size = new System.Drawing.Size(32, 17);
			this.output9CheckBox.TabIndex = 9;
			this.output9CheckBox.Text = "9";
			this.output9CheckBox.UseVisualStyleBackColor = true;
			this.output9CheckBox.CheckedChanged += new System.EventHandler(this.output9CheckBox_CheckedChanged);
			// 
			// output8CheckBox
			// 
			this.output8CheckBox.AutoSize = true;
			this.output8CheckBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.output8CheckBox.Location = new System.Drawing.Point(357, 19);
			this.output8CheckBox.Name = "output8CheckBox";
			this.output8CheckBox.Size = new System.Drawing.Size(32, 17);
			this.output8CheckBox.TabIndex = 8;
			this.output8CheckBox.Text = "8";
			this.output8CheckBox.UseVisualStyleBackColor = true;
			this.output8CheckBox.CheckedChanged += new System.EventHandler(this.output8CheckBox_CheckedChanged);
			// 
			// output7CheckBox
			// 
			this.output7CheckBox.AutoSize = true;
			this.output7CheckBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.output7CheckBox.Location = new System.Drawing.Point(270, 42);
			this.output7CheckBox.Name = "output7CheckBox";
			this.output7CheckBox.Size = new System.Drawing.Size(32, 17);
			this.output7CheckBox.TabIndex = 7;
			this.output7CheckBox.Text = "7";
			this.output7CheckBox.UseVisualStyleBackColor = true;
			this.output7CheckBox.CheckedChanged += new System.EventHandler(this.output7CheckBox_CheckedChanged);
			// 
			// output6CheckBox
			// 
			this.output6CheckBox.AutoSize = true;
			this.output6CheckBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.output6CheckBox.Location = new System.Drawing.Point(270, 19);
			this.output6CheckBox.Name = "output6CheckBox";
			this.output6CheckBox.Size = new System.Drawing.Size(32, 17);
			this.output6CheckBox.TabIndex = 6;
			this.output6CheckBox.Text = "6";
			this.output6CheckBox.UseVisualStyleBackColor = true;
			this.output6CheckBox.CheckedChanged += new System.EventHandler(this.output6CheckBox_CheckedChanged);
			// 
			// output5CheckBox
			// 
			this.output5CheckBox.AutoSize = true;
			this.output5CheckBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.output5CheckBox.Location = new System.Drawing.Point(183, 42);
			this.output5CheckBox.Name = "output5CheckBox";
			this.output5CheckBox.Size = new System.Drawing.Size(32, 17);
			this.output5CheckBox.TabIndex = 5;
			this.output5CheckBox.Text = "5";
			this.output5CheckBox.UseVisualStyleBackColor = true;
			this.output5CheckBox.CheckedChanged += new System.EventHandler(this.output5CheckBox_CheckedChanged);
			// 
			// output4CheckBox
			// 
			this.output4CheckBox.AutoSize = true;
			this.output4CheckBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.output4CheckBox.Location = new System.Drawing.Point(183, 19);
			this.output4CheckBox.Name = "output4CheckBox";
			this.output4CheckBox.Size = new System.Drawing.Size(32, 17);
			this.output4CheckBox.TabIndex = 4;
			this.output4CheckBox.Text = "4";
			this.output4CheckBox.UseVisualStyleBackColor = true;
			this.output4CheckBox.CheckedChanged += new System.EventHandler(this.output4CheckBox_CheckedChanged);
			// 
			// output3CheckBox
			// 
			this.output3CheckBox.AutoSize = true;
			this.output3CheckBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.output3CheckBox.Location = new System.Drawing.Point(96, 42);
			this.output3CheckBox.Name = "output3CheckBox";
			this.output3CheckBox.Size = new System.Drawing.Size(32, 17);
			this.output3CheckBox.TabIndex = 3;
			this.output3CheckBox.Text = "3";
			this.output3CheckBox.UseVisualStyleBackColor = true;
			this.output3CheckBox.CheckedChanged += new System.EventHandler(this.output3CheckBox_CheckedChanged);
			// 
			// output2CheckBox
			// 
			this.output2CheckBox.AutoSize = true;
			this.output2CheckBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.output2CheckBox.Location = new System.Drawing.Point(96, 19);
			this.output2CheckBox.Name = "output2CheckBox";
			this.output2CheckBox.Size = new System.Drawing.Size(32, 17);
			this.output2CheckBox.TabIndex = 2;
			this.output2CheckBox.Text = "2";
			this.output2CheckBox.UseVisualStyleBackColor = true;
			this.output2CheckBox.CheckedChanged += new System.EventHandler(this.output2CheckBox_CheckedChanged);
			// 
			// output1CheckBox
			// 
			this.output1CheckBox.AutoSize = true;
			this.output1CheckBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.output1CheckBox.Location = new System.Drawing.Point(9, 42);
			this.output1CheckBox.Name = "output1CheckBox";
			this.output1CheckBox.Size = new System.Drawing.Size(32, 17);
			this.output1CheckBox.TabIndex = 1;
			this.output1CheckBox.Text = "1";
			this.output1CheckBox.UseVisualStyleBackColor = true;
			this.output1CheckBox.CheckedChanged += new System.EventHandler(this.output1CheckBox_CheckedChanged);
			// 
			// output0CheckBox
			// 
			this.output0CheckBox.AutoSize = true;
			this.output0CheckBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.output0CheckBox.Location = new System.Drawing.Point(9, 19);
			this.output0CheckBox.Name = "output0CheckBox";
			this.output0CheckBox.Size = new System.Drawing.Size(32, 17);
			this.output0CheckBox.TabIndex = 0;
			this.output0CheckBox.Text = "0";
			this.output0CheckBox.UseVisualStyleBackColor = true;
			this.output0CheckBox.CheckedChanged += new System.EventHandler(this.output0CheckBox_CheckedChanged);
			// 
			// outputMemoryCheckBox
			// 
			this.outputMemoryCheckBox.AutoSize = true;
			this.outputMemoryCheckBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.outputMemoryCheckBox.ForeColor = System.Drawing.SystemColors.ControlText;
			this.outputMemoryCheckBox.Location = new System.Drawing.Point(23, 66);
			this.outputMemoryCheckBox.Name = "outputMemoryCheckBox";
			this.outputMemoryCheckBox.Size = new System.Drawing.Size(97, 17);
			this.outputMemoryCheckBox.TabIndex = 1;
			this.outputMemoryCheckBox.Text = "Output memory";
			this.outputMemoryCheckBox.UseVisualStyleBackColor = true;
			this.outputMemoryCheckBox.CheckedChanged += new System.EventHandler(this.outputMemoryCheckBox_CheckedChanged);
			// 
			// GroupBox
			// 
			this.GroupBox.Controls.Add(this.Label1);
			this.GroupBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.GroupBox.ForeColor = System.Drawing.SystemColors.ActiveCaption;
			this.GroupBox.Location = new System.Drawing.Point(12, 12);
			this.GroupBox.Name = "GroupBox";
			this.GroupBox.Size = new System.Drawing.Size(682, 48);
			this.GroupBox.TabIndex = 0;
			this.GroupBox.TabStop = false;
			this.GroupBox.Text = "Information";
			// 
			// Label1
			// 
			this.Label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
			this.Label1.ForeColor = System.Drawing.SystemColors.ControlText;
			this.Label1.Location = new System.Drawing.Point(8, 24);
			this.Label1.Name = "Label1";
			this.Label1.Size = new System.Drawing.Size(264, 16);
			this.Label1.TabIndex = 0;
			this.Label1.Text = "Enables you to control the digital outputs of the board.";
			// 
			// Set32DigitalOutputs
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(705, 234);
			this.Controls.Add(this.GroupBox4);
			this.Controls.Add(this.outputMemoryCheckBox);
			this.Controls.Add(this.GroupBox);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "Set32DigitalOutputs";
			this.Text = "Set 32 digital outputs";
			this.Load += new System.EventHandler(this.Set32DigitalOutputs_Load);
			this.GroupBox4.ResumeLayout(false);
			this.GroupBox4.PerformLayout();
			this.GroupBox.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		// Private member variables
		private PCI2032 board;
		/// <summary>
		/// Maps bit number to box: element i shows and controls output bit i. The constructor fills
		/// it.
		/// </summary>
		private CheckBox[] outputCheckBoxes;
		/// <summary>
		/// True while UpdateOutputValues writes Checked values, so the CheckedChanged events this
		/// raises send nothing to the board.
		/// </summary>
		private bool locked;

		/// <summary>
		/// Initializes a new instance of Set32DigitalOutputs
		/// using InitializeComponent() (designer-generated code)
		/// and additional initializations.
		/// </summary>
		public Set32DigitalOutputs()
		{
			// Must run first, because the array below copies the box references that this call
			// creates.
			InitializeComponent();
			outputCheckBoxes = new CheckBox[32];
			outputCheckBoxes[0] = output0CheckBox;
			outputCheckBoxes[1] = output1CheckBox;
			outputCheckBoxes[2] = output2CheckBox;
			outputCheckBoxes[3] = output3CheckBox;
			outputCheckBoxes[4] = output4CheckBox;
			outputCheckBoxes[5] = output5CheckBox;
			outputCheckBoxes[6] = output6CheckBox;
			outputCheckBoxes[7] = output7CheckBox;
			outputCheckBoxes[8] = output8CheckBox;
			outputCheckBoxes[9] = output9CheckBox;
			outputCheckBoxes[10] = output10CheckBox;
			outputCheckBoxes[11] = output11CheckBox;
			outputCheckBoxes[12] = output12CheckBox;
			outputCheckBoxes[13] = output13CheckBox;
			outputCheckBoxes[14] = output14CheckBox;
			outputCheckBoxes[15] = output15CheckBox;
			outputCheckBoxes[16] = output16CheckBox;
			outputCheckBoxes[17] = output17CheckBox;
			outputCheckBoxes[18] = output18CheckBox;
			outputCheckBoxes[19] = output19CheckBox;
			outputCheckBoxes[20] = output20CheckBox;
			outputCheckBoxes[21] = output21CheckBox;
			outputCheckBoxes[22] = output22CheckBox;
			outputCheckBoxes[23] = output23CheckBox;
			outputCheckBoxes[24] = output24CheckBox;
			outputCheckBoxes[25] = output25CheckBox;
			outputCheckBoxes[26] = output26CheckBox;
			outputCheckBoxes[27] = output27CheckBox;
			outputCheckBoxes[28] = output28CheckBox;
			outputCheckBoxes[29] = output29CheckBox;
			outputCheckBoxes[30] = output30CheckBox;
			outputCheckBoxes[31] = output31CheckBox;
		}

		/// <summary>
		///  Called when the form is loaded.
		/// </summary>
		private void Set32DigitalOutputs_Load(object sender, System.EventArgs e)
		{
			int ret = 0;

			try
			{
				// Opens the board with index 0. A null result is treated as failure below.
				this.board = PCI2032.OpenBoard(0);
			}
			catch(DllNotFoundException err)
			{
				MessageBox.Show("DLL not found " + err.ToString());
				// Closes the form on a missing DLL. The return skips the later board calls.
				this.Close();
				return;
			}

			if (this.board == null)
			{
				MessageBox.Show("Error while opening board 0");
				this.Close();
			}
			else
			{
				// Output memory is switched off at start so the board agrees with the memory box,
				// which is not checked by default.
				if ((ret = this.board.SetDigitalOutputMemoryOff()) != 0)
				{
					MessageBox.Show("Error while setting output memory to off : " + ret.ToString());
					this.Close();
				}
				else
				{
					// Only after a successful open and memory-off call are the boxes filled from
					// the board.
					this.UpdateOutputValues();
				}
			}
		}
	
		/// <summary>
		///  Update status values.
		/// </summary>
		private void UpdateOutputValues()
		{
			uint outputStatus = 0;
			int ret = 0;

			// If the read fails, the boxes keep their previous states and locked is never set.
			if ((ret = this.board.Get32DigitalOutputsStatus(out outputStatus)) != 0)
			{
				MessageBox.Show("Error while getting status of the 32 digital outputs : " + ret.ToString());
				return;
			}
			
			this.locked = true;
			// Bit i of the status sets box i. For example, a status of 0x5 (binary 101) checks
			// boxes 0 and 2 and clears the other 30.
			for (int i = 0; i < 32; i++)
			{
				if ((outputStatus & (1u << i)) == (1u << i))
				{
					this.outputCheckBoxes[i].Checked = true;
				}
				else
				{
					this.outputCheckBoxes[i].Checked = false;
				}
			}
			this.locked = false;
		}

		/// <summary>
		/// Called when the checkbox state has been changed.
		/// </summary>
		private void CheckBoxChanged(int index)
		{
			// Shared by all 32 box handlers. The index must be 0–31, because it is used both as an
			// array index and as a shift count.
			int ret = 0;

			// Ignores the events raised while UpdateOutputValues is rewriting the boxes.
			if (this.locked == true)
			{
				return;
			}

			// Checked already holds the new state when CheckedChanged fires.
			if (this.outputCheckBoxes[index].Checked == true)
			{
				// Only the clicked bit is in the mask. For index 5 the mask is 1u << 5 = 0x20, so
				// other outputs are not addressed.
				if ((ret = this.board.Set32DigitalOutputsOn(1u << index)) != 0)
				{
					MessageBox.Show("Error while setting 16 digital outputs to on : " + ret.ToString());
				}
			}
			else
			{
				// With output memory unchecked, clearing a box sends no off command. The refresh
				// below then sets the box from whatever the board reports for that bit.
				if (this.outputMemoryCheckBox.Checked == true)
				{
					if ((ret = this.board.Set32DigitalOutputsOff(1u << index)) != 0)
					{
						MessageBox.Show("Error while setting 16 digital outputs to off : " + ret.ToString());
					}
				}
			}
			// Re-reading after every change resynchronises all boxes, so a rejected command shows
			// up as the box returning to the board's state.
			this.UpdateOutputValues();
		}

		/// <summary>
		/// Each of the 32 handlers differs only in the bit number it forwards.
		/// </summary>
		private void output0CheckBox_CheckedChanged(object sender, EventArgs e)
		{
			this.CheckBoxChanged(0);
		}

		private void output1CheckBox_CheckedChanged(object sender, EventArgs e)
		{
			this.CheckBoxChanged(1);
		}

		private void output2CheckBox_CheckedChanged(object sender, EventArgs e)
		{
			this.CheckBoxChanged(2);
		}

		private void output3CheckBox_CheckedChanged(object sender, EventArgs e)
		{
			this.CheckBoxChanged(3);
		}

		private void output4CheckBox_CheckedChanged(object sender, EventArgs e)
		{
			this.CheckBoxChanged(4);
		}

		private void output5CheckBox_CheckedChanged(object sender, EventArgs e)
		{
			this.CheckBoxChanged(5);
		}

		private void output6CheckBox_CheckedChanged(object sender, EventArgs e)
		{
			this.CheckBoxChanged(6);
		}

		private void output7CheckBox_CheckedChanged(object sender, EventArgs e)
		{
			this.CheckBoxChanged(7);
		}

		private void output8CheckBox_CheckedChanged(object sender, EventArgs e)
		{
			this.CheckBoxChanged(8);
		}

		private void output9CheckBox_CheckedChanged(object sender, EventArgs e)
		{
			this.CheckBoxChanged(9);
		}

		private void output10CheckBox_CheckedChanged(object sender, EventArgs e)
		{
			this.CheckBoxChanged(10);
		}

		private void output11CheckBox_CheckedChanged(object sender, EventArgs e)
		{
			this.CheckBoxChanged(11);
		}

		private void output12CheckBox_CheckedChanged(object sender, EventArgs e)
		{
			this.CheckBoxChanged(12);
		}

		private void output13CheckBox_CheckedChanged(object sender, EventArgs e)
		{
			this.CheckBoxChanged(13);
		}

		private void output14CheckBox_CheckedChanged(object sender, EventArgs e)
		{
			this.CheckBoxChanged(14);
		}

		private void output15CheckBox_CheckedChanged(object sender, EventArgs e)
		{
			this.CheckBoxChanged(15);
		}

		private void output16CheckBox_CheckedChanged(object sender, EventArgs e)
		{
			this.CheckBoxChanged(16);
		}

		private void output17CheckBox_CheckedChanged(object sender, EventArgs e)
		{
			this.CheckBoxChanged(17);
		}

		private void output18CheckBox_CheckedChanged(object sender, EventArgs e)
		{
			this.CheckBoxChanged(18);
		}

		private void output19CheckBox_CheckedChanged(object sender, EventArgs e)
		{
			this.CheckBoxChanged(19);
		}

		private void output20CheckBox_CheckedChanged(object sender, EventArgs e)
		{
			this.CheckBoxChanged(20);
		}

		private void output21CheckBox_CheckedChanged(object sender, EventArgs e)
		{
			this.CheckBoxChanged(21);
		}

		private void output22CheckBox_CheckedChanged(object sender, EventArgs e)
		{
			this.CheckBoxChanged(22);
		}

		private void output23CheckBox_CheckedChanged(object sender, EventArgs e)
		{
			this.CheckBoxChanged(23);
		}

		private void output24CheckBox_CheckedChanged(object sender, EventArgs e)
		{
			this.CheckBoxChanged(24);
		}

		private void output25CheckBox_CheckedChanged(object sender, EventArgs e)
		{
			this.CheckBoxChanged(25);
		}

		private void output26CheckBox_CheckedChanged(object sender, EventArgs e)
		{
			this.CheckBoxChanged(26);
		}

		private void output27CheckBox_CheckedChanged(object sender, EventArgs e)
		{
			this.CheckBoxChanged(27);
		}

		private void output28CheckBox_CheckedChanged(object sender, EventArgs e)
		{
			this.CheckBoxChanged(28);
		}

		private void output29CheckBox_CheckedChanged(object sender, EventArgs e)
		{
			this.CheckBoxChanged(29);
		}

		private void output30CheckBox_CheckedChanged(object sender, EventArgs e)
		{
			this.CheckBoxChanged(30);
		}

		private void output31CheckBox_CheckedChanged(object sender, EventArgs e)
		{
			this.CheckBoxChanged(31);
		}

		private void outputMemoryCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			int ret = 0;

			// This handler does not check locked and does not refresh the output boxes. It only
			// switches the board's output memory to match this box.
			if (this.outputMemoryCheckBox.Checked == true)
			{
				// On a nonzero return the box stays checked even though the call reported an
				// error.
				if ((ret = this.board.SetDigitalOutputMemoryOn()) != 0)
				{
					MessageBox.Show("Error while setting digital output memory to on : " + ret.ToString());
					return;
				}
			}
			else
			{
				if ((ret = this.board.SetDigitalOutputMemoryOff()) != 0)
				{
					MessageBox.Show("Error while setting digital output memory to off : " + ret.ToString());
					return;
				}
			}
		}
	}
}
