// Stand-in for the R&S FSW signal analyser and the R&S SMW signal generator: a SCPI server on a loopback TCP port
// that stores settings, answers queries from an answers file in turn, and keeps an error queue.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

namespace Instrument
{
    /// <summary>
    /// Instrument.exe PORT [ANSWERS]: listens on 127.0.0.1:PORT (0: any free port) and prints every message it receives, and each connection's start and end
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length < 1 || args.Length > 2)
            {
                Console.Error.WriteLine("Usage: Instrument.exe PORT [ANSWERS]");
                return 2;
            }
            TcpListener listener = new TcpListener(IPAddress.Loopback, int.Parse(args[0]));
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            ScpiInstrument instrument = new ScpiInstrument("Rohde&Schwarz,SCPI instrument stand-in," + port + ",1.0", args.Length > 1 ? File.ReadAllLines(args[1]) : new string[0]);
            Console.WriteLine("Listening on 127.0.0.1:" + port);
            while (true)
            {
                TcpClient client = listener.AcceptTcpClient();
                new Thread(() => Serve(instrument, client, port)) { IsBackground = true }.Start();
            }
        }

        private static void Serve(ScpiInstrument instrument, TcpClient client, int port)
        {
            using (client)
            {
                NetworkStream stream = client.GetStream();
                StreamReader reader = new StreamReader(stream, Encoding.ASCII);
                Console.WriteLine(port + " connected");
                string message;
                while ((message = reader.ReadLine()) != null)
                {
                    Console.WriteLine(port + " < " + message);
                    string answer = instrument.Handle(message);
                    if (answer != null)
                    {
                        byte[] bytes = Encoding.ASCII.GetBytes(answer + "\n");
                        stream.Write(bytes, 0, bytes.Length);
                    }
                }
                Console.WriteLine(port + " closed");
            }
        }
    }

    /// <summary>
    /// Settings, answers and error queue of one instrument
    /// </summary>
    public class ScpiInstrument
    {
        private readonly string _identity;
        private readonly Dictionary<string, Queue<string>> _answers = new Dictionary<string, Queue<string>>(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<string, string> _settings = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        private readonly Queue<string> _errors = new Queue<string>();

        /// <param name="answerLines">"QUERY = ANSWER" lines: a query listed several times is answered in turn, the last answer stays</param>
        public ScpiInstrument(string identity, IEnumerable<string> answerLines)
        {
            _identity = identity;
            foreach (string line in answerLines.Select(line => line.Trim()).Where(line => line != "" && !line.StartsWith("#")))
            {
                int equals = line.IndexOf('=');
                string query = Normalize(line.Substring(0, Math.Max(equals, 0)));
                if (!_answers.ContainsKey(query))
                {
                    _answers[query] = new Queue<string>();
                }
                _answers[query].Enqueue(line.Substring(equals + 1).Trim());
            }
        }

        /// <summary>
        /// Executes a message; returns the answers of its queries joined with ';', or null when none answered
        /// </summary>
        public string Handle(string message)
        {
            lock (_settings)
            {
                List<string> answers = new List<string>();
                foreach (string command in message.Split(';').Select(Normalize).Where(command => command != ""))
                {
                    int space = command.IndexOf(' ');
                    string header = space < 0 ? command : command.Substring(0, space);
                    string value = space < 0 ? "" : command.Substring(space + 1);
                    if (!header.EndsWith("?"))
                    {
                        // Headers other than *RST and *CLS are stored only when they carry a
                        // value, and their values are never checked; a real instrument runs a
                        // header sent without a value (such as INIT) and queues an error for an
                        // unknown header or an out-of-range value.
                        Execute(header.ToUpperInvariant(), value);
                    }
                    else
                    {
                        string answer = Answer(command, header.TrimEnd('?'));
                        if (answer == null)
                        {
                            _errors.Enqueue("-113,\"Undefined header\"");
                        }
                        else
                        {
                            answers.Add(answer);
                        }
                    }
                }
                return answers.Count == 0 ? null : string.Join(";", answers);
            }
        }

        private void Execute(string header, string value)
        {
            if (header == "*RST")
            {
                // *RST here forgets every stored setting, so later queries of those settings fail
                // with -113, whereas a real instrument's *RST sets them back to defaults that
                // still answer.
                _settings.Clear();
            }
            else if (header == "*CLS")
            {
                _errors.Clear();
            }
            else if (value != "")
            {
                _settings[header] = value;
            }
        }

        private string Answer(string query, string header)
        {
            Queue<string> answers;
            if (_answers.TryGetValue(query, out answers))
            {
                return answers.Count > 1 ? answers.Dequeue() : answers.Peek();
            }
            switch (header.ToUpperInvariant())
            {
                case "*OPC":
                    return "1";
                case "*IDN":
                    return _identity;
                case "SYST:ERR":
                    return _errors.Count > 0 ? _errors.Dequeue() : "0,\"No error\"";
                case "SYST:ERR:ALL":
                    string all = _errors.Count > 0 ? string.Join(",", _errors) : "0,\"No error\"";
                    _errors.Clear();
                    return all;
            }
            string setting;
            // Headers are matched as written, so a short and a long form of one command are
            // different keys, unlike on a real instrument; a query returns the stored text
            // unchanged, where an instrument would give its own number format.
            return _settings.TryGetValue(header, out setting) ? setting : null;
        }

        /// <summary>
        /// Drops a leading ':' and runs of white space
        /// </summary>
        private static string Normalize(string command)
        {
            return Regex.Replace(command.Trim().TrimStart(':'), @"\s+", " ");
        }
    }
}
