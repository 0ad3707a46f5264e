using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using RohdeSchwarz.QuickStep.Abstraction.Runtime;
using RohdeSchwarz.QuickStep.Common.Structs;
using RohdeSchwarz.QuickStep.RuntimeHelper;
using ReplyDeleteUserBlockType = RohdeSchwarz.QuickStep.Common.Structs.ReplyDeleteUserBlockType;
using ReportLogStructureType = RohdeSchwarz.QuickStep.Common.Structs.ReportLogStructureType;

namespace PelviRen
{
    /// <summary>
    /// Input data of block function Init, copied from the instance that Data holds
    /// </summary>
    public struct InitType
    {
        /// <summary>
        /// Field names and order must match the record the sender boxes. The cast in the
        /// constructor accepts only this exact type.
        /// </summary>
        public bool ForceScpi;
        public string VisaResource;
        public string SMW;
        public bool useSMW;

        public InitType(IntPtr Data)
        {
            // Data must be a GCHandle pointer whose target is a boxed InitType. The cast unboxes,
            // so this struct is a copy, and changes made to it never reach the sender's instance.
            // A target of any other type throws InvalidCastException, even one with the same
            // fields. A null target throws NullReferenceException, and IntPtr.Zero makes
            // GCHandle.FromIntPtr throw. Nothing here frees the handle.
            this = (InitType)GCHandle.FromIntPtr(Data).Target;
        }
    }

    /// <summary>
    /// Input data of block function PrintIdentity, copied from the instance that Data holds
    /// </summary>
    public struct PrintIdentityType
    {
        public PrintIdentityType(IntPtr Data)
        {
            // The struct has no fields, but the cast still requires the handle's target to be a
            // boxed PrintIdentityType.
            this = (PrintIdentityType)GCHandle.FromIntPtr(Data).Target;
        }
    }

    /// <summary>
    /// Input data of block function Open, copied from the instance that Data holds
    /// </summary>
    public struct OpenType
    {
        public OpenType(IntPtr Data)
        {
            // The struct is empty, yet a handle to any other type still throws on the cast.
            this = (OpenType)GCHandle.FromIntPtr(Data).Target;
        }
    }

    /// <summary>
    /// Input data of block function Close, copied from the instance that Data holds
    /// </summary>
    public struct CloseType
    {
        public CloseType(IntPtr Data)
        {
            this = (CloseType)GCHandle.FromIntPtr(Data).Target;
        }
    }

    /// <summary>
    /// Input data of block function Reset, copied from the instance that Data holds
    /// </summary>
    public struct ResetType
    {
        public ResetType(IntPtr Data)
        {
            this = (ResetType)GCHandle.FromIntPtr(Data).Target;
        }
    }

    /// <summary>
    /// Input data of block function SCPIRead, copied from the instance that Data holds
    /// </summary>
    public struct SCPIReadType
    {
        public bool writeToResults;
        public string resultType;
        public int decimalPlaces;
        public string resultHeader;
        public string resultUnit;
        /// <summary>
        /// The field is nullable, and CreateSCPIReadType never sets it. It is null unless the
        /// sender's boxed record carries a value.
        /// </summary>
        public int? Timeout;

        public SCPIReadType(IntPtr Data)
        {
            this = (SCPIReadType)GCHandle.FromIntPtr(Data).Target;
        }
    }

    /// <summary>
    /// Input data of block function SCPIWrite, copied from the instance that Data holds
    /// </summary>
    public struct SCPIWriteType
    {
        public string ScpiCmd;

        public SCPIWriteType(IntPtr Data)
        {
            this = (SCPIWriteType)GCHandle.FromIntPtr(Data).Target;
        }
    }

    /// <summary>
    /// Input data of block function SCPIQuery, copied from the instance that Data holds
    /// </summary>
    public struct SCPIQueryType
    {
        public string scpiCommand;
        public bool writeToResults;
        public string resultType;
        public int decimalPlaces;
        public string resultHeader;
        public string resultUnit;
        /// <summary>
        /// It is nullable for the same reason as in SCPIReadType. Only a boxed record from the
        /// sender can bring a value.
        /// </summary>
        public int? Timeout;

