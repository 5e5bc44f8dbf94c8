/*
 * Selects an FTDI USB serial device by its COM port number and drives its pins through a timed
 * sequence, named program or run mode, using native calls into FTD2XX.dll. Main parses the COM
 * number, counts the attached devices, then opens them one by one by index until
 * FT_GetComPortNumber reports the requested port. That device's handle is kept in m_hPort,
 * configured, and passed to programMode or runMode, which write three pin masks one second apart.
 * Every device that does not match is closed again before the next index is tried, so at most one
 * handle is open at a time.
 */
using System;

using System.Runtime.InteropServices;
using System.Reflection;
using System.Threading;

namespace soldaLor
{
	public class soldaLor
	{
		//==========================================================================
		//
		// API constants.
		//
		//==========================================================================

		public const uint FT_BAUD_300 = 300;
		/// <summary>
		/// Each baud value equals the rate in bits per second and is passed unchanged as dwBaudRate
		/// to FT_SetBaudRate.
		/// </summary>
		public const uint FT_BAUD_600 = 600;
		public const uint FT_BAUD_1200 = 1200;
		public const uint FT_BAUD_2400 = 2400;
		public const uint FT_BAUD_4800 = 4800;
		public const uint FT_BAUD_9600 = 9600;
		public const uint FT_BAUD_14400 = 14400;
		public const uint FT_BAUD_19200 = 19200;
		public const uint FT_BAUD_38400 = 38400;
		public const uint FT_BAUD_57600 = 57600;
		public const uint FT_BAUD_115200 = 115200;
		public const uint FT_BAUD_230400 = 230400;
		public const uint FT_BAUD_460800 = 460800;
		public const uint FT_BAUD_921600 = 921600;

		//FT_ListDevices flags
		public const UInt32 FT_LIST_NUMBER_ONLY = 0x80000000;
		/// <summary>
		/// The list flags are single high bits, so they occupy different bit positions from one
		/// another.
		/// </summary>
		public const UInt32 FT_LIST_BY_INDEX = 0x40000000;
		public const UInt32 FT_LIST_ALL = 0x20000000;

		//FT_OpenEx flags
		public const UInt32 FT_OPEN_BY_SERIAL_NUMBER = 0x00000001;
		public const UInt32 FT_OPEN_BY_DESCRIPTION = 0x00000002;

		public const byte FT_BITS_8 = 8;
		public const byte FT_BITS_7 = 7;
		public const byte FT_BITS_6 = 6;
		public const byte FT_BITS_5 = 5;

		/// <summary>
		/// These are codes rather than counts: one stop bit is 0, one and a half is 1 and two is 2.
		/// </summary>
		public const byte FT_STOP_BITS_1 = 0;
		public const byte FT_STOP_BITS_1_5 = 1;
		public const byte FT_STOP_BITS_2 = 2;

		public const byte FT_PARITY_NONE = 0;
		public const byte FT_PARITY_ODD = 1;
		public const byte FT_PARITY_EVEN = 2;
		public const byte FT_PARITY_MARK = 3;
		public const byte FT_PARITY_SPACE = 4;

		/// <summary>
		/// Each flow-control option is a separate bit in the upper byte, and FT_FLOW_NONE is zero.
		/// </summary>
		public const UInt16 FT_FLOW_NONE = 0x0000;
		public const UInt16 FT_FLOW_RTS_CTS = 0x0100;
		public const UInt16 FT_FLOW_DTR_DSR = 0x0200;
		public const UInt16 FT_FLOW_XON_XOFF = 0x0400;

		/// <summary>
		/// The purge values are separate bits, so they can be ORed into one mask; Main passes RX |
		/// TX, which is 3.
		/// </summary>
		public const byte FT_PURGE_RX = 1;
		public const byte FT_PURGE_TX = 2;

		public const UInt32 FT_EVENT_RXCHAR = 1;
		public const UInt32 FT_EVENT_MODEM_STATUS = 2;

