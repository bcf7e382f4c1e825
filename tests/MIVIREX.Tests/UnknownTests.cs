using Xunit;
using MIVIREX.DisplayScreen;

namespace MIVIREX.Tests
{
    /// <summary>EQN with 2 unknowns (MODE x3, 1, 2) and 3 unknowns (MODE x3, 1, 3).</summary>
    public class UnknownTests
    {
        const string A1 = "a charS1 hoi blank blank blank blank blank blank blank blank blank";

        /// <summary>Starts the program, enters 2 (b71) or 3 (b72) unknowns and types the coefficients.</summary>
        static void Enter(string unknowns, string coefficients)
        {
            Calculator.Start();
            Calculator.Press("b06 b06 b06 b70 " + unknowns);
            Calculator.Type(coefficients);
        }

        static string Label() { return Calculator.Line().Substring(0, Calculator.Line().IndexOf(" blank")); }

        [Fact]
        public void TwoUnknownsSolveAndReturnToA1()
        {
            Calculator.Start();
            Calculator.Press("b06 b06 b06 b70 b71");
            Assert.True(Screen.eqnP.Visible);
            Assert.Equal(A1, Calculator.Line());
            Calculator.Type("1=1=3=1=~1=1=");
            Assert.Equal("x equal", Label());
            Assert.Equal("2", Calculator.Result());
            Calculator.Type("=");
            Assert.Equal("y equal", Label());
            Assert.Equal("1", Calculator.Result());
            Calculator.Type("=");
            Assert.Equal(A1, Calculator.Line());
            Assert.Equal("1", Calculator.Result());
        }

        [Fact]
        public void AngleUnitChangeKeepsPromptAndSolve()
        {
            Enter("b71", "1=1=3=");
            Calculator.Press("b06 b06 b06 b06 b70");
            Assert.Equal("a charS2 hoi", Label());
            Assert.Equal("0", Calculator.Result());
            Calculator.Type("1=~1=1=");
            Assert.Equal("x equal", Label());
            Assert.Equal("2", Calculator.Result());
            Calculator.Type("=");
            Assert.Equal("1", Calculator.Result());
        }

        [Fact]
        public void SciShowsTheExponentWithItsX10Mark()
        {
            Enter("b71", "");
            Calculator.Press("b06 b06 b06 b06 b06 b71 b72"); // Sci 3
            Calculator.Type("3=0=1=0=1=123456=");
            Assert.Equal("x equal", Label());
            Assert.True(OutScreen.x10.Visible);
            Assert.Equal("3.33E-01", Calculator.Result());
        }

        [Fact]
        public void ThreeUnknownsSolve()
        {
            Enter("b72", "1=1=1=6=1=~1=1=2=2=1=~1=1=");
            Assert.Equal("x equal", Label());
            Assert.Equal("1", Calculator.Result());
            Calculator.Type("=");
            Assert.Equal("2", Calculator.Result());
            Calculator.Type("=");
            Assert.Equal("z equal", Label());
            Assert.Equal("3", Calculator.Result());
        }

        [Fact]
        public void SingularSystemShowsMathErrorThenAcGoesToA1()
        {
            Enter("b71", "1=1=3=2=2=1=");
            Assert.Equal("blank blank M a t h blank E R R O R", Calculator.Line());
            Calculator.Press("b54");
            Assert.Equal(A1, Calculator.Line());
            Assert.Equal("1", Calculator.Result());

            Enter("b72", "1=1=1=6=1=1=1=2=2=1=~1=1=");
            Assert.Equal("blank blank M a t h blank E R R O R", Calculator.Line());
            Calculator.Press("b54");
            Assert.Equal(A1, Calculator.Line());
        }

        [Fact]
        public void EditCoefficientWithUpDownAndSolveAgain()
        {
            Enter("b71", "1=1=3=1=~1=1===");
            Calculator.Press("b03 b03 b03 b02");
            Assert.Equal("c charS1 hoi", Label());
            Assert.Equal("3", Calculator.Result());
            Calculator.Type("5====");
            Assert.Equal("3", Calculator.Result());
            Calculator.Type("=");
            Assert.Equal("2", Calculator.Result());
        }

        [Fact]
        public void AcAndClearMenu()
        {
            Enter("b71", "1=1=3=");
            Calculator.Type("7");
            Calculator.Press("b54");
            Assert.Equal("a charS2 hoi", Label());
            Assert.Equal("0", Calculator.Result());
            Calculator.Press("b54");
            Assert.Equal(A1, Calculator.Line());
            Assert.Equal("1", Calculator.Result());

            Calculator.Press("b00 b06 b71 b84 b54");
            Assert.Equal(A1, Calculator.Line());
            Assert.Equal("1", Calculator.Result());
            Calculator.Press("b00 b06 b70 b84");
            Assert.StartsWith("M e m blank c l e a r", Calculator.Line());
            Calculator.Press("b54");
            Assert.Equal(A1, Calculator.Line());
            Assert.Equal("0", Calculator.Result());

            Enter("b72", "1=1=");
            Calculator.Press("b00 b06 b72 b84 b54");
            Assert.Equal(A1, Calculator.Line());
            Assert.Equal("0", Calculator.Result());
        }
    }
}
