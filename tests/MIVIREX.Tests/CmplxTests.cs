using MIVIREX.DisplayScreen;
using Xunit;

namespace MIVIREX.Tests
{
    public class CmplxTests
    {
        const string Shift = "b00 ", Equal = "b84 ", I = "b41 ";

        /// <summary>Starts the program and enters CMPLX through the first MODE page.</summary>
        static void StartCmplx()
        {
            Calculator.Start();
            Calculator.Press("b06 b71");
            Assert.True(Screen.cmplxP.Visible);
        }

        /// <summary>Shows the other part of the last result (SHIFT =).</summary>
        static string Other()
        {
            Calculator.Press(Shift + Equal);
            return Calculator.Result();
        }

        static bool ErrorShown()
        {
            return Calculator.Line().Replace(" ", "").Contains("ERROR");
        }

        [Fact]
        public void ArithmeticTogglesRealAndImaginary()
        {
            StartCmplx();
            Calculator.Press("b42 b71 b73 b72 " + I + "b43 b73 b42 b60 b74 b61 " + I + "b43 " + Equal);
            Assert.Equal("6", Calculator.Result());
            Assert.True(OutScreen.riP.Visible);
            Assert.Equal("-2", Other());
            Assert.True(OutScreen.iP.Visible);
            Assert.Equal("6", Other());
        }

        [Fact]
        public void AbsArgConjg()
        {
            StartCmplx();
            Calculator.Press(Shift + "b43 b42 b72 b73 b60 " + I + "b43 " + Equal);
            Assert.Equal("5", Calculator.Result());
            Calculator.Press(Shift + "b42 b42 b70 b73 " + I + "b43 " + Equal);
            Assert.Equal("45", Calculator.Result());
            Calculator.Press(Shift + "b44 b42 b71 b73 b72 " + I + "b43 " + Equal);
            Assert.Equal("2", Calculator.Result());
            Assert.Equal("-3", Other());
        }

        [Fact]
        public void ArgOfAPurelyImaginaryNumberIsAQuarterTurn()
        {
            StartCmplx();
            Calculator.Press(Shift + "b42 b42 b71 " + I + "b43 " + Equal);
            Assert.Equal("90", Calculator.Result());
            Calculator.Press("b71 " + I + Shift + "b73 " + Equal);
            Assert.Equal("2", Calculator.Result());
            Assert.Equal("90", Other());
        }

        [Fact]
        public void ArgOfANegativeRealPartAddsAHalfTurnInTheAngleUnit()
        {
            StartCmplx();
            Calculator.Press("b06 b06 b06 b06 b71");
            Assert.Equal(2, Config.Configure.Mode);
            Calculator.Press(Shift + "b42 b42 b30 b70 b73 " + I + "b43 " + Equal);
            Assert.Equal("2.35619449", Calculator.Result());
            Calculator.Press("b06 b06 b06 b06 b72");
            Assert.Equal(3, Config.Configure.Mode);
            Calculator.Press(Shift + "b42 b42 b30 b70 b73 " + I + "b43 " + Equal);
            Assert.Equal("150", Calculator.Result());
        }

        [Fact]
        public void ToPolarAndToRectangular()
        {
            StartCmplx();
            Calculator.Press("b42 b70 b73 " + I + "b43 " + Shift + "b73 " + Equal);
            Assert.Equal("1.414213562", Calculator.Result());
            Assert.Equal("45", Other());
            Assert.True(OutScreen.angleP.Visible);
            Calculator.Press("b71 " + Shift + "b30 b62 b80 " + Shift + "b74 " + Equal);
            Assert.Equal("1", Calculator.Result());
            Assert.Equal("1.732050808", Other());
            Assert.True(OutScreen.iP.Visible);
        }

        [Fact]
        public void AngleEntry()
        {
            StartCmplx();
            Calculator.Press("b71 " + Shift + "b30 b72 b80 " + Equal);
            Assert.Equal("1.732050808", Calculator.Result());
            Assert.Equal("1", Other());
        }

        [Fact]
        public void CosineIsZeroAtAnOddQuarterTurn()
        {
            StartCmplx();
            Calculator.Press("b34 b52 b80 " + Equal);
            Assert.Equal("0", Calculator.Result());
            // 2 angle 90 is 2i: a zero real part shows the imaginary part alone.
            Calculator.Press("b71 " + Shift + "b30 b52 b80 " + Equal);
            Assert.Equal("2", Calculator.Result());
            Assert.True(OutScreen.iP.Visible);
            Assert.False(OutScreen.riP.Visible);
        }

        [Fact]
        public void StoreAndRecall()
        {
            StartCmplx();
            Calculator.Press("b71 b73 b72 " + I + Shift + "b40 b30");
            Calculator.Press("b40 b30");
            Assert.Equal("2", Calculator.Result());
            Calculator.Press("b01 b30 b73 b70 " + Equal);
            Assert.Equal("3", Calculator.Result());
            Assert.Equal("3", Other());
            Calculator.Press("b80 " + Shift + "b40 b45 b61 b45 b71 " + Shift + "b45 b40 b45");
            Assert.Equal("3", Calculator.Result());
            Assert.True(Screen.mStatus.Visible);
        }

        [Fact]
        public void HistoryReplaysResults()
        {
            StartCmplx();
            Calculator.Type("2*3=");
            Calculator.Press("b70 b73 " + I + Equal);
            Calculator.Press("b02");
            Assert.Equal("6", Calculator.Result());
            Calculator.Press("b02");
            Assert.Equal("6", Calculator.Result());
            Calculator.Press("b03");
            Assert.Equal("1", Calculator.Result());
            Assert.Equal("1", Other());
        }

        [Fact]
        public void ErrorsShowAMessageAndReturnToTheLine()
        {
            StartCmplx();
            Calculator.Type("1/0=");
            Assert.True(ErrorShown());
            Calculator.Press("b05 b53");
            Calculator.Type("1=");
            Assert.Equal("1", Calculator.Result());
            Calculator.Type("2+)=");
            Assert.True(ErrorShown());
            Calculator.Press("b04 b53");
            Calculator.Type("3=");
            Assert.Equal("5", Calculator.Result());
            Calculator.Press(Shift + "b30 b72 b80 " + Equal);
            Assert.True(ErrorShown());
            Calculator.Press("b54 b70 b73 " + I + Shift + "b73 b73 b70 " + Equal);
            Assert.True(ErrorShown());
        }
    }
}
