// Stand-in for the QuickStep runtime's block base class: console and result log, timers, mutexes,
// the port messaging to what the host connected, the replies to the host, and VISA over raw SCPI sockets.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using RohdeSchwarz.QuickStep.Abstraction.Enumerations;
using RohdeSchwarz.QuickStep.Abstraction.Enumerations.ModelEnumerations;
using RohdeSchwarz.QuickStep.Abstraction.Model;
using RohdeSchwarz.QuickStep.Abstraction.TemporaryInstrumentControlEnums;
using RohdeSchwarz.QuickStep.Common;
using RohdeSchwarz.QuickStep.Common.Structs;

namespace RohdeSchwarz.QuickStep.RuntimeHelper
{
    /// <summary>
    /// Base class of every user block
    /// </summary>
    public class BlockDefinitionBase
    {
        /// <summary>
        /// Port of the message being executed
        /// </summary>
        public string PortId;

        /// <summary>
        /// Name of the block function instance being executed
        /// </summary>
        public string BlockFunctionName;

        /// <summary>
        /// Id of the standard VISA connection (0: not opened)
        /// </summary>
        protected int DeviceControlStdConnId;

        private readonly BlockInstanceDllInfo _info;
        private int _lastId;
        private readonly Dictionary<int, Stopwatch> _timers = new Dictionary<int, Stopwatch>();
        private readonly Dictionary<int, object> _mutexes = new Dictionary<int, object>();
        private readonly Dictionary<int, VisaConnection> _connections = new Dictionary<int, VisaConnection>();
        private readonly Dictionary<string, IPortReceiver> _receivers = new Dictionary<string, IPortReceiver>();
        private readonly Dictionary<string, Task<object>> _portTasks = new Dictionary<string, Task<object>>();
        private readonly Dictionary<string, Queue<Task<object>>> _asyncReplies = new Dictionary<string, Queue<Task<object>>>();

        public BlockDefinitionBase(BlockInstanceDllInfo bInfo)
        {
            _info = bInfo;
        }

        #region Block
        /// <summary>
        /// The stand-in does not emulate instruments
        /// </summary>
        public bool EmulationMode
        {
            get { return false; }
        }

        /// <summary>
        /// Whether commands are sent even when a parameter keeps its value
        /// </summary>
        public bool ForceCommand { get; private set; }

        public void SetForceCommand(bool force)
        {
            ForceCommand = force;
        }

        public string GetBlockTypeName()
        {
            return _info.BlockTypeName;
        }

        /// <summary>
        /// Marks all parameters of the parameter list dirty; the stand-in's blocks declare none
        /// </summary>
        public void SetDirtyAllParameters(int DeviceControlId)
        {
        }
        #endregion

        #region Log
        public void SendLogConsole(eLogLevel level, string text)
        {
            Console.WriteLine(new ReportLogStructureType { Level = level, Text = text });
        }

        public void SendLogConsole(eLogLevel level, eLogColor color, string text)
        {
            SendLogConsole(level, text);
        }

        public void SendAsyncLogResultDouble(eResultFileType fileType, string name, string unit, int decimalPlaces, double value)
        {
            Console.WriteLine("[" + fileType + "] " + name + ": " + value.ToString("F" + decimalPlaces, CultureInfo.InvariantCulture) + " " + unit);
        }
        #endregion

        #region Timers and mutexes
        public int CreateTimer()
        {
            _timers[++_lastId] = new Stopwatch();
            return _lastId;
        }

        public void StartTimer(int timerId)
        {
            _timers[timerId].Start();
        }

        public void StopTimer(int timerId)
        {
            _timers[timerId].Stop();
        }

        /// <returns>elapsed time in ms</returns>
        public double GetElapsedTime(int timerId)
        {
            return _timers[timerId].Elapsed.TotalMilliseconds;
        }

        public void DeleteTimer(int timerId)
        {
            _timers.Remove(timerId);
        }

        public int CreateMutex()
        {
            _mutexes[++_lastId] = new object();
            return _lastId;
        }

