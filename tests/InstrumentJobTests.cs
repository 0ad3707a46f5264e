using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using Xunit;

namespace PelviRen.Tests
{
    /// <summary>
    /// Init, PrintIdentity, Close, Catch and the SCPI functions from the host's recipe against the instrument stand-ins
    /// </summary>
    public class InstrumentJobTests
    {
        [Fact]
        public void InitOpensTheFswAsStandardConnectionAndTheSmwAndLogsItsTiming()
        {
            using (Instrument fsw = new Instrument())
            using (Instrument smw = new Instrument())
            {
                string output = Host.Run(Host.Init(fsw, smw) + "SCPIWrite ScpiCmd=\"INIT:CONT OFF\"\n");

                Assert.Matches(new Regex(@"^\[TIMING\] NR_BS_TransmitterTests_cond Init: \d+\.\d{4} ms\r?$", RegexOptions.Multiline), output);
                Assert.Contains("Reply Init: ReplyMessage=\"Init Okay\"", output);
                Assert.True(smw.Printed("connected"));
                Assert.True(fsw.Received("INIT:CONT OFF"));
                Assert.Empty(smw.Messages);
            }
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void InitOfAnFswOrSmwThatNothingAnswersFailsWithDeviceNotFound(bool smw)
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            string resource = "TCPIP::127.0.0.1::" + ((IPEndPoint)listener.LocalEndpoint).Port + "::SOCKET";
            listener.Stop();

            using (Instrument fsw = new Instrument())
            {
                string output = Host.Run("Init VisaResource=" + (smw ? fsw.Resource + " SMW=" + resource + " useSMW=true" : resource) + "\nOpen\n", 1);

                Assert.Equal(new[]
                {
                    "[ERR] Recipe line 1: Init failed: VISA device not found. Device Init with Resource " + resource + " failed!",
                    "[VERBOSE] CatchFunction for block B_NR_BS_TransmitterTests not implemented yet!",
                    "[NORMAL] Catch: B_NR_BS_TransmitterTests block closed",
                    "Reply Catch:",
                    "Reply DeleteUserBlock:",
                }, Host.Lines(output, "[ERR]", 5));
            }
        }

        [Fact]
        public void PrintIdentityLogsTheFswResource()
        {
            using (Instrument fsw = new Instrument())
            {
                string output = Host.Run(Host.Init(fsw) + "PrintIdentity\n");

                Assert.Contains("[NORMAL] B_NR_BS_TransmitterTests(IP: Resource: " + fsw.Resource + ")", output);
            }
        }

        [Fact]
        public void CloseClosesTheSmwAndTheFsw()
        {
            using (Instrument fsw = new Instrument())
            using (Instrument smw = new Instrument())
            {
                Host.Run(Host.Init(fsw, smw) + "Close\n");

                Assert.True(smw.Printed("closed"));
                Assert.True(fsw.Printed("closed"));
            }
        }

        [Fact]
        public void CatchClosesTheFswAfterAStepThatFails()
        {
            using (Instrument fsw = new Instrument())
            {
                string output = Host.Run(Host.Init(fsw) + "SCPIQuery scpiCommand=*IDN? resultType=Numeric\nClose\n", 1);

                Assert.Contains("[NORMAL] Catch: B_NR_BS_TransmitterTests block closed", output);
                Assert.True(fsw.Printed("closed"));
                Assert.DoesNotContain("Reply Close:", output);
            }
        }

        [Fact]
        public void ScpiWriteStoresASettingThatScpiQueryAnswersAsStringNumericAndBoolean()
        {
            using (Instrument fsw = new Instrument("FETC:SUMM:EVM? = 1.25\n"))
            {
                string output = Host.Run(Host.Init(fsw)
                    + "SCPIWrite ScpiCmd=\"FREQ:CENT 3500MHZ\"\n"
                    + "SCPIQuery scpiCommand=FREQ:CENT?\n"
                    + "SCPIQuery scpiCommand=FETC:SUMM:EVM? resultType=Numeric\n"
                    + "SCPIQuery scpiCommand=*OPC? resultType=Boolean Timeout=2000\n");

                Assert.Equal(new[] { "Reply SCPIWrite: Reply=0" }, Host.Lines(output, "Reply SCPIWrite", 1));
                Assert.Equal(new[] { "[NORMAL] SCPI Query: Command FETC:SUMM:EVM? with result 1.25", "Reply SCPIQuery: reply=\"1.25\"" }, Host.Lines(output, "[NORMAL] SCPI Query: Command FETC", 2));
                Assert.Contains("Reply SCPIQuery: reply=\"3500MHZ\\n\"", output);
                Assert.Contains("Reply SCPIQuery: reply=\"True\"", output);
            }
        }

        [Fact]
        public void ScpiWriteTillDoneWaitsForOperationComplete()
        {
            using (Instrument fsw = new Instrument())
            {
                string output = Host.Run(Host.Init(fsw) + "SCPIWriteTillDone ScpiCmd=INIT:IMM TimeoutMsec=2000\n");

                Assert.True(fsw.Received("INIT:IMM;*OPC?"));
                Assert.Contains("Reply SCPIWriteTillDone: Reply=0", output);
            }
        }

        [Fact]
        public void ScpiReadReadsTheAnswerToAQuerySentByScpiWrite()
        {
            using (Instrument fsw = new Instrument("SYST:ERR:COUN? = 0\n"))
            {
                string output = Host.Run(Host.Init(fsw) + "SCPIWrite ScpiCmd=SYST:ERR:COUN?\nSCPIRead\n");

                Assert.Contains("Reply SCPIRead: reply=\"0\\n\"", output);
            }
        }

        [Theory]
        [InlineData("SCPIQuery scpiCommand=FETC:TAER? Timeout=300", "SCPIQuery failed: SCPI Query FETC:TAER? failed.")]
        [InlineData("SCPIRead Timeout=300", "SCPIRead failed: SCPI Read failed.")]
        public void QueryOrReadThatGetsNoAnswerEndsInItsBlockException(string step, string failure)
        {
            using (Instrument fsw = new Instrument())
            {
                string output = Host.Run(Host.Init(fsw) + step + "\n", 1);

                Assert.Contains("[ERR] Recipe line 2: " + failure, output);
            }
        }
    }
}
