using MIVIREX.DisplayScreen;
using Xunit;

namespace MIVIREX.Tests
{
    public class MemoryTests
    {
        [Fact]
        public void RegistersAreRestoredAfterClosing()
        {
            Calculator.Start();
            Calculator.Press("b70 b20 b72 b00 b40 b30");     // 1/3 STO A
            Calculator.Press("b50 b00 b40 b31");             // 7 STO B
            Calculator.Stop();
            Calculator.Start(true);
            Calculator.Press("b40 b30 b84");                 // RCL A = (config.xml keeps the fraction)
            Assert.Equal("1|3", Calculator.Result());
            Calculator.Press("b06 b71 b40 b31 b84");         // CMPLX, RCL B =
            Assert.Equal("7", Calculator.Result());
            Calculator.Press("b06 b70 b40 b31 b84");         // back to COMP
            Assert.Equal("7", Calculator.Result());
        }

        [Fact]
        public void StoredValueIsThereInAnotherMode()
        {
            Calculator.Start();
            Calculator.Press("b72 b00 b40 b32 b80 b00 b40 b45 b61 b45"); // 3 STO C, 0 STO M, 5 M+
            Calculator.Press("b06 b71 b40 b32 b84");         // CMPLX: RCL C =
            Assert.Equal("3", Calculator.Result());
            Assert.True(Screen.mStatus.Visible);
            Calculator.Press("b62 b00 b40 b31");             // 6 STO B
            Calculator.Press("b06 b06 b70 b01 b31 b73 b01 b45 b84"); // SD: B + M =
            Assert.Equal("11", Calculator.Result());
            Calculator.Press("b06 b71 b00 b06 b70 b84");     // CMPLX: SHIFT CLR Mcl =
            Calculator.Press("b06 b70 b40 b32 b84");         // COMP: RCL C = (cleared, not seeded back)
            Assert.Equal("0", Calculator.Result());
        }

        [Fact]
        public void BaseShowsWholeNumbersButKeepsTheValue()
        {
            Calculator.Start();
            Calculator.Press("b71 b81 b61 b00 b40 b45");     // 2.5 STO M
            Calculator.Press("b06 b06 b72 b40 b45 b84");     // BASE: RCL M =
            Assert.Equal("2", Calculator.Result());
            Calculator.Press("b06 b70 b40 b45 b84");         // COMP: RCL M =
            Assert.Equal("2.5", Calculator.Result());
        }

        [Fact]
        public void SavedModeIsRestoredAtStart()
        {
            Calculator.Start();
            Calculator.Press("b06 b06 b70");                 // SD
            Calculator.Stop();
            Calculator.Start(true);
            Assert.True(Screen.sdP.Visible);
            Calculator.Press("b70 b45 b71 b45");             // 1 DT 2 DT
            Assert.Equal("2", Calculator.Result());
            Calculator.Press("b06 b06 b71 b05 b72");         // REG quadratic, kept by the type attribute
            Calculator.Stop();
            Calculator.Start(true);
            Assert.True(Screen.regP.Visible);
            Calculator.Press("b00 b71 b05 b05");             // third page of the variables: A B C
            Assert.Contains("cInS", Calculator.Line());
        }
    }
}
