using System.Diagnostics.CodeAnalysis;
using RohdeSchwarz.QuickStep.Abstraction.Runtime;
using RohdeSchwarz.QuickStep.Common.Structs;
using RohdeSchwarz.QuickStep.RuntimeHelper;
using ReplyDeleteUserBlockType = RohdeSchwarz.QuickStep.Common.Structs.ReplyDeleteUserBlockType;
using ReportLogStructureType = RohdeSchwarz.QuickStep.Common.Structs.ReportLogStructureType;

namespace PelviRen
{
}
