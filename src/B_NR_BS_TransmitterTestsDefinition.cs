using System;
using System.Runtime.InteropServices;
using RohdeSchwarz.QuickStep.Abstraction.Enumerations;
using RohdeSchwarz.QuickStep.Abstraction.Enumerations.ModelEnumerations;
using RohdeSchwarz.QuickStep.Abstraction.TemporaryInstrumentControlEnums;
using RohdeSchwarz.QuickStep.Abstraction.Model;
using RohdeSchwarz.QuickStep.Abstraction.Recipe;
using RohdeSchwarz.QuickStep.Abstraction.Recipe.Block;
using RohdeSchwarz.QuickStep.Abstraction.Runtime;
using RohdeSchwarz.QuickStep.Common;
using RohdeSchwarz.QuickStep.Common.Enumerations;
using RohdeSchwarz.QuickStep.Common.Structs;
using RohdeSchwarz.QuickStep.RuntimeHelper;
using RohdeSchwarz.QuickStep.Common.FileIO;

namespace PelviRen
{
    /// <summary>
    /// This is an empty template for a user block. It has a set of import libraries as well as runtime methods and example functions to set, get and
    /// reset parameters and to start the main execution (RunAsync). Modify this template to implement your individual block behavior, reset-, get- and set-functions.
    /// Please read the online user documentation for a detailed description how to work with the runtime and the available methods.
    /// </summary>
    public class B_NR_BS_TransmitterTestsDefinition : BlockDefinitionBase
    {
        /// <summary>
        /// Customer runtime to execute.
        /// </summary>
        public ICustomerRuntime CustomerRuntime;

        /// <summary>
        /// Virtual function to execute function Init
        /// </summary>
        public virtual ReplyInitType Init(InitType Data)
        {
            // Default handler: it returns a ReplyInitType whose ReplyMessage is null. Override
            // this method to do the work. Both ReceiveMessageUserCallback and the Init overload
            // that takes single parameters end up here.
            ReplyInitType Reply = new ReplyInitType();

            return Reply;
        }

        /// <summary>
        /// Virtual function to execute function PrintIdentity
        /// </summary>
        public virtual ReplyPrintIdentityType PrintIdentity(PrintIdentityType Data)
        {
            // Default handler: it returns a ReplyPrintIdentityType, which has no fields, so
            // nothing travels back apart from the reply itself.
            ReplyPrintIdentityType Reply = new ReplyPrintIdentityType();

            return Reply;
        }

        /// <summary>
        /// Virtual function to execute function Open
        /// </summary>
        public virtual ReplyOpenType Open(OpenType Data)
        {
            // Default handler: it returns an empty ReplyOpenType. Open has effect only through an
            // override.
            ReplyOpenType Reply = new ReplyOpenType();

            return Reply;
        }

        /// <summary>
        /// Virtual function to execute function Close
        /// </summary>
        public virtual ReplyCloseType Close(CloseType Data)
        {
            // Default handler: it returns an empty ReplyCloseType. Close has effect only through
            // an override.
            ReplyCloseType Reply = new ReplyCloseType();

            return Reply;
        }

        /// <summary>
        /// Virtual function to execute function Reset
        /// </summary>
        public virtual ReplyResetType Reset(ResetType Data)
        {
            // Default handler: it returns an empty ReplyResetType. Reset has effect only through
            // an override.
            ReplyResetType Reply = new ReplyResetType();

            return Reply;
        }

        /// <summary>
        /// Virtual function to execute function SCPIRead
        /// </summary>
        public virtual ReplySCPIReadType SCPIRead(SCPIReadType Data)
        {
            // Default handler: reply stays null. A caller that reads it as text without a null
            // check fails on this default.
            ReplySCPIReadType Reply = new ReplySCPIReadType();

            return Reply;
        }

        /// <summary>
        /// Virtual function to execute function SCPIWrite
        /// </summary>
        public virtual ReplySCPIWriteType SCPIWrite(SCPIWriteType Data)
        {
            // Default handler: Reply is 0. Because the VisaStd* methods also use 0 for success, a
            // caller cannot tell this default from a successful write.
            ReplySCPIWriteType Reply = new ReplySCPIWriteType();

            return Reply;
        }

        /// <summary>
        /// Virtual function to execute function SCPIQuery
        /// </summary>
        public virtual ReplySCPIQueryType SCPIQuery(SCPIQueryType Data)
        {
            // Default handler: reply stays null, and the Timeout in Data is not looked at.
            ReplySCPIQueryType Reply = new ReplySCPIQueryType();

            return Reply;
        }

        /// <summary>
        /// Virtual function to execute function SCPIWriteTillDone
        /// </summary>
        public virtual ReplySCPIWriteTillDoneType SCPIWriteTillDone(SCPIWriteTillDoneType Data)
        {
            // Default handler: Reply is 0, and neither WaitForever nor TimeoutMsec in Data is
            // looked at.
            ReplySCPIWriteTillDoneType Reply = new ReplySCPIWriteTillDoneType();

            return Reply;
        }

        /// <summary>
        /// Virtual function to execute function Basics
        /// </summary>
        public virtual ReplyBasicsType Basics(BasicsType Data)
        {
            // Default handler: it returns an empty ReplyBasicsType and ignores all fourteen input
            // fields.
            ReplyBasicsType Reply = new ReplyBasicsType();

            return Reply;
        }

        /// <summary>
        /// Virtual function to execute function Tx_6_2_OutputPower
        /// </summary>
        public virtual ReplyTx_6_2_OutputPowerType Tx_6_2_OutputPower(Tx_6_2_OutputPowerType Data)
        {
            // Default handler: Power, EVM and FreqErr are all 0, which a caller cannot tell from
            // measured zeros.
            ReplyTx_6_2_OutputPowerType Reply = new ReplyTx_6_2_OutputPowerType();

            return Reply;
        }

        /// <summary>
        /// Virtual function to execute function Tx_6_3_3_PowerDynamicRange
        /// </summary>
        public virtual ReplyTx_6_3_3_PowerDynamicRangeType Tx_6_3_3_PowerDynamicRange(Tx_6_3_3_PowerDynamicRangeType Data)
        {
            // Default handler: it returns an empty ReplyTx_6_3_3_PowerDynamicRangeType whatever
            // supports256QAM and powerbackkoff hold.
            ReplyTx_6_3_3_PowerDynamicRangeType Reply = new ReplyTx_6_3_3_PowerDynamicRangeType();

            return Reply;
        }

        /// <summary>
        /// Virtual function to execute function Tx_6_4_TransmitOnOff
        /// </summary>
        public virtual ReplyTx_6_4_TransmitOnOffType Tx_6_4_TransmitOnOff(Tx_6_4_TransmitOnOffType Data)
        {
            // Default handler: OffPower and TransPeriod are null and both counts are 0. Code that
            // reads the arrays without a null check fails on this reply.
            ReplyTx_6_4_TransmitOnOffType Reply = new ReplyTx_6_4_TransmitOnOffType();

            return Reply;
        }

        /// <summary>
        /// Virtual function to execute function Tx_6_5_23_FreqErr_ModQual
        /// </summary>
        public virtual ReplyTx_6_5_23_FreqErr_ModQualType Tx_6_5_23_FreqErr_ModQual(Tx_6_5_23_FreqErr_ModQualType Data)
        {
            // Default handler: FreqErr, EVM and Power are all 0, which a caller cannot tell from
            // measured zeros.
            ReplyTx_6_5_23_FreqErr_ModQualType Reply = new ReplyTx_6_5_23_FreqErr_ModQualType();

            return Reply;
        }

        /// <summary>
        /// Virtual function to execute function Tx_6_5_4_TimeAlign
        /// </summary>
        public virtual ReplyTx_6_5_4_TimeAlignType Tx_6_5_4_TimeAlign(Tx_6_5_4_TimeAlignType Data)
        {
            // Default handler: TimeError is null and TimeErrorCount is 0, whatever Layers holds.
            ReplyTx_6_5_4_TimeAlignType Reply = new ReplyTx_6_5_4_TimeAlignType();

            return Reply;
        }

        /// <summary>
        /// Virtual function to execute function Tx_6_6_2_OccupiedBW
        /// </summary>
        public virtual ReplyTx_6_6_2_OccupiedBWType Tx_6_6_2_OccupiedBW(Tx_6_6_2_OccupiedBWType Data)
        {
            // Default handler: OccupiedBW is 0.
            ReplyTx_6_6_2_OccupiedBWType Reply = new ReplyTx_6_6_2_OccupiedBWType();

            return Reply;
        }

        /// <summary>
        /// Virtual function to execute function Tx_6_6_3_ACLR
        /// </summary>
        public virtual ReplyTx_6_6_3_ACLRType Tx_6_6_3_ACLR(Tx_6_6_3_ACLRType Data)
        {
            // Default handler: ACLRResult is null and ACLRResultCount is 0, whatever AdjChann
            // holds.
            ReplyTx_6_6_3_ACLRType Reply = new ReplyTx_6_6_3_ACLRType();

            return Reply;
        }

        /// <summary>
        /// Virtual function to execute function Tx_6_6_4_UnwantedEmissions
        /// </summary>
        public virtual ReplyTx_6_6_4_UnwantedEmissionsType Tx_6_6_4_UnwantedEmissions(Tx_6_6_4_UnwantedEmissionsType Data)
        {
            // Default handler: all four arrays are null and all four counts are 0.
            ReplyTx_6_6_4_UnwantedEmissionsType Reply = new ReplyTx_6_6_4_UnwantedEmissionsType();

            return Reply;
        }

        /// <summary>
        /// Virtual function to execute function Tx_6_6_5_SpuriousEmissions
        /// </summary>
        public virtual ReplyTx_6_6_5_SpuriousEmissionsType Tx_6_6_5_SpuriousEmissions(Tx_6_6_5_SpuriousEmissionsType Data)
        {
            // Default handler: all four arrays are null and all four counts are 0, the same shape
            // as the unwanted emissions reply.
            ReplyTx_6_6_5_SpuriousEmissionsType Reply = new ReplyTx_6_6_5_SpuriousEmissionsType();

            return Reply;
        }

        /// <summary>
        /// Virtual function to execute function Tx_6_7_TxIntermod
        /// </summary>
        public virtual ReplyTx_6_7_TxIntermodType Tx_6_7_TxIntermod(Tx_6_7_TxIntermodType Data)
        {
            // Default handler: all nine arrays are null and all nine counts are 0.
            ReplyTx_6_7_TxIntermodType Reply = new ReplyTx_6_7_TxIntermodType();

            return Reply;
        }

        /// <summary>
        /// Virtual function to execute function Tx_DemoSMW
        /// </summary>
        public virtual ReplyTx_DemoSMWType Tx_DemoSMW(Tx_DemoSMWType Data)
        {
            ReplyTx_DemoSMWType Reply = new ReplyTx_DemoSMWType();

            // Default handler: it returns an empty ReplyTx_DemoSMWType and ignores RFpath, MIMO,
            // SMW and setPower.
            return Reply;
        }

        /// <summary>
        /// B_NR_BS_TransmitterTests portmap to define communication ports of the block
        /// </summary>
        public B_NR_BS_TransmitterTestsPortsType B_NR_BS_TransmitterTestsPorts = new B_NR_BS_TransmitterTestsPortsType()
        {
            BlockInPort = "BlockInPort", BlockOutPort = "BlockOutPort"};

        /// <summary>
        /// B_NR_BS_TransmitterTests provided funtions (linked at startup of quickstep)
        /// </summary>
        protected B_NR_BS_TransmitterTestsProvidedFunctionsType B_NR_BS_TransmitterTestsProvidedFunctions = new B_NR_BS_TransmitterTestsProvidedFunctionsType()
        {
            Init = "Init",
            PrintIdentity = "PrintIdentity",
            Open = "Open",
            Close = "Close",
            Reset = "Reset",
            SCPIRead = "SCPIRead",
            SCPIWrite = "SCPIWrite",
            SCPIQuery = "SCPIQuery",
            SCPIWriteTillDone = "SCPIWriteTillDone",
            Basics = "Basics",
            Tx_6_2_OutputPower = "Tx_6_2_OutputPower",
            Tx_6_3_3_PowerDynamicRange = "Tx_6_3_3_PowerDynamicRange",
            Tx_6_4_TransmitOnOff = "Tx_6_4_TransmitOnOff",
            Tx_6_5_23_FreqErr_ModQual = "Tx_6_5_23_FreqErr_ModQual",
            Tx_6_5_4_TimeAlign = "Tx_6_5_4_TimeAlign",
            Tx_6_6_2_OccupiedBW = "Tx_6_6_2_OccupiedBW",
            Tx_6_6_3_ACLR = "Tx_6_6_3_ACLR",
            Tx_6_6_4_UnwantedEmissions = "Tx_6_6_4_UnwantedEmissions",
            Tx_6_6_5_SpuriousEmissions = "Tx_6_6_5_SpuriousEmissions",
            Tx_6_7_TxIntermod = "Tx_6_7_TxIntermod",
            Tx_DemoSMW = "Tx_DemoSMW"        };

