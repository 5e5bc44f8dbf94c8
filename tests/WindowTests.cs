/*
 * Drives the real main window through its controls, checking the settings text, stored
 * ProgramSettings and message log; tests run one at a time since one changes the process-wide
 * cross-thread check.
 */
using System.Collections.Generic;
using System.IO.Ports;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using peltezo;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
	public class WindowTests
	{
		[Fact]
		public void StartShowsTheSetupPageInsideTheWindowWithItsSettings()
		{
			using (FormMain main = Ui.Start())
			{
				FormSetup setup = Ui.Find<FormSetup>(main, "FormSetup");
				Assert.False(setup.TopLevel);
				Assert.True(setup.Visible);
				Assert.Contains("Baud Rate: 115200", Ui.Settings(main));
				Assert.False(Ui.Find<ProgressBar>(main, "progressBar").Visible);
			}
		}

		[Fact]
		public void SpiStoresPort0AndSc1AndUartTakesAPortAndTheBaudChoice()
		{
			using (FormMain main = Ui.Start())
			{
				ComboBox cbInterface = Ui.Find<ComboBox>(main, "cbInterface");
				ComboBox cbPort = Ui.Find<ComboBox>(main, "cbPort");
				RadioButton radBtnBR9 = Ui.Find<RadioButton>(main, "radBtnBR9");

				// Index 1 selects SPI, which fixes the port to Port 0, disables the port list and
				// sets the rate to sc1.
				cbInterface.SelectedIndex = 1;
				Assert.Equal(BRate.sc1, main.ProgramSettings.BRate);
				Assert.False(cbPort.Enabled);
				Assert.Contains("Interface: Spi\nPort: Port 0", Ui.Settings(main));

				cbInterface.SelectedIndex = 0;
				// Going back to UART refills the port list from the machine's serial ports and
				// resets the rate to br1.
				Assert.Equal(SerialPort.GetPortNames(), cbPort.Items.Cast<string>());
				Assert.Equal(BRate.br1, main.ProgramSettings.BRate);
				Assert.False(radBtnBR9.Enabled);
				// A port this machine need not have, picked as a user would.
				cbPort.Items.Add("COM7");
				cbPort.SelectedItem = "COM7";
				Assert.True(Ui.Find<Button>(main, "btnChkConnection").Enabled);
				Assert.Contains("Interface: Uart\nPort: COM7", Ui.Settings(main));
				radBtnBR9.Checked = true;
				Assert.Equal(BRate.br9, main.ProgramSettings.BRate);
				Assert.Contains("Baud Rate: 921600", Ui.Settings(main));
			}
		}

		[Fact]
		public void RefreshClearsTheModuleAndPortAndRereadsThePorts()
		{
			using (FormMain main = Ui.Start())
			{
				ComboBox cbPort = Ui.Find<ComboBox>(main, "cbPort");
				Ui.Find<ComboBox>(main, "cbInterface").SelectedIndex = 0;
				cbPort.Items.Add("COM7");
				cbPort.SelectedItem = "COM7";
				// A module must be shown first so the test can see Refresh clear it.
				Ui.GoodCheck(main, "GS2011MIE");
				Assert.Equal("GS2011MIE D1", Ui.Find<TextBox>(main, "txtModuleType").Text);

				Ui.Click(main, "btnRefresh");

				Assert.Equal(GsVersion.None, main.ProgramSettings.GsVersion);
				Assert.Equal("", main.ProgramSettings.Port);
				Assert.Equal("", main.ProgramSettings.MacAddress);
				Assert.Equal(BRate.br1, main.ProgramSettings.BRate);
				Assert.Equal("", Ui.Find<TextBox>(main, "txtModuleType").Text);
				Assert.Equal(SerialPort.GetPortNames(), cbPort.Items.Cast<string>());
				Assert.Contains("Port: \n", Ui.Settings(main));
			}
		}

		[Fact]
		public void MessagesFromAWorkerThreadReachTheLogOnTheWindowsThread()
		{
			using (FormMain main = Ui.Start())
			{
				// Turning the check on makes direct control access from another thread throw, so
				// the log text can only arrive if the form marshals it to the window's thread.
				Control.CheckForIllegalCrossThreadCalls = true;
				Thread worker = new Thread(() => main.UpdateStatusToScreenBatch(new List<string> { "first from a worker", "second from a worker" }));
				worker.Start();
				worker.Join();
				main.UpdateStatusToScreen("from the window");
				// The worker has finished, but its lines may still be queued for the window's
				// thread, so the test waits for them.
				Ui.WaitFor(() => Ui.Log(main).Contains("second from a worker"));
				// Line breaks are normalised so the check holds whatever newline the log writes
				// between batch lines.
				Assert.Contains("first from a worker\r\nsecond from a worker", Ui.Log(main).Replace(System.Environment.NewLine, "\r\n"));
				Assert.Contains("from the window", Ui.Log(main));
			}
		}
	}
}
