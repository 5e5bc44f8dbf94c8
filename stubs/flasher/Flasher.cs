// STAND-IN: replaces the external command-line flasher that DosCommandSet runs as peltezo.exe,
// together with the Wi-Fi module on its port (hardware we can't have here). It takes the
// argument forms that DosCommandSet sends and answers from those arguments, the files it is
// given and module.txt beside it, which describes the simulated module. Each run is appended
// to flasher.log beside it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace flasher
{
	static class Flasher
	{
		/// <summary>
		/// What the flasher answers once its bridge to the module is open.
		/// </summary>
		const int BRIDGE_OPEN = 0x415050;

		/// <summary>
		/// Its own folder. DosCommandSet starts it by a path with backslashes, which stay in that
		/// path under Mono, so they are turned into the separator that Path splits on.
		/// </summary>
		static readonly string Folder = Path.GetDirectoryName(typeof(Flasher).Assembly.Location.Replace('\\', '/'));

		static int Main(string[] args)
		{
			int exitCode;
			try
			{
				exitCode = Run(args);
			}
			catch (Exception ex)
			{
				Console.Error.WriteLine("ERROR: " + ex.Message);
				exitCode = 1;
			}
			// The module's side of each run, what it was sent and how it ended, for a reader.
			File.AppendAllText(Path.Combine(Folder, "flasher.log"),
				String.Join(" ", args) + " => " + exitCode + Environment.NewLine);
			return exitCode;
		}

		static int Run(string[] args)
		{
			// -S<port>, -x (921600 baud) and -v may stand anywhere; the rest is the command.
			string link = "SPI";
			string baud = "115200";
			List<string> command = new List<string>();
			foreach (string arg in args)
			{
				if (arg.StartsWith("-S") && arg.Length > 2)
					link = "port " + arg.Substring(2);
				else if (arg == "-x")
					baud = "921600";
				else if (arg != "-v")
					command.Add(arg);
			}
			if (command.Count == 0)
				throw new ArgumentException("no command given");
			Console.WriteLine("Link: {0}{1}", link, link == "SPI" ? "" : " at " + baud + " baud");

			if (command[0] == "-w" && command.Count == 1)
			{
				Console.WriteLine("Bridge open");
				return BRIDGE_OPEN;
			}
			if (command[0] == "-m" && command.Count == 2)
				return ReadOtp(command[1]);
			if (command[0] == "-E" && command.Count == 3)
				return Erase(ParseAddress(command[1]), ParseAddress(command[2]));
			if (command.Count == 6 && command[0].StartsWith("-c") && command[1] == "-n" + command[0].Substring(2) && command[2] == "-1" && command[4] == "-2")
				return WriteCopy(command[0].Substring(2), command[3], command[5]);
			throw new ArgumentException("unknown arguments: " + String.Join(" ", command));
		}

		/// <summary>
		/// Runs the module-side program, then reports the module's OTP as the last two stderr
		/// lines: type and silicon version, then the MAC address.
		/// </summary>
		static int ReadOtp(string program)
		{
			if (!File.Exists(program))
				throw new FileNotFoundException("module program not found: " + program);
			Dictionary<string, string> module = ReadModule();
			Console.WriteLine("Running {0} ({1} bytes) on the module", Path.GetFileName(program), new FileInfo(program).Length);
			Console.Error.WriteLine("Module Type: {0} {1}", module["type"], module["silicon"]);
			Console.Error.WriteLine("MAC Address: {0}", module["mac"]);
			return 0;
		}

		static Dictionary<string, string> ReadModule()
		{
			Dictionary<string, string> module = new Dictionary<string, string>();
			foreach (string line in File.ReadAllLines(Path.Combine(Folder, "module.txt")))
			{
				int eq = line.IndexOf('=');
				if (!line.StartsWith("#") && eq > 0)
					module[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim();
			}
			foreach (string key in new[] { "type", "silicon", "mac" })
			{
				if (!module.ContainsKey(key))
					throw new InvalidDataException("module.txt has no " + key);
			}
			return module;
		}

		static uint ParseAddress(string text)
		{
			uint address;
			if (!text.StartsWith("0x") || !UInt32.TryParse(text.Substring(2), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out address))
				throw new ArgumentException("bad address: " + text);
			return address;
		}

		static int Erase(uint start, uint end)
		{
			if (end <= start)
				throw new ArgumentException(String.Format("bad erase range 0x{0:X} to 0x{1:X}", start, end));
			Console.WriteLine("Erasing 0x{0:X6} to 0x{1:X6} ({2} bytes)", start, end, end - start);
			Console.WriteLine("Erase done");
			return 0;
		}

		static int WriteCopy(string copy, string image, string superblock)
		{
			long imageLength = NonEmptyLength(image);
			long superblockLength = NonEmptyLength(superblock);
			Console.WriteLine("Copy {0}: writing {1} ({2} bytes) with superblock {3} ({4} bytes)",
				copy, Path.GetFileName(image), imageLength, Path.GetFileName(superblock), superblockLength);
			Console.WriteLine("Copy {0} written", copy);
			return 0;
		}

		static long NonEmptyLength(string path)
		{
			if (!File.Exists(path))
				throw new FileNotFoundException("file not found: " + path);
			long length = new FileInfo(path).Length;
			if (length == 0)
				throw new InvalidDataException("empty file: " + path);
			return length;
		}
	}
}
