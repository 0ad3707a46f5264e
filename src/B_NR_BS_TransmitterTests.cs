/*
 * Runs base-station transmitter measurements by sending SCPI commands over a main VISA session
 * and, when enabled, over a second session (SMW) that is driven as a signal source, then writes
 * the results to report tables and typed replies. Init opens the sessions. Basics must run next,
 * because it stores the carrier frequency, the channel-bandwidth, deployment, test-model, duplex
 * and SCS indices, and the TDD gating options in fields that the Tx_* methods and their helpers
 * read. Each Tx_* method configures the instrument, starts a single measurement, parses the
 * comma-separated answers, reads the error queue through ErrorCheck and reports. Every Visa query
 * in this class writes into the one shared sAnswer field, so an answer must be parsed before the
 * next query replaces it.
 */
using System;
using System.Globalization;
using System.Windows.Forms;
using RohdeSchwarz.QuickStep.Common.Exception;
using RohdeSchwarz.QuickStep.Abstraction;
using RohdeSchwarz.QuickStep.Abstraction.Enumerations;
using RohdeSchwarz.QuickStep.Abstraction.Parameters;
using RohdeSchwarz.QuickStep.Common;
using RohdeSchwarz.QuickStep.Common.Structs;

namespace PelviRen
{
    /// <summary>
    /// Block class whose public overrides are the block's callable functions; all measurement state
    /// lives in instance fields, so Init and then Basics must run before any Tx_* method.
    /// </summary>
    public class B_NR_BS_TransmitterTests : B_NR_BS_TransmitterTestsDefinition
    {
        /// <summary>
        /// One carrier's settings. Frequency is in MHz, because it is always sent with an "MHZ"
        /// suffix. ChannelBW is not a bandwidth but an index into ChannelBW_MHZ, ChannelBW_SCPI and
        /// BW_TM_SCPI.
        /// </summary>
        public struct Carrier
        {
            public double Frequency;
            public int ChannelBW;
        }
 
        /// <summary>
        /// Shared answer buffer passed by ref to every VisaStdQuery and VisaQuery in this class,
        /// and also filled by ErrorCheck. Each query overwrites it, so every parse must directly
        /// follow its own query.
        /// </summary>
        private string sAnswer = "";

        /// <summary>
        /// Serialises the direct SCPI pass-through calls and opens and closes the main session
        /// under its mutex.
        /// </summary>
        private B_NR_BS_TransmitterTestsWorker Worker;
        /// <summary>
        /// Copied from the Init data. It decides whether Basics and Tx_6_7 also send commands to
        /// the SMW session.
        /// </summary>
        public bool useSMW;
        /// <summary>
        /// Session handle of the SMW device. Zero means no session, and Close and Tx_DemoSMW close
        /// the session only when this value is nonzero.
        /// </summary>
        private int SMW = 0;

        // General parameters for the measurements
        private bool useGating = false;
        /// <summary>
        /// Defaults that Basics replaces. The gate settings are used only in the TDD branches
        /// (Duplex == 1) of OBW, ACLR, ACLR_Intermod, SEM and SEM_Intermod, where gateLength is
        /// sent in milliseconds.
        /// </summary>
        private double gateLength = 3;
        public bool Demo = false;

        /// <summary>
        /// Parallel to ChannelBW_SCPI and BW_TM_SCPI; all three are indexed by
        /// Carriers[0].ChannelBW (0..14) and must stay aligned. For example, index 3 yields 20 MHz,
        /// "BW20" and "20MHz_".
        /// </summary>
        private double[] ChannelBW_MHZ = new double[] { 5, 10, 15, 20, 25, 30, 40, 50, 60, 70, 80, 90, 100, 200, 400 };
        private string[] ChannelBW_SCPI = { "BW5", "BW10", "BW15", "BW20", "BW25", "BW30", "BW40", "BW50", "BW60", "BW70", "BW80", "BW90", "BW100", "BW200", "BW400" };

        /// <summary>
        /// Indexed by iDeployment (0..2). A test-model string is only built for index 0 or 1, so
        /// with index 2 no test model is loaded.
        /// </summary>
        private string[] Deploy_SCPI = new string[] { "LOW", "MIDDle", "HIGH" };
        private string[] Deploy_Rep = new string[] { "f <= 3 GHz", "3 GHz < f <= 6 GHz", "f > 6 GHz" };
        /// <summary>
        /// Basics always sets this to 1, so the CONF:NR5G:NOCC commands configure one component
        /// carrier.
        /// </summary>
        private int iNoCC;
        private int iDeployment;

        /// <summary>
        /// Both arrays are indexed by TM − 1 because TM 0 means no test model. The SCPI entries
        /// already end in "__", so they join directly with the Duplex_SCPI text.
        /// </summary>
        private string[] TM_SCPI = new string[] { "TM1_1__", "TM1_2__", "TM2__", "TM2a__", "TM3_1__", "TM3_1a__", "TM3_2__", "TM3_3__" };
        private string[] TM_FR1_Rep = new string[] { "NR-FR1-TM1.1", "NR-FR1-TM1.2", "NR-FR1-TM2", "NR-FR1-TM2a", "NR-FR1-TM3.1", "NR-FR1-TM3.1a", "NR-FR1-TM3.2", "NR-FR1-TM3.3" };
        private string TMstring;

        /// <summary>
        /// Index 0 is FDD and index 1 is TDD; every "Duplex == 1" branch relies on this order.
        /// </summary>
        private string[] Duplex_SCPI = new string[] { "FDD_", "TDD_" };
        private string[] Duplex_Rep = new string[] { "FDD", "TDD" };
        private int Duplex;
        /// <summary>
        /// Passed as the Category argument to ACLR and ACLR_Intermod, where it indexes { "FR1C",
        /// "FR1H", "FR1O" }, so it must be 0..2.
        /// </summary>
        private int BSType;

        private string[] BW_TM_SCPI = { "5MHz_", "10MHz_", "15MHz_", "20MHz_", "25MHz_", "30MHz_", "40MHz_", "50MHz_", "60MHz_", "70MHz_", "80MHz_", "90MHz_", "100MHz_", "200MHz_", "400MHz_" };
        /// <summary>
        /// Indexed by SCS (0..3). The SCPI form is used in the analyzer's test-model file names and
        /// the spaced form in report text.
        /// </summary>
        private string[] SCS_SCPI = { "15KHz", "30KHz", "60KHz", "120KHz" };
        private string[] SCS_Rep = { "15 kHz", "30 kHz", "60 kHz", "120 kHz" };

        /// <summary>
        /// Sixteen slots exist, but this class reads and writes only Carriers[0].
        /// </summary>
        public Carrier[] Carriers = new Carrier[16];
        /// <summary>
        /// Sent as the SMW power offset (SOUR1:POW:OFFS) before the interferer level is set in
        /// Tx_6_7.
        /// </summary>
        private double AttenuationSMW = 0;
        private int TM = 0;
        private int SCS = 1;

        /// <summary>
        /// The worker is created here and builds its mutex from this block, so it exists before
        /// Init calls Worker.Open.
        /// </summary>
        public B_NR_BS_TransmitterTests(RohdeSchwarz.QuickStep.Common.BlockInstanceDllInfo bInfos)
            : base(bInfos)
        {
            Worker = new B_NR_BS_TransmitterTestsWorker(this);
        }

        /// <summary>
        /// Opens the main session through the worker and, if Data.useSMW is set, the SMW session.
        /// Any negative VISA status throws a BlockException, so the "Init Failed" text is never
        /// returned; a successful call returns "Init Okay" and logs the elapsed time.
        /// </summary>
        public override ReplyInitType Init(InitType Data)
        {
            useSMW = Data.useSMW;
            if (EmulationMode)
                SendLogConsole(RohdeSchwarz.QuickStep.Abstraction.Enumerations.eLogLevel.WARN, "Emulation Mode for block " + GetBlockTypeName() + " isn't implemented yet.");

            string sReturn = "Init Okay";

            // The timer measures the whole initialisation. It is reported below as a TIMING result
            // in ms and then deleted.
            int timerId = CreateTimer();
            StartTimer(timerId);

            // Try to init the visa device:
            Worker.Open(Data.VisaResource);
            SetForceCommand(Data.ForceScpi);
            // The status is read after the open. The not-found code gets a message naming the
            // resource, and any other negative code reports the numeric status.
            if (VisaStdGetStatus() < 0)
            {
                sReturn = "Init Failed";
                if (VisaStdGetStatus() == -1073807343) // VI_ERROR_RSRC_NFOUND
                {
                    throw new BlockException("VISA device not found. Device Init with Resource " + Data.VisaResource + " failed!");
                }
                throw new BlockException("Initialize Visa device failed with ErrorCode " + VisaGetStatus(DeviceControlStdConnId).ToString() + "!");
            }
            else
            {
                sReturn = "Init Okay";
            }

            if (Data.useSMW == true)
            {
                // SMW is set nonzero before VisaOpen receives it by reference. From here on, Close
                // treats the value as an open session.
                SMW = 1;
                VisaOpen(Data.SMW, ref SMW);

                // Same check as for the main session, applied to the SMW handle.
                if (VisaGetStatus(SMW) < 0)
                {
                    sReturn = "Init Failed";
                    if (VisaGetStatus(SMW) == -1073807343) // VI_ERROR_RSRC_NFOUND
                    {
                        throw new BlockException("VISA device not found. Device Init with Resource " + Data.SMW + " failed!");
                    }
                    throw new BlockException("Initialize Visa device failed with ErrorCode " + VisaGetStatus(SMW).ToString() + "!");
                }
                else
                {
                    sReturn = "Init Okay";
                }

            }

            // Finish time measure:
            StopTimer(timerId);
            // Logs the elapsed init time with 4 decimals under the TIMING result type.
            SendAsyncLogResultDouble(RohdeSchwarz.QuickStep.Abstraction.Enumerations.eResultFileType.TIMING, "NR_BS_TransmitterTests_cond Init", "ms", 4, GetElapsedTime(timerId));
            DeleteTimer(timerId);

            return CreateReplyInitType(sReturn);
        }

        /// <summary>
        /// Logs the worker's identity text, built from the main session's resource name, at NORMAL
        /// level. The instrument itself is not queried.
        /// </summary>
        public override ReplyPrintIdentityType PrintIdentity(PrintIdentityType Data)
        {
            string sAnswer = Worker.PrintIdentity();
            SendLogConsole(RohdeSchwarz.QuickStep.Abstraction.Enumerations.eLogLevel.NORMAL, sAnswer);
            return CreateReplyPrintIdentityType();
        }

        public override ReplyOpenType Open(OpenType Data)
        {
            return CreateReplyOpenType();
        }

        /// <summary>
        /// The SMW session is closed first, then the main session through the worker, which closes
        /// it only when its status is not negative.
        /// </summary>
        public override ReplyCloseType Close(CloseType Data)
        {
            if (SMW != 0)
            {
                VisaClose(SMW);
            }

            if (this.Worker != null)
            {
                this.Worker.Close();
            }
            return CreateReplyCloseType();
        }

        public override ReplyResetType Reset(ResetType Data)
        {
            return CreateReplyResetType();
        }

        /// <summary>
        /// Logs the call and always reports the block as valid with an empty message.
        /// </summary>
        public ReplyCheckBlockType CheckBlock(string BlockId)
        {
            this.SendLogConsole(RohdeSchwarz.QuickStep.Abstraction.Enumerations.eLogLevel.VERBOSE, string.Format("Executing block function: B_NR_BS_TransmitterTests CheckBlock"));

            return CreateReplyCheckBlockType(true, "");
        }

        /// <summary>
        /// Error-path handler. It closes the main session only when a connection id above 0 exists,
        /// and logs whether the worker's close returned a negative code. The SMW session is not
        /// touched here.
        /// </summary>
        public ReplyCatchType Catch(string BlockId)
        {
            // Implementation of this function is mandatory!
            string logString = string.Format("CatchFunction for block {0} not implemented yet!", GetBlockTypeName());
            this.SendLogConsole(RohdeSchwarz.QuickStep.Abstraction.Enumerations.eLogLevel.VERBOSE, logString);

            // If the Visa device is connected, close it
            if (VisaStdGetConnId() > 0)
            {
                // The worker's Close returns the VISA close result; a negative value is logged as
                // an error instead of being thrown.
                if (this.Worker != null)
                {
                    int ret = this.Worker.Close();
                    if (ret < 0)
                    {
                        String sloggerStr = "B_NR_BS_TransmitterTests Close failed.  Error code: " + ret;
                        SendLogConsole(eLogLevel.ERR, sloggerStr);
                    }
                    else
                    {
                        SendLogConsole(eLogLevel.NORMAL, "Catch: B_NR_BS_TransmitterTests block closed");
                    }
                }
            }

            return CreateReplyCatchType();
        }

        public ReplyDeleteUserBlockType DeleteUserBlock(string BlockId)
        {
            return CreateReplyDeleteUserBlockType();
        }

        /// <summary>
        /// Pass-through query. The worker runs it under its mutex, and failure is detected
        /// afterwards from the main session status, not from the returned text.
        /// </summary>
        public override ReplySCPIQueryType SCPIQuery(SCPIQueryType Data)
        {
            String retVal = Worker.SCPIQuery(Data);
            if (VisaStdGetStatus() < 0)
            {
                string message = string.Format("SCPI Query {0} failed.", Data.scpiCommand);
                throw new BlockException(message);
            }

            return CreateReplySCPIQueryType(retVal);
        }

        /// <summary>
        /// The timeout is cast to UInt32 for the worker. A negative status from the write-and-wait
        /// turns into a BlockException naming the command.
        /// </summary>
        public override ReplySCPIWriteTillDoneType SCPIWriteTillDone(SCPIWriteTillDoneType Data)
        {
            int status = Worker.SCPIWriteTillDone(Data.ScpiCmd, (UInt32)Data.TimeoutMsec, Data.WaitForever);

            if (status < 0)
            {
                string message = string.Format("SCPI Write And Wait Till Done {0} failed.", Data.ScpiCmd);
                throw new BlockException(message);
            }

            return CreateReplySCPIWriteTillDoneType(status);
        }

        /// <summary>
        /// Pass-through write; a negative VISA status throws, and otherwise the status is returned
        /// in the reply.
        /// </summary>
        public override ReplySCPIWriteType SCPIWrite(SCPIWriteType Data)
        {
            int status = Worker.SCPIWrite(Data.ScpiCmd);

            if (status < 0)
            {
                string message = string.Format("SCPI Write {0} failed.", Data.ScpiCmd);
                throw new BlockException(message);
            }

            return CreateReplySCPIWriteType(status);
        }

        /// <summary>
        /// Reads a pending answer without sending a command. As with SCPIQuery, failure is judged
        /// from the session status, and the text is logged before it is returned.
        /// </summary>
        public override ReplySCPIReadType SCPIRead(SCPIReadType Data)
        {
            String retVal = Worker.SCPIRead(Data);
            if (VisaStdGetStatus() < 0)
            {
                throw new BlockException("SCPI Read failed.");
            }

            String message = string.Format("SCPI Read: {0}", retVal);
            SendLogConsole(eLogLevel.NORMAL, message);

            return CreateReplySCPIReadType(retVal);
        }

