/*
 * xUnit tests that drive the calculator in EQN degree 2 and degree 3 through key codes and typed
 * text, then check the prompt line and the shown value after each step. Each test begins with
 * Enter, which calls Calculator.Start and then walks the menus to the chosen degree. Coefficients
 * are typed as value-and-equals pairs, with '~' typing the minus sign. After the last coefficient
 * the display moves to the roots, and one more '=' past the last root returns to coefficient a
 * with its old value. Shows pairs the two checks used almost everywhere.
 */
using MIVIREX.Config;
using MIVIREX.DisplayScreen;
using Xunit;

namespace MIVIREX.Tests
{
    public class DegreeTests
    {
        /// <summary>Starts the program and enters EQN Degree 2 (b71, 322) or Degree 3 (b72, 323).</summary>
        static void Enter(string degree)
        {
            // Enter restarts every time, so tests that loop over both degrees begin each pass from
            // the screen Start leaves rather than from the previous pass.
            Calculator.Start();
            Calculator.Press("b06 b06 b06 b70 b05 " + degree);
        }

        /// <summary>Asserts the prompt or root label on the input line and the value shown.</summary>
        static void Shows(string label, string value)
        {
            // The trailing space makes the label match whole tokens, so a label such as "x equal"
            // cannot pass on a line whose next token only begins the same way.
            Assert.StartsWith(label + " ", Calculator.Line());
            Assert.Equal(value, Calculator.Result());
        }

        [Fact]
        public void QuadraticTwoRealRoots()
        {
            Enter("b71");
            // The summary pairs b71 with 322, so this confirms the menu path reached Degree 2
            // before any coefficient is typed.
            Assert.Equal(322, Configure.InputMode);
            Shows("a hoi", "0");
            // Coefficients a=1, b=-3, c=2 give x² - 3x + 2 = (x - 2)(x - 1), and the roots are
            // shown larger first: 2, then 1.
            Calculator.Type("1=~3=2=");
            Shows("x charS1 equal", "2");
            // With two real roots riP stays hidden; the complex-root test below expects it shown.
            Assert.False(OutScreen.riP.Visible);
            Calculator.Type("=");
            Shows("x charS2 equal", "1");
            Calculator.Type("=");
            // One '=' after the last root goes back to a, which still holds the 1 typed earlier.
            Shows("a hoi", "1");
        }

        [Fact]
        public void QuadraticDoubleRootShowsOneX()
        {
            Enter("b71");
            // x² - 2x + 1 has the double root 1, so the label has no index and a single '='
            // returns to a.
            Calculator.Type("1=~2=1=");
            Shows("x equal", "1");
            Calculator.Type("=");
            Shows("a hoi", "1");
        }

        [Fact]
        public void QuadraticComplexRootsToggleRealImaginary()
        {
            Enter("b71");
            // x² + x + 1 has discriminant 1 - 4 = -3, so the roots are -0.5 ± (√3/2)i, with √3/2
            // shown as 0.866025403.
            Calculator.Type("1=1=1=");
            Shows("x charS1 equal", "-0.5");
            Assert.True(OutScreen.riP.Visible);
            // SHIFT then b84 switches the shown root between its real and imaginary parts;
            // pressing it again switches back.
            Calculator.Press("b00 b84");
            Assert.Equal("0.866025403", Calculator.Result());
            Assert.True(OutScreen.iP.Visible);
            Calculator.Press("b00 b84");
            Assert.Equal("-0.5", Calculator.Result());
            Assert.False(OutScreen.iP.Visible);
            Calculator.Type("=");
            // On x2 the toggle shows the conjugate's imaginary part, -0.866025403.
            Calculator.Press("b00 b84");
            Shows("x charS2 equal", "-0.866025403");
        }

        [Fact]
        public void QuadraticWithZeroLeadingCoefficientIsMathError()
        {
            Enter("b71");
            // With a = 0 the equation is not quadratic, so a Math ERROR appears before any root is
            // shown.
            Calculator.Type("0=1=1=");
            Assert.Contains("M a t h blank E R R O R", Calculator.Line());
            // AC (b54) leaves the error and goes back to a, which holds the 0 that was typed.
            Calculator.Press("b54");
            Shows("a hoi", "0");
        }