        /// <summary>
        /// B_NR_BS_TransmitterTests required funtions (linked at startup of quickstep)
        /// </summary>
        protected B_NR_BS_TransmitterTestsRequiredFunctionsType B_NR_BS_TransmitterTestsRequiredFunctions = new B_NR_BS_TransmitterTestsRequiredFunctionsType()
        {
            AddDataRowToTable = "AddDataRowToTable",
            CreateReport = "CreateReport",
            SaveReport = "SaveReport",
            CreateTable = "CreateTable",
            AddLine = "AddLine",
            LineFeed = "LineFeed",
            NewPage = "NewPage",
            AddMessage = "AddMessage",
            AddResult = "AddResult",
            AddResultMinMax = "AddResultMinMax",
        };

        /// <summary>
        /// creates the block definition for the given block instance
        /// </summary>
        /// <param name="bInfo">block instance information</param>
        public B_NR_BS_TransmitterTestsDefinition(BlockInstanceDllInfo bInfo) : base(bInfo)
        {
        }

        /// <summary>
        /// generic entry file for incoming messages
        /// </summary>
        /// <param name="BlockId">block instance</param>
        /// <param name="InPortId">Id of incoming port</param>
        /// <param name="Command">Command (function name)</param>
        /// <param name="BlockFuncInstanceName">name of the block function instance</param>
        /// <param name="Data">data pointer, needs to be converted to its corresponding type</param>
        /// <param name="Replier">pointer of reply struct, can be ignored for one-way communication function where no reply is send back</param>
        public void ReceiveMessageUserCallback(string BlockId, string InPortId, string Command, string BlockFuncInstanceName, ref IntPtr Data, ref IntPtr Replier, string Identity )
        {
            /* check message type of message, and reroute to relevant function*/
            PortId = InPortId;
            // PortId and BlockFunctionName are instance state taken from the message in progress.
            // A handler reads them during its own call, and the next message overwrites both. The
            // wrapper overloads further down set only BlockFunctionName, so on a direct call
            // PortId still holds the port of the last message received.
            BlockFunctionName = BlockFuncInstanceName; //this can be used, to differentiate multiple similar functions, that can be transmitted to the block, e.g. to determine response path

            // Command is matched by exact, case-sensitive string comparison. Each label must equal
            // the name held in B_NR_BS_TransmitterTestsProvidedFunctions. A provided name with no
            // label here lands in default and its handler is never executed.
            switch (Command)
            {	
				case "Init":
				{
                    InitType InData = new InitType(Data);
                    // This is logged before the handler runs, so the entry appears even when the
                    // handler throws.
                    SendLogConsole(eLogLevel.VERBOSE, "Executing block function: B_NR_BS_TransmitterTests Init");
                    // Nothing in this method catches an exception from the handler. One thrown by
                    // Init leaves the method before any reply is sent, and the same holds for
                    // every case below.
                    ReplyInitType ReplyData = Init(InData);
                    // Marshal.ReadInt64 reads the eight bytes stored at Replier, not the pointer
                    // value itself. Only a nonzero value there leads to a reply. When it is zero,
                    // Init still runs and its result is dropped, which is how one-way calls end.
                    // Every case below uses the same test, so a one-way caller gets the handler's
                    // side effects and nothing else.
                    if (Marshal.ReadInt64(Replier) != 0)
                    {
                        SendReplyInit(ref Replier, Identity, ReplyData);
                    }
					break;
				}
				case "PrintIdentity":
				{
                    PrintIdentityType InData = new PrintIdentityType(Data);
                    SendLogConsole(eLogLevel.VERBOSE, "Executing block function: B_NR_BS_TransmitterTests PrintIdentity");
                    ReplyPrintIdentityType ReplyData = PrintIdentity(InData);
                    if (Marshal.ReadInt64(Replier) != 0)
                    {
                        SendReplyPrintIdentity(ref Replier, Identity, ReplyData);
                    }
					break;
				}
				case "Open":
				{
                    OpenType InData = new OpenType(Data);
                    SendLogConsole(eLogLevel.VERBOSE, "Executing block function: B_NR_BS_TransmitterTests Open");
                    ReplyOpenType ReplyData = Open(InData);
                    if (Marshal.ReadInt64(Replier) != 0)
                    {
                        SendReplyOpen(ref Replier, Identity, ReplyData);
                    }
					break;
				}
				case "Close":
				{
                    CloseType InData = new CloseType(Data);
                    SendLogConsole(eLogLevel.VERBOSE, "Executing block function: B_NR_BS_TransmitterTests Close");
                    ReplyCloseType ReplyData = Close(InData);
                    if (Marshal.ReadInt64(Replier) != 0)
                    {
                        SendReplyClose(ref Replier, Identity, ReplyData);
                    }
					break;
				}
				case "Reset":
				{
                    ResetType InData = new ResetType(Data);
                    SendLogConsole(eLogLevel.VERBOSE, "Executing block function: B_NR_BS_TransmitterTests Reset");
                    ReplyResetType ReplyData = Reset(InData);
                    if (Marshal.ReadInt64(Replier) != 0)
                    {
                        SendReplyReset(ref Replier, Identity, ReplyData);
                    }
					break;
				}
				case "SCPIRead":
				{
                    SCPIReadType InData = new SCPIReadType(Data);
                    SendLogConsole(eLogLevel.VERBOSE, "Executing block function: B_NR_BS_TransmitterTests SCPIRead");
                    ReplySCPIReadType ReplyData = SCPIRead(InData);
                    if (Marshal.ReadInt64(Replier) != 0)
                    {
                        SendReplySCPIRead(ref Replier, Identity, ReplyData);
                    }
					break;
				}
				case "SCPIWrite":
				{
                    SCPIWriteType InData = new SCPIWriteType(Data);
                    SendLogConsole(eLogLevel.VERBOSE, "Executing block function: B_NR_BS_TransmitterTests SCPIWrite");
                    ReplySCPIWriteType ReplyData = SCPIWrite(InData);
                    if (Marshal.ReadInt64(Replier) != 0)
                    {
                        SendReplySCPIWrite(ref Replier, Identity, ReplyData);
                    }
					break;
				}
				case "SCPIQuery":
				{
                    SCPIQueryType InData = new SCPIQueryType(Data);
                    SendLogConsole(eLogLevel.VERBOSE, "Executing block function: B_NR_BS_TransmitterTests SCPIQuery");
                    ReplySCPIQueryType ReplyData = SCPIQuery(InData);
                    if (Marshal.ReadInt64(Replier) != 0)
                    {
                        SendReplySCPIQuery(ref Replier, Identity, ReplyData);
                    }
					break;
				}
				case "SCPIWriteTillDone":
				{
                    SCPIWriteTillDoneType InData = new SCPIWriteTillDoneType(Data);
                    SendLogConsole(eLogLevel.VERBOSE, "Executing block function: B_NR_BS_TransmitterTests SCPIWriteTillDone");
                    ReplySCPIWriteTillDoneType ReplyData = SCPIWriteTillDone(InData);
                    if (Marshal.ReadInt64(Replier) != 0)
                    {
                        SendReplySCPIWriteTillDone(ref Replier, Identity, ReplyData);
                    }
					break;
				}
				case "Basics":
				{
                    BasicsType InData = new BasicsType(Data);
                    SendLogConsole(eLogLevel.VERBOSE, "Executing block function: B_NR_BS_TransmitterTests Basics");
                    ReplyBasicsType ReplyData = Basics(InData);
                    if (Marshal.ReadInt64(Replier) != 0)
                    {
                        SendReplyBasics(ref Replier, Identity, ReplyData);
                    }
					break;
				}
				case "Tx_6_2_OutputPower":
				{
                    Tx_6_2_OutputPowerType InData = new Tx_6_2_OutputPowerType(Data);
                    SendLogConsole(eLogLevel.VERBOSE, "Executing block function: B_NR_BS_TransmitterTests Tx_6_2_OutputPower");
                    ReplyTx_6_2_OutputPowerType ReplyData = Tx_6_2_OutputPower(InData);
                    if (Marshal.ReadInt64(Replier) != 0)
                    {
                        SendReplyTx_6_2_OutputPower(ref Replier, Identity, ReplyData);
                    }
					break;
				}
				case "Tx_6_3_3_PowerDynamicRange":
				{
                    Tx_6_3_3_PowerDynamicRangeType InData = new Tx_6_3_3_PowerDynamicRangeType(Data);
                    SendLogConsole(eLogLevel.VERBOSE, "Executing block function: B_NR_BS_TransmitterTests Tx_6_3_3_PowerDynamicRange");
                    ReplyTx_6_3_3_PowerDynamicRangeType ReplyData = Tx_6_3_3_PowerDynamicRange(InData);
                    if (Marshal.ReadInt64(Replier) != 0)
                    {
                        SendReplyTx_6_3_3_PowerDynamicRange(ref Replier, Identity, ReplyData);
                    }
					break;
				}
				case "Tx_6_4_TransmitOnOff":
				{
                    Tx_6_4_TransmitOnOffType InData = new Tx_6_4_TransmitOnOffType(Data);
                    SendLogConsole(eLogLevel.VERBOSE, "Executing block function: B_NR_BS_TransmitterTests Tx_6_4_TransmitOnOff");
                    ReplyTx_6_4_TransmitOnOffType ReplyData = Tx_6_4_TransmitOnOff(InData);
                    if (Marshal.ReadInt64(Replier) != 0)
                    {
                        SendReplyTx_6_4_TransmitOnOff(ref Replier, Identity, ReplyData);
                    }
					break;
				}
				case "Tx_6_5_23_FreqErr_ModQual":
				{
                    Tx_6_5_23_FreqErr_ModQualType InData = new Tx_6_5_23_FreqErr_ModQualType(Data);
                    SendLogConsole(eLogLevel.VERBOSE, "Executing block function: B_NR_BS_TransmitterTests Tx_6_5_23_FreqErr_ModQual");
                    ReplyTx_6_5_23_FreqErr_ModQualType ReplyData = Tx_6_5_23_FreqErr_ModQual(InData);
                    if (Marshal.ReadInt64(Replier) != 0)
                    {
                        SendReplyTx_6_5_23_FreqErr_ModQual(ref Replier, Identity, ReplyData);
                    }
					break;
				}
				case "Tx_6_5_4_TimeAlign":
				{
                    Tx_6_5_4_TimeAlignType InData = new Tx_6_5_4_TimeAlignType(Data);
                    SendLogConsole(eLogLevel.VERBOSE, "Executing block function: B_NR_BS_TransmitterTests Tx_6_5_4_TimeAlign");
                    ReplyTx_6_5_4_TimeAlignType ReplyData = Tx_6_5_4_TimeAlign(InData);
                    if (Marshal.ReadInt64(Replier) != 0)
                    {
                        SendReplyTx_6_5_4_TimeAlign(ref Replier, Identity, ReplyData);
                    }
					break;
				}
				case "Tx_6_6_2_OccupiedBW":
				{
                    Tx_6_6_2_OccupiedBWType InData = new Tx_6_6_2_OccupiedBWType(Data);
                    SendLogConsole(eLogLevel.VERBOSE, "Executing block function: B_NR_BS_TransmitterTests Tx_6_6_2_OccupiedBW");
                    ReplyTx_6_6_2_OccupiedBWType ReplyData = Tx_6_6_2_OccupiedBW(InData);
                    if (Marshal.ReadInt64(Replier) != 0)
                    {
                        SendReplyTx_6_6_2_OccupiedBW(ref Replier, Identity, ReplyData);
                    }
					break;
				}
				case "Tx_6_6_3_ACLR":
				{
                    Tx_6_6_3_ACLRType InData = new Tx_6_6_3_ACLRType(Data);
                    SendLogConsole(eLogLevel.VERBOSE, "Executing block function: B_NR_BS_TransmitterTests Tx_6_6_3_ACLR");
                    ReplyTx_6_6_3_ACLRType ReplyData = Tx_6_6_3_ACLR(InData);
                    if (Marshal.ReadInt64(Replier) != 0)
                    {
                        SendReplyTx_6_6_3_ACLR(ref Replier, Identity, ReplyData);
                    }
					break;
				}
				case "Tx_6_6_4_UnwantedEmissions":
				{
                    Tx_6_6_4_UnwantedEmissionsType InData = new Tx_6_6_4_UnwantedEmissionsType(Data);
                    SendLogConsole(eLogLevel.VERBOSE, "Executing block function: B_NR_BS_TransmitterTests Tx_6_6_4_UnwantedEmissions");
                    ReplyTx_6_6_4_UnwantedEmissionsType ReplyData = Tx_6_6_4_UnwantedEmissions(InData);
                    if (Marshal.ReadInt64(Replier) != 0)
                    {
                        SendReplyTx_6_6_4_UnwantedEmissions(ref Replier, Identity, ReplyData);
                    }
					break;
				}
				case "Tx_6_6_5_SpuriousEmissions":
				{
                    Tx_6_6_5_SpuriousEmissionsType InData = new Tx_6_6_5_SpuriousEmissionsType(Data);
                    SendLogConsole(eLogLevel.VERBOSE, "Executing block function: B_NR_BS_TransmitterTests Tx_6_6_5_SpuriousEmissions");
                    ReplyTx_6_6_5_SpuriousEmissionsType ReplyData = Tx_6_6_5_SpuriousEmissions(InData);
                    if (Marshal.ReadInt64(Replier) != 0)
                    {
                        SendReplyTx_6_6_5_SpuriousEmissions(ref Replier, Identity, ReplyData);
                    }
					break;
				}
				case "Tx_6_7_TxIntermod":
				{
                    Tx_6_7_TxIntermodType InData = new Tx_6_7_TxIntermodType(Data);
                    SendLogConsole(eLogLevel.VERBOSE, "Executing block function: B_NR_BS_TransmitterTests Tx_6_7_TxIntermod");
                    ReplyTx_6_7_TxIntermodType ReplyData = Tx_6_7_TxIntermod(InData);
                    if (Marshal.ReadInt64(Replier) != 0)
                    {
                        SendReplyTx_6_7_TxIntermod(ref Replier, Identity, ReplyData);
                    }
					break;
				}
				case "Tx_DemoSMW":
				{
                    Tx_DemoSMWType InData = new Tx_DemoSMWType(Data);
                    SendLogConsole(eLogLevel.VERBOSE, "Executing block function: B_NR_BS_TransmitterTests Tx_DemoSMW");
                    ReplyTx_DemoSMWType ReplyData = Tx_DemoSMW(InData);
                    if (Marshal.ReadInt64(Replier) != 0)
                    {
                        SendReplyTx_DemoSMW(ref Replier, Identity, ReplyData);
                    }
					break;
				}
                // Any Command without a label ends here, including one that differs only in letter
                // case. No handler runs and a warning is logged. The warning quotes
                // BlockFunctionName, the instance name, so the logged name can differ from the
                // Command that failed to match.
                default:
                    //unknow block function
                    SendLogConsole(eLogLevel.WARN, $"{"BlockFunction"} \'{BlockFunctionName}\' isn't implemented in Block. \'{BlockFunctionName}\' will not be executed.");
                    // A caller that asked for a reply still receives one. It holds an empty string
                    // instead of a typed reply record, so the caller must not expect a record of
                    // the requested function's reply type.
                    if (Marshal.ReadInt64(Replier) != 0) { SendReplyMsg(ref Replier, Identity, ""); }
                    // With PortId and BlockFunctionName cleared, code that reads them after an
                    // unknown command sees empty strings rather than the values of the rejected
                    // message.
                    PortId = "";
                    InPortId = "";
                    BlockFunctionName = "";
                    BlockFuncInstanceName = "";

                    break;
            }
        }