        //Basics
        public override ReplyBasicsType Basics(BasicsType Data)
        {
            iNoCC = 1; // Carrier Aggregation not available
            iDeployment = Data.Deployment; // low, mid or high
            // Only Carriers[0] is filled. ChannelBW is kept as an index, so Data.ChannelBW must be
            // 0..14 or the lookups in every later test throw IndexOutOfRangeException.
            Carriers[0].ChannelBW = Data.ChannelBW;
            Carriers[0].Frequency = Data.Frequency;
            AttenuationSMW = Data.AttenuationSMW;
            // These indices feed array lookups in every test: TM 0..8 (0 = none), SCS 0..3 and
            // Duplex 0..1.
            TM = Data.TM;
            SCS = Data.SCS;
            Duplex = Data.Duplex;
            // BSType is later passed as the category index to ACLR and ACLR_Intermod.
            BSType = Data.BSType;

            // Synchronize Devices
            if (Data.Reset == true)
            {
                // The *OPC? appended to *CLS;*RST makes the query return only after the reset has
                // completed, so the settings below are not sent during the reset.
                VisaStdQuery("*CLS;*RST;*OPC?", ref sAnswer, 100, "1");
                VisaStdQuery("*IDN?", ref sAnswer, 1024, "1");
                if (useSMW)
                {
                    // The SMW reset is written with a wait of up to 30000 ms, then confirmed with
                    // *OPC? and identified with *IDN?.
                    VisaWriteAndWaitTillDone(SMW, "*CLS;*RST", 30000, false);
                    VisaQuery(SMW, "*OPC?", ref sAnswer, 1024, "1");
                    VisaQuery(SMW, "*IDN?", ref sAnswer, 1024, "1");
                }
            }

            if (Data.ExtRef == true)
            {
                // The main session and, when used, the SMW session receive the same
                // reference-oscillator source setting.
                VisaStdWrite("ROSC:SOUR EXT");
                if (useSMW)
                {
                    VisaWrite(SMW, "ROSC:SOUR EXT");
                }
            }
            else
            {
                VisaStdWrite("ROSC:SOUR INT");
                if (useSMW)
                {
                    VisaWrite(SMW, "ROSC:SOUR INT");
                }
            }

            // InvariantCulture keeps '.' as the decimal separator in SCPI numbers on every locale;
            // for example, 30.5 is never sent as "30,5".
            VisaStdWrite("DISP:TRACE1:Y:RLEV " + Data.RefLev.ToString(CultureInfo.InvariantCulture));
            VisaStdWrite("DISP:TRAC:Y:RLEV:OFFS " + Data.Attenuation.ToString(CultureInfo.InvariantCulture));
            // Sets the centre frequency in MHz and waits for *OPC? before continuing.
            VisaStdQuery("FREQ:CENT " + Carriers[0].Frequency.ToString(CultureInfo.InvariantCulture) + "MHZ;*OPC?", ref sAnswer, 100, "1");

            ////// signal generation has to be done prior to setting FSW! ////
            // Setting up Test Model
            //NR-FR1-TM1.1, NR-FR1-TM1.2, NR-FR1-TM2, NR-FR1-TM2a, NR-FR1-TM3.1, NR-FR1-TM3.1a, NR-FR1-TM3.2, NR-FR1-TM3.3
            TMstring = null;
            // TMstring is rebuilt on every Basics call. It stays null when TM is 0 or the
            // deployment index is 2, and the Tx_* methods and helpers that load it skip the load
            // when it is null.
            if (TM != 0)
            {
                if (iDeployment < 2)
                {
                    // Example: TM 1, Duplex 0, ChannelBW 3 and SCS 1 give "MMEM:LOAD:TMOD:CC1
                    // 'NR-FR1-TM1_1__FDD_20MHz_30KHz'".
                    TMstring = "MMEM:LOAD:TMOD:CC1 'NR-FR1-" + TM_SCPI[TM - 1] + Duplex_SCPI[Duplex] + BW_TM_SCPI[Carriers[0].ChannelBW] + SCS_SCPI[SCS] + "'";
                }
            }
            // Gate settings are only stored here; the TDD branches of the measurement helpers send
            // them to the instrument.
            useGating = Data.useGateForTdd;
            gateLength = Data.gateLength;

            // Message to Console
            SendSyncAddMessage(B_NR_BS_TransmitterTestsPorts.BlockOutPort, "QS_Message_Body1", false, "Deployment: " + Deploy_Rep[iDeployment]);
            SendSyncAddMessage(B_NR_BS_TransmitterTestsPorts.BlockOutPort, "QS_Message_Body1", false, "Number of CC: " + iNoCC.ToString());

            // Report text, so the frequency is formatted with the current culture; the channel
            // bandwidth is shown in MHz through the ChannelBW_MHZ lookup.
            SendSyncAddMessage(B_NR_BS_TransmitterTestsPorts.BlockOutPort, "QS_Message_Body1", false, "Carrier 1: Frequency: " + Carriers[0].Frequency.ToString() + " MHz,  Channel BW: " + ChannelBW_MHZ[Carriers[0].ChannelBW] + " MHz");
            // With a test model the report names it, the duplex mode and the SCS; without one it
            // shows only the SCS.
            if (TM != 0)
            {
                SendSyncAddMessage(B_NR_BS_TransmitterTestsPorts.BlockOutPort, "QS_Message_Body1", false, "Test Model: " + TM_FR1_Rep[TM - 1] + ", " + Duplex_Rep[Duplex] + ", SCS: " + SCS_Rep[SCS]);
            }
            else
            {
                SendSyncAddMessage(B_NR_BS_TransmitterTestsPorts.BlockOutPort, "QS_Message_Body1", false, " SCS: " + SCS_Rep[SCS]);
            }
            SendSyncLineFeed(B_NR_BS_TransmitterTestsPorts.BlockOutPort, 1);

            return CreateReplyBasicsType();
        }

        /****************************************************************
         * 6.2 Output Power
         ****************************************************************/
        public override ReplyTx_6_2_OutputPowerType Tx_6_2_OutputPower(Tx_6_2_OutputPowerType Data)
        {
            // Placeholders only; Demodulation's out parameters overwrite all three before they are
            // reported.
            double dPower = -999.0;
            double dEVM = 999.0;
            double dFreqErr = 999.9;

            SendLogConsole(RohdeSchwarz.QuickStep.Abstraction.Enumerations.eLogLevel.ALWAYS, RohdeSchwarz.QuickStep.Abstraction.Enumerations.eLogColor.Green, "Executing Tx_6_2_OutputPower test.");

            //Demodulation
            VisaStdQuery("INST:SEL NR5G;*OPC?", ref sAnswer, 100, "1");
            VisaStdWrite("INIT:CONT OFF");
            // The analyzer is configured in this order: NR5G application, single sweep, EVM
            // measurement, downlink, carrier count, deployment, bandwidth. The test model is
            // loaded after the bandwidth is set.
            VisaStdQuery("CONF:MEAS EVM;*OPC?", ref sAnswer, 100, "1");// Measurement EVM
            VisaStdWrite("CONF:LDIR DL");
            VisaStdQuery("CONF:NR5G:NOCC " + iNoCC.ToString() + ";*OPC?", ref sAnswer, 100, "1");
            VisaStdQuery("CONF:NR5G:DL:CC1:DFR " + Deploy_SCPI[iDeployment] + ";*OPC?", ref sAnswer, 100, "1");
            VisaStdQuery("CONF:NR5G:DL:CC1:BW " + ChannelBW_SCPI[Carriers[0].ChannelBW] + ";*OPC?", ref sAnswer, 100, "1");
            // Loading the test model is followed by *OPC? so the demodulation does not start
            // before the file is loaded.
            if (TMstring != null)
            {
                VisaStdWrite(TMstring);
                VisaStdQuery("*OPC?", ref sAnswer, 100, "1");
            }
            // When DC ignore is requested, the analyzer excludes DC from the EVM evaluation of
            // carrier 1 (IDC ON).
            if (Data.DCIgnore == true)
                VisaStdQuery("CONF:NR5G:DL:CC1:IDC ON;*OPC?", ref sAnswer, 100, "1");
            // Runs one measurement and fetches power, EVM and frequency error. ErrorCheck then
            // replaces sAnswer with the instrument's error-queue entry, which the report shows as
            // "Status FSW".
            Demodulation(out dPower, out dEVM, out dFreqErr);
            sAnswer = ErrorCheck(VisaStdGetConnId());

            SendSyncAddMessage(B_NR_BS_TransmitterTestsPorts.BlockOutPort, "QS_Message_Body1", false, "6.2 Output Power");
            if (Data.DCIgnore == true)
                SendSyncAddMessage(B_NR_BS_TransmitterTestsPorts.BlockOutPort, "QS_Message_Body1", false, "Ignore DC");
            // Five columns by two rows with the given width string. Row 0 is the header and the
            // measured power goes into column 3, the Value column, of row 1.
            SendSyncCreateTable(B_NR_BS_TransmitterTestsPorts.BlockOutPort, "Table1", 5, 2, "40;15;15;20;10");
            SendSyncAddDataRowToTable(B_NR_BS_TransmitterTestsPorts.BlockOutPort, "Table1", 0, 0, "QS_Table_Cell1", "Parameter; Lower Limit; Upper Limit; Value; Unit");
            SendSyncAddDataRowToTable(B_NR_BS_TransmitterTestsPorts.BlockOutPort, "Table1", 0, 1, "QS_Table_Cell1", "Ouput Power;  ;  ;  ;dBm");
            SendSyncAddDataRowToTable(B_NR_BS_TransmitterTestsPorts.BlockOutPort, "Table1", 3, 1, "QS_Table_Cell1", dPower.ToString());

            // EVM and frequency error are reported as separate results rather than table rows, but
            // all three values are returned in the reply.
            SendSyncAddResult(B_NR_BS_TransmitterTestsPorts.BlockOutPort, "QS_Message_Body1", "EVM", "%", "Decimal", dEVM.ToString());
            SendSyncAddResult(B_NR_BS_TransmitterTestsPorts.BlockOutPort, "QS_Message_Body1", "Frequency Error", "Hz", "Decimal", dFreqErr.ToString());

            SendSyncAddMessage(B_NR_BS_TransmitterTestsPorts.BlockOutPort, "QS_Message_Body1", false, "Status FSW: " + sAnswer);
            SendSyncLineFeed(B_NR_BS_TransmitterTestsPorts.BlockOutPort, 1);

            return CreateReplyTx_6_2_OutputPowerType(dPower, dEVM, dFreqErr);
        }

        /****************************************************************
         * 6.3.3 Total power dynamic range
         ****************************************************************/
        public override ReplyTx_6_3_3_PowerDynamicRangeType Tx_6_3_3_PowerDynamicRange(Tx_6_3_3_PowerDynamicRangeType Data)
        {
            // Sentinels, overwritten by the two parsed power readings.
            double dHighPower = -999.000;
            double dLowPower = -999.000;
            double dDynRange = -999.9;
            string strTestModelHigh = "";
            string strTestModelLow = "";

            //Demodulation
            VisaStdQuery("INST:SEL NR5G;*OPC?", ref sAnswer, 100, "1");
            VisaStdWrite("INIT:CONT OFF");
            VisaStdQuery("CONF:MEAS EVM;*OPC?", ref sAnswer, 100, "1");
            // High-power model: TM3_1a only when the station supports 256QAM without power
            // back-off, otherwise TM3_1. The model is loaded with *OPC? before the measurement
            // starts.
            if (Data.supports256QAM == true)
            {
                if (Data.powerbackkoff == true)
                {
                    strTestModelHigh = "MMEM:LOAD:TMOD:CC1 'NR-FR1-TM3_1__" + Duplex_SCPI[Duplex] + BW_TM_SCPI[Carriers[0].ChannelBW] + SCS_SCPI[SCS] + "'";
                }
                else
                {
                    strTestModelHigh = "MMEM:LOAD:TMOD:CC1 'NR-FR1-TM3_1a__" + Duplex_SCPI[Duplex] + BW_TM_SCPI[Carriers[0].ChannelBW] + SCS_SCPI[SCS] + "'";
                }
            }
            else
            {
                strTestModelHigh = "MMEM:LOAD:TMOD:CC1 'NR-FR1-TM3_1__" + Duplex_SCPI[Duplex] + BW_TM_SCPI[Carriers[0].ChannelBW] + SCS_SCPI[SCS] + "'";
            }
            VisaStdWrite(strTestModelHigh);
            VisaStdQuery("*OPC?", ref sAnswer, 100, "1");// Measurement EVM
            // Starts one measurement and waits for it (10000 ms, wait flag set). The averaged
            // output power is then fetched and parsed; a non-numeric answer throws
            // FormatException.
            VisaStdWriteAndWaitTillDone("INIT:IMM", 10000, true);
            VisaStdQuery("FETC:SUMM:OSTP:AVER?", ref sAnswer, 100, "-999.9");
            dHighPower = Double.Parse(sAnswer, CultureInfo.InvariantCulture);

            // Blocks until the operator clicks OK, so the station can be switched to the second
            // test model between the two readings.
            MessageBox.Show("Press OK, when the Basestation transmits the signal for the second measurement.");

            // Low-power model: TM2a with 256QAM support, otherwise TM2.
            if (Data.supports256QAM == true)
            {
                strTestModelLow = "MMEM:LOAD:TMOD:CC1 'NR-FR1-TM2a__" + Duplex_SCPI[Duplex] + BW_TM_SCPI[Carriers[0].ChannelBW] + SCS_SCPI[SCS] + "'";
            }
            else
            {
                strTestModelLow = "MMEM:LOAD:TMOD:CC1 'NR-FR1-TM2__" + Duplex_SCPI[Duplex] + BW_TM_SCPI[Carriers[0].ChannelBW] + SCS_SCPI[SCS] + "'";
            }
            VisaStdWrite(strTestModelLow);
            VisaStdQuery("*OPC?", ref sAnswer, 100, "1");// Measurement EVM
            VisaStdWriteAndWaitTillDone("INIT:IMM", 10000, true);
            VisaStdQuery("FETC:SUMM:OSTP:AVER?", ref sAnswer, 100, "-999.9");
            dLowPower = Double.Parse(sAnswer, CultureInfo.InvariantCulture);

            // Difference of the two averaged powers, e.g. 43.0 dBm − 30.5 dBm = 12.5 dB.
            dDynRange = dHighPower - dLowPower;

            sAnswer = ErrorCheck(VisaStdGetConnId());

            SendSyncAddMessage(B_NR_BS_TransmitterTestsPorts.BlockOutPort, "QS_Message_Body1", false, "6.3.3 Total power dynamic range");
            SendSyncAddMessage(B_NR_BS_TransmitterTestsPorts.BlockOutPort, "QS_Message_Body1", false, "Basestation supports 256QAM: " + Data.supports256QAM.ToString());
            SendSyncAddMessage(B_NR_BS_TransmitterTestsPorts.BlockOutPort, "QS_Message_Body1", false, "with power back off: " + Data.powerbackkoff.ToString());
            SendSyncCreateTable(B_NR_BS_TransmitterTestsPorts.BlockOutPort, "Table1", 4, 4, "30;40;20;10");
            SendSyncAddDataRowToTable(B_NR_BS_TransmitterTestsPorts.BlockOutPort, "Table1", 0, 0, "QS_Table_Cell1", "Parameter; used Test Model; Value; Unit");
            SendSyncAddDataRowToTable(B_NR_BS_TransmitterTestsPorts.BlockOutPort, "Table1", 0, 1, "QS_Table_Cell1", "OSTP1; ; ;dBm");
            // Substring(27) drops the 27-character prefix "MMEM:LOAD:TMOD:CC1 'NR-FR1-" and
            // Replace removes the closing quote, so the cell shows e.g. "TM3_1__FDD_20MHz_30KHz".
            SendSyncAddDataRowToTable(B_NR_BS_TransmitterTestsPorts.BlockOutPort, "Table1", 1, 1, "QS_Table_Cell1", strTestModelHigh.Substring(27).Replace("'", ""));
            SendSyncAddDataRowToTable(B_NR_BS_TransmitterTestsPorts.BlockOutPort, "Table1", 2, 1, "QS_Table_Cell1", dHighPower.ToString());
            SendSyncAddDataRowToTable(B_NR_BS_TransmitterTestsPorts.BlockOutPort, "Table1", 0, 2, "QS_Table_Cell1", "OSTP2; ; ;dBm");
            SendSyncAddDataRowToTable(B_NR_BS_TransmitterTestsPorts.BlockOutPort, "Table1", 1, 2, "QS_Table_Cell1", strTestModelLow.Substring(27).Replace("'", ""));
            SendSyncAddDataRowToTable(B_NR_BS_TransmitterTestsPorts.BlockOutPort, "Table1", 2, 2, "QS_Table_Cell1", dLowPower.ToString());
            SendSyncAddDataRowToTable(B_NR_BS_TransmitterTestsPorts.BlockOutPort, "Table1", 0, 3, "QS_Table_Cell1", "Dynamic range;-; ; dB");
            SendSyncAddDataRowToTable(B_NR_BS_TransmitterTestsPorts.BlockOutPort, "Table1", 2, 3, "QS_Table_Cell1", dDynRange.ToString());

            SendSyncAddMessage(B_NR_BS_TransmitterTestsPorts.BlockOutPort, "QS_Message_Body1", false, "Status FSW: " + sAnswer);
            SendSyncLineFeed(B_NR_BS_TransmitterTestsPorts.BlockOutPort, 1);

            return CreateReplyTx_6_3_3_PowerDynamicRangeType();
        }