        public void WaitForMutex(int mutexId)
        {
            System.Threading.Monitor.Enter(_mutexes[mutexId]);
        }

        public void ReleaseMutex(int mutexId)
        {
            System.Threading.Monitor.Exit(_mutexes[mutexId]);
        }
        #endregion

        #region Ports and replies
        /// <summary>
        /// Connects an out port to its receiver (done by the host)
        /// </summary>
        public void ConnectPort(string portId, IPortReceiver receiver)
        {
            _receivers[portId] = receiver;
            _portTasks[portId] = Task.FromResult<object>(null);
            _asyncReplies[portId] = new Queue<Task<object>>();
        }

        /// <summary>
        /// Waits until every message sent on the ports has been handled
        /// </summary>
        public void WaitForPortMessages()
        {
            Task.WaitAll(_portTasks.Values.ToArray<Task>());
        }

        private Task<object> Deliver(string portId, string functionName, object data, eMessageMode mode)
        {
            Task<object> task;
            lock (_receivers)
            {
                IPortReceiver receiver = _receivers[portId];
                task = _portTasks[portId].ContinueWith(previous => receiver.Receive(functionName, data));
                _portTasks[portId] = task;
                if (mode == eMessageMode.AsyncReply)
                {
                    _asyncReplies[portId].Enqueue(task);
                }
            }
            return task;
        }

        private static TReply AsReply<TReply>(Task<object> task)
        {
            object reply = task.GetAwaiter().GetResult();
            return reply is TReply ? (TReply)reply : default(TReply);
        }

        public TReply SendSyncMsgData<TReply>(string portId, string functionName, object data)
        {
            return AsReply<TReply>(Deliver(portId, functionName, data, eMessageMode.Sync));
        }

        public void SendAsyncMsgData(string portId, string functionName, object data)
        {
            Deliver(portId, functionName, data, eMessageMode.Async);
        }

        public void SendAsyncReplyMsgData(string portId, string functionName, object data)
        {
            Deliver(portId, functionName, data, eMessageMode.AsyncReply);
        }

        /// <summary>
        /// Waits for the reply of the oldest SendAsyncReplyMsgData on the port
        /// </summary>
        public TReply WaitForAsyncReply<TReply>(string portId)
        {
            Task<object> task;
            lock (_receivers)
            {
                task = _asyncReplies[portId].Dequeue();
            }
            return AsReply<TReply>(task);
        }

        /// <summary>
        /// Puts the reply into the host's reply holder that Replier points to
        /// </summary>
        public void SendReplyMsgData<T>(ref IntPtr Replier, string Identity, T data)
        {
            ((StrongBox<object>)GCHandle.FromIntPtr(Marshal.ReadIntPtr(Replier)).Target).Value = data;
        }

        public void SendReplyMsg(ref IntPtr Replier, string Identity, string message)
        {
            SendReplyMsgData(ref Replier, Identity, message);
        }
        #endregion

        #region VISA
        private VisaConnection Connection(int visaConnId)
        {
            VisaConnection connection;
            _connections.TryGetValue(visaConnId, out connection);
            return connection;
        }

        public virtual int VisaOpen(string ResourceString, ref int Id)
        {
            Id = ++_lastId;
            _connections[Id] = new VisaConnection(ResourceString);
            return _connections[Id].Status;
        }

        /// <summary>
        /// Opens a connection, as the standard connection if asked, after closing the one open before if asked
        /// </summary>
        public int VisaOpen(string ResourceString, bool AsStdConnection, bool CloseOpenStdConnection)
        {
            if (CloseOpenStdConnection && DeviceControlStdConnId != 0)
            {
                VisaClose();
            }
            int id = 0;
            int status = VisaOpen(ResourceString, ref id);
            if (AsStdConnection)
            {
                DeviceControlStdConnId = id;
            }
            return status;
        }