		//==========================================================================
		//
		// API Functions imported from FTD2XX.DLL
		//
		//==========================================================================
		[DllImport("FTD2XX.dll")]
		unsafe static extern FT_STATUS FT_ListDevices(void* pvArg1,
												 void* pvArg2,
												 UInt32 dwFlags);

		[DllImport("FTD2XX.dll")]
		unsafe static extern FT_STATUS FT_ListDevices(UInt32 pvArg1,
												 void* pvArg2,
												 UInt32 dwFlags);


		[DllImport("FTD2XX.dll")]
		static extern FT_STATUS FT_Open(UInt32 uiPort, ref UInt32 ftHandle);

		[DllImport("FTD2XX.dll")]
		unsafe static extern FT_STATUS FT_OpenEx(void* pvArg1,
											 UInt32 dwFlags,
											 ref UInt32 ftHandle);

		[DllImport("FTD2XX.dll")]
		static extern FT_STATUS FT_Close(UInt32 ftHandle);

		[DllImport("FTD2XX.dll")]
		unsafe static extern FT_STATUS FT_Read(UInt32 ftHandle,
										   void* lpBuffer,
										   UInt32 dwBytesToRead,
										   ref UInt32 lpdwBytesReturned);

		[DllImport("FTD2XX.dll")]
		unsafe static extern FT_STATUS FT_Write(UInt32 ftHandle,
										   void* lpBuffer,
										   UInt32 dwBytesToRead,
										   ref UInt32 lpdwBytesWritten);

		[DllImport("FTD2XX.dll")]
		static extern FT_STATUS FT_SetBaudRate(UInt32 ftHandle,
										   UInt32 dwBaudRate);

		[DllImport("FTD2XX.dll")]
		static extern FT_STATUS FT_SetDataCharacteristics(UInt32 ftHandle,
												   byte uWordLength,
												   byte uStopBits,
												   byte uParity);

		[DllImport("FTD2XX.dll")]
		static extern FT_STATUS FT_SetFlowControl(UInt32 ftHandle,
											 char usFlowControl,
											 byte uXon,
											 byte uXoff);
		[DllImport("FTD2XX.dll")]
		static extern FT_STATUS FT_SetDtr(UInt32 ftHandle);

		[DllImport("FTD2XX.dll")]
		static extern FT_STATUS FT_ClrDtr(UInt32 ftHandle);

		[DllImport("FTD2XX.dll")]
		static extern FT_STATUS FT_SetRts(UInt32 ftHandle);

		[DllImport("FTD2XX.dll")]
		static extern FT_STATUS FT_ClrRts(UInt32 ftHandle);

		[DllImport("FTD2XX.dll")]
		static extern FT_STATUS FT_GetModemStatus(UInt32 ftHandle, ref UInt32 lpdwModemStatus);

		[DllImport("FTD2XX.dll")]
		static extern FT_STATUS FT_SetChars(UInt32 ftHandle,
										byte uEventCh,
										byte uEventChEn,
										byte uErrorCh,
										byte uErrorChEn);

		[DllImport("FTD2XX.dll")]
		static extern FT_STATUS FT_Purge(UInt32 ftHandle, UInt32 dwMask);

		[DllImport("FTD2XX.dll")]
		static extern FT_STATUS FT_SetTimeouts(UInt32 ftHandle,
										   UInt32 dwReadTimeout,
										   UInt32 dwWriteTimeout);

		[DllImport("FTD2XX.dll")]
		static extern FT_STATUS FT_GetQueueStatus(UInt32 ftHandle,
											  ref UInt32 lpdwAmountInRxQueue);

		[DllImport("FTD2XX.dll")]
		static extern FT_STATUS FT_SetBreakOn(UInt32 ftHandle);

		[DllImport("FTD2XX.dll")]
		static extern FT_STATUS FT_SetBreakOff(UInt32 ftHandle);

