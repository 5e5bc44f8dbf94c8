/*
 * Launches soldaLor.exe from the test output folder with the FTD2XX library beside it, choosing
 * the reported devices through the FTD2XX_COMPORTS environment variable, then checks the console
 * text and the pin writes that library prints on stderr.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;
using Xunit;

namespace Tests
{
	/// <summary>
	/// soldaLor.exe run as a process, with the FTD2XX stand-in beside it.
	/// </summary>
	public class SoldaLorTests
	{
		/// <summary>
		/// Runs soldaLor with the devices on these COM numbers; returns its stdout and the pin
		/// writes that the stand-in prints on stderr.
		/// </summary>
		static Tuple<string, string[]> Run(string comPorts, string args)
		{
			ProcessStartInfo start = new ProcessStartInfo(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "soldaLor.exe"), args);
			start.UseShellExecute = false;
			start.RedirectStandardOutput = true;
			start.RedirectStandardError = true;
			start.EnvironmentVariables["FTD2XX_COMPORTS"] = comPorts;
			using (Process process = Process.Start(start))
			{
				// Stderr is read asynchronously while stdout is read to the end, so neither
				// redirected pipe can fill and stall the child.
				Task<string> error = process.StandardError.ReadToEndAsync();
				string output = process.StandardOutput.ReadToEnd();
				process.WaitForExit();
				// Empty entries are dropped, so a run with no pin writes yields an empty array.
				return Tuple.Create(output, error.Result.Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries));
			}
		}

		[Fact]
		public void HelpShowsTheVersion()
		{
			Version version = typeof(soldaLor.soldaLor).Assembly.GetName().Version;
			Assert.Contains(String.Format("soldaLor ver. {0}.{1}", version.Major, version.Minor), Run("", "-h").Item1);
		}

		[Fact]
		public void ProgramModePulsesF0F4F0InCbusBitBangMode()
		{
			// Devices are reported on COM3 and COM7 and the program is pointed at 7.
			Tuple<string, string[]> run = Run("3,7", "7 -p");

			Assert.Contains("Module is in Program Mode", run.Item1);
			// Exactly three writes are expected, in order, all in mode 0x20, the middle one
			// differing from the outer ones by 0x04.
			Assert.Equal(new[] { "FTD2XX stand-in: COM7 pins 0xF0 mode 0x20", "FTD2XX stand-in: COM7 pins 0xF4 mode 0x20", "FTD2XX stand-in: COM7 pins 0xF0 mode 0x20" }, run.Item2);
		}

		[Fact]
		public void RunModePulsesF2F6F2InCbusBitBangMode()
		{
			Tuple<string, string[]> run = Run("3,7", "7 -r");

			Assert.Contains("Module is in Run Mode", run.Item1);
			Assert.Equal(new[] { "FTD2XX stand-in: COM7 pins 0xF2 mode 0x20", "FTD2XX stand-in: COM7 pins 0xF6 mode 0x20", "FTD2XX stand-in: COM7 pins 0xF2 mode 0x20" }, run.Item2);
		}

		[Fact]
		public void ErrorsAreReportedAndNoPinIsTouched()
		{
			Assert.Contains("Invalid Number of Arguments", Run("3,7", "").Item1);
			// An empty COM list means no device is reported at all.
			Assert.Contains("Failed to get devices", Run("", "3 -p").Item1);
			Assert.Contains("Invalid COM Port", Run("3,7", "5 -p").Item1);

			Tuple<string, string[]> wrongFlag = Run("3,7", "7 -q");
			Assert.Contains("Invalid Argument(s)", wrongFlag.Item1);
			Assert.Empty(wrongFlag.Item2);
		}
	}
}