        /// <summary>
        /// Calls and marks all Getter and Setter of the ParameterList
        /// </summary>
        /// <param name="DeviceControlId">Device contorl Id</param>
        public void SetDirtyAllParameters(int DeviceControlId)
        {
            // This only forwards the caller's id to the base method. Unlike the VisaStd* methods,
            // it makes no zero check, so any id is passed through.
            base.SetDirtyAllParameters(DeviceControlId);
        }

        /// <summary>
        /// Sets the Standard ControlId
        /// </summary>
        public void SetDirtyAllParameters()
        {
            // This uses DeviceControlStdConnId as it stands. Before VisaStdOpen has stored an id,
            // the base method receives whatever the field holds, and the VisaStd* methods treat a
            // 0 there as not opened.
            base.SetDirtyAllParameters(DeviceControlStdConnId);
        }


        /// <summary>
        /// create block function input data record for function Init
        /// </summary>
        public InitType CreateInitType(bool ForceScpi, string VisaResource, string SMW, bool useSMW)		
		{
		    InitType Data = new InitType()
            {
                ForceScpi = ForceScpi, 
                VisaResource = VisaResource, 
                SMW = SMW, 
                useSMW = useSMW
            };
		    return Data;
        }		
		
        /// <summary>
        /// create block function input data record for function PrintIdentity
        /// </summary>
        public PrintIdentityType CreatePrintIdentityType()		
		{
		    PrintIdentityType Data = new PrintIdentityType()
            {
            };
		    return Data;
        }		
		
        /// <summary>
        /// create block function input data record for function Open
        /// </summary>
        public OpenType CreateOpenType()		
		{
		    OpenType Data = new OpenType()
            {
            };
		    return Data;
        }		
		
        /// <summary>
        /// create block function input data record for function Close
        /// </summary>
        public CloseType CreateCloseType()		
		{
		    CloseType Data = new CloseType()
            {
            };
		    return Data;
        }		
		
        /// <summary>
        /// create block function input data record for function Reset
        /// </summary>
        public ResetType CreateResetType()		
		{
		    ResetType Data = new ResetType()
            {
            };
		    return Data;
        }		
		
        /// <summary>
        /// create block function input data record for function SCPIRead
        /// </summary>
        public SCPIReadType CreateSCPIReadType(bool writeToResults, string resultType, int decimalPlaces, string resultHeader, string resultUnit)		
		{
		    // Timeout is not among the arguments, so every record built here carries a null
		    // Timeout.
		    SCPIReadType Data = new SCPIReadType()
            {
                writeToResults = writeToResults, 
                resultType = resultType, 
                decimalPlaces = decimalPlaces, 
                resultHeader = resultHeader, 
                resultUnit = resultUnit
            };
		    return Data;
        }		
		
        /// <summary>
        /// create block function input data record for function SCPIWrite
        /// </summary>
        public SCPIWriteType CreateSCPIWriteType(string ScpiCmd)		
		{
		    SCPIWriteType Data = new SCPIWriteType()
            {
                ScpiCmd = ScpiCmd
            };
		    return Data;
        }		
		
        /// <summary>
        /// create block function input data record for function SCPIQuery
        /// </summary>
        public SCPIQueryType CreateSCPIQueryType(string scpiCommand, bool writeToResults, string resultType, int decimalPlaces, string resultHeader, string resultUnit)		
		{
		    // As in CreateSCPIReadType, Timeout is left null. Only a record boxed elsewhere can
		    // carry a value.
		    SCPIQueryType Data = new SCPIQueryType()
            {
                scpiCommand = scpiCommand, 
                writeToResults = writeToResults, 
                resultType = resultType, 
                decimalPlaces = decimalPlaces, 
                resultHeader = resultHeader, 
                resultUnit = resultUnit
            };
		    return Data;
        }		
		
        /// <summary>
        /// create block function input data record for function SCPIWriteTillDone
        /// </summary>
        public SCPIWriteTillDoneType CreateSCPIWriteTillDoneType(string ScpiCmd, bool WaitForever, int TimeoutMsec)		
		{
		    // The values are stored as given, and nothing here checks TimeoutMsec for zero or
		    // negative values against WaitForever.
		    SCPIWriteTillDoneType Data = new SCPIWriteTillDoneType()
            {
                ScpiCmd = ScpiCmd, 
                WaitForever = WaitForever, 
                TimeoutMsec = TimeoutMsec
            };
		    return Data;
        }		
		
        /// <summary>
        /// create block function input data record for function Basics
        /// </summary>
        public BasicsType CreateBasicsType(bool Reset, bool ExtRef, double Frequency, double RefLev, int Deployment, int ChannelBW, int TM, int SCS, int Duplex, double Attenuation, double AttenuationSMW, int BSType, bool useGateForTdd, double gateLength)		
		{
		    // Deployment, ChannelBW, TM, SCS, Duplex and BSType are all int, and Frequency,
		    // RefLev, Attenuation, AttenuationSMW and gateLength are all double. Arguments given
		    // in the wrong order within a group still compile, so callers must keep the parameter
		    // order.
		    BasicsType Data = new BasicsType()
            {
                Reset = Reset, 
                ExtRef = ExtRef, 
                Frequency = Frequency, 
                RefLev = RefLev, 
                Deployment = Deployment, 
                ChannelBW = ChannelBW, 
                TM = TM, 
                SCS = SCS, 
                Duplex = Duplex, 
                Attenuation = Attenuation, 
                AttenuationSMW = AttenuationSMW, 
                BSType = BSType, 
                useGateForTdd = useGateForTdd, 
                gateLength = gateLength
            };
		    return Data;
        }		
		
        /// <summary>
        /// create block function input data record for function Tx_6_2_OutputPower
        /// </summary>
        public Tx_6_2_OutputPowerType CreateTx_6_2_OutputPowerType(bool DCIgnore)		
		{
		    Tx_6_2_OutputPowerType Data = new Tx_6_2_OutputPowerType()
            {
                DCIgnore = DCIgnore
            };
		    return Data;
        }		
		
        /// <summary>
        /// create block function input data record for function Tx_6_3_3_PowerDynamicRange
        /// </summary>
        public Tx_6_3_3_PowerDynamicRangeType CreateTx_6_3_3_PowerDynamicRangeType(bool supports256QAM, bool powerbackkoff)		
		{
		    Tx_6_3_3_PowerDynamicRangeType Data = new Tx_6_3_3_PowerDynamicRangeType()
            {
                supports256QAM = supports256QAM, 
                powerbackkoff = powerbackkoff
            };
		    return Data;
        }		
		
        /// <summary>
        /// create block function input data record for function Tx_6_4_TransmitOnOff
        /// </summary>
        public Tx_6_4_TransmitOnOffType CreateTx_6_4_TransmitOnOffType(bool NoisCanc)		
		{
		    Tx_6_4_TransmitOnOffType Data = new Tx_6_4_TransmitOnOffType()
            {
                NoisCanc = NoisCanc
            };
		    return Data;
        }		
		
        /// <summary>
        /// create block function input data record for function Tx_6_5_23_FreqErr_ModQual
        /// </summary>
        public Tx_6_5_23_FreqErr_ModQualType CreateTx_6_5_23_FreqErr_ModQualType(bool DCIgnore)		
		{
		    Tx_6_5_23_FreqErr_ModQualType Data = new Tx_6_5_23_FreqErr_ModQualType()
            {
                DCIgnore = DCIgnore
            };
		    return Data;
        }		
		
        /// <summary>
        /// create block function input data record for function Tx_6_5_4_TimeAlign
        /// </summary>
        public Tx_6_5_4_TimeAlignType CreateTx_6_5_4_TimeAlignType(int Layers)		
		{
		    Tx_6_5_4_TimeAlignType Data = new Tx_6_5_4_TimeAlignType()
            {
                Layers = Layers
            };
		    return Data;
        }		
		
        /// <summary>
        /// create block function input data record for function Tx_6_6_2_OccupiedBW
        /// </summary>
        public Tx_6_6_2_OccupiedBWType CreateTx_6_6_2_OccupiedBWType()		
		{
		    Tx_6_6_2_OccupiedBWType Data = new Tx_6_6_2_OccupiedBWType()
            {
            };
		    return Data;
        }		
		