        public SCPIQueryType(IntPtr Data)
        {
            this = (SCPIQueryType)GCHandle.FromIntPtr(Data).Target;
        }
    }

    /// <summary>
    /// Input data of block function SCPIWriteTillDone, copied from the instance that Data holds
    /// </summary>
    public struct SCPIWriteTillDoneType
    {
        public string ScpiCmd;
        public bool WaitForever;
        public int TimeoutMsec;

        public SCPIWriteTillDoneType(IntPtr Data)
        {
            this = (SCPIWriteTillDoneType)GCHandle.FromIntPtr(Data).Target;
        }
    }

    /// <summary>
    /// Input data of block function Basics, copied from the instance that Data holds
    /// </summary>
    public struct BasicsType
    {
        /// <summary>
        /// The field order here matches CreateBasicsType. Adding a field means updating both the
        /// factory and the forwarding overload, or the new field stays at its default.
        /// </summary>
        public bool Reset;
        public bool ExtRef;
        public double Frequency;
        public double RefLev;
        public int Deployment;
        public int ChannelBW;
        public int TM;
        public int SCS;
        public int Duplex;
        public double Attenuation;
        public double AttenuationSMW;
        public int BSType;
        public bool useGateForTdd;
        public double gateLength;

        public BasicsType(IntPtr Data)
        {
            this = (BasicsType)GCHandle.FromIntPtr(Data).Target;
        }
    }

    /// <summary>
    /// Input data of block function Tx_6_2_OutputPower, copied from the instance that Data holds
    /// </summary>
    public struct Tx_6_2_OutputPowerType
    {
        public bool DCIgnore;

        public Tx_6_2_OutputPowerType(IntPtr Data)
        {
            this = (Tx_6_2_OutputPowerType)GCHandle.FromIntPtr(Data).Target;
        }
    }

    /// <summary>
    /// Input data of block function Tx_6_3_3_PowerDynamicRange, copied from the instance that Data holds
    /// </summary>
    public struct Tx_6_3_3_PowerDynamicRangeType
    {
        public bool supports256QAM;
        public bool powerbackkoff;

        public Tx_6_3_3_PowerDynamicRangeType(IntPtr Data)
        {
            this = (Tx_6_3_3_PowerDynamicRangeType)GCHandle.FromIntPtr(Data).Target;
        }
    }

    /// <summary>
    /// Input data of block function Tx_6_4_TransmitOnOff, copied from the instance that Data holds
    /// </summary>
    public struct Tx_6_4_TransmitOnOffType
    {
        public bool NoisCanc;

        public Tx_6_4_TransmitOnOffType(IntPtr Data)
        {
            this = (Tx_6_4_TransmitOnOffType)GCHandle.FromIntPtr(Data).Target;
        }
    }

    /// <summary>
    /// Input data of block function Tx_6_5_23_FreqErr_ModQual, copied from the instance that Data holds
    /// </summary>
    public struct Tx_6_5_23_FreqErr_ModQualType
    {
        public bool DCIgnore;

        public Tx_6_5_23_FreqErr_ModQualType(IntPtr Data)
        {
            this = (Tx_6_5_23_FreqErr_ModQualType)GCHandle.FromIntPtr(Data).Target;
        }
    }

    /// <summary>
    /// Input data of block function Tx_6_5_4_TimeAlign, copied from the instance that Data holds
    /// </summary>
    public struct Tx_6_5_4_TimeAlignType
    {
        public int Layers;

        public Tx_6_5_4_TimeAlignType(IntPtr Data)
        {
            this = (Tx_6_5_4_TimeAlignType)GCHandle.FromIntPtr(Data).Target;
        }
    }

    /// <summary>
    /// Input data of block function Tx_6_6_2_OccupiedBW, copied from the instance that Data holds
    /// </summary>
    public struct Tx_6_6_2_OccupiedBWType
    {
        public Tx_6_6_2_OccupiedBWType(IntPtr Data)
        {
            // The struct has no fields, so only the type check in the cast has any effect.
            this = (Tx_6_6_2_OccupiedBWType)GCHandle.FromIntPtr(Data).Target;
        }
    }