		[DllImport("FTD2XX.dll")]
		static extern FT_STATUS FT_GetStatus(UInt32 ftHandle,
										 ref UInt32 lpdwAmountInRxQueue,
										 ref UInt32 lpdwAmountInTxQueue,
										 ref UInt32 lpdwEventStatus);

		[DllImport("FTD2XX.dll")]
		unsafe static extern FT_STATUS FT_SetEventNotification(UInt32 ftHandle,
															UInt32 dwEventMask,
															void* pvArg);

		[DllImport("FTD2XX.dll")]
		static extern FT_STATUS FT_ResetDevice(UInt32 ftHandle);

		[DllImport("FTD2XX.dll")]
		static extern FT_STATUS FT_SetDivisor(UInt32 ftHandle, char usDivisor);

		[DllImport("FTD2XX.dll")]
		static extern FT_STATUS FT_GetLatencyTimer(UInt32 ftHandle, ref byte pucTimer);

		[DllImport("FTD2XX.dll")]
		static extern FT_STATUS FT_SetLatencyTimer(UInt32 ftHandle, byte ucTimer);

		[DllImport("FTD2XX.dll")]
		static extern FT_STATUS FT_GetBitMode(UInt32 ftHandle, ref byte pucMode);

		[DllImport("FTD2XX.dll")]
		static extern FT_STATUS FT_SetBitMode(UInt32 ftHandle, byte ucMask, byte ucEnable);

		[DllImport("FTD2XX.dll")]
		static extern FT_STATUS FT_SetUSBParameters(UInt32 ftHandle,
										 UInt32 dwInTransferSize,
										 UInt32 dwOutTransferSize);

		[DllImport("FTD2XX.dll")]
		static extern FT_STATUS FT_GetComPortNumber(UInt32 ftHandle, ref UInt32 ComPortNumber);

		//==========================================================================
		//
		// Instance Variables
		//
		//==========================================================================

		protected UInt32 m_hPort;
		/// <summary>
		/// Holds the handle filled in by FT_Open; Main resets it to 0 after closing a device that
		/// did not match.
		/// </summary>
		protected Thread pThreadRead, pThreadWrite;
		protected Boolean fContinue;

		//==========================================================================
		//
		// Define FTDI-specific error codes
		//
		//==========================================================================

		enum FT_STATUS
		{
			/// <summary>
			/// Only FT_OK is given a value; each later member is one higher than the one before it,
			/// so the order must match the status numbers the DLL returns. Inserting a member would
			/// shift every value after it.
			/// </summary>
			FT_OK = 0,
			FT_INVALID_HANDLE,
			FT_DEVICE_NOT_FOUND,
			FT_DEVICE_NOT_OPENED,
			FT_IO_ERROR,
			FT_INSUFFICIENT_RESOURCES,
			FT_INVALID_PARAMETER,
			FT_INVALID_BAUD_RATE,
			FT_DEVICE_NOT_OPENED_FOR_ERASE,
			FT_DEVICE_NOT_OPENED_FOR_WRITE,
			FT_FAILED_TO_WRITE_DEVICE,
			FT_EEPROM_READ_FAILED,
			FT_EEPROM_WRITE_FAILED,
			FT_EEPROM_ERASE_FAILED,
			FT_EEPROM_NOT_PRESENT,
			FT_EEPROM_NOT_PROGRAMMED,
			FT_INVALID_ARGS,
			FT_OTHER_ERROR
		};

