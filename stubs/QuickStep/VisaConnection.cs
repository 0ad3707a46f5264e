// Stand-in for a VISA session of the QuickStep runtime: raw SCPI over a TCP socket
// (resources TCPIP[board]::host::port::SOCKET), with its status, attributes and saved errors.
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using RohdeSchwarz.QuickStep.Abstraction.TemporaryInstrumentControlEnums;
using RohdeSchwarz.QuickStep.Common.Enumerations;

namespace RohdeSchwarz.QuickStep.Common
{
    /// <summary>
    /// One VISA connection; a resource that can't be parsed or reached keeps the status VI_ERROR_RSRC_NFOUND
    /// </summary>
    public class VisaConnection
    {
        public const uint Infinite = uint.MaxValue;
        public readonly string Resource;
        public int Status;
        public readonly Dictionary<uint, ulong> Attributes = new Dictionary<uint, ulong>();
        public readonly List<string> SavedErrors = new List<string>();

        private Socket _socket;
        private readonly List<byte> _received = new List<byte>();

        public VisaConnection(string resource)
        {
            Resource = resource;
            Attributes[(uint)eVisaAttribute.VI_ATTR_TMO_VALUE] = 10000;
            Match match = Regex.Match(resource ?? "", @"^TCPIP\d*::([^:]+)::(\d+)::SOCKET$", RegexOptions.IgnoreCase);
            try
            {
                _socket = new TcpClient(match.Groups[1].Value, int.Parse(match.Groups[2].Value)).Client;
                Status = (int)eVisaStatus.VI_SUCCESS;
            }
            catch (System.Exception)
            {
                Status = (int)eVisaStatus.VI_ERROR_RSRC_NFOUND;
            }
        }

        public uint Timeout
        {
            get { return (uint)Attributes[(uint)eVisaAttribute.VI_ATTR_TMO_VALUE]; }
        }

        /// <summary>
        /// Sends the bytes as they are
        /// </summary>
        public int Write(byte[] bytes)
        {
            if (_socket == null)
            {
                return Status;
            }
            try
            {
                _socket.Send(bytes);
                Status = (int)eVisaStatus.VI_SUCCESS;
            }
            catch (SocketException)
            {
                Status = (int)eVisaStatus.VI_ERROR_IO;
            }
            return Status;
        }

        public int Write(string command)
        {
            return Write(Encoding.ASCII.GetBytes(command + "\n"));
        }

        /// <summary>
        /// Reads one answer up to and including its "\n"; an empty answer when none came within the timeout (Infinite: wait forever)
        /// </summary>
        public int Read(uint timeoutMsec, out byte[] answer)
        {
            answer = new byte[0];
            if (_socket == null)
            {
                return Status;
            }
            DateTime deadline = DateTime.UtcNow.AddMilliseconds(timeoutMsec == Infinite ? 0 : timeoutMsec);
            int end;
            try
            {
                while ((end = _received.IndexOf((byte)'\n')) < 0)
                {
                    long left = timeoutMsec == Infinite ? -1 : (long)(deadline - DateTime.UtcNow).TotalMilliseconds * 1000;
                    if (timeoutMsec != Infinite && left <= 0 || !_socket.Poll((int)Math.Min(left, int.MaxValue), SelectMode.SelectRead))
                    {
                        return Status = (int)eVisaStatus.VI_ERROR_TMO;
                    }
                    byte[] buffer = new byte[4096];
                    int count = _socket.Receive(buffer);
                    if (count == 0)
                    {
                        return Status = (int)eVisaStatus.VI_ERROR_IO;
                    }
                    _received.AddRange(new ArraySegment<byte>(buffer, 0, count));
                }
            }
            catch (SocketException)
            {
                return Status = (int)eVisaStatus.VI_ERROR_IO;
            }
            answer = _received.GetRange(0, end + 1).ToArray();
            _received.RemoveRange(0, end + 1);
            return Status = (int)eVisaStatus.VI_SUCCESS;
        }

        public int Read(uint timeoutMsec, out string answer)
        {
            byte[] bytes;
            int status = Read(timeoutMsec, out bytes);
            answer = Encoding.ASCII.GetString(bytes);
            return status;
        }

        /// <summary>
        /// Sends the command (unless it is null) and reads one answer
        /// </summary>
        public int Query(string command, uint timeoutMsec, out string answer)
        {
            answer = "";
            return command != null && Write(command) < 0 ? Status : Read(timeoutMsec, out answer);
        }

        public void Close()
        {
            if (_socket != null)
            {
                _socket.Close();
                _socket = null;
            }
        }
    }
}
