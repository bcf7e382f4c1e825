using System.IO;
using Xunit;

namespace MIVIREX.Tests
{
    public class StartTests
    {
        [Fact]
        public void StartShowsZeroLogsKeysAndSavesOnClose()
        {
            Calculator.Start();
            Assert.Equal("0", Calculator.Result());
            Calculator.Press("b70");
            Calculator.Stop();
            string[] log = File.ReadAllLines(Path.Combine(Calculator.Folder, "dordario.log"));
            Assert.Equal("b70", log[log.Length - 1]);
            Assert.True(File.Exists(Path.Combine(Calculator.Folder, "config.xml")));
        }
    }
}
