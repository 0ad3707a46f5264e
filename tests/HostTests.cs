using Xunit;

namespace PelviRen.Tests
{
    /// <summary>
    /// The host runs the block: CheckBlock, the recipe's steps, DeleteUserBlock
    /// </summary>
    public class HostTests
    {
        [Fact]
        public void OpenAndResetReplyAfterCheckBlockAnswersTrue()
        {
            string output = Host.Run("Open\nReset   # no instrument needed\n");

            Assert.Equal(new[]
            {
                "[VERBOSE] Executing block function: B_NR_BS_TransmitterTests CheckBlock",
                "Reply CheckBlock: Result=True Exception=\"\"",
                "[VERBOSE] Executing block function: B_NR_BS_TransmitterTests Open",
                "Reply Open:",
                "[VERBOSE] Executing block function: B_NR_BS_TransmitterTests Reset",
                "Reply Reset:",
                "Reply DeleteUserBlock:",
            }, Host.Lines(output, "[VERBOSE]", 7));
        }

        [Fact]
        public void FunctionTheBlockDoesNotProvideLogsItsWarningAndGetsAnEmptyReply()
        {
            string output = Host.Run("Calibrate Level=3\n");

            Assert.Equal(new[]
            {
                "[WARN] BlockFunction 'Calibrate' isn't implemented in Block. 'Calibrate' will not be executed.",
                "Reply Calibrate: \"\"",
            }, Host.Lines(output, "[WARN]", 2));
        }
    }
}