        /****************************************************************
         *6.4 Transmit OFF Power [and/or 6.4 Transmit ON/OFF time Mask], used FSW software R&S FSW-K72
         ****************************************************************/
        public override ReplyTx_6_4_TransmitOnOffType Tx_6_4_TransmitOnOff(Tx_6_4_TransmitOnOffType Data)
        {
            // Sized for two periods: one OFF power per period and two transition times (falling,
            // rising) per period, so dTransPeriod holds 4 values.
            double[] dOffPower, dTransPeriod;
            int noFrames = 2;
            dOffPower = new double[noFrames];
            dTransPeriod = new double[2 * noFrames];

            SendLogConsole(RohdeSchwarz.QuickStep.Abstraction.Enumerations.eLogLevel.ALWAYS, RohdeSchwarz.QuickStep.Abstraction.Enumerations.eLogColor.Green, "Executing Tx_6_4_TransmitOnOff test.");

            //Transmit OFF Power [and/or Transmit ON/OFF time Mask], used FSW software R&S FSW-K72
            VisaStdQuery("INST:SEL NR5G;*OPC?", ref sAnswer, 100, "1");
            VisaStdWrite("INIT:CONT OFF");
            VisaStdQuery("CONF:MEAS EVM;*OPC?", ref sAnswer, 100, "1");
            VisaStdWrite("CONF:LDIR DL");

            VisaStdQuery("CONF:NR5G:NOCC " + iNoCC.ToString() + ";*OPC?", ref sAnswer, 100, "1");
            VisaStdQuery("CONF:NR5G:DL:CC1:DFR " + Deploy_SCPI[iDeployment] + ";*OPC?", ref sAnswer, 100, "1");
            VisaStdQuery("CONF:NR5G:DL:CC1:BW " + ChannelBW_SCPI[Carriers[0].ChannelBW] + ";*OPC?", ref sAnswer, 100, "1");
            if (TMstring != null)
            {
                VisaStdWrite(TMstring);
                VisaStdQuery("*OPC?", ref sAnswer, 100, "1");
            }
            // Switches to the transmit ON/OFF power measurement after the shared NR5G channel
            // setup, measuring over 25 frames on RF input.
            VisaStdWrite("CONF:NR5G:MEAS TPOO");
            VisaStdWrite("INIT:CONT OFF");

            // Input setting
            VisaStdWrite(":INP:SEL RF");

            // # of frames
            VisaStdWrite("CONF:OOP:NFR 25");

            // Noise cancellation can be ON
            if (Data.NoisCanc == true)
            {
                VisaStdWrite("NR5G:OOP:NCOR ON");
            }
            // Fixed values
            VisaStdWrite("TRIG:SOUR EXT");
            VisaStdQuery("*OPC?", ref sAnswer, 100, "Demo: 1");// Measurement TPOO
            // Each *OPC? query holds further commands until the preceding settings have been
            // applied.
            VisaStdQuery("NR5G:OOP:ATIM;*OPC?", ref sAnswer, 100, "1");

            // *CLS clears the status and error queue, so the ErrorCheck after this run reports
            // only errors from this measurement.
            VisaStdWrite("*CLS");
            VisaStdWriteAndWaitTillDone("INIT:IMM", 15000, false);
            VisaStdQuery("TRAC2:DATA? LIST", ref sAnswer, 1000, "9999.0,999.0,99999.0,99999.0,999999.0,9999999.0,99999999.0");
            // Parses the result list; the return value, the number of 7-value groups, decides
            // whether a second period is reported.
            int iNoMeasPer = SetMeasurementResultsTxOnOff(sAnswer, ref dOffPower, ref dTransPeriod);
            sAnswer = ErrorCheck(VisaStdGetConnId());

            SendSyncAddMessage(B_NR_BS_TransmitterTestsPorts.BlockOutPort, "QS_Message_Body1", false, "6.4 Transmit On / Off");
            SendSyncLineFeed(B_NR_BS_TransmitterTestsPorts.BlockOutPort, 1);
            SendSyncAddMessage(B_NR_BS_TransmitterTestsPorts.BlockOutPort, "QS_Message_Body1", false, "Number of frames: 25");
            // Two columns and iNoMeasPer + 1 rows: a header plus one row per period.
            SendSyncCreateTable(B_NR_BS_TransmitterTestsPorts.BlockOutPort, "Table10", 2, iNoMeasPer + 1, "");
            SendSyncAddDataRowToTable(B_NR_BS_TransmitterTestsPorts.BlockOutPort, "Table10", 0, 0, "QS_Table_Cell1", "Test Item;  Level (dBm)");
            SendSyncAddDataRowToTable(B_NR_BS_TransmitterTestsPorts.BlockOutPort, "Table10", 0, 1, "QS_Table_Cell1", "Period 1");
            SendSyncAddDataRowToTable(B_NR_BS_TransmitterTestsPorts.BlockOutPort, "Table10", 1, 1, "QS_Table_Cell1", dOffPower[0].ToString("0.00"));
            // The second period's row is written only when the answer held at least two 7-value
            // groups.
            if (iNoMeasPer > 1)
            {
                SendSyncAddDataRowToTable(B_NR_BS_TransmitterTestsPorts.BlockOutPort, "Table10", 0, 2, "QS_Table_Cell1", "Period 2");
                SendSyncAddDataRowToTable(B_NR_BS_TransmitterTestsPorts.BlockOutPort, "Table10", 1, 2, "QS_Table_Cell1", dOffPower[1].ToString("0.00"));
            }
            SendSyncLineFeed(B_NR_BS_TransmitterTestsPorts.BlockOutPort, 1);

            SendSyncCreateTable(B_NR_BS_TransmitterTestsPorts.BlockOutPort, "Table11", 2, 2 * iNoMeasPer + 1, "");
            SendSyncAddDataRowToTable(B_NR_BS_TransmitterTestsPorts.BlockOutPort, "Table11", 0, 0, "QS_Table_Cell1", "Test Item; Timing (ns) ");
            SendSyncAddDataRowToTable(B_NR_BS_TransmitterTestsPorts.BlockOutPort, "Table11", 0, 1, "QS_Table_Cell1", "Period 1 Falling");
            // Transition times are scaled by 1e9 for the ns column, e.g. 2.5e-6 becomes "2500.00".
            SendSyncAddDataRowToTable(B_NR_BS_TransmitterTestsPorts.BlockOutPort, "Table11", 1, 1, "QS_Table_Cell1", (dTransPeriod[0] * 1000000000.0).ToString("0.00"));
            SendSyncAddDataRowToTable(B_NR_BS_TransmitterTestsPorts.BlockOutPort, "Table11", 0, 2, "QS_Table_Cell1", "Period 1 Rising");
            SendSyncAddDataRowToTable(B_NR_BS_TransmitterTestsPorts.BlockOutPort, "Table11", 1, 2, "QS_Table_Cell1", (dTransPeriod[1] * 1000000000.0).ToString("0.00"));
            if (iNoMeasPer > 1)
            {
                SendSyncAddDataRowToTable(B_NR_BS_TransmitterTestsPorts.BlockOutPort, "Table11", 0, 3, "QS_Table_Cell1", "Period 2 Falling");
                SendSyncAddDataRowToTable(B_NR_BS_TransmitterTestsPorts.BlockOutPort, "Table11", 1, 3, "QS_Table_Cell1", (dTransPeriod[2] * 1000000000.0).ToString("0.00"));
                SendSyncAddDataRowToTable(B_NR_BS_TransmitterTestsPorts.BlockOutPort, "Table11", 0, 4, "QS_Table_Cell1", "Period 2 Rising");
                SendSyncAddDataRowToTable(B_NR_BS_TransmitterTestsPorts.BlockOutPort, "Table11", 1, 4, "QS_Table_Cell1", (dTransPeriod[3] * 1000000000.0).ToString("0.00"));
            }

            SendSyncAddMessage(B_NR_BS_TransmitterTestsPorts.BlockOutPort, "QS_Message_Body1", false, "Status FSW: " + sAnswer);
            SendSyncLineFeed(B_NR_BS_TransmitterTestsPorts.BlockOutPort, 1);

            return CreateReplyTx_6_4_TransmitOnOffType(dOffPower, dTransPeriod);
        }

        /****************************************************************
         * Transmit signal quqlity (6.5.2 Frequency Error, 6.5.3 Error Vector Magnitude) 
         ****************************************************************/
        public override ReplyTx_6_5_23_FreqErr_ModQualType Tx_6_5_23_FreqErr_ModQual(Tx_6_5_23_FreqErr_ModQualType Data)
        {
            double dPower = -999.0;
            double dEVM = 999.0;
            double dFreqErr = 999.9;

            SendLogConsole(RohdeSchwarz.QuickStep.Abstraction.Enumerations.eLogLevel.ALWAYS, RohdeSchwarz.QuickStep.Abstraction.Enumerations.eLogColor.Green, "Executing Tx_6_5_23_FreqErr_ModQual test.");

            //Demodulation
            VisaStdQuery("INST:SEL NR5G;*OPC?", ref sAnswer, 100, "1");
            VisaStdWrite("INIT:CONT OFF");
            VisaStdQuery("CONF:MEAS EVM;*OPC?", ref sAnswer, 100, "1");// Measurement EVM
            VisaStdWrite("CONF:LDIR DL");
            VisaStdQuery("CONF:NR5G:NOCC " + iNoCC.ToString() + ";*OPC?", ref sAnswer, 100, "1");
            VisaStdQuery("CONF:NR5G:DL:CC1:DFR " + Deploy_SCPI[iDeployment] + ";*OPC?", ref sAnswer, 100, "1");
            VisaStdQuery("CONF:NR5G:DL:CC1:BW " + ChannelBW_SCPI[Carriers[0].ChannelBW] + ";*OPC?", ref sAnswer, 100, "1");
            if (TMstring != null)
            {
                VisaStdWrite(TMstring);
                VisaStdQuery("*OPC?", ref sAnswer, 100, "1");
            }
            if (Data.DCIgnore == true)
                VisaStdQuery("CONF:NR5G:DL:CC1:IDC ON;*OPC?", ref sAnswer, 100, "1");
            Demodulation(out dPower, out dEVM, out dFreqErr);
            sAnswer = ErrorCheck(VisaStdGetConnId());

            SendSyncAddMessage(B_NR_BS_TransmitterTestsPorts.BlockOutPort, "QS_Message_Body1", false, "6.5.2 Frequency Error");
            SendSyncAddMessage(B_NR_BS_TransmitterTestsPorts.BlockOutPort, "QS_Message_Body1", false, "6.5.3 Modulation Quality");
            if (Data.DCIgnore == true)
                SendSyncAddMessage(B_NR_BS_TransmitterTestsPorts.BlockOutPort, "QS_Message_Body1", false, "Ignore DC");
            SendSyncCreateTable(B_NR_BS_TransmitterTestsPorts.BlockOutPort, "Table2", 5, 3, "40;15;15;20;10");
            SendSyncAddDataRowToTable(B_NR_BS_TransmitterTestsPorts.BlockOutPort, "Table2", 0, 0, "QS_Table_Cell1", "Parameter; Lower Limit; Upper Limit; Value; Unit");
            SendSyncAddDataRowToTable(B_NR_BS_TransmitterTestsPorts.BlockOutPort, "Table2", 0, 1, "QS_Table_Cell1", "Frequency Error;  ;  ;  ; Hz");
            SendSyncAddDataRowToTable(B_NR_BS_TransmitterTestsPorts.BlockOutPort, "Table2", 3, 1, "QS_Table_Cell1", dFreqErr.ToString());
            SendSyncAddDataRowToTable(B_NR_BS_TransmitterTestsPorts.BlockOutPort, "Table2", 0, 2, "QS_Table_Cell1", "EVM;  ;  ;  ; %");
            SendSyncAddDataRowToTable(B_NR_BS_TransmitterTestsPorts.BlockOutPort, "Table2", 3, 2, "QS_Table_Cell1", dEVM.ToString());

            SendSyncAddResult(B_NR_BS_TransmitterTestsPorts.BlockOutPort, "QS_Message_Body1", "Power", "dBm", "Decimal", dPower.ToString());

            SendSyncAddMessage(B_NR_BS_TransmitterTestsPorts.BlockOutPort, "QS_Message_Body1", false, "Status FSW: " + sAnswer);
            SendSyncLineFeed(B_NR_BS_TransmitterTestsPorts.BlockOutPort, 1);

            return CreateReplyTx_6_5_23_FreqErr_ModQualType(dFreqErr, dEVM, dPower);
        }

        /****************************************************************
         * Transmit Time Align Error
         ****************************************************************/
        public override ReplyTx_6_5_4_TimeAlignType Tx_6_5_4_TimeAlign(Tx_6_5_4_TimeAlignType Data)
        {
            // Eight slots, but only the first Data.Layers + 1 are written by the fetch loop.
            double[] dTimeAlign = new double[8];
            // Data.Layers (0..2) selects the configuration string, so 0, 1 and 2 yield 2, 3 and 4
            // reported antennas.
            string[] strLayers = new string[] { "LC21", "LC31", "LC41" };

            SendLogConsole(RohdeSchwarz.QuickStep.Abstraction.Enumerations.eLogLevel.ALWAYS, RohdeSchwarz.QuickStep.Abstraction.Enumerations.eLogColor.Green, "Executing Tx_6_5_4_TimeAlign test.");

            //Demodulation
            VisaStdQuery("INST:SEL NR5G;*OPC?", ref sAnswer, 100, "1");
            VisaStdWrite("INIT:CONT OFF");
            VisaStdQuery("CONF:MEAS EVM;*OPC?", ref sAnswer, 100, "1");// Measurement EVM
            VisaStdWrite("CONF:LDIR DL");
            VisaStdQuery("CONF:NR5G:NOCC " + iNoCC.ToString() + ";*OPC?", ref sAnswer, 100, "1");
            VisaStdQuery("CONF:NR5G:DL:CC1:DFR " + Deploy_SCPI[iDeployment] + ";*OPC?", ref sAnswer, 100, "1");
            VisaStdQuery("CONF:NR5G:DL:CC1:BW " + ChannelBW_SCPI[Carriers[0].ChannelBW] + ";*OPC?", ref sAnswer, 100, "1");
            if (TMstring != null)
            {
                VisaStdWrite(TMstring);
                VisaStdQuery("*OPC?", ref sAnswer, 100, "1");
            }
            // The layer configuration is applied to slot 0 of frame 1, BWP 0, before the
            // time-alignment measurement is selected.
            VisaStdQuery("CONF:NR5G:DL:CC1:FRAM1:BWP0:SLOT0:ALL0:CLM " + strLayers[Data.Layers] + ";*OPC?", ref sAnswer, 100, "1");
            VisaStdWrite("CONF:NR5G:MEAS TAER");
            VisaStdWrite("INIT:CONT OFF");

            VisaStdWrite("*CLS");
            VisaStdWriteAndWaitTillDone("INIT:IMM", 5000, true);
            // One reading per antenna port beyond the first: Data.Layers 1 queries AP1001 and
            // AP1002.
            for (int i = 0; i < Data.Layers + 1; i++)
            {
                VisaStdQuery("FETC:TAER:CC1:AP" + (1001 + i).ToString() + "?", ref sAnswer, 100, "-999.0"); // Timing of Tx(i + 2) against the reference
                // An empty answer or "NAN\n" stores the sentinel −9999999999 instead of being
                // parsed, so a missing reading does not throw.
                if (sAnswer != "" && sAnswer != "NAN\n")
                {
                    dTimeAlign[i] = double.Parse(sAnswer, CultureInfo.InvariantCulture);
                    // Scaled by 1e9 so the table's ns column holds the value directly.
                    dTimeAlign[i] = dTimeAlign[i] * 1000000000;
                }
                else
                    dTimeAlign[i] = -9999999999.0;
            }

            sAnswer = ErrorCheck(VisaStdGetConnId());

            SendSyncAddMessage(B_NR_BS_TransmitterTestsPorts.BlockOutPort, "QS_Message_Body1", false, "6.5.3 Time Alignment Error (TAE)");
            SendSyncLineFeed(B_NR_BS_TransmitterTestsPorts.BlockOutPort, 1);
            // The displayed antenna count is Data.Layers + 2, one more than the number of
            // readings, because the readings are measured against a reference.
            SendSyncAddMessage(B_NR_BS_TransmitterTestsPorts.BlockOutPort, "QS_Message_Body1", false, "Number of layers (antennas): " + (Data.Layers + 2).ToString());
            SendSyncCreateTable(B_NR_BS_TransmitterTestsPorts.BlockOutPort, "Table12", 2, Data.Layers + 2, "");
            SendSyncAddDataRowToTable(B_NR_BS_TransmitterTestsPorts.BlockOutPort, "Table12", 0, 0, "QS_Table_Cell1", "Test Item;  Timing (ns)");

            // Row i is labelled "Tx(i+1)" and shows reading i − 1, e.g. row 1 is Tx2 with
            // dTimeAlign[0].
            for (int i = 1; i < Data.Layers + 2; i++)
            {
                SendSyncAddDataRowToTable(B_NR_BS_TransmitterTestsPorts.BlockOutPort, "Table12", 0, i, "QS_Table_Cell1", "Time delay Tx" + (i + 1).ToString());
                SendSyncAddDataRowToTable(B_NR_BS_TransmitterTestsPorts.BlockOutPort, "Table12", 1, i, "QS_Table_Cell1", dTimeAlign[i - 1].ToString("0.000000"));
            }

            SendSyncAddMessage(B_NR_BS_TransmitterTestsPorts.BlockOutPort, "QS_Message_Body1", false, "Status FSW: " + sAnswer);

            return CreateReplyTx_6_5_4_TimeAlignType(dTimeAlign);
        }

