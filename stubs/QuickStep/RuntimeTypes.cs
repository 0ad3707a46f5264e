// Stand-in for the QuickStep runtime's shared types: log and result enumerations, VISA codes,
// the block's instance information, its exception, its port interface and the runtime's reply structs.
namespace RohdeSchwarz.QuickStep.Abstraction.Enumerations
{
    /// <summary>
    /// Level of a log line
    /// </summary>
    public enum eLogLevel
    {
        VERBOSE,
        NORMAL,
        WARN,
        ERR,
        ALWAYS
    }

    /// <summary>
    /// Colour of a log line (plain text output ignores it)
    /// </summary>
    public enum eLogColor
    {
        Green,
        Orange,
        Blue
    }

    /// <summary>
    /// Result file that a logged result belongs to
    /// </summary>
    public enum eResultFileType
    {
        TIMING
    }
}

namespace RohdeSchwarz.QuickStep.Abstraction.Enumerations.ModelEnumerations
{
    /// <summary>
    /// How a message is handed on to the receiver of a port
    /// </summary>
    public enum eMessageMode
    {
        Sync,
        Async,
        AsyncReply
    }
}

namespace RohdeSchwarz.QuickStep.Abstraction.TemporaryInstrumentControlEnums
{
    /// <summary>
    /// VISA status codes
    /// </summary>
    public enum eVisaStatus
    {
        VI_SUCCESS = 0,
        VI_ERROR_INV_OBJECT = -1073807346,
        VI_ERROR_RSRC_NFOUND = -1073807343,
        VI_ERROR_TMO = -1073807339,
        VI_ERROR_NSUP_ATTR = -1073807331,
        VI_ERROR_IO = -1073807298
    }
}

namespace RohdeSchwarz.QuickStep.Common.Enumerations
{
    /// <summary>
    /// VISA attributes
    /// </summary>
    public enum eVisaAttribute : uint
    {
        VI_ATTR_TMO_VALUE = 0x3FFF001A
    }
}

namespace RohdeSchwarz.QuickStep.Abstraction.Model
{
    /// <summary>
    /// Whatever the host connects to an out port of a block
    /// </summary>
    public interface IPortReceiver
    {
        /// <summary>
        /// Handles one call of a required function and returns its reply (or null)
        /// </summary>
        object Receive(string functionName, object data);
    }
}

namespace RohdeSchwarz.QuickStep.Abstraction.Runtime
{
    /// <summary>
    /// Customer runtime that a block may execute
    /// </summary>
    public interface ICustomerRuntime
    {
    }
}

namespace RohdeSchwarz.QuickStep.Common
{
    /// <summary>
    /// Information of the block instance that the host creates
    /// </summary>
    public class BlockInstanceDllInfo
    {
        public string BlockTypeName;
    }
}

namespace RohdeSchwarz.QuickStep.Common.Exception
{
    /// <summary>
    /// Exception a block throws to fail its block function
    /// </summary>
    public class BlockException : System.Exception
    {
        public BlockException(string message) : base(message)
        {
        }
    }
}

namespace RohdeSchwarz.QuickStep.Common.Structs
{
    using RohdeSchwarz.QuickStep.Abstraction.Enumerations;

    /// <summary>
    /// Reply of function CheckBlock
    /// </summary>
    public struct ReplyCheckBlockType
    {
        public bool Result;
        public string Exception;
    }

    /// <summary>
    /// Reply of function Catch
    /// </summary>
    public struct ReplyCatchType
    {
    }

    /// <summary>
    /// Reply of function DeleteUserBlock
    /// </summary>
    public struct ReplyDeleteUserBlockType
    {
    }

    /// <summary>
    /// One line of the console log
    /// </summary>
    public struct ReportLogStructureType
    {
        public eLogLevel Level;
        public string Text;

        public override string ToString()
        {
            return "[" + Level + "] " + Text;
        }
    }
}