    /// <summary>
    /// Input data of block function Tx_6_6_3_ACLR, copied from the instance that Data holds
    /// </summary>
    public struct Tx_6_6_3_ACLRType
    {
        public bool NoiseCancel;
        public int AdjChann;

        public Tx_6_6_3_ACLRType(IntPtr Data)
        {
            this = (Tx_6_6_3_ACLRType)GCHandle.FromIntPtr(Data).Target;
        }
    }

    /// <summary>
    /// Input data of block function Tx_6_6_4_UnwantedEmissions, copied from the instance that Data holds
    /// </summary>
    public struct Tx_6_6_4_UnwantedEmissionsType
    {
        public int Category;

        public Tx_6_6_4_UnwantedEmissionsType(IntPtr Data)
        {
            this = (Tx_6_6_4_UnwantedEmissionsType)GCHandle.FromIntPtr(Data).Target;
        }
    }

    /// <summary>
    /// Input data of block function Tx_6_6_5_SpuriousEmissions, copied from the instance that Data holds
    /// </summary>
    public struct Tx_6_6_5_SpuriousEmissionsType
    {
        public int Category;

        public Tx_6_6_5_SpuriousEmissionsType(IntPtr Data)
        {
            this = (Tx_6_6_5_SpuriousEmissionsType)GCHandle.FromIntPtr(Data).Target;
        }
    }

    /// <summary>
    /// Input data of block function Tx_6_7_TxIntermod, copied from the instance that Data holds
    /// </summary>
    public struct Tx_6_7_TxIntermodType
    {
        public int BW_Interferer;
        public int Offset;
        public int Category;

        public Tx_6_7_TxIntermodType(IntPtr Data)
        {
            this = (Tx_6_7_TxIntermodType)GCHandle.FromIntPtr(Data).Target;
        }
    }

    /// <summary>
    /// Input data of block function Tx_DemoSMW, copied from the instance that Data holds
    /// </summary>
    public struct Tx_DemoSMWType
    {
        public int RFpath;
        public bool MIMO;
        public string SMW;
        public double setPower;

        public Tx_DemoSMWType(IntPtr Data)
        {
            this = (Tx_DemoSMWType)GCHandle.FromIntPtr(Data).Target;
        }
    }

    /// <summary>
    /// Reply data of block function Init
    /// </summary>
    public struct ReplyInitType
    {
        /// <summary>
        /// It stays null unless a handler sets it, and the default Init handler leaves it null.
        /// </summary>
        public string ReplyMessage;    }

    /// <summary>
    /// Reply data of block function PrintIdentity
    /// </summary>
    public struct ReplyPrintIdentityType
    {
    }

    /// <summary>
    /// Reply data of block function Open
    /// </summary>
    public struct ReplyOpenType
    {
    }

    /// <summary>
    /// Reply data of block function Close
    /// </summary>
    public struct ReplyCloseType
    {
    }

    /// <summary>
    /// Reply data of block function Reset
    /// </summary>
    public struct ReplyResetType
    {
    }

    /// <summary>
    /// Reply data of block function SCPIRead
    /// </summary>
    public struct ReplySCPIReadType
    {
        public string reply;    }

    /// <summary>
    /// Reply data of block function SCPIWrite
    /// </summary>
    public struct ReplySCPIWriteType
    {
        /// <summary>
        /// This is an int, unlike the string reply of SCPIRead and SCPIQuery.
        /// </summary>
        public int Reply;    }

    /// <summary>
    /// Reply data of block function SCPIQuery
    /// </summary>
    public struct ReplySCPIQueryType
    {
        public string reply;    }

    /// <summary>
    /// Reply data of block function SCPIWriteTillDone
    /// </summary>
    public struct ReplySCPIWriteTillDoneType
    {
        public int Reply;    }