        public int VisaClose(int visaConnId)
        {
            VisaConnection connection = Connection(visaConnId);
            if (connection == null)
            {
                return (int)eVisaStatus.VI_ERROR_INV_OBJECT;
            }
            connection.Close();
            _connections.Remove(visaConnId);
            if (visaConnId == DeviceControlStdConnId)
            {
                DeviceControlStdConnId = 0;
            }
            return (int)eVisaStatus.VI_SUCCESS;
        }

        public int VisaClose()
        {
            return VisaClose(DeviceControlStdConnId);
        }

        public int VisaGetStatus(int visaConnId, int emulationModeStatus = 0)
        {
            VisaConnection connection = Connection(visaConnId);
            return connection == null ? (int)eVisaStatus.VI_ERROR_INV_OBJECT : connection.Status;
        }

        public void VisaResetStatus(int visaConnId)
        {
            _connections[visaConnId].Status = (int)eVisaStatus.VI_SUCCESS;
        }

        public string VisaStdGetResourceName()
        {
            string resource = "";
            VisaGetResource(DeviceControlStdConnId, ref resource, "");
            return resource;
        }

        public void VisaGetResource(int visaConnId, ref string resource, string emulationModeGetResource)
        {
            VisaConnection connection = Connection(visaConnId);
            if (connection != null)
            {
                resource = connection.Resource;
            }
        }

        public int VisaSetAttr(int visaConnId, uint attrName, ulong attrValue)
        {
            VisaConnection connection = Connection(visaConnId);
            if (connection == null)
            {
                return (int)eVisaStatus.VI_ERROR_INV_OBJECT;
            }
            // Any attribute number and value is accepted and stored with VI_SUCCESS, whereas
            // VISA's viSetAttribute answers VI_ERROR_NSUP_ATTR for an attribute the session does
            // not support and rejects values out of range.
            connection.Attributes[attrName] = attrValue;
            return (int)eVisaStatus.VI_SUCCESS;
        }

        public int VisaGetAttr(int visaConnId, uint attrName, ref ulong attrValue, ulong emulationModeAttrValue)
        {
            VisaConnection connection = Connection(visaConnId);
            if (connection == null)
            {
                return (int)eVisaStatus.VI_ERROR_INV_OBJECT;
            }
            // An attribute that was never set answers VI_ERROR_NSUP_ATTR here, while VISA gives a
            // default value for every attribute a session supports, such as VI_ATTR_TMO_VALUE.
            return connection.Attributes.TryGetValue(attrName, out attrValue) ? (int)eVisaStatus.VI_SUCCESS : (int)eVisaStatus.VI_ERROR_NSUP_ATTR;
        }

        public int VisaWrite(int visaConnId, string writeStr)
        {
            VisaConnection connection = Connection(visaConnId);
            return connection == null ? (int)eVisaStatus.VI_ERROR_INV_OBJECT : connection.Write(writeStr);
        }

        public int VisaWrite(string writeStr)
        {
            return VisaWrite(DeviceControlStdConnId, writeStr);
        }

        public int VisaWriteBinary(int visaConnId, IntPtr writeData, int writeLength)
        {
            byte[] bytes = new byte[writeLength];
            Marshal.Copy(writeData, bytes, 0, writeLength);
            VisaConnection connection = Connection(visaConnId);
            return connection == null ? (int)eVisaStatus.VI_ERROR_INV_OBJECT : connection.Write(bytes);
        }

        /// <summary>
        /// Sends the command unless it is null, and reads one answer within the timeout given, or the connection's VI_ATTR_TMO_VALUE
        /// </summary>
        private int Query(int visaConnId, string writeStr, uint? timeoutMsec, out string readStr)
        {
            readStr = "";
            VisaConnection connection = Connection(visaConnId);
            if (connection == null)
            {
                return (int)eVisaStatus.VI_ERROR_INV_OBJECT;
            }
            return connection.Query(writeStr, timeoutMsec ?? connection.Timeout, out readStr);
        }

        public int VisaRead(int visaConnId, ref string readStr, int readLength, string emulationModeReadStr)
        {
            // readLength is ignored, so one whole answer comes back however long it is; a VISA
            // read stops after the count of bytes it is given.
            return Query(visaConnId, null, null, out readStr);
        }

