namespace peltezo
{
	partial class FormMain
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
			this.pnlPage = new System.Windows.Forms.Panel();
			this.groupBoxSettings = new System.Windows.Forms.GroupBox();
			this.lblSettings = new System.Windows.Forms.Label();
			this.groupBoxLog = new System.Windows.Forms.GroupBox();
			this.txtLog = new System.Windows.Forms.TextBox();
			this.progressBar = new System.Windows.Forms.ProgressBar();
			this.lblStatus = new System.Windows.Forms.Label();
			this.btnRefresh = new System.Windows.Forms.Button();
			this.groupBoxSettings.SuspendLayout();
			this.groupBoxLog.SuspendLayout();
			this.SuspendLayout();
			// 
			// pnlPage
			// 
			this.pnlPage.Location = new System.Drawing.Point(0, 0);
			this.pnlPage.Name = "pnlPage";
			this.pnlPage.Size = new System.Drawing.Size(700, 250);
			this.pnlPage.TabIndex = 0;
			// 
			// groupBoxSettings
			// 
			this.groupBoxSettings.Controls.Add(this.lblSettings);
			this.groupBoxSettings.Location = new System.Drawing.Point(9, 252);
			this.groupBoxSettings.Name = "groupBoxSettings";
			this.groupBoxSettings.Size = new System.Drawing.Size(292, 130);
			this.groupBoxSettings.TabIndex = 1;
			this.groupBoxSettings.TabStop = false;
			this.groupBoxSettings.Text = "Current Settings";
			// 
			// lblSettings
			// 
			this.lblSettings.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lblSettings.Name = "lblSettings";
			this.lblSettings.TabIndex = 0;
			// 
			// groupBoxLog
			// 
			this.groupBoxLog.Controls.Add(this.txtLog);
			this.groupBoxLog.Location = new System.Drawing.Point(310, 252);
			this.groupBoxLog.Name = "groupBoxLog";
			this.groupBoxLog.Size = new System.Drawing.Size(378, 130);
			this.groupBoxLog.TabIndex = 2;
			this.groupBoxLog.TabStop = false;
			this.groupBoxLog.Text = "Messages";
			// 
			// txtLog
			// 
			this.txtLog.Dock = System.Windows.Forms.DockStyle.Fill;
			this.txtLog.Multiline = true;
			this.txtLog.Name = "txtLog";
			this.txtLog.ReadOnly = true;
			this.txtLog.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.txtLog.TabIndex = 0;
			this.txtLog.TabStop = false;
			// 
			// progressBar
			// 
			this.progressBar.Location = new System.Drawing.Point(9, 392);
			this.progressBar.Name = "progressBar";
			this.progressBar.Size = new System.Drawing.Size(480, 20);
			this.progressBar.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
			this.progressBar.TabIndex = 3;
			this.progressBar.Visible = false;
			// 
			// lblStatus
			// 
			this.lblStatus.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lblStatus.Location = new System.Drawing.Point(495, 392);
			this.lblStatus.Name = "lblStatus";
			this.lblStatus.Size = new System.Drawing.Size(90, 20);
			this.lblStatus.TabIndex = 4;
			this.lblStatus.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// btnRefresh
			// 
			this.btnRefresh.Location = new System.Drawing.Point(598, 390);
			this.btnRefresh.Name = "btnRefresh";
			this.btnRefresh.Size = new System.Drawing.Size(90, 23);
			this.btnRefresh.TabIndex = 5;
			this.btnRefresh.Text = "Refresh";
			this.btnRefresh.UseVisualStyleBackColor = true;
			this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
			// 
			// FormMain
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(700, 422);
			this.Controls.Add(this.btnRefresh);
			this.Controls.Add(this.lblStatus);
			this.Controls.Add(this.progressBar);
			this.Controls.Add(this.groupBoxLog);
			this.Controls.Add(this.groupBoxSettings);
			this.Controls.Add(this.pnlPage);
			this.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.Name = "FormMain";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "peltezo - Flash Programming";
			this.groupBoxSettings.ResumeLayout(false);
			this.groupBoxLog.ResumeLayout(false);
			this.groupBoxLog.PerformLayout();
			this.ResumeLayout(false);

		}

		#endregion

		private System.Windows.Forms.Panel pnlPage;
		private System.Windows.Forms.GroupBox groupBoxSettings;
		private System.Windows.Forms.Label lblSettings;
		private System.Windows.Forms.GroupBox groupBoxLog;
		private System.Windows.Forms.TextBox txtLog;
		private System.Windows.Forms.ProgressBar progressBar;
		private System.Windows.Forms.Label lblStatus;
		private System.Windows.Forms.Button btnRefresh;
	}
}