		/// <summary>
		/// The method is unsafe because it passes the address of the local numDevs straight to
		/// FT_ListDevices.
		/// </summary>
		static unsafe void Main(string[] args)
		{
			FT_STATUS uiStatus = FT_STATUS.FT_OTHER_ERROR; //set default status to something unsuccessful
			soldaLor myFTDI = new soldaLor();
			UInt32 numDevs = 0;
			UInt32 chosenComNum = 0;
			uint comPortNum = 0;
			myFTDI.m_hPort = 0;
			uint devCnt = 0;
			myFTDI.fContinue = false;

			// The help switch is checked before the COM number is parsed, so "-h" needs no port
			// and no device.
			if (args.Length == 0)
			{
				Console.WriteLine("");
				Console.WriteLine("Invalid Number of Arguments");
				return;
			}
			else if (args[0] == "-h" || args[0] == "-H")
			{
				myFTDI.helpMode();
				return;
			}

			// Expects the bare port number, e.g. "3" rather than "COM3". Anything else, such as
			// "COM3" or a negative or oversized value, is reported as an invalid COM port.
			if (!UInt32.TryParse(args[0], out chosenComNum)) //Get COM Number from Arguments
			{
				Console.WriteLine("Invalid COM Port. Press any key to Exit.");
				return;
			}

			// With FT_LIST_NUMBER_ONLY the DLL writes only the device count into numDevs, and the
			// second argument stays null.
			uiStatus = FT_ListDevices(&numDevs, null, FT_LIST_NUMBER_ONLY); //Get number of connected USB devices

			if (uiStatus == FT_STATUS.FT_OK && numDevs > 0) //If USB devices are found
			{
				// Devices are opened by index from 0 to numDevs - 1. If FT_Open fails for any
				// index, the program quits without trying the remaining devices.
				for (devCnt = 0; devCnt < numDevs; devCnt++)
				{
					uiStatus = FT_Open(devCnt, ref myFTDI.m_hPort); //Open each of the connected USB devices

					if (uiStatus != FT_STATUS.FT_OK) //if device can't be open, quit
					{
						Console.WriteLine("Failed to Open Port. Press any key to Exit.");
						return;
					}

					uiStatus = FT_GetComPortNumber(myFTDI.m_hPort, ref comPortNum); //Get the COM Port Number of the USB device
					if (uiStatus != FT_STATUS.FT_OK)
					{
						FT_Close(myFTDI.m_hPort);
						Console.WriteLine("Failed to Get the COM Port. Press any key to Exit.");
						return;
					}

					// The match compares the parsed argument with the driver's port number. For
					// example, an argument of "3" matches a device that reports COM3.
					if (chosenComNum == comPortNum) //if chosen COM number is found
					{
						// Setting devCnt to numDevs ends the loop: after this pass the increment
						// makes it numDevs + 1, which fails the loop test, so no later device is
						// opened.
						devCnt = numDevs; //Exit For Loop

						// Baud rate, purge and timeouts are set before the mode switch. The return
						// status of each of these three calls is discarded.
						FT_SetBaudRate(myFTDI.m_hPort, FT_BAUD_9600); //Set baud Rate to 9600
						FT_Purge(myFTDI.m_hPort, FT_PURGE_RX | FT_PURGE_TX);  /* Purge both Rx and Tx buffers */
						// Read and write timeouts are given in milliseconds, so each is three
						// seconds.
						FT_SetTimeouts(myFTDI.m_hPort, 3000, 3000); //Set read timeout and write timeout
						// The mode switch is only read once a matching device is found. A missing
						// or unknown second argument therefore still leads to an open, then a
						// close, before the error message.
						if (args.Length > 1 && (args[1] == "-p" || args[1] == "-P"))
							myFTDI.programMode(myFTDI.m_hPort);
						else if (args.Length > 1 && (args[1] == "-r" || args[1] == "-R"))
							myFTDI.runMode(myFTDI.m_hPort);
						else
						{
							FT_Close(myFTDI.m_hPort);
							Console.WriteLine("");
							Console.WriteLine("Invalid Argument(s). Press any key to Exit.");
							return;
						}

						uiStatus = FT_Close(myFTDI.m_hPort);
					}
					else
					{
						uiStatus = FT_Close(myFTDI.m_hPort);	//if not, close the port and try the next device
						myFTDI.m_hPort = 0;

						// Reaching the last index without a match means no attached device has the
						// requested port. With numDevs = 2, this test fires when devCnt is 1.
						if (chosenComNum != comPortNum && devCnt == (numDevs - 1))
						{
							Console.WriteLine("Invalid COM Port. Press any key to Exit.");
							return;
						}
					}
				}

			}
			else
			{
				Console.WriteLine("Failed to get devices. Press any key to Exit.");
				Console.WriteLine("");
			}
		}