        public int VisaRead(out string readStr, uint timeoutMsec)
        {
            return Query(DeviceControlStdConnId, null, timeoutMsec, out readStr);
        }

        /// <summary>
        /// Reads one answer into memory that the caller frees with Marshal.FreeHGlobal
        /// </summary>
        public int VisaReadBinary(int visaConnId, ref int sizeData, ref IntPtr readData, IntPtr emulationModeReadPtr, int emulationModeSizeData)
        {
            VisaConnection connection = Connection(visaConnId);
            if (connection == null)
            {
                return (int)eVisaStatus.VI_ERROR_INV_OBJECT;
            }
            byte[] bytes;
            int status = connection.Read(connection.Timeout, out bytes);
            sizeData = bytes.Length;
            readData = Marshal.AllocHGlobal(bytes.Length);
            Marshal.Copy(bytes, 0, readData, bytes.Length);
            return status;
        }

        public int VisaQuery(int visaConnId, string writeStr, ref string readStr, int readLength, string emulationModeReadStr)
        {
            // readLength is ignored here too, so the answer is not cut to that length as a VISA
            // read of that count would cut it.
            return Query(visaConnId, writeStr, null, out readStr);
        }

        public int VisaQuery(string writeStr, out string readStr, uint timeoutMsec)
        {
            return Query(DeviceControlStdConnId, writeStr, timeoutMsec, out readStr);
        }

        public int VisaQuery(string writeStr, out double readValue, uint timeoutMsec)
        {
            string answer;
            int status = Query(DeviceControlStdConnId, writeStr, timeoutMsec, out answer);
            readValue = status < 0 ? double.NaN : double.Parse(answer, CultureInfo.InvariantCulture);
            return status;
        }

        public int VisaQuery(string writeStr, out bool readValue, uint timeoutMsec)
        {
            double value;
            int status = VisaQuery(writeStr, out value, timeoutMsec);
            readValue = value != 0 && !double.IsNaN(value);
            return status;
        }

        /// <summary>
        /// Sends the command with *OPC? and waits for its answer within the timeout, or as long as it takes
        /// </summary>
        public int VisaWriteAndWaitTillDone(int visaConnId, string writeStr, int timeoutmSec, bool waitForever)
        {
            string answer;
            return Query(visaConnId, writeStr + ";*OPC?", waitForever ? VisaConnection.Infinite : (uint)timeoutmSec, out answer);
        }

        public int VisaWriteAndWaitTillDone(string writeStr, uint timeoutMsec, bool waitForever)
        {
            return VisaWriteAndWaitTillDone(DeviceControlStdConnId, writeStr, (int)timeoutMsec, waitForever);
        }

        /// <returns>whether the instrument's *OPT? answer lists the option</returns>
        public bool VisaCheckOption(int visaConnId, string option, bool emulationModeOption)
        {
            string answer;
            Query(visaConnId, "*OPT?", null, out answer);
            return answer.Split(',').Any(installed => string.Equals(installed.Trim(), option, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Reads the instrument's error queue until it answers "0,..." and keeps its errors
        /// </summary>
        /// <returns>count of saved errors</returns>
        public int VisaSaveErrorQueue(int visaConnId)
        {
            VisaConnection connection = Connection(visaConnId);
            if (connection == null)
            {
                return -1;
            }
            string answer;
            while (connection.Query("SYST:ERR?", connection.Timeout, out answer) >= 0 && !answer.StartsWith("0"))
            {
                connection.SavedErrors.Add(answer.Trim());
            }
            return connection.SavedErrors.Count;
        }

        public void VisaGetSavedErrors(int visaConnId, ref string buf, int bufsize, string emulationModeSavedErrors)
        {
            VisaConnection connection = Connection(visaConnId);
            if (connection != null)
            {
                buf = string.Join("\n", connection.SavedErrors);
                buf = buf.Substring(0, Math.Min(buf.Length, bufsize));
            }
        }
        #endregion
    }
}
