/*
 * Configures and runs flash operations on a connected module. The user picks UART or SPI, and for
 * UART also a port and one of two baud rates, then checks the connection, chooses a superblock
 * file and one to three firmware images, and finally erases or programs the flash. Each choice is
 * written into _frmMain.ProgramSettings, which both these handlers and the DosCommandSet calls
 * read. Connection check, programming and erase run through delegate BeginInvoke on a worker
 * thread, and their callbacks read the result with EndInvoke and post ShowOK, ShowNOK or
 * ShowNOKCheckConnection back to the UI thread. ShowPending locks the page before each operation,
 * and the file pickers set the FLOK, FWOK and CurrentFWOK flags that EnableProgramFlashButton
 * combines.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.IO.Ports;
using System.Windows.Forms;

namespace peltezo
{
	public partial class FormSetup : Form, IFormPage
	{
		/// <summary>
		/// Kept in a field so CallBack can call EndInvoke on the same delegate instance that
		/// started the check; a new instance is created on each click.
		/// </summary>
		private CheckConnectionWithMacDelegate _checkConnectionDelegate;
		/// <summary>
		/// Shared by ProgramFlash and EraseFlash. CallBackApps and CallBackErase call EndInvoke on
		/// whatever instance this holds when they run, so it must not be replaced while an
		/// operation is pending; ShowPending's locking keeps the start buttons disabled meanwhile.
		/// </summary>
		private ProgramFileWithGsDelegate _programFileGsDelegate;
        /// <summary>
        /// Owner page: holds ProgramSettings and the status, progress and settings displays that
        /// nearly every handler here updates.
        /// </summary>
        FormMain _frmMain;
		/// <summary>
		/// Read in the constructor through RegistryHelper under Files / LastFolderSelectionAppFw,
		/// with an empty string passed as the default.
		/// </summary>
		private string _lastFolderSelectionAPP_FW = "";

		/// <summary>
		/// FLOK is set by superblock validation and FWOK by image validation; CurrentFWOK keeps the
		/// current image's own result. All start false, so the program button stays disabled until
		/// files have been chosen.
		/// </summary>
		private bool FLOK = false;
		private bool FWOK = false;
		private bool CurrentFWOK = false;

		public FormSetup(FormMain frmMain)
		{
			_frmMain = frmMain;
			InitializeComponent();
			_lastFolderSelectionAPP_FW = RegistryHelper.GetSetting("Files", "LastFolderSelectionAppFw", "");

            // These defaults mirror the designer, where radBtnOne and radBtnBR1 start checked.
            // SuperblockCopies None keeps radioCopy_Changed from enabling the extra image pickers
            // until btnSB_Click has classified a superblock.
            _frmMain.ProgramSettings.ImageCopies = ImageCopies.ic1;
            _frmMain.ProgramSettings.BRate = BRate.br1;
            _frmMain.ProgramSettings.SuperblockCopies = SuperblockCopies.None;

        }

        private void FormSetup_Load(object sender, EventArgs e)
		{
		}

        /// <summary>
        /// Called after every file validation and from LockControls(false). It is where the code
        /// decides whether the program button may be turned on; the other places that touch the
        /// button only turn it off, or are overridden by this call.
        /// </summary>
        void EnableProgramFlashButton()
        {
            // Programming needs a superblock path and a current image path, and both must have
            // passed validation. FWOK reflects the most recently validated image, whether
            // current, previous or factory, and CurrentFWOK the current image.
            if (txtSB.Text != "" && txtCurrentVersion.Text != "" && FLOK && FWOK && CurrentFWOK)
            {
                btnProgramFlash.Enabled = true;
            }
            else
            {
                btnProgramFlash.Enabled = false;
            }
        }
        

		// INTERFACE ///////////////////////////////////////////////////////////
		private void cbInterface_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Index 0 is UART and index 1 is SPI, following the Items order set in the designer;
			// reordering that list means changing these checks and the ones below.
			if (cbInterface.SelectedIndex == 0) //UART
			{
				_frmMain.ProgramSettings.Interface = Interface.Uart;
				radioBRate_Changed(sender, e); // the baud choice replaces SPI's sc1
				cbPort.Enabled = true;

				// The port list is rebuilt from the system's serial port names each time UART is
				// picked, so a port added since the last pick shows up. Clearing the list also
				// drops any earlier port selection.
				string[] ports = SerialPort.GetPortNames();
				cbPort.Items.Clear();
				foreach (string port in ports)
				{
					cbPort.Items.Add(port);
				}
			}
			else
			{
				// SPI needs no port or baud choice, so the port list is emptied and disabled, the
				// baud buttons are turned off and fixed values are stored in their place.
				cbPort.Items.Clear();
				cbPort.Enabled = false;
                radBtnBR1.Enabled = false;
                radBtnBR9.Enabled = false;

                _frmMain.ProgramSettings.Interface = Interface.Spi;
				_frmMain.ProgramSettings.Port = "Port 0";
                _frmMain.ProgramSettings.BRate = BRate.sc1;
			}

			// UART still needs a port. Right after UART is chosen the list has just been cleared,
			// so SelectedIndex is -1 and the button stays off until cbPort raises its own event.
			// SPI enables the button at once.
			if ((cbInterface.SelectedIndex == 0 && cbPort.SelectedIndex >= 0) || cbInterface.SelectedIndex == 1)
			{
				btnChkConnection.Enabled = true;
			}
			else
			{
				btnChkConnection.Enabled = false;
			}

			_frmMain.ShowSettings();
		}

		/// <summary>
		/// Stores the port name exactly as listed, for example COM7. The -S argument built later
		/// removes COM from it.
		/// </summary>
		private void cbPort_SelectedIndexChanged(object sender, EventArgs e)
		{
			_frmMain.ProgramSettings.Port = cbPort.SelectedItem.ToString();

			_frmMain.ShowSettings();

			// The baud buttons become usable only here, once a UART port has been picked.
			if ((cbInterface.SelectedIndex == 0 && cbPort.SelectedIndex >= 0) || cbInterface.SelectedIndex == 1)
			{
				btnChkConnection.Enabled = true;
                radBtnBR1.Enabled = true;
                radBtnBR9.Enabled = true;
            }
			else
			{
				btnChkConnection.Enabled = false;
			}


		}

        /// <summary>
        /// Wired to both baud buttons' CheckedChanged, so a single click runs this twice: once for
        /// the button losing its check and once for the button gaining it. Both runs store the
        /// setting of whichever button is checked, so the outcome is the same. cbInterface also
        /// calls it to restore the baud choice after SPI.
        /// </summary>
        private void radioBRate_Changed(object sender, EventArgs e)
        {
            if (radBtnBR1.Checked == true)
            {
                _frmMain.ProgramSettings.BRate = BRate.br1;
                radBtnBR9.Checked = false;
            }
            else if (radBtnBR9.Checked == true)
            {
                _frmMain.ProgramSettings.BRate = BRate.br9;
                radBtnBR1.Checked = false;
            }
            _frmMain.ShowSettings();
        }

        /// <summary>
        /// Also wired to both copy buttons. With Multiple Images the number of copies follows the
        /// superblock type found by btnSB_Click: twoCopy gives ic2 and the previous picker,
        /// threeCopy gives ic3 and both pickers.
        /// </summary>
        private void radioCopy_Changed(object sender, EventArgs e)
        {
            if (radBtnOne.Checked == true)
            {
                _frmMain.ProgramSettings.ImageCopies = ImageCopies.ic1;
                txtFactoryVersion.Enabled = false;
                txtPreviousVersion.Enabled = false;
                btnFactoryVersion.Enabled = false;
                btnPreviousVersion.Enabled = false;
                radBtnAll.Checked = false;
            }
            else if (radBtnAll.Checked == true)
            {
                // If no superblock has been validated yet (SuperblockCopies None), neither branch
                // runs. ImageCopies keeps its old value and the pickers stay off until btnSB_Click
                // sees this box checked.
                if (_frmMain.ProgramSettings.SuperblockCopies == SuperblockCopies.twoCopy)
                {
                    txtPreviousVersion.Enabled = true;
                    btnPreviousVersion.Enabled = true;
                    _frmMain.ProgramSettings.ImageCopies = ImageCopies.ic2;
                }
                else if (_frmMain.ProgramSettings.SuperblockCopies == SuperblockCopies.threeCopy)
                {
                    txtFactoryVersion.Enabled = true;
                    btnFactoryVersion.Enabled = true;
                    txtPreviousVersion.Enabled = true;
                    btnPreviousVersion.Enabled = true;
                    _frmMain.ProgramSettings.ImageCopies = ImageCopies.ic3;
                }
                radBtnOne.Checked = false;
            }
        }

        //LOCKS
        private void LockControls(bool areLocked)
        {
            // Locking disables every input on the page.
            if (areLocked)
            {
                btnProgramFlash.Enabled = false;
                btnCurrentVersion.Enabled = false;
                btnPreviousVersion.Enabled = false;
                btnFactoryVersion.Enabled = false;
                btnSB.Enabled = false;
                btnEraseFlash.Enabled = false;
                btnChkConnection.Enabled = false;
                cbInterface.Enabled = false;
                cbPort.Enabled = false;
                radBtnBR1.Enabled = false;
                radBtnBR9.Enabled = false;
                radBtnOne.Enabled = false;
                radBtnAll.Enabled = false;
            }
            else
            {
                // These buttons are enabled directly, but EnableProgramFlashButton then recomputes
                // the program button, so it ends up on only when the file flags allow it.
                btnProgramFlash.Enabled = true;
                btnCurrentVersion.Enabled = true;
                btnSB.Enabled = true;
                btnEraseFlash.Enabled = true;

                EnableProgramFlashButton();
                
                btnChkConnection.Enabled = true;
                cbInterface.Enabled = true;
                radBtnOne.Enabled = true;
                radBtnAll.Enabled = true;

                // The previous and factory pickers come back only in Multiple Images mode, and
                // only as many of them as the current image count allows.
                if (radBtnAll.Checked && _frmMain.ProgramSettings.ImageCopies == ImageCopies.ic2 ) btnPreviousVersion.Enabled = true;
                if (radBtnAll.Checked && _frmMain.ProgramSettings.ImageCopies == ImageCopies.ic3)
                {
                    btnPreviousVersion.Enabled = true;
                    btnFactoryVersion.Enabled = true;
                }

                // Port and baud selection apply only to UART; under SPI they stay disabled.
                if (_frmMain.ProgramSettings.Interface == Interface.Uart)
                {
                    cbPort.Enabled = true;
                    radBtnBR1.Enabled = true;
                    radBtnBR9.Enabled = true;
                }
            }
        }

        // 4.0 GS REFRESH ///////////////////////////////////////////////////////////
        public void gsRefresh()
		{
			//resets all parameters and clears if there are any settings in other fields

			btnChkConnection.Enabled = false;
            btnEraseFlash.Enabled = false;
			btnProgramFlash.Enabled = false;
			radBtnBR1.Enabled = false;
            radBtnBR9.Enabled = false;

			// Clears the module identity filled in by a connection check, so the next check starts
			// from GsVersion None.
			this._frmMain.ProgramSettings.GsVersion = GsVersion.None;

			this._frmMain.ProgramSettings.MacAddress = "";
			this._frmMain.ProgramSettings.Silicon = "";

			if (_frmMain.ProgramSettings.Interface == Interface.Uart)
			{
				cbPort.Items.Clear();
				// Setting index 1 and then 0 makes SelectedIndexChanged fire twice, even when UART
				// was already selected. The UART pass re-reads the port list and leaves no port
				// chosen, which turns the check button off.
				cbInterface.SelectedIndex = 1;
				cbInterface.SelectedIndex = 0;
			}
			// After the toggle, whose SPI pass stores "Port 0".
			this._frmMain.ProgramSettings.Port = "";

			// Emptied here; UpdateModuleSpecifications fills them again after a successful check.
			txtMacAddress.Text = "";
			txtModuleType.Text = "";
		}


        // GUI HANDLERS ///////////////////////////////////////////////////////////
        private void ShowPending()
		{
			// Runs on the UI thread when an operation starts. It shows the wait cursor and
			// progress, clears the status and disables the inputs, and LockControls(true) then
			// covers the remaining pickers.
			Cursor = Cursors.WaitCursor;
			_frmMain.ShowProgress(true);
			_frmMain.ShowStatus(Status.None);
			btnChkConnection.Enabled = false;
            cbInterface.Enabled = false;
            btnEraseFlash.Enabled = false;
			btnProgramFlash.Enabled = false;
            radBtnOne.Enabled = false;
            radBtnAll.Enabled = false;

            if (_frmMain.ProgramSettings.Interface == Interface.Uart)
			{
				cbPort.Enabled = false;
                radBtnBR1.Enabled = false;
                radBtnBR9.Enabled = false;
            }

			_frmMain.disableWhilePending(false);
            LockControls(true);
        }

		/// <summary>
		/// Runs on the UI thread, posted by a callback after success. It restores the cursor, marks
		/// success, re-enables controls through LockControls(false), refreshes the settings display
		/// and prints the messages.
		/// </summary>
		private void ShowOK(List<string> messages)
		{
			Cursor = Cursors.Default;
			_frmMain.ShowProgress(false);
			_frmMain.ShowStatus(Status.Success);
			btnChkConnection.Enabled = true;
            cbInterface.Enabled = true;

            if (radBtnAll.Checked && _frmMain.ProgramSettings.ImageCopies == ImageCopies.ic2) btnPreviousVersion.Enabled = true;
            if (radBtnAll.Checked && _frmMain.ProgramSettings.ImageCopies == ImageCopies.ic3)
            {
                btnPreviousVersion.Enabled = true;
                btnFactoryVersion.Enabled = true;
            }

            if (_frmMain.ProgramSettings.Interface == Interface.Uart)
			{
				cbPort.Enabled = true;
			}

			btnEraseFlash.Enabled = true;
            LockControls(false);
            _frmMain.ShowSettings();
			_frmMain.disableWhilePending(true);
			_frmMain.UpdateStatusToScreenBatch(messages);
		}
		/// <summary>
		/// Failure path for programming and erase results, and for exceptions from any of the three
		/// operations.
		/// </summary>
		private void ShowNOK(List<string> messages)
		{
			Cursor = Cursors.Default;
			_frmMain.ShowProgress(false);
			_frmMain.ShowStatus(Status.Error);
			btnChkConnection.Enabled = true;
			btnEraseFlash.Enabled = false;
            cbInterface.Enabled = true;

            if (_frmMain.ProgramSettings.Interface == Interface.Uart)
			{
				cbPort.Enabled = true;
			}

            if (radBtnAll.Checked && _frmMain.ProgramSettings.ImageCopies == ImageCopies.ic2) btnPreviousVersion.Enabled = true;
            if (radBtnAll.Checked && _frmMain.ProgramSettings.ImageCopies == ImageCopies.ic3)
            {
                btnPreviousVersion.Enabled = true;
                btnFactoryVersion.Enabled = true;
            }

            LockControls(false);
            _frmMain.disableWhilePending(true);
			_frmMain.UpdateStatusToScreenBatch(messages);
		}

		/// <summary>
		/// Failure path for a connection check that returned something other than SUCCESS. Unlike
		/// ShowNOK it does not call LockControls(false). The superblock, current-image and
		/// copy-mode controls therefore stay as ShowPending left them, while interface, port, baud
		/// and check connection are given back.
		/// </summary>
		private void ShowNOKCheckConnection(List<string> messages)
		{
			Cursor = Cursors.Default;
			_frmMain.ShowProgress(false);
			_frmMain.ShowStatus(Status.Error);
			btnChkConnection.Enabled = true;
			btnEraseFlash.Enabled = false;
            cbInterface.Enabled = true;

            if (_frmMain.ProgramSettings.Interface == Interface.Uart)
            {
                cbPort.Enabled = true;
                radBtnBR1.Enabled = true;
                radBtnBR9.Enabled = true;
            }

            if (radBtnAll.Checked && _frmMain.ProgramSettings.ImageCopies == ImageCopies.ic2) btnPreviousVersion.Enabled = true;
            if (radBtnAll.Checked && _frmMain.ProgramSettings.ImageCopies == ImageCopies.ic3)
            {
                btnPreviousVersion.Enabled = true;
                btnFactoryVersion.Enabled = true;
            }

            _frmMain.disableWhilePending(true);
			_frmMain.UpdateStatusToScreenBatch(messages);
		}

		// EVENT HANDLERS ///////////////////////////////////////////////////////////
		private void btnCheckConnection_Click(object sender, EventArgs e)
		{
			// Clears the module identity before starting, so a failed check leaves no stale MAC or
			// silicon value. GsVersion None is also the value passed to the check itself.
			_frmMain.ProgramSettings.MacAddress = "";
			_frmMain.ProgramSettings.Silicon = "";
			_frmMain.ProgramSettings.GsVersion = GsVersion.None;

			// ShowPending runs synchronously here, before the worker is started.
			ShowPending();
			// The delegate's BeginInvoke runs DosCommandSet.CheckConnection on a thread-pool
			// thread and calls CallBack on that thread when it ends. The first argument lets the
			// worker post status lines while it runs.
			_checkConnectionDelegate = new CheckConnectionWithMacDelegate(DosCommandSet.CheckConnection);
			if (_frmMain.ProgramSettings.Interface == Interface.Uart)
			{
                // The UART port is passed as "-S" plus the port name with "COM" removed, e.g.
                // "COM7" gives "-S7". The value comes from cbPort.Text, while ProgramFlash and
                // EraseFlash read ProgramSettings.Port.
                _checkConnectionDelegate.BeginInvoke(_frmMain.UpdateStatusToScreenBatch, _frmMain.ProgramSettings.GsVersion, _frmMain.ProgramSettings.BRate, string.Format("-S{0}", cbPort.Text.Replace("COM", "")), CallBack, null);
			}
			else if (_frmMain.ProgramSettings.Interface == Interface.Spi)
			{
				// SPI passes an empty port argument.
				_checkConnectionDelegate.BeginInvoke(_frmMain.UpdateStatusToScreenBatch, _frmMain.ProgramSettings.GsVersion, _frmMain.ProgramSettings.BRate, "", CallBack, null);
			}
		}

		/// <summary>
		/// Picks a superblock file, reads the whole file into memory and classifies it as a
		/// two-copy or three-copy superblock, or rejects it.
		/// </summary>
		private void btnSB_Click(object sender, EventArgs e)
		{

			OpenFileDialog ofdAPP_FW = new OpenFileDialog();
			ofdAPP_FW.Multiselect = false;
            
			ofdAPP_FW.Filter = "Bin Files (*.bin)|*.bin";

			if (ofdAPP_FW.ShowDialog() == DialogResult.OK)
			{
				txtSB.Text = ofdAPP_FW.FileName;

                byte[] rawimage = File.ReadAllBytes(ofdAPP_FW.FileName);

                // The file must reach the copy mark below and its first four bytes must match a
                // fixed superblock signature, or the file is rejected and FLOK is cleared. The path
                // stays in txtSB either way, so the program button depends on FLOK and not on the
                // text.
                if (rawimage.Length >= 4120 && rawimage[0] == 102 && rawimage[1] == 108 && rawimage[2] == 111 && rawimage[3] == 107)
                {
                    // If the four bytes at offsets 4116 to 4119 are all 255, the superblock is
                    // two-copy; any other value there means three-copy. Files shorter than 4120
                    // bytes were already rejected, so these indexes are always in range.
                    if (rawimage[4116] == 255 && rawimage[4117] == 255 && rawimage[4118] == 255 && rawimage[4119] == 255)
                    {
                        //2 copies mode
                        if (radBtnAll.Checked == true)
                        {
                            // In Multiple Images mode a two-copy superblock allows only the
                            // previous image, so the factory picker is turned off.
                            btnPreviousVersion.Enabled = true;
                            btnFactoryVersion.Enabled = false;
                            _frmMain.ProgramSettings.ImageCopies = ImageCopies.ic2;
                        }
                        
                        // SuperblockCopies is stored even in Single Image mode, so that a later
                        // switch to Multiple Images through radioCopy_Changed uses the right
                        // count.
                        _frmMain.ProgramSettings.SuperblockCopies = SuperblockCopies.twoCopy;
                        _frmMain.UpdateStatusToScreen("A Valid Two-Copy SuperBlock File was Selected!!");
                        FLOK = true;
                        EnableProgramFlashButton();

                    }
                    else
                    {
                        //3 copies mode
                        if (radBtnAll.Checked == true)
                        {
                            btnFactoryVersion.Enabled = true;
                            btnPreviousVersion.Enabled = true;
                            _frmMain.ProgramSettings.ImageCopies = ImageCopies.ic3;
                        }
                        _frmMain.ProgramSettings.SuperblockCopies = SuperblockCopies.threeCopy;
                        _frmMain.UpdateStatusToScreen("A Valid Three-Copy SuperBlock File was Selected!!");
                        FLOK = true;
                        EnableProgramFlashButton();
                    }
                }
                else
                {
                    _frmMain.UpdateStatusToScreen("An Invalid SuperBlock Image was Selected!!");
                    FLOK = false;
                    EnableProgramFlashButton();
                }
            }
		}

		/// <summary>
		/// Current-image picker. The file must be at least four bytes long and start with a fixed
		/// firmware signature, which differs from the superblock signature in its second byte.
		/// </summary>
		private void btnCurrentVersion_Click(object sender, EventArgs e)
		{

			OpenFileDialog ofdAPP_FW = new OpenFileDialog();
			ofdAPP_FW.Multiselect = false;
			ofdAPP_FW.Filter = "Bin Files (*.bin)|*.bin";

			if (ofdAPP_FW.ShowDialog() == DialogResult.OK)
			{
				txtCurrentVersion.Text = ofdAPP_FW.FileName;

                byte[] rawimage = File.ReadAllBytes(ofdAPP_FW.FileName);
                if (rawimage.Length >= 4 && rawimage[0] == 102 && rawimage[1] == 119 && rawimage[2] == 111 && rawimage[3] == 107)
                {

                    _frmMain.UpdateStatusToScreen("A Valid Current Version Firmware Image was Selected!!");
                                        
                    // Sets both flags. CurrentFWOK stays tied to this file, while FWOK is shared
                    // and can be cleared again by a rejected previous or factory image.
                    FWOK = true;
                    CurrentFWOK = true;
                    EnableProgramFlashButton();
                }
                else
                {
                    _frmMain.UpdateStatusToScreen("An Invalid Current Version Firmware Image was Selected!!");
                    FWOK = false;
                    CurrentFWOK = false;
                    EnableProgramFlashButton();
                }
            }
		}

    /// <summary>
    /// Previous-image picker. It updates only the shared FWOK, so a rejected file here turns
    /// programming off even when the current image is valid, and a later valid pick of any image
    /// turns it back on.
    /// </summary>
    private void btnPreviousVersion_Click(object sender, EventArgs e)
    {
      OpenFileDialog ofdAPP_FW = new OpenFileDialog();
      ofdAPP_FW.Multiselect = false;
      ofdAPP_FW.Filter = "Bin Files (*.bin)|*.bin";

      if (ofdAPP_FW.ShowDialog() == DialogResult.OK)
      {
        txtPreviousVersion.Text = ofdAPP_FW.FileName;
        byte[] rawimage = File.ReadAllBytes(ofdAPP_FW.FileName);

        if (rawimage.Length >= 4 && rawimage[0] == 102 && rawimage[1] == 119 && rawimage[2] == 111 && rawimage[3] == 107)
        {
          _frmMain.UpdateStatusToScreen("A Valid Previous Version Firmware Image was Selected!!");
          FWOK = true;
          EnableProgramFlashButton();
        }
        else
        {
          _frmMain.UpdateStatusToScreen("An Invalid Previous Version Firmware Image was Selected!!");
          FWOK = false;
          EnableProgramFlashButton();
        }
      }
    }

    /// <summary>
    /// Factory-image picker, with the same signature check and the same effect on FWOK as the
    /// previous-image picker.
    /// </summary>
    private void btnFactoryVersion_Click(object sender, EventArgs e)
    {
      OpenFileDialog ofdAPP_FW = new OpenFileDialog();
      ofdAPP_FW.Multiselect = false;
      ofdAPP_FW.Filter = "Bin Files (*.bin)|*.bin";

      if (ofdAPP_FW.ShowDialog() == DialogResult.OK)
      {
        
        txtFactoryVersion.Text = ofdAPP_FW.FileName;
        byte[] rawimage = File.ReadAllBytes(ofdAPP_FW.FileName);

        if (rawimage.Length >= 4 && rawimage[0] == 102 && rawimage[1] == 119 && rawimage[2] == 111 && rawimage[3] == 107)
        {
          _frmMain.UpdateStatusToScreen("A Valid Factory Version Firmware Image was Selected!!");
          FWOK = true;
          EnableProgramFlashButton();
        }
        else
        {
          _frmMain.UpdateStatusToScreen("An Invalid Factory Version Firmware Image was Selected!!");
          FWOK = false;
          EnableProgramFlashButton();
        }
      }
    }

        // ACTIONS ///////////////////////////////////////////////////////////
        private void ProgramFlash()
		{
            // Paths are read from the text boxes, which keep a file even when it failed
            // validation. Only the flags behind the program button gate this method.
            string superblockFile = txtSB.Text;
			string currentVersion = txtCurrentVersion.Text; //or current firmware
			string previousVersion = txtPreviousVersion.Text;
            string factoryVersion = txtFactoryVersion.Text;


            // ImageCopies is recomputed from which paths are filled in. For example, current and
            // previous set, factory empty and the previous picker enabled gives ic2. A combination
            // that matches no rule leaves the value last set by radioCopy_Changed or btnSB_Click.
            if (radBtnOne.Enabled == true)
            {
                if ((currentVersion != "") && (previousVersion == "") && (factoryVersion == "")) _frmMain.ProgramSettings.ImageCopies = ImageCopies.ic1;
            }
            if (radBtnAll.Enabled == true)
            {
                if ((currentVersion != "") && (previousVersion != "") && (factoryVersion == "") && (btnPreviousVersion.Enabled == true)) _frmMain.ProgramSettings.ImageCopies = ImageCopies.ic2;
                // Only all three paths together give ic3, and only while the factory picker is
                // enabled. The previous path with no factory path gives ic2, and only while its
                // picker is enabled.
                if ((currentVersion != "") && (previousVersion != "") && (factoryVersion != "") && (btnFactoryVersion.Enabled == true)) _frmMain.ProgramSettings.ImageCopies = ImageCopies.ic3;
            }

            // Both interfaces pass five strings: the superblock, current, previous and factory
            // paths, then the port argument. For UART that argument is -S plus the stored port
            // name without COM, so COM3 gives -S3; for SPI it is empty.
            if (_frmMain.ProgramSettings.Interface == Interface.Uart)
			{
				ShowPending();
				_programFileGsDelegate = new ProgramFileWithGsDelegate(DosCommandSet.ProgramWlanAppsFlash);
				_programFileGsDelegate.BeginInvoke(_frmMain.UpdateStatusToScreenBatch, _frmMain.ProgramSettings.GsVersion,_frmMain.ProgramSettings.ImageCopies, _frmMain.ProgramSettings.BRate,
                    new string[] { superblockFile, currentVersion, previousVersion, factoryVersion, string.Format("-S{0}", _frmMain.ProgramSettings.Port.Replace("COM", "")) }, CallBackApps, null);
			}
			else if (_frmMain.ProgramSettings.Interface == Interface.Spi)
			{
				ShowPending();
				_programFileGsDelegate = new ProgramFileWithGsDelegate(DosCommandSet.ProgramWlanAppsFlash);
				_programFileGsDelegate.BeginInvoke(_frmMain.UpdateStatusToScreenBatch, _frmMain.ProgramSettings.GsVersion, _frmMain.ProgramSettings.ImageCopies, _frmMain.ProgramSettings.BRate, 
                    new string[] { superblockFile, currentVersion, previousVersion, factoryVersion, "" }, CallBackApps, null);
            }
			else
			{
				// Reached only when Interface is neither Uart nor Spi, such as before any choice
				// has been made. Nothing is started and the page is not locked.
				_frmMain.UpdateStatusToScreen("Select a Proper Interface !!!");
			}

		}

		/// <summary>
		/// Unlike ProgramFlash, ShowPending is queued here with Control.BeginInvoke. It therefore
		/// runs on the UI thread after this click handler returns, by which time the erase worker
		/// has already been started.
		/// </summary>
		private void EraseFlash()
		{
			if (_frmMain.ProgramSettings.Interface == Interface.Uart)
			{
				BeginInvoke(new MethodInvoker(ShowPending));

				// Erase reuses the program delegate type. Only the port argument is passed as a
				// string; the image count and baud rate come from the current settings.
				_programFileGsDelegate = new ProgramFileWithGsDelegate(DosCommandSet.EraseInternalFlash);
				_programFileGsDelegate.BeginInvoke(this._frmMain.UpdateStatusToScreenBatch, _frmMain.ProgramSettings.GsVersion, 
                    _frmMain.ProgramSettings.ImageCopies, _frmMain.ProgramSettings.BRate, new string[] { string.Format("-S{0}", _frmMain.ProgramSettings.Port.Replace("COM", "")) }, CallBackErase, null);
			}
			else if (_frmMain.ProgramSettings.Interface == Interface.Spi)
			{
				BeginInvoke(new MethodInvoker(ShowPending));
				_programFileGsDelegate = new ProgramFileWithGsDelegate(DosCommandSet.EraseInternalFlash);
				_programFileGsDelegate.BeginInvoke(_frmMain.UpdateStatusToScreenBatch, _frmMain.ProgramSettings.GsVersion, _frmMain.ProgramSettings.ImageCopies, _frmMain.ProgramSettings.BRate, new string[] { "" }, CallBackErase, null);
			}
			else
			{
				_frmMain.UpdateStatusToScreen("Select a Proper Interface !!!");
			}
		}

		private void btnProgramFlash_Click(object sender, EventArgs e)
		{
			ProgramFlash();
		}

		private void btnEraseFlash_Click(object sender, EventArgs e)
		{
			EraseFlash();
		}
		/// <summary>
		/// Runs on the worker thread when programming ends. It must not touch controls directly, so
		/// each outcome is posted to the UI thread with the form's BeginInvoke.
		/// </summary>
		private void CallBackApps(IAsyncResult ar)
		{
			try
			{
				// Any result other than FAIL_RET counts as success. An exception thrown by the
				// worker comes back out of EndInvoke and is shown through ShowNOK.
				if (_programFileGsDelegate.EndInvoke(ar) != Constants.FAIL_RET)
				{
					BeginInvoke(new MethodWithStringsListParam(ShowOK), new List<string> { "Finished Programming Module Flash !!!", "" });
				}
				else
				{
					BeginInvoke(new MethodWithStringsListParam(ShowNOK), new List<string> { "Module Flash Programming Failed !!!", "" });
				}
			}
			catch (Exception ex)
			{
				BeginInvoke(new MethodWithStringsListParam(ShowNOK), new List<string> { ex.Message });
			}
		}

		/// <summary>
		/// Same pattern as CallBackApps, applied to erase and with its own messages.
		/// </summary>
		private void CallBackErase(IAsyncResult ar)
		{
			try
			{
				if (_programFileGsDelegate.EndInvoke(ar) != Constants.FAIL_RET)
				{
					BeginInvoke(new MethodWithStringsListParam(ShowOK), new List<string> { "Finished Erasing Module Flash !!!", "" });
				}
				else
				{
					BeginInvoke(new MethodWithStringsListParam(ShowNOK), new List<string> { "Failed Erasing Flash!", "" });
				}
			}
			catch (Exception ex)
			{
				BeginInvoke(new MethodWithStringsListParam(ShowNOK), new List<string> { ex.Message });
			}
		}

		/// <summary>
		/// Receives the results of a connection check. The lambda holds all the control updates and
		/// is run on the UI thread, through a blocking Invoke when the caller is on another thread.
		/// </summary>
		public void UpdateModuleSpecifications(string moduleType, string moduleVersion, string macAddress)
		{
			Action<string, string, string> f = (validModuleType, validModuleVersion, validMacAddress) =>
			{
				// Each recognised module string sets its GsVersion and shows the MAC and the type
				// with its version. ERROR, CUSTOM and any other string reset GsVersion to None and
				// show placeholder text instead.
				switch (validModuleType)
				{
					case "GS2011MIE":
						_frmMain.ProgramSettings.GsVersion = GsVersion.Gs2011MIE;
						txtMacAddress.Text = validMacAddress;
						txtModuleType.Text = validModuleType + " " + validModuleVersion;
						break;
					case "GS2011MIZ":
						_frmMain.ProgramSettings.GsVersion = GsVersion.Gs2011MIZ;
						txtMacAddress.Text = validMacAddress;
						txtModuleType.Text = validModuleType + " " + validModuleVersion;
						break;
					case "GS2011MIPS":
						_frmMain.ProgramSettings.GsVersion = GsVersion.Gs2011MIPS;
						txtMacAddress.Text = validMacAddress;
						txtModuleType.Text = validModuleType + " " + validModuleVersion;
						break;
					case "GS2011MIES":
						_frmMain.ProgramSettings.GsVersion = GsVersion.Gs2011MIES;
						txtMacAddress.Text = validMacAddress;
						txtModuleType.Text = validModuleType + " " + validModuleVersion;
						break;
					case "GS2100MIP":
						_frmMain.ProgramSettings.GsVersion = GsVersion.Gs2100MIP;
						txtMacAddress.Text = validMacAddress;
						txtModuleType.Text = validModuleType + " " + validModuleVersion;
						break;
					case "GS2100MIE":
						_frmMain.ProgramSettings.GsVersion = GsVersion.Gs2100MIE;
						txtMacAddress.Text = validMacAddress;
						txtModuleType.Text = validModuleType + " " + validModuleVersion;
						break;
					case "ERROR":
						_frmMain.ProgramSettings.GsVersion = GsVersion.None;
						txtMacAddress.Text = "OTP EMPTY";
						txtModuleType.Text = "OTP EMPTY";
						break;
					case "CUSTOM":
						_frmMain.ProgramSettings.GsVersion = GsVersion.None;
						txtMacAddress.Text = "CUSTOM";
						txtModuleType.Text = validModuleType + " " + validModuleVersion;
						break;
					default:
						_frmMain.ProgramSettings.GsVersion = GsVersion.None;
						txtModuleType.Text = "Unknown";
						txtMacAddress.Text = "Unknown";
						break;
				}
				// Only the six recognised types store the MAC and silicon version in
				// ProgramSettings. ERROR, CUSTOM and unknown types leave the values cleared by
				// btnCheckConnection_Click; for a module version of 2 the silicon string becomes
				// "ver. 2".
				if (validModuleType == "GS2011MIE" || validModuleType == "GS2011MIZ" || validModuleType == "GS2100MIP" || validModuleType == "GS2100MIE" || validModuleType == "GS2011MIES" || validModuleType == "GS2011MIPS")
				{
					_frmMain.ProgramSettings.MacAddress = validMacAddress;
					_frmMain.ProgramSettings.Silicon = "ver. " + validModuleVersion;
				}
			};

			if (InvokeRequired)
				Invoke(f, new object[] { moduleType, moduleVersion, macAddress });
			else f.Invoke(moduleType, moduleVersion, macAddress);
		}
		/// <summary>
		/// Runs on the worker thread after the connection check. The delegate returns a four-part
		/// tuple holding the status code, module type, module version and MAC, in that order.
		/// </summary>
		private void CallBack(IAsyncResult ar)
		{
			int connectionResult = Constants.FAIL_RET;
			string mac = "";
			string moduleType = "";
			string moduleVersion = "";

			try
			{
				var result = _checkConnectionDelegate.EndInvoke(ar);

				connectionResult = result.Item1;
				moduleType = result.Item2;
				moduleVersion = result.Item3;
				mac = result.Item4;

				// Here only SUCCESS means success. The flash callbacks instead treat everything
				// except FAIL_RET as success.
				if (connectionResult == Constants.SUCCESS)
				{
                    // The module details are passed on from the worker thread before ShowOK is
                    // queued.
                    _frmMain.updateAllModuleSpecifications(moduleType, moduleVersion, mac);
					BeginInvoke(new MethodWithStringsListParam(ShowOK), new List<string> { "Connection OK!", "" });
				}
				else
				{
					BeginInvoke(new MethodWithStringsListParam(ShowNOKCheckConnection), new List<string> { "Failure in connection with UNKNOWN silicon. Please check the following:", "[1] check if board is powered ON", "[2] check if serial cable/ SPI Adapter is connected to the port", "[3] check if the board is in PROGRAM MODE", "[4] check for hardware failure", "[5] Ensure no other SW is using the same port i.e Tera-Term", "[6] ensure GPIO25/PROGRAM SELECT jumper is pulled high if 921600 BRate is selected", "" });
				}
			}
			catch (Exception ex)
			{
				// Exceptions, including ones thrown inside the check and rethrown by EndInvoke, go
				// to ShowNOK. ShowNOK also calls LockControls(false), which the plain failure path
				// does not.
				BeginInvoke(new MethodWithStringsListParam(ShowNOK), new List<string> { ex.Message });
			}
		}

		/// <summary>
		/// Only refreshes the owner's settings display; no field on this page is reset.
		/// </summary>
		public void ClearSettings()
		{
			_frmMain.ShowSettings();
		}

		#region NAVIGATION

		/// <summary>
		/// Required by IFormPage; this page does nothing when shown.
		/// </summary>
		public void OnShow()
		{
		}

		private void GoToPage(Form previousPage, Form nextPage, string currentStep, string mode, string nextStep, ButtonPosition nextLocation, ProgramPage nextProgramPage, DeviceMode showSwitchMode)
		{

		}

		#endregion NAVIGATION

		/// <summary>
		/// Wired to label3's Click event in the designer, so removing it means removing that wiring
		/// too.
		/// </summary>
		private void label3_Click(object sender, EventArgs e)
		{

		}

		private void lblGsVersion_Click(object sender, EventArgs e)
		{

		}

		private void groupBox2_Enter(object sender, EventArgs e)
		{

		}
	}
}