        /// <summary>
        /// create block function input data record for function Tx_6_6_3_ACLR
        /// </summary>
        public Tx_6_6_3_ACLRType CreateTx_6_6_3_ACLRType(bool NoiseCancel, int AdjChann)		
		{
		    Tx_6_6_3_ACLRType Data = new Tx_6_6_3_ACLRType()
            {
                NoiseCancel = NoiseCancel, 
                AdjChann = AdjChann
            };
		    return Data;
        }		
		
        /// <summary>
        /// create block function input data record for function Tx_6_6_4_UnwantedEmissions
        /// </summary>
        public Tx_6_6_4_UnwantedEmissionsType CreateTx_6_6_4_UnwantedEmissionsType(int Category)		
		{
		    Tx_6_6_4_UnwantedEmissionsType Data = new Tx_6_6_4_UnwantedEmissionsType()
            {
                Category = Category
            };
		    return Data;
        }		
		
        /// <summary>
        /// create block function input data record for function Tx_6_6_5_SpuriousEmissions
        /// </summary>
        public Tx_6_6_5_SpuriousEmissionsType CreateTx_6_6_5_SpuriousEmissionsType(int Category)		
		{
		    Tx_6_6_5_SpuriousEmissionsType Data = new Tx_6_6_5_SpuriousEmissionsType()
            {
                Category = Category
            };
		    return Data;
        }		
		
        /// <summary>
        /// create block function input data record for function Tx_6_7_TxIntermod
        /// </summary>
        public Tx_6_7_TxIntermodType CreateTx_6_7_TxIntermodType(int BW_Interferer, int Offset, int Category)		
		{
		    // All three fields are int. A caller who swaps BW_Interferer, Offset and Category gets
		    // no compile error.
		    Tx_6_7_TxIntermodType Data = new Tx_6_7_TxIntermodType()
            {
                BW_Interferer = BW_Interferer, 
                Offset = Offset, 
                Category = Category
            };
		    return Data;
        }		
		
        /// <summary>
        /// create block function input data record for function Tx_DemoSMW
        /// </summary>
        public Tx_DemoSMWType CreateTx_DemoSMWType(int RFpath, bool MIMO, string SMW, double setPower)		
		{
		    // SMW here is separate from the SMW in InitType. Nothing links the two strings.
		    Tx_DemoSMWType Data = new Tx_DemoSMWType()
            {
                RFpath = RFpath, 
                MIMO = MIMO, 
                SMW = SMW, 
                setPower = setPower
            };
		    return Data;
        }		
		
        /// <summary>
        /// call function Init with single parameters
        /// </summary>
        public ReplyInitType Init(bool ForceScpi, string VisaResource, string SMW, bool useSMW)		
		{
			// BlockFunctionName is set before the call, so a handler sees the same name on a
			// direct call as when ReceiveMessageUserCallback dispatches it. PortId is not touched,
			// and the Replier check does not apply because the reply is simply returned.
			BlockFunctionName = "Init";		
            return Init(CreateInitType(ForceScpi, VisaResource, SMW, useSMW));
        }		
		
        /// <summary>
        /// call function PrintIdentity with no parameters
        /// </summary>
        public ReplyPrintIdentityType PrintIdentity()		
		{
			// As in Init, only BlockFunctionName is set before the handler runs.
			BlockFunctionName = "PrintIdentity";		
            return PrintIdentity(CreatePrintIdentityType());
        }		
		
        /// <summary>
        /// call function Open with no parameters
        /// </summary>
        public ReplyOpenType Open()		
		{
			BlockFunctionName = "Open";		
            return Open(CreateOpenType());
        }		
		
        /// <summary>
        /// call function Close with no parameters
        /// </summary>
        public ReplyCloseType Close()		
		{
			BlockFunctionName = "Close";		
            return Close(CreateCloseType());
        }		
		
        /// <summary>
        /// call function Reset with no parameters
        /// </summary>
        public ReplyResetType Reset()		
		{
			BlockFunctionName = "Reset";		
            return Reset(CreateResetType());
        }		
		
        /// <summary>
        /// call function SCPIRead with single parameters
        /// </summary>
        public ReplySCPIReadType SCPIRead(bool writeToResults, string resultType, int decimalPlaces, string resultHeader, string resultUnit)		
		{
			// BlockFunctionName is set as in Init. The SCPIReadType built here carries a null
			// Timeout.
			BlockFunctionName = "SCPIRead";		
            return SCPIRead(CreateSCPIReadType(writeToResults, resultType, decimalPlaces, resultHeader, resultUnit));
        }		
		
        /// <summary>
        /// call function SCPIWrite with single parameters
        /// </summary>
        public ReplySCPIWriteType SCPIWrite(string ScpiCmd)		
		{
			BlockFunctionName = "SCPIWrite";		
            return SCPIWrite(CreateSCPIWriteType(ScpiCmd));
        }		
		
        /// <summary>
        /// call function SCPIQuery with single parameters
        /// </summary>
        public ReplySCPIQueryType SCPIQuery(string scpiCommand, bool writeToResults, string resultType, int decimalPlaces, string resultHeader, string resultUnit)		
		{
			BlockFunctionName = "SCPIQuery";		
            // The SCPIQueryType built here carries a null Timeout, because CreateSCPIQueryType
            // takes no timeout argument.
            return SCPIQuery(CreateSCPIQueryType(scpiCommand, writeToResults, resultType, decimalPlaces, resultHeader, resultUnit));
        }		
		
        /// <summary>
        /// call function SCPIWriteTillDone with single parameters
        /// </summary>
        public ReplySCPIWriteTillDoneType SCPIWriteTillDone(string ScpiCmd, bool WaitForever, int TimeoutMsec)		
		{
			BlockFunctionName = "SCPIWriteTillDone";		
            return SCPIWriteTillDone(CreateSCPIWriteTillDoneType(ScpiCmd, WaitForever, TimeoutMsec));
        }		
		
        /// <summary>
        /// call function Basics with single parameters
        /// </summary>
        public ReplyBasicsType Basics(bool Reset, bool ExtRef, double Frequency, double RefLev, int Deployment, int ChannelBW, int TM, int SCS, int Duplex, double Attenuation, double AttenuationSMW, int BSType, bool useGateForTdd, double gateLength)		
		{
			BlockFunctionName = "Basics";		
            // The fourteen arguments are passed on in declaration order. The int and double groups
            // make a swapped pair compile unnoticed.
            return Basics(CreateBasicsType(Reset, ExtRef, Frequency, RefLev, Deployment, ChannelBW, TM, SCS, Duplex, Attenuation, AttenuationSMW, BSType, useGateForTdd, gateLength));
        }		
		
        /// <summary>
        /// call function Tx_6_2_OutputPower with single parameters
        /// </summary>
        public ReplyTx_6_2_OutputPowerType Tx_6_2_OutputPower(bool DCIgnore)		
		{
			BlockFunctionName = "Tx_6_2_OutputPower";		
            return Tx_6_2_OutputPower(CreateTx_6_2_OutputPowerType(DCIgnore));
        }		
		
        /// <summary>
        /// call function Tx_6_3_3_PowerDynamicRange with single parameters
        /// </summary>
        public ReplyTx_6_3_3_PowerDynamicRangeType Tx_6_3_3_PowerDynamicRange(bool supports256QAM, bool powerbackkoff)		
		{
			BlockFunctionName = "Tx_6_3_3_PowerDynamicRange";		
            return Tx_6_3_3_PowerDynamicRange(CreateTx_6_3_3_PowerDynamicRangeType(supports256QAM, powerbackkoff));
        }		
		
        /// <summary>
        /// call function Tx_6_4_TransmitOnOff with single parameters
        /// </summary>
        public ReplyTx_6_4_TransmitOnOffType Tx_6_4_TransmitOnOff(bool NoisCanc)		
		{
			BlockFunctionName = "Tx_6_4_TransmitOnOff";		
            return Tx_6_4_TransmitOnOff(CreateTx_6_4_TransmitOnOffType(NoisCanc));
        }		
		
        /// <summary>
        /// call function Tx_6_5_23_FreqErr_ModQual with single parameters
        /// </summary>
        public ReplyTx_6_5_23_FreqErr_ModQualType Tx_6_5_23_FreqErr_ModQual(bool DCIgnore)		
		{
			BlockFunctionName = "Tx_6_5_23_FreqErr_ModQual";		
            return Tx_6_5_23_FreqErr_ModQual(CreateTx_6_5_23_FreqErr_ModQualType(DCIgnore));
        }		
		
        /// <summary>
        /// call function Tx_6_5_4_TimeAlign with single parameters
        /// </summary>
        public ReplyTx_6_5_4_TimeAlignType Tx_6_5_4_TimeAlign(int Layers)		
		{
			BlockFunctionName = "Tx_6_5_4_TimeAlign";		
            return Tx_6_5_4_TimeAlign(CreateTx_6_5_4_TimeAlignType(Layers));
        }		
		
        /// <summary>
        /// call function Tx_6_6_2_OccupiedBW with no parameters
        /// </summary>
        public ReplyTx_6_6_2_OccupiedBWType Tx_6_6_2_OccupiedBW()		
		{
			BlockFunctionName = "Tx_6_6_2_OccupiedBW";		
            return Tx_6_6_2_OccupiedBW(CreateTx_6_6_2_OccupiedBWType());
        }		
		
        /// <summary>
        /// call function Tx_6_6_3_ACLR with single parameters
        /// </summary>
        public ReplyTx_6_6_3_ACLRType Tx_6_6_3_ACLR(bool NoiseCancel, int AdjChann)		
		{
			BlockFunctionName = "Tx_6_6_3_ACLR";		
            return Tx_6_6_3_ACLR(CreateTx_6_6_3_ACLRType(NoiseCancel, AdjChann));
        }		
		
        /// <summary>
        /// call function Tx_6_6_4_UnwantedEmissions with single parameters
        /// </summary>
        public ReplyTx_6_6_4_UnwantedEmissionsType Tx_6_6_4_UnwantedEmissions(int Category)		
		{
			BlockFunctionName = "Tx_6_6_4_UnwantedEmissions";		
            return Tx_6_6_4_UnwantedEmissions(CreateTx_6_6_4_UnwantedEmissionsType(Category));
        }		
		
        /// <summary>
        /// call function Tx_6_6_5_SpuriousEmissions with single parameters
        /// </summary>
        public ReplyTx_6_6_5_SpuriousEmissionsType Tx_6_6_5_SpuriousEmissions(int Category)		
		{
			BlockFunctionName = "Tx_6_6_5_SpuriousEmissions";		
            return Tx_6_6_5_SpuriousEmissions(CreateTx_6_6_5_SpuriousEmissionsType(Category));
        }		
		
        /// <summary>
        /// call function Tx_6_7_TxIntermod with single parameters
        /// </summary>
        public ReplyTx_6_7_TxIntermodType Tx_6_7_TxIntermod(int BW_Interferer, int Offset, int Category)		
		{
			BlockFunctionName = "Tx_6_7_TxIntermod";		
            // The three ints are passed on in order BW_Interferer, Offset, Category. Swapping any
            // two compiles, so the order must be kept.
            return Tx_6_7_TxIntermod(CreateTx_6_7_TxIntermodType(BW_Interferer, Offset, Category));
        }		
		
        /// <summary>
        /// call function Tx_DemoSMW with single parameters
        /// </summary>
        public ReplyTx_DemoSMWType Tx_DemoSMW(int RFpath, bool MIMO, string SMW, double setPower)		
		{
			BlockFunctionName = "Tx_DemoSMW";		
            return Tx_DemoSMW(CreateTx_DemoSMWType(RFpath, MIMO, SMW, setPower));
        }		
		
        /// <summary>
        /// get block function input data record for function Init
        /// </summary>
        protected InitType GetParamInit(IntPtr Data)
        {
			return new InitType(Data);
        }
		
        /// <summary>
        /// get block function input data record for function PrintIdentity
        /// </summary>
        protected PrintIdentityType GetParamPrintIdentity(IntPtr Data)
        {
			return new PrintIdentityType(Data);
        }
		
        /// <summary>
        /// get block function input data record for function Open
        /// </summary>
        protected OpenType GetParamOpen(IntPtr Data)
        {
			return new OpenType(Data);
        }
		
        /// <summary>
        /// get block function input data record for function Close
        /// </summary>
        protected CloseType GetParamClose(IntPtr Data)
        {
			return new CloseType(Data);
        }
		