		// Function: programMode
		// Description: This function puts the connected EVB in Program Mode
		//		After re-booting, the EVB will then go to Program Mode, which is ready to accept the .NVM file
		void programMode(UInt32 ftdi_Handle)
		{
			FT_STATUS uiStatus = FT_STATUS.FT_OTHER_ERROR;

			Console.WriteLine("Putting the Module in Program Mode...");

			// The three writes differ only in bit 2 (0xf0 versus 0xf4), which the comments below
			// tie to reset low and high. Each state is held for one second.
			byte bitMode = 0x20;
			byte pinMask = 0xf0;
			uiStatus = FT_SetBitMode(ftdi_Handle, pinMask, bitMode);
			Thread.Sleep(1000);

			pinMask = 0xf4; // reset Low
			uiStatus = FT_SetBitMode(m_hPort, pinMask, bitMode);
			Thread.Sleep(1000);

			pinMask = 0xf0; // reset High
			uiStatus = FT_SetBitMode(m_hPort, pinMask, bitMode);

			// Only the status of the final FT_SetBitMode decides the message, since each call
			// overwrites uiStatus.
			if (uiStatus != FT_STATUS.FT_OK)
				Console.WriteLine("Failed to put module into Program Mode");
			else
				Console.WriteLine("Module is in Program Mode");

		}

		// Function: runMode
		// Description: This function puts the connected EVB in Run Mode
		//		After re-booting, the EVB will then go to Run Mode
		void runMode(UInt32 ftdi_Handle)
		{
			FT_STATUS uiStatus = FT_STATUS.FT_OTHER_ERROR;

			Console.WriteLine("Putting the Module in Run Mode...");

			byte bitMode = 0x20;
			// The masks here are the program-mode masks with bit 1 also set (0xf2 versus 0xf0,
			// 0xf6 versus 0xf4). That bit is the only difference between the two sequences.
			byte pinMask = 0xf2;
			uiStatus = FT_SetBitMode(ftdi_Handle, pinMask, bitMode);
			Thread.Sleep(1000);

			pinMask = 0xf6; // reset Low
			uiStatus = FT_SetBitMode(m_hPort, pinMask, bitMode);
			Thread.Sleep(1000);

			pinMask = 0xf2; // reset High
			uiStatus = FT_SetBitMode(m_hPort, pinMask, bitMode);

			if (uiStatus != FT_STATUS.FT_OK)
				Console.WriteLine("Failed to put module into Run Mode");
			else
				Console.WriteLine("Module is in Run Mode");

		}

		void helpMode()
		{
			Version ver = Assembly.GetExecutingAssembly().GetName().Version; 

			Console.WriteLine("");
			Console.WriteLine("soldaLor ver. " + ver.Major + "." + ver.Minor);

			Console.WriteLine("");
			Console.WriteLine("-p or -P: Program Mode");
			Console.WriteLine("-r or -R: Run Mode");
			Console.WriteLine("-h or -H: Help");
			Console.WriteLine("");
			Console.WriteLine("Usage:");
			Console.WriteLine("1. To put the EVB in Program Mode: ");
			// The <COM> argument must be the bare number, such as 3, because Main parses it with
			// UInt32.TryParse.
			Console.WriteLine("soldaLor <COM> -p");
			Console.WriteLine("");
			Console.WriteLine("2. To put the EVB in Run Mode: ");
			Console.WriteLine("soldaLor <COM> -r");
			Console.WriteLine("");
			Console.WriteLine("3. For Help: ");
			Console.WriteLine("soldaLor -h");
			Console.WriteLine("");
		}
	}
}
