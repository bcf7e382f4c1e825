/*
 * Tests EQN mode for linear systems with two or three unknowns by driving the calculator with key
 * codes and typed coefficients. Enter starts the program, picks the number of unknowns and types
 * coefficients in row order a, b, c (and d for three unknowns), with = after each one. Label reads
 * the prompt or result name from the line. The tests cover solving and walking through x, y and z,
 * returning to the first prompt, editing coefficients, display formats, degree input, singular
 * systems and the clear menu.
 */
using Xunit;
using MIVIREX.DisplayScreen;

namespace MIVIREX.Tests
{
    /// <summary>EQN with 2 unknowns (MODE x3, 1, 2) and 3 unknowns (MODE x3, 1, 3).</summary>
    public class UnknownTests
    {
        /// <summary>
        /// This is the full text line of the first coefficient prompt, trailing padding included.
        /// Assert.Equal on it also confirms that no value or mark has been added to the line.
        /// </summary>
        const string A1 = "a charS1 hoi blank blank blank blank blank blank blank blank blank";

        /// <summary>Starts the program, enters 2 (b71) or 3 (b72) unknowns and types the coefficients.</summary>
        static void Enter(string unknowns, string coefficients)
        {
            Calculator.Start();
            // The unknowns code is appended to the mode keys, so b71 gives two unknowns and b72
            // gives three, as the summary above says.
            Calculator.Press("b06 b06 b06 b70 " + unknowns);
            Calculator.Type(coefficients);
        }

        /// <summary>
        /// Cuts the line at the first " blank", so only the name before the padding is compared. A
        /// line without that text makes IndexOf return −1, and Substring then throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        static string Label() { return Calculator.Line().Substring(0, Calculator.Line().IndexOf(" blank")); }

        [Fact]
        public void TwoUnknownsSolveAndReturnToA1()
        {
            Calculator.Start();
            Calculator.Press("b06 b06 b06 b70 b71");
            Assert.True(Screen.eqnP.Visible);
            Assert.Equal(A1, Calculator.Line());
            // The system is x + y = 3 and x − y = 1, so x = 2 and y = 1.
            Calculator.Type("1=1=3=1=~1=1=");
            Assert.Equal("x equal", Label());
            Assert.Equal("2", Calculator.Result());
            Calculator.Type("=");
            Assert.Equal("y equal", Label());
            Assert.Equal("1", Calculator.Result());
            // After the last unknown, = returns to the first prompt, which still shows the earlier
            // a1 value of 1.
            Calculator.Type("=");
            Assert.Equal(A1, Calculator.Line());
            Assert.Equal("1", Calculator.Result());
        }

        [Fact]
        public void AngleUnitChangeKeepsPromptAndSolve()
        {
            Enter("b71", "1=1=3=");
            // The unit change comes mid-entry. The a2 prompt and its 0 must stay, and the
            // remaining coefficients still give x = 2, y = 1.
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
            // The system is 3x = 1 and y = 123456, so x = 1/3. Sci 3 shows it as 3.33E-01, and the
            // x10 mark on the output screen is lit.
            Calculator.Type("3=0=1=0=1=123456=");
            Assert.Equal("x equal", Label());
            Assert.True(OutScreen.x10.Visible);
            Assert.Equal("3.33E-01", Calculator.Result());
        }

        [Fact]
        public void NormTwoEngOfACoefficientUnderOne()
        {
            Enter("b71", "");
            Calculator.Press("b06 b06 b06 b06 b06 b72 b71"); // Norm 2
            Calculator.Type("0.5=");
            Calculator.Press("b02 b41");                     // up to a1, ENG
            // Going back to a1 and pressing ENG shows 0.5 as 500E-03, an exponent that is a
            // multiple of 3.
            Assert.Equal("500E-03", Calculator.Result());
        }

        [Fact]
        public void CoefficientsShownInDegrees()
        {
            // a1 is −123456.5, b1 is 1.999999, and c1 is typed with degree marks.
            Enter("b71", "~123456.5=1.999999=1");
            Calculator.Press("b31");                         // 1°0°10.05°
            Calculator.Type("0");
            Calculator.Press("b31");
            Calculator.Type("10.05");
            Calculator.Press("b31");
            Calculator.Type("=");
            Calculator.Press("b02");                         // up to c1
            Assert.Equal("1{161}0{161}10.05", Calculator.Result());
            Calculator.Press("b02 b31");                     // b1 in degrees
            // 1.999999° is 1°59'59.9964", which rounds up to a full 2°.
            Assert.Equal("2{161}0{161}0", Calculator.Result());
            Calculator.Press("b02 b31");                     // a1 in degrees
            // The fraction .5 of a degree is 30 minutes. The expected text has no seconds part
            // after it.
            Assert.Equal("-123456{161}30", Calculator.Result());
        }

        [Fact]
        public void LargeNegativeCoefficientAndTheDegreeKey()
        {
            Enter("b71", "~3");
            Calculator.Press("b82");                         // EXP
            Calculator.Type("9=");
            Calculator.Press("b02");
            Assert.Equal("-3000000000", Calculator.Result());
            // A coefficient of −3E9 has no degree form, so the key leaves it as a decimal.
            Calculator.Press("b31");                         // no degree form: stays decimal
            Assert.Equal("-3000000000", Calculator.Result());
        }

