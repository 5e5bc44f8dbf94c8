/*
 * Tests that drive the window through the Ui helpers or call DosCommandSet directly, and then
 * check what reached the log box, the settings and the flasher program in the flasher folder
 * beside the test binaries. That flasher appends one line per run to flasher.log, in the form
 * "arguments => exit code", so the log shows exactly which commands were sent and how each ended.
 * Each test gets its own temporary folder for the .bin files it builds. The constructor deletes
 * flasher.log first, so the lines a test reads are only its own.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using peltezo;
using Xunit;

namespace Tests
{
	/// <summary>
	/// Check Connection, the file pickers, Erase Only and Erase and Program, and the rules they
	/// rest on, run against the flasher stand-in in flasher\.
	/// </summary>
	public class FlashTests : IDisposable
	{
		/// <summary>
		/// This must be the folder the flasher writes its log into, which is the folder it runs
		/// from.
		/// </summary>
		static readonly string FlasherLog = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "flasher", "flasher.log");
		/// <summary>
		/// A fresh GUID per instance keeps the files of one test apart from those of any other.
		/// </summary>
		readonly string _folder = Path.Combine(Path.GetTempPath(), "peltezo-tests-" + Guid.NewGuid().ToString("N"));

		public FlashTests()
		{
			Directory.CreateDirectory(_folder);
			// File.Delete does not throw when the file is absent, so this also works before the
			// first run.
			File.Delete(FlasherLog);
		}

		public void Dispose()
		{
			Directory.Delete(_folder, true);
		}

		/// <summary>
		/// A .bin whose first four bytes are "flok" (superblock) or "fwok" (firmware) when the
		/// second byte is 'l' or 'w', with the copy mark at bytes 4116 to 4119.
		/// </summary>
		string Bin(string name, char second, byte copyMark = 0)
		{
			// 4200 bytes is enough to reach the copy mark at bytes 4116 to 4119; the other bytes
			// stay zero.
			byte[] data = new byte[4200];
			data[0] = (byte)'f';
			data[1] = (byte)second;
			data[2] = (byte)'o';
			data[3] = (byte)'k';
			// All four mark bytes get the same value: 0xFF makes a two-copy superblock and 0x12 a
			// three-copy one in these tests.
			for (int i = 4116; i < 4120; i++)
				data[i] = copyMark;
			string path = Path.Combine(_folder, name);
			File.WriteAllBytes(path, data);
			return path;
		}

		static string[] FlasherRuns()
		{
			// This throws FileNotFoundException if no run was logged since the constructor or the
			// last delete.
			return File.ReadAllLines(FlasherLog);
		}

		/// <summary>
		/// The window with SPI chosen and the page where a good check leaves it.
		/// </summary>
		static FormMain StartChecked(string moduleType, out FormSetup setup)
		{
			FormMain main = Ui.Start();
			// Index 1 is SPI, so the flasher gets no -S port argument and no -x.
			Ui.Find<ComboBox>(main, "cbInterface").SelectedIndex = 1;
			// The real check fails here (see below), so GoodCheck puts the page into its checked
			// state without it.
			setup = Ui.GoodCheck(main, moduleType);
			return main;
		}

		// The bridge answers 0x415050 (4280400), which reaches DosCommandSet under Linux as its
		// low 8 bits, 0x50: so the check fails here.
		[Fact]
		public void CheckConnectionRunsTheBridgeAndHereShowsTheChecklist()
		{
			using (FormMain main = Ui.Start())
			{
				Ui.Find<ComboBox>(main, "cbInterface").SelectedIndex = 1;
				Ui.Click(main, "btnChkConnection");
				// This waits for the last line of the checklist, so the asserts below see the
				// whole failure report.
				Ui.WaitFor(() => Ui.Log(main).Contains("[6] ensure GPIO25"));

				Assert.Contains("Communicating with the Module...", Ui.Log(main));
				Assert.Contains("Failure in connection with UNKNOWN silicon", Ui.Log(main));
				// Over SPI the bridge command is only "-w -v".
				Assert.Equal(new[] { "-w -v => 4280400" }, FlasherRuns());
				Assert.Equal("ERROR", Ui.Find<Label>(main, "lblStatus").Text);
				// A failed check leaves Erase Only disabled.
				Assert.False(Ui.Find<Button>(main, "btnEraseFlash").Enabled);
			}
		}

		[Fact]
		public void ATwoCopySuperblockIsTakenAndSaidSo()
		{
			FormSetup setup;
			using (FormMain main = StartChecked("GS2011MIE", out setup))
			{
				Ui.Pick(setup, "btnSB", Bin("sb.bin", 'l', 0xFF));

				Assert.Contains("A Valid Two-Copy SuperBlock File was Selected!!", Ui.Log(main));
				Assert.Equal(SuperblockCopies.twoCopy, main.ProgramSettings.SuperblockCopies);
			}
		}

		[Fact]
		public void MultipleImagesOpenThePickersThatTheSuperblocksCopiesAllow()
		{
			FormSetup setup;
			using (FormMain main = StartChecked("GS2011MIE", out setup))
			{
				Ui.Pick(setup, "btnSB", Bin("sb.bin", 'l'));
				Ui.Find<RadioButton>(setup, "radBtnAll").Checked = true;
				// With a zero copy mark, All Images gives three copies and opens both the previous
				// and the factory picker.
				Assert.Equal(ImageCopies.ic3, main.ProgramSettings.ImageCopies);
				Assert.True(Ui.Find<Button>(setup, "btnPreviousVersion").Enabled);
				Assert.True(Ui.Find<Button>(setup, "btnFactoryVersion").Enabled);

				// A valid previous image does not make up for an invalid current one.
				Ui.Pick(setup, "btnCurrentVersion", Bin("bad.bin", 'x'));
				Ui.Pick(setup, "btnPreviousVersion", Bin("previous.bin", 'w'));
				// Program stays disabled because the current image failed its signature.
				Assert.False(Ui.Find<Button>(setup, "btnProgramFlash").Enabled);

				Ui.Pick(setup, "btnCurrentVersion", Bin("fw.bin", 'w'));
				Assert.Contains("A Valid Current Version Firmware Image was Selected!!", Ui.Log(main));
				Assert.True(Ui.Find<Button>(setup, "btnProgramFlash").Enabled);

				// A two-copy superblock picked now closes the factory picker and sets two copies.
				Ui.Pick(setup, "btnSB", Bin("sb2.bin", 'l', 0xFF));
				// The two-copy mark lowers three image copies to two and closes the factory
				// picker.
				Assert.Equal(ImageCopies.ic2, main.ProgramSettings.ImageCopies);
				Assert.False(Ui.Find<Button>(setup, "btnFactoryVersion").Enabled);

				Ui.Find<RadioButton>(setup, "radBtnOne").Checked = true;
				Assert.Equal(ImageCopies.ic1, main.ProgramSettings.ImageCopies);
				Assert.False(Ui.Find<Button>(setup, "btnFactoryVersion").Enabled);
			}
		}

		[Fact]
		public void EraseOnlyErasesTheModulesFlash()
		{
			FormSetup setup;
			using (FormMain main = StartChecked("GS2011MIZ", out setup))
			{
				Ui.Click(setup, "btnEraseFlash");
				Ui.WaitFor(() => Ui.Log(main).Contains("Finished Erasing Module Flash !!!"));

				Assert.Contains("Successfully Erased Module Flash!!!", Ui.Log(main));
				// GS2011MIZ erases 0x400000 bytes (4 MiB), and over SPI the command has no port or
				// baud switch.
				Assert.Equal(new[] { "-E 0x00 0x400000 -v => 0" }, FlasherRuns());
				Assert.Equal("OK", Ui.Find<Label>(main, "lblStatus").Text);
			}
		}

		[Fact]
		public void EraseAndProgramWritesTheImageWithTheSuperblock()
		{
			FormSetup setup;
			using (FormMain main = StartChecked("GS2100MIE", out setup))
			{
				string superblock = Bin("sb.bin", 'l');
				string image = Bin("fw.bin", 'w');
				Ui.Pick(setup, "btnSB", superblock);
				Ui.Pick(setup, "btnCurrentVersion", image);
				// All three paths filled, then Single Image: one copy is written.
				Ui.Find<RadioButton>(setup, "radBtnAll").Checked = true;
				Ui.Pick(setup, "btnPreviousVersion", Bin("previous.bin", 'w'));
				Ui.Pick(setup, "btnFactoryVersion", Bin("factory.bin", 'w'));
				// Going back to Single Image means only copy 1 is written, even though the
				// previous and factory paths are still filled.
				Ui.Find<RadioButton>(setup, "radBtnOne").Checked = true;
				Ui.Click(setup, "btnProgramFlash");
				Ui.WaitFor(() => Ui.Log(main).Contains("Finished Programming Module Flash !!!"));

				Assert.Contains("Succesfully Programmed!!!", Ui.Log(main));
				// GS2100MIE erases 0x200000 bytes (2 MiB) before the single write of image and
				// superblock.
				Assert.Equal(new[] { "-E 0x00 0x200000 -v => 0", String.Format("-c1 -n1 -1 {0} -2 {1} -v => 0", image, superblock) }, FlasherRuns());
			}
		}

		[Fact]
		public void SignaturesDecideWhichFilesAreTakenAndTheCopyMarkTheirNumber()
		{
			FormSetup setup;
			using (FormMain main = StartChecked("GS2011MIE", out setup))
			{
				Ui.Pick(setup, "btnSB", Bin("sb3.bin", 'l', 0x12));
				Assert.Contains("A Valid Three-Copy SuperBlock File was Selected!!", Ui.Log(main));
				Assert.Equal(SuperblockCopies.threeCopy, main.ProgramSettings.SuperblockCopies);

				// A superblock is no firmware image: the two differ in the second byte.
				Ui.Pick(setup, "btnCurrentVersion", Bin("sb-as-fw.bin", 'l'));
				Assert.Contains("An Invalid Current Version Firmware Image was Selected!!", Ui.Log(main));
				Ui.Pick(setup, "btnCurrentVersion", Bin("fw.bin", 'w'));
				Assert.True(Ui.Find<Button>(setup, "btnProgramFlash").Enabled);

				Ui.Pick(setup, "btnSB", Bin("bad.bin", 'x'));
				Assert.Contains("An Invalid SuperBlock Image was Selected!!", Ui.Log(main));
				// An invalid superblock disables Program, even with a valid current image picked.
				Assert.False(Ui.Find<Button>(setup, "btnProgramFlash").Enabled);

				// A file too short to hold the copy mark is no superblock either.
				string shortFile = Path.Combine(_folder, "short.bin");
				File.WriteAllBytes(shortFile, new byte[] { (byte)'f', (byte)'l', (byte)'o', (byte)'k' });
				// A valid superblock is picked first, so the EndsWith below proves that the short
				// file itself was judged invalid.
				Ui.Pick(setup, "btnSB", Bin("sb3.bin", 'l', 0x12));
				Ui.Pick(setup, "btnSB", shortFile);
				Assert.EndsWith("An Invalid SuperBlock Image was Selected!!" + Environment.NewLine, Ui.Log(main));
				Assert.False(Ui.Find<Button>(setup, "btnProgramFlash").Enabled);
			}
		}

		[Fact]
		public void EraseCoversFourMiBOnMIEAndMIZTwoMiBOnTheOthersAndFailsEmptyOnNone()
		{
			// This runs the erase once for each of the seven GsVersion values.
			foreach (GsVersion gs in Enum.GetValues(typeof(GsVersion)))
			{
				List<string> messages = new List<string>();
				// "-S7" is the port; br9 adds -x after it, and -v comes last.
				int result = DosCommandSet.EraseInternalFlash(messages.AddRange, gs, ImageCopies.ic1, BRate.br9, new[] { "-S7" });

				// For None the flasher is run with no arguments: the joined argument line is empty
				// and it exits 1 with "no command given".
				string expected = gs == GsVersion.None ? " => 1"
					: gs == GsVersion.Gs2011MIE || gs == GsVersion.Gs2011MIZ ? "-E 0x00 0x400000 -S7 -x -v => 0"
					: "-E 0x00 0x200000 -S7 -x -v => 0";
				Assert.Equal(expected, FlasherRuns().Last());
				Assert.Equal(gs == GsVersion.None ? Constants.FAIL_RET : Constants.SUCCESS, result);
				Assert.Equal(gs == GsVersion.None ? "Failed Erasing Module Flash!!!" : "Successfully Erased Module Flash!!!", messages.Last());
			}
		}

		[Fact]
		public void ChainedCopiesStopAtTheFirstFailure()
		{
			string superblock = Bin("sb.bin", 'l');
			string image = Bin("fw.bin", 'w');
			string gone = Path.Combine(_folder, "gone.bin");
			List<string> messages = new List<string>();

			// The arguments are, in order, the superblock, the current, previous and factory
			// images, and the port.
			int result = DosCommandSet.ProgramWlanAppsFlash(messages.AddRange, GsVersion.Gs2011MIE, ImageCopies.ic3, BRate.br1,
				new[] { superblock, image, gone, image, "-S7" });

			Assert.Equal(Constants.FAIL_RET, result);
			Assert.Equal("Failed Programming!!!", messages.Last());
			// gone.bin does not exist, so the flasher exits 1 on copy 2 and copy 3 is never run.
			Assert.Equal(new[] { "-E 0x00 0x400000 -S7 -v => 0", "-c1 -n1 -1 " + image + " -2 " + superblock + " -S7 -v => 0", "-c2 -n2 -1 " + gone + " -2 " + superblock + " -S7 -v => 1" }, FlasherRuns());

			File.Delete(FlasherLog);
			Assert.Equal(Constants.SUCCESS, DosCommandSet.ProgramWlanAppsFlash(messages.AddRange, GsVersion.Gs2011MIE, ImageCopies.ic3, BRate.br1,
				new[] { superblock, image, image, image, "-S7" }));
			// Skip(1) passes over the erase line; the copies run in order 1, 2, 3.
			Assert.Equal(new[] { "-c1", "-c2", "-c3" }, FlasherRuns().Skip(1).Select(run => run.Split(' ')[0]));

			// Over SPI no copy gets the 921600 switch -x.
			File.Delete(FlasherLog);
			// The port here is an empty string; the runs are the erase and three copies.
			DosCommandSet.ProgramWlanAppsFlash(messages.AddRange, GsVersion.Gs2011MIE, ImageCopies.ic3, BRate.sc1, new[] { superblock, image, image, image, "" });
			Assert.Equal(4, FlasherRuns().Length);
			Assert.DoesNotContain(FlasherRuns(), run => run.Contains(" -x "));
		}

		// A flasher still running at its timeout is stopped: the check's silent runs and the
		// erase and program runs alike. A timeout of 0 ms is one that every run outlasts.
		[Fact]
		public void AFlasherPastItsTimeoutIsStopped()
		{
			// The flasher that DosCommandSet runs is named peltezo.exe.
			string flasher = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "flasher", "peltezo.exe");
			BindingFlags flags = BindingFlags.NonPublic | BindingFlags.Static;
			MethodInfo noUpdate = typeof(DosCommandSet).GetMethod("runCommandLineAsyncNoUpdate", flags);
			// The overload is picked by its parameters: a list, the flasher path, its arguments, a
			// timeout in ms and the message callback.
			MethodInfo withUpdate = typeof(DosCommandSet).GetMethod("runCommandLineAsyncWithUpdate", flags, null,
				new[] { typeof(List<string>), typeof(string), typeof(string), typeof(int), typeof(MethodWithStringsListParam) }, null);
			List<string> messages = new List<string>();

			// The arguments are the path, the command and a 0 ms timeout; Item1 is the result
			// code.
			Tuple<int, List<string>, List<string>> check = (Tuple<int, List<string>, List<string>>)noUpdate.Invoke(null, new object[] { flasher, "-w -v", 0 });
			int erase = (int)withUpdate.Invoke(null, new object[] { new List<string>(), flasher, "-E 0x00 0x200000 -v", 0, new MethodWithStringsListParam(messages.AddRange) });

			Assert.Equal(Constants.FAIL_RET, check.Item1);
			Assert.Equal(Constants.FAIL_RET, erase);
			// The abort notice reaches the caller through the callback.
			Assert.Contains("-------- Time out and Aborted --------", messages);
			// Left running, either would finish and log its run well within this.
			Thread.Sleep(3000);
			// The constructor deleted the log, so an absent log shows that neither run got far
			// enough to write its line.
			Assert.False(File.Exists(FlasherLog));
		}

		[Fact]
		public void ProgrammingWithFewerThanFiveArgumentsThrows()
		{
			// Four arguments, one short of the five that programming needs.
			Assert.Throws<ArgumentException>(() => DosCommandSet.ProgramWlanAppsFlash(messages => { }, GsVersion.Gs2011MIE, ImageCopies.ic1, BRate.sc1, new[] { "a", "b", "c", "d" }));
		}
	}
}
