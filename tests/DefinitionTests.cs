/*
 * Checks the block's VisaStd helpers and its report calls on a block built directly with the same
 * BlockInstanceDllInfo that BlockHost passes, without a recipe. The first test opens the standard
 * connection through Init to an Instrument process on a loopback port, then drives the write,
 * query, binary, option, error queue, resource and attribute helpers against it. The second test
 * calls helpers before any Init and compares the console lines they log. The third test connects a
 * ReportReceiver to BlockOutPort and compares its echoed text and the saved file.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using RohdeSchwarz.QuickStep.Common;
using RohdeSchwarz.QuickStep.Common.FileIO;
using Xunit;

namespace PelviRen.Tests
{
    /// <summary>
    /// The Definition's VisaStd... helpers and report calls on a block created as the host creates it
    /// </summary>
    public class DefinitionTests
    {
        /// <summary>
        /// Same number as eVisaAttribute.VI_ATTR_TMO_VALUE, passed here as a plain uint.
        /// </summary>
        private const uint VI_ATTR_TMO_VALUE = 0x3FFF001A;

        private static B_NR_BS_TransmitterTests NewBlock()
        {
            // BlockTypeName equals the class name, as BlockHost sets it from blockType.Name.
            return new B_NR_BS_TransmitterTests(new BlockInstanceDllInfo { BlockTypeName = "B_NR_BS_TransmitterTests" });
        }

        [Fact]
        public void VisaStdHelpersWorkOnTheOpenStandardConnection()
        {
            // The *OPT? entry supplies the option list that makes K96 found and K10 not found
            // below.
            using (Instrument fsw = new Instrument("*OPT? = K144,K96\n"))
            {
                B_NR_BS_TransmitterTests block = NewBlock();
                block.Init(false, fsw.Resource, null, false);
                string answer = "";

                Assert.Equal(0, block.VisaStdWrite("SYST:DISP:UPD ON"));
                Assert.Equal(0, block.VisaStdQuery("SYST:DISP:UPD?", ref answer));
                // The answer keeps its terminating "\n".
                Assert.Equal("ON\n", answer);
                Assert.Equal(0, block.VisaStdWriteAndWaitTillDone("INIT:IMM", 2000, false));
                // The instrument logs the command with ";*OPC?" appended, which the wait helper
                // sends.
                Assert.True(fsw.Received("INIT:IMM;*OPC?"));

                byte[] command = Encoding.ASCII.GetBytes("*OPC?\n");
                // The command goes in through unmanaged memory, which the test frees right after
                // the write.
                IntPtr buffer = Marshal.AllocHGlobal(command.Length);
                Marshal.Copy(command, 0, buffer, command.Length);
                Assert.Equal(0, block.VisaStdWriteBinary(buffer, command.Length));
                Marshal.FreeHGlobal(buffer);
                int size = 0;
                IntPtr data = IntPtr.Zero;
                // The helper returns a size and an unmanaged pointer that the caller frees; the
                // *OPC? answer reads back as "1\n".
                Assert.Equal(0, block.VisaStdReadBinary(ref size, ref data));
                Assert.Equal("1\n", Marshal.PtrToStringAnsi(data, size));
                Marshal.FreeHGlobal(data);

                Assert.True(block.VisaStdCheckOption("K96"));
                Assert.False(block.VisaStdCheckOption("K10"));

                block.VisaStdWrite("FETC:TAER?;FETC:SUMM:EVM?");
                Assert.Equal(2, block.VisaStdSaveErrorQueue());
                string errors = "";
                block.VisaStdGetSavedErrors(ref errors, 30);
                // With a limit of 30, the saved errors joined by "\n" are cut at 30 characters:
                // the first error is 23 characters plus its newline, which leaves 6 characters of
                // the second.
                Assert.Equal("-113,\"Undefined header\"\n-113,\"", errors);

                string resource = "";
                block.VisaStdGetResource(ref resource);
                Assert.Equal(fsw.Resource, resource);

                ulong timeout = 0;
                Assert.Equal(0, block.VisaStdGetAttr(VI_ATTR_TMO_VALUE, ref timeout));
                // The default timeout is 10000 ms.
                Assert.Equal(10000UL, timeout);
                Assert.Equal(0, block.VisaStdSetAttr(VI_ATTR_TMO_VALUE, 200));
                // At 200 ms, a read with no pending answer fails with VI_ERROR_TMO. The status
                // keeps that value until VisaResetStatus clears it.
                Assert.Equal(-1073807339, block.VisaStdRead(ref answer));
                Assert.Equal(-1073807339, block.VisaStdGetStatus());
                block.VisaResetStatus(block.VisaStdGetConnId());
                Assert.Equal(0, block.VisaStdGetStatus());
            }
        }

        [Fact]
        public void VisaStdHelpersAnswerNotOpenedBeforeInit()
        {
            B_NR_BS_TransmitterTests block = NewBlock();
            StringWriter log = new StringWriter();
            TextWriter console = Console.Out;
            // The console is captured to compare the logged lines; the finally block restores it
            // even when an assert fails.
            Console.SetOut(log);
            string answer = "";
            try
            {
                // Before Init, the write and query helpers return -1, while the status reads
                // VI_ERROR_INV_OBJECT.
                Assert.Equal(-1, block.VisaStdWrite("*RST"));
                Assert.Equal(-1, block.VisaStdQuery("*IDN?", ref answer));
                Assert.Equal(-1073807346, block.VisaStdGetStatus());
                Assert.False(block.VisaStdCheckOption("K96"));
            }
            finally
            {
                Console.SetOut(console);
            }
            // Each call logs one [ERR] line in ReportLogStructureType's format, headed by the
            // helper's name.
            Assert.Equal(string.Join(Environment.NewLine,
                "[ERR] VisaStdWrite: Visa standard connection not opened. Call VisaStdOpen first.",
                "[ERR] VisaStdQuery: Visa standard connection not opened. Call VisaStdOpen first.",
                "[ERR] VisaStdGetStatus: Visa standard connection not opened. Call VisaStdOpen first.",
                "[ERR] VisaStdCheckOption: Visa standard connection not opened. Call VisaStdOpen first.",
                ""), log.ToString());
        }

        [Fact]
        public void ReportCallsReachTheReportReceiverSyncAsyncAndAsyncWithReply()
        {
            B_NR_BS_TransmitterTests block = NewBlock();
            StringWriter report = new StringWriter();
            string path = Path.GetTempFileName();
            // The writer is synchronized because async sends may reach the receiver from another
            // thread.
            block.ConnectPort("BlockOutPort", new ReportReceiver(TextWriter.Synchronized(report)));
            string port = block.B_NR_BS_TransmitterTestsPorts.BlockOutPort;

            block.SendSyncCreateReport(port, "TXT", "gNB 1", "TxReport", "NR BS transmitter tests", "FR1");
            // The expected rows show a table of 2 rows with 3 cells each; it is printed only when
            // a later call other than AddDataRowToTable flushes it.
            block.SendAsyncCreateTable(port, "Table1", 3, 2, "40;30;30");
            // Cells are split at ';' and trimmed, so this fills row 0 from column 0 with three
            // cells.
            block.SendAsyncAddDataRowToTable(port, "Table1", 0, 0, "QS_Table_Cell1", "Parameter; Value; Unit");
            // Row 1 starts at column 1, which leaves column 0 empty and gives the leading " | ".
            block.SendAsyncReplyAddDataRowToTable(port, "Table1", 1, 1, "QS_Table_Cell1", "-10.50;dBm");
            block.WaitAsyncReplyAddDataRowToTable(port);
            // AddLine is the first call that is not AddDataRowToTable, so the table is written
            // before the dashes.
            block.SendAsyncAddLine(port);
            // The value 1.234 with 2 decimal places prints as 1.23.
            block.SendSyncAddResultMinMax(port, "EVM", "%", "0", "8", 2, "1.234");
            block.SendSyncSaveReport(port, "TXT", path);

            string expected = string.Join(Environment.NewLine,
                "=== TxReport (TXT): NR BS transmitter tests - FR1, DUT gNB 1 ===",
                "Parameter | Value | Unit",
                " | -10.50 | dBm",
                new string('-', 60),
                "EVM: 1.23 % (min 0, max 8)",
                "");
            // Only the console copy carries the "Report saved to" line, which is not part of the
            // report text written to the file.
            Assert.Equal(expected + "Report saved to " + path + Environment.NewLine, report.ToString());
            Assert.Equal(expected, File.ReadAllText(path));
            File.Delete(path);
        }
    }
}
