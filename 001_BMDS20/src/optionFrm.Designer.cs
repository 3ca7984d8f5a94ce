using System.Drawing;
using System.Windows.Forms;

namespace BMDS20
{
    public partial class optionFrm
        : optionBaseFrm
    {
        private TableLayoutPanel colGridTableLayoutPanel;
        private TableLayoutPanel adv1GridTableLayoutPanel;
        private TableLayoutPanel adv2GridTableLayoutPanel;
        private TableLayoutPanel otherGridTableLayoutPanel;
        private TableLayoutPanel descGridTableLayoutPanel;
        public System.Windows.Forms.ErrorProvider errorProvider1;
        private ErrorLogStringWriter errSWLog;
        private System.Windows.Forms.TableLayoutPanel adv2TableLayoutPanel;
        private System.Windows.Forms.Panel adv2panel;
        // Exponential p.5 of May17 Screen Shots
        private System.Windows.Forms.TabControl tabCtrl;
        private System.Windows.Forms.TabPage tabPage1, tabPage2;
        private System.Windows.Forms.TabPage tabPage3, tabPage4;
        private System.Windows.Forms.TableLayoutPanel tab1TLP;
        private System.Windows.Forms.TableLayoutPanel tab1LblTLP;
        private System.Windows.Forms.Label tabLblParam;
        private System.Windows.Forms.Label tabLblOptions;
        private System.Windows.Forms.Label tabLblValues;
        private System.Windows.Forms.TableLayoutPanel tab2TLP;
        private System.Windows.Forms.TableLayoutPanel tab3TLP;
        private System.Windows.Forms.TableLayoutPanel tab4TLP;
        private System.Windows.Forms.TableLayoutPanel tab2LblTLP;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label lblDataFile;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TableLayoutPanel tab3LblTLP;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TableLayoutPanel tab4LblTLP;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label9;
        public System.Windows.Forms.Panel tab2Panel;
        public System.Windows.Forms.Panel tab3Panel;
        public System.Windows.Forms.Panel tab4Panel;
        public Panel tab1Panel;
        private System.Windows.Forms.TableLayoutPanel tab1TLPGrid;
        private System.Windows.Forms.TableLayoutPanel tab2TLPGrid;
        private System.Windows.Forms.TableLayoutPanel tab3TLPGrid;
        private System.Windows.Forms.TableLayoutPanel tab4TLPGrid;
        // End of Exponential
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel2;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel3;
        private System.Windows.Forms.TableLayoutPanel mainTableLayoutPanel;
        private System.Windows.Forms.TableLayoutPanel btnsTableLayoutPanel;
        private System.Windows.Forms.Button getOptimizeButton;
        private System.Windows.Forms.Button closeButton;
        private System.Windows.Forms.Button defaultButton;
        private System.Windows.Forms.Button saveButton;
        private System.Windows.Forms.Button saveAsButton;
        private System.Windows.Forms.TableLayoutPanel majorTableLayoutPanel;
        private System.Windows.Forms.TableLayoutPanel leftTableLayoutPanel;
        private System.Windows.Forms.GroupBox parameterGroupBox;
        private System.Windows.Forms.GroupBox columnsGroupBox;
        private System.Windows.Forms.GroupBox advancedGroupBox;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.TableLayoutPanel notesTableLayoutPanel;
        private System.Windows.Forms.Label lblUserNotes;
        private System.Windows.Forms.TableLayoutPanel adv2LblTableLayoutPanel;
        private System.Windows.Forms.Label lblParam;
        private System.Windows.Forms.Label lblOpt;
        private System.Windows.Forms.Label lblValues;
        private System.Windows.Forms.Button runBtn;
        private System.Windows.Forms.Panel colPanel;
        private System.Windows.Forms.Panel adv1Panel;
        private System.Windows.Forms.TextBox dataTBox;
        private System.Windows.Forms.TableLayoutPanel rightTableLayoutPanel;
        private System.Windows.Forms.GroupBox otherGroupBox;
        private System.Windows.Forms.Panel otherPanel;
        private System.Windows.Forms.GroupBox studyDescGroupBox;
        private System.Windows.Forms.Panel studyDescPanel;
        private System.Windows.Forms.Label lblOutFile;
        public System.Windows.Forms.TextBox outFileTBox;
        private System.Windows.Forms.Button outBrowseBtn;
        private System.Windows.Forms.Button dataFileShowBtn;
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(optionFrm));
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel2 = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel3 = new System.Windows.Forms.ToolStripStatusLabel();
            this.mainTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.btnsTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.getOptimizeButton = new System.Windows.Forms.Button();
            this.closeButton = new System.Windows.Forms.Button();
            this.defaultButton = new System.Windows.Forms.Button();
            this.saveButton = new System.Windows.Forms.Button();
            this.saveAsButton = new System.Windows.Forms.Button();
            this.majorTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.leftTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.parameterGroupBox = new System.Windows.Forms.GroupBox();
            this.columnsGroupBox = new System.Windows.Forms.GroupBox();
            this.colPanel = new System.Windows.Forms.Panel();
            this.advancedGroupBox = new System.Windows.Forms.GroupBox();
            this.adv1Panel = new Panel();
            this.rightTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.otherGroupBox = new System.Windows.Forms.GroupBox();
            this.otherPanel = new System.Windows.Forms.Panel();
            this.studyDescGroupBox = new System.Windows.Forms.GroupBox();
            this.studyDescPanel = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.notesTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.lblOutFile = new System.Windows.Forms.Label();
            this.lblDataFile = new System.Windows.Forms.Label();
            this.lblUserNotes = new System.Windows.Forms.Label();
            this.runBtn = new System.Windows.Forms.Button();
            this.dataTBox = new System.Windows.Forms.TextBox();
            this.outFileTBox = new System.Windows.Forms.TextBox();
            this.outBrowseBtn = new System.Windows.Forms.Button();
            this.dataFileShowBtn = new System.Windows.Forms.Button();
            this.statusStrip1.SuspendLayout();
            this.mainTableLayoutPanel.SuspendLayout();
            this.btnsTableLayoutPanel.SuspendLayout();
            this.majorTableLayoutPanel.SuspendLayout();
            this.leftTableLayoutPanel.SuspendLayout();
            this.columnsGroupBox.SuspendLayout();
            this.advancedGroupBox.SuspendLayout();
            this.rightTableLayoutPanel.SuspendLayout();
            this.otherGroupBox.SuspendLayout();
            this.studyDescGroupBox.SuspendLayout();
            this.panel1.SuspendLayout();
            this.notesTableLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // statusStrip1
            // 
            this.statusStrip1.BackColor = System.Drawing.SystemColors.Control;
            this.statusStrip1.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this.toolStripStatusLabel1, this.toolStripStatusLabel2, this.toolStripStatusLabel3 });
            this.statusStrip1.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.statusStrip1.Location = new System.Drawing.Point(0, 565);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Padding = new System.Windows.Forms.Padding(1, 0, 12, 0);
            this.statusStrip1.ShowItemToolTips = true;
            this.statusStrip1.Size = new System.Drawing.Size(645, 22);
            this.statusStrip1.TabIndex = 2;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.AutoSize = false;
            this.toolStripStatusLabel1.BackColor = System.Drawing.SystemColors.Control;
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Size = new System.Drawing.Size(400, 17);
            this.toolStripStatusLabel1.Text = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // toolStripStatusLabel2
            // 
            this.toolStripStatusLabel2.BackColor = System.Drawing.SystemColors.Control;
            this.toolStripStatusLabel2.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.toolStripStatusLabel2.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripStatusLabel2.Margin = new System.Windows.Forms.Padding(100, 0, 10, 0);
            this.toolStripStatusLabel2.Name = "toolStripStatusLabel2";
            this.toolStripStatusLabel2.Size = new System.Drawing.Size(0, 22);
            this.toolStripStatusLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // toolStripStatusLabel3
            // 
            this.toolStripStatusLabel3.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripStatusLabel3.Margin = new System.Windows.Forms.Padding(0);
            this.toolStripStatusLabel3.Name = "toolStripStatusLabel3";
            this.toolStripStatusLabel3.Size = new System.Drawing.Size(0, 22);
            this.toolStripStatusLabel3.ToolTipText = "Federal Review Office";
            // 
            // mainTableLayoutPanel
            // 
            this.mainTableLayoutPanel.BackColor = System.Drawing.Color.Transparent;
            this.mainTableLayoutPanel.ColumnCount = 1;
            this.mainTableLayoutPanel.ColumnStyles.Add(new ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.mainTableLayoutPanel.Controls.Add(this.btnsTableLayoutPanel, 0, 2);
            this.mainTableLayoutPanel.Controls.Add(this.majorTableLayoutPanel, 0, 0);
            this.mainTableLayoutPanel.Controls.Add(this.panel1, 0, 1);
            this.mainTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainTableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this.mainTableLayoutPanel.Margin = new System.Windows.Forms.Padding(0);
            this.mainTableLayoutPanel.Name = "mainTableLayoutPanel";
            this.mainTableLayoutPanel.RowCount = 3;
            this.mainTableLayoutPanel.RowStyles.Add(new RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.mainTableLayoutPanel.RowStyles.Add(new RowStyle(System.Windows.Forms.SizeType.Absolute, 88F));
            this.mainTableLayoutPanel.RowStyles.Add(new RowStyle(System.Windows.Forms.SizeType.Absolute, 52F));
            this.mainTableLayoutPanel.Size = new System.Drawing.Size(645, 565);
            this.mainTableLayoutPanel.TabIndex = 2;
            // 
            // btnsTableLayoutPanel
            // 
            this.btnsTableLayoutPanel.ColumnCount = 5;
            this.btnsTableLayoutPanel.ColumnStyles.Add(new ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.btnsTableLayoutPanel.ColumnStyles.Add(new ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.btnsTableLayoutPanel.ColumnStyles.Add(new ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.btnsTableLayoutPanel.ColumnStyles.Add(new ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.btnsTableLayoutPanel.ColumnStyles.Add(new ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.btnsTableLayoutPanel.Controls.Add(this.getOptimizeButton, 0, 0);
            this.btnsTableLayoutPanel.Controls.Add(this.closeButton, 0, 0);
            this.btnsTableLayoutPanel.Controls.Add(this.defaultButton, 0, 0);
            this.btnsTableLayoutPanel.Controls.Add(this.saveButton, 0, 0);
            this.btnsTableLayoutPanel.Controls.Add(this.saveAsButton, 0, 0);
            this.btnsTableLayoutPanel.Location = new System.Drawing.Point(4, 516);
            this.btnsTableLayoutPanel.Margin = new System.Windows.Forms.Padding(4, 3, 4, 4);
            this.btnsTableLayoutPanel.Name = "btnsTableLayoutPanel";
            this.btnsTableLayoutPanel.RowCount = 1;
            this.btnsTableLayoutPanel.RowStyles.Add(new RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.btnsTableLayoutPanel.Size = new System.Drawing.Size(637, 45);
            this.btnsTableLayoutPanel.TabIndex = 0;
            // 
            // getOptimizeButton
            // 
            this.getOptimizeButton.BackColor = System.Drawing.Color.Transparent;
            this.getOptimizeButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("getOptimizeButton.BackgroundImage")));
            this.getOptimizeButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.getOptimizeButton.Dock = System.Windows.Forms.DockStyle.Fill;
            this.getOptimizeButton.FlatAppearance.BorderSize = 0;
            this.getOptimizeButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.DimGray;
            this.getOptimizeButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.SkyBlue;
            this.getOptimizeButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.getOptimizeButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold);
            this.getOptimizeButton.Location = new System.Drawing.Point(383, 2);
            this.getOptimizeButton.Margin = new System.Windows.Forms.Padding(2);
            this.getOptimizeButton.Name = "getOptimizeButton";
            this.getOptimizeButton.Size = new System.Drawing.Size(123, 41);
            this.getOptimizeButton.TabIndex = 10;
            this.getOptimizeButton.Text = "Optimize Initial Param. Values";
            this.getOptimizeButton.UseVisualStyleBackColor = false;
            this.getOptimizeButton.Click += new System.EventHandler(this.getOptimizeButton_Click);
            // 
            // closeButton
            // 
            this.closeButton.BackColor = System.Drawing.Color.Transparent;
            this.closeButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("closeButton.BackgroundImage")));
            this.closeButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.closeButton.Dock = System.Windows.Forms.DockStyle.Fill;
            this.closeButton.FlatAppearance.BorderSize = 0;
            this.closeButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.DimGray;
            this.closeButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.SkyBlue;
            this.closeButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.closeButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold);
            this.closeButton.Location = new System.Drawing.Point(510, 2);
            this.closeButton.Margin = new System.Windows.Forms.Padding(2);
            this.closeButton.Name = "closeButton";
            this.closeButton.Size = new System.Drawing.Size(125, 41);
            this.closeButton.TabIndex = 11;
            this.closeButton.Text = "Close";
            this.closeButton.UseVisualStyleBackColor = false;
            this.closeButton.Click += new System.EventHandler(this.closeButton_Click);
            // 
            // defaultButton
            // 
            this.defaultButton.BackColor = System.Drawing.Color.Transparent;
            this.defaultButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("defaultButton.BackgroundImage")));
            this.defaultButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.defaultButton.Dock = System.Windows.Forms.DockStyle.Fill;
            this.defaultButton.FlatAppearance.BorderSize = 0;
            this.defaultButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.DimGray;
            this.defaultButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.SkyBlue;
            this.defaultButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.defaultButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold);
            this.defaultButton.Location = new System.Drawing.Point(256, 2);
            this.defaultButton.Margin = new System.Windows.Forms.Padding(2);
            this.defaultButton.Name = "defaultButton";
            this.defaultButton.Size = new System.Drawing.Size(123, 41);
            this.defaultButton.TabIndex = 9;
            this.defaultButton.Text = "Set Values To Default";
            this.defaultButton.UseVisualStyleBackColor = false;
            this.defaultButton.Click += new System.EventHandler(this.defaultButton_Click);
            // 
            // saveButton
            // 
            this.saveButton.BackColor = System.Drawing.Color.Transparent;
            this.saveButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("saveButton.BackgroundImage")));
            this.saveButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.saveButton.Dock = System.Windows.Forms.DockStyle.Fill;
            this.saveButton.FlatAppearance.BorderSize = 0;
            this.saveButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.DimGray;
            this.saveButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.SkyBlue;
            this.saveButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.saveButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold);
            this.saveButton.Location = new System.Drawing.Point(2, 2);
            this.saveButton.Margin = new System.Windows.Forms.Padding(2);
            this.saveButton.Name = "saveButton";
            this.saveButton.Size = new System.Drawing.Size(123, 41);
            this.saveButton.TabIndex = 7;
            this.saveButton.Text = "Save";
            this.saveButton.UseVisualStyleBackColor = false;
            this.saveButton.Click += new System.EventHandler(this.saveButton_Click);
            // 
            // saveAsButton
            // 
            this.saveAsButton.BackColor = System.Drawing.Color.Transparent;
            this.saveAsButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("saveAsButton.BackgroundImage")));
            this.saveAsButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.saveAsButton.Dock = System.Windows.Forms.DockStyle.Fill;
            this.saveAsButton.FlatAppearance.BorderSize = 0;
            this.saveAsButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.DimGray;
            this.saveAsButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.SkyBlue;
            this.saveAsButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.saveAsButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold);
            this.saveAsButton.Location = new System.Drawing.Point(129, 2);
            this.saveAsButton.Margin = new System.Windows.Forms.Padding(2);
            this.saveAsButton.Name = "saveAsButton";
            this.saveAsButton.Size = new System.Drawing.Size(123, 41);
            this.saveAsButton.TabIndex = 8;
            this.saveAsButton.Text = "Save As ...";
            this.saveAsButton.UseVisualStyleBackColor = false;
            this.saveAsButton.Click += new System.EventHandler(this.saveSetFileAsToolStripMenuItem_Click);
            // 
            // majorTableLayoutPanel
            // 
            this.majorTableLayoutPanel.BackColor = System.Drawing.Color.Transparent;
            this.majorTableLayoutPanel.ColumnCount = 2;
            this.majorTableLayoutPanel.ColumnStyles.Add(new ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.majorTableLayoutPanel.ColumnStyles.Add(new ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.majorTableLayoutPanel.Controls.Add(this.leftTableLayoutPanel, 0, 0);
            this.majorTableLayoutPanel.Controls.Add(this.rightTableLayoutPanel, 1, 0);
            this.majorTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.majorTableLayoutPanel.Location = new System.Drawing.Point(3, 3);
            this.majorTableLayoutPanel.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.majorTableLayoutPanel.Name = "majorTableLayoutPanel";
            this.majorTableLayoutPanel.RowCount = 1;
            this.majorTableLayoutPanel.RowStyles.Add(new RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.majorTableLayoutPanel.Size = new System.Drawing.Size(639, 422);
            this.majorTableLayoutPanel.TabIndex = 2;
            // 
            // leftTableLayoutPanel
            // 
            this.leftTableLayoutPanel.ColumnCount = 1;
            this.leftTableLayoutPanel.ColumnStyles.Add(new ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.leftTableLayoutPanel.Controls.Add(this.parameterGroupBox, 0, 2);
            this.leftTableLayoutPanel.Controls.Add(this.columnsGroupBox, 0, 0);
            this.leftTableLayoutPanel.Controls.Add(this.advancedGroupBox, 0, 1);
            this.leftTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.leftTableLayoutPanel.Location = new System.Drawing.Point(3, 3);
            this.leftTableLayoutPanel.Name = "leftTableLayoutPanel";
            this.leftTableLayoutPanel.RowCount = 3;
            this.leftTableLayoutPanel.RowStyles.Add(new RowStyle(System.Windows.Forms.SizeType.Percent, 40F));
            this.leftTableLayoutPanel.RowStyles.Add(new RowStyle(System.Windows.Forms.SizeType.Percent, 27F));
            this.leftTableLayoutPanel.RowStyles.Add(new RowStyle(System.Windows.Forms.SizeType.Percent, 33F));
            this.leftTableLayoutPanel.Size = new System.Drawing.Size(313, 416);
            this.leftTableLayoutPanel.TabIndex = 0;
            // 
            // parameterGroupBox
            // 
            this.parameterGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.parameterGroupBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic);
            this.parameterGroupBox.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.parameterGroupBox.Location = new System.Drawing.Point(0, 280);
            this.parameterGroupBox.Margin = new System.Windows.Forms.Padding(0, 2, 0, 0);
            this.parameterGroupBox.Name = "parameterGroupBox";
            this.parameterGroupBox.Size = new System.Drawing.Size(313, 136);
            this.parameterGroupBox.TabIndex = 3;
            this.parameterGroupBox.TabStop = false;
            this.parameterGroupBox.Text = "<<Parameter Assignments>>";
            // 
            // columnsGroupBox
            // 
            this.columnsGroupBox.Controls.Add(this.colPanel);
            this.columnsGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.columnsGroupBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic);
            this.columnsGroupBox.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.columnsGroupBox.Location = new System.Drawing.Point(0, 0);
            this.columnsGroupBox.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.columnsGroupBox.Name = "columnsGroupBox";
            this.columnsGroupBox.Size = new System.Drawing.Size(313, 165);
            this.columnsGroupBox.TabIndex = 1;
            this.columnsGroupBox.TabStop = false;
            this.columnsGroupBox.Text = "<<Column Assignments>>";
            // 
            // colPanel
            // 
            this.colPanel.AutoScroll = true;
            this.colPanel.BackColor = System.Drawing.Color.White;
            this.colPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.colPanel.Location = new System.Drawing.Point(3, 17);
            this.colPanel.Margin = new System.Windows.Forms.Padding(0);
            this.colPanel.Name = "colPanel";
            this.colPanel.Size = new System.Drawing.Size(307, 145);
            this.colPanel.TabIndex = 0;
            // 
            // advancedGroupBox
            // 
            this.advancedGroupBox.Controls.Add(this.adv1Panel);
            this.advancedGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.advancedGroupBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic);
            this.advancedGroupBox.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.advancedGroupBox.Location = new System.Drawing.Point(0, 168);
            this.advancedGroupBox.Margin = new System.Windows.Forms.Padding(0, 2, 0, 0);
            this.advancedGroupBox.Name = "advancedGroupBox";
            this.advancedGroupBox.Size = new System.Drawing.Size(313, 110);
            this.advancedGroupBox.TabIndex = 2;
            this.advancedGroupBox.TabStop = false;
            this.advancedGroupBox.Text = "<<Optimizer Assignments>>";
            // 
            // adv1Panel
            // 
            this.adv1Panel.AutoScroll = true;
            this.adv1Panel.BackColor = System.Drawing.Color.White;
            this.adv1Panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.adv1Panel.Location = new System.Drawing.Point(3, 17);
            this.adv1Panel.Margin = new System.Windows.Forms.Padding(0);
            this.adv1Panel.Name = "adv1Panel";
            this.adv1Panel.Size = new System.Drawing.Size(307, 90);
            this.adv1Panel.TabIndex = 0;
            // 
            // rightTableLayoutPanel
            // 
            this.rightTableLayoutPanel.ColumnCount = 1;
            this.rightTableLayoutPanel.ColumnStyles.Add(new ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.rightTableLayoutPanel.Controls.Add(this.otherGroupBox, 0, 0);
            this.rightTableLayoutPanel.Controls.Add(this.studyDescGroupBox, 0, 1);
            this.rightTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rightTableLayoutPanel.Location = new System.Drawing.Point(322, 3);
            this.rightTableLayoutPanel.Name = "rightTableLayoutPanel";
            this.rightTableLayoutPanel.RowCount = 2;
            this.rightTableLayoutPanel.RowStyles.Add(new RowStyle(System.Windows.Forms.SizeType.Percent, 70F));
            this.rightTableLayoutPanel.RowStyles.Add(new RowStyle(System.Windows.Forms.SizeType.Percent, 30F));
            this.rightTableLayoutPanel.Size = new System.Drawing.Size(314, 416);
            this.rightTableLayoutPanel.TabIndex = 1;
            // 
            // otherGroupBox
            // 
            this.otherGroupBox.Controls.Add(this.otherPanel);
            this.otherGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.otherGroupBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic);
            this.otherGroupBox.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.otherGroupBox.Location = new System.Drawing.Point(0, 0);
            this.otherGroupBox.Margin = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.otherGroupBox.Name = "otherGroupBox";
            this.otherGroupBox.Size = new System.Drawing.Size(314, 290);
            this.otherGroupBox.TabIndex = 5;
            this.otherGroupBox.TabStop = false;
            this.otherGroupBox.Text = "<<Other Assignments>>";
            // 
            // otherPanel
            // 
            this.otherPanel.AutoScroll = true;
            this.otherPanel.BackColor = System.Drawing.Color.White;
            this.otherPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.otherPanel.Location = new System.Drawing.Point(3, 17);
            this.otherPanel.Margin = new System.Windows.Forms.Padding(0);
            this.otherPanel.Name = "otherPanel";
            this.otherPanel.Size = new System.Drawing.Size(308, 270);
            this.otherPanel.TabIndex = 0;
            // 
            // studyDescGroupBox
            // 
            this.studyDescGroupBox.Controls.Add(this.studyDescPanel);
            this.studyDescGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.studyDescGroupBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic);
            this.studyDescGroupBox.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.studyDescGroupBox.Location = new System.Drawing.Point(0, 293);
            this.studyDescGroupBox.Margin = new System.Windows.Forms.Padding(0, 2, 0, 0);
            this.studyDescGroupBox.Name = "studyDescGroupBox";
            this.studyDescGroupBox.Size = new System.Drawing.Size(314, 123);
            this.studyDescGroupBox.TabIndex = 6;
            this.studyDescGroupBox.TabStop = false;
            this.studyDescGroupBox.Text = "<< Study Description >>";
            // 
            // studyDescPanel
            // 
            this.studyDescPanel.AutoScroll = true;
            this.studyDescPanel.BackColor = System.Drawing.Color.White;
            this.studyDescPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.studyDescPanel.Location = new System.Drawing.Point(3, 17);
            this.studyDescPanel.Margin = new System.Windows.Forms.Padding(0);
            this.studyDescPanel.Name = "studyDescPanel";
            this.studyDescPanel.Size = new System.Drawing.Size(308, 103);
            this.studyDescPanel.TabIndex = 0;
            // 
            // panel1
            // 
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.notesTableLayoutPanel);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(4, 428);
            this.panel1.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(637, 82);
            this.panel1.TabIndex = 3;
            // 
            // notesTableLayoutPanel
            // 
            this.notesTableLayoutPanel.ColumnCount = 4;
            this.notesTableLayoutPanel.ColumnStyles.Add(new ColumnStyle(System.Windows.Forms.SizeType.Percent, 17.48031F));
            this.notesTableLayoutPanel.ColumnStyles.Add(new ColumnStyle(System.Windows.Forms.SizeType.Percent, 52.12598F));
            this.notesTableLayoutPanel.ColumnStyles.Add(new ColumnStyle(System.Windows.Forms.SizeType.Percent, 9.133859F));
            this.notesTableLayoutPanel.ColumnStyles.Add(new ColumnStyle(System.Windows.Forms.SizeType.Percent, 21.05263F));
            this.notesTableLayoutPanel.Controls.Add(this.lblOutFile, 0, 2);
            this.notesTableLayoutPanel.Controls.Add(this.lblDataFile, 0, 1);
            this.notesTableLayoutPanel.Controls.Add(this.lblUserNotes, 0, 0);
            this.notesTableLayoutPanel.Controls.Add(this.runBtn, 3, 1);
            this.notesTableLayoutPanel.Controls.Add(this.dataTBox, 1, 1);
            this.notesTableLayoutPanel.Controls.Add(this.outFileTBox, 1, 2);
            this.notesTableLayoutPanel.Controls.Add(this.outBrowseBtn, 2, 2);
            this.notesTableLayoutPanel.Controls.Add(this.dataFileShowBtn, 2, 1);
            this.notesTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.notesTableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this.notesTableLayoutPanel.Name = "notesTableLayoutPanel";
            this.notesTableLayoutPanel.RowCount = 3;
            this.notesTableLayoutPanel.RowStyles.Add(new RowStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.notesTableLayoutPanel.RowStyles.Add(new RowStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.notesTableLayoutPanel.RowStyles.Add(new RowStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.notesTableLayoutPanel.RowStyles.Add(new RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.notesTableLayoutPanel.Size = new System.Drawing.Size(635, 80);
            this.notesTableLayoutPanel.TabIndex = 2;
            // 
            // lblOutFile
            // 
            this.lblOutFile.AutoSize = true;
            this.lblOutFile.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblOutFile.Enabled = false;
            this.lblOutFile.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic);
            this.lblOutFile.ForeColor = System.Drawing.Color.White;
            this.lblOutFile.Location = new System.Drawing.Point(3, 52);
            this.lblOutFile.Name = "lblOutFile";
            this.lblOutFile.Size = new System.Drawing.Size(105, 28);
            this.lblOutFile.TabIndex = 13;
            this.lblOutFile.Text = "Out File Name:";
            this.lblOutFile.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblDataFile
            // 
            this.lblDataFile.AutoSize = true;
            this.lblDataFile.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblDataFile.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic);
            this.lblDataFile.ForeColor = System.Drawing.Color.White;
            this.lblDataFile.Location = new System.Drawing.Point(3, 26);
            this.lblDataFile.Name = "lblDataFile";
            this.lblDataFile.Size = new System.Drawing.Size(105, 26);
            this.lblDataFile.TabIndex = 11;
            this.lblDataFile.Text = "Data File:";
            this.lblDataFile.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblUserNotes
            // 
            this.lblUserNotes.AutoSize = true;
            this.lblUserNotes.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblUserNotes.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic);
            this.lblUserNotes.ForeColor = System.Drawing.Color.White;
            this.lblUserNotes.Location = new System.Drawing.Point(3, 0);
            this.lblUserNotes.Name = "lblUserNotes";
            this.lblUserNotes.Size = new System.Drawing.Size(105, 26);
            this.lblUserNotes.TabIndex = 1;
            this.lblUserNotes.Text = "User Notes:";
            this.lblUserNotes.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // runBtn
            // 
            this.runBtn.BackColor = System.Drawing.Color.Transparent;
            this.runBtn.BackgroundImage = global::BMDS20.Properties.Resources.button_smallBlue_search;
            this.runBtn.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.runBtn.Dock = System.Windows.Forms.DockStyle.Fill;
            this.runBtn.Enabled = false;
            this.runBtn.FlatAppearance.BorderSize = 0;
            this.runBtn.FlatAppearance.MouseDownBackColor = System.Drawing.Color.DimGray;
            this.runBtn.FlatAppearance.MouseOverBackColor = System.Drawing.Color.SkyBlue;
            this.runBtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.runBtn.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold);
            this.runBtn.ForeColor = System.Drawing.SystemColors.WindowText;
            this.runBtn.Location = new System.Drawing.Point(510, 36);
            this.runBtn.Margin = new System.Windows.Forms.Padding(10, 10, 0, 3);
            this.runBtn.Name = "runBtn";
            this.notesTableLayoutPanel.SetRowSpan(this.runBtn, 2);
            this.runBtn.Size = new System.Drawing.Size(125, 41);
            this.runBtn.TabIndex = 6;
            this.runBtn.Text = "Run";
            this.runBtn.UseVisualStyleBackColor = false;
            this.runBtn.Click += new System.EventHandler(this.runBtn_Click);
            // 
            // dataTBox
            // 
            this.dataTBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataTBox.Location = new System.Drawing.Point(114, 29);
            this.dataTBox.Name = "dataTBox";
            this.dataTBox.ReadOnly = true;
            this.dataTBox.Size = new System.Drawing.Size(325, 21);
            this.dataTBox.TabIndex = 12;
            // 
            // outFileTBox
            // 
            this.outFileTBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.outFileTBox.Enabled = false;
            this.outFileTBox.Location = new System.Drawing.Point(114, 55);
            this.outFileTBox.Name = "outFileTBox";
            this.outFileTBox.Size = new System.Drawing.Size(325, 21);
            this.outFileTBox.TabIndex = 14;
            this.outFileTBox.Leave += new System.EventHandler(this.outFileTBox_Leave);
            // 
            // outBrowseBtn
            // 
            this.outBrowseBtn.Dock = System.Windows.Forms.DockStyle.Fill;
            this.outBrowseBtn.Enabled = false;
            this.outBrowseBtn.Location = new System.Drawing.Point(442, 53);
            this.outBrowseBtn.Margin = new System.Windows.Forms.Padding(0, 1, 0, 2);
            this.outBrowseBtn.Name = "outBrowseBtn";
            this.outBrowseBtn.Size = new System.Drawing.Size(58, 25);
            this.outBrowseBtn.TabIndex = 15;
            this.outBrowseBtn.Tag = "Browse for folder location and name the out file.";
            this.outBrowseBtn.Text = "Set To...";
            this.outBrowseBtn.UseVisualStyleBackColor = true;
            this.outBrowseBtn.Click += new System.EventHandler(this.outBrowseBtn_Click);
            // 
            // dataFileShowBtn
            // 
            this.dataFileShowBtn.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataFileShowBtn.Location = new System.Drawing.Point(442, 27);
            this.dataFileShowBtn.Margin = new System.Windows.Forms.Padding(0, 1, 0, 0);
            this.dataFileShowBtn.Name = "dataFileShowBtn";
            this.dataFileShowBtn.Size = new System.Drawing.Size(58, 25);
            this.dataFileShowBtn.TabIndex = 16;
            this.dataFileShowBtn.Tag = "Display data file content.";
            this.dataFileShowBtn.Text = "Show";
            this.dataFileShowBtn.UseVisualStyleBackColor = true;
            this.dataFileShowBtn.Click += new System.EventHandler(this.dataFileShowBtn_Click);
            // 
            // optionFrm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.ClientSize = new System.Drawing.Size(645, 587);
            this.Controls.Add(this.mainTableLayoutPanel);
            this.Controls.Add(this.statusStrip1);
            this.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.Name = "optionFrm";
            this.Text = "Options";
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.mainTableLayoutPanel.ResumeLayout(false);
            this.btnsTableLayoutPanel.ResumeLayout(false);
            this.majorTableLayoutPanel.ResumeLayout(false);
            this.leftTableLayoutPanel.ResumeLayout(false);
            this.columnsGroupBox.ResumeLayout(false);
            this.advancedGroupBox.ResumeLayout(false);
            this.rightTableLayoutPanel.ResumeLayout(false);
            this.otherGroupBox.ResumeLayout(false);
            this.studyDescGroupBox.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.notesTableLayoutPanel.ResumeLayout(false);
            this.notesTableLayoutPanel.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