        /// <summary>
        /// get block function input data record for function Reset
        /// </summary>
        protected ResetType GetParamReset(IntPtr Data)
        {
			return new ResetType(Data);
        }
		
        /// <summary>
        /// get block function input data record for function SCPIRead
        /// </summary>
        protected SCPIReadType GetParamSCPIRead(IntPtr Data)
        {
			return new SCPIReadType(Data);
        }
		
        /// <summary>
        /// get block function input data record for function SCPIWrite
        /// </summary>
        protected SCPIWriteType GetParamSCPIWrite(IntPtr Data)
        {
			return new SCPIWriteType(Data);
        }
		
        /// <summary>
        /// get block function input data record for function SCPIQuery
        /// </summary>
        protected SCPIQueryType GetParamSCPIQuery(IntPtr Data)
        {
			return new SCPIQueryType(Data);
        }
		
        /// <summary>
        /// get block function input data record for function SCPIWriteTillDone
        /// </summary>
        protected SCPIWriteTillDoneType GetParamSCPIWriteTillDone(IntPtr Data)
        {
			return new SCPIWriteTillDoneType(Data);
        }
		
        /// <summary>
        /// get block function input data record for function Basics
        /// </summary>
        protected BasicsType GetParamBasics(IntPtr Data)
        {
			return new BasicsType(Data);
        }
		
        /// <summary>
        /// get block function input data record for function Tx_6_2_OutputPower
        /// </summary>
        protected Tx_6_2_OutputPowerType GetParamTx_6_2_OutputPower(IntPtr Data)
        {
			return new Tx_6_2_OutputPowerType(Data);
        }
		
        /// <summary>
        /// get block function input data record for function Tx_6_3_3_PowerDynamicRange
        /// </summary>
        protected Tx_6_3_3_PowerDynamicRangeType GetParamTx_6_3_3_PowerDynamicRange(IntPtr Data)
        {
			return new Tx_6_3_3_PowerDynamicRangeType(Data);
        }
		
        /// <summary>
        /// get block function input data record for function Tx_6_4_TransmitOnOff
        /// </summary>
        protected Tx_6_4_TransmitOnOffType GetParamTx_6_4_TransmitOnOff(IntPtr Data)
        {
			return new Tx_6_4_TransmitOnOffType(Data);
        }
		
        /// <summary>
        /// get block function input data record for function Tx_6_5_23_FreqErr_ModQual
        /// </summary>
        protected Tx_6_5_23_FreqErr_ModQualType GetParamTx_6_5_23_FreqErr_ModQual(IntPtr Data)
        {
			return new Tx_6_5_23_FreqErr_ModQualType(Data);
        }
		
        /// <summary>
        /// get block function input data record for function Tx_6_5_4_TimeAlign
        /// </summary>
        protected Tx_6_5_4_TimeAlignType GetParamTx_6_5_4_TimeAlign(IntPtr Data)
        {
			return new Tx_6_5_4_TimeAlignType(Data);
        }
		
        /// <summary>
        /// get block function input data record for function Tx_6_6_2_OccupiedBW
        /// </summary>
        protected Tx_6_6_2_OccupiedBWType GetParamTx_6_6_2_OccupiedBW(IntPtr Data)
        {
			return new Tx_6_6_2_OccupiedBWType(Data);
        }
		
        /// <summary>
        /// get block function input data record for function Tx_6_6_3_ACLR
        /// </summary>
        protected Tx_6_6_3_ACLRType GetParamTx_6_6_3_ACLR(IntPtr Data)
        {
			return new Tx_6_6_3_ACLRType(Data);
        }
		
        /// <summary>
        /// get block function input data record for function Tx_6_6_4_UnwantedEmissions
        /// </summary>
        protected Tx_6_6_4_UnwantedEmissionsType GetParamTx_6_6_4_UnwantedEmissions(IntPtr Data)
        {
			return new Tx_6_6_4_UnwantedEmissionsType(Data);
        }
		
        /// <summary>
        /// get block function input data record for function Tx_6_6_5_SpuriousEmissions
        /// </summary>
        protected Tx_6_6_5_SpuriousEmissionsType GetParamTx_6_6_5_SpuriousEmissions(IntPtr Data)
        {
			return new Tx_6_6_5_SpuriousEmissionsType(Data);
        }
		
        /// <summary>
        /// get block function input data record for function Tx_6_7_TxIntermod
        /// </summary>
        protected Tx_6_7_TxIntermodType GetParamTx_6_7_TxIntermod(IntPtr Data)
        {
			return new Tx_6_7_TxIntermodType(Data);
        }
		
        /// <summary>
        /// get block function input data record for function Tx_DemoSMW
        /// </summary>
        protected Tx_DemoSMWType GetParamTx_DemoSMW(IntPtr Data)
        {
			return new Tx_DemoSMWType(Data);
        }

        /// <summary>
        /// Function to create return data record for function Init
        /// </summary>
        public ReplyInitType CreateReplyInitType(string ReplyMessage)		
		{
		    // ReplyMessage is stored as given, and a null argument stays null in the reply.
		    ReplyInitType Reply = new ReplyInitType()
            {
                ReplyMessage = ReplyMessage
            };
		    return Reply;
        }		

		/// <summary>
        /// Function to create return data record for function PrintIdentity
        /// </summary>
        public ReplyPrintIdentityType CreateReplyPrintIdentityType()		
		{
		    ReplyPrintIdentityType Reply = new ReplyPrintIdentityType()
            {
            };
		    return Reply;
        }		

		/// <summary>
        /// Function to create return data record for function Open
        /// </summary>
        public ReplyOpenType CreateReplyOpenType()		
		{
		    ReplyOpenType Reply = new ReplyOpenType()
            {
            };
		    return Reply;
        }		

		/// <summary>
        /// Function to create return data record for function Close
        /// </summary>
        public ReplyCloseType CreateReplyCloseType()		
		{
		    ReplyCloseType Reply = new ReplyCloseType()
            {
            };
		    return Reply;
        }		

		/// <summary>
        /// Function to create return data record for function Reset
        /// </summary>
        public ReplyResetType CreateReplyResetType()		
		{
		    ReplyResetType Reply = new ReplyResetType()
            {
            };
		    return Reply;
        }		

		/// <summary>
        /// Function to create return data record for function SCPIRead
        /// </summary>
        public ReplySCPIReadType CreateReplySCPIReadType(string reply)		
		{
		    ReplySCPIReadType Reply = new ReplySCPIReadType()
            {
                reply = reply
            };
		    return Reply;
        }		

		/// <summary>
        /// Function to create return data record for function SCPIWrite
        /// </summary>
        public ReplySCPIWriteType CreateReplySCPIWriteType(int Reply)		
		{
		    // The local is named Reply1 because the parameter already uses the name Reply, which
		    // is also the field being set.
		    ReplySCPIWriteType Reply1 = new ReplySCPIWriteType()
            {
                Reply = Reply
            };
		    return Reply1;
        }		

		/// <summary>
        /// Function to create return data record for function SCPIQuery
        /// </summary>
        public ReplySCPIQueryType CreateReplySCPIQueryType(string reply)		
		{
		    ReplySCPIQueryType Reply = new ReplySCPIQueryType()
            {
                reply = reply
            };
		    return Reply;
        }		

		/// <summary>
        /// Function to create return data record for function SCPIWriteTillDone
        /// </summary>
        public ReplySCPIWriteTillDoneType CreateReplySCPIWriteTillDoneType(int Reply)		
		{
		    // Reply1 is named for the same clash as in CreateReplySCPIWriteType.
		    ReplySCPIWriteTillDoneType Reply1 = new ReplySCPIWriteTillDoneType()
            {
                Reply = Reply
            };
		    return Reply1;
        }		

		/// <summary>
        /// Function to create return data record for function Basics
        /// </summary>
        public ReplyBasicsType CreateReplyBasicsType()		
		{
		    ReplyBasicsType Reply = new ReplyBasicsType()
            {
            };
		    return Reply;
        }		

		/// <summary>
        /// Function to create return data record for function Tx_6_2_OutputPower
        /// </summary>
        public ReplyTx_6_2_OutputPowerType CreateReplyTx_6_2_OutputPowerType(double Power, double EVM, double FreqErr)		
		{
		    // The arguments come in the order Power, EVM, FreqErr, while
		    // CreateReplyTx_6_5_23_FreqErr_ModQualType takes FreqErr, EVM, Power. All are double,
		    // so mixing them up compiles.
		    ReplyTx_6_2_OutputPowerType Reply = new ReplyTx_6_2_OutputPowerType()
            {
                Power = Power, 
                EVM = EVM, 
                FreqErr = FreqErr
            };
		    return Reply;
        }		

		/// <summary>
        /// Function to create return data record for function Tx_6_3_3_PowerDynamicRange
        /// </summary>
        public ReplyTx_6_3_3_PowerDynamicRangeType CreateReplyTx_6_3_3_PowerDynamicRangeType()		
		{
		    ReplyTx_6_3_3_PowerDynamicRangeType Reply = new ReplyTx_6_3_3_PowerDynamicRangeType()
            {
            };
		    return Reply;
        }		

		/// <summary>
        /// Function to create return data record for function Tx_6_4_TransmitOnOff
        /// </summary>
        public ReplyTx_6_4_TransmitOnOffType CreateReplyTx_6_4_TransmitOnOffType(double[] OffPower, double[] TransPeriod)		
		{
		    // Each count is taken from its array's Length at this moment. For example, an OffPower
		    // of 4 values and a TransPeriod of 2 values give OffPowerCount 4 and TransPeriodCount
		    // 2. A null array throws NullReferenceException, and an empty one gives 0. The record
		    // holds the caller's arrays rather than copies, so later changes to their elements
		    // show in the reply. If either array is replaced afterwards, its count must be updated
		    // too.
		    ReplyTx_6_4_TransmitOnOffType Reply = new ReplyTx_6_4_TransmitOnOffType()
            {
                OffPowerCount = OffPower.Length,
                OffPower = OffPower, 
                TransPeriodCount = TransPeriod.Length,
                TransPeriod = TransPeriod
            };
		    return Reply;
        }		

		/// <summary>
        /// Function to create return data record for function Tx_6_5_23_FreqErr_ModQual
        /// </summary>
        public ReplyTx_6_5_23_FreqErr_ModQualType CreateReplyTx_6_5_23_FreqErr_ModQualType(double FreqErr, double EVM, double Power)		
		{
		    // This is the reverse order of CreateReplyTx_6_2_OutputPowerType. Check the parameter
		    // names when filling it.
		    ReplyTx_6_5_23_FreqErr_ModQualType Reply = new ReplyTx_6_5_23_FreqErr_ModQualType()
            {
                FreqErr = FreqErr, 
                EVM = EVM, 
                Power = Power
            };
		    return Reply;
        }		

		/// <summary>
        /// Function to create return data record for function Tx_6_5_4_TimeAlign
        /// </summary>
        public ReplyTx_6_5_4_TimeAlignType CreateReplyTx_6_5_4_TimeAlignType(double[] TimeError)		
		{
		    // TimeErrorCount equals TimeError.Length at this call. A null TimeError throws
		    // NullReferenceException, and an empty one gives 0.
		    ReplyTx_6_5_4_TimeAlignType Reply = new ReplyTx_6_5_4_TimeAlignType()
            {
                TimeErrorCount = TimeError.Length,
                TimeError = TimeError
            };
		    return Reply;
        }		

		/// <summary>
        /// Function to create return data record for function Tx_6_6_2_OccupiedBW
        /// </summary>
        public ReplyTx_6_6_2_OccupiedBWType CreateReplyTx_6_6_2_OccupiedBWType(double OccupiedBW)		
		{
		    ReplyTx_6_6_2_OccupiedBWType Reply = new ReplyTx_6_6_2_OccupiedBWType()
            {
                OccupiedBW = OccupiedBW
            };
		    return Reply;
        }		

		/// <summary>
        /// Function to create return data record for function Tx_6_6_3_ACLR
        /// </summary>
        public ReplyTx_6_6_3_ACLRType CreateReplyTx_6_6_3_ACLRType(double[] ACLRResult)		
		{
		    // ACLRResultCount equals ACLRResult.Length. A null array throws before the record is
		    // built.
		    ReplyTx_6_6_3_ACLRType Reply = new ReplyTx_6_6_3_ACLRType()
            {
                ACLRResultCount = ACLRResult.Length,
                ACLRResult = ACLRResult
            };
		    return Reply;
        }		