    /// <summary>
    /// Reply data of block function Basics
    /// </summary>
    public struct ReplyBasicsType
    {
    }

    /// <summary>
    /// Reply data of block function Tx_6_2_OutputPower
    /// </summary>
    public struct ReplyTx_6_2_OutputPowerType
    {
        /// <summary>
        /// All three are double and default to 0 in a record no handler has filled.
        /// </summary>
        public double Power;
        public double EVM;
        public double FreqErr;    }

    /// <summary>
    /// Reply data of block function Tx_6_3_3_PowerDynamicRange
    /// </summary>
    public struct ReplyTx_6_3_3_PowerDynamicRangeType
    {
    }

    /// <summary>
    /// Reply data of block function Tx_6_4_TransmitOnOff
    /// </summary>
    public struct ReplyTx_6_4_TransmitOnOffType
    {
        /// <summary>
        /// Each count field mirrors the Length of the array after it.
        /// CreateReplyTx_6_4_TransmitOnOffType keeps them equal, but setting the fields directly
        /// does not.
        /// </summary>
        public int OffPowerCount;
        public double[] OffPower;
        public int TransPeriodCount;
        public double[] TransPeriod;    }

    /// <summary>
    /// Reply data of block function Tx_6_5_23_FreqErr_ModQual
    /// </summary>
    public struct ReplyTx_6_5_23_FreqErr_ModQualType
    {
        public double FreqErr;
        public double EVM;
        public double Power;    }

    /// <summary>
    /// Reply data of block function Tx_6_5_4_TimeAlign
    /// </summary>
    public struct ReplyTx_6_5_4_TimeAlignType
    {
        public int TimeErrorCount;
        /// <summary>
        /// TimeErrorCount and TimeError must agree. A default record has count 0 and a null array.
        /// </summary>
        public double[] TimeError;    }

    /// <summary>
    /// Reply data of block function Tx_6_6_2_OccupiedBW
    /// </summary>
    public struct ReplyTx_6_6_2_OccupiedBWType
    {
        public double OccupiedBW;    }

    /// <summary>
    /// Reply data of block function Tx_6_6_3_ACLR
    /// </summary>
    public struct ReplyTx_6_6_3_ACLRType
    {
        public int ACLRResultCount;
        /// <summary>
        /// ACLRResultCount tracks ACLRResult.Length only when set through
        /// CreateReplyTx_6_6_3_ACLRType.
        /// </summary>
        public double[] ACLRResult;    }

    /// <summary>
    /// Reply data of block function Tx_6_6_4_UnwantedEmissions
    /// </summary>
    public struct ReplyTx_6_6_4_UnwantedEmissionsType
    {
        /// <summary>
        /// There are four parallel pairs of count and array, and each count belongs to the array
        /// that follows it.
        /// </summary>
        public int FreqStartCount;
        public double[] FreqStart;
        public int FreqStopCount;
        public double[] FreqStop;
        public int RBWCount;
        public double[] RBW;
        public int LevelCount;
        public double[] Level;    }

    /// <summary>
    /// Reply data of block function Tx_6_6_5_SpuriousEmissions
    /// </summary>
    public struct ReplyTx_6_6_5_SpuriousEmissionsType
    {
        public int FreqStartCount;
        public double[] FreqStart;
        public int FreqStopCount;
        public double[] FreqStop;
        public int RBWCount;
        public double[] RBW;
        public int LevelCount;
        public double[] Level;    }

    /// <summary>
    /// Reply data of block function Tx_6_7_TxIntermod
    /// </summary>
    public struct ReplyTx_6_7_TxIntermodType
    {
        /// <summary>
        /// There are nine pairs of count and array. Each count is set from its own array by
        /// CreateReplyTx_6_7_TxIntermodType.
        /// </summary>
        public int ACLRCount;
        public double[] ACLR;
        public int SEMStartFreqCount;
        public double[] SEMStartFreq;
        public int SEMStopFreqCount;
        public double[] SEMStopFreq;
        public int SEMRBWCount;
        public double[] SEMRBW;
        public int SEMPowCount;
        public double[] SEMPow;
        public int SpurStartFreqCount;
        public double[] SpurStartFreq;
        public int SpurStopFreqCount;
        public double[] SpurStopFreq;
        public int SpurRPWCount;
        public double[] SpurRPW;
        public int SpurPowCount;
        public double[] SpurPow;    }

