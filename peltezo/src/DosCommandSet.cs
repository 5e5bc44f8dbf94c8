/*
 * Runs the peltezo.exe flasher from a configured folder as a hidden child process to check the
 * module connection, erase its flash and write firmware images. Two private runners start the
 * process with standard output and error redirected, and wait up to a timeout for it to exit and
 * for both streams to end. On timeout they stop reading and kill the process. One runner forwards
 * each line to a UI callback, and the other collects the lines and returns them with the exit
 * code. The public methods build argument strings from the chip group, baud-rate choice and port,
 * chain the runs, and turn exit codes into Constants.SUCCESS or Constants.FAIL_RET. The folder and
 * the three timeouts are read once from app settings before first use.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Configuration;
using System.Diagnostics;
using System.Threading;

namespace peltezo
{
    class DosCommandSet
    {
        /// <summary>
        /// Folder that holds the flasher tools, set once by the static constructor. Every tool path
        /// in this class is this folder plus a file name.
        /// </summary>
        private static String _DosCommandPath = "";

        /// <summary>
        /// m.s.
        /// </summary>
        private static readonly int _TimeoutStdMS = 1000 * 30;

        /// <summary>
        /// m.s.
        /// </summary>
        private static readonly int _TimeoutLongMS = 1000 * 300;

        /// <summary>
        /// 20 min. converted to m.s.
        /// </summary>
        private static readonly int _TimeoutExtralongMS = 1000 * 1200;

        /// <summary>
        /// Runs once, before the first use of the class, and replaces the field defaults with
        /// values from app settings.
        /// </summary>
        static DosCommandSet()
        {
            // Joined with no separator, and file names such as peltezo.exe are appended straight
            // after it. The DosCmdPath setting must therefore begin and end with a backslash.
            _DosCommandPath = Application.StartupPath + ConfigurationManager.AppSettings["DosCmdPath"];
            // The settings are in seconds and are multiplied into milliseconds, so "300" becomes
            // 300000. A missing key makes Trim throw, and text that is not a number makes
            // Convert.ToInt32 throw. Either way the type fails to initialize, and every later use
            // of the class throws.
            _TimeoutLongMS = Convert.ToInt32(ConfigurationManager.AppSettings["TimeoutLongSec"].Trim()) * 1000;
            _TimeoutStdMS = Convert.ToInt32(ConfigurationManager.AppSettings["TimeoutStdSec"].Trim()) * 1000;
            _TimeoutExtralongMS = Convert.ToInt32(ConfigurationManager.AppSettings["TimeoutExtralongSec"].Trim()) * 1000;
        }

        private static int runCommandLineAsyncWithUpdate(List<String> headers, string cmdPath, string args, MethodWithStringsListParam SetUserMessage)
        {
            // Same run with the standard timeout.
            return runCommandLineAsyncWithUpdate(headers, cmdPath, args, _TimeoutStdMS, SetUserMessage);
        }

        /// <summary>
        /// This method applies the ReadLine method to read the end-of-stream and timeout conditions. After the timeout value is set, the command exits after timeout. Once the app exits within the timeout value, the overridden WaitForExit(Int32) method also ensures that all the asynchronous event handling has finished.
        /// </summary>
        /// <param name="headers">Update the header Text presented to the UI.</param>
        private static int runCommandLineAsyncWithUpdate(List<String> headers, string cmdPath, string args, int timeout, MethodWithStringsListParam SetUserMessage)
        {
            // Before the process starts, the headers and then the full command line are sent to
            // the UI as one list, so the user sees what is about to run.
            if (SetUserMessage != null)
            {
                List<String> result = new List<string>();
                result.AddRange(headers);
                result.Add(cmdPath + "   " + args);
                SetUserMessage(result);

            }

            // Stays FAIL_RET (-1) unless the process finishes in time. A tool that itself exits
            // with -1 looks the same to callers.
            int exitCode = Constants.FAIL_RET;
            using (Process process = new Process())
            {
                if (process != null)
                {
                    process.Close();
                }
                process.StartInfo.FileName = cmdPath;
                process.StartInfo.Arguments = args;
                // Process can redirect the streams only when UseShellExecute is false.
                // CreateNoWindow keeps the console hidden.
                process.StartInfo.UseShellExecute = false;
                process.StartInfo.CreateNoWindow = true;
                process.StartInfo.WindowStyle = ProcessWindowStyle.Minimized;
                process.StartInfo.RedirectStandardOutput = true;
                process.StartInfo.RedirectStandardError = true;
                // The handlers set these events when their stream ends. The completion check needs
                // both, so output that is still arriving after exit is not lost.
                using (AutoResetEvent outputWaitHandle = new AutoResetEvent(false))
                {
                    using (AutoResetEvent errorWaitHandle = new AutoResetEvent(false))
                    {
                        // The handlers are attached before Start so that no early line is missed.
                        // Process raises these events on worker threads, so the callback may be
                        // called off the UI thread.
                        process.OutputDataReceived += (sender, e) =>
                        {
                            // A null Data marks the end of the stream, not an empty line.
                            if (e.Data == null)
                            {
                                outputWaitHandle.Set();
                            }
                            else
                            {
                                // Lines that are only whitespace are dropped. Each kept line is
                                // trimmed, its tabs become five spaces, and it is sent as its own
                                // one-item list.
                                if (SetUserMessage != null && e.Data.Trim().Length > 0)
                                    SetUserMessage(new List<String> { e.Data.Trim().Replace("\t", "     ") });
                            }
                        };

                        process.ErrorDataReceived += (sender, e) =>
                        {
                            if (e.Data == null)
                            {
                                errorWaitHandle.Set();
                            }
                            else
                            {
                                if (SetUserMessage != null && e.Data.Trim().Length > 0)
                                    SetUserMessage(new List<String> { e.Data.Trim().Replace("\t", "     ") });
                            }
                        };

                        // BeginOutputReadLine and BeginErrorReadLine may only be called after
                        // Start.
                        process.Start();

                        process.BeginOutputReadLine();
                        // In the completion check, each of the three waits gets the full timeout.
                        // The worst case is therefore about three times the timeout, for example
                        // up to 90 s with a 30 s standard timeout. If WaitForExit fails, the
                        // stream waits are skipped.
                        process.BeginErrorReadLine();

                        // Wait for exit for a maximum time
                        if (process.WaitForExit(timeout) && outputWaitHandle.WaitOne(timeout) && errorWaitHandle.WaitOne(timeout))
                        {
                            // Process completed. Check process.ExitCode here.
                            exitCode = process.ExitCode;
                            // The exit code is shown only on this path. After a timeout the UI
                            // sees only the abort line.
                            if (SetUserMessage != null)
                            {
                                SetUserMessage(new List<string> { String.Format("-------- Completed with ExitCode ({0}) --------", exitCode), "" });
                            }

                        }
                        else
                        {
                            // Timed out.
                            if (process != null)
                            {
                                // Reading is cancelled before Close, so the handlers stop
                                // forwarding lines once the timeout is reported. A flasher still
                                // running is stopped, so it no longer holds the port.
                                process.CancelErrorRead();
                                process.CancelOutputRead();
                                if (!process.HasExited)
                                    process.Kill();
                                process.Close();
                            }
                            // exitCode is still FAIL_RET here, so callers see failure.
                            if (SetUserMessage != null)
                            {
                                SetUserMessage(new List<string> { "-------- Time out and Aborted --------", "" });
                            }
                        }
                    }
                }
            }

            // The process exit code, or FAIL_RET after a timeout.
            return exitCode;
        }


        /// <summary>
        /// Like the updating runner, but it sends nothing to a UI. It returns (exit code, output
        /// lines, error lines). After a timeout it returns (FAIL_RET, null, a list that holds the
        /// command line).
        /// </summary>
        private static Tuple<int, List<String>, List<String>> runCommandLineAsyncNoUpdate(string cmdPath, string args, int timeout)
        {
            // Default result, replaced on both the completed and the timed-out path.
            Tuple<int, List<String>, List<String>> result = new Tuple<int, List<String>, List<String>>(Constants.FAIL_RET, null, null);

            using (Process process = new Process())
            {
                process.StartInfo.FileName = cmdPath;
                process.StartInfo.Arguments = args;
                process.StartInfo.UseShellExecute = false;
                process.StartInfo.CreateNoWindow = true;
                process.StartInfo.WindowStyle = ProcessWindowStyle.Minimized;
                process.StartInfo.RedirectStandardOutput = true;
                process.StartInfo.RedirectStandardError = true;

                // The handlers fill these lists on worker threads. They are handed out only after
                // both end-of-stream events have fired.
                List<String> outputLines = new List<string>();
                List<String> errorLines = new List<string>();

                using (AutoResetEvent outputWaitHandle = new AutoResetEvent(false))
                {
                    using (AutoResetEvent errorWaitHandle = new AutoResetEvent(false))
                    {

                        process.OutputDataReceived += (sender, e) =>
                        {
                            if (e.Data == null)
                            {
                                outputWaitHandle.Set();
                            }
                            else
                            {
                                // The same filtering as in the updating runner: blank lines are
                                // dropped, the rest are trimmed and have tabs replaced.
                                if (e.Data.Trim().Length > 0)
                                    outputLines.Add(e.Data.Trim().Replace("\t", "     "));
                            }
                        };

                        process.ErrorDataReceived += (sender, e) =>
                        {
                            if (e.Data == null)
                            {
                                errorWaitHandle.Set();
                            }
                            else
                            {
                                if (e.Data.Trim().Length > 0)
                                    errorLines.Add(e.Data.Trim().Replace("\t", "     "));
                            }
                        };

                        process.Start();

                        process.BeginOutputReadLine();
                        process.BeginErrorReadLine();

                        // Wait for exit for a maximum time
                        if (process.WaitForExit(timeout) && outputWaitHandle.WaitOne(timeout) && errorWaitHandle.WaitOne(timeout))
                        {
                            // Process completed. Check process.ExitCode here.
                            result = new Tuple<int, List<string>, List<string>>(process.ExitCode, outputLines, errorLines);

                        }
                        else
                        {
                            // Timed out.
                            if (process != null)
                            {
                                process.CancelErrorRead();
                                process.CancelOutputRead();
                                if (!process.HasExited)
                                    process.Kill();
                                process.Close();
                            }

                            //Error message to UI
                            List<String> userMessages = new List<string>();
                            // The command line is placed in the error-lines slot, so a caller
                            // reading Item3 after a timeout gets it instead of tool output.
                            userMessages.Add(string.Format("{0}  {1}", cmdPath, args));

                            result = new Tuple<int, List<string>, List<string>>(Constants.FAIL_RET, null, userMessages);
                        }
                    }
                }
            }
            return result;
        }


        /// <summary>
        /// Talks to the module in two runs of peltezo.exe: first with -w, then with -m and the
        /// gs2000OTPRead.bin path. The second run happens only if the first exits with one specific
        /// code. Returns (status, siliconStr words 3 and 4, ecidStr word 3) parsed from the second
        /// run's error output. The gs parameter does not affect what runs.
        /// </summary>
        public static Tuple<int, String, String, String> CheckConnection(MethodWithStringsListParam SetUserMessage, GsVersion gs, BRate br, string port)
        {
            //Message to UI
            List<String> userMessage = new List<string>();
            userMessage.Add("-----------------------------------------------------------");
            userMessage.Add("Communicating with the Module...");
            // SetUserMessage is called here without a null check, so callers must pass a callback.
            SetUserMessage(userMessage);

            // If br is none of br1, br9 or sc1, this stays empty and the tool runs with no
            // arguments.
            string bridgeArgs = "";

            Tuple<int, String, String, String> ret = new Tuple<int, String, String, String>(Constants.FAIL_RET, null, null, null);

            //BRIDGE after UART RESET
            String bridgeCommandPath = _DosCommandPath + @"gs2000OTPRead.bin";
            // br1 passes the port, br9 passes the port and adds -x, and sc1 passes no port.
            if (br == BRate.br1)
                bridgeArgs = String.Format(@" -w {0} -v", port);
            if (br == BRate.br9)
                bridgeArgs = String.Format(@" -w {0} -x -v", port);
            if (br == BRate.sc1)
                bridgeArgs = String.Format(@" -w -v");

            Tuple<int, List<String>, List<String>> result = runCommandLineAsyncNoUpdate(_DosCommandPath + @"peltezo.exe",
                                                                bridgeArgs, _TimeoutStdMS);

            // Only this exact exit code lets the second run start. Any other code, including 0 or
            // a timeout's FAIL_RET, makes the method return (FAIL_RET, null, null, null).
            if (result.Item1 == 0x415050)
            {
                // Status is set to SUCCESS before the second run. If that run fails or its output
                // cannot be parsed, the method still returns SUCCESS, with null strings.
                ret = new Tuple<int, string, string, string>(Constants.SUCCESS, null, null, null);

                //BRIDGE AFTER BRIDGE
                if (br == BRate.br1)
                    bridgeArgs = String.Format(@" -m ""{0}"" {1} -v", bridgeCommandPath, port);
                if (br == BRate.br9)
                    bridgeArgs = String.Format(@" -m ""{0}"" {1} -x -v", bridgeCommandPath, port);
                if (br == BRate.sc1)
                    bridgeArgs = String.Format(@" -m ""{0}"" -v", bridgeCommandPath);

                result = runCommandLineAsyncNoUpdate(_DosCommandPath + @"peltezo.exe",
                                                                    bridgeArgs, _TimeoutStdMS);
                // Parses the last two error-stream lines. Split() with no arguments splits at
                // every whitespace character, so a double space leaves an empty entry that shifts
                // the word indexes.
                if (result.Item3 != null && result.Item3.Count >= 1)
                {
                    try
                    {
                        // Worked case: if the second-to-last line splits to [a, b, c, d] and the
                        // last to [e, f, g], the result is (SUCCESS, c, d, g). With only one line,
                        // Count - 2 is out of range, and the catch below handles it.
                        String[] siliconStr = result.Item3[result.Item3.Count - 2].Trim().Split();
                        String[] ecidStr = result.Item3[result.Item3.Count - 1].Trim().Split();
                        ret = new Tuple<int, String, String, String>(Constants.SUCCESS, siliconStr[2], siliconStr[3], ecidStr[2]);
                    }
                    catch
                    {
                        // Any missing line or word ends up here. ret keeps SUCCESS with null
                        // strings.
                        SetUserMessage(new List<string> { String.Format("Read Silicon Failure") });
                    }
                }
            }

            return ret;
        }
        /// <summary>
        /// arguments must hold, in order, superblock, current, previous and factory version and
        /// port. With fewer than five it throws ArgumentException. The flash is erased first, then
        /// ic decides how many image copies are written, each paired with the superblock.
        /// </summary>
        public static int ProgramWlanAppsFlash(MethodWithStringsListParam SetUserMessage, GsVersion gs, ImageCopies ic, BRate br, string[] arguments)
        {
            //Assigning the valid arguments values for future calls 
            String superblockFile = "";
            String currentVersion = "";
            String previousVersion = "";
            String factoryVersion = "";
            String port = "";

            //General purpose
            int exitCode = 0;


            //Verifying the arguments values assigment from Main
            try
            {
                // A missing index makes the catch below throw ArgumentException. Items past index
                // 4 are ignored.
                superblockFile = arguments[0];
                currentVersion = arguments[1];
                previousVersion = arguments[2];
                factoryVersion = arguments[3];
                port = arguments[4];
            }
            catch
            {
                throw new System.ArgumentException("Bad arguments in funtion ProgramFlash");
            }

            //Message to UI
            List<String> userMessageUpdate = new List<string>();
            userMessageUpdate.Add("-----------------------------------------------------------");
            userMessageUpdate.Add("Erasing and Programming Module Flash...");
            // No null check on SetUserMessage, so a callback is required.
            SetUserMessage(userMessageUpdate);

            // If gs is in neither chip group, this stays empty and the erase runs the tool with no
            // arguments.
            String commandLineArgs = "";
            //erase whole flash
            if (gs == GsVersion.Gs2011MIE || gs == GsVersion.Gs2011MIZ)
            {
                // Gs2011MIE and Gs2011MIZ use the range 0x00 to 0x400000. The other group uses
                // 0x00 to 0x200000.
                if (br == BRate.br1)
                    commandLineArgs = String.Format(@" -E 0x00 0x400000 {0}  -v", port);
                if (br == BRate.br9)
                    commandLineArgs = String.Format(@" -E 0x00 0x400000 {0} -x -v", port);
                if (br == BRate.sc1)
                    commandLineArgs = String.Format(@" -E 0x00 0x400000 -v");
            }

            else if (gs == GsVersion.Gs2011MIES || gs == GsVersion.Gs2011MIPS || gs == GsVersion.Gs2100MIP || gs == GsVersion.Gs2100MIE)
            {

                //erase whole flash
                if (br == BRate.br1)
                    commandLineArgs = String.Format(@" -E 0x00 0x200000  {0} -v", port);
                // The second chip group uses the smaller 0x200000 value.
                if (br == BRate.br9)
                    commandLineArgs = String.Format(@" -E 0x00 0x200000  {0} -x -v", port);
                if (br == BRate.sc1)
                    commandLineArgs = String.Format(@" -E 0x00 0x200000 -v");
            }

            //execute process 
            exitCode = runCommandLineAsyncWithUpdate(new List<string>(), _DosCommandPath + @"peltezo.exe",
                                                                commandLineArgs, _TimeoutStdMS, null);

            // Starts at FAIL_RET, so an ic outside ic1 to ic3 reports failure.
            int r = Constants.FAIL_RET;
            // One copy, with the current version in slot 1.
            if (ic == ImageCopies.ic1)
            {
                //Program flash  for GS2011
                //C1
                if (br == BRate.br1)
                    commandLineArgs = String.Format(@" -c1 -n1 -1  ""{0}"" -2 ""{1}"" {2} -v",
                                                            currentVersion, superblockFile, port);
                // Each write uses the long timeout and a null callback, so no tool output reaches
                // the UI. Only the final success or failure line is shown.
                if (br == BRate.br9)
                    commandLineArgs = String.Format(@" -c1 -n1 -1  ""{0}"" -2 ""{1}"" {2} -x -v",
                                                            currentVersion, superblockFile, port);
                if (br == BRate.sc1)
                    commandLineArgs = String.Format(@" -c1 -n1 -1  ""{0}"" -2 ""{1}"" -v",
                                                            currentVersion, superblockFile);

                // r holds this slot's exit code, and a result of 0 means the write succeeded.
                r = runCommandLineAsyncWithUpdate(new List<string>(), _DosCommandPath + @"peltezo.exe",
                                                            commandLineArgs, _TimeoutLongMS, null);
            }

            // Two copies: previous version in slot 1 and current version in slot 2.
            if (ic == ImageCopies.ic2)
            {
                //Program flash  for GS2011
                //C2
                if (br == BRate.br1)
                    commandLineArgs = String.Format(@" -c1 -n1 -1  ""{0}"" -2 ""{1}"" {2} -v",
                                                            previousVersion, superblockFile, port);
                if (br == BRate.br9)
                    commandLineArgs = String.Format(@" -c1 -n1 -1  ""{0}"" -2 ""{1}"" {2} -x -v",
                                                            previousVersion, superblockFile, port);
                if (br == BRate.sc1)
                    commandLineArgs = String.Format(@" -c1 -n1 -1  ""{0}"" -2 ""{1}"" -v",
                                                            previousVersion, superblockFile);

                // The previous version goes into slot 1 first. The current version follows only if
                // this returns 0.
                r = runCommandLineAsyncWithUpdate(new List<string>(), _DosCommandPath + @"peltezo.exe",
                                                            commandLineArgs, _TimeoutLongMS, null);

                // If slot 1 returns a non-zero code, r keeps that code and slot 2 is not written.
                if (r == 0)
                {
                    if (br == BRate.br1)
                        commandLineArgs = String.Format(@" -c2 -n2 -1  ""{0}"" -2 ""{1}"" {2} -v",
                                                                currentVersion, superblockFile, port);
                    if (br == BRate.br9)
                        commandLineArgs = String.Format(@" -c2 -n2 -1  ""{0}"" -2 ""{1}"" {2} -x -v",
                                                                currentVersion, superblockFile, port);
                    if (br == BRate.sc1)
                        commandLineArgs = String.Format(@" -c2 -n2 -1  ""{0}"" -2 ""{1}"" -v",
                                                                currentVersion, superblockFile);

                    // The final r is the result of the last step that ran.
                    r = runCommandLineAsyncWithUpdate(new List<string>(), _DosCommandPath + @"peltezo.exe",
                                                                commandLineArgs, _TimeoutLongMS, null);
                }
            }

            // Three copies: factory version in slot 1, previous in slot 2 and current in slot 3.
            // Each step runs only after the previous one returned 0.
            if (ic == ImageCopies.ic3)
            {
                //Program flash  for GS2011
                //C3
                if (br == BRate.br1)
                    commandLineArgs = String.Format(@" -c1 -n1 -1  ""{0}"" -2 ""{1}"" {2} -v",
                                                            factoryVersion, superblockFile, port);
                if (br == BRate.br9)
                    commandLineArgs = String.Format(@" -c1 -n1 -1  ""{0}"" -2 ""{1}"" {2} -x -v",
                                                            factoryVersion, superblockFile, port);
                if (br == BRate.sc1)
                    commandLineArgs = String.Format(@" -c1 -n1 -1  ""{0}"" -2 ""{1}"" -v",
                                                            factoryVersion, superblockFile);

                // First of up to three chained writes. The factory version is written first, so it
                // takes slot 1.
                r = runCommandLineAsyncWithUpdate(new List<string>(), _DosCommandPath + @"peltezo.exe",
                                                            commandLineArgs, _TimeoutLongMS, null);

                // A failure at any step stops the chain and leaves that step's code in r.
                if (r == 0)
                {
                    if (br == BRate.br1)
                        commandLineArgs = String.Format(@" -c2 -n2 -1  ""{0}"" -2 ""{1}"" {2} -v",
                                                                previousVersion, superblockFile, port);
                    if (br == BRate.br9)
                        commandLineArgs = String.Format(@" -c2 -n2 -1  ""{0}"" -2 ""{1}"" {2} -x -v",
                                                                previousVersion, superblockFile, port);
                    if (br == BRate.sc1)
                        commandLineArgs = String.Format(@" -c2 -n2 -1  ""{0}"" -2 ""{1}"" -v",
                                                                previousVersion, superblockFile);

                    // The previous version goes to slot 2, with the same superblock file.
                    r = runCommandLineAsyncWithUpdate(new List<string>(), _DosCommandPath + @"peltezo.exe",
                                                                commandLineArgs, _TimeoutLongMS, null);


                    // Slot 3 is written only when slots 1 and 2 both returned 0.
                    if (r == 0)
                    {
                        if (br == BRate.br1)
                            commandLineArgs = String.Format(@" -c3 -n3 -1  ""{0}"" -2 ""{1}"" {2} -v",
                                                                    currentVersion, superblockFile, port);
                        if (br == BRate.br9)
                            commandLineArgs = String.Format(@" -c3 -n3 -1  ""{0}"" -2 ""{1}"" {2} -x -v",
                                                                    currentVersion, superblockFile, port);
                        if (br == BRate.sc1)
                            commandLineArgs = String.Format(@" -c3 -n3 -1  ""{0}"" -2 ""{1}"" -v",
                                                                    currentVersion, superblockFile);

                        // The current version ends up in the highest slot written.
                        r = runCommandLineAsyncWithUpdate(new List<string>(), _DosCommandPath + @"peltezo.exe",
                                                                    commandLineArgs, _TimeoutLongMS, null);

                    }
                }
            }

            // The erase result stored earlier is overwritten here, so the outcome depends only on
            // the last programming step that ran. Worked case: with ic3, if slot 2 returns 1, slot
            // 3 is skipped, r is 1, and the method reports failure and returns FAIL_RET.
            exitCode = r;
            // Only an exit code of 0 counts as success. A timed-out write leaves FAIL_RET and so
            // fails.
            if (exitCode == 0)
            {
                SetUserMessage(new List<string> { "Succesfully Programmed!!!" });
                return Constants.SUCCESS;
            }
            else
            {
                SetUserMessage(new List<string> { "Failed Programming!!!" });
                return Constants.FAIL_RET;
            }
        }

        /// <summary>
        /// Erases the module flash with a single run of peltezo.exe, using the same chip-group
        /// ranges and baud-rate arguments as the erase step in ProgramWlanAppsFlash. Only
        /// arguments[0], the port, is read. An empty array throws IndexOutOfRangeException, because
        /// this read is not wrapped in a handler.
        /// </summary>
        public static int EraseInternalFlash(MethodWithStringsListParam SetUserMessage, GsVersion gs, ImageCopies ic, BRate br, string[] arguments)
        {
            String port = "";

            //General purpose
            int exitCode = 0;

            port = arguments[0];

            //Message to UI
            List<String> userMessageUpdate = new List<string>();
            userMessageUpdate.Add("-----------------------------------------------------------");
            userMessageUpdate.Add("Erasing Internal Flash...");
            // SetUserMessage must not be null here.
            SetUserMessage(userMessageUpdate);

            // If gs is in neither chip group, this stays empty and the tool runs with no
            // arguments.
            String commandLineArgs = "";
            //erase whole flash
            if (gs == GsVersion.Gs2011MIE ||
                gs == GsVersion.Gs2011MIZ)
            {
                // The 0x400000 value applies to Gs2011MIE and Gs2011MIZ only.
                if (br == BRate.br1)
                    commandLineArgs = String.Format(@" -E 0x00 0x400000 {0}  -v", port);
                if (br == BRate.br9)
                    commandLineArgs = String.Format(@" -E 0x00 0x400000 {0} -x -v", port);
                if (br == BRate.sc1)
                    commandLineArgs = String.Format(@" -E 0x00 0x400000 -v");
            }

            //erase whole flash
            else if (gs == GsVersion.Gs2011MIES || 
                       gs == GsVersion.Gs2011MIPS ||
                       gs == GsVersion.Gs2100MIP ||
                       gs == GsVersion.Gs2100MIE)
            {
                // Gs2011MIES, Gs2011MIPS, Gs2100MIP and Gs2100MIE use 0x200000.
                if (br == BRate.br1)
                    commandLineArgs = String.Format(@" -E 0x00 0x200000  {0} -v", port);
                if (br == BRate.br9)
                    commandLineArgs = String.Format(@" -E 0x00 0x200000  {0} -x -v", port);
                if (br == BRate.sc1)
                    commandLineArgs = String.Format(@" -E 0x00 0x200000 -v");
            }
            
            //execute process 
            exitCode = runCommandLineAsyncWithUpdate(new List<string>(), _DosCommandPath + @"peltezo.exe",
                                                                commandLineArgs, _TimeoutStdMS, null);

            // The erase runs with the standard timeout. A timeout returns FAIL_RET, which is not
            // 0, so it is reported as a failed erase.
            if (exitCode == 0)
            {
                SetUserMessage(new List<string> { "Successfully Erased Module Flash!!!" });
                return Constants.SUCCESS;
            }
            else
            {
                SetUserMessage(new List<string> { "Failed Erasing Module Flash!!!" });
                return Constants.FAIL_RET;
            }
        }
    }
}