		/// <summary>
        /// Function to create return data record for function Tx_6_6_4_UnwantedEmissions
        /// </summary>
        public ReplyTx_6_6_4_UnwantedEmissionsType CreateReplyTx_6_6_4_UnwantedEmissionsType(double[] FreqStart, double[] FreqStop, double[] RBW, double[] Level)		
		{
		    // The four arrays are not checked against each other, so unequal lengths give unequal
		    // counts. For example, FreqStart of 5 values with Level of 4 values gives
		    // FreqStartCount 5 and LevelCount 4. Any null argument throws NullReferenceException.
		    ReplyTx_6_6_4_UnwantedEmissionsType Reply = new ReplyTx_6_6_4_UnwantedEmissionsType()
            {
                FreqStartCount = FreqStart.Length,
                FreqStart = FreqStart, 
                FreqStopCount = FreqStop.Length,
                FreqStop = FreqStop, 
                RBWCount = RBW.Length,
                RBW = RBW, 
                LevelCount = Level.Length,
                Level = Level
            };
		    return Reply;
        }		

		/// <summary>
        /// Function to create return data record for function Tx_6_6_5_SpuriousEmissions
        /// </summary>
        public ReplyTx_6_6_5_SpuriousEmissionsType CreateReplyTx_6_6_5_SpuriousEmissionsType(double[] FreqStart, double[] FreqStop, double[] RBW, double[] Level)		
		{
		    // The rules are the same as for the unwanted emissions reply. Each count mirrors its
		    // own array, and a null argument throws.
		    ReplyTx_6_6_5_SpuriousEmissionsType Reply = new ReplyTx_6_6_5_SpuriousEmissionsType()
            {
                FreqStartCount = FreqStart.Length,
                FreqStart = FreqStart, 
                FreqStopCount = FreqStop.Length,
                FreqStop = FreqStop, 
                RBWCount = RBW.Length,
                RBW = RBW, 
                LevelCount = Level.Length,
                Level = Level
            };
		    return Reply;
        }		

		/// <summary>
        /// Function to create return data record for function Tx_6_7_TxIntermod
        /// </summary>
        public ReplyTx_6_7_TxIntermodType CreateReplyTx_6_7_TxIntermodType(double[] ACLR, double[] SEMStartFreq, double[] SEMStopFreq, double[] SEMRBW, double[] SEMPow, double[] SpurStartFreq, double[] SpurStopFreq, double[] SpurRPW, double[] SpurPow)		
		{
		    // All nine counts are taken from their own arrays, and nothing ties the SEM or Spur
		    // groups to equal lengths. A null argument throws before the record exists.
		    ReplyTx_6_7_TxIntermodType Reply = new ReplyTx_6_7_TxIntermodType()
            {
                ACLRCount = ACLR.Length,
                ACLR = ACLR, 
                SEMStartFreqCount = SEMStartFreq.Length,
                SEMStartFreq = SEMStartFreq, 
                SEMStopFreqCount = SEMStopFreq.Length,
                SEMStopFreq = SEMStopFreq, 
                SEMRBWCount = SEMRBW.Length,
                SEMRBW = SEMRBW, 
                SEMPowCount = SEMPow.Length,
                SEMPow = SEMPow, 
                SpurStartFreqCount = SpurStartFreq.Length,
                SpurStartFreq = SpurStartFreq, 
                SpurStopFreqCount = SpurStopFreq.Length,
                SpurStopFreq = SpurStopFreq, 
                SpurRPWCount = SpurRPW.Length,
                SpurRPW = SpurRPW, 
                SpurPowCount = SpurPow.Length,
                SpurPow = SpurPow
            };
		    return Reply;
        }		

		/// <summary>
        /// Function to create return data record for function Tx_DemoSMW
        /// </summary>
        public ReplyTx_DemoSMWType CreateReplyTx_DemoSMWType()		
		{
		    ReplyTx_DemoSMWType Reply = new ReplyTx_DemoSMWType()
            {
            };
		    return Reply;
        }		

		/// <summary>
        /// Function to send reply back to caller for function Init
        /// </summary>
        private void SendReplyInit(ref IntPtr Replier, string Identity, ReplyInitType replyMsg)
        {
            SendReplyMsgData(ref Replier, Identity, replyMsg);
        } 

		/// <summary>
        /// Function to send reply back to caller for function PrintIdentity
        /// </summary>
        private void SendReplyPrintIdentity(ref IntPtr Replier, string Identity, ReplyPrintIdentityType replyMsg)
        {
            SendReplyMsgData(ref Replier, Identity, replyMsg);
        } 

		/// <summary>
        /// Function to send reply back to caller for function Open
        /// </summary>
        private void SendReplyOpen(ref IntPtr Replier, string Identity, ReplyOpenType replyMsg)
        {
            SendReplyMsgData(ref Replier, Identity, replyMsg);
        } 

		/// <summary>
        /// Function to send reply back to caller for function Close
        /// </summary>
        private void SendReplyClose(ref IntPtr Replier, string Identity, ReplyCloseType replyMsg)
        {
            SendReplyMsgData(ref Replier, Identity, replyMsg);
        } 

		/// <summary>
        /// Function to send reply back to caller for function Reset
        /// </summary>
        private void SendReplyReset(ref IntPtr Replier, string Identity, ReplyResetType replyMsg)
        {
            SendReplyMsgData(ref Replier, Identity, replyMsg);
        } 

		/// <summary>
        /// Function to send reply back to caller for function SCPIRead
        /// </summary>
        private void SendReplySCPIRead(ref IntPtr Replier, string Identity, ReplySCPIReadType replyMsg)
        {
            SendReplyMsgData(ref Replier, Identity, replyMsg);
        } 

		/// <summary>
        /// Function to send reply back to caller for function SCPIWrite
        /// </summary>
        private void SendReplySCPIWrite(ref IntPtr Replier, string Identity, ReplySCPIWriteType replyMsg)
        {
            SendReplyMsgData(ref Replier, Identity, replyMsg);
        } 

		/// <summary>
        /// Function to send reply back to caller for function SCPIQuery
        /// </summary>
        private void SendReplySCPIQuery(ref IntPtr Replier, string Identity, ReplySCPIQueryType replyMsg)
        {
            SendReplyMsgData(ref Replier, Identity, replyMsg);
        } 

		/// <summary>
        /// Function to send reply back to caller for function SCPIWriteTillDone
        /// </summary>
        private void SendReplySCPIWriteTillDone(ref IntPtr Replier, string Identity, ReplySCPIWriteTillDoneType replyMsg)
        {
            SendReplyMsgData(ref Replier, Identity, replyMsg);
        } 

		/// <summary>
        /// Function to send reply back to caller for function Basics
        /// </summary>
        private void SendReplyBasics(ref IntPtr Replier, string Identity, ReplyBasicsType replyMsg)
        {
            SendReplyMsgData(ref Replier, Identity, replyMsg);
        } 

		/// <summary>
        /// Function to send reply back to caller for function Tx_6_2_OutputPower
        /// </summary>
        private void SendReplyTx_6_2_OutputPower(ref IntPtr Replier, string Identity, ReplyTx_6_2_OutputPowerType replyMsg)
        {
            SendReplyMsgData(ref Replier, Identity, replyMsg);
        } 

		/// <summary>
        /// Function to send reply back to caller for function Tx_6_3_3_PowerDynamicRange
        /// </summary>
        private void SendReplyTx_6_3_3_PowerDynamicRange(ref IntPtr Replier, string Identity, ReplyTx_6_3_3_PowerDynamicRangeType replyMsg)
        {
            SendReplyMsgData(ref Replier, Identity, replyMsg);
        } 

		/// <summary>
        /// Function to send reply back to caller for function Tx_6_4_TransmitOnOff
        /// </summary>
        private void SendReplyTx_6_4_TransmitOnOff(ref IntPtr Replier, string Identity, ReplyTx_6_4_TransmitOnOffType replyMsg)
        {
            SendReplyMsgData(ref Replier, Identity, replyMsg);
        } 

		/// <summary>
        /// Function to send reply back to caller for function Tx_6_5_23_FreqErr_ModQual
        /// </summary>
        private void SendReplyTx_6_5_23_FreqErr_ModQual(ref IntPtr Replier, string Identity, ReplyTx_6_5_23_FreqErr_ModQualType replyMsg)
        {
            SendReplyMsgData(ref Replier, Identity, replyMsg);
        } 

		/// <summary>
        /// Function to send reply back to caller for function Tx_6_5_4_TimeAlign
        /// </summary>
        private void SendReplyTx_6_5_4_TimeAlign(ref IntPtr Replier, string Identity, ReplyTx_6_5_4_TimeAlignType replyMsg)
        {
            SendReplyMsgData(ref Replier, Identity, replyMsg);
        } 

		/// <summary>
        /// Function to send reply back to caller for function Tx_6_6_2_OccupiedBW
        /// </summary>
        private void SendReplyTx_6_6_2_OccupiedBW(ref IntPtr Replier, string Identity, ReplyTx_6_6_2_OccupiedBWType replyMsg)
        {
            SendReplyMsgData(ref Replier, Identity, replyMsg);
        } 

		/// <summary>
        /// Function to send reply back to caller for function Tx_6_6_3_ACLR
        /// </summary>
        private void SendReplyTx_6_6_3_ACLR(ref IntPtr Replier, string Identity, ReplyTx_6_6_3_ACLRType replyMsg)
        {
            SendReplyMsgData(ref Replier, Identity, replyMsg);
        } 

		/// <summary>
        /// Function to send reply back to caller for function Tx_6_6_4_UnwantedEmissions
        /// </summary>
        private void SendReplyTx_6_6_4_UnwantedEmissions(ref IntPtr Replier, string Identity, ReplyTx_6_6_4_UnwantedEmissionsType replyMsg)
        {
            SendReplyMsgData(ref Replier, Identity, replyMsg);
        } 

		/// <summary>
        /// Function to send reply back to caller for function Tx_6_6_5_SpuriousEmissions
        /// </summary>
        private void SendReplyTx_6_6_5_SpuriousEmissions(ref IntPtr Replier, string Identity, ReplyTx_6_6_5_SpuriousEmissionsType replyMsg)
        {
            SendReplyMsgData(ref Replier, Identity, replyMsg);
        } 

		/// <summary>
        /// Function to send reply back to caller for function Tx_6_7_TxIntermod
        /// </summary>
        private void SendReplyTx_6_7_TxIntermod(ref IntPtr Replier, string Identity, ReplyTx_6_7_TxIntermodType replyMsg)
        {
            SendReplyMsgData(ref Replier, Identity, replyMsg);
        } 

		/// <summary>
        /// Function to send reply back to caller for function Tx_DemoSMW
        /// </summary>
        private void SendReplyTx_DemoSMW(ref IntPtr Replier, string Identity, ReplyTx_DemoSMWType replyMsg)
        {
            SendReplyMsgData(ref Replier, Identity, replyMsg);
        } 

		         /// <summary>
        /// Calls function AddDataRowToTable from port PortId with single parameters
        /// </summary>
        public ReplyAddDataRowToTableType SendSyncAddDataRowToTable(string PortId, string TableId, int Column, int Row, string Style, string Data)
		{
		    // PortId here is the argument, and it hides the PortId field set by
		    // ReceiveMessageUserCallback. The message goes to the port the caller names, not to
		    // the port of the current message.
		    AddDataRowToTableType data =
		        new AddDataRowToTableType(TableId,Column,Row,Style,Data);
		    // The command string must equal AddDataRowToTable in
		    // B_NR_BS_TransmitterTestsRequiredFunctions, since functions are linked by name.
		    var reply =
		        SendSyncMsgData<ReplyAddDataRowToTableType>(PortId, "AddDataRowToTable", data);
		    return reply;
        }

        /// <summary>
        /// Calls function AddDataRowToTable from port PortId with single parameters
        /// </summary>
        public void SendAsyncAddDataRowToTable(string PortId, string TableId, int Column, int Row, string Style, string Data)
        {
            AddDataRowToTableType data =
                new AddDataRowToTableType(TableId, Column,Row,Style,Data);
            // This sends and returns at once. No reply is awaited or returned.
            SendAsyncMsgData(PortId, "AddDataRowToTable", data);
        }

