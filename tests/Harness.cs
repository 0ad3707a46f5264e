using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using RohdeSchwarz.QuickStep.Abstraction.Recipe.Block;
using Xunit;

// The host's output is the process's console: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PelviRen.Tests
{
    /// <summary>
    /// Runs a recipe with the host stand-in on the block, as QuickStep.exe does, and returns what it printed
    /// </summary>
    public static class Host
    {
        public static string Run(string recipe, int expectedExitCode = 0)
        {
            string path = Path.GetTempFileName();
            File.WriteAllText(path, recipe);
            StringWriter output = new StringWriter();
            TextWriter console = Console.Out;
            // Synchronized, because the block's port messages may reach the console from other
            // threads.
            Console.SetOut(TextWriter.Synchronized(output));
            int exitCode;
            try
            {
                // The test assembly is the BLOCK.dll. BlockHost picks the one BlockDefinitionBase
                // subclass that no other found subclass derives from.
                exitCode = BlockHost.Main(new[] { typeof(B_NR_BS_TransmitterTests).Assembly.Location, path });
            }
            finally
            {
                Console.SetOut(console);
                File.Delete(path);
            }
            // On a wrong exit code, the message carries the whole output, so the failing recipe
            // line can be seen.
            Assert.True(expectedExitCode == exitCode, "exit code " + exitCode + ":\n" + output);
            return output.ToString();
        }

        /// <summary>
        /// The recipe line that opens the FSW (and, when given, the SMW)
        /// </summary>
        public static string Init(Instrument fsw, Instrument smw = null)
        {
            // The SMW is opened by the same recipe line, and only when one is given.
            return "Init VisaResource=" + fsw.Resource + (smw == null ? "" : " SMW=" + smw.Resource + " useSMW=true") + "\n";
        }

        /// <summary>
        /// Count lines of the output from the first one that starts with the marker on
        /// </summary>
        public static string[] Lines(string output, string marker, int count)
        {
            // Returns fewer than count lines when the output ends sooner, and none when no line
            // starts with the marker.
            return output.Split(new[] { Environment.NewLine }, StringSplitOptions.None).SkipWhile(line => !line.StartsWith(marker)).Take(count).ToArray();
        }
    }

    /// <summary>
    /// An instrument stand-in process on a free loopback port, answering from the answers given
    /// </summary>
    public sealed class Instrument : IDisposable
    {
        private readonly Process _process;
        private readonly string _answers = Path.GetTempFileName();
        private readonly List<string> _lines = new List<string>();
        public readonly int Port;

        public Instrument(string answers = "")
        {
            File.WriteAllText(_answers, answers);
            string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Instrument.exe");
            _process = new Process { StartInfo = new ProcessStartInfo("mono", "\"" + exe + "\" 0 \"" + _answers + "\"") { UseShellExecute = false, RedirectStandardOutput = true } };
            // This handler runs on another thread, hence the lock. The last call carries null when
            // the output stream closes, so readers skip null lines.
            _process.OutputDataReceived += (sender, e) => { lock (_lines) { _lines.Add(e.Data); } };
            _process.Start();
            _process.BeginOutputReadLine();
            Assert.True(WaitFor(line => line.StartsWith("Listening on 127.0.0.1:")), "the instrument stand-in did not start");
            Port = int.Parse(_lines[0].Split(':').Last());
        }

        public string Resource
        {
            get { return "TCPIP::127.0.0.1::" + Port + "::SOCKET"; }
        }

        /// <summary>
        /// Whether the instrument printed the line (a received message: "PORT &lt; MESSAGE") within 5 s
        /// </summary>
        public bool Printed(string line)
        {
            return WaitFor(printed => printed == Port + " " + line);
        }

        public bool Received(string message)
        {
            return Printed("< " + message);
        }

        public string[] Messages
        {
            get
            {
                lock (_lines)
                {
                    return _lines.Where(line => line != null && line.StartsWith(Port + " < ")).Select(line => line.Substring((Port + " < ").Length)).ToArray();
                }
            }
        }

        private bool WaitFor(Func<string, bool> match)
        {
            // Polls every 20 ms and gives up after 5 s, returning false.
            for (DateTime end = DateTime.UtcNow.AddSeconds(5); DateTime.UtcNow < end; Thread.Sleep(20))
            {
                lock (_lines)
                {
                    if (_lines.Any(line => line != null && match(line)))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        public void Dispose()
        {
            // WaitForExit runs before the delete, so the answers file is no longer in use when it
            // is removed.
            _process.Kill();
            _process.WaitForExit();
            File.Delete(_answers);
        }
    }
}