        [Fact]
        public void ThreeUnknownsSolve()
        {
            // The rows are x + y + z = 6, x − y + z = 2 and 2x + y − z = 1, so x = 1, y = 2 and z
            // = 3.
            Enter("b72", "1=1=1=6=1=~1=1=2=2=1=~1=1=");
            Assert.Equal("x equal", Label());
            Assert.Equal("1", Calculator.Result());
            // y = 2 is checked by value only. Its label is not checked here.
            Calculator.Type("=");
            Assert.Equal("2", Calculator.Result());
            Calculator.Type("=");
            Assert.Equal("z equal", Label());
            Assert.Equal("3", Calculator.Result());
        }

        [Fact]
        public void RootsOfANegativeCoefficient()
        {
            Enter("b71", "");
            Calculator.Press("b00 b21");                     // cube root
            Calculator.Type("~8=");
            Calculator.Press("b02");                         // up: back to a1
            Assert.Equal("-2", Calculator.Result());

            Enter("b72", "");
            Calculator.Press("b00 b21");
            Calculator.Type("~8=");
            Calculator.Press("b02");
            Assert.Equal("-2", Calculator.Result());

            // The x-root form with a negative radicand must also give −2 in place of an error.
            Enter("b71", "(~8)");
            Calculator.Press("b00 b23");                     // x-root
            Calculator.Type("3=");
            Calculator.Press("b02");
            Assert.Equal("-2", Calculator.Result());
        }

        [Fact]
        public void OverflowingCoefficientShowsAnError()
        {
            Enter("b71", "");
            // 1E99 x 1E99 x 1E99 x 1E99 =
            Calculator.Press("b70 b82 b52 b52 b63 b70 b82 b52 b52 b63 b70 b82 b52 b52 b63 b70 b82 b52 b52 b84");
            Assert.EndsWith("E R R O R", Calculator.Line());
        }

        [Fact]
        public void PermutationCoefficient()
        {
            Enter("b71", "5");
            Calculator.Press("b00 b63");                     // nPr
            Calculator.Type("2=");
            Calculator.Press("b02");
            Assert.Equal("20", Calculator.Result());

            // The same 5 nPr 2 = 20 is checked with three unknowns, where the coefficient entry is
            // separate.
            Enter("b72", "5");
            Calculator.Press("b00 b63");
            Calculator.Type("2=");
            Calculator.Press("b02");
            Assert.Equal("20", Calculator.Result());
        }

        [Fact]
        public void EqualFractionsWithLargeDenominatorsSubtractToZero()
        {
            Enter("b72", "");
            // Two equal fractions with large denominators must cancel to exactly 0, with no
            // leftover rounding digits.
            Calculator.Press("b70 b20");                     // 1/100000 - 1/100000 =
            Calculator.Type("100000-");
            Calculator.Press("b70 b20");
            Calculator.Type("100000=");
            Calculator.Press("b02");
            Assert.Equal("0", Calculator.Result());
        }

        [Fact]
        public void SingularSystemShowsMathErrorThenAcGoesToA1()
        {
            // The rows (1, 1) and (2, 2) have determinant 1 × 2 − 1 × 2 = 0, so there is no unique
            // solution. In the three-unknown case the first two rows have the same coefficients.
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
            // The three = at the end show x, show y and then return to a1, so the cursor keys
            // start from the first prompt.
            Enter("b71", "1=1=3=1=~1=1===");
            Calculator.Press("b03 b03 b03 b02");
            Assert.Equal("c charS1 hoi", Label());
            Assert.Equal("3", Calculator.Result());
            // c1 becomes 5, and the remaining = keys step through a2, b2 and c2 and solve. x + y =
            // 5 and x − y = 1 give x = 3 and then y = 2.
            Calculator.Type("5====");
            Assert.Equal("3", Calculator.Result());
            Calculator.Type("=");
            Assert.Equal("2", Calculator.Result());
        }

        [Fact]
        public void DelInInsertModeAtTheEndThenTypingKeepsTheOrder()
        {
            Enter("b71", "123");
            // This is the same delete-at-end case as on the SD line: the 4 must be appended after
            // 12, giving 124 in both modes.
            Calculator.Press("b00 b53 b53");                 // INS, DEL
            Calculator.Type("4=");
            Calculator.Press("b00 b53 b02");                 // INS off, up to a1
            Assert.Equal("124", Calculator.Result());

            Enter("b72", "123");
            Calculator.Press("b00 b53 b53");
            Calculator.Type("4=");
            Calculator.Press("b00 b53 b02");
            Assert.Equal("124", Calculator.Result());
        }

        [Fact]
        public void AcAndClearMenu()
        {
            Enter("b71", "1=1=3=");
            Calculator.Type("7");
            // The first AC only drops the 7 being typed into a2. The second returns to a1, which
            // still holds 1.
            Calculator.Press("b54");
            Assert.Equal("a charS2 hoi", Label());
            Assert.Equal("0", Calculator.Result());
            Calculator.Press("b54");
            Assert.Equal(A1, Calculator.Line());
            Assert.Equal("1", Calculator.Result());

            // The clear option chosen by b71 keeps a1 at 1. Memory clear with b70 shows its
            // message, and after AC a1 is 0.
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

        [Fact]
        public void AcInTheClearMenuAfterTheDrgMenuGoesToA1()
        {
            Enter("b71", "2");
            Calculator.Press("b00 b83 b70");                 // DRG menu: Deg mark
            Calculator.Type("=");
            // AC in the clear menu must return to the first prompt even after the angle-unit menu
            // was used on the coefficient.
            Calculator.Press("b00 b06 b54");                 // clear menu, AC
            Assert.Equal(A1, Calculator.Line());

            Enter("b72", "2");
            Calculator.Press("b00 b83 b70");
            Calculator.Type("=");
            Calculator.Press("b00 b06 b54");
            Assert.Equal(A1, Calculator.Line());
        }
    }
}