        /****************************************************************
         * 6.6.2 Occupied occupied bandwidth (OBW) 
         ****************************************************************/
        public override ReplyTx_6_6_2_OccupiedBWType Tx_6_6_2_OccupiedBW(Tx_6_6_2_OccupiedBWType Data)
        {
            // Filled from OBW(), which already converts the analyzer's Hz result to MHz.
            double dOccBW = -999.000;

            SendLogConsole(RohdeSchwarz.QuickStep.Abstraction.Enumerations.eLogLevel.ALWAYS, RohdeSchwarz.QuickStep.Abstraction.Enumerations.eLogColor.Green, "Executing Tx_6_6_2_OccupiedBW test.");

            // Occupied Bandwidth
            VisaStdQuery("INST:SEL SAN;*OPC?", ref sAnswer, 100, "1");
            // The spectrum application is selected and its power-marker function set to OBW before
            // OBW() configures and runs the sweep.
            VisaStdQuery("CALC:MARK:FUNC:POW:SEL OBW;*OPC?", ref sAnswer, 100, "1");
            dOccBW = OBW();

            sAnswer = ErrorCheck(VisaStdGetConnId());

            SendSyncAddMessage(B_NR_BS_TransmitterTestsPorts.BlockOutPort, "QS_Message_Body1", false, "6.6.2 Occupied Bandwidth");
            SendSyncCreateTable(B_NR_BS_TransmitterTestsPorts.BlockOutPort, "Table3", 5, 2, "40;15;15;20;10");
            SendSyncAddDataRowToTable(B_NR_BS_TransmitterTestsPorts.BlockOutPort, "Table3", 0, 0, "QS_Table_Cell1", "Parameter; Lower Limit; Upper Limit; Value; Unit");
            SendSyncAddDataRowToTable(B_NR_BS_TransmitterTestsPorts.BlockOutPort, "Table3", 0, 1, "QS_Table_Cell1", "Occupied Bandwidth (OBW);  ;  ;  ; MHz");
            SendSyncAddDataRowToTable(B_NR_BS_TransmitterTestsPorts.BlockOutPort, "Table3", 3, 1, "QS_Table_Cell1", dOccBW.ToString());
            SendSyncAddMessage(B_NR_BS_TransmitterTestsPorts.BlockOutPort, "QS_Message_Body1", false, "Status FSW: " + sAnswer);
            SendSyncLineFeed(B_NR_BS_TransmitterTestsPorts.BlockOutPort, 1);

            return CreateReplyTx_6_6_2_OccupiedBWType(dOccBW);
        }

        /****************************************************************
         * 6.6.3 Adjacent Channel Leakage Ratio (ACLR)
         ****************************************************************/
        public override ReplyTx_6_6_3_ACLRType Tx_6_6_3_ACLR(Tx_6_6_3_ACLRType Data)
        {
            // Sixteen slots, of which ACLR's parser fills the first five: TX channel power,
            // adjacent lower and upper, alternate lower and upper.
            double[] dPowers = new double[16];
            bool bPassed;

            // Experiment: ACLR
            SendLogConsole(eLogLevel.ALWAYS, eLogColor.Green, "Executing Tx_6_6_3_ACLR test.");

            // BSType is passed as the category index for the ACLR standard, and bPassed combines
            // the adjacent and alternate limit checks.
            ACLR(Data.NoiseCancel, Data.AdjChann, BSType, ref dPowers, out bPassed);

            sAnswer = ErrorCheck(VisaStdGetConnId());

            SendSyncAddMessage(B_NR_BS_TransmitterTestsPorts.BlockOutPort, "QS_Message_Body1", false, "6.6.3 Adjacent Channel Leakage Ratio (ACLR)");
            SendSyncCreateTable(B_NR_BS_TransmitterTestsPorts.BlockOutPort, "Table4", 5, 7, "40;15;15;20;10");
            SendSyncAddDataRowToTable(B_NR_BS_TransmitterTestsPorts.BlockOutPort, "Table4", 0, 0, "QS_Table_Cell1", "Parameter; Lower Limit; Upper Limit; Value; Unit");
            SendSyncAddDataRowToTable(B_NR_BS_TransmitterTestsPorts.BlockOutPort, "Table4", 0, 1, "QS_Table_Cell1", "Power Tx Channel;  ;  ;  ; dBm");
            // Column 3 of each row holds the value, formatted with two decimals.
            SendSyncAddDataRowToTable(B_NR_BS_TransmitterTestsPorts.BlockOutPort, "Table4", 3, 1, "QS_Table_Cell1", dPowers[0].ToString("0.00"));
            SendSyncAddDataRowToTable(B_NR_BS_TransmitterTestsPorts.BlockOutPort, "Table4", 0, 2, "QS_Table_Cell1", "Power Adjacent Channel Lower;  ;  ;  ; dBc");
            SendSyncAddDataRowToTable(B_NR_BS_TransmitterTestsPorts.BlockOutPort, "Table4", 3, 2, "QS_Table_Cell1", dPowers[1].ToString("0.00"));
            SendSyncAddDataRowToTable(B_NR_BS_TransmitterTestsPorts.BlockOutPort, "Table4", 0, 3, "QS_Table_Cell1", "Power Adjacent Channel Higher;  ;  ;  ; dBc");
            SendSyncAddDataRowToTable(B_NR_BS_TransmitterTestsPorts.BlockOutPort, "Table4", 3, 3, "QS_Table_Cell1", dPowers[2].ToString("0.00"));
            SendSyncAddDataRowToTable(B_NR_BS_TransmitterTestsPorts.BlockOutPort, "Table4", 0, 4, "QS_Table_Cell1", "Power Alternate Channel Lower;  ;  ;  ; dBc");
            SendSyncAddDataRowToTable(B_NR_BS_TransmitterTestsPorts.BlockOutPort, "Table4", 3, 4, "QS_Table_Cell1", dPowers[3].ToString("0.00"));
            SendSyncAddDataRowToTable(B_NR_BS_TransmitterTestsPorts.BlockOutPort, "Table4", 0, 5, "QS_Table_Cell1", "Power Alternate Channel Higher;  ;  ;  ; dBc");
            SendSyncAddDataRowToTable(B_NR_BS_TransmitterTestsPorts.BlockOutPort, "Table4", 3, 5, "QS_Table_Cell1", dPowers[4].ToString("0.00"));
            SendSyncAddDataRowToTable(B_NR_BS_TransmitterTestsPorts.BlockOutPort, "Table4", 0, 6, "QS_Table_Cell1", "Over all;  ;  ;  ;  ");
            SendSyncAddDataRowToTable(B_NR_BS_TransmitterTestsPorts.BlockOutPort, "Table4", 3, 6, "QS_Table_Cell1", bPassed.ToString());

            SendSyncAddMessage(B_NR_BS_TransmitterTestsPorts.BlockOutPort, "QS_Message_Body1", false, "Status FSW: " + sAnswer);
            SendSyncLineFeed(B_NR_BS_TransmitterTestsPorts.BlockOutPort, 1);

            return CreateReplyTx_6_6_3_ACLRType(dPowers);
        }

        /****************************************************************
         * Operating band unwanted emissions (SEM) 
         ****************************************************************/
        public override ReplyTx_6_6_4_UnwantedEmissionsType Tx_6_6_4_UnwantedEmissions(Tx_6_6_4_UnwantedEmissionsType Data)
        {
            double[] StartFrequency, StopFrequency, RBW, Power;
            int iNoRows;
            bool bPassed;

            // Room for up to 14 sub-range results, matching the comment's seven ranges on two
            // sides each.
            int maxNoMeas = 14; //7 ranges with 2 sides each

            StartFrequency = new double[maxNoMeas];
            StopFrequency = new double[maxNoMeas];
            RBW = new double[maxNoMeas];
            Power = new double[maxNoMeas];

            SendLogConsole(RohdeSchwarz.QuickStep.Abstraction.Enumerations.eLogLevel.ALWAYS, RohdeSchwarz.QuickStep.Abstraction.Enumerations.eLogColor.Green, "Executing Tx_6_6_4_UnwantedEmissions test.");

            // Returns how many complete 11-value sub-range groups were parsed, which sets the
            // number of table rows.
            iNoRows = SEM(Data.Category, ref StartFrequency, ref StopFrequency, ref RBW, ref Power, out bPassed);

            sAnswer = ErrorCheck(VisaStdGetConnId());

            SendSyncAddMessage(B_NR_BS_TransmitterTestsPorts.BlockOutPort, "QS_Message_Body1", false, "6.6.4 Operating Band Unwanted Emmissions (SEM)");
            // Rows are the header, one per sub-range, and the closing "Over all" pass/fail row.
            SendSyncCreateTable(B_NR_BS_TransmitterTestsPorts.BlockOutPort, "Table5", 5, iNoRows + 2, "18;26;26;15;15");
            SendSyncAddDataRowToTable(B_NR_BS_TransmitterTestsPorts.BlockOutPort, "Table5", 0, 0, "QS_Table_Cell1", "SEM (Range); Start Freq. (MHz); Stop Freq. (MHz); RBW (MHz); Level (dBm)");

            for (int i = 0; i < iNoRows; i++)
            {
                SendSyncAddDataRowToTable(B_NR_BS_TransmitterTestsPorts.BlockOutPort, "Table5", 0, i + 1, "QS_Table_Cell1", "Power " + i.ToString());
                SendSyncAddDataRowToTable(B_NR_BS_TransmitterTestsPorts.BlockOutPort, "Table5", 1, i + 1, "QS_Table_Cell1", StartFrequency[i].ToString("0.000"));
                SendSyncAddDataRowToTable(B_NR_BS_TransmitterTestsPorts.BlockOutPort, "Table5", 2, i + 1, "QS_Table_Cell1", StopFrequency[i].ToString("0.000"));
                SendSyncAddDataRowToTable(B_NR_BS_TransmitterTestsPorts.BlockOutPort, "Table5", 3, i + 1, "QS_Table_Cell1", RBW[i].ToString("0.0"));
                SendSyncAddDataRowToTable(B_NR_BS_TransmitterTestsPorts.BlockOutPort, "Table5", 4, i + 1, "QS_Table_Cell1", Power[i].ToString("0.00"));
            }

            SendSyncAddDataRowToTable(B_NR_BS_TransmitterTestsPorts.BlockOutPort, "Table5", 0, iNoRows + 1, "QS_Table_Cell1", "Over all;  ;  ;  ");
            SendSyncAddDataRowToTable(B_NR_BS_TransmitterTestsPorts.BlockOutPort, "Table5", 1, iNoRows + 1, "QS_Table_Cell1", "");
            SendSyncAddDataRowToTable(B_NR_BS_TransmitterTestsPorts.BlockOutPort, "Table5", 2, iNoRows + 1, "QS_Table_Cell1", "");
            SendSyncAddDataRowToTable(B_NR_BS_TransmitterTestsPorts.BlockOutPort, "Table5", 3, iNoRows + 1, "QS_Table_Cell1", "");
            SendSyncAddDataRowToTable(B_NR_BS_TransmitterTestsPorts.BlockOutPort, "Table5", 4, iNoRows + 1, "QS_Table_Cell1", bPassed.ToString());

            SendSyncAddMessage(B_NR_BS_TransmitterTestsPorts.BlockOutPort, "QS_Message_Body1", false, "Status FSW: " + sAnswer);
            SendSyncLineFeed(B_NR_BS_TransmitterTestsPorts.BlockOutPort, 1);

            return CreateReplyTx_6_6_4_UnwantedEmissionsType(StartFrequency, StopFrequency, RBW, Power);
        }

        /****************************************************************
         * Spurious Emissions (between 25 MHz und 40 GHz) 
         ****************************************************************/
        public override ReplyTx_6_6_5_SpuriousEmissionsType Tx_6_6_5_SpuriousEmissions(Tx_6_6_5_SpuriousEmissionsType Data)
        {
            // Room for up to 12 spurious sub-ranges; SpurEmissions returns how many were parsed.
            double[] StartFrequency = new double[12];
            double[] StopFrequency = new double[12];
            double[] RBW = new double[12];
            double[] Power = new double[12];
            bool bPassed;

            SendLogConsole(RohdeSchwarz.QuickStep.Abstraction.Enumerations.eLogLevel.ALWAYS, RohdeSchwarz.QuickStep.Abstraction.Enumerations.eLogColor.Green, "Executing Tx_6_6_5_SpuriousEmissions test.");

            // Data.Category 0 selects −13 dBm limits, any other value the −36/−30 dBm set inside
            // SpurEmissions.
            int iNoSubRanges = SpurEmissions(Data.Category, ref StartFrequency, ref StopFrequency, ref RBW, ref Power, out bPassed);

            sAnswer = ErrorCheck(VisaStdGetConnId());

            SendSyncAddMessage(B_NR_BS_TransmitterTestsPorts.BlockOutPort, "QS_Message_Body1", false, "6.6.5 Transmitter spurious emissions");

            // Header row, one row per sub-range and a final "Over all" row holding the pass/fail
            // result in column 4.
            SendSyncCreateTable(B_NR_BS_TransmitterTestsPorts.BlockOutPort, "Table6", 5, iNoSubRanges + 2, "18;26;26;15;15");
            SendSyncAddDataRowToTable(B_NR_BS_TransmitterTestsPorts.BlockOutPort, "Table6", 0, 0, "QS_Table_Cell1", "Emissions (Range)");
            SendSyncAddDataRowToTable(B_NR_BS_TransmitterTestsPorts.BlockOutPort, "Table6", 1, 0, "QS_Table_Cell1", "Start Frequency (MHz)");
            SendSyncAddDataRowToTable(B_NR_BS_TransmitterTestsPorts.BlockOutPort, "Table6", 2, 0, "QS_Table_Cell1", "Stop Frequency (MHz)");
            SendSyncAddDataRowToTable(B_NR_BS_TransmitterTestsPorts.BlockOutPort, "Table6", 3, 0, "QS_Table_Cell1", "RBW (MHz)");
            SendSyncAddDataRowToTable(B_NR_BS_TransmitterTestsPorts.BlockOutPort, "Table6", 4, 0, "QS_Table_Cell1", "Level (dBm)");

            for (int i = 0; i < iNoSubRanges; i++)
            {
                SendSyncAddDataRowToTable(B_NR_BS_TransmitterTestsPorts.BlockOutPort, "Table6", 0, i + 1, "QS_Table_Cell1", "Power " + i.ToString());
                SendSyncAddDataRowToTable(B_NR_BS_TransmitterTestsPorts.BlockOutPort, "Table6", 1, i + 1, "QS_Table_Cell1", StartFrequency[i].ToString("0.000"));
                SendSyncAddDataRowToTable(B_NR_BS_TransmitterTestsPorts.BlockOutPort, "Table6", 2, i + 1, "QS_Table_Cell1", StopFrequency[i].ToString("0.000"));
                SendSyncAddDataRowToTable(B_NR_BS_TransmitterTestsPorts.BlockOutPort, "Table6", 3, i + 1, "QS_Table_Cell1", RBW[i].ToString("0.000"));
                SendSyncAddDataRowToTable(B_NR_BS_TransmitterTestsPorts.BlockOutPort, "Table6", 4, i + 1, "QS_Table_Cell1", Power[i].ToString("0.00"));
            }

            SendSyncAddDataRowToTable(B_NR_BS_TransmitterTestsPorts.BlockOutPort, "Table6", 0, iNoSubRanges + 1, "QS_Table_Cell1", "Over all;  ;  ;  ");
            SendSyncAddDataRowToTable(B_NR_BS_TransmitterTestsPorts.BlockOutPort, "Table6", 4, iNoSubRanges + 1, "QS_Table_Cell1", bPassed.ToString());

            SendSyncAddMessage(B_NR_BS_TransmitterTestsPorts.BlockOutPort, "QS_Message_Body1", false, "Status FSW: " + sAnswer);
            SendSyncLineFeed(B_NR_BS_TransmitterTestsPorts.BlockOutPort, 1);

            return CreateReplyTx_6_6_5_SpuriousEmissionsType(StartFrequency, StopFrequency, RBW, Power);
        }

