namespace peltezo
{
	partial class FormSetup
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

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.cbInterface = new System.Windows.Forms.ComboBox();
			this.lblInterface = new System.Windows.Forms.Label();
			this.lblPort = new System.Windows.Forms.Label();
			this.cbPort = new System.Windows.Forms.ComboBox();
			this.groupBoxInterface = new System.Windows.Forms.GroupBox();
			this.label3 = new System.Windows.Forms.Label();
			this.radBtnBR9 = new System.Windows.Forms.RadioButton();
			this.radBtnBR1 = new System.Windows.Forms.RadioButton();
			this.label1 = new System.Windows.Forms.Label();
			this.btnChkConnection = new System.Windows.Forms.Button();
			this.txtModuleType = new System.Windows.Forms.TextBox();
			this.lblModuleType = new System.Windows.Forms.Label();
			this.groupBoxProgram = new System.Windows.Forms.GroupBox();
			this.lblFactoryVersion = new System.Windows.Forms.Label();
			this.lblPreviousVersion = new System.Windows.Forms.Label();
			this.btnFactoryVersion = new System.Windows.Forms.Button();
			this.btnPreviousVersion = new System.Windows.Forms.Button();
			this.txtFactoryVersion = new System.Windows.Forms.TextBox();
			this.txtPreviousVersion = new System.Windows.Forms.TextBox();
			this.btnEraseFlash = new System.Windows.Forms.Button();
			this.btnProgramFlash = new System.Windows.Forms.Button();
			this.btnCurrentVersion = new System.Windows.Forms.Button();
			this.btnSB = new System.Windows.Forms.Button();
			this.lblSb = new System.Windows.Forms.Label();
			this.lblCurrentVersion = new System.Windows.Forms.Label();
			this.txtCurrentVersion = new System.Windows.Forms.TextBox();
			this.txtSB = new System.Windows.Forms.TextBox();
			this.toolTip = new System.Windows.Forms.ToolTip(this.components);
			this.txtMacAddress = new System.Windows.Forms.TextBox();
			this.lblMacAddress = new System.Windows.Forms.Label();
			this.groupBoxModule = new System.Windows.Forms.GroupBox();
			this.radBtnAll = new System.Windows.Forms.RadioButton();
			this.radBtnOne = new System.Windows.Forms.RadioButton();
			this.groupBoxInterface.SuspendLayout();
			this.groupBoxProgram.SuspendLayout();
			this.groupBoxModule.SuspendLayout();
			this.SuspendLayout();
			// 
			// cbInterface
			// 
			this.cbInterface.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbInterface.FormattingEnabled = true;
			this.cbInterface.Items.AddRange(new object[] {
            "UART",
            "SPI"});
			this.cbInterface.Location = new System.Drawing.Point(141, 26);
			this.cbInterface.Name = "cbInterface";
			this.cbInterface.Size = new System.Drawing.Size(140, 21);
			this.cbInterface.TabIndex = 1;
			this.cbInterface.SelectedIndexChanged += new System.EventHandler(this.cbInterface_SelectedIndexChanged);
			// 
			// lblInterface
			// 
			this.lblInterface.AutoSize = true;
			this.lblInterface.Location = new System.Drawing.Point(4, 29);
			this.lblInterface.Name = "lblInterface";
			this.lblInterface.Size = new System.Drawing.Size(113, 13);
			this.lblInterface.TabIndex = 0;
			this.lblInterface.Text = "1. Select Interface";
			// 
			// lblPort
			// 
			this.lblPort.AutoSize = true;
			this.lblPort.Location = new System.Drawing.Point(4, 56);
			this.lblPort.Name = "lblPort";
			this.lblPort.Size = new System.Drawing.Size(119, 13);
			this.lblPort.TabIndex = 3;
			this.lblPort.Text = "2. Select UART Port";
			// 
			// cbPort
			// 
			this.cbPort.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbPort.FormattingEnabled = true;
			this.cbPort.Location = new System.Drawing.Point(141, 53);
			this.cbPort.Name = "cbPort";
			this.cbPort.Size = new System.Drawing.Size(140, 21);
			this.cbPort.TabIndex = 2;
			this.cbPort.SelectedIndexChanged += new System.EventHandler(this.cbPort_SelectedIndexChanged);
			// 
			// groupBoxInterface
			// 
			this.groupBoxInterface.AutoSize = true;
			this.groupBoxInterface.Controls.Add(this.label3);
			this.groupBoxInterface.Controls.Add(this.radBtnBR9);
			this.groupBoxInterface.Controls.Add(this.radBtnBR1);
			this.groupBoxInterface.Controls.Add(this.label1);
			this.groupBoxInterface.Controls.Add(this.btnChkConnection);
			this.groupBoxInterface.Controls.Add(this.cbInterface);
			this.groupBoxInterface.Controls.Add(this.lblPort);
			this.groupBoxInterface.Controls.Add(this.lblInterface);
			this.groupBoxInterface.Controls.Add(this.cbPort);
			this.groupBoxInterface.ForeColor = System.Drawing.SystemColors.ControlText;
			this.groupBoxInterface.Location = new System.Drawing.Point(9, 6);
			this.groupBoxInterface.Margin = new System.Windows.Forms.Padding(3, 3, 3, 1);
			this.groupBoxInterface.Name = "groupBoxInterface";
			this.groupBoxInterface.Size = new System.Drawing.Size(292, 148);
			this.groupBoxInterface.TabIndex = 0;
			this.groupBoxInterface.TabStop = false;
			this.groupBoxInterface.Text = "Check Connection";
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(4, 84);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(120, 13);
			this.label3.TabIndex = 27;
			this.label3.Text = "3. Select Baud Rate";
			this.label3.Click += new System.EventHandler(this.label3_Click);
			// 
			// radBtnBR9
			// 
			this.radBtnBR9.AutoSize = true;
			this.radBtnBR9.Enabled = false;
			this.radBtnBR9.Location = new System.Drawing.Point(214, 82);
			this.radBtnBR9.Name = "radBtnBR9";
			this.radBtnBR9.Size = new System.Drawing.Size(67, 17);
			this.radBtnBR9.TabIndex = 26;
			this.radBtnBR9.Text = "921600";
			this.radBtnBR9.UseVisualStyleBackColor = true;
			this.radBtnBR9.CheckedChanged += new System.EventHandler(this.radioBRate_Changed);
			// 
			// radBtnBR1
			// 
			this.radBtnBR1.AutoSize = true;
			this.radBtnBR1.Checked = true;
			this.radBtnBR1.Enabled = false;
			this.radBtnBR1.Location = new System.Drawing.Point(141, 82);
			this.radBtnBR1.Name = "radBtnBR1";
			this.radBtnBR1.Size = new System.Drawing.Size(67, 17);
			this.radBtnBR1.TabIndex = 25;
			this.radBtnBR1.TabStop = true;
			this.radBtnBR1.Text = "115200";
			this.radBtnBR1.UseVisualStyleBackColor = true;
			this.radBtnBR1.CheckedChanged += new System.EventHandler(this.radioBRate_Changed);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(3, 110);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(126, 13);
			this.label1.TabIndex = 5;
			this.label1.Text = "4. Check Connection";
			// 
			// btnChkConnection
			// 
			this.btnChkConnection.Enabled = false;
			this.btnChkConnection.ForeColor = System.Drawing.Color.Black;
			this.btnChkConnection.Location = new System.Drawing.Point(141, 105);
			this.btnChkConnection.Name = "btnChkConnection";
			this.btnChkConnection.Size = new System.Drawing.Size(140, 23);
			this.btnChkConnection.TabIndex = 3;
			this.btnChkConnection.Text = "Check Connection";
			this.btnChkConnection.UseVisualStyleBackColor = true;
			this.btnChkConnection.Click += new System.EventHandler(this.btnCheckConnection_Click);
			// 
			// txtModuleType
			// 
			this.txtModuleType.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.txtModuleType.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtModuleType.Location = new System.Drawing.Point(139, 21);
			this.txtModuleType.Name = "txtModuleType";
			this.txtModuleType.ReadOnly = true;
			this.txtModuleType.Size = new System.Drawing.Size(141, 21);
			this.txtModuleType.TabIndex = 29;
			this.txtModuleType.TabStop = false;
			// 
			// lblModuleType
			// 
			this.lblModuleType.AutoSize = true;
			this.lblModuleType.Location = new System.Drawing.Point(5, 27);
			this.lblModuleType.Name = "lblModuleType";
			this.lblModuleType.Size = new System.Drawing.Size(88, 13);
			this.lblModuleType.TabIndex = 28;
			this.lblModuleType.Text = "Module Type: ";
			// 
			// groupBoxProgram
			// 
			this.groupBoxProgram.AutoSize = true;
			this.groupBoxProgram.Controls.Add(this.radBtnAll);
			this.groupBoxProgram.Controls.Add(this.radBtnOne);
			this.groupBoxProgram.Controls.Add(this.lblFactoryVersion);
			this.groupBoxProgram.Controls.Add(this.lblPreviousVersion);
			this.groupBoxProgram.Controls.Add(this.btnFactoryVersion);
			this.groupBoxProgram.Controls.Add(this.btnPreviousVersion);
			this.groupBoxProgram.Controls.Add(this.txtFactoryVersion);
			this.groupBoxProgram.Controls.Add(this.txtPreviousVersion);
			this.groupBoxProgram.Controls.Add(this.btnEraseFlash);
			this.groupBoxProgram.Controls.Add(this.btnProgramFlash);
			this.groupBoxProgram.Controls.Add(this.btnCurrentVersion);
			this.groupBoxProgram.Controls.Add(this.btnSB);
			this.groupBoxProgram.Controls.Add(this.lblSb);
			this.groupBoxProgram.Controls.Add(this.lblCurrentVersion);
			this.groupBoxProgram.Controls.Add(this.txtCurrentVersion);
			this.groupBoxProgram.Controls.Add(this.txtSB);
			this.groupBoxProgram.ForeColor = System.Drawing.SystemColors.ControlText;
			this.groupBoxProgram.Location = new System.Drawing.Point(310, 6);
			this.groupBoxProgram.Name = "groupBoxProgram";
			this.groupBoxProgram.Size = new System.Drawing.Size(378, 237);
			this.groupBoxProgram.TabIndex = 1;
			this.groupBoxProgram.TabStop = false;
			this.groupBoxProgram.Text = "Program Board";
			// 
			// lblFactoryVersion
			// 
			this.lblFactoryVersion.Location = new System.Drawing.Point(3, 147);
			this.lblFactoryVersion.MaximumSize = new System.Drawing.Size(400, 20);
			this.lblFactoryVersion.Name = "lblFactoryVersion";
			this.lblFactoryVersion.Size = new System.Drawing.Size(123, 20);
			this.lblFactoryVersion.TabIndex = 30;
			this.lblFactoryVersion.Text = "Factory FW Version";
			// 
			// lblPreviousVersion
			// 
			this.lblPreviousVersion.Location = new System.Drawing.Point(3, 120);
			this.lblPreviousVersion.MaximumSize = new System.Drawing.Size(400, 20);
			this.lblPreviousVersion.Name = "lblPreviousVersion";
			this.lblPreviousVersion.Size = new System.Drawing.Size(133, 20);
			this.lblPreviousVersion.TabIndex = 29;
			this.lblPreviousVersion.Text = "Previous FW Version";
			// 
			// btnFactoryVersion
			// 
			this.btnFactoryVersion.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
			this.btnFactoryVersion.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnFactoryVersion.Enabled = false;
			this.btnFactoryVersion.Location = new System.Drawing.Point(341, 142);
			this.btnFactoryVersion.Name = "btnFactoryVersion";
			this.btnFactoryVersion.Size = new System.Drawing.Size(30, 23);
			this.btnFactoryVersion.TabIndex = 28;
			this.btnFactoryVersion.Text = "...";
			this.btnFactoryVersion.UseVisualStyleBackColor = true;
			this.btnFactoryVersion.Click += new System.EventHandler(this.btnFactoryVersion_Click);
			// 
			// btnPreviousVersion
			// 
			this.btnPreviousVersion.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
			this.btnPreviousVersion.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnPreviousVersion.Enabled = false;
			this.btnPreviousVersion.Location = new System.Drawing.Point(341, 115);
			this.btnPreviousVersion.Name = "btnPreviousVersion";
			this.btnPreviousVersion.Size = new System.Drawing.Size(30, 23);
			this.btnPreviousVersion.TabIndex = 27;
			this.btnPreviousVersion.Text = "...";
			this.btnPreviousVersion.UseVisualStyleBackColor = true;
			this.btnPreviousVersion.Click += new System.EventHandler(this.btnPreviousVersion_Click);
			// 
			// txtFactoryVersion
			// 
			this.txtFactoryVersion.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.txtFactoryVersion.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtFactoryVersion.Location = new System.Drawing.Point(136, 142);
			this.txtFactoryVersion.Name = "txtFactoryVersion";
			this.txtFactoryVersion.ReadOnly = true;
			this.txtFactoryVersion.Size = new System.Drawing.Size(199, 21);
			this.txtFactoryVersion.TabIndex = 26;
			this.txtFactoryVersion.TabStop = false;
			// 
			// txtPreviousVersion
			// 
			this.txtPreviousVersion.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.txtPreviousVersion.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtPreviousVersion.Location = new System.Drawing.Point(136, 115);
			this.txtPreviousVersion.Name = "txtPreviousVersion";
			this.txtPreviousVersion.ReadOnly = true;
			this.txtPreviousVersion.Size = new System.Drawing.Size(199, 21);
			this.txtPreviousVersion.TabIndex = 25;
			this.txtPreviousVersion.TabStop = false;
			// 
			// btnEraseFlash
			// 
			this.btnEraseFlash.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnEraseFlash.Enabled = false;
			this.btnEraseFlash.Location = new System.Drawing.Point(136, 180);
			this.btnEraseFlash.Name = "btnEraseFlash";
			this.btnEraseFlash.Size = new System.Drawing.Size(103, 23);
			this.btnEraseFlash.TabIndex = 21;
			this.btnEraseFlash.Text = "Erase Only";
			this.btnEraseFlash.UseVisualStyleBackColor = true;
			this.btnEraseFlash.Click += new System.EventHandler(this.btnEraseFlash_Click);
			// 
			// btnProgramFlash
			// 
			this.btnProgramFlash.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnProgramFlash.Enabled = false;
			this.btnProgramFlash.Location = new System.Drawing.Point(245, 180);
			this.btnProgramFlash.Name = "btnProgramFlash";
			this.btnProgramFlash.Size = new System.Drawing.Size(126, 23);
			this.btnProgramFlash.TabIndex = 22;
			this.btnProgramFlash.Text = "Erase and Program";
			this.btnProgramFlash.UseVisualStyleBackColor = true;
			this.btnProgramFlash.Click += new System.EventHandler(this.btnProgramFlash_Click);
			// 
			// btnCurrentVersion
			// 
			this.btnCurrentVersion.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
			this.btnCurrentVersion.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnCurrentVersion.Enabled = false;
			this.btnCurrentVersion.Location = new System.Drawing.Point(341, 61);
			this.btnCurrentVersion.Name = "btnCurrentVersion";
			this.btnCurrentVersion.Size = new System.Drawing.Size(30, 23);
			this.btnCurrentVersion.TabIndex = 20;
			this.btnCurrentVersion.Text = "...";
			this.btnCurrentVersion.UseVisualStyleBackColor = true;
			this.btnCurrentVersion.Click += new System.EventHandler(this.btnCurrentVersion_Click);
			// 
			// btnSB
			// 
			this.btnSB.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnSB.Enabled = false;
			this.btnSB.Location = new System.Drawing.Point(341, 22);
			this.btnSB.Name = "btnSB";
			this.btnSB.Size = new System.Drawing.Size(30, 23);
			this.btnSB.TabIndex = 19;
			this.btnSB.Text = "...";
			this.btnSB.UseVisualStyleBackColor = true;
			this.btnSB.Click += new System.EventHandler(this.btnSB_Click);
			// 
			// lblSb
			// 
			this.lblSb.Location = new System.Drawing.Point(3, 26);
			this.lblSb.MaximumSize = new System.Drawing.Size(400, 20);
			this.lblSb.Name = "lblSb";
			this.lblSb.Size = new System.Drawing.Size(110, 20);
			this.lblSb.TabIndex = 18;
			this.lblSb.Text = "Super Block";
			// 
			// lblCurrentVersion
			// 
			this.lblCurrentVersion.Location = new System.Drawing.Point(3, 66);
			this.lblCurrentVersion.MaximumSize = new System.Drawing.Size(400, 20);
			this.lblCurrentVersion.Name = "lblCurrentVersion";
			this.lblCurrentVersion.Size = new System.Drawing.Size(123, 15);
			this.lblCurrentVersion.TabIndex = 17;
			this.lblCurrentVersion.Text = "Current FW Version";
			// 
			// txtCurrentVersion
			// 
			this.txtCurrentVersion.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.txtCurrentVersion.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtCurrentVersion.Location = new System.Drawing.Point(136, 62);
			this.txtCurrentVersion.Name = "txtCurrentVersion";
			this.txtCurrentVersion.ReadOnly = true;
			this.txtCurrentVersion.Size = new System.Drawing.Size(199, 21);
			this.txtCurrentVersion.TabIndex = 15;
			this.txtCurrentVersion.TabStop = false;
			// 
			// txtSB
			// 
			this.txtSB.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.txtSB.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtSB.Location = new System.Drawing.Point(136, 24);
			this.txtSB.Name = "txtSB";
			this.txtSB.ReadOnly = true;
			this.txtSB.Size = new System.Drawing.Size(199, 21);
			this.txtSB.TabIndex = 16;
			this.txtSB.TabStop = false;
			// 
			// txtMacAddress
			// 
			this.txtMacAddress.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.txtMacAddress.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtMacAddress.Location = new System.Drawing.Point(139, 49);
			this.txtMacAddress.Name = "txtMacAddress";
			this.txtMacAddress.ReadOnly = true;
			this.txtMacAddress.Size = new System.Drawing.Size(141, 21);
			this.txtMacAddress.TabIndex = 31;
			this.txtMacAddress.TabStop = false;
			// 
			// lblMacAddress
			// 
			this.lblMacAddress.AutoSize = true;
			this.lblMacAddress.Location = new System.Drawing.Point(5, 53);
			this.lblMacAddress.Name = "lblMacAddress";
			this.lblMacAddress.Size = new System.Drawing.Size(88, 13);
			this.lblMacAddress.TabIndex = 30;
			this.lblMacAddress.Text = "Mac Address: ";
			// 
			// groupBoxModule
			// 
			this.groupBoxModule.AutoSize = true;
			this.groupBoxModule.Controls.Add(this.txtMacAddress);
			this.groupBoxModule.Controls.Add(this.lblMacAddress);
			this.groupBoxModule.Controls.Add(this.lblModuleType);
			this.groupBoxModule.Controls.Add(this.txtModuleType);
			this.groupBoxModule.ForeColor = System.Drawing.SystemColors.ControlText;
			this.groupBoxModule.Location = new System.Drawing.Point(9, 157);
			this.groupBoxModule.Name = "groupBoxModule";
			this.groupBoxModule.Padding = new System.Windows.Forms.Padding(3, 3, 3, 0);
			this.groupBoxModule.Size = new System.Drawing.Size(292, 87);
			this.groupBoxModule.TabIndex = 32;
			this.groupBoxModule.TabStop = false;
			this.groupBoxModule.Text = "Module Specifications";
			// 
			// radBtnAll
			// 
			this.radBtnAll.AutoSize = true;
			this.radBtnAll.Enabled = false;
			this.radBtnAll.Location = new System.Drawing.Point(255, 90);
			this.radBtnAll.Name = "radBtnAll";
			this.radBtnAll.Size = new System.Drawing.Size(115, 17);
			this.radBtnAll.TabIndex = 32;
			this.radBtnAll.Text = "Multiple Images";
			this.radBtnAll.UseVisualStyleBackColor = true;
			this.radBtnAll.CheckedChanged += new System.EventHandler(this.radioCopy_Changed);
			// 
			// radBtnOne
			// 
			this.radBtnOne.AutoSize = true;
			this.radBtnOne.Checked = true;
			this.radBtnOne.Enabled = false;
			this.radBtnOne.Location = new System.Drawing.Point(136, 90);
			this.radBtnOne.Name = "radBtnOne";
			this.radBtnOne.Size = new System.Drawing.Size(101, 17);
			this.radBtnOne.TabIndex = 31;
			this.radBtnOne.TabStop = true;
			this.radBtnOne.Text = "Single Image";
			this.radBtnOne.UseVisualStyleBackColor = true;
			this.radBtnOne.CheckedChanged += new System.EventHandler(this.radioCopy_Changed);
			// 
			// FormSetup
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.Control;
			this.ClientSize = new System.Drawing.Size(700, 250);
			this.Controls.Add(this.groupBoxModule);
			this.Controls.Add(this.groupBoxProgram);
			this.Controls.Add(this.groupBoxInterface);
			this.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.ForeColor = System.Drawing.Color.Black;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "FormSetup";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "FormSetup";
			this.Load += new System.EventHandler(this.FormSetup_Load);
			this.groupBoxInterface.ResumeLayout(false);
			this.groupBoxInterface.PerformLayout();
			this.groupBoxProgram.ResumeLayout(false);
			this.groupBoxProgram.PerformLayout();
			this.groupBoxModule.ResumeLayout(false);
			this.groupBoxModule.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.ComboBox cbInterface;
		private System.Windows.Forms.Label lblInterface;
		private System.Windows.Forms.Label lblPort;
		private System.Windows.Forms.ComboBox cbPort;
		private System.Windows.Forms.GroupBox groupBoxInterface;
		private System.Windows.Forms.Button btnChkConnection;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.GroupBox groupBoxProgram;
		private System.Windows.Forms.TextBox txtCurrentVersion;
		private System.Windows.Forms.TextBox txtSB;
		private System.Windows.Forms.Label lblSb;
		private System.Windows.Forms.Label lblCurrentVersion;
		private System.Windows.Forms.Button btnCurrentVersion;
		private System.Windows.Forms.Button btnSB;
		private System.Windows.Forms.Button btnEraseFlash;
		private System.Windows.Forms.Button btnProgramFlash;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.RadioButton radBtnBR9;
		private System.Windows.Forms.RadioButton radBtnBR1;
		private System.Windows.Forms.ToolTip toolTip;
		private System.Windows.Forms.Label lblFactoryVersion;
		private System.Windows.Forms.Label lblPreviousVersion;
		private System.Windows.Forms.Button btnFactoryVersion;
		private System.Windows.Forms.Button btnPreviousVersion;
		private System.Windows.Forms.TextBox txtFactoryVersion;
		private System.Windows.Forms.TextBox txtPreviousVersion;
		private System.Windows.Forms.TextBox txtModuleType;
		private System.Windows.Forms.Label lblModuleType;
		private System.Windows.Forms.TextBox txtMacAddress;
		private System.Windows.Forms.Label lblMacAddress;
		private System.Windows.Forms.GroupBox groupBoxModule;
		private System.Windows.Forms.RadioButton radBtnAll;
		private System.Windows.Forms.RadioButton radBtnOne;
	}
}
