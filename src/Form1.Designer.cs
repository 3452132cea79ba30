namespace SoltaTia
{
    partial class Form1
    {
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
            this.lblDbNeworkLocation = new System.Windows.Forms.Label();
            this.txtDBLocation = new System.Windows.Forms.TextBox();
            this.btnDBBrowse = new System.Windows.Forms.Button();
            this.btnDBSave = new System.Windows.Forms.Button();
            this.DBFolderList = new System.Windows.Forms.ListBox();
            this.cmbAutoload = new System.Windows.Forms.ComboBox();
            this.gBoxAutoload = new System.Windows.Forms.GroupBox();
            this.chkAuto = new System.Windows.Forms.CheckBox();
            this.btnDBAuto = new System.Windows.Forms.Button();
            this.btnDBSaveNew = new System.Windows.Forms.Button();
            this.btnDBLoad = new System.Windows.Forms.Button();
            this.gBoxDBFolder = new System.Windows.Forms.GroupBox();
            this.btnRefreshFolder = new System.Windows.Forms.Button();
            this.grpFTP = new System.Windows.Forms.GroupBox();
            this.btnFTPConnect = new System.Windows.Forms.Button();
            this.txtFTPPassword = new System.Windows.Forms.TextBox();
            this.txtFTPUser = new System.Windows.Forms.TextBox();
            this.txtFTPHost = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.chkUseFTP = new System.Windows.Forms.CheckBox();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripftpStatus = new System.Windows.Forms.ToolStripStatusLabel();
            this.ftpProgressBar = new System.Windows.Forms.ToolStripProgressBar();
            this.btnPassword = new System.Windows.Forms.Button();
            this.gBoxAutoload.SuspendLayout();
            this.gBoxDBFolder.SuspendLayout();
            this.grpFTP.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblDbNeworkLocation
            // 
            this.lblDbNeworkLocation.AutoSize = true;
            this.lblDbNeworkLocation.Location = new System.Drawing.Point(12, 9);
            this.lblDbNeworkLocation.Name = "lblDbNeworkLocation";
            this.lblDbNeworkLocation.Size = new System.Drawing.Size(134, 13);
            this.lblDbNeworkLocation.TabIndex = 0;
            this.lblDbNeworkLocation.Text = "Database network location";
            // 
            // txtDBLocation
            // 
            this.txtDBLocation.Location = new System.Drawing.Point(21, 25);
            this.txtDBLocation.Name = "txtDBLocation";
            this.txtDBLocation.Size = new System.Drawing.Size(348, 20);
            this.txtDBLocation.TabIndex = 1;
            // 
            // btnDBBrowse
            // 
            this.btnDBBrowse.Location = new System.Drawing.Point(375, 23);
            this.btnDBBrowse.Name = "btnDBBrowse";
            this.btnDBBrowse.Size = new System.Drawing.Size(75, 23);
            this.btnDBBrowse.TabIndex = 2;
            this.btnDBBrowse.Text = "Browse";
            this.btnDBBrowse.UseVisualStyleBackColor = true;
            this.btnDBBrowse.Click += new System.EventHandler(this.btnDBBrowse_Click);
            // 
            // btnDBSave
            // 
            this.btnDBSave.Location = new System.Drawing.Point(144, 48);
            this.btnDBSave.Name = "btnDBSave";
            this.btnDBSave.Size = new System.Drawing.Size(75, 23);
            this.btnDBSave.TabIndex = 3;
            this.btnDBSave.Text = "Save";
            this.btnDBSave.UseVisualStyleBackColor = true;
            this.btnDBSave.Click += new System.EventHandler(this.btnDBSave_Click);
            // 
            // DBFolderList
            // 
            this.DBFolderList.FormattingEnabled = true;
            this.DBFolderList.HorizontalScrollbar = true;
            this.DBFolderList.Location = new System.Drawing.Point(6, 19);
            this.DBFolderList.Name = "DBFolderList";
            this.DBFolderList.Size = new System.Drawing.Size(132, 173);
            this.DBFolderList.TabIndex = 4;
            this.DBFolderList.SelectedIndexChanged += new System.EventHandler(this.DBFolderList_SelectedIndexChanged);
            // 
            // cmbAutoload
            // 
            this.cmbAutoload.FormattingEnabled = true;
            this.cmbAutoload.Location = new System.Drawing.Point(6, 19);
            this.cmbAutoload.Name = "cmbAutoload";
            this.cmbAutoload.Size = new System.Drawing.Size(132, 21);
            this.cmbAutoload.TabIndex = 6;
            // 
            // gBoxAutoload
            // 
            this.gBoxAutoload.Controls.Add(this.chkAuto);
            this.gBoxAutoload.Controls.Add(this.cmbAutoload);
            this.gBoxAutoload.Location = new System.Drawing.Point(15, 256);
            this.gBoxAutoload.Name = "gBoxAutoload";
            this.gBoxAutoload.Size = new System.Drawing.Size(253, 52);
            this.gBoxAutoload.TabIndex = 8;
            this.gBoxAutoload.TabStop = false;
            this.gBoxAutoload.Text = "Autoload Database";
            // 
            // chkAuto
            // 
            this.chkAuto.AutoSize = true;
            this.chkAuto.Location = new System.Drawing.Point(144, 22);
            this.chkAuto.Name = "chkAuto";
            this.chkAuto.Size = new System.Drawing.Size(104, 17);
            this.chkAuto.TabIndex = 7;
            this.chkAuto.Text = "Enable Autoload";
            this.chkAuto.UseVisualStyleBackColor = true;
            // 
            // btnDBAuto
            // 
            this.btnDBAuto.Location = new System.Drawing.Point(383, 274);
            this.btnDBAuto.Name = "btnDBAuto";
            this.btnDBAuto.Size = new System.Drawing.Size(75, 23);
            this.btnDBAuto.TabIndex = 8;
            this.btnDBAuto.Text = "Save";
            this.btnDBAuto.UseVisualStyleBackColor = true;
            this.btnDBAuto.Click += new System.EventHandler(this.btnDBAuto_Click);
            // 
            // btnDBSaveNew
            // 
            this.btnDBSaveNew.Location = new System.Drawing.Point(144, 77);
            this.btnDBSaveNew.Name = "btnDBSaveNew";
            this.btnDBSaveNew.Size = new System.Drawing.Size(75, 23);
            this.btnDBSaveNew.TabIndex = 9;
            this.btnDBSaveNew.Text = "Save New";
            this.btnDBSaveNew.UseVisualStyleBackColor = true;
            this.btnDBSaveNew.Click += new System.EventHandler(this.btnDBSaveNew_Click);
            // 
            // btnDBLoad
            // 
            this.btnDBLoad.Location = new System.Drawing.Point(144, 106);
            this.btnDBLoad.Name = "btnDBLoad";
            this.btnDBLoad.Size = new System.Drawing.Size(75, 23);
            this.btnDBLoad.TabIndex = 10;
            this.btnDBLoad.Text = "Load";
            this.btnDBLoad.UseVisualStyleBackColor = true;
            this.btnDBLoad.Click += new System.EventHandler(this.btnDBLoad_Click);
            // 
            // gBoxDBFolder
            // 
            this.gBoxDBFolder.Controls.Add(this.btnRefreshFolder);
            this.gBoxDBFolder.Controls.Add(this.DBFolderList);
            this.gBoxDBFolder.Controls.Add(this.btnDBLoad);
            this.gBoxDBFolder.Controls.Add(this.btnDBSave);
            this.gBoxDBFolder.Controls.Add(this.btnDBSaveNew);
            this.gBoxDBFolder.Location = new System.Drawing.Point(15, 54);
            this.gBoxDBFolder.Name = "gBoxDBFolder";
            this.gBoxDBFolder.Size = new System.Drawing.Size(248, 196);
            this.gBoxDBFolder.TabIndex = 11;
            this.gBoxDBFolder.TabStop = false;
            this.gBoxDBFolder.Text = "Database Folder List";
            // 
            // btnRefreshFolder
            // 
            this.btnRefreshFolder.Location = new System.Drawing.Point(144, 19);
            this.btnRefreshFolder.Name = "btnRefreshFolder";
            this.btnRefreshFolder.Size = new System.Drawing.Size(75, 23);
            this.btnRefreshFolder.TabIndex = 11;
            this.btnRefreshFolder.Text = "Refresh";
            this.btnRefreshFolder.UseVisualStyleBackColor = true;
            this.btnRefreshFolder.Click += new System.EventHandler(this.btnRefreshFolder_Click);
            // 
            // grpFTP
            // 
            this.grpFTP.Controls.Add(this.btnFTPConnect);
            this.grpFTP.Controls.Add(this.txtFTPPassword);
            this.grpFTP.Controls.Add(this.txtFTPUser);
            this.grpFTP.Controls.Add(this.txtFTPHost);
            this.grpFTP.Controls.Add(this.label5);
            this.grpFTP.Controls.Add(this.label4);
            this.grpFTP.Controls.Add(this.label2);
            this.grpFTP.Enabled = false;
            this.grpFTP.Location = new System.Drawing.Point(269, 77);
            this.grpFTP.Name = "grpFTP";
            this.grpFTP.Size = new System.Drawing.Size(189, 173);
            this.grpFTP.TabIndex = 12;
            this.grpFTP.TabStop = false;
            this.grpFTP.Text = "FTP Configuration";
            // 
            // btnFTPConnect
            // 
            this.btnFTPConnect.Location = new System.Drawing.Point(52, 136);
            this.btnFTPConnect.Name = "btnFTPConnect";
            this.btnFTPConnect.Size = new System.Drawing.Size(75, 23);
            this.btnFTPConnect.TabIndex = 8;
            this.btnFTPConnect.Text = "Connect";
            this.btnFTPConnect.UseVisualStyleBackColor = true;
            this.btnFTPConnect.Click += new System.EventHandler(this.btnFTPConnect_Click);
            // 
            // txtFTPPassword
            // 
            this.txtFTPPassword.Location = new System.Drawing.Point(12, 110);
            this.txtFTPPassword.Name = "txtFTPPassword";
            this.txtFTPPassword.Size = new System.Drawing.Size(88, 20);
            this.txtFTPPassword.TabIndex = 7;
            // 
            // txtFTPUser
            // 
            this.txtFTPUser.Location = new System.Drawing.Point(12, 71);
            this.txtFTPUser.Name = "txtFTPUser";
            this.txtFTPUser.Size = new System.Drawing.Size(88, 20);
            this.txtFTPUser.TabIndex = 6;
            // 
            // txtFTPHost
            // 
            this.txtFTPHost.Location = new System.Drawing.Point(12, 32);
            this.txtFTPHost.Name = "txtFTPHost";
            this.txtFTPHost.Size = new System.Drawing.Size(171, 20);
            this.txtFTPHost.TabIndex = 4;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(6, 55);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(55, 13);
            this.label5.TabIndex = 3;
            this.label5.Text = "Username";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(6, 94);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(53, 13);
            this.label4.TabIndex = 2;
            this.label4.Text = "Password";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(6, 16);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(76, 13);
            this.label2.TabIndex = 0;
            this.label2.Text = "Host:port/path";
            // 
            // chkUseFTP
            // 
            this.chkUseFTP.AutoSize = true;
            this.chkUseFTP.Location = new System.Drawing.Point(278, 54);
            this.chkUseFTP.Name = "chkUseFTP";
            this.chkUseFTP.Size = new System.Drawing.Size(112, 17);
            this.chkUseFTP.TabIndex = 13;
            this.chkUseFTP.Text = "Use FTP Location";
            this.chkUseFTP.UseVisualStyleBackColor = true;
            this.chkUseFTP.CheckedChanged += new System.EventHandler(this.chkUseFTP_CheckedChanged);
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel1,
            this.toolStripftpStatus,
            this.ftpProgressBar});
            this.statusStrip1.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.statusStrip1.Location = new System.Drawing.Point(0, 309);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(470, 22);
            this.statusStrip1.SizingGrip = false;
            this.statusStrip1.TabIndex = 14;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Size = new System.Drawing.Size(65, 17);
            this.toolStripStatusLabel1.Text = "FTP Status:";
            // 
            // toolStripftpStatus
            // 
            this.toolStripftpStatus.Name = "toolStripftpStatus";
            this.toolStripftpStatus.Size = new System.Drawing.Size(0, 17);
            // 
            // ftpProgressBar
            // 
            this.ftpProgressBar.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.ftpProgressBar.MarqueeAnimationSpeed = 1;
            this.ftpProgressBar.Name = "ftpProgressBar";
            this.ftpProgressBar.Size = new System.Drawing.Size(100, 16);
            this.ftpProgressBar.Step = 4;
            this.ftpProgressBar.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            // 
            // btnPassword
            // 
            this.btnPassword.Location = new System.Drawing.Point(281, 274);
            this.btnPassword.Name = "btnPassword";
            this.btnPassword.Size = new System.Drawing.Size(96, 23);
            this.btnPassword.TabIndex = 15;
            this.btnPassword.Text = "Set Password";
            this.btnPassword.UseVisualStyleBackColor = true;
            this.btnPassword.Click += new System.EventHandler(this.btnPassword_Click);
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(470, 331);
            this.Controls.Add(this.btnPassword);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.chkUseFTP);
            this.Controls.Add(this.grpFTP);
            this.Controls.Add(this.btnDBAuto);
            this.Controls.Add(this.gBoxDBFolder);
            this.Controls.Add(this.gBoxAutoload);
            this.Controls.Add(this.btnDBBrowse);
            this.Controls.Add(this.txtDBLocation);
            this.Controls.Add(this.lblDbNeworkLocation);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "Form1";
            this.Text = "SiteSyncSetup";
            this.Load += new System.EventHandler(this.Form1_Load);
            this.gBoxAutoload.ResumeLayout(false);
            this.gBoxAutoload.PerformLayout();
            this.gBoxDBFolder.ResumeLayout(false);
            this.grpFTP.ResumeLayout(false);
            this.grpFTP.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lblDbNeworkLocation;
        private System.Windows.Forms.TextBox txtDBLocation;
        private System.Windows.Forms.Button btnDBBrowse;
        private System.Windows.Forms.Button btnDBSave;
        private System.Windows.Forms.ListBox DBFolderList;
        private System.Windows.Forms.ComboBox cmbAutoload;
        private System.Windows.Forms.GroupBox gBoxAutoload;
        private System.Windows.Forms.Button btnDBAuto;
        private System.Windows.Forms.CheckBox chkAuto;
        private System.Windows.Forms.Button btnDBSaveNew;
        private System.Windows.Forms.Button btnDBLoad;
        private System.Windows.Forms.GroupBox gBoxDBFolder;
        private System.Windows.Forms.GroupBox grpFTP;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txtFTPPassword;
        private System.Windows.Forms.TextBox txtFTPUser;
        private System.Windows.Forms.TextBox txtFTPHost;
        private System.Windows.Forms.Button btnFTPConnect;
        private System.Windows.Forms.CheckBox chkUseFTP;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
        private System.Windows.Forms.ToolStripStatusLabel toolStripftpStatus;
        private System.Windows.Forms.ToolStripProgressBar ftpProgressBar;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.Button btnRefreshFolder;
        private System.Windows.Forms.Button btnPassword;
    }
}