        /// <summary>
        /// This sends without waiting. WaitAsyncReplyAddDataRowToTable, given the same PortId,
        /// waits for the reply.
        /// </summary>
        public void SendAsyncReplyAddDataRowToTable(string PortId, string TableId, int Column, int Row, string Style, string Data)
        {
            AddDataRowToTableType data =
                new AddDataRowToTableType(TableId, Column,Row,Style,Data);
            SendAsyncReplyMsgData(PortId, "AddDataRowToTable", data);
        }

        public ReplyAddDataRowToTableType WaitAsyncReplyAddDataRowToTable(string PortId)
       {
           // This blocks in WaitForAsyncReply until the reply for PortId arrives. The type
           // argument must match the reply type of the sent function.
           var reply = WaitForAsyncReply<ReplyAddDataRowToTableType>(PortId);
           return reply;
       }

         /// <summary>
        /// Calls function CreateReport from port PortId with single parameters
        /// </summary>
        public ReplyCreateReportType SendSyncCreateReport(string PortId, string Type, string DutName, string ReportName, string Title, string Subtitle)
		{
		    // The argument order Type, DutName, ReportName, Title, Subtitle must match
		    // CreateReportType; all are strings, so a swap compiles.
		    CreateReportType data =
		        new CreateReportType(Type,DutName,ReportName,Title,Subtitle);
		    var reply =
		        SendSyncMsgData<ReplyCreateReportType>(PortId, "CreateReport", data);
		    return reply;
        }

        /// <summary>
        /// Calls function CreateReport from port PortId with single parameters
        /// </summary>
        public void SendAsyncCreateReport(string PortId, string Type, string DutName, string ReportName, string Title, string Subtitle)
        {
            CreateReportType data =
                new CreateReportType(Type, DutName,ReportName,Title,Subtitle);
            SendAsyncMsgData(PortId, "CreateReport", data);
        }

        public void SendAsyncReplyCreateReport(string PortId, string Type, string DutName, string ReportName, string Title, string Subtitle)
        {
            CreateReportType data =
                new CreateReportType(Type, DutName,ReportName,Title,Subtitle);
            SendAsyncReplyMsgData(PortId, "CreateReport", data);
        }

        public ReplyCreateReportType WaitAsyncReplyCreateReport(string PortId)
       {
           var reply = WaitForAsyncReply<ReplyCreateReportType>(PortId);
           return reply;
       }

         /// <summary>
        /// Calls function SaveReport from port PortId with single parameters
        /// </summary>
        public ReplySaveReportType SendSyncSaveReport(string PortId, string ReportType, string ReportPath)
		{
		    // ReportType and ReportPath are both strings and are passed in that order.
		    SaveReportType data =
		        new SaveReportType(ReportType,ReportPath);
		    var reply =
		        SendSyncMsgData<ReplySaveReportType>(PortId, "SaveReport", data);
		    return reply;
        }

        /// <summary>
        /// Calls function SaveReport from port PortId with single parameters
        /// </summary>
        public void SendAsyncSaveReport(string PortId, string ReportType, string ReportPath)
        {
            SaveReportType data =
                new SaveReportType(ReportType, ReportPath);
            SendAsyncMsgData(PortId, "SaveReport", data);
        }

        public void SendAsyncReplySaveReport(string PortId, string ReportType, string ReportPath)
        {
            SaveReportType data =
                new SaveReportType(ReportType, ReportPath);
            SendAsyncReplyMsgData(PortId, "SaveReport", data);
        }

        public ReplySaveReportType WaitAsyncReplySaveReport(string PortId)
       {
           var reply = WaitForAsyncReply<ReplySaveReportType>(PortId);
           return reply;
       }

         /// <summary>
        /// Calls function CreateTable from port PortId with single parameters
        /// </summary>
        public ReplyCreateTableType SendSyncCreateTable(string PortId, string TableId, int ColumnCount, int RowCount, string ColumnWidth)
		{
		    // The ColumnCount and RowCount ints follow TableId in constructor order, so a swap
		    // between them compiles.
		    CreateTableType data =
		        new CreateTableType(TableId,ColumnCount,RowCount,ColumnWidth);
		    var reply =
		        SendSyncMsgData<ReplyCreateTableType>(PortId, "CreateTable", data);
		    return reply;
        }

        /// <summary>
        /// Calls function CreateTable from port PortId with single parameters
        /// </summary>
        public void SendAsyncCreateTable(string PortId, string TableId, int ColumnCount, int RowCount, string ColumnWidth)
        {
            CreateTableType data =
                new CreateTableType(TableId, ColumnCount,RowCount,ColumnWidth);
            SendAsyncMsgData(PortId, "CreateTable", data);
        }

        public void SendAsyncReplyCreateTable(string PortId, string TableId, int ColumnCount, int RowCount, string ColumnWidth)
        {
            CreateTableType data =
                new CreateTableType(TableId, ColumnCount,RowCount,ColumnWidth);
            SendAsyncReplyMsgData(PortId, "CreateTable", data);
        }

        public ReplyCreateTableType WaitAsyncReplyCreateTable(string PortId)
       {
           var reply = WaitForAsyncReply<ReplyCreateTableType>(PortId);
           return reply;
       }

         /// <summary>
        /// Calls function AddLine from port PortId with no parameters
        /// </summary>
        public ReplyAddLineType SendSyncAddLine(string PortId)		
		{
		    // AddLineType has no fields, so default(AddLineType) is the whole payload.
		    var reply =
		        SendSyncMsgData<ReplyAddLineType>(PortId, "AddLine", default(AddLineType));
		    return reply;
        }

        /// <summary>
        /// Calls function AddLine from port PortId with no parameters
        /// </summary>
        public void SendAsyncAddLine(string PortId)
        {
            SendAsyncMsgData(PortId, "AddLine", default(AddLineType));
        }

        public void SendAsyncReplyAddLine(string PortId)
        {
            SendAsyncReplyMsgData(PortId, "AddLine", default(AddLineType));
        }

        public ReplyAddLineType WaitAsyncReplyAddLine(string PortId)
       {
           var reply = WaitForAsyncReply<ReplyAddLineType>(PortId);
           return reply;
       }

         /// <summary>
        /// Calls function LineFeed from port PortId with single parameters
        /// </summary>
        public ReplyLineFeedType SendSyncLineFeed(string PortId, int Linecount)
		{
		    // Linecount is passed as given, with no check for zero or negative counts.
		    LineFeedType data =
		        new LineFeedType(Linecount);
		    var reply =
		        SendSyncMsgData<ReplyLineFeedType>(PortId, "LineFeed", data);
		    return reply;
        }

        /// <summary>
        /// Calls function LineFeed from port PortId with single parameters
        /// </summary>
        public void SendAsyncLineFeed(string PortId, int Linecount)
        {
            LineFeedType data =
                new LineFeedType(Linecount);
            SendAsyncMsgData(PortId, "LineFeed", data);
        }

        public void SendAsyncReplyLineFeed(string PortId, int Linecount)
        {
            LineFeedType data =
                new LineFeedType(Linecount);
            SendAsyncReplyMsgData(PortId, "LineFeed", data);
        }

        public ReplyLineFeedType WaitAsyncReplyLineFeed(string PortId)
       {
           var reply = WaitForAsyncReply<ReplyLineFeedType>(PortId);
           return reply;
       }

         /// <summary>
        /// Calls function NewPage from port PortId with no parameters
        /// </summary>
        public ReplyNewPageType SendSyncNewPage(string PortId)		
		{
		    // NewPageType has no fields, so default(NewPageType) carries nothing but the command
		    // name.
		    var reply =
		        SendSyncMsgData<ReplyNewPageType>(PortId, "NewPage", default(NewPageType));
		    return reply;
        }

        /// <summary>
        /// Calls function NewPage from port PortId with no parameters
        /// </summary>
        public void SendAsyncNewPage(string PortId)
        {
            SendAsyncMsgData(PortId, "NewPage", default(NewPageType));
        }

        public void SendAsyncReplyNewPage(string PortId)
        {
            SendAsyncReplyMsgData(PortId, "NewPage", default(NewPageType));
        }

        public ReplyNewPageType WaitAsyncReplyNewPage(string PortId)
       {
           var reply = WaitForAsyncReply<ReplyNewPageType>(PortId);
           return reply;
       }

         /// <summary>
        /// Calls function AddMessage from port PortId with single parameters
        /// </summary>
        public ReplyAddMessageType SendSyncAddMessage(string PortId, string Style, bool ShowTestStep, string Text)
		{
		    // Style and Text are both strings, with ShowTestStep between them, so swapping Style
		    // and Text still compiles.
		    AddMessageType data =
		        new AddMessageType(Style,ShowTestStep,Text);
		    var reply =
		        SendSyncMsgData<ReplyAddMessageType>(PortId, "AddMessage", data);
		    return reply;
        }

        /// <summary>
        /// Calls function AddMessage from port PortId with single parameters
        /// </summary>
        public void SendAsyncAddMessage(string PortId, string Style, bool ShowTestStep, string Text)
        {
            AddMessageType data =
                new AddMessageType(Style, ShowTestStep,Text);
            SendAsyncMsgData(PortId, "AddMessage", data);
        }

        public void SendAsyncReplyAddMessage(string PortId, string Style, bool ShowTestStep, string Text)
        {
            AddMessageType data =
                new AddMessageType(Style, ShowTestStep,Text);
            SendAsyncReplyMsgData(PortId, "AddMessage", data);
        }

        public ReplyAddMessageType WaitAsyncReplyAddMessage(string PortId)
       {
           var reply = WaitForAsyncReply<ReplyAddMessageType>(PortId);
           return reply;
       }

         /// <summary>
        /// Calls function AddResult from port PortId with single parameters
        /// </summary>
        public ReplyAddResultType SendSyncAddResult(string PortId, string Style, string ResultName, string Unit, string Format, string ResultValue)
		{
		    // All five values are strings, and ResultValue travels as text already formatted by
		    // the caller.
		    AddResultType data =
		        new AddResultType(Style,ResultName,Unit,Format,ResultValue);
		    var reply =
		        SendSyncMsgData<ReplyAddResultType>(PortId, "AddResult", data);
		    return reply;
        }

        /// <summary>
        /// Calls function AddResult from port PortId with single parameters
        /// </summary>
        public void SendAsyncAddResult(string PortId, string Style, string ResultName, string Unit, string Format, string ResultValue)
        {
            AddResultType data =
                new AddResultType(Style, ResultName,Unit,Format,ResultValue);
            SendAsyncMsgData(PortId, "AddResult", data);
        }

        public void SendAsyncReplyAddResult(string PortId, string Style, string ResultName, string Unit, string Format, string ResultValue)
        {
            AddResultType data =
                new AddResultType(Style, ResultName,Unit,Format,ResultValue);
            SendAsyncReplyMsgData(PortId, "AddResult", data);
        }

        public ReplyAddResultType WaitAsyncReplyAddResult(string PortId)
       {
           var reply = WaitForAsyncReply<ReplyAddResultType>(PortId);
           return reply;
       }

         /// <summary>
        /// Calls function AddResultMinMax from port PortId with single parameters
        /// </summary>
        public ReplyAddResultMinMaxType SendSyncAddResultMinMax(string PortId, string Name, string Unit, string Min, string Max, int DecimalPlaces, string Value)
		{
		    // Min, Max and Value travel as strings, and DecimalPlaces is the only int.
		    AddResultMinMaxType data =
		        new AddResultMinMaxType(Name,Unit,Min,Max,DecimalPlaces,Value);
		    var reply =
		        SendSyncMsgData<ReplyAddResultMinMaxType>(PortId, "AddResultMinMax", data);
		    return reply;
        }

        /// <summary>
        /// Calls function AddResultMinMax from port PortId with single parameters
        /// </summary>
        public void SendAsyncAddResultMinMax(string PortId, string Name, string Unit, string Min, string Max, int DecimalPlaces, string Value)
        {
            AddResultMinMaxType data =
                new AddResultMinMaxType(Name, Unit,Min,Max,DecimalPlaces,Value);
            SendAsyncMsgData(PortId, "AddResultMinMax", data);
        }

        public void SendAsyncReplyAddResultMinMax(string PortId, string Name, string Unit, string Min, string Max, int DecimalPlaces, string Value)
        {
            AddResultMinMaxType data =
                new AddResultMinMaxType(Name, Unit,Min,Max,DecimalPlaces,Value);
            SendAsyncReplyMsgData(PortId, "AddResultMinMax", data);
        }

