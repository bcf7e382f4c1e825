using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace MIVIREX.Tests
{
    public class StartTests
    {
        [Fact]
        public void StartShowsZeroLogsKeysAndEscapeSavesOnClose()
        {
            Calculator.Start();
            Assert.Equal("0", Calculator.Result());
            Assert.Equal(11, Config.Configure.InputMode);
            Calculator.Press("b70");
            // The private key handler is called through reflection with a null sender, as if
            // Escape had been pressed.
            typeof(Form1).GetMethod("Form1_KeyDown", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(Calculator.Form, new object[] { null, new KeyEventArgs(Keys.Escape) });
            // Escape either disposes or hides the form; the test accepts both.
            Assert.True(Calculator.Form.IsDisposed || !Calculator.Form.Visible);
            string[] log = File.ReadAllLines(Path.Combine(Calculator.Folder, "dordario.log"));
            // The last key pressed, b70, has to be the last line of the key log.
            Assert.Equal("b70", log[log.Length - 1]);
            Assert.True(File.Exists(Path.Combine(Calculator.Folder, "config.xml")));
        }
    }
}