        [Fact]
        public void CubicOneRealAndTwoComplexRoots()
        {
            Enter("b72");
            Assert.Equal(323, Configure.InputMode);
            // a=1, b=0, c=0, d=-1 gives x³ - 1, with the real root 1 and the complex pair -0.5 ±
            // 0.866025403i.
            Calculator.Type("1=0=0=~1=");
            Shows("x charS1 equal", "1");
            Calculator.Type("=");
            Shows("x charS2 equal", "-0.5");
            Calculator.Press("b00 b84");
            Assert.Equal("0.866025403", Calculator.Result());
            Calculator.Type("=");
            Calculator.Press("b00 b84");
            Shows("x charS3 equal", "-0.866025403");
            Assert.True(OutScreen.iP.Visible);
        }

        [Fact]
        public void CubicThreeRealRootsWithANegativeQ()
        {
            Enter("b72");
            // x³ - 7x² + 14x - 8 = (x - 1)(x - 2)(x - 4); the asserts fix the shown order at 4, 1,
            // 2.
            Calculator.Type("1=~7=14=~8=");
            Shows("x charS1 equal", "4");
            Calculator.Type("=");
            Shows("x charS2 equal", "1");
            Calculator.Type("=");
            Shows("x charS3 equal", "2");
        }

        [Fact]
        public void CubicRootsAreTheSameInEveryAngleUnit()
        {
            Enter("b72");
            // b7 plus (unit - 1) picks b70, b71 and b72 on the angle page, which set Mode to 1, 2
            // and 3; the roots of (x - 1)(x - 2)(x - 3) must come out as 1, 3, 2 in each unit.
            for (int unit = 1; unit <= 3; unit++)
            {
                Calculator.Press("b06 b06 b06 b06 b7" + (unit - 1));
                Assert.Equal(unit, Configure.Mode);
                Calculator.Type("1=~6=11=~6=");
                Shows("x charS1 equal", "1");
                Calculator.Type("=");
                Shows("x charS2 equal", "3");
                Calculator.Type("=");
                Shows("x charS3 equal", "2");
                Calculator.Type("=");
                // The final '=' returns to a, so the next pass types its coefficients over the old
                // ones.
                Shows("a hoi", "1");
            }
        }

        [Fact]
        public void EditingAndClearingCoefficients()
        {
            Enter("b71");
            Calculator.Type("1=~3=2=");
            Calculator.Press("b54");
            Shows("a hoi", "1");
            Calculator.Press("b03");
            // Down (b03) from a, after AC, steps to b and shows its stored -3.
            Shows("b hoi", "-3");
            // Typing -1 and '=' replaces b and moves on to c, so the equation becomes x² - x + 2.
            Calculator.Type("~1=");
            Shows("c hoi", "2");
            // Up twice reaches a, and the 7 typed there is thrown away by AC, so a stays 1.
            Calculator.Press("b02 b02 b50 b54");
            Shows("a hoi", "1");
            Calculator.Type("===");
            // x² - x + 2 has discriminant 1 - 8 = -7, so the first root has real part 0.5.
            Shows("x charS1 equal", "0.5");
            // SHIFT CLR with its third option and '=' resets the coefficients, so a shows 0 after
            // AC.
            Calculator.Press("b00 b06 b72 b84 b54");
            Shows("a hoi", "0");
            // After the clear screen has gone, no EQN handler may take COMP's keys.
            Calculator.Press("b06 b70");
            Calculator.Type("1+2=");
            Shows("char1 add char2", "3");
        }

