using System;
using System.Windows.Forms;

namespace peltezo
{
	static class Program
	{
		/// <summary>
		/// The start: runs the main window, which shows the setup page inside itself.
		/// </summary>
		[STAThread]
		static void Main()
		{
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);
			Application.Run(new FormMain());
		}
	}
}