        /****************************************************************
         * Transmitter Intermodulation 
         ****************************************************************/
        public override ReplyTx_6_7_TxIntermodType Tx_6_7_TxIntermod(Tx_6_7_TxIntermodType Data)
        {
            double fGap;
            double[] fIntermod_1_1, fIntermod_1_2, fIntermod_2_1, fIntermod_2_2;
            double[] fOffset, fStart;
            double fLowerEdge, ChannelBW2, fUpperEdge;
            double maxBW;
            double Erpout;
            double[,] dPowerACLR;
            double[] ACLR_Channel;
            int NoSubRanges_SEM, NoSubRanges_Spur;

            // Separate result arrays for the SEM and spurious parts of the intermodulation test;
            // the spurious arrays hold 10 entries.
            int maxNoMeas_SEM = 14; //7 ranges with 2 sides each
            double[] StartFrequency_SEM = new double[maxNoMeas_SEM];
            double[] StopFrequency_SEM = new double[maxNoMeas_SEM];
            double[] RBW_SEM = new double[maxNoMeas_SEM];
            double[] Power_SEM = new double[maxNoMeas_SEM];

            int maxNoMeas_Spur = 10;
            double[] StartFrequency_Spur = new double[maxNoMeas_Spur];
            double[] StopFrequency_Spur = new double[maxNoMeas_Spur];
            double[] RBW_Spur = new double[maxNoMeas_Spur];
            double[] Power_Spur = new double[maxNoMeas_Spur];
            bool bPassed_SEM, bPassed_Spur;

            // Row i of fOffset/fStart describes the window measured for intermodulation product i
            // (0: 2f1−f2, 1: 2f2−f1, 2: 3f1−2f2, 3: 3f2−2f1). dPowerACLR gets one row of three
            // powers per product.
            fOffset = new double[4];
            fIntermod_1_1 = new double[4];
            fIntermod_2_1 = new double[2];
            fIntermod_1_2 = new double[8];
            fIntermod_2_2 = new double[4];
            fStart = new double[4];
            dPowerACLR = new double[4, 3];
            ACLR_Channel = new double[8];

            SendLogConsole(RohdeSchwarz.QuickStep.Abstraction.Enumerations.eLogLevel.ALWAYS, RohdeSchwarz.QuickStep.Abstraction.Enumerations.eLogColor.Green, "Executing Tx_6_7_TxIntermod test.");

            // Example: 3500 MHz with channel index 3 (20 MHz) gives the edges 3490 and 3510 MHz.
            fUpperEdge = Carriers[0].Frequency + ChannelBW_MHZ[Carriers[0].ChannelBW] / 2; // Upper boundary of the Tx channel
            fLowerEdge = Carriers[0].Frequency - ChannelBW_MHZ[Carriers[0].ChannelBW] / 2;  // Lower boundary of the Tx channel
            ChannelBW2 = ChannelBW_MHZ[Data.BW_Interferer] / 2; // 1/2 BW of interfering signal

            // Centre of the interferer, f2. It lies beyond the channel edge on the side given by
            // the sign of Data.Offset. Example with 3500 MHz, 20 MHz carrier and 10 MHz
            // interferer: Offset 1 gives 3500 + 10 + 0.5 × 10 = 3515; Offset −2 gives 3500 − 10 −
            // 1.5 × 10 = 3475.
            fGap = Carriers[0].Frequency + System.Math.Sign(Data.Offset) * ChannelBW_MHZ[Carriers[0].ChannelBW] / 2 + System.Math.Sign(Data.Offset) * (System.Math.Abs(Data.Offset) - 0.5) * ChannelBW_MHZ[Data.BW_Interferer];

            // Third-order products with f1 as the carrier and f2 = fGap. Index 1 is 2f1 − f2 and
            // index 3 is 2f2 − f1; for f2 = 3515 these are 3485 and 3530 MHz.
            fIntermod_1_1[0] = 2 * Carriers[0].Frequency + fGap;
            fIntermod_1_1[1] = 2 * Carriers[0].Frequency - fGap;
            fIntermod_1_1[2] = Carriers[0].Frequency + 2 * fGap;
            fIntermod_1_1[3] = -Carriers[0].Frequency + 2 * fGap;
            // Bandwidths of the two third-order products, derived from the carrier bandwidth plus
            // fixed MHz terms; for 20 MHz these are 41.6 and 23.2 MHz.
            fIntermod_2_1[0] = 2 * ChannelBW_MHZ[Carriers[0].ChannelBW] + 1.6;
            fIntermod_2_1[1] = ChannelBW_MHZ[Carriers[0].ChannelBW] + 3.2;

            // Fifth-order products. Index 1 is 3f1 − 2f2 and index 3 is 3f2 − 2f1; their
            // bandwidths follow in fIntermod_2_2 (for 20 MHz: 63.2, 44.8, 81.6, 26.4).
            fIntermod_1_2[0] = 3 * Carriers[0].Frequency + 2 * fGap;
            fIntermod_1_2[1] = 3 * Carriers[0].Frequency - 2 * fGap;
            fIntermod_1_2[2] = 2 * Carriers[0].Frequency + 3 * fGap;
            fIntermod_1_2[3] = -2 * Carriers[0].Frequency + 3 * fGap;
            fIntermod_1_2[4] = 4 * Carriers[0].Frequency + fGap;
            fIntermod_1_2[5] = 4 * Carriers[0].Frequency - fGap;
            fIntermod_1_2[6] = Carriers[0].Frequency + 4 * fGap;
            fIntermod_1_2[7] = -Carriers[0].Frequency + 4 * fGap;
            fIntermod_2_2[0] = 3 * ChannelBW_MHZ[Carriers[0].ChannelBW] + 3.2;
            fIntermod_2_2[1] = 2 * ChannelBW_MHZ[Carriers[0].ChannelBW] + 3 * 1.6;
            fIntermod_2_2[2] = 4 * ChannelBW_MHZ[Carriers[0].ChannelBW] + 1.6;
            fIntermod_2_2[3] = ChannelBW_MHZ[Carriers[0].ChannelBW] + 6.4;

            // Interferer below the carrier. Each product band, its centre ± half its width, is
            // trimmed where it overlaps the TX channel's upper edge or the interferer's lower
            // edge. fOffset becomes the remaining width and fStart its centre. Without overlap the
            // full product band is kept.
            if (System.Math.Sign(Data.Offset) < 0)
            {
                //2f1 - f2
                if (fUpperEdge > fIntermod_1_1[1] - fIntermod_2_1[0] / 2)
                {
                    fOffset[0] = fIntermod_1_1[1] + fIntermod_2_1[0] / 2 - fUpperEdge;
                    fStart[0] = fUpperEdge + fOffset[0] / 2;
                }
                else
                {
                    fOffset[0] = fIntermod_2_1[0];
                    fStart[0] = fIntermod_1_1[1];
                }

                //2f2 - f1
                if (fIntermod_1_1[3] + fIntermod_2_1[1] / 2 > fGap - ChannelBW2)
                {
                    // The 2f2 − f1 band reaches into the interferer, so only the part below the
                    // interferer's lower edge (fGap − ChannelBW2) is kept, and its centre lies
                    // half that width below the edge.
                    fOffset[1] = fGap - ChannelBW2 - (fIntermod_1_1[3] - fIntermod_2_1[1] / 2);
                    fStart[1] = fGap - ChannelBW2 - fOffset[1] / 2;
                }
                else
                {
                    fOffset[1] = fIntermod_2_1[1];
                    fStart[1] = fIntermod_1_1[3];
                }

                //3f1 - 2f2
                if (fUpperEdge > fIntermod_1_2[1] - fIntermod_2_2[0] / 2)
                {
                    fOffset[2] = fIntermod_1_2[1] + fIntermod_2_2[0] / 2 - fUpperEdge;
                    fStart[2] = fUpperEdge + fOffset[2] / 2;
                }
                else
                {
                    fOffset[2] = fIntermod_2_2[0];
                    fStart[2] = fIntermod_1_2[1];
                }

                //3f2 - 2f1
                if (fIntermod_1_2[3] + fIntermod_2_2[1] / 2 > fGap - ChannelBW2)
                {
                    fOffset[3] = fGap - ChannelBW2 - (fIntermod_1_2[3] - fIntermod_2_2[1] / 2);
                    fStart[3] = fGap - ChannelBW2 - fOffset[3] / 2;
                }
                else
                {
                    fOffset[3] = fIntermod_2_2[1];
                    fStart[3] = fIntermod_1_2[3];
                }
            }
            else
            {
                //2f1 - f2
                if (fLowerEdge < fIntermod_1_1[1] + fIntermod_2_1[0] / 2)
                {
                    // Example with f1 = 3500, 20 MHz carrier and f2 = 3515: the band 3485 ± 20.8
                    // crosses the lower edge 3490, so the width becomes 3490 − 3464.2 = 25.8 MHz,
                    // centred at 3490 − 12.9 = 3477.1 MHz.
                    fOffset[0] = fLowerEdge - (fIntermod_1_1[1] - fIntermod_2_1[0] / 2);
                    fStart[0] = fLowerEdge - fOffset[0] / 2;
                }
                else
                {
                    fOffset[0] = fIntermod_2_1[0];
                    fStart[0] = fIntermod_1_1[1];
                }

                //2f2 - f1
                if (fGap + ChannelBW2 > fIntermod_1_1[3] - fIntermod_2_1[1] / 2)
                {
                    // Same example: 3530 ± 11.6 overlaps the interferer's upper edge 3520, so the
                    // width is 3541.6 − 3520 = 21.6 MHz, centred at 3530.8 MHz.
                    fOffset[1] = fIntermod_1_1[3] + fIntermod_2_1[1] / 2 - (fGap + ChannelBW2);
                    fStart[1] = fGap + ChannelBW2 + fOffset[1] / 2;
                }
                else
                {
                    fOffset[1] = fIntermod_2_1[1];
                    fStart[1] = fIntermod_1_1[3];
                }

                //3f1 - 2f2
                if (fLowerEdge < fIntermod_1_2[1] + fIntermod_2_2[0] / 2)
                {
                    fOffset[2] = fLowerEdge - (fIntermod_1_2[1] - fIntermod_2_2[0] / 2);
                    fStart[2] = fLowerEdge - fOffset[2] / 2;
                }
                else
                {
                    fOffset[2] = fIntermod_2_2[0];
                    fStart[2] = fIntermod_1_2[1];
                }

                //3f2 - 2f1
                if (fGap + ChannelBW2 > fIntermod_1_2[3] - fIntermod_2_2[1] / 2)
                {
                    fOffset[3] = fIntermod_1_2[3] + fIntermod_2_2[1] / 2 - (fGap + ChannelBW2);
                    fStart[3] = fGap + ChannelBW2 + fOffset[3] / 2;
                }
                else
                {
                    fOffset[3] = fIntermod_2_2[1];
                    fStart[3] = fIntermod_1_2[3];
                }
            }

            // Measure the ERP of the DL channel used
            VisaStdQuery("DISP:TRACE1:Y:RLEV?", ref sAnswer, 100, "0.0");
            // The analyzer's current reference level is read back and used as the basis of the
            // interferer power; an answer that is not a number throws FormatException.
            Erpout = double.Parse(sAnswer, CultureInfo.InvariantCulture);

            //Transmitter Intermodulation, generate interfering signal
            if (useSMW == true)
            {
                // The SMW baseband is configured as a downlink NR signal with the interferer
                // bandwidth index and 15 kHz numerology only, then switched on with a wait of up
                // to 30000 ms.
                VisaWrite(SMW, "SOUR1:BB:NR5G:LINK DOWN");
                VisaWrite(SMW, "SOUR1:BB:NR5G:NODE:CELL0:CBW " + ChannelBW_SCPI[Data.BW_Interferer]);
                VisaWrite(SMW, "SOUR1:BB:NR5G:NODE:CELL0:TXBW:S15K:USE 1");
                VisaWrite(SMW, "SOUR1:BB:NR5G:NODE:CELL0:TXBW:S30K:USE 0"); //Numerology
                VisaWrite(SMW, "SOUR1:BB:NR5G:NODE:CELL0:TXBW:RESolve");
                VisaQuery(SMW, "*OPC?", ref sAnswer, 10, "Demo 1");
                VisaWriteAndWaitTillDone(SMW, "SOUR1:BB:NR5G:STAT ON", 30000, false);

                VisaWrite(SMW, "SOUR1:POW:OFFS " + AttenuationSMW.ToString(CultureInfo.InvariantCulture));
                // The interferer is set 30 dB below the read reference level, e.g. 43 dBm gives
                // 13, and is placed at fGap MHz before RF output 1 is switched on.
                VisaWrite(SMW, "SOUR1:POW " + (Erpout - 30).ToString(CultureInfo.InvariantCulture)); //Power = Power - 30
                VisaWrite(SMW, "SOUR1:FREQ " + fGap.ToString(CultureInfo.InvariantCulture) + "MHz");
                VisaQuery(SMW, "OUTP1:STAT ON;*OPC?", ref sAnswer, 10, "Demo 1");
            }

            //Output to ReportTool
            SendSyncAddMessage(B_NR_BS_TransmitterTestsPorts.BlockOutPort, "QS_Message_Body1", false, "6.7 Transmitter intermodulation");
            SendSyncAddMessage(B_NR_BS_TransmitterTestsPorts.BlockOutPort, "QS_Message_Body1", false, "Offset n: " + Data.Offset.ToString());
            SendSyncAddMessage(B_NR_BS_TransmitterTestsPorts.BlockOutPort, "QS_Message_Body1", false, "Intermodulation Frequency " + fGap.ToString() + " MHz,  Interferer BW: " + ChannelBW_MHZ[Data.BW_Interferer] + " MHz");

            //6.6.3.2.5 Test requirements for Intermodulation 
            for (int i = 0; i < 4; i++)
            {
                // Measures each product window as an absolute ACLR channel. The spacing is the
                // window centre's distance from the carrier, e.g. |3477.1 − 3500| = 22.9 MHz, and
                // the results go into row i of dPowerACLR.
                ACLR_Intermod(BSType, fOffset[i], System.Math.Abs(fStart[i] - Carriers[0].Frequency), i, ref dPowerACLR);
            }

            sAnswer = ErrorCheck(VisaStdGetConnId());

            // Five columns by five rows: a header and one row per product with its nominal
            // frequency and bandwidth and the trimmed centre and width.
            SendSyncCreateTable(B_NR_BS_TransmitterTestsPorts.BlockOutPort, "Table7", 5, 5, "20;20;20;20;20");
            SendSyncAddDataRowToTable(B_NR_BS_TransmitterTestsPorts.BlockOutPort, "Table7", 0, 0, "QS_Table_Cell1", "ACLR Product; Frequency (MHz); Bandwidth (MHz); Calc Freq (MHz); Calc BW (MHz)");
            SendSyncAddDataRowToTable(B_NR_BS_TransmitterTestsPorts.BlockOutPort, "Table7", 0, 1, "QS_Table_Cell1", "2f1 - f2");
            SendSyncAddDataRowToTable(B_NR_BS_TransmitterTestsPorts.BlockOutPort, "Table7", 1, 1, "QS_Table_Cell1", fIntermod_1_1[1].ToString("0.00"));
            SendSyncAddDataRowToTable(B_NR_BS_TransmitterTestsPorts.BlockOutPort, "Table7", 2, 1, "QS_Table_Cell1", fIntermod_2_1[0].ToString("0.00"));
            SendSyncAddDataRowToTable(B_NR_BS_TransmitterTestsPorts.BlockOutPort, "Table7", 3, 1, "QS_Table_Cell1", fStart[0].ToString("0.00"));
            SendSyncAddDataRowToTable(B_NR_BS_TransmitterTestsPorts.BlockOutPort, "Table7", 4, 1, "QS_Table_Cell1", fOffset[0].ToString("0.00"));
            SendSyncAddDataRowToTable(B_NR_BS_TransmitterTestsPorts.BlockOutPort, "Table7", 0, 2, "QS_Table_Cell1", "2f2 - f1");
            SendSyncAddDataRowToTable(B_NR_BS_TransmitterTestsPorts.BlockOutPort, "Table7", 1, 2, "QS_Table_Cell1", fIntermod_1_1[3].ToString("0.00"));
            SendSyncAddDataRowToTable(B_NR_BS_TransmitterTestsPorts.BlockOutPort, "Table7", 2, 2, "QS_Table_Cell1", fIntermod_2_1[1].ToString("0.00"));
            SendSyncAddDataRowToTable(B_NR_BS_TransmitterTestsPorts.BlockOutPort, "Table7", 3, 2, "QS_Table_Cell1", fStart[1].ToString("0.00"));
            SendSyncAddDataRowToTable(B_NR_BS_TransmitterTestsPorts.BlockOutPort, "Table7", 4, 2, "QS_Table_Cell1", fOffset[1].ToString("0.00"));
            SendSyncAddDataRowToTable(B_NR_BS_TransmitterTestsPorts.BlockOutPort, "Table7", 0, 3, "QS_Table_Cell1", "3f1 - 2f2");
            SendSyncAddDataRowToTable(B_NR_BS_TransmitterTestsPorts.BlockOutPort, "Table7", 1, 3, "QS_Table_Cell1", fIntermod_1_2[1].ToString("0.00"));
            SendSyncAddDataRowToTable(B_NR_BS_TransmitterTestsPorts.BlockOutPort, "Table7", 2, 3, "QS_Table_Cell1", fIntermod_2_2[0].ToString("0.00"));
            SendSyncAddDataRowToTable(B_NR_BS_TransmitterTestsPorts.BlockOutPort, "Table7", 3, 3, "QS_Table_Cell1", fStart[2].ToString("0.00"));
            SendSyncAddDataRowToTable(B_NR_BS_TransmitterTestsPorts.BlockOutPort, "Table7", 4, 3, "QS_Table_Cell1", fOffset[2].ToString("0.00"));
            SendSyncAddDataRowToTable(B_NR_BS_TransmitterTestsPorts.BlockOutPort, "Table7", 0, 4, "QS_Table_Cell1", "3f2 - 2f1");
            SendSyncAddDataRowToTable(B_NR_BS_TransmitterTestsPorts.BlockOutPort, "Table7", 1, 4, "QS_Table_Cell1", fIntermod_1_2[3].ToString("0.00"));
            SendSyncAddDataRowToTable(B_NR_BS_TransmitterTestsPorts.BlockOutPort, "Table7", 2, 4, "QS_Table_Cell1", fIntermod_2_2[1].ToString("0.00"));
            SendSyncAddDataRowToTable(B_NR_BS_TransmitterTestsPorts.BlockOutPort, "Table7", 3, 4, "QS_Table_Cell1", fStart[3].ToString("0.00"));
            SendSyncAddDataRowToTable(B_NR_BS_TransmitterTestsPorts.BlockOutPort, "Table7", 4, 4, "QS_Table_Cell1", fOffset[3].ToString("0.00"));

            // Column 0 of dPowerACLR is the TX channel power, and the side column follows the
            // product's position: with a negative offset, the f1-dominated products lie above the
            // carrier (column 2) and the f2-dominated ones below (column 1). A positive offset
            // mirrors this choice.
            if (System.Math.Sign(Data.Offset) < 0)
            {
                ACLR_Channel[0] = dPowerACLR[0, 0];
                ACLR_Channel[1] = dPowerACLR[0, 2];
                SendSyncAddMessage(B_NR_BS_TransmitterTestsPorts.BlockOutPort, "QS_Message_Body1", false, "ACLR @ 2f1 - f2:  Tx Channel: " + ACLR_Channel[0].ToString("0.00") + " dBm, Range higher: " + ACLR_Channel[1].ToString("0.00") + " dBc");

                ACLR_Channel[2] = dPowerACLR[1, 0];
                ACLR_Channel[3] = dPowerACLR[1, 1];
                SendSyncAddMessage(B_NR_BS_TransmitterTestsPorts.BlockOutPort, "QS_Message_Body1", false, "ACLR @ 2f2 - f1:  Tx Channel: " + ACLR_Channel[2].ToString("0.00") + " dBm, Range lower: " + ACLR_Channel[3].ToString("0.00") + " dBc");

                ACLR_Channel[4] = dPowerACLR[2, 0];
                ACLR_Channel[5] = dPowerACLR[2, 2];
                SendSyncAddMessage(B_NR_BS_TransmitterTestsPorts.BlockOutPort, "QS_Message_Body1", false, "ACLR @ 3f1 - 2f2:  Tx Channel: " + ACLR_Channel[4].ToString("0.00") + " dBm, Range higher: " + ACLR_Channel[5].ToString("0.00") + " dBc");

                ACLR_Channel[6] = dPowerACLR[3, 0];
                ACLR_Channel[7] = dPowerACLR[3, 1];
                SendSyncAddMessage(B_NR_BS_TransmitterTestsPorts.BlockOutPort, "QS_Message_Body1", false, "ACLR @ 3f2 - 2f1:  Tx Channel: " + ACLR_Channel[6].ToString("0.00") + " dBm, Range lower: " + ACLR_Channel[7].ToString("0.00") + " dBc");
            }
            else
            {
                ACLR_Channel[0] = dPowerACLR[0, 0];
                ACLR_Channel[1] = dPowerACLR[0, 1];
                SendSyncAddMessage(B_NR_BS_TransmitterTestsPorts.BlockOutPort, "QS_Message_Body1", false, "ACLR @ 2f1 - f2:  Tx Channel: " + ACLR_Channel[0].ToString("0.00") + " dBm, Range lower: " + ACLR_Channel[1].ToString("0.00") + " dBc");

                ACLR_Channel[2] = dPowerACLR[1, 0];
                ACLR_Channel[3] = dPowerACLR[1, 2];
                SendSyncAddMessage(B_NR_BS_TransmitterTestsPorts.BlockOutPort, "QS_Message_Body1", false, "ACLR @ 2f2 - f1:  Tx Channel: " + ACLR_Channel[2].ToString("0.00") + " dBm, Range higher: " + ACLR_Channel[3].ToString("0.00") + " dBc");

                ACLR_Channel[4] = dPowerACLR[2, 0];
                ACLR_Channel[5] = dPowerACLR[2, 1];
                SendSyncAddMessage(B_NR_BS_TransmitterTestsPorts.BlockOutPort, "QS_Message_Body1", false, "ACLR @ 3f1 - 2f2:  Tx Channel: " + ACLR_Channel[4].ToString("0.00") + " dBm, Range lower: " + ACLR_Channel[5].ToString("0.00") + " dBc");

                ACLR_Channel[6] = dPowerACLR[3, 0];
                ACLR_Channel[7] = dPowerACLR[3, 2];
                SendSyncAddMessage(B_NR_BS_TransmitterTestsPorts.BlockOutPort, "QS_Message_Body1", false, "ACLR @ 3f2 - 2f1:  Tx Channel: " + ACLR_Channel[6].ToString("0.00") + " dBm, Range higher: " + ACLR_Channel[7].ToString("0.00") + " dBc");
            }

            SendSyncLineFeed(B_NR_BS_TransmitterTestsPorts.BlockOutPort, 1);
            SendSyncAddMessage(B_NR_BS_TransmitterTestsPorts.BlockOutPort, "QS_Message_Body1", false, "Status FSW: " + sAnswer);
            SendSyncLineFeed(B_NR_BS_TransmitterTestsPorts.BlockOutPort, 1);

            //Operating band unwanted emissions (SEM) 
            maxBW = FindBiggestBW(fIntermod_2_1, fIntermod_2_2);

            // The SEM span covers the channel plus the widest product bandwidth on both sides,
            // e.g. 20 + 2 × 81.6 = 183.2 MHz for a 20 MHz carrier.
            NoSubRanges_SEM = SEM_Intermod(Data.Category, ChannelBW_MHZ[Carriers[0].ChannelBW] + 2 * maxBW, ref StartFrequency_SEM, ref StopFrequency_SEM, ref RBW_SEM, ref Power_SEM, out bPassed_SEM);

            sAnswer = ErrorCheck(VisaStdGetConnId());

            // Header plus one row per parsed SEM sub-range; the pass/fail result is printed as a
            // message instead of a table row.
            SendSyncCreateTable(B_NR_BS_TransmitterTestsPorts.BlockOutPort, "Table8", 5, NoSubRanges_SEM + 1, "");
            SendSyncAddDataRowToTable(B_NR_BS_TransmitterTestsPorts.BlockOutPort, "Table8", 0, 0, "QS_Table_Cell1", "SEM (Range); Start (MHz); Stop (MHz); RBW (MHz); Level (dBm)");

            for (int i = 0; i < NoSubRanges_SEM; i++)
            {
                SendSyncAddDataRowToTable(B_NR_BS_TransmitterTestsPorts.BlockOutPort, "Table8", 0, i + 1, "QS_Table_Cell1", "Power " + i.ToString());
                SendSyncAddDataRowToTable(B_NR_BS_TransmitterTestsPorts.BlockOutPort, "Table8", 1, i + 1, "QS_Table_Cell1", StartFrequency_SEM[i].ToString("0.000"));
                SendSyncAddDataRowToTable(B_NR_BS_TransmitterTestsPorts.BlockOutPort, "Table8", 2, i + 1, "QS_Table_Cell1", StopFrequency_SEM[i].ToString("0.000"));
                SendSyncAddDataRowToTable(B_NR_BS_TransmitterTestsPorts.BlockOutPort, "Table8", 3, i + 1, "QS_Table_Cell1", RBW_SEM[i].ToString("0.000"));
                SendSyncAddDataRowToTable(B_NR_BS_TransmitterTestsPorts.BlockOutPort, "Table8", 4, i + 1, "QS_Table_Cell1", Power_SEM[i].ToString("0.00"));
            }

            SendSyncAddMessage(B_NR_BS_TransmitterTestsPorts.BlockOutPort, "QS_Message_Body1", false, "SEM Over all: " + bPassed_SEM.ToString());
            SendSyncLineFeed(B_NR_BS_TransmitterTestsPorts.BlockOutPort, 1);
            SendSyncAddMessage(B_NR_BS_TransmitterTestsPorts.BlockOutPort, "QS_Message_Body1", false, "Status FSW: " + sAnswer);
            SendSyncLineFeed(B_NR_BS_TransmitterTestsPorts.BlockOutPort, 1);

            // Spurious Emissions
            NoSubRanges_Spur = SpurEmissions(Data.Category, ref StartFrequency_Spur, ref StopFrequency_Spur, ref RBW_Spur, ref Power_Spur, out bPassed_Spur);

            // The spurious part reuses SpurEmissions from Tx_6_6_5 with this test's arrays and
            // category, so it gets the same limits.
            sAnswer = ErrorCheck(VisaStdGetConnId());

            SendSyncCreateTable(B_NR_BS_TransmitterTestsPorts.BlockOutPort, "Table9", 5, NoSubRanges_Spur + 1, "");
            SendSyncAddDataRowToTable(B_NR_BS_TransmitterTestsPorts.BlockOutPort, "Table9", 0, 0, "QS_Table_Cell1", "Spurious; Start (MHz); Stop (MHz); RBW (MHz); Level (dBm)");

            for (int i = 0; i < NoSubRanges_Spur; i++)
            {
                SendSyncAddDataRowToTable(B_NR_BS_TransmitterTestsPorts.BlockOutPort, "Table9", 0, i + 1, "QS_Table_Cell1", "Power " + i.ToString());
                SendSyncAddDataRowToTable(B_NR_BS_TransmitterTestsPorts.BlockOutPort, "Table9", 1, i + 1, "QS_Table_Cell1", StartFrequency_Spur[i].ToString("0.0000"));
                SendSyncAddDataRowToTable(B_NR_BS_TransmitterTestsPorts.BlockOutPort, "Table9", 2, i + 1, "QS_Table_Cell1", StopFrequency_Spur[i].ToString("0.0000"));
                SendSyncAddDataRowToTable(B_NR_BS_TransmitterTestsPorts.BlockOutPort, "Table9", 3, i + 1, "QS_Table_Cell1", RBW_Spur[i].ToString("0.000"));
                SendSyncAddDataRowToTable(B_NR_BS_TransmitterTestsPorts.BlockOutPort, "Table9", 4, i + 1, "QS_Table_Cell1", Power_Spur[i].ToString("0.00"));
            }
            SendSyncAddMessage(B_NR_BS_TransmitterTestsPorts.BlockOutPort, "QS_Message_Body1", false, "Spurious Over all: " + bPassed_Spur.ToString());
            SendSyncLineFeed(B_NR_BS_TransmitterTestsPorts.BlockOutPort, 1);
            SendSyncAddMessage(B_NR_BS_TransmitterTestsPorts.BlockOutPort, "QS_Message_Body1", false, "Status FSW: " + sAnswer);
            SendSyncLineFeed(B_NR_BS_TransmitterTestsPorts.BlockOutPort, 1);

            // The reply carries the eight selected ACLR values plus the SEM and spurious result
            // arrays.
            return CreateReplyTx_6_7_TxIntermodType(ACLR_Channel,
                StartFrequency_SEM, StopFrequency_SEM, RBW_SEM, Power_SEM,
                StartFrequency_Spur, StopFrequency_Spur, RBW_Spur, Power_Spur);
        }


