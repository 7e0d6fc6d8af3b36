/*
 * Edits one custom video timing as a form: the saved timing is a 20-word ushort array that
 * saveButton_Click builds from the controls and hands to parent.sendCustomResolution.
 * loadParameterValues reads the array back from parent.getCustomResolution(0) into the same
 * controls. Both methods use the same word layout: words 0 to 7 are sizes, 8 and 9 are divider
 * indexes, 10 is flag bits, 11 is the pixel clock index and 12 to 16 are the packed name. Every
 * timing field's ValueChanged handler, and the slot selector, calls updateTotals, which recomputes
 * the two total labels.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace LagTester4K_v1
{
    public class CustomTimings : Form
    {
        /// <summary>
        /// Owner form that the timing array is read from and sent to; when null, loading returns at
        /// once and saving builds the array but sends nothing.
        /// </summary>
        public LagTester4K_Form parent;

        private GroupBox groupBox2;
        private Label label44;
        private Label label43;
        private Label label22;
        private Label label42;
        private Label label21;
        private Label label41;
        private Label label20;
        private Label label40;
        private Label label19;
        private Label label39;
        private Label label18;
        private Label label38;
        private Label label17;
        private Label label16;
        private Label fpsLabel;
        private CheckBox interlaced;
        private CheckBox scramblerRequired;
        private CheckBox checkBox2;
        private CheckBox checkBox1;
        private Label label34;
        private Label label33;
        private Label label12;
        private Label label32;
        private Label label10;
        private Label label9;
        private Label label29;
        private Label label7;
        private Label label28;
        private Label label8;
        private Label label27;
        private Label label6;
        private Label label26;
        private Label label5;
        private Label label25;
        private Label label4;
        private Label label24;
        private Label label3;
        private Label label23;
        private Label label2;
        private Label label1;
        private GroupBox groupBox1;
        private ComboBox sampleSignalLineDivider;
        private Label label15;
        private ComboBox testSignalDivider;
        private Label label14;
        private NumericUpDown activePixels;
        private NumericUpDown vBackPorch;
        private NumericUpDown vSyncWidth;
        private NumericUpDown vFrontPorch;
        private NumericUpDown hBackPorch;
        private NumericUpDown hSyncWidth;
        private NumericUpDown hFrontPorch;
        private NumericUpDown activeLines;
        private ComboBox pixelClock;
        private CheckBox clockRateDivide;
        private Label label13;
        private BackgroundWorker backgroundWorker1;
        private GroupBox groupBox3;
        private Button cancelButton;
        private Button getButton;
        private TextBox customSlotName;
        private Label label37;
        private ComboBox customSlotNumber;
        private Button saveButton;
        private Label label36;
        private Label totalLinesLabel;
        private Label totalPixelsLabel;
        private Label label30;
        private ComboBox comboBox1;
        private Label label45;
        /// <summary>
        /// Released by Dispose only when it is not null.
        /// </summary>
        private IContainer components = null;

        /// <summary>
        /// Steps run in a fixed order: controls must exist before they are filled, each list needs
        /// items before SelectedIndex is set because ComboBox throws on an index past its items,
        /// and values are loaded before totals so the labels match them.
        /// </summary>
        public CustomTimings(LagTester4K_Form parentPtr)
        {
            parent = parentPtr;
            InitializeComponent();

            // Hide the spin buttons of the numeric fields
            activeLines.Controls[0].Visible = false;
            activePixels.Controls[0].Visible = false;
            hFrontPorch.Controls[0].Visible = false;
            hSyncWidth.Controls[0].Visible = false;
            hBackPorch.Controls[0].Visible = false;
            vFrontPorch.Controls[0].Visible = false;
            vSyncWidth.Controls[0].Visible = false;
            vBackPorch.Controls[0].Visible = false;
            activeLines.Controls[0].Visible = false;

            testSignalDivider.Items.Add("1:1");
            testSignalDivider.Items.Add("1:2");
            testSignalDivider.Items.Add("1:3");
            sampleSignalLineDivider.Items.Add("1:1");
            sampleSignalLineDivider.Items.Add("1:2");
            sampleSignalLineDivider.Items.Add("1:3");
            sampleSignalLineDivider.SelectedIndex = 0;
            testSignalDivider.SelectedIndex = 0;

            customSlotNumber.Items.Add("1");
            customSlotNumber.SelectedIndex = 0;

            // The position of each rate in this list is what gets stored as word 11, so this order
            // decides what a saved index means.
            foreach (PelriTro.ClockRate rate in PelriTro.LB4KHelper.getPixelRates())
            {
                pixelClock.Items.Add(rate);
            }
            pixelClock.SelectedIndex = 0;

            loadParameterValues();
            updateTotals();
        }

        /// <summary>
        /// The numeric fields only allow 1 to 65535, so each cast to ushort keeps its value;
        /// divider and clock words hold list positions, not the ratio or rate text.
        /// </summary>
        private void saveButton_Click(object sender, EventArgs e)
        {
            ushort[] timing = new ushort[20];
            timing[0] = (ushort)activePixels.Value;
            timing[1] = (ushort)activeLines.Value;
            timing[2] = (ushort)hFrontPorch.Value;
            timing[3] = (ushort)hSyncWidth.Value;
            timing[4] = (ushort)hBackPorch.Value;
            timing[5] = (ushort)vFrontPorch.Value;
            timing[6] = (ushort)vSyncWidth.Value;
            timing[7] = (ushort)vBackPorch.Value;
            timing[8] = (ushort)testSignalDivider.SelectedIndex;
            timing[9] = (ushort)sampleSignalLineDivider.SelectedIndex;

            // Flag bits are 1 for interlaced, 2 for scrambler required and 4 for clock rate
            // divide, the same bits loadParameterValues tests.
            ushort flags = (ushort)(interlaced.Checked ? 1 : 0);
            flags |= (ushort)(scramblerRequired.Checked ? 2 : 0);
            flags |= (ushort)(clockRateDivide.Checked ? 4 : 0);
            timing[10] = flags;
            timing[11] = (ushort)pixelClock.SelectedIndex;

            // Name is packed as ten characters, two per word (low byte first)
            string name = customSlotName.Text.PadRight(10, ' ');
            // PadRight makes sure indexes 0 to 9 exist; characters past the tenth are dropped. An
            // empty name gives five words of two spaces, 32 + 32 * 256 = 8224.
            for (int i = 0; i < 5; i++)
            {
                // Each word holds two name characters, the first in the low byte. For example "AB"
                // gives 'A' + 'B' * 256 = 65 + 66 * 256 = 16961. Only the low byte of each
                // character is kept, so a character above 255 does not spill into its neighbour.
                timing[12 + i] = (ushort)((name[i * 2] & 255) + (name[i * 2 + 1] & 255) * 256);
            }

            // Words 17 to 19 carry the same fixed values on every save, taken from no control, and
            // loadParameterValues does not read them back.
            timing[17] = 258;
            timing[18] = 772;
            timing[19] = 1286;

            if (parent != null)
            {
                // The slot list holds only "1", so the index sent here is 0.
                parent.sendCustomResolution(timing, (ushort)customSlotNumber.SelectedIndex);
            }
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void getButton_Click(object sender, EventArgs e)
        {
            loadParameterValues();
        }

        /// <summary>
        /// Changing slot only refreshes the totals; the stored values are read again only by the
        /// Get button or the constructor.
        /// </summary>
        private void customSlotNumber_SelectedIndexChanged(object sender, EventArgs e)
        {
            updateTotals();
        }

        private void activePixels_ValueChanged(object sender, EventArgs e)
        {
            updateTotals();
        }

        private void activeLines_ValueChanged(object sender, EventArgs e)
        {
            updateTotals();
        }

        private void hFrontPorch_ValueChanged(object sender, EventArgs e)
        {
            updateTotals();
        }

        private void hSyncWidth_ValueChanged(object sender, EventArgs e)
        {
            updateTotals();
        }

        private void hBackPorch_ValueChanged(object sender, EventArgs e)
        {
            updateTotals();
        }

        private void vFrontPorch_ValueChanged(object sender, EventArgs e)
        {
            updateTotals();
        }

        private void vSyncWidth_ValueChanged(object sender, EventArgs e)
        {
            updateTotals();
        }

        private void vBackPorch_ValueChanged(object sender, EventArgs e)
        {
            updateTotals();
        }

        private void pixelClock_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Sums are taken in decimal, so four fields of up to 65535 each (at most 262140) cannot
        /// overflow; over 65535 the label reads "Invalid". For example 1920 + 88 + 44 + 148 gives
        /// 2200. The totals are shown only and are not written into the timing array.
        /// </summary>
        private void updateTotals()
        {
            decimal totalPixels = activePixels.Value + hFrontPorch.Value + hSyncWidth.Value + hBackPorch.Value;
            if (totalPixels > 65535m)
            {
                totalPixelsLabel.Text = "Invalid";
            }
            else
            {
                totalPixelsLabel.Text = ((ushort)totalPixels).ToString();
            }

            decimal totalLines = activeLines.Value + vFrontPorch.Value + vSyncWidth.Value + vBackPorch.Value;
            if (totalLines > 65535m)
            {
                totalLinesLabel.Text = "Invalid";
            }
            else
            {
                totalLinesLabel.Text = ((ushort)totalLines).ToString();
            }
        }

        /// <summary>
        /// Always reads slot 0, and copies it only while slot 0 is selected. A short array is
        /// logged and leaves every control as it was. Each stored size must be in the fields' 1 to
        /// 65535 range, since NumericUpDown throws on a value outside it, and each assignment fires
        /// updateTotals.
        /// </summary>
        private void loadParameterValues()
        {
            if (parent == null)
            {
                return;
            }

            ushort[] timing = parent.getCustomResolution(0);
            if (timing.Length < 20)
            {
                Console.WriteLine("Invalid length");
                return;
            }

            // The loop covers only slot 0, matching the single entry in the slot list.
            for (int slot = 0; slot < 1; slot++)
            {
                if (slot != customSlotNumber.SelectedIndex)
                {
                    continue;
                }

                activePixels.Value = timing[0];
                activeLines.Value = timing[1];
                hFrontPorch.Value = timing[2];
                hSyncWidth.Value = timing[3];
                hBackPorch.Value = timing[4];
                vFrontPorch.Value = timing[5];
                vSyncWidth.Value = timing[6];
                vBackPorch.Value = timing[7];
                // Stored divider indexes of 3 or more are ignored, and the current selection is
                // kept, because each list holds only three entries. The pixel clock is restored the
                // same way.
                if (timing[8] < testSignalDivider.Items.Count)
                {
                    testSignalDivider.SelectedIndex = timing[8];
                }
                if (timing[9] < sampleSignalLineDivider.Items.Count)
                {
                    sampleSignalLineDivider.SelectedIndex = timing[9];
                }
                if (timing[11] < pixelClock.Items.Count)
                {
                    pixelClock.SelectedIndex = timing[11];
                }

                // For example a flags word of 5 (1 | 4) checks interlaced and clock rate divide
                // and clears scrambler required.
                interlaced.Checked = (timing[10] & 1) != 0;
                scramblerRequired.Checked = (timing[10] & 2) != 0;
                clockRateDivide.Checked = (timing[10] & 4) != 0;

                char[] nameChars = new char[10];
                for (int i = 0; i < 5; i++)
                {
                    // Reverses the packing in saveButton_Click: 16961 gives 'A' from the low byte
                    // and 'B' from the high byte. Padding spaces come back as trailing spaces in
                    // the name.
                    nameChars[i * 2] = (char)(timing[12 + i] & 255);
                    nameChars[i * 2 + 1] = (char)((timing[12 + i] >> 8) & 255);
                }
                customSlotName.Text = new string(nameChars);
            }
        }

        /// <summary>
        /// Releases the container's components when disposing, then lets Form release its own
        /// resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the three group boxes for slot, video timings and lag test parameters. The 1 to
        /// 65535 range set on each numeric field and the 10-character limit on the name box are the
        /// bounds the save and load code relies on.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox2 = new GroupBox();
            this.totalLinesLabel = new Label();
            this.totalPixelsLabel = new Label();
            this.label30 = new Label();
            this.clockRateDivide = new CheckBox();
            this.label13 = new Label();
            this.vBackPorch = new NumericUpDown();
            this.vSyncWidth = new NumericUpDown();
            this.vFrontPorch = new NumericUpDown();
            this.hBackPorch = new NumericUpDown();
            this.hSyncWidth = new NumericUpDown();
            this.hFrontPorch = new NumericUpDown();
            this.activeLines = new NumericUpDown();
            this.activePixels = new NumericUpDown();
            this.label44 = new Label();
            this.label43 = new Label();
            this.label22 = new Label();
            this.label42 = new Label();
            this.label21 = new Label();
            this.label41 = new Label();
            this.label20 = new Label();
            this.label40 = new Label();
            this.label19 = new Label();
            this.label39 = new Label();
            this.label18 = new Label();
            this.label38 = new Label();
            this.label17 = new Label();
            this.label16 = new Label();
            this.interlaced = new CheckBox();
            this.scramblerRequired = new CheckBox();
            this.checkBox2 = new CheckBox();
            this.checkBox1 = new CheckBox();
            this.pixelClock = new ComboBox();
            this.label34 = new Label();
            this.label33 = new Label();
            this.label12 = new Label();
            this.label32 = new Label();
            this.label10 = new Label();
            this.label9 = new Label();
            this.label29 = new Label();
            this.label7 = new Label();
            this.label28 = new Label();
            this.label8 = new Label();
            this.label27 = new Label();
            this.label6 = new Label();
            this.label26 = new Label();
            this.label5 = new Label();
            this.label25 = new Label();
            this.label4 = new Label();
            this.label24 = new Label();
            this.label3 = new Label();
            this.label23 = new Label();
            this.label2 = new Label();
            this.label1 = new Label();
            this.fpsLabel = new Label();
            this.groupBox1 = new GroupBox();
            this.comboBox1 = new ComboBox();
            this.label45 = new Label();
            this.sampleSignalLineDivider = new ComboBox();
            this.label15 = new Label();
            this.testSignalDivider = new ComboBox();
            this.label14 = new Label();
            this.backgroundWorker1 = new BackgroundWorker();
            this.groupBox3 = new GroupBox();
            this.cancelButton = new Button();
            this.getButton = new Button();
            this.customSlotName = new TextBox();
            this.label37 = new Label();
            this.customSlotNumber = new ComboBox();
            this.saveButton = new Button();
            this.label36 = new Label();
            this.groupBox2.SuspendLayout();
            ((ISupportInitialize)(this.vBackPorch)).BeginInit();
            ((ISupportInitialize)(this.vSyncWidth)).BeginInit();
            ((ISupportInitialize)(this.vFrontPorch)).BeginInit();
            ((ISupportInitialize)(this.hBackPorch)).BeginInit();
            ((ISupportInitialize)(this.hSyncWidth)).BeginInit();
            ((ISupportInitialize)(this.hFrontPorch)).BeginInit();
            ((ISupportInitialize)(this.activeLines)).BeginInit();
            ((ISupportInitialize)(this.activePixels)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.totalLinesLabel);
            this.groupBox2.Controls.Add(this.totalPixelsLabel);
            this.groupBox2.Controls.Add(this.label30);
            this.groupBox2.Controls.Add(this.clockRateDivide);
            this.groupBox2.Controls.Add(this.label13);
            this.groupBox2.Controls.Add(this.vBackPorch);
            this.groupBox2.Controls.Add(this.vSyncWidth);
            this.groupBox2.Controls.Add(this.vFrontPorch);
            this.groupBox2.Controls.Add(this.hBackPorch);
            this.groupBox2.Controls.Add(this.hSyncWidth);
            this.groupBox2.Controls.Add(this.hFrontPorch);
            this.groupBox2.Controls.Add(this.activeLines);
            this.groupBox2.Controls.Add(this.activePixels);
            this.groupBox2.Controls.Add(this.label44);
            this.groupBox2.Controls.Add(this.label43);
            this.groupBox2.Controls.Add(this.label22);
            this.groupBox2.Controls.Add(this.label42);
            this.groupBox2.Controls.Add(this.label21);
            this.groupBox2.Controls.Add(this.label41);
            this.groupBox2.Controls.Add(this.label20);
            this.groupBox2.Controls.Add(this.label40);
            this.groupBox2.Controls.Add(this.label19);
            this.groupBox2.Controls.Add(this.label39);
            this.groupBox2.Controls.Add(this.label18);
            this.groupBox2.Controls.Add(this.label38);
            this.groupBox2.Controls.Add(this.label17);
            this.groupBox2.Controls.Add(this.label16);
            this.groupBox2.Controls.Add(this.interlaced);
            this.groupBox2.Controls.Add(this.scramblerRequired);
            this.groupBox2.Controls.Add(this.checkBox2);
            this.groupBox2.Controls.Add(this.checkBox1);
            this.groupBox2.Controls.Add(this.pixelClock);
            this.groupBox2.Controls.Add(this.label34);
            this.groupBox2.Controls.Add(this.label33);
            this.groupBox2.Controls.Add(this.label12);
            this.groupBox2.Controls.Add(this.label32);
            this.groupBox2.Controls.Add(this.label10);
            this.groupBox2.Controls.Add(this.label9);
            this.groupBox2.Controls.Add(this.label29);
            this.groupBox2.Controls.Add(this.label7);
            this.groupBox2.Controls.Add(this.label28);
            this.groupBox2.Controls.Add(this.label8);
            this.groupBox2.Controls.Add(this.label27);
            this.groupBox2.Controls.Add(this.label6);
            this.groupBox2.Controls.Add(this.label26);
            this.groupBox2.Controls.Add(this.label5);
            this.groupBox2.Controls.Add(this.label25);
            this.groupBox2.Controls.Add(this.label4);
            this.groupBox2.Controls.Add(this.label24);
            this.groupBox2.Controls.Add(this.label3);
            this.groupBox2.Controls.Add(this.label23);
            this.groupBox2.Controls.Add(this.label2);
            this.groupBox2.Controls.Add(this.label1);
            this.groupBox2.Location = new Point(12, 153);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new Size(610, 226);
            this.groupBox2.TabIndex = 37;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Video Timings";
            // 
            // totalLinesLabel
            // 
            this.totalLinesLabel.AutoSize = true;
            this.totalLinesLabel.Location = new Point(179, 102);
            this.totalLinesLabel.Name = "totalLinesLabel";
            this.totalLinesLabel.Size = new Size(13, 13);
            this.totalLinesLabel.TabIndex = 120;
            this.totalLinesLabel.Text = "0";
            // 
            // totalPixelsLabel
            // 
            this.totalPixelsLabel.AutoSize = true;
            this.totalPixelsLabel.Location = new Point(179, 76);
            this.totalPixelsLabel.Name = "totalPixelsLabel";
            this.totalPixelsLabel.Size = new Size(13, 13);
            this.totalPixelsLabel.TabIndex = 119;
            this.totalPixelsLabel.Text = "0";
            // 
            // label30
            // 
            this.label30.AutoSize = true;
            this.label30.Location = new Point(111, 102);
            this.label30.Name = "label30";
            this.label30.Size = new Size(62, 13);
            this.label30.TabIndex = 118;
            this.label30.Text = "Total Lines:";
            // 
            // clockRateDivide
            // 
            this.clockRateDivide.AutoSize = true;
            this.clockRateDivide.Location = new Point(463, 92);
            this.clockRateDivide.Name = "clockRateDivide";
            this.clockRateDivide.Size = new Size(15, 14);
            this.clockRateDivide.TabIndex = 117;
            this.clockRateDivide.UseVisualStyleBackColor = true;
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new Point(357, 92);
            this.label13.Name = "label13";
            this.label13.Size = new Size(96, 13);
            this.label13.TabIndex = 116;
            this.label13.Text = "Clock Rate Divide:";
            // 
            // vBackPorch
            // 
            this.vBackPorch.Location = new Point(463, 181);
            this.vBackPorch.Maximum = new decimal(new int[] { 65535, 0, 0, 0 });
            this.vBackPorch.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.vBackPorch.Name = "vBackPorch";
            this.vBackPorch.Size = new Size(84, 20);
            this.vBackPorch.TabIndex = 115;
            this.vBackPorch.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.vBackPorch.ValueChanged += new EventHandler(this.vBackPorch_ValueChanged);
            // 
            // vSyncWidth
            // 
            this.vSyncWidth.Location = new Point(463, 155);
            this.vSyncWidth.Maximum = new decimal(new int[] { 65535, 0, 0, 0 });
            this.vSyncWidth.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.vSyncWidth.Name = "vSyncWidth";
            this.vSyncWidth.Size = new Size(84, 20);
            this.vSyncWidth.TabIndex = 114;
            this.vSyncWidth.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.vSyncWidth.ValueChanged += new EventHandler(this.vSyncWidth_ValueChanged);
            // 
            // vFrontPorch
            // 
            this.vFrontPorch.Location = new Point(463, 129);
            this.vFrontPorch.Maximum = new decimal(new int[] { 65535, 0, 0, 0 });
            this.vFrontPorch.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.vFrontPorch.Name = "vFrontPorch";
            this.vFrontPorch.Size = new Size(84, 20);
            this.vFrontPorch.TabIndex = 113;
            this.vFrontPorch.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.vFrontPorch.ValueChanged += new EventHandler(this.vFrontPorch_ValueChanged);
            // 
            // hBackPorch
            // 
            this.hBackPorch.Location = new Point(176, 181);
            this.hBackPorch.Maximum = new decimal(new int[] { 65535, 0, 0, 0 });
            this.hBackPorch.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.hBackPorch.Name = "hBackPorch";
            this.hBackPorch.Size = new Size(84, 20);
            this.hBackPorch.TabIndex = 112;
            this.hBackPorch.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.hBackPorch.ValueChanged += new EventHandler(this.hBackPorch_ValueChanged);
            // 
            // hSyncWidth
            // 
            this.hSyncWidth.Location = new Point(176, 155);
            this.hSyncWidth.Maximum = new decimal(new int[] { 65535, 0, 0, 0 });
            this.hSyncWidth.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.hSyncWidth.Name = "hSyncWidth";
            this.hSyncWidth.Size = new Size(84, 20);
            this.hSyncWidth.TabIndex = 111;
            this.hSyncWidth.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.hSyncWidth.ValueChanged += new EventHandler(this.hSyncWidth_ValueChanged);
            // 
            // hFrontPorch
            // 
            this.hFrontPorch.Location = new Point(176, 129);
            this.hFrontPorch.Maximum = new decimal(new int[] { 65535, 0, 0, 0 });
            this.hFrontPorch.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.hFrontPorch.Name = "hFrontPorch";
            this.hFrontPorch.Size = new Size(84, 20);
            this.hFrontPorch.TabIndex = 110;
            this.hFrontPorch.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.hFrontPorch.ValueChanged += new EventHandler(this.hFrontPorch_ValueChanged);
            // 
            // activeLines
            // 
            this.activeLines.Location = new Point(176, 45);
            this.activeLines.Maximum = new decimal(new int[] { 65535, 0, 0, 0 });
            this.activeLines.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.activeLines.Name = "activeLines";
            this.activeLines.Size = new Size(84, 20);
            this.activeLines.TabIndex = 109;
            this.activeLines.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.activeLines.ValueChanged += new EventHandler(this.activeLines_ValueChanged);
            // 
            // activePixels
            // 
            this.activePixels.Location = new Point(176, 19);
            this.activePixels.Maximum = new decimal(new int[] { 65535, 0, 0, 0 });
            this.activePixels.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.activePixels.Name = "activePixels";
            this.activePixels.Size = new Size(84, 20);
            this.activePixels.TabIndex = 101;
            this.activePixels.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.activePixels.ValueChanged += new EventHandler(this.activePixels_ValueChanged);
            // 
            // label44
            // 
            this.label44.AutoSize = true;
            this.label44.Location = new Point(553, 22);
            this.label44.Name = "label44";
            this.label44.Size = new Size(29, 13);
            this.label44.TabIndex = 108;
            this.label44.Text = "MHz";
            // 
            // label43
            // 
            this.label43.AutoSize = true;
            this.label43.Location = new Point(553, 178);
            this.label43.Name = "label43";
            this.label43.Size = new Size(28, 13);
            this.label43.TabIndex = 106;
            this.label43.Text = "lines";
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.Location = new Point(553, 22);
            this.label22.Name = "label22";
            this.label22.Size = new Size(29, 13);
            this.label22.TabIndex = 107;
            this.label22.Text = "MHz";
            // 
            // label42
            // 
            this.label42.AutoSize = true;
            this.label42.Location = new Point(553, 152);
            this.label42.Name = "label42";
            this.label42.Size = new Size(28, 13);
            this.label42.TabIndex = 103;
            this.label42.Text = "lines";
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.Location = new Point(553, 178);
            this.label21.Name = "label21";
            this.label21.Size = new Size(28, 13);
            this.label21.TabIndex = 105;
            this.label21.Text = "lines";
            // 
            // label41
            // 
            this.label41.AutoSize = true;
            this.label41.Location = new Point(553, 126);
            this.label41.Name = "label41";
            this.label41.Size = new Size(28, 13);
            this.label41.TabIndex = 101;
            this.label41.Text = "lines";
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Location = new Point(553, 152);
            this.label20.Name = "label20";
            this.label20.Size = new Size(28, 13);
            this.label20.TabIndex = 104;
            this.label20.Text = "lines";
            // 
            // label40
            // 
            this.label40.AutoSize = true;
            this.label40.Location = new Point(266, 184);
            this.label40.Name = "label40";
            this.label40.Size = new Size(33, 13);
            this.label40.TabIndex = 100;
            this.label40.Text = "pixels";
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Location = new Point(553, 126);
            this.label19.Name = "label19";
            this.label19.Size = new Size(28, 13);
            this.label19.TabIndex = 102;
            this.label19.Text = "lines";
            // 
            // label39
            // 
            this.label39.AutoSize = true;
            this.label39.Location = new Point(266, 158);
            this.label39.Name = "label39";
            this.label39.Size = new Size(33, 13);
            this.label39.TabIndex = 98;
            this.label39.Text = "pixels";
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new Point(266, 184);
            this.label18.Name = "label18";
            this.label18.Size = new Size(33, 13);
            this.label18.TabIndex = 99;
            this.label18.Text = "pixels";
            // 
            // label38
            // 
            this.label38.AutoSize = true;
            this.label38.Location = new Point(266, 132);
            this.label38.Name = "label38";
            this.label38.Size = new Size(33, 13);
            this.label38.TabIndex = 96;
            this.label38.Text = "pixels";
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new Point(266, 158);
            this.label17.Name = "label17";
            this.label17.Size = new Size(33, 13);
            this.label17.TabIndex = 97;
            this.label17.Text = "pixels";
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new Point(266, 132);
            this.label16.Name = "label16";
            this.label16.Size = new Size(33, 13);
            this.label16.TabIndex = 95;
            this.label16.Text = "pixels";
            // 
            // interlaced
            // 
            this.interlaced.AutoSize = true;
            this.interlaced.Location = new Point(463, 70);
            this.interlaced.Name = "interlaced";
            this.interlaced.Size = new Size(15, 14);
            this.interlaced.TabIndex = 82;
            this.interlaced.UseVisualStyleBackColor = true;
            // 
            // scramblerRequired
            // 
            this.scramblerRequired.AutoSize = true;
            this.scramblerRequired.Location = new Point(463, 46);
            this.scramblerRequired.Name = "scramblerRequired";
            this.scramblerRequired.Size = new Size(15, 14);
            this.scramblerRequired.TabIndex = 80;
            this.scramblerRequired.UseVisualStyleBackColor = true;
            // 
            // checkBox2
            // 
            this.checkBox2.AutoSize = true;
            this.checkBox2.Location = new Point(463, 70);
            this.checkBox2.Name = "checkBox2";
            this.checkBox2.Size = new Size(15, 14);
            this.checkBox2.TabIndex = 81;
            this.checkBox2.UseVisualStyleBackColor = true;
            // 
            // checkBox1
            // 
            this.checkBox1.AutoSize = true;
            this.checkBox1.Location = new Point(463, 46);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new Size(15, 14);
            this.checkBox1.TabIndex = 79;
            this.checkBox1.UseVisualStyleBackColor = true;
            // 
            // pixelClock
            // 
            this.pixelClock.FormattingEnabled = true;
            this.pixelClock.Location = new Point(463, 19);
            this.pixelClock.Name = "pixelClock";
            this.pixelClock.Size = new Size(84, 21);
            this.pixelClock.TabIndex = 77;
            this.pixelClock.SelectedIndexChanged += new EventHandler(this.pixelClock_SelectedIndexChanged);
            // 
            // label34
            // 
            this.label34.AutoSize = true;
            this.label34.Location = new Point(397, 70);
            this.label34.Name = "label34";
            this.label34.Size = new Size(57, 13);
            this.label34.TabIndex = 60;
            this.label34.Text = "Interlaced:";
            // 
            // label33
            // 
            this.label33.AutoSize = true;
            this.label33.Location = new Point(109, 76);
            this.label33.Name = "label33";
            this.label33.Size = new Size(64, 13);
            this.label33.TabIndex = 58;
            this.label33.Text = "Total Pixels:";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new Point(397, 70);
            this.label12.Name = "label12";
            this.label12.Size = new Size(57, 13);
            this.label12.TabIndex = 59;
            this.label12.Text = "Interlaced:";
            // 
            // label32
            // 
            this.label32.AutoSize = true;
            this.label32.Location = new Point(351, 46);
            this.label32.Name = "label32";
            this.label32.Size = new Size(103, 13);
            this.label32.TabIndex = 55;
            this.label32.Text = "Scrambler Required:";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new Point(351, 46);
            this.label10.Name = "label10";
            this.label10.Size = new Size(103, 13);
            this.label10.TabIndex = 56;
            this.label10.Text = "Scrambling Needed:";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new Point(391, 22);
            this.label9.Name = "label9";
            this.label9.Size = new Size(62, 13);
            this.label9.TabIndex = 54;
            this.label9.Text = "Pixel Clock:";
            // 
            // label29
            // 
            this.label29.AutoSize = true;
            this.label29.Location = new Point(350, 132);
            this.label29.Name = "label29";
            this.label29.Size = new Size(103, 13);
            this.label29.TabIndex = 50;
            this.label29.Text = "Vertical Front Porch:";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new Point(350, 184);
            this.label7.Name = "label7";
            this.label7.Size = new Size(104, 13);
            this.label7.TabIndex = 51;
            this.label7.Text = "Vertical Back Porch:";
            // 
            // label28
            // 
            this.label28.AutoSize = true;
            this.label28.Location = new Point(51, 184);
            this.label28.Name = "label28";
            this.label28.Size = new Size(116, 13);
            this.label28.TabIndex = 48;
            this.label28.Text = "Horizontal Back Porch:";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new Point(350, 132);
            this.label8.Name = "label8";
            this.label8.Size = new Size(103, 13);
            this.label8.TabIndex = 49;
            this.label8.Text = "Vertical Front Porch:";
            // 
            // label27
            // 
            this.label27.AutoSize = true;
            this.label27.Location = new Point(52, 132);
            this.label27.Name = "label27";
            this.label27.Size = new Size(115, 13);
            this.label27.TabIndex = 46;
            this.label27.Text = "Horizontal Front Porch:";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new Point(51, 184);
            this.label6.Name = "label6";
            this.label6.Size = new Size(116, 13);
            this.label6.TabIndex = 47;
            this.label6.Text = "Horizontal Back Porch:";
            // 
            // label26
            // 
            this.label26.AutoSize = true;
            this.label26.Location = new Point(52, 158);
            this.label26.Name = "label26";
            this.label26.Size = new Size(115, 13);
            this.label26.TabIndex = 44;
            this.label26.Text = "Horizontal Sync Width:";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new Point(52, 132);
            this.label5.Name = "label5";
            this.label5.Size = new Size(115, 13);
            this.label5.TabIndex = 45;
            this.label5.Text = "Horizontal Front Porch:";
            // 
            // label25
            // 
            this.label25.AutoSize = true;
            this.label25.Location = new Point(350, 158);
            this.label25.Name = "label25";
            this.label25.Size = new Size(103, 13);
            this.label25.TabIndex = 41;
            this.label25.Text = "Vertical Sync Width:";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new Point(52, 158);
            this.label4.Name = "label4";
            this.label4.Size = new Size(115, 13);
            this.label4.TabIndex = 43;
            this.label4.Text = "Horizontal Sync Width:";
            // 
            // label24
            // 
            this.label24.AutoSize = true;
            this.label24.Location = new Point(105, 48);
            this.label24.Name = "label24";
            this.label24.Size = new Size(68, 13);
            this.label24.TabIndex = 39;
            this.label24.Text = "Active Lines:";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new Point(350, 158);
            this.label3.Name = "label3";
            this.label3.Size = new Size(103, 13);
            this.label3.TabIndex = 42;
            this.label3.Text = "Vertical Sync Width:";
            // 
            // label23
            // 
            this.label23.AutoSize = true;
            this.label23.Location = new Point(103, 22);
            this.label23.Name = "label23";
            this.label23.Size = new Size(70, 13);
            this.label23.TabIndex = 38;
            this.label23.Text = "Active Pixels:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(105, 48);
            this.label2.Name = "label2";
            this.label2.Size = new Size(62, 13);
            this.label2.TabIndex = 40;
            this.label2.Text = "Total Lines:";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(103, 22);
            this.label1.Name = "label1";
            this.label1.Size = new Size(64, 13);
            this.label1.TabIndex = 37;
            this.label1.Text = "Total Pixels:";
            // 
            // fpsLabel
            // 
            this.fpsLabel.AutoSize = true;
            this.fpsLabel.Location = new Point(173, 76);
            this.fpsLabel.Name = "fpsLabel";
            this.fpsLabel.Size = new Size(0, 13);
            this.fpsLabel.TabIndex = 84;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.comboBox1);
            this.groupBox1.Controls.Add(this.label45);
            this.groupBox1.Controls.Add(this.sampleSignalLineDivider);
            this.groupBox1.Controls.Add(this.label15);
            this.groupBox1.Controls.Add(this.testSignalDivider);
            this.groupBox1.Controls.Add(this.label14);
            this.groupBox1.Location = new Point(12, 385);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(610, 81);
            this.groupBox1.TabIndex = 100;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Lag Test Parameters";
            // 
            // comboBox1
            // 
            this.comboBox1.FormattingEnabled = true;
            this.comboBox1.Location = new Point(463, 19);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new Size(84, 21);
            this.comboBox1.TabIndex = 106;
            // 
            // label45
            // 
            this.label45.AutoSize = true;
            this.label45.Location = new Point(361, 22);
            this.label45.Name = "label45";
            this.label45.Size = new Size(92, 13);
            this.label45.TabIndex = 105;
            this.label45.Text = "Lines Per Sample:";
            // 
            // sampleSignalLineDivider
            // 
            this.sampleSignalLineDivider.FormattingEnabled = true;
            this.sampleSignalLineDivider.Location = new Point(173, 46);
            this.sampleSignalLineDivider.Name = "sampleSignalLineDivider";
            this.sampleSignalLineDivider.Size = new Size(84, 21);
            this.sampleSignalLineDivider.TabIndex = 104;
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new Point(12, 49);
            this.label15.Name = "label15";
            this.label15.Size = new Size(136, 13);
            this.label15.TabIndex = 103;
            this.label15.Text = "Sample Signal Line Divider:";
            // 
            // testSignalDivider
            // 
            this.testSignalDivider.FormattingEnabled = true;
            this.testSignalDivider.Location = new Point(173, 19);
            this.testSignalDivider.Name = "testSignalDivider";
            this.testSignalDivider.Size = new Size(84, 21);
            this.testSignalDivider.TabIndex = 102;
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new Point(26, 22);
            this.label14.Name = "label14";
            this.label14.Size = new Size(122, 13);
            this.label14.TabIndex = 101;
            this.label14.Text = "Test Signal FPS Divider:";
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.cancelButton);
            this.groupBox3.Controls.Add(this.getButton);
            this.groupBox3.Controls.Add(this.customSlotName);
            this.groupBox3.Controls.Add(this.label37);
            this.groupBox3.Controls.Add(this.customSlotNumber);
            this.groupBox3.Controls.Add(this.saveButton);
            this.groupBox3.Controls.Add(this.label36);
            this.groupBox3.Location = new Point(12, 12);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new Size(610, 135);
            this.groupBox3.TabIndex = 103;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Custom Slot";
            // 
            // cancelButton
            // 
            this.cancelButton.Location = new Point(345, 93);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new Size(70, 21);
            this.cancelButton.TabIndex = 109;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new EventHandler(this.cancelButton_Click);
            // 
            // getButton
            // 
            this.getButton.Location = new Point(269, 93);
            this.getButton.Name = "getButton";
            this.getButton.Size = new Size(70, 21);
            this.getButton.TabIndex = 108;
            this.getButton.Text = "Get";
            this.getButton.UseVisualStyleBackColor = true;
            this.getButton.Click += new EventHandler(this.getButton_Click);
            // 
            // customSlotName
            // 
            this.customSlotName.Location = new Point(176, 51);
            this.customSlotName.MaxLength = 10;
            this.customSlotName.Name = "customSlotName";
            this.customSlotName.Size = new Size(84, 20);
            this.customSlotName.TabIndex = 107;
            // 
            // label37
            // 
            this.label37.AutoSize = true;
            this.label37.Location = new Point(128, 54);
            this.label37.Name = "label37";
            this.label37.Size = new Size(38, 13);
            this.label37.TabIndex = 106;
            this.label37.Text = "Name:";
            // 
            // customSlotNumber
            // 
            this.customSlotNumber.FormattingEnabled = true;
            this.customSlotNumber.Location = new Point(176, 19);
            this.customSlotNumber.Name = "customSlotNumber";
            this.customSlotNumber.Size = new Size(84, 21);
            this.customSlotNumber.TabIndex = 105;
            this.customSlotNumber.SelectedIndexChanged += new EventHandler(this.customSlotNumber_SelectedIndexChanged);
            // 
            // saveButton
            // 
            this.saveButton.Location = new Point(176, 93);
            this.saveButton.Name = "saveButton";
            this.saveButton.Size = new Size(84, 21);
            this.saveButton.TabIndex = 104;
            this.saveButton.Text = "Save";
            this.saveButton.UseVisualStyleBackColor = true;
            this.saveButton.Click += new EventHandler(this.saveButton_Click);
            // 
            // label36
            // 
            this.label36.AutoSize = true;
            this.label36.Location = new Point(100, 22);
            this.label36.Name = "label36";
            this.label36.Size = new Size(66, 13);
            this.label36.TabIndex = 103;
            this.label36.Text = "Custom Slot:";
            // 
            // CustomTimings
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(638, 482);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.groupBox2);
            this.Name = "CustomTimings";
            this.Text = "Add Custom Timing";
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            ((ISupportInitialize)(this.vBackPorch)).EndInit();
            ((ISupportInitialize)(this.vSyncWidth)).EndInit();
            ((ISupportInitialize)(this.vFrontPorch)).EndInit();
            ((ISupportInitialize)(this.hBackPorch)).EndInit();
            ((ISupportInitialize)(this.hSyncWidth)).EndInit();
            ((ISupportInitialize)(this.hFrontPorch)).EndInit();
            ((ISupportInitialize)(this.activeLines)).EndInit();
            ((ISupportInitialize)(this.activePixels)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
