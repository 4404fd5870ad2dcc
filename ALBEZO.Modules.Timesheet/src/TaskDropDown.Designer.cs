namespace ALBEZO.Modules.Timesheet
{
    partial class TaskDropDown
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

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this._listBox = new System.Windows.Forms.ListBox();
            this._txtSearchTaskName = new System.Windows.Forms.TextBox();
            this._rbAll = new System.Windows.Forms.RadioButton();
            this._rbRecent = new System.Windows.Forms.RadioButton();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.panel1 = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // _listBox
            // 
            this._listBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this._listBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._listBox.FormattingEnabled = true;
            this._listBox.Location = new System.Drawing.Point(0, 52);
            this._listBox.Name = "_listBox";
            this._listBox.Size = new System.Drawing.Size(223, 78);
            this._listBox.TabIndex = 1;
            this._listBox.MouseClick += new System.Windows.Forms.MouseEventHandler(this._listBox_MouseClick);
            this._listBox.VisibleChanged += new System.EventHandler(this._listBox_VisibleChanged);
            this._listBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this._listBox_KeyDown);
            this._listBox.MouseMove += new System.Windows.Forms.MouseEventHandler(this._listBox_MouseMove);
            // 
            // _txtSearchTaskName
            // 
            this._txtSearchTaskName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this._txtSearchTaskName.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._txtSearchTaskName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this._txtSearchTaskName.Location = new System.Drawing.Point(21, 3);
            this._txtSearchTaskName.Margin = new System.Windows.Forms.Padding(0, 5, 0, 0);
            this._txtSearchTaskName.Name = "_txtSearchTaskName";
            this._txtSearchTaskName.Size = new System.Drawing.Size(194, 13);
            this._txtSearchTaskName.TabIndex = 2;
            this._txtSearchTaskName.Text = "search";
            this._txtSearchTaskName.Enter += new System.EventHandler(this._txtSearchTaskName_Enter);
            // 
            // _rbAll
            // 
            this._rbAll.Appearance = System.Windows.Forms.Appearance.Button;
            this._rbAll.Checked = true;
            this._rbAll.Location = new System.Drawing.Point(91, 0);
            this._rbAll.Name = "_rbAll";
            this._rbAll.Size = new System.Drawing.Size(59, 20);
            this._rbAll.TabIndex = 8;
            this._rbAll.TabStop = true;
            this._rbAll.Text = "All tasks";
            this._rbAll.UseVisualStyleBackColor = true;
            this._rbAll.CheckedChanged += new System.EventHandler(this.TaskFilter_CheckedChanged);
            // 
            // _rbRecent
            // 
            this._rbRecent.Appearance = System.Windows.Forms.Appearance.Button;
            this._rbRecent.Location = new System.Drawing.Point(0, 0);
            this._rbRecent.Name = "_rbRecent";
            this._rbRecent.Size = new System.Drawing.Size(85, 20);
            this._rbRecent.TabIndex = 9;
            this._rbRecent.Text = "Favorite tasks";
            this._rbRecent.UseVisualStyleBackColor = true;
            this._rbRecent.CheckedChanged += new System.EventHandler(this.TaskFilter_CheckedChanged);
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.SystemColors.Window;
            this.pictureBox1.Dock = System.Windows.Forms.DockStyle.Left;
            this.pictureBox1.Image = global::ALBEZO.Modules.Timesheet.Properties.Resources.search;
            this.pictureBox1.Location = new System.Drawing.Point(0, 0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(20, 20);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBox1.TabIndex = 10;
            this.pictureBox1.TabStop = false;
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.BackColor = System.Drawing.SystemColors.Window;
            this.panel1.Controls.Add(this._txtSearchTaskName);
            this.panel1.Controls.Add(this.pictureBox1);
            this.panel1.Location = new System.Drawing.Point(3, 26);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(217, 20);
            this.panel1.TabIndex = 11;
            // 
            // TaskDropDown
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this._rbRecent);
            this.Controls.Add(this._rbAll);
            this.Controls.Add(this._listBox);
            this.Name = "TaskDropDown";
            this.Size = new System.Drawing.Size(223, 130);
            this.VisibleChanged += new System.EventHandler(this.TaskDropDown_VisibleChanged);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ListBox _listBox;
        private System.Windows.Forms.TextBox _txtSearchTaskName;
        private System.Windows.Forms.RadioButton _rbAll;
        private System.Windows.Forms.RadioButton _rbRecent;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Panel panel1;
    }
}