    /// <summary>
    /// Reply data of block function Tx_DemoSMW
    /// </summary>
    public struct ReplyTx_DemoSMWType
    {
    }

    /// <summary>
    /// Data of required report function AddDataRowToTable
    /// </summary>
    public struct AddDataRowToTableType
    {
        public string TableId;
        public int Column;
        public int Row;
        public string Style;
        public string Data;

        /// <summary>
        /// Parameter names equal the field names, so this. is what selects the field. Without it
        /// each parameter would be assigned to itself and the field would stay at its default.
        /// </summary>
        public AddDataRowToTableType(string TableId, int Column, int Row, string Style, string Data)
        {
            this.TableId = TableId;
            this.Column = Column;
            this.Row = Row;
            this.Style = Style;
            this.Data = Data;
        }
    }

    /// <summary>
    /// Reply data of required report function AddDataRowToTable
    /// </summary>
    public struct ReplyAddDataRowToTableType
    {
    }

    /// <summary>
    /// Data of required report function CreateReport
    /// </summary>
    public struct CreateReportType
    {
        public string Type;
        public string DutName;
        public string ReportName;
        public string Title;
        public string Subtitle;

        /// <summary>
        /// As in AddDataRowToTableType, this. separates the fields from the same-named parameters.
        /// </summary>
        public CreateReportType(string Type, string DutName, string ReportName, string Title, string Subtitle)
        {
            this.Type = Type;
            this.DutName = DutName;
            this.ReportName = ReportName;
            this.Title = Title;
            this.Subtitle = Subtitle;
        }
    }

    /// <summary>
    /// Reply data of required report function CreateReport
    /// </summary>
    public struct ReplyCreateReportType
    {
    }

    /// <summary>
    /// Data of required report function SaveReport
    /// </summary>
    public struct SaveReportType
    {
        public string ReportType;
        public string ReportPath;

        public SaveReportType(string ReportType, string ReportPath)
        {
            this.ReportType = ReportType;
            this.ReportPath = ReportPath;
        }
    }

    /// <summary>
    /// Reply data of required report function SaveReport
    /// </summary>
    public struct ReplySaveReportType
    {
    }

    /// <summary>
    /// Data of required report function CreateTable
    /// </summary>
    public struct CreateTableType
    {
        public string TableId;
        public int ColumnCount;
        public int RowCount;
        public string ColumnWidth;

        public CreateTableType(string TableId, int ColumnCount, int RowCount, string ColumnWidth)
        {
            this.TableId = TableId;
            this.ColumnCount = ColumnCount;
            this.RowCount = RowCount;
            this.ColumnWidth = ColumnWidth;
        }
    }

    /// <summary>
    /// Reply data of required report function CreateTable
    /// </summary>
    public struct ReplyCreateTableType
    {
    }

    /// <summary>
    /// Data of required report function AddLine
    /// </summary>
    public struct AddLineType
    {
    }

    /// <summary>
    /// Reply data of required report function AddLine
    /// </summary>
    public struct ReplyAddLineType
    {
    }

    /// <summary>
    /// Data of required report function LineFeed
    /// </summary>
    public struct LineFeedType
    {
        public int Linecount;

        public LineFeedType(int Linecount)
        {
            // this. picks the field over the Linecount parameter of the same name.
            this.Linecount = Linecount;
        }
    }

    /// <summary>
    /// Reply data of required report function LineFeed
    /// </summary>
    public struct ReplyLineFeedType
    {
    }

    /// <summary>
    /// Data of required report function NewPage
    /// </summary>
    public struct NewPageType
    {
    }

    /// <summary>
    /// Reply data of required report function NewPage
    /// </summary>
    public struct ReplyNewPageType
    {
    }

