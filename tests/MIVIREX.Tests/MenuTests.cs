using MIVIREX.Config;
using MIVIREX.DisplayScreen;
using MIVIREX.LCD;
using Xunit;
using Screen = MIVIREX.DisplayScreen.Screen;

namespace MIVIREX.Tests
{
    public class MenuTests
    {
        /// <summary>
        /// Setup is five MODE presses. Disp is six presses and then 1.
        /// </summary>
        const string Mode = "b06 ", Setup = "b06 b06 b06 b06 b06 ", Disp = "b06 b06 b06 b06 b06 b06 b70 ";

        [Fact]
        public void ModePagesReachEveryModeAndComeBackToComp()
        {
            Calculator.Start();
            Calculator.Type("1+2=");
            // The first MODE page. Two more presses reach the EQN page, and AC leaves the menus in
            // COMP.
            Calculator.Press(Mode);
            Assert.Equal("C O M P blank C M P L X blank blank", Calculator.Line());
            Calculator.Press(Mode + Mode);
            Assert.Equal("E Q N blank M A T blank V C T blank", Calculator.Line());
            Calculator.Press("b54");
            Assert.Equal(11, Configure.InputMode);
            Assert.Equal("0", Calculator.Result());

            // Each entry holds the keys from the first MODE press, the InputMode they set, and the
            // mark that must light.
            var modes = new (string keys, int code, LCDPictureBox mark)[]
            {
                ("b06 b71", 12, Screen.cmplxP), ("b06 b06 b70", 21, Screen.sdP),
                ("b06 b06 b71 b70", 220, Screen.regP), ("b06 b06 b71 b71", 221, Screen.regP),
                ("b06 b06 b71 b72", 222, Screen.regP), ("b06 b06 b71 b05 b70", 223, Screen.regP),
                ("b06 b06 b71 b05 b71", 224, Screen.regP), ("b06 b06 b71 b05 b72", 225, Screen.regP),
                ("b06 b06 b72", 23, null), ("b06 b06 b06 b70 b71", 312, Screen.eqnP),
                ("b06 b06 b06 b70 b72", 313, Screen.eqnP), ("b06 b06 b06 b70 b05 b71", 322, Screen.eqnP),
                ("b06 b06 b06 b70 b05 b72", 323, Screen.eqnP), ("b06 b06 b06 b71", 33, Screen.matP),
                ("b06 b06 b06 b72", 34, Screen.vctP),
            };
            foreach (var m in modes)
            {
                Calculator.Press(m.keys);
                Assert.Equal(m.code, Configure.InputMode);
                // BASE-N has no mode mark: it shows the base letter d beside the result.
                if (m.mark != null) Assert.True(m.mark.Visible, m.code + " mark");
                else Assert.Equal(149, OutScreen.arrayExp[0].Image);
                // After every mode, MODE 1 must return to COMP, hide that mode's mark, and let
                // COMP evaluate 1+2.
                Calculator.Press("b06 b70");
                Assert.Equal(11, Configure.InputMode);
                if (m.mark != null) Assert.False(m.mark.Visible, m.code + " mark after COMP");
                Calculator.Type("1+2=");
                Assert.Equal("3", Calculator.Result());
            }
        }

        [Fact]
        public void AngleUnitChangesTrigResult()
        {
            Calculator.Start();
            // sin 30 gives 0.5 in Deg and −0.988031624 in Rad (30 radians). sin 50 in Gra (45°)
            // gives 0.707106781.
            Calculator.Press("b33 b72 b80 b84");
            Assert.Equal("0.5", Calculator.Result());
            Calculator.Press("b06 b06 b06 b06 b71 b33 b72 b80 b84");
            Assert.Equal("-0.988031624", Calculator.Result());
            Calculator.Press("b06 b06 b06 b06 b72 b33 b61 b80 b84");
            Assert.Equal("0.707106781", Calculator.Result());
            Calculator.Press("b06 b06 b06 b06 b70 b33 b72 b80 b84");
            Assert.Equal("0.5", Calculator.Result());
        }

        [Fact]
        public void FixSciNormChangeHowAResultIsShown()
        {
            Calculator.Start();
            Calculator.Type("1/3=");
            // Fix 3 reformats the 1/3 already shown as 0.333, without retyping.
            Calculator.Press(Setup + "b70 b72");
            Assert.Equal("0.333", Calculator.Result());
            Assert.True(Screen.fixP.Visible);
            // Sci 4 keeps four significant digits: 3.333E-01.
            Calculator.Press(Setup + "b71 b60");
            Calculator.Type("1/3=");
            Assert.Equal("3.333E-01", Calculator.Result());
            Assert.True(Screen.sciP.Visible);
            // Norm 1 writes 1/1000 as 1E-03, and Norm 2 rewrites it as 0.001. Neither the Fix mark
            // nor the Sci mark stays lit.
            Calculator.Press(Setup + "b72 b70");
            Calculator.Type("1/1000=");
            Assert.Equal("1E-03", Calculator.Result());
            Calculator.Press(Setup + "b72 b71");
            Assert.Equal("0.001", Calculator.Result());
            Assert.False(Screen.fixP.Visible || Screen.sciP.Visible);
        }

        [Fact]
        public void DispPagesSetEngComplexFractionAndDecimalMark()
        {
            Calculator.Start();
            Calculator.Press(Disp + "b70");
            // Eng writes 12345 as 12.345 with the kilo prefix.
            Calculator.Type("12345=");
            Assert.Equal("12.345", Calculator.Result());
            Assert.EndsWith("kilo", Calculator.Line());
            Calculator.Press(Disp + "b71");
            Assert.Equal("12345", Calculator.Result());
            Assert.False(Screen.engP.Visible);

            // COMP goes from the Eng page to the fraction page, then to the decimal mark page.
            Calculator.Press(Disp + "b05 b71 b72 b20 b71 b84");
            // 3 ab/c 2 stays 3|2 in d/c form. The ab/c form shows the same value as 1|1|2.
            Assert.Equal("3|2", Calculator.Result());
            Calculator.Press(Disp + "b05 b70");
            Assert.Equal("1|1|2", Calculator.Result());
            Calculator.Type("2.5=");
            Calculator.Press(Disp + "b05 b05 b71");
            // The decimal mark choice changes the glyph in arrayRm[1].
            Assert.Equal(189, OutScreen.arrayRm[1].Image);
            Calculator.Press(Disp + "b05 b05 b70");
            Assert.Equal("2.5", Calculator.Result());

            // CMPLX has the complex display page between them.
            Calculator.Press("b06 b71 b70 b73 b41 b84");
            // A result with real part 1 has modulus √2 = 1.414213562 in r∠θ form.
            Assert.Equal("1", Calculator.Result());
            Calculator.Press(Disp + "b05 b71");
            Assert.Equal("1.414213562", Calculator.Result());
            Assert.True(Screen.rthP.Visible);
            Calculator.Press(Disp + "b05 b70");
            Assert.Equal("1", Calculator.Result());
            Assert.False(Screen.rthP.Visible);
        }

        [Fact]
        public void RegQuadraticSumPagesWriteSigmaXCubeAndFourth()
        {
            Calculator.Start();
            Calculator.Press("b06 b06 b71 b05 b72 b00 b70 b05 b05 b70 b00 b70 b05 b05 b72");
            // Two picks from the REG quadratic sum pages go onto one line: Σx³, then Σx⁴.
            Assert.StartsWith("sigma x cube sigma x Mu4 blank", Calculator.Line());
        }
    }
}