        /***********************************************
         * Tx_DemoSMW
         **********************************************/
        public override ReplyTx_DemoSMWType Tx_DemoSMW(Tx_DemoSMWType Data)
        {
            // Lower-case "kHz" spellings used in the SMW test-model name, indexed by SCS like
            // SCS_SCPI.
            string[] SCS_TM = { "15kHz", "30kHz", "60kHz", "120kHz" };
            string sTestModel = "";

            // Any existing SMW session is closed and a new one opened on Data.SMW, so this
            // function works whether or not Init opened the SMW.
            if (SMW != 0)
            {
                VisaClose(SMW);
            }
            VisaOpen(Data.SMW, ref SMW);

            if (VisaGetStatus(SMW) < 0)
            {
                if (VisaGetStatus(SMW) == -1073807343) // VI_ERROR_RSRC_NFOUND
                {
                    throw new BlockException("VISA device not found. Device Init with Resource " + Data.SMW + " failed!");
                }
                throw new BlockException("Initialize Visa device failed with ErrorCode " + VisaGetStatus(SMW).ToString() + "!");
            }

            // Reads the error queue and then resets with a wait of up to 10000 ms, so the device
            // starts from a known state.
            VisaQuery(SMW, "SYST:ERR:ALL?", ref sAnswer, 20, "Demo RUN");

            VisaWriteAndWaitTillDone(SMW, "*RST", 10000, false);

            //Setting RF Output On
            VisaWrite(SMW, "SOUR" + (Data.RFpath + 1).ToString() + ":BB:NR5G:STAT OFF");
            // Limit the power to maximum 0dBm higher than probing antenna!
            double myPower = Data.setPower;
            // Any requested power above 0 dBm is clamped to 0 dBm and the clamp is logged.
            if (myPower > 0)
            {
                myPower = 0;
                SendLogConsole(RohdeSchwarz.QuickStep.Abstraction.Enumerations.eLogLevel.NORMAL, RohdeSchwarz.QuickStep.Abstraction.Enumerations.eLogColor.Orange, "Power on SMW too high, limited to 0dBm!");
            }
            // MIMO only produces a warning; the signal is still generated on the single path.
            if (Data.MIMO == true)
            {
                SendLogConsole(RohdeSchwarz.QuickStep.Abstraction.Enumerations.eLogLevel.NORMAL, RohdeSchwarz.QuickStep.Abstraction.Enumerations.eLogColor.Orange, "MIMO Test not supported by demo setup!");
            }

            // Data.RFpath is zero-based: 0 addresses SOUR1 and OUTP1. Frequency and channel
            // bandwidth come from the values Basics stored.
            VisaWrite(SMW, "SOUR" + (Data.RFpath + 1).ToString() + ":FREQ:CW " + Carriers[0].Frequency.ToString(CultureInfo.InvariantCulture) + " MHZ");
            VisaWrite(SMW, "SOUR" + (Data.RFpath + 1).ToString() + ":POW " + System.Convert.ToString(myPower, CultureInfo.InvariantCulture));
            VisaWrite(SMW, "OUTP" + (Data.RFpath + 1).ToString() + ":STAT ON");
            VisaWrite(SMW, "SOUR" + (Data.RFpath + 1).ToString() + ":BB:NR5G:NODE:CELL0:CARD LT3");
            VisaWrite(SMW, "SOUR" + (Data.RFpath + 1).ToString() + ":BB:NR5G:NODE:CELL0:CBW " + ChannelBW_SCPI[Carriers[0].ChannelBW]);

            // Same conditions as TMstring: a test model is loaded only when TM is nonzero and the
            // deployment index is 0 or 1.
            if (TM != 0)
            {
                if (iDeployment < 2)
                {
                    sTestModel = "SOURce" + (Data.RFpath + 1).ToString() + ":BB:NR5G:SETTing:TMODel:DL \"NR-FR1-" + TM_SCPI[TM - 1] + Duplex_SCPI[Duplex] + BW_TM_SCPI[Carriers[0].ChannelBW] + SCS_TM[SCS] + "\"";
                    SendLogConsole(RohdeSchwarz.QuickStep.Abstraction.Enumerations.eLogLevel.NORMAL, RohdeSchwarz.QuickStep.Abstraction.Enumerations.eLogColor.Blue, "Loading test model into generator. This may take a while....");
                    VisaWrite(SMW, sTestModel);
                }
            }
            // Switching the baseband on waits up to 40000 ms, and the completion message is logged
            // even when no test model was loaded.
            VisaWriteAndWaitTillDone(SMW, "SOUR" + (Data.RFpath + 1).ToString() + ":BB:NR5G:STAT ON", 40000, false);
            SendLogConsole(RohdeSchwarz.QuickStep.Abstraction.Enumerations.eLogLevel.NORMAL, RohdeSchwarz.QuickStep.Abstraction.Enumerations.eLogColor.Blue, "... loading test model into generator completed.");

            SendSyncLineFeed(B_NR_BS_TransmitterTestsPorts.BlockOutPort, 1);
            SendSyncAddMessage(B_NR_BS_TransmitterTestsPorts.BlockOutPort, "QS_Message_Body1", false, "SMW Demo DL Signal at channel  " + (Data.RFpath + 1).ToString());
            SendSyncLineFeed(B_NR_BS_TransmitterTestsPorts.BlockOutPort, 1);

            return CreateReplyTx_DemoSMWType();
        }


