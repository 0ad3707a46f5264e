/*
 * Serialises access to the owning block's main VISA session: opening, closing and the direct SCPI
 * write, query and read calls each take a mutex that the parent block creates, call the parent's
 * VISA method, then release the mutex. Query and read results are logged to the console after the
 * mutex is released.
 */
using System;

using RohdeSchwarz.QuickStep.Abstraction;
using RohdeSchwarz.QuickStep.Abstraction.Enumerations;
using RohdeSchwarz.QuickStep.Common;

namespace PelviRen
{
    public class B_NR_BS_TransmitterTestsWorker
    {

        private B_NR_BS_TransmitterTests _parent;
        /// <summary>
        /// Mutex id from the parent; −1 until the constructor replaces it.
        /// </summary>
        private int _grpMtxId = -1;

        #region Init
        public void Open(string visaResource)
        {
            LockMutex();
            _parent.VisaOpen(visaResource, true, true);
            ReleaseMutex();
        }

        public int Close()
        {
            LockMutex();
            int ret = 0;
            // Closes only when the session status is not negative; otherwise 0 is returned without
            // a close.
            if (_parent.VisaStdGetStatus() > -1)
            {
                ret = _parent.VisaClose();
            }

            ReleaseMutex();
            return ret;
        }
        #endregion

        #region Constructor
        public B_NR_BS_TransmitterTestsWorker(B_NR_BS_TransmitterTests parent)
        {
            // The mutex is created once per worker, so every later call locks the same mutex.
            _parent = parent;

            // Create a mutex for instrument access:
            _grpMtxId = _parent.CreateMutex();
        }
        #endregion

        #region Instrument Specific Settings and Requests
        public string PrintIdentity()
        {
            // Built from the resource name alone; the instrument is not contacted.
            return "B_NR_BS_TransmitterTests(IP:" + " Resource: " + _parent.VisaStdGetResourceName() + ")";
        }
        #endregion

        #region SCPI Direct Access
        public int SCPIWriteTillDone(String scpiCmd, UInt32 timeoutMsec, bool waitForever)
        {
            int status = 0;

            LockMutex();
            status = _parent.VisaWriteAndWaitTillDone(scpiCmd, timeoutMsec, waitForever);
            ReleaseMutex();

            return status;
        }

        public int SCPIWrite(String scpiCmd)
        {
            int status = 0;

            LockMutex();
            status = _parent.VisaWrite(scpiCmd);
            ReleaseMutex();

            return status;
        }

        public String SCPIQuery(SCPIQueryType Data)
        {
            String retVal;
            UInt32 timeout;

            LockMutex();
            // A null timeout falls back to 10000 ms.
            if (Data.Timeout != null)
            {
                timeout = (UInt32)Data.Timeout;
            }
            else
            {
                timeout = 10000; //VISA default
            }

            // A null or "String" result type and "Variant" both return the raw text. "Numeric" and
            // "Boolean" answers are parsed and turned back into text, and any other type returns a
            // fixed message instead of querying.
            if (null == Data.resultType || Data.resultType == "String")
            {
                _parent.VisaQuery(Data.scpiCommand, out retVal, timeout);
            }
            else if (Data.resultType == "Numeric")
            {
                Double numRetVal;
                _parent.VisaQuery(Data.scpiCommand, out numRetVal, timeout);
                retVal = numRetVal.ToString();
            }
            else if (Data.resultType == "Boolean")
            {
                Boolean boolRetVal;
                _parent.VisaQuery(Data.scpiCommand, out boolRetVal, timeout);
                retVal = boolRetVal.ToString();
            }
            else if (Data.resultType == "Variant")
            {
                _parent.VisaQuery(Data.scpiCommand, out retVal, timeout);
            }
            else
            {
                retVal = "Unknown type.  How did you even get this far?";
            }
            ReleaseMutex();

            string logmessage = string.Format("SCPI Query: Command {0} with result {1}", Data.scpiCommand, retVal);
            _parent.SendLogConsole(eLogLevel.NORMAL, logmessage);

            return retVal;
        }

        public String SCPIRead(SCPIReadType Data)
        {
            String retVal = "";
            UInt32 timeout;

            LockMutex();
            if (Data.Timeout != null)
            {
                timeout = (UInt32)Data.Timeout;
            }
            else
            {
                timeout = 10000; //VISA default
            }

            _parent.VisaRead(out retVal, timeout);
            ReleaseMutex();

            string logmessage = string.Format("SCPI Read: {0}", retVal);
            _parent.SendLogConsole(eLogLevel.NORMAL, logmessage);

            return retVal;
        }
        #endregion

        #region Internal private functions
        /// <summary>
        /// Blocks until the worker's mutex is free.
        /// </summary>
        private void LockMutex()
        {
            _parent.WaitForMutex(_grpMtxId);
        }

        private void ReleaseMutex()
        {
            _parent.ReleaseMutex(_grpMtxId);
        }
        #endregion
    }
}
