namespace DataLoggerForms
{
    partial class USBSync
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.GroupBox gbxUSB;
        private System.Windows.Forms.ListView lvwUSB;
        private System.Windows.Forms.ColumnHeader Drive;
        private System.Windows.Forms.ColumnHeader ID;
        private System.Windows.Forms.ColumnHeader Name_;
        private System.Windows.Forms.ListView lvwLog;
        private System.Windows.Forms.ColumnHeader flname;
        private System.Windows.Forms.ColumnHeader MachineT;
        private System.Windows.Forms.ColumnHeader Serial;
        private System.Windows.Forms.ColumnHeader Date;
        private System.Windows.Forms.Button btnSync;
        private System.Windows.Forms.GroupBox gbxFiles;
        private System.Windows.Forms.ColumnHeader model;
        private System.Windows.Forms.CheckBox cbxDelete;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripProgressBar pgbSync;
        private System.Windows.Forms.ToolStripStatusLabel lblStatus;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage USBtab;
        private System.Windows.Forms.TabPage Filetab;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.TextBox tbxFolderPath;
        private System.Windows.Forms.Label label1;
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(USBSync));
            this.gbxUSB = new System.Windows.Forms.GroupBox();
            this.lvwUSB = new System.Windows.Forms.ListView();
            this.Drive = new System.Windows.Forms.ColumnHeader();
            this.ID = new System.Windows.Forms.ColumnHeader();
            this.Name_ = new System.Windows.Forms.ColumnHeader();
            this.lvwLog = new System.Windows.Forms.ListView();
            this.flname = new System.Windows.Forms.ColumnHeader();
            this.MachineT = new System.Windows.Forms.ColumnHeader();
            this.Serial = new System.Windows.Forms.ColumnHeader();
            this.Date = new System.Windows.Forms.ColumnHeader();
            this.model = new System.Windows.Forms.ColumnHeader();
            this.btnSync = new System.Windows.Forms.Button();
            this.gbxFiles = new System.Windows.Forms.GroupBox();
            this.cbxDelete = new System.Windows.Forms.CheckBox();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.pgbSync = new System.Windows.Forms.ToolStripProgressBar();
            this.lblStatus = new System.Windows.Forms.ToolStripStatusLabel();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.USBtab = new System.Windows.Forms.TabPage();
            this.Filetab = new System.Windows.Forms.TabPage();
            this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            this.tbxFolderPath = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.button1 = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.gbxUSB.SuspendLayout();
            this.gbxFiles.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.USBtab.SuspendLayout();
            this.Filetab.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbxUSB
            // 
            this.gbxUSB.Controls.Add(this.lvwUSB);
            this.gbxUSB.Location = new System.Drawing.Point(6, 6);
            this.gbxUSB.Name = "gbxUSB";
            this.gbxUSB.Size = new System.Drawing.Size(627, 228);
            this.gbxUSB.TabIndex = 6;
            this.gbxUSB.TabStop = false;
            this.gbxUSB.Text = "USB Disk";
            // 
            // lvwUSB
            // 
            this.lvwUSB.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.Drive,
            this.ID,
            this.Name_});
            this.lvwUSB.FullRowSelect = true;
            this.lvwUSB.HideSelection = false;
            this.lvwUSB.Location = new System.Drawing.Point(18, 19);
            this.lvwUSB.Name = "lvwUSB";
            this.lvwUSB.Size = new System.Drawing.Size(591, 187);
            this.lvwUSB.TabIndex = 5;
            this.lvwUSB.UseCompatibleStateImageBehavior = false;
            this.lvwUSB.View = System.Windows.Forms.View.Details;
            this.lvwUSB.SelectedIndexChanged += new System.EventHandler(this.lvwUSB_SelectedIndexChanged);
            // 
            // Drive
            // 
            this.Drive.Text = "Drive";
            this.Drive.Width = 65;
            // 
            // ID
            // 
            this.ID.Text = "Serial";
            this.ID.Width = 212;
            // 
            // Name_
            // 
            this.Name_.Text = "Name";
            this.Name_.Width = 179;
            // 
            // lvwLog
            // 
            this.lvwLog.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.flname,
            this.MachineT,
            this.Serial,
            this.Date,
            this.model});
            this.lvwLog.Location = new System.Drawing.Point(18, 19);
            this.lvwLog.Name = "lvwLog";
            this.lvwLog.Size = new System.Drawing.Size(597, 222);
            this.lvwLog.TabIndex = 7;
            this.lvwLog.UseCompatibleStateImageBehavior = false;
            this.lvwLog.View = System.Windows.Forms.View.Details;
            // 
            // flname
            // 
            this.flname.Text = "File Name";
            this.flname.Width = 250;
            // 
            // MachineT
            // 
            this.MachineT.Text = "Machine Type";
            this.MachineT.Width = 91;
            // 
            // Serial
            // 
            this.Serial.Text = "Model";
            this.Serial.Width = 68;
            // 
            // Date
            // 
            this.Date.Text = "Serial";
            this.Date.Width = 67;
            // 
            // model
            // 
            this.model.Text = "Date";
            this.model.Width = 110;
            // 
            // btnSync
            // 
            this.btnSync.Enabled = false;
            this.btnSync.Location = new System.Drawing.Point(14, 572);
            this.btnSync.Name = "btnSync";
            this.btnSync.Size = new System.Drawing.Size(94, 23);
            this.btnSync.TabIndex = 8;
            this.btnSync.Text = "Sync Log Files";
            this.btnSync.UseVisualStyleBackColor = true;
            this.btnSync.Click += new System.EventHandler(this.btnSync_Click);
            this.btnSync.AutoEllipsis = true;
            // 
            // gbxFiles
            // 
            this.gbxFiles.Controls.Add(this.lvwLog);
            this.gbxFiles.Location = new System.Drawing.Point(18, 306);
            this.gbxFiles.Name = "gbxFiles";
            this.gbxFiles.Size = new System.Drawing.Size(641, 251);
            this.gbxFiles.TabIndex = 9;
            this.gbxFiles.TabStop = false;
            this.gbxFiles.Text = "Log Files Found";
            // 
            // cbxDelete
            // 
            this.cbxDelete.AutoSize = true;
            this.cbxDelete.Location = new System.Drawing.Point(114, 578);
            this.cbxDelete.Name = "cbxDelete";
            this.cbxDelete.Size = new System.Drawing.Size(125, 17);
            this.cbxDelete.TabIndex = 11;
            this.cbxDelete.Text = "Delete when Synced";
            this.cbxDelete.UseVisualStyleBackColor = true;
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.pgbSync,
            this.lblStatus});
            this.statusStrip1.Location = new System.Drawing.Point(0, 602);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(682, 22);
            this.statusStrip1.TabIndex = 12;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // pgbSync
            // 
            this.pgbSync.Name = "pgbSync";
            this.pgbSync.Size = new System.Drawing.Size(100, 16);
            this.pgbSync.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            this.pgbSync.Visible = false;
            // 
            // lblStatus
            // 
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(118, 17);
            this.lblStatus.Text = "toolStripStatusLabel1";
            this.lblStatus.Visible = false;
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.USBtab);
            this.tabControl1.Controls.Add(this.Filetab);
            this.tabControl1.Location = new System.Drawing.Point(14, 20);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(649, 271);
            this.tabControl1.TabIndex = 13;
            // 
            // USBtab
            // 
            this.USBtab.Controls.Add(this.gbxUSB);
            this.USBtab.Location = new System.Drawing.Point(4, 22);
            this.USBtab.Name = "USBtab";
            this.USBtab.Padding = new System.Windows.Forms.Padding(3);
            this.USBtab.Size = new System.Drawing.Size(641, 245);
            this.USBtab.TabIndex = 0;
            this.USBtab.Text = "Sync from USB";
            this.USBtab.UseVisualStyleBackColor = true;
            // 
            // Filetab
            // 
            this.Filetab.Controls.Add(this.groupBox1);
            this.Filetab.Location = new System.Drawing.Point(4, 22);
            this.Filetab.Name = "Filetab";
            this.Filetab.Padding = new System.Windows.Forms.Padding(3);
            this.Filetab.Size = new System.Drawing.Size(641, 245);
            this.Filetab.TabIndex = 1;
            this.Filetab.Text = "Sync from Folder";
            this.Filetab.UseVisualStyleBackColor = true;
            // 
            // tbxFolderPath
            // 
            this.tbxFolderPath.Enabled = false;
            this.tbxFolderPath.Location = new System.Drawing.Point(13, 37);
            this.tbxFolderPath.Name = "tbxFolderPath";
            this.tbxFolderPath.Size = new System.Drawing.Size(555, 20);
            this.tbxFolderPath.TabIndex = 11;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(10, 21);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(64, 13);
            this.label1.TabIndex = 12;
            this.label1.Text = "Folder Path";
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(574, 34);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(23, 23);
            this.button1.TabIndex = 13;
            this.button1.Text = "...";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            this.button1.AutoEllipsis = true;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.button1);
            this.groupBox1.Controls.Add(this.tbxFolderPath);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Location = new System.Drawing.Point(8, 6);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(607, 100);
            this.groupBox1.TabIndex = 14;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Folder";
            // 
            // USBSync
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(682, 624);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.gbxFiles);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.cbxDelete);
            this.Controls.Add(this.btnSync);
            this.Icon = global::DataLoggerForms.Properties.Resources.World_ORG_BLK;
            this.Name = "USBSync";
            this.Text = "USB Sync";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.USBSync_FormClosing);
            this.gbxUSB.ResumeLayout(false);
            this.gbxFiles.ResumeLayout(false);
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.tabControl1.ResumeLayout(false);
            this.USBtab.ResumeLayout(false);
            this.Filetab.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