        //Functions for demodulation
        int Demodulation(out double Power, out double EVM, out double FreqErr)
        {
            // Starts one measurement and waits, then fetches power, EVM and frequency error in
            // turn. Each fetch overwrites sAnswer and is parsed at once. The method always returns
            // 0; a non-numeric answer throws FormatException.
            VisaStdWriteAndWaitTillDone("INIT:IMM", 10000, true);
            VisaStdQuery("FETC:SUMM:POW?", ref sAnswer, 100, "-999.9");
            Power = Double.Parse(sAnswer, CultureInfo.InvariantCulture);
            VisaStdQuery("FETC:SUMM:EVM?", ref sAnswer, 100, "999.9");
            EVM = Double.Parse(sAnswer, CultureInfo.InvariantCulture);
            VisaStdQuery("FETC:SUMM:FERR?", ref sAnswer, 100, "999999999999.9");
            FreqErr = Double.Parse(sAnswer, CultureInfo.InvariantCulture);

            return 0;
        }

        //Functions for OBW
        double OBW()
        {
            // Sets up and runs an occupied-bandwidth sweep around Carriers[0] and returns the
            // result in MHz. It relies on the caller having selected the spectrum application and
            // the OBW marker function.
            double dOBW = -999.0;

            VisaStdWrite("INIT:CONT OFF");

            VisaStdWrite("SYST:DISP:UPD ON");
            VisaStdWrite("POW:ACH:PRES OBW");

            //Loading channel settings
            VisaStdWrite("SENS:FREQ:CENT  " + Carriers[0].Frequency.ToString(CultureInfo.InvariantCulture) + "MHz");
            VisaStdWrite("POW:ACH:BWID " + ChannelBW_MHZ[Carriers[0].ChannelBW] + "MHz");

            // TDD uses an external trigger and, if enabled, a gate of gateLength ms; FDD triggers
            // immediately.
            if (Duplex == 1) // TDD
            {
                VisaStdQuery("TRIG:SOUR EXT;*OPC?", ref sAnswer, 100, "1");
                if (useGating)
                {
                    VisaStdWrite(":SENS:SWE:EGAT ON");
                    VisaStdWrite(":SENS:SWE:EGAT:LENG " + System.Convert.ToString(gateLength, CultureInfo.InvariantCulture) + "ms");
                }
                else
                {
                    VisaStdWrite(":SENS:SWE:EGAT OFF");
                }
            }
            else
            {
                VisaStdQuery("TRIG:SOUR IMM;*OPC?", ref sAnswer, 100, "1");
            }

            // The sweep parameters depend on the channel-bandwidth index. Indices 0..4 use a 1 kHz
            // bandwidth setting and 5..14 use 10 kHz; the span is twice the channel bandwidth in
            // every case. An index outside 0..14 matches no case and leaves these settings
            // unchanged.
            switch (Carriers[0].ChannelBW)
            {
                case 0: //5
                    VisaStdWrite("Band 1kHz");
                    VisaStdWrite("Band:VID 1MHz");
                    VisaStdWrite("SWE:POIN 1001");
                    VisaStdWrite("FREQ:SPAN 10MHz");
                    break;
                case 1: //10
                    VisaStdWrite("Band 1kHz");
                    VisaStdWrite("Band:VID 1MHz");
                    VisaStdWrite("SWE:POIN 1001");
                    VisaStdWrite("FREQ:SPAN 20MHz");
                    break;
                case 2: //15
                    VisaStdWrite("Band 1kHz");
                    VisaStdWrite("Band:VID 1MHz");
                    VisaStdWrite("SWE:POIN 1001");
                    VisaStdWrite("FREQ:SPAN 30MHz");
                    break;
                case 3: //20
                    VisaStdWrite("Band 1kHz");
                    VisaStdWrite("Band:VID 1MHz");
                    VisaStdWrite("SWE:POIN 1001");
                    VisaStdWrite("FREQ:SPAN 40MHz");
                    break;
                case 4: //25
                    VisaStdWrite("Band 1kHz");
                    VisaStdWrite("Band:VID 1MHz");
                    VisaStdWrite("SWE:POIN 1001");
                    VisaStdWrite("FREQ:SPAN 50MHz");
                    break;
                case 5: //30
                case 6: //40
                case 7: //50
                case 8: //60
                case 9: //70
                case 10: //80
                case 11: //90
                case 12: //100
                case 13: //200
                case 14: //400
                    // Example: index 13 (200 MHz) sends "FREQ:SPAN 400MHZ".
                    VisaStdWrite("Band 10kHz");
                    VisaStdWrite("Band:VID 1MHz");
                    VisaStdWrite("SWE:POIN 1001");
                    VisaStdWrite("FREQ:SPAN " + 2 * ChannelBW_MHZ[Carriers[0].ChannelBW] + "MHZ");
                    break;
            }

            VisaStdWrite("SWE:OPT SPE");
            VisaStdWrite("POW:ACH:PRES:RLEV");
            VisaStdWrite("SWE:TIME:AUTO ON");

            VisaStdQuery("*OPC?", ref sAnswer, 100, "Demo: 1");
            VisaStdWriteAndWaitTillDone("INIT:IMM", 10000, true);
            // The OBW result is read in Hz and scaled to MHz, e.g. 18300000 becomes 18.3.
            VisaStdQuery("CALC:MARK:FUNC:POW:RES? OBW", ref sAnswer, 100, "10000000");
            dOBW = Double.Parse(sAnswer, CultureInfo.InvariantCulture) * 0.000001;

            return dOBW;
        }

        //Functions for ACLR
        int ACLR(bool NoisCanc, int AdjChann, int Category, ref double[] dPower, out bool bPassed)
        {
            // Configures an NR5G ACLR measurement for Carriers[0]. AdjChann selects the channel
            // mode (0..1) and Category the standard (0..2). The method parses the first five ACP
            // values into dPower, sets bPassed from both limit checks and returns the count of
            // comma-separated values.
            string[] strChannelMode = new string[] { "NOSB", "E500" };
            string[] strCategory = new string[] { "FR1C", "FR1H", "FR1O" };

            VisaStdWrite("*CLS");
            VisaStdWrite("INIT:CONT OFF");
            VisaStdWrite("SYST:DISP:UPD ON");

            VisaStdQuery("INST:SEL NR5G;*OPC?", ref sAnswer, 100, "1");
            VisaStdWrite("CONF:MEAS ACLR");

            VisaStdWrite("INIT:CONT OFF");

            //Loading channel settings
            VisaStdWrite("SENS:FREQ:CENT  " + Carriers[0].Frequency.ToString(CultureInfo.InvariantCulture) + "MHz");
            VisaStdQuery("CONF:NR5G:DL:CC1:DFR " + Deploy_SCPI[iDeployment] + ";*OPC?", ref sAnswer, 100, "1");
            VisaStdQuery("CONF:NR5G:DL:CC1:BW " + ChannelBW_SCPI[Carriers[0].ChannelBW] + ";*OPC?", ref sAnswer, 100, "1");
            if (TMstring != null)
            {
                VisaStdWrite(TMstring);
                VisaStdQuery("*OPC?", ref sAnswer, 100, "1");
            }
            // Same trigger and gate choice as OBW: external trigger with optional gating for TDD,
            // immediate trigger for FDD.
            if (Duplex == 1) // TDD
            {
                VisaStdQuery("TRIG:SOUR EXT;*OPC?", ref sAnswer, 100, "1");
                if (useGating)
                {
                    VisaStdWrite(":SENS:SWE:EGAT ON");
                    VisaStdWrite(":SENS:SWE:EGAT:LENG " + System.Convert.ToString(gateLength, CultureInfo.InvariantCulture) + "ms");
                }
                else
                {
                    VisaStdWrite(":SENS:SWE:EGAT OFF");
                }
            }
            else
            {
                VisaStdQuery("TRIG:SOUR IMM;*OPC?", ref sAnswer, 100, "1");
            }

            // Noise cancellation can be ON
            if (NoisCanc == true)
            {
                VisaStdWrite("POW:NCOR ON");
            }

            //Category
            VisaStdWrite("CONF:NR5G:BST " + strCategory[Category]);

            //ACLR setting
            VisaStdWrite("POW:ACH:AACH " + strChannelMode[AdjChann]);

            // Waits for the settings with *OPC? and then runs one measurement before reading the
            // ACP results.
            VisaStdQuery("*OPC?", ref sAnswer, 10, "Demo: 1");
            VisaStdWriteAndWaitTillDone("INIT:IMM", 10000, true);
            //Measurement
            VisaStdQuery("CALC:MARK:FUNC:POW:RES? ACP", ref sAnswer, 1000, "9999.0,999.0,99999.0,99999.0,999999.0,9999999.0,99999999.0,9999999");
            // Parses exactly five values from the answer; fewer than five values, or a non-numeric
            // value among them, throws.
            int iRows = SetMeasurementResults(sAnswer, ref dPower);

            //Limit tests
            VisaStdQuery("CALCulate:LIMit:ACPower:ACHannel:RESult?", ref sAnswer, 100, "0");

            // The adjacent-channel result must equal "PASSED,PASSED\n" exactly, including the
            // trailing newline; any other text counts as a failure.
            if (sAnswer != "PASSED,PASSED\n")
            {
                bPassed = false;
            }
            else
            {
                bPassed = true;
            }

            VisaStdQuery("CALCulate:LIMit:ACPower:ALTernate1:RESult?", ref sAnswer, 100, "0");

            // The alternate-channel result must also pass exactly, so bPassed is true only when
            // both checks pass.
            if (sAnswer == "PASSED,PASSED\n" & bPassed == true)
            {
                bPassed = true;
            }
            else
            {
                bPassed = false;
            }

            return iRows;
        }

        /// <summary>
        /// Measures one intermodulation window as an absolute ACLR adjacent channel of width
        /// MeasurementBW (MHz) at Spacing (MHz) from the carrier, and stores the first three result
        /// values in row iter of dPowerACLR.
        /// </summary>
        void ACLR_Intermod(int Category, double MeasurementBW, double Spacing, int iter, ref double[,] dPowerACLR)
        {
            string[] strCategory = new string[] { "FR1C", "FR1H", "FR1O" };
            VisaStdWrite("INIT:CONT OFF");

            VisaStdQuery("INST:SEL NR5G;*OPC?", ref sAnswer, 100, "1");
            VisaStdWrite("SYST:DISP:UPD ON");
            VisaStdWrite("CONF:MEAS ACLR");

            VisaStdWrite("INIT:CONT OFF");

            //Loading channel settings
            VisaStdWrite("SENS:FREQ:CENT  " + Carriers[0].Frequency.ToString(CultureInfo.InvariantCulture) + "MHz");
            VisaStdQuery("CONF:NR5G:DL:CC1:DFR " + Deploy_SCPI[iDeployment] + ";*OPC?", ref sAnswer, 100, "1");
            VisaStdQuery("CONF:NR5G:DL:CC1:BW " + ChannelBW_SCPI[Carriers[0].ChannelBW] + ";*OPC?", ref sAnswer, 100, "1");
            VisaStdWrite("CONF:LDIR DL");
            VisaStdWrite("CONF:NR5G:BST " + strCategory[Category]);

            if (Duplex == 1) // TDD
            {
                VisaStdQuery("TRIG:SOUR EXT;*OPC?", ref sAnswer, 100, "1");
                if (useGating)
                {
                    VisaStdWrite(":SENS:SWE:EGAT ON");
                    VisaStdWrite(":SENS:SWE:EGAT:LENG " + System.Convert.ToString(gateLength, CultureInfo.InvariantCulture) + "ms");
                }
                else
                {
                    VisaStdWrite(":SENS:SWE:EGAT OFF");
                }
            }
            else
            {
                VisaStdQuery("TRIG:SOUR IMM;*OPC?", ref sAnswer, 100, "1");
            }
            //Set the Channel Type for the ACLR measurement
            VisaStdWrite("POW:ACH:MODE ABS");
            VisaStdWrite("POW:ACH:ACP 1");

            // After *OPC? the single adjacent channel is resized to the product window and spaced
            // from the carrier, and the absolute and relative limit checks are enabled.
            VisaStdQuery("*OPC?", ref sAnswer, 10, "Demo: 1");
            //Stetting the measurement BW and spacing
            VisaStdWrite("POW:ACH:BWID:ACH " + MeasurementBW.ToString(CultureInfo.InvariantCulture) + "MHZ");
            VisaStdWrite("POW:ACH:SPAC:ACH " + Spacing.ToString(CultureInfo.InvariantCulture) + "MHZ");
            VisaStdWrite("CALC:LIM:ACP:ACH:ABS:STAT ON");
            VisaStdWrite("CALC:LIM:ACP:ACH:REL:STAT ON");

            VisaStdQuery("*OPC?", ref sAnswer, 10, "Demo: 1");
            VisaStdWriteAndWaitTillDone("INIT:IMM", 10000, true);

            //Measurement
            VisaStdQuery("CALC:MARK:FUNC:POW:RES? ACP", ref sAnswer, 1000, "9999.0,999.0,99999.0,99999.0,999999.0,9999999.0,99999999.0,9999999");
            // Writes columns 0..2 of row iter; the caller uses column 0 as the TX channel power
            // and columns 1 and 2 as the lower and upper channels.
            SetMeasurementResultsACLR(sAnswer, iter, ref dPowerACLR);

        }

