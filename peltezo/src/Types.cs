using System;
using System.Collections.Generic;

namespace peltezo
{
	// SETTINGS ///////////////////////////////////////////////////////////
	public enum Interface { Uart, Spi }

	/// <summary>
	/// br1 is 115200 and br9 921600 baud over UART; sc1 is the SPI clock, which takes no port.
	/// </summary>
	public enum BRate { br1, br9, sc1 }

	public enum ImageCopies { ic1, ic2, ic3 }

	public enum SuperblockCopies { None, twoCopy, threeCopy }

	public enum GsVersion { None, Gs2011MIE, Gs2011MIZ, Gs2011MIES, Gs2011MIPS, Gs2100MIP, Gs2100MIE }

	public enum Status { None, Success, Error }

	/// <summary>
	/// The choices made on the setup page and the module data read by the connection check.
	/// </summary>
	public class ProgramSettings
	{
		public Interface Interface { get; set; }
		public string Port { get; set; } = "";
		public BRate BRate { get; set; }
		public ImageCopies ImageCopies { get; set; }
		public SuperblockCopies SuperblockCopies { get; set; }
		public GsVersion GsVersion { get; set; }
		public string MacAddress { get; set; } = "";
		public string Silicon { get; set; } = "";
	}

	// NAVIGATION ///////////////////////////////////////////////////////////
	public enum ButtonPosition { }

	public enum ProgramPage { }

	public enum DeviceMode { }

	/// <summary>
	/// A page that FormMain shows inside itself.
	/// </summary>
	public interface IFormPage
	{
		void OnShow();
		void ClearSettings();
	}

	// DELEGATES ///////////////////////////////////////////////////////////
	public delegate void MethodWithStringsListParam(List<string> messages);

	public delegate Tuple<int, String, String, String> CheckConnectionWithMacDelegate(MethodWithStringsListParam SetUserMessage, GsVersion gs, BRate br, string port);

	public delegate int ProgramFileWithGsDelegate(MethodWithStringsListParam SetUserMessage, GsVersion gs, ImageCopies ic, BRate br, string[] arguments);
}
