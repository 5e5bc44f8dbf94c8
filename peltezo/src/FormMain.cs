using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace peltezo
{
	/// <summary>
	/// The main window. It holds the settings, shows the setup page inside itself, and keeps the
	/// message log, the settings view, the progress bar and the status indicator.
	/// </summary>
	public partial class FormMain : Form
	{
		private FormSetup _formSetup;

		public ProgramSettings ProgramSettings { get; private set; }

		public FormMain()
		{
			// The setup page's constructor writes its defaults here, so the settings come first.
			ProgramSettings = new ProgramSettings();
			InitializeComponent();

			_formSetup = new FormSetup(this);
			ShowPage(_formSetup);
		}

		// PAGES ///////////////////////////////////////////////////////////
		private void ShowPage(Form page)
		{
			page.TopLevel = false;
			page.Dock = DockStyle.Fill;
			pnlPage.Controls.Add(page);
			page.Show();

			IFormPage formPage = (IFormPage)page;
			formPage.OnShow();
			formPage.ClearSettings();
		}

		// MESSAGE LOG ///////////////////////////////////////////////////////////
		/// <summary>
		/// Called from worker threads too, so the lines are posted to the UI thread in order.
		/// </summary>
		public void UpdateStatusToScreenBatch(List<string> messages)
		{
			if (InvokeRequired)
			{
				BeginInvoke(new MethodWithStringsListParam(UpdateStatusToScreenBatch), messages);
				return;
			}
			foreach (string message in messages)
			{
				txtLog.AppendText(message + Environment.NewLine);
			}
		}

		public void UpdateStatusToScreen(string message)
		{
			UpdateStatusToScreenBatch(new List<string> { message });
		}

		// SETTINGS ///////////////////////////////////////////////////////////
		public void ShowSettings()
		{
			string baud = ProgramSettings.BRate == BRate.br1 ? "115200" : ProgramSettings.BRate == BRate.br9 ? "921600" : "SPI";
			lblSettings.Text = String.Format("Interface: {0}\nPort: {1}\nBaud Rate: {2}\nModule: {3}\nSilicon: {4}\nMAC: {5}",
				ProgramSettings.Interface, ProgramSettings.Port, baud, ProgramSettings.GsVersion, ProgramSettings.Silicon, ProgramSettings.MacAddress);
		}

		public void updateAllModuleSpecifications(string moduleType, string moduleVersion, string macAddress)
		{
			_formSetup.UpdateModuleSpecifications(moduleType, moduleVersion, macAddress);
		}

		// STATUS ///////////////////////////////////////////////////////////
		public void ShowProgress(bool pending)
		{
			progressBar.Visible = pending;
		}

		public void ShowStatus(Status status)
		{
			if (status == Status.Success)
			{
				lblStatus.BackColor = Color.LimeGreen;
				lblStatus.Text = "OK";
			}
			else if (status == Status.Error)
			{
				lblStatus.BackColor = Color.Red;
				lblStatus.Text = "ERROR";
			}
			else
			{
				lblStatus.BackColor = SystemColors.Control;
				lblStatus.Text = "";
			}
		}

		public void disableWhilePending(bool enabled)
		{
			btnRefresh.Enabled = enabled;
		}

		// EVENT HANDLERS ///////////////////////////////////////////////////////////
		private void btnRefresh_Click(object sender, EventArgs e)
		{
			_formSetup.gsRefresh();
			ShowSettings();
		}
	}
}