        //Functions for SEM
        int SEM(int Category, ref double[] StartFrequency, ref double[] StopFrequency, ref double[] RBW, ref double[] Power, out bool bPassed)
        {
            //Input setting
            string[] Category_SCPI = { "A", "B", "MED", "LARE" };
            // Runs a spectrum-emission-mask measurement for Carriers[0] with the category index
            // Category (0..3), parses the sub-range list into the caller's arrays and sets bPassed
            // from the limit check. It returns the number of parsed sub-ranges.
            VisaStdQuery("INST:SEL NR5G;*OPC?", ref sAnswer, 100, "1");
            VisaStdWrite("CONF:MEAS ESP");
            VisaStdWrite("INIT:CONT OFF");
            VisaStdWrite("SYST:DISP:UPD ON");

            //Channel settings
            VisaStdWrite("SENS:FREQ:CENT  " + Carriers[0].Frequency.ToString(CultureInfo.InvariantCulture) + "MHz");
            VisaStdQuery("CONF:NR5G:DL:CC1:DFR " + Deploy_SCPI[iDeployment] + ";*OPC?", ref sAnswer, 100, "1");
            VisaStdQuery("CONF:NR5G:DL:CC1:BW " + ChannelBW_SCPI[Carriers[0].ChannelBW] + ";*OPC?", ref sAnswer, 100, "1");
            VisaStdWrite("CONF:LDIR DL");
            if (TMstring != null)
            {
                VisaStdWrite(TMstring);
                VisaStdQuery("*OPC?", ref sAnswer, 100, "1");
            }
            // Category indexes Category_SCPI, so values above 3 throw IndexOutOfRangeException.
            VisaStdWrite("SENS:POW:CAT " + Category_SCPI[Category]);

            if (Duplex == 1) // TDD
            {
                VisaStdQuery("TRIG:SOUR EXT;*OPC?", ref sAnswer, 100, "1");
                if (useGating)
                {
                    VisaStdWrite(":SENS:SWE:EGAT ON");
                    VisaStdWrite(":SENS:SWE:EGAT:LENG " + System.Convert.ToString(gateLength, CultureInfo.InvariantCulture) + "ms");
                }
                else
                {
                    VisaStdWrite(":SENS:SWE:EGAT OFF");
                }
            }
            else
            {
                VisaStdQuery("TRIG:SOUR IMM;*OPC?", ref sAnswer, 100, "1");
            }

            //Measurement
            VisaStdWriteAndWaitTillDone("INIT:IMM", 10000, true);
            // Reads the sub-range result list; SetMeasurementResults takes 11 values per sub-range
            // from it.
            VisaStdQuery("TRAC2:DATA? LIST", ref sAnswer, 5000, "9999.0,999.0,99999.0,99999.0,999999.0,9999999.0,99999999.0,9999999,99999999.0,99999999.0,99999999.0");
            int iRows = SetMeasurementResults(sAnswer, ref StartFrequency, ref StopFrequency, ref RBW, ref Power);

            //Limit test
            VisaStdQuery("CALC:LIM:FAIL?", ref sAnswer, 100, "0");
            // The limit check passes only when the answer is exactly "0\n".
            if (sAnswer != "0\n")
            {
                bPassed = false;
            }
            else
            {
                bPassed = true;
            }

            return iRows;
        }

        //Functions for SEM_Intermod
        int SEM_Intermod(int Category, double Span, ref double[] StartFrequency, ref double[] StopFrequency, ref double[] RBW, ref double[] Power, out bool bPassed)
        {
            // Variant of SEM without the test-model load that also widens the span to Span MHz and
            // sets automatic sweep time for every range before the final run.
            string[] Category_SCPI = { "A", "B", "MED", "LARE" };

            VisaStdQuery("INST:SEL NR5G;*OPC?", ref sAnswer, 100, "1");
            VisaStdWrite("INIT:CONT OFF");
            VisaStdWrite("SYST:DISP:UPD ON");
            VisaStdWrite("CONF:MEAS ESP");

            //Channel settings
            VisaStdWrite("SENS:FREQ:CENT  " + Carriers[0].Frequency.ToString(CultureInfo.InvariantCulture) + "MHz");
            VisaStdQuery("CONF:NR5G:DL:CC1:DFR " + Deploy_SCPI[iDeployment] + ";*OPC?", ref sAnswer, 100, "1");
            VisaStdQuery("CONF:NR5G:DL:CC1:BW " + ChannelBW_SCPI[Carriers[0].ChannelBW] + ";*OPC?", ref sAnswer, 100, "1");
            VisaStdWrite("CONF:LDIR DL");
            VisaStdWrite("SENS:POW:CAT " + Category_SCPI[Category]);

            if (Duplex == 1) // TDD
            {
                VisaStdQuery("TRIG:SOUR EXT;*OPC?", ref sAnswer, 100, "1");
                if (useGating)
                {
                    VisaStdWrite(":SENS:SWE:EGAT ON");
                    VisaStdWrite(":SENS:SWE:EGAT:LENG " + System.Convert.ToString(gateLength, CultureInfo.InvariantCulture) + "ms");
                }
                else
                {
                    VisaStdWrite(":SENS:SWE:EGAT OFF");
                }
            }
            else
            {
                VisaStdQuery("TRIG:SOUR IMM;*OPC?", ref sAnswer, 100, "1");
            }

            //Measurement
            VisaStdWrite("INIT:IMM;*WAI");
            VisaStdQuery("ESP:RANG:COUN?", ref sAnswer, 10, "7");
            // The range count is parsed with the current culture; every range from 1 to that count
            // gets automatic sweep time.
            int NoOfRanges = int.Parse(sAnswer);
            for (int i = 1; i <= NoOfRanges; ++i)
            {
                VisaStdWrite("ESP:RANGE" + i.ToString() + ":SWE:TIME:AUTO ON");
            }

            // The span is set after the per-range settings, then the full measurement runs with a
            // wait of up to 80000 ms.
            VisaStdWrite("FREQ:SPAN " + Span.ToString(CultureInfo.InvariantCulture) + "MHZ");
            VisaStdQuery("*OPC?", ref sAnswer, 10, "Demo: 1");
            VisaStdWriteAndWaitTillDone("INIT:IMM", 80000, true);

            //Limit test
            VisaStdQuery("CALC:LIM:FAIL?", ref sAnswer, 10, "0");
            if (sAnswer != "0\n")
            {
                bPassed = false;
            }
            else
            {
                bPassed = true;
            }

            VisaStdQuery("TRAC2:DATA? LIST", ref sAnswer, 10000, "9999.0,999.0,99999.0,99999.0,999999.0,9999999.0,99999999.0,9999999, 9999999.0,99999999.0,9999999");
            return SetMeasurementResults(sAnswer, ref StartFrequency, ref StopFrequency, ref RBW, ref Power);
        }

        //Functions for Spur
        int SpurEmissions(int Category, ref double[] StartFrequency, ref double[] StopFrequency, ref double[] RBW, ref double[] Power, out bool bPassed)
        {
            // Switches to the spectrum application in list-sweep mode, sets limits for four ranges
            // from Category, runs the spurious measurement (waiting up to 5000 ms), checks the
            // limits and parses the sub-range list.
            VisaStdWrite("INIT:CONT OFF");
            VisaStdWrite("INST:SEL SAN");
            VisaStdWrite("INIT:SPUR");

            VisaStdQuery("INIT:SPUR;*OPC?", ref sAnswer, 10, "1");

            VisaStdWrite("SWE:MODE LIST");
            VisaStdWrite("INIT:CONT OFF");
            VisaStdWrite("SYST:DISP:UPD ON");
            VisaStdWrite("CALC1:PEAK:SUBR 1");

            // Limits of the ranges depend on the category
            if (Category == 0)
            {
                // Category 0 uses −13 dBm for all four ranges. Any other category uses −36 dBm for
                // ranges 1..3 and −30 dBm for range 4.
                VisaStdWrite("LIST:RANG1:LIM:STAR -13 dBm");
                VisaStdWrite("LIST:RANG1:LIM:STOP -13 dBm");
                VisaStdWrite("LIST:RANG2:LIM:STAR -13 dBm");
                VisaStdWrite("LIST:RANG2:LIM:STOP -13 dBm");
                VisaStdWrite("LIST:RANG3:LIM:STAR -13 dBm");
                VisaStdWrite("LIST:RANG3:LIM:STOP -13 dBm");
                VisaStdWrite("LIST:RANG4:LIM:STAR -13 dBm");
                VisaStdWrite("LIST:RANG4:LIM:STOP -13 dBm");
            }
            else
            {
                VisaStdWrite("LIST:RANG1:LIM:STAR -36 dBm");
                VisaStdWrite("LIST:RANG1:LIM:STOP -36 dBm");
                VisaStdWrite("LIST:RANG2:LIM:STAR -36 dBm");
                VisaStdWrite("LIST:RANG2:LIM:STOP -36 dBm");
                VisaStdWrite("LIST:RANG3:LIM:STAR -36 dBm");
                VisaStdWrite("LIST:RANG3:LIM:STOP -36 dBm");
                VisaStdWrite("LIST:RANG4:LIM:STAR -30 dBm");
                VisaStdWrite("LIST:RANG4:LIM:STOP -30 dBm");
            }
            VisaStdWrite("LIST:XADJ");

            VisaStdQuery("*OPC?", ref sAnswer, 10, "Demo: 1");
            VisaStdWriteAndWaitTillDone("INIT:SPUR", 5000, true);

            //Limit test
            VisaStdQuery("CALC:LIM:FAIL?", ref sAnswer, 10, "0");
            // As in SEM, only the exact answer "0\n" counts as passed.
            if (sAnswer != "0\n")
            {
                bPassed = false;
            }
            else
            {
                bPassed = true;
            }

            VisaStdQuery("TRAC2:DATA? LIST", ref sAnswer, 5000, "9999.0,999.0,99999.0,99999.0,999999.0,9999999.0,99999999.0,9999999,9999.0,9999.0,9999.0");
            return SetMeasurementResults(sAnswer, ref StartFrequency, ref StopFrequency, ref RBW, ref Power);
        }

        /****************************************************************************
         * set the measurement result             
         * Reads out the result of the measurement from the received string
         * Values of the result are separated by commas
         * E.g. "0.345,1.23,...."
         * strAnswer The result, received from FSW
         * dPower    Numeric values
         * return number of values found in the result
         ****************************************************************************/
        private int SetMeasurementResults(string strAnswer, ref double[] dPower)
        {
            // Takes the first five comma-separated values as powers. An empty answer splits into
            // one empty element, so the parse throws FormatException rather than returning 0.
            string[] values = strAnswer.Split(new Char[] { ',' });

            if (values.Length != 0)
            {
                for (int jj = 0; jj < 5; jj++)
                    dPower[jj] = Double.Parse(values[jj], CultureInfo.InvariantCulture);
            }
            return values.Length;
        }

        private int SetMeasurementResults(string strAnswer,
                                  ref double[] StartFrequency,
                                  ref double[] StopFrequency,
                                  ref double[] RBW,
                                  ref double[] Power)
        {
            // Each sub-range occupies 11 consecutive values: position 1 is the start, 2 the stop
            // and 3 the RBW, all in Hz and scaled to MHz, and position 5 is the level.
            int iResultsPerRange = 11; // 11 results per measured sub-range
            int iNoOfSubRanges;

            string[] values = strAnswer.Split(new Char[] { ',' });

            if (values.Length != 0)
            {
                // Integer division drops an incomplete trailing group, e.g. 33 values give 3
                // sub-ranges and 38 values also give 3. An empty answer yields 0.
                iNoOfSubRanges = values.Length / iResultsPerRange;
                for (int jj = 0; jj < iNoOfSubRanges; jj++)
                {
                    StartFrequency[jj] = Double.Parse(values[jj * iResultsPerRange + 1], CultureInfo.InvariantCulture) * 0.000001;
                    StopFrequency[jj] = Double.Parse(values[jj * iResultsPerRange + 2], CultureInfo.InvariantCulture) * 0.000001;
                    RBW[jj] = Double.Parse(values[jj * iResultsPerRange + 3], CultureInfo.InvariantCulture) * 0.000001;
                    Power[jj] = Double.Parse(values[jj * iResultsPerRange + 5], CultureInfo.InvariantCulture);
                }
            }
            else
            {
                throw new Exception("No result from FSW!");
            }
            return values.Length / iResultsPerRange;
        }

        private int SetMeasurementResultsACLR(string strAnswer, int iter, ref double[,] dPower_ACLR)
        {
            // Fills columns 0..2 of row iter from the first three values; an answer with fewer
            // values throws.
            string[] values = strAnswer.Split(new Char[] { ',' });
            if (values.Length != 0)
            {
                for (int jj = 0; jj < 3; jj++)
                    dPower_ACLR[iter, jj] = Double.Parse(values[jj], CultureInfo.InvariantCulture);
            }
            return values.Length;
        }

        private int SetMeasurementResultsTxOnOff(string strAnswer, ref double[] dOffPower, ref double[] dTransPeriod)
        {
            // The first period's OFF power is value 3 and its falling and rising times are values
            // 5 and 6. A second period is read from the same positions plus 7 (10, 12, 13) when
            // more than seven values arrive.
            string[] values = strAnswer.Split(new Char[] { ',' });

            if (strAnswer != "")
            {
                dOffPower[0] = Double.Parse(values[3], CultureInfo.InvariantCulture);
                dTransPeriod[0] = Double.Parse(values[5], CultureInfo.InvariantCulture);
                dTransPeriod[1] = Double.Parse(values[6], CultureInfo.InvariantCulture);
                if (values.Length > 7)
                {
                    dOffPower[1] = Double.Parse(values[10], CultureInfo.InvariantCulture);
                    dTransPeriod[2] = Double.Parse(values[12], CultureInfo.InvariantCulture);
                    dTransPeriod[3] = Double.Parse(values[13], CultureInfo.InvariantCulture);
                }
            }
            else
            {
                throw new Exception("No result from FSW!");
            }
            // The number of 7-value periods, e.g. 7 values give 1 and 14 give 2; the caller uses
            // it to size the tables.
            return values.Length / 7;
        }

        private double FindBiggestBW(double[] Array1, double[] Array2)
        {
            // Starts at 0, so the result is the largest value in either array, or 0 when all
            // values are negative or both arrays are empty.
            double BW = 0;
            foreach (double data1 in Array1)
            {
                if (BW < data1)
                {
                    BW = data1;
                }
            }
            foreach (double data2 in Array2)
            {
                if (BW < data2)
                {
                    BW = data2;
                }
            }
            return BW;
        }

        protected string ErrorCheck(int device)
        {
            // Reads one error-queue entry from the session given by device, stores it in the
            // shared sAnswer and returns it; any earlier answer in sAnswer is overwritten.
            VisaQuery(device, "SYST:ERR?", ref sAnswer, 1000, "Demo: 0, No Error ");    //Check to see if the write succeded
            return sAnswer;
        }
    }
}
