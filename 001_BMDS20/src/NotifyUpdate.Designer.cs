namespace BMDS20
{
    partial class NotifyUpdate
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NotifyUpdate));
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.installNowBtn = new System.Windows.Forms.RadioButton();
            this.noDLRadioBtn = new System.Windows.Forms.RadioButton();
            this.nowRadioBtn = new System.Windows.Forms.RadioButton();
            this.fileLocTBox = new System.Windows.Forms.TextBox();
            this.fileLocLbl = new System.Windows.Forms.Label();
            this.updateChoiceLbl = new System.Windows.Forms.Label();
            this.updateVerLbl = new System.Windows.Forms.Label();
            this.updateTxtLbl = new System.Windows.Forms.Label();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.okBtn = new System.Windows.Forms.Button();
            this.tableLayoutPanel1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.BackColor = System.Drawing.Color.Navy;
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.panel1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.flowLayoutPanel1, 0, 1);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(8);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 50F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(513, 291);
            this.tableLayoutPanel1.TabIndex = 7;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.Menu;
            this.panel1.Controls.Add(this.panel2);
            this.panel1.Controls.Add(this.fileLocTBox);
            this.panel1.Controls.Add(this.fileLocLbl);
            this.panel1.Controls.Add(this.updateChoiceLbl);
            this.panel1.Controls.Add(this.updateVerLbl);
            this.panel1.Controls.Add(this.updateTxtLbl);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(8, 8);
            this.panel1.Margin = new System.Windows.Forms.Padding(8, 8, 8, 5);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(497, 228);
            this.panel1.TabIndex = 2;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.installNowBtn);
            this.panel2.Controls.Add(this.noDLRadioBtn);
            this.panel2.Controls.Add(this.nowRadioBtn);
            this.panel2.Location = new System.Drawing.Point(18, 59);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(202, 92);
            this.panel2.TabIndex = 6;
            // 
            // installNowBtn
            // 
            this.installNowBtn.AutoSize = true;
            this.installNowBtn.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.25F);
            this.installNowBtn.Location = new System.Drawing.Point(9, 32);
            this.installNowBtn.Name = "installNowBtn";
            this.installNowBtn.Size = new System.Drawing.Size(180, 20);
            this.installNowBtn.TabIndex = 3;
            this.installNowBtn.TabStop = true;
            this.installNowBtn.Text = "Download and Install Now";
            this.installNowBtn.UseVisualStyleBackColor = true;
            // 
            // noDLRadioBtn
            // 
            this.noDLRadioBtn.AutoSize = true;
            this.noDLRadioBtn.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.25F);
            this.noDLRadioBtn.Location = new System.Drawing.Point(9, 55);
            this.noDLRadioBtn.Name = "noDLRadioBtn";
            this.noDLRadioBtn.Size = new System.Drawing.Size(132, 20);
            this.noDLRadioBtn.TabIndex = 2;
            this.noDLRadioBtn.TabStop = true;
            this.noDLRadioBtn.Text = "Do Not Download";
            this.noDLRadioBtn.UseVisualStyleBackColor = true;
            // 
            // nowRadioBtn
            // 
            this.nowRadioBtn.AutoSize = true;
            this.nowRadioBtn.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.25F);
            this.nowRadioBtn.Location = new System.Drawing.Point(9, 10);
            this.nowRadioBtn.Name = "nowRadioBtn";
            this.nowRadioBtn.Size = new System.Drawing.Size(117, 20);
            this.nowRadioBtn.TabIndex = 0;
            this.nowRadioBtn.TabStop = true;
            this.nowRadioBtn.Text = "Download Now";
            this.nowRadioBtn.UseVisualStyleBackColor = true;
            // 
            // fileLocTBox
            // 
            this.fileLocTBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.25F);
            this.fileLocTBox.Location = new System.Drawing.Point(18, 187);
            this.fileLocTBox.Name = "fileLocTBox";
            this.fileLocTBox.ReadOnly = true;
            this.fileLocTBox.Size = new System.Drawing.Size(464, 21);
            this.fileLocTBox.TabIndex = 5;
            this.fileLocTBox.Text = "C:\\BMDS250\\Temp\\filename.zip";
            // 
            // fileLocLbl
            // 
            this.fileLocLbl.AutoSize = true;
            this.fileLocLbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.25F);
            this.fileLocLbl.Location = new System.Drawing.Point(15, 168);
            this.fileLocLbl.Name = "fileLocLbl";
            this.fileLocLbl.Size = new System.Drawing.Size(121, 16);
            this.fileLocLbl.TabIndex = 4;
            this.fileLocLbl.Text = "Install File Location";
            // 
            // updateChoiceLbl
            // 
            this.updateChoiceLbl.AutoSize = true;
            this.updateChoiceLbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.25F);
            this.updateChoiceLbl.Location = new System.Drawing.Point(24, 40);
            this.updateChoiceLbl.Name = "updateChoiceLbl";
            this.updateChoiceLbl.Size = new System.Drawing.Size(259, 16);
            this.updateChoiceLbl.TabIndex = 2;
            this.updateChoiceLbl.Text = "Do you want to download the new version?";
            // 
            // updateVerLbl
            // 
            this.updateVerLbl.AutoSize = true;
            this.updateVerLbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.25F);
            this.updateVerLbl.Location = new System.Drawing.Point(288, 14);
            this.updateVerLbl.Name = "updateVerLbl";
            this.updateVerLbl.Size = new System.Drawing.Size(64, 16);
            this.updateVerLbl.TabIndex = 1;
            this.updateVerLbl.Text = "Version #";
            // 
            // updateTxtLbl
            // 
            this.updateTxtLbl.AutoSize = true;
            this.updateTxtLbl.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.25F);
            this.updateTxtLbl.Location = new System.Drawing.Point(24, 14);
            this.updateTxtLbl.Name = "updateTxtLbl";
            this.updateTxtLbl.Size = new System.Drawing.Size(267, 16);
            this.updateTxtLbl.TabIndex = 0;
            this.updateTxtLbl.Text = "A new version of BMDS is available:  BMDS";
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Controls.Add(this.okBtn);
            this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanel1.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(3, 244);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Padding = new System.Windows.Forms.Padding(4);
            this.flowLayoutPanel1.Size = new System.Drawing.Size(507, 44);
            this.flowLayoutPanel1.TabIndex = 3;
            // 
            // okBtn
            // 
            this.okBtn.BackColor = System.Drawing.Color.Transparent;
            this.okBtn.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("okBtn.BackgroundImage")));
            this.okBtn.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.okBtn.FlatAppearance.BorderSize = 0;
            this.okBtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.okBtn.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.okBtn.Location = new System.Drawing.Point(409, 4);
            this.okBtn.Margin = new System.Windows.Forms.Padding(2, 0, 0, 0);
            this.okBtn.Name = "okBtn";
            this.okBtn.Size = new System.Drawing.Size(90, 38);
            this.okBtn.TabIndex = 2;
            this.okBtn.Text = "Ok";
            this.okBtn.UseVisualStyleBackColor = false;
            this.okBtn.Click += new System.EventHandler(this.okBtn_Click);
            // 
            // NotifyUpdate
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(513, 291);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "NotifyUpdate";
            this.Text = "Update Notification";
            this.tableLayoutPanel1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.Button okBtn;
        private System.Windows.Forms.Label updateChoiceLbl;
        private System.Windows.Forms.Label updateVerLbl;
        private System.Windows.Forms.Label updateTxtLbl;
        private System.Windows.Forms.TextBox fileLocTBox;
        private System.Windows.Forms.Label fileLocLbl;
        private System.Windows.Forms.RadioButton nowRadioBtn;
        private System.Windows.Forms.RadioButton noDLRadioBtn;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.RadioButton installNowBtn;
    }
}