    /// <summary>
    /// Data of required report function AddMessage
    /// </summary>
    public struct AddMessageType
    {
        public string Style;
        public bool ShowTestStep;
        public string Text;

        public AddMessageType(string Style, bool ShowTestStep, string Text)
        {
            this.Style = Style;
            this.ShowTestStep = ShowTestStep;
            this.Text = Text;
        }
    }

    /// <summary>
    /// Reply data of required report function AddMessage
    /// </summary>
    public struct ReplyAddMessageType
    {
    }

    /// <summary>
    /// Data of required report function AddResult
    /// </summary>
    public struct AddResultType
    {
        public string Style;
        public string ResultName;
        public string Unit;
        public string Format;
        public string ResultValue;

        public AddResultType(string Style, string ResultName, string Unit, string Format, string ResultValue)
        {
            this.Style = Style;
            this.ResultName = ResultName;
            this.Unit = Unit;
            this.Format = Format;
            this.ResultValue = ResultValue;
        }
    }

    /// <summary>
    /// Reply data of required report function AddResult
    /// </summary>
    public struct ReplyAddResultType
    {
    }

    /// <summary>
    /// Data of required report function AddResultMinMax
    /// </summary>
    public struct AddResultMinMaxType
    {
        public string Name;
        public string Unit;
        public string Min;
        public string Max;
        public int DecimalPlaces;
        public string Value;

        public AddResultMinMaxType(string Name, string Unit, string Min, string Max, int DecimalPlaces, string Value)
        {
            this.Name = Name;
            this.Unit = Unit;
            this.Min = Min;
            this.Max = Max;
            this.DecimalPlaces = DecimalPlaces;
            this.Value = Value;
        }
    }

    /// <summary>
    /// Reply data of required report function AddResultMinMax
    /// </summary>
    public struct ReplyAddResultMinMaxType
    {
    }

    /// <summary>
    /// Ports of block B_NR_BS_TransmitterTests
    /// </summary>
    public struct B_NR_BS_TransmitterTestsPortsType
    {
        /// <summary>
        /// Each string holds a port name. The values set in B_NR_BS_TransmitterTestsPorts are the
        /// names themselves.
        /// </summary>
        public string BlockInPort;
        public string BlockOutPort;    }

    /// <summary>
    /// Functions that block B_NR_BS_TransmitterTests provides
    /// </summary>
    public struct B_NR_BS_TransmitterTestsProvidedFunctionsType
    {
        /// <summary>
        /// There is one string per provided function, each holding the function's own name.
        /// ReceiveMessageUserCallback matches Command against the same strings.
        /// </summary>
        public string Init;
        public string PrintIdentity;
        public string Open;
        public string Close;
        public string Reset;
        public string SCPIRead;
        public string SCPIWrite;
        public string SCPIQuery;
        public string SCPIWriteTillDone;
        public string Basics;
        public string Tx_6_2_OutputPower;
        public string Tx_6_3_3_PowerDynamicRange;
        public string Tx_6_4_TransmitOnOff;
        public string Tx_6_5_23_FreqErr_ModQual;
        public string Tx_6_5_4_TimeAlign;
        public string Tx_6_6_2_OccupiedBW;
        public string Tx_6_6_3_ACLR;
        public string Tx_6_6_4_UnwantedEmissions;
        public string Tx_6_6_5_SpuriousEmissions;
        public string Tx_6_7_TxIntermod;
        public string Tx_DemoSMW;    }

    /// <summary>
    /// Functions that block B_NR_BS_TransmitterTests requires
    /// </summary>
    public struct B_NR_BS_TransmitterTestsRequiredFunctionsType
    {
        /// <summary>
        /// Each string names a required function. The SendSync and SendAsync methods pass these
        /// same names as their command strings.
        /// </summary>
        public string AddDataRowToTable;
        public string CreateReport;
        public string SaveReport;
        public string CreateTable;
        public string AddLine;
        public string LineFeed;
        public string NewPage;
        public string AddMessage;
        public string AddResult;
        public string AddResultMinMax;    }
}