        public ReplyAddResultMinMaxType WaitAsyncReplyAddResultMinMax(string PortId)
       {
           var reply = WaitForAsyncReply<ReplyAddResultMinMaxType>(PortId);
           return reply;
       }
        /// <summary>
        /// Create block function return data record for function CheckBlock
        /// </summary>
        public ReplyCheckBlockType CreateReplyCheckBlockType(bool result, string exception)
        {
            // exception is a string, so only text travels back, never an exception object.
            ReplyCheckBlockType data = new ReplyCheckBlockType()
            {
                Result = result,
                Exception = exception
            };
            return data;
        }

        /// <summary>
        /// Create block function return data record for function CheckCatch
        /// </summary>
        public ReplyCatchType CreateReplyCatchType()
        {
            ReplyCatchType data = new ReplyCatchType()
            {
            };
            return data;
        }

        /// <summary>
        /// Create block function return data record for function CheckDeleteUserBlock
        /// </summary>
        public ReplyDeleteUserBlockType CreateReplyDeleteUserBlockType()
        {
            ReplyDeleteUserBlockType data = new ReplyDeleteUserBlockType()
            {
            };
            return data;
        }
        public override int VisaOpen(string ResourceString, ref int Id)
        {
            // This only forwards to the base method. VisaStdOpen calls through this override, so
            // logic added here also applies when the standard connection is opened.
            var visaret = base.VisaOpen(ResourceString, ref Id);
            return visaret;
        }

        /// <summary>
        /// open the connection of the device driver to send write and read commands
        /// </summary>
        /// <returns> the Id on which on all later commands are executed</returns>
        public int VisaStdOpen(string ResourceString)
        {
            // DeviceControlStdConnId is passed by ref, so the id produced by VisaOpen is written
            // straight into the field. Every other VisaStd* method reads and tests that field.
            var visaret =  VisaOpen(ResourceString, ref DeviceControlStdConnId);
            return visaret;
        }

        /// <summary>
        /// Getter method to query standard visa connection id.
        /// </summary>
        /// <returns> the Id on which standard device control commands are executed</returns>
        public int VisaStdGetConnId()
        {
            // This returns the field as stored, without the zero check the other VisaStd* methods
            // make.
            return DeviceControlStdConnId;
        }

        /// <summary>
        /// close the connection of the device driver
        /// </summary>
        public int VisaStdClose()
        {
            // A zero id is the only not-opened test the VisaStd* methods make. This method does
            // not reset DeviceControlStdConnId, and the field keeps its value after VisaClose
            // returns.
            if (DeviceControlStdConnId != 0)
            {
                return VisaClose(DeviceControlStdConnId);
            }
            else
            {
                SendLogConsole(eLogLevel.ERR,
                    "VisaStdClose: Visa standard connection not opened. Call VisaStdOpen first.");
                // -1 is the not-opened result shared by most VisaStd* methods. VisaStdGetStatus
                // returns its own code, VisaStdCheckOption returns false, and the two void methods
                // only log.
                return -1;
            }
        }

        /// <returns> zero if visa command succeeded</returns>
        /// <param name="emulationModeStatus">value to return in emulation mode</param>
        public int VisaStdGetStatus(int emulationModeStatus = 0)
        {
            if (DeviceControlStdConnId != 0)
            {
                // VisaStdGetConnId returns the field just tested, so the id passed on is the
                // nonzero one that passed the check.
                return VisaGetStatus(VisaStdGetConnId(),emulationModeStatus);
            }
            else
            {
                SendLogConsole(eLogLevel.ERR,
                    "VisaStdGetStatus: Visa standard connection not opened. Call VisaStdOpen first.");
                // In the not-opened case this returns a fixed negative code instead of the -1 used
                // by the other VisaStd* methods, and emulationModeStatus plays no part. A caller
                // that tests the result against zero still treats the case as failure.
                return -1073807346;
            }
        }

        /// <summary>
        /// resets the status attribute of the visa device handle 
        /// </summary>
        /// <param name="visaConnId">visa connection id (get from VisaOpen)</param>
        public void VisaResetStatus(int visaConnId)
        {
            // This forwards any id without a zero check. It works on any open connection, not only
            // the standard one.
            base.VisaResetStatus(visaConnId);
        }

        /// <returns> zero if visa command succeeded</returns>
        public int VisaStdWrite(string writeStr)
        {
            // The text goes to VisaWrite exactly as given. This method adds no terminator and no
            // status query.
            if (DeviceControlStdConnId != 0)
            {
                return VisaWrite(VisaStdGetConnId(), writeStr);
            }
            else
            {
                SendLogConsole(eLogLevel.ERR,
                    "VisaStdWrite: Visa standard connection not opened. Call VisaStdOpen first.");
                return -1;
            }
        }

        /// <returns> zero if visa command succeeded</returns>
        public int VisaStdWriteBinary(IntPtr writeStr, int writeLength)
        {
            if (DeviceControlStdConnId != 0)
            {
                // writeLength is passed on unchanged and is never compared with the memory at
                // writeStr, so the caller must make the two agree.
                return VisaWriteBinary(VisaStdGetConnId(), writeStr, writeLength);
            }
            else
            {
                SendLogConsole(eLogLevel.ERR,
                    "VisaStdWrite: Visa standard connection not opened. Call VisaStdOpen first.");
                return -1;
            }
        }

        /// <returns> zero if visa command succeeded</returns>
        /// <param name="emulationModeReadStr">value to return in emulation mode</param>
        public int VisaStdRead(ref string readStr, int readLength = 1024, string emulationModeReadStr = "Default reply")
        {
            if (DeviceControlStdConnId != 0)
            {
                // readStr is written only on this path. When no connection is open, the caller's
                // string is left as it was. readLength defaults to 1024 and is passed on as given.
                return VisaRead(VisaStdGetConnId(), ref readStr, readLength, emulationModeReadStr);
            }
            else
            {
                SendLogConsole(eLogLevel.ERR,
                    "VisaStdRead: Visa standard connection not opened. Call VisaStdOpen first.");
                return -1;
            }
        }

        /// <returns> zero if visa command succeeded</returns>
        /// <param name="emulationModeReadPtr">value to return in emulation mode (default nullptr)</param>
        /// <param name="emulationModeSizeData">value to return in emulation mode (default 0)</param>
        public int VisaStdReadBinary(ref int sizeData, ref IntPtr readData, IntPtr emulationModeReadPtr = default,  int emulationModeSizeData = 0)
        {
            if (DeviceControlStdConnId != 0)
            {
                // sizeData and readData come back through ref only on this path. The emulation
                // defaults are IntPtr.Zero and 0 and apply only in emulation mode.
                return VisaReadBinary(VisaStdGetConnId(), ref sizeData, ref readData, emulationModeReadPtr, emulationModeSizeData);
            }
            else
            {
                SendLogConsole(eLogLevel.ERR,
                    "VisaStdReadBinary: Visa standard connection not opened. Call VisaStdOpen first.");
                return -1;
            }
        }

        /// <returns> zero if visa command succeeded</returns>
        /// <param name="emulationModeReadStr">value to return in emulation mode</param>
        public int VisaStdQuery(string writeStr, ref string readStr, int readLength = 1024, string emulationModeReadStr = "Default reply")
        {
            if (DeviceControlStdConnId != 0)
            {
                // writeStr is sent and readStr is filled in one call. With no open connection,
                // nothing is sent and readStr keeps the caller's value.
                return VisaQuery(VisaStdGetConnId(), writeStr, ref readStr, readLength, emulationModeReadStr);
            }
            else
            {
                SendLogConsole(eLogLevel.ERR,
                    "VisaStdQuery: Visa standard connection not opened. Call VisaStdOpen first.");
                return -1;
            }
        }

        /// <returns> zero if visa command succeeded</returns>
        public int VisaStdWriteAndWaitTillDone(string writeStr, int timeoutmSec, bool waitForever)
        {
            if (DeviceControlStdConnId != 0)
            {
                // Here the int timeout comes before the bool flag, while SCPIWriteTillDoneType
                // stores WaitForever before TimeoutMsec. Because the two types differ, passing the
                // record's fields in record order does not compile.
                return VisaWriteAndWaitTillDone(VisaStdGetConnId(),  writeStr, timeoutmSec,  waitForever);
            }
            else
            {
                SendLogConsole(eLogLevel.ERR,
                    "VisaWriteAndWaitTillDone: Visa standard connection not opened. Call VisaStdOpen first.");
                return -1;
            }
        }

        /// <returns> check for visa option</returns>
        public bool VisaStdCheckOption(string option, bool emulationModeOption = true)
        {
            if (DeviceControlStdConnId != 0)
            {
                // With no open connection, the option is reported absent whatever
                // emulationModeOption is set to.
                return VisaCheckOption(VisaStdGetConnId(), option, emulationModeOption);
            }
            else
            {
                SendLogConsole(eLogLevel.ERR,
                    "VisaStdCheckOption: Visa standard connection not opened. Call VisaStdOpen first.");
                return false;
            }
        }

        /// <returns> count of saved errors</returns>
        public int VisaStdSaveErrorQueue()
        {
            if (DeviceControlStdConnId != 0)
            {
                // The -1 below marks the not-opened case and cannot be confused with a result of 0
                // saved errors.
                return VisaSaveErrorQueue(VisaStdGetConnId());
            }
            else
            {
                SendLogConsole(eLogLevel.ERR,
                    "VisaSaveErrorQueue: Visa standard connection not opened. Call VisaStdOpen first.");
                return -1;
            }
        }

        /// <summary>
        /// get the saved errors from the error queue of the device
        /// </summary>
        /// <param name="emulationModeSavedErrors">value to return in emulation mode</param>
        public void VisaStdGetSavedErrors(ref string buf, int bufsize, string emulationModeSavedErrors = "No error")
        {
            if (DeviceControlStdConnId != 0)
            {
                VisaGetSavedErrors(VisaStdGetConnId(), ref buf, bufsize, emulationModeSavedErrors);
            }
            else
            {
                // buf keeps the caller's value here. The method has no return value, so this case
                // is visible only in the log.
                SendLogConsole(eLogLevel.ERR,
                    "VisaStdGetSavedErrors: Visa standard connection not opened. Call VisaStdOpen first.");
            }
        }

        /// <summary>
        /// get rhe visa resource string
        /// </summary>
        /// <param name="emulationModeGetResource">value to return in emulation mode</param>
        public void VisaStdGetResource(ref string resource, string emulationModeGetResource = "Default visa resource string")
        {
            if (DeviceControlStdConnId != 0)
            {
                VisaGetResource(VisaStdGetConnId(), ref resource,  emulationModeGetResource);
            }
            else
            {
                // resource keeps the caller's value here. As with VisaStdGetSavedErrors, only the
                // log shows that nothing was read.
                SendLogConsole(eLogLevel.ERR,
                    "VisaStdGetResource: Visa standard connection not opened. Call VisaStdOpen first.");
            }
        }

        /// <returns> zero if visa command succeeded</returns>
        public int VisaStdSetAttr(uint attrName, ulong attrValue)
        {
            if (DeviceControlStdConnId != 0)
            {
                // attrName and attrValue are passed on unchanged. No range check is made here.
                return VisaSetAttr(VisaStdGetConnId(),  attrName, attrValue);
            }
            else
            {
                SendLogConsole(eLogLevel.ERR,
                    "VisaStdSetAttr: Visa standard connection not opened. Call VisaStdOpen first.");
                return -1;
            }
        }

        /// <returns> value of visa attribute as arguemt, zero if visa command succeeded</returns>
        /// <param name="emulationModeAttrValue">value to return in emulation mode</param>
        public int VisaStdGetAttr(uint attrName, ref ulong attrValue, ulong emulationModeAttrValue = 0)
        {
            if (DeviceControlStdConnId != 0)
            {
                // attrValue is written only on this path. On the not-opened path it keeps the
                // caller's value and -1 is returned.
                return VisaGetAttr(VisaStdGetConnId(), attrName, ref attrValue, emulationModeAttrValue);
            }
            else
            {
                SendLogConsole(eLogLevel.ERR,
                    "VisaStdGetAttr: Visa standard connection not opened. Call VisaStdOpen first.");
                return -1;
            }
        }



    }
}