        [Fact]
        public void EditingAndClearingCubicCoefficients()
        {
            Enter("b72");
            Calculator.Type("1=~6=11=~6=");
            Calculator.Press("b54 b03");
            Shows("b hoi", "-6");
            Calculator.Type("~7=");
            Shows("c hoi", "11");
            // Up to b, then 7 and AC: the unfinished entry is dropped and b keeps the -7 set just
            // before.
            Calculator.Press("b02 b50 b54");
            Shows("b hoi", "-7");
            // SHIFT CLR with its first option shows the memory-clear message, and after AC every
            // coefficient reads 0, as a and c show.
            Calculator.Press("b00 b06 b70 b84");
            Assert.StartsWith("M e m blank c l e a r", Calculator.Line());
            Calculator.Press("b54");
            Shows("a hoi", "0");
            Calculator.Press("b03 b03");
            Shows("c hoi", "0");
        }

        [Fact]
        public void CubeRootOfANegativeCoefficient()
        {
            // Both degrees are checked, degree 3 first, because each degree is handled apart.
            foreach (string degree in new[] { "b72", "b71" })
            {
                Enter(degree);
                Calculator.Press("b00 b21");                   // cube root
                Calculator.Type("~8=");
                // '=' stores the value and moves on to b, so up (b02) is needed to see a again;
                // the cube root of -8 is -2.
                Calculator.Press("b02");
                Shows("a hoi", "-2");
            }
        }

        [Fact]
        public void PermutationInACoefficient()
        {
            foreach (string degree in new[] { "b72", "b71" })
            {
                Enter(degree);
                Calculator.Press("b61 b00 b63 b71 b84");       // 5 nPr 2 =
                Calculator.Press("b02");
                // 5 nPr 2 = 5 × 4 = 20, stored as a.
                Shows("a hoi", "20");
            }
        }

        [Fact]
        public void CubicCoefficientInThePolarSetting()
        {
            Enter("b72");
            Calculator.Press("b06 b06 b06 b06 b06 b06 b70 b05 b71"); // r<theta
            Calculator.Type("~5=");
            Calculator.Press("b02");
            // A real coefficient leaves riP hidden even with the r∠θ setting on.
            Shows("a hoi", "-5");
            Assert.False(OutScreen.riP.Visible);
            Calculator.Press("b70 b31 b72 b80 b31 b84 b02");  // 1°30° =
            Assert.Equal(161, OutScreen.arrayR[4].Image);      // 1°30°0, not 1|1|2
        }

        [Fact]
        public void LargeNegativeCoefficientAndEngInNormTwo()
        {
            foreach (string degree in new[] { "b72", "b71" })
            {
                Enter(degree);
                // Up (b02) returns to a after '=' so its stored value, a number wider than nine
                // digits, can be checked in full.
                Calculator.Type("~3000000000=");
                Calculator.Press("b02");
                Shows("a hoi", "-3000000000");
                Calculator.Press("b06 b06 b06 b06 b06 b72 b71"); // Norm 2
                Calculator.Type("0.5=");
                Calculator.Press("b02 b41");                   // back to a, ENG
                Assert.StartsWith("a hoi ", Calculator.Line());
            }
            // Only the last pass, degree 2, is checked here: 0.5 shown in ENG is 500E-03.
            Assert.Equal("500E-03", Calculator.Result());
        }

        [Fact]
        public void OverflowInACoefficientIsAnError()
        {
            foreach (string degree in new[] { "b72", "b71" })
            {
                Enter(degree);
                Calculator.Type("1");
                Calculator.Press("b82");                       // E
                Calculator.Type("99");
                Calculator.Press("b23");                       // ^
                // 1E99 raised to the 4th is 1E396, past the range, so the entry line shows an
                // error.
                Calculator.Type("4=");
                Assert.Contains("E R R O R", Calculator.Line());
            }
        }

        [Fact]
        public void DeleteAtTheEndInInsertMode()
        {
            foreach (string degree in new[] { "b72", "b71" })
            {
                Enter(degree);
                Calculator.Type("123");
                // With insert on and the cursor at the end, DEL removes the 3, so typing 4 makes
                // 124.
                Calculator.Press("b00 b53 b53");               // INS, DEL
                Calculator.Type("4=");
                Calculator.Press("b00 b53 b02");               // INS off, back to a
                Shows("a hoi", "124");
            }
        }
    }
}
