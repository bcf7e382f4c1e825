/*
 * xUnit tests that drive REG mode through key codes and typed text, one fact per job followed by
 * the error paths, and check the result field and the input line. StartReg restarts the program,
 * walks to the REG type page and enters each data pair with DT. Value presses a key sequence and
 * parses the shown result as a double for the numeric asserts. Line3 holds points on y = 2x + 1
 * and Square3 points on y = x², so the expected sums and coefficients can be worked by hand.
 * Several tests loop over Lin and Quad to check that both types share the same editing and display
 * behaviour.
 */
using Xunit;
using Screen = MIVIREX.DisplayScreen.Screen;

namespace MIVIREX.Tests
{
    /// <summary>REG mode (MODE MODE 2, then the type) and REG quadratic: one test per job, then error paths.</summary>
    public class RegTests
    {
        /// <summary>
        /// Messages are compared as the line's token text, one token per character with "blank" for
        /// a space.
        /// </summary>
        const string SyntaxError = "S y n t a x blank E R R O R";
        const string MathError = "blank blank M a t h blank E R R O R";
        /// <summary>
        /// Points on y = 2x + 1: x sums to 6, y to 15, and A = 1, B = 2.
        /// </summary>
        static readonly string[] Line3 = { "1,3", "2,5", "3,7" };
        static readonly string[] Square3 = { "1,1", "2,4", "3,9" };

        /// <summary>
        /// Starts the program, picks the type on the REG pages (b70 Lin, b71 Log, b72 Exp,
        /// b05 b70 Pwr, b05 b71 Inv, b05 b72 Quad) and stores each "x,y" with DT.
        /// </summary>
        static void StartReg(string type, params string[] data)
        {
            Calculator.Start();
            // MODE MODE 2 opens the REG type page, and the type keys pick the regression before
            // any data is entered.
            Calculator.Press("b06 b06 b71 " + type);
            foreach (string xy in data)
            {
                Calculator.Type(xy);
                // DT (b45) adds the pair just typed; the shown result becomes the count n.
                Calculator.Press("b45");
            }
        }

        static double Value(string keys)
        {
            Calculator.Press(keys);
            // Asserts that use Value expect a number in the result field, not an error message.
            return double.Parse(Calculator.Result());
        }

        [Fact]
        public void DataEntryXCommaYWithDt()
        {
            StartReg("b70");
            Assert.True(Screen.regP.Visible);
            Assert.Equal("0", Calculator.Result());
            Calculator.Type("1,3");
            Calculator.Press("b45");
            // After DT the line reads "n equal" and the result is the count of pairs, here 1.
            Assert.StartsWith("n equal", Calculator.Line());
            Assert.Equal("1", Calculator.Result());
            Calculator.Type("2,5");
            Calculator.Press("b45");
            Assert.Equal("2", Calculator.Result());
            Calculator.Press("b00 b70 b05 b72 b84");         // sum xy =
            // Σxy = 1·3 + 2·5 = 13.
            Assert.Equal("13", Calculator.Result());
        }

        [Fact]
        public void DataViewShowsAndEditsAPair()
        {
            StartReg("b70", Line3);
            // AC, then down, opens the data view at x1 of the first pair.
            Calculator.Press("b54 b03");                     // AC, down: x1=
            Assert.StartsWith("x char1 equal", Calculator.Line());
            Assert.Equal("1", Calculator.Result());
            Calculator.Press("b03");                         // y1=
            Assert.StartsWith("y char1 equal", Calculator.Line());
            Assert.Equal("3", Calculator.Result());
            // '=' replaces y1 with 4, so Σy becomes 4 + 5 + 7 = 16.
            Calculator.Type("4=");
            Assert.Equal("4", Calculator.Result());
            Calculator.Press("b54 b00 b70 b05 b71 b84");     // AC leaves; sum y =
            Assert.Equal("16", Calculator.Result());
        }

        [Fact]
        public void DownKeepsALineTypedWithTheCursorAtItsStartInRegAndQuadratic()
        {
            foreach (string type in new[] { "b70", "b05 b72" })
            {
                StartReg(type, Line3);
                Calculator.Type("123");
                // A line typed with its cursor moved to the start is not left by down; '=' still
                // evaluates it to 123.
                Calculator.Press("b04 b04 b04 b03 b84");     // left to the start, down, =
                Assert.Equal("123", Calculator.Result());
                Calculator.Press("b54 b03");                 // AC, down: x1=
                Calculator.Type("4");
                // Typing 4 in the data view, moving left and down, then '=' stores it as x1, so Σx
                // goes from 6 to 4 + 2 + 3 = 9.
                Calculator.Press("b04 b03 b84 b54");         // left, down, =, AC
                Assert.Equal(9, Value("b00 b70 b71 b84"));   // sum x
            }
        }

        [Fact]
        public void ALineTakesNoKeyPast79AndNprIsAPermutation()
        {
            StartReg("b70");
            // Of 80 keys only 79 ones are taken, giving 1.111111111E+78 in ten significant digits;
            // had the 2 been kept the value would differ.
            Calculator.Type(new string('1', 79) + "2=");     // the 80th key is dropped
            Assert.Equal("1.111111111E+78", Calculator.Result());
            Calculator.Press("b61 b00 b63 b71 b84");         // 5 nPr 2 =
            // 5 nPr 2 = 20, a permutation, not a combination (10).
            Assert.Equal("20", Calculator.Result());
        }

        [Fact]
        public void DelAtTheEndInInsertModeInRegAndQuadratic()
        {
            foreach (string type in new[] { "b70", "b05 b72" })
            {
                StartReg(type);
                Calculator.Type("123");
                // SHIFT b53 turns insert on, and DEL at the end removes the 3; typing 4 then gives
                // 124.
                Calculator.Press("b00 b53 b53");             // INS, DEL
                Calculator.Type("4");
                Calculator.Press("b00 b53 b84");             // INS =
                Assert.Equal("124", Calculator.Result());
            }
        }

        [Fact]
        public void AcOutOfTheDataViewTakesItsArrowMarksInRegAndQuadratic()
        {
            foreach (string type in new[] { "b70", "b05 b72" })
            {
                StartReg(type, Line3);
                Calculator.Press("b54 b03 b03");             // AC, down twice: y1=
                // In the data view both arrow marks are shown, and AC must hide both.
                Assert.True(Screen.UpP.Visible && Screen.DownP.Visible);
                Calculator.Press("b54");                     // AC leaves the view
                Assert.False(Screen.UpP.Visible || Screen.DownP.Visible);
            }
        }

        [Fact]
        public void SumsPages()
        {
            StartReg("b70", Line3);
            // From Line3: Σx² = 1 + 4 + 9 = 14, Σx = 6, n = 3.
            Assert.Equal(14, Value("b00 b70 b70 b84"));      // page 1: sum x^2, sum x, n
            Assert.Equal(6, Value("b00 b70 b71 b84"));
            Assert.Equal(3, Value("b00 b70 b72 b84"));
            // Σy² = 9 + 25 + 49 = 83, Σy = 15, Σxy = 3 + 10 + 21 = 34.
            Assert.Equal(83, Value("b00 b70 b05 b70 b84"));  // page 2: sum y^2, sum y, sum xy
            Assert.Equal(15, Value("b00 b70 b05 b71 b84"));
            Assert.Equal(34, Value("b00 b70 b05 b72 b84"));
        }

        [Fact]
        public void VariablesPagesAndEstimates()
        {
            StartReg("b70", Line3);
            Assert.Equal(5, Value("b00 b71 b05 b70 b84"));             // mean y
            // y values 3, 5, 7 have squared deviations 4, 0, 4, so the sample deviation is √(8/2)
            // = 2.
            Assert.Equal(2, Value("b00 b71 b05 b72 b84"));             // y sigma n-1
            Assert.Equal(1, Value("b00 b71 b05 b05 b70 b84"));         // A
            Assert.Equal(2, Value("b00 b71 b05 b05 b71 b84"));         // B
            Assert.Equal(1, Value("b00 b71 b05 b05 b72 b84"));         // r
            // For y = 9 the estimate is (9 - 1) / 2 = 4; for x = 4 it is 1 + 2·4 = 9.
            Assert.Equal(4, Value("b52 b00 b71 b05 b05 b05 b70 b84")); // 9 x-hat
            Assert.Equal(9, Value("b60 b00 b71 b05 b05 b05 b71 b84")); // 4 y-hat
        }

        [Fact]
        public void LogExpPwrAndInvGiveTheirOwnCoefficients()
        {
            string[] types = { "b71", "b72", "b05 b70", "b05 b71" };
            double[,] expected = { { 2.874020094, 3.559595932 }, { 2.021868849, 0.42364893 },
                                   { 2.982902737, 0.767552608 }, { 8.384615385, -5.538461538 } };
            for (int i = 0; i < types.Length; i++)
            {
                StartReg(types[i], Line3);
                // Each type fits the same points, and A and B must match the listed values to six
                // decimal places.
                Assert.Equal(expected[i, 0], Value("b00 b71 b05 b05 b70 b84"), 6); // A
                Assert.Equal(expected[i, 1], Value("b00 b71 b05 b05 b71 b84"), 6); // B
            }
        }

        [Fact]
        public void QuadraticSumsCoefficientsAndEstimates()
        {
            StartReg("b05 b72", Square3);
            Assert.True(Screen.regP.Visible);
            // From Square3: Σx³ = 1 + 8 + 27 = 36, Σx²y = 1 + 16 + 81 = 98 and Σx⁴ = 98 too.
            Assert.Equal(36, Value("b00 b70 b05 b05 b70 b84"));       // sum x^3
            Assert.Equal(98, Value("b00 b70 b05 b05 b71 b84"));       // sum x^2y
            Assert.Equal(98, Value("b00 b70 b05 b05 b72 b84"));       // sum x^4
            // y = x² fits exactly: A = 0, B = 0, C = 1.
            Assert.Equal(0, Value("b00 b71 b05 b05 b70 b84"));        // A
            Assert.Equal(0, Value("b00 b71 b05 b05 b71 b84"));        // B
            Assert.Equal(1, Value("b00 b71 b05 b05 b72 b84"));        // C
            // For y = 4 the two estimates are 2 and -2; for x = 4 the estimate is 16.
            Assert.Equal(2, Value("b60 b00 b71 b05 b05 b05 b70 b84"));  // 4 x-hat1
            Assert.Equal(-2, Value("b60 b00 b71 b05 b05 b05 b71 b84")); // 4 x-hat2
            Assert.Equal(16, Value("b60 b00 b71 b05 b05 b05 b72 b84")); // 4 y-hat
        }

        [Fact]
        public void Distributions()
        {
            StartReg("b70", Line3);
            // The three distribution values at 1, compared to four places: 0.8413, 0.3413 and
            // 0.1587.
            Assert.Equal(0.8413, Value("b00 b72 b70 b70 b43 b84"), 4); // P(1)
            Assert.Equal(0.3413, Value("b00 b72 b71 b70 b43 b84"), 4); // Q(1)
            Assert.Equal(0.1587, Value("b00 b72 b72 b70 b43 b84"), 4); // R(1)
            // x has mean 2 and population deviation √(2/3), so ->t of 3 is 1 / √(2/3) =
            // 1.224744871.
            Calculator.Press("b72 b00 b72 b60 b84");                   // 3 ->t (on x)
            Assert.Equal("1.224744871", Calculator.Result());
        }

        [Fact]
        public void RclRecallsARegisterStoredInComp()
        {
            foreach (string type in new[] { "b70", "b05 b72" })  // Lin, Quad
            {
                Calculator.Start();
                Calculator.Press("b50 b00 b40 b30");         // COMP: 7 STO A
                Calculator.Press("b06 b06 b71 " + type);     // REG of that type
                // A register stored in COMP is still there after the switch to REG.
                Calculator.Press("b40 b30 b84");             // RCL A =
                Assert.Equal("7", Calculator.Result());
                Calculator.Type("1=");
                Calculator.Press("b40 b30");                 // after a result RCL shows the value at once
                Assert.Equal("7", Calculator.Result());
            }
        }

        [Fact]
        public void ShiftB31ShowsTheResultInDegreesMinutesSeconds()
        {
            const string Dms = "1{161}30{161}0";             // 1°30'0"
            foreach (string type in new[] { "b70", "b05 b72" })
            {
                StartReg(type, "1.5,2");
                Calculator.Press("b54 b03 b00 b31");         // data view x1=, SHIFT b31
                Assert.Equal(Dms, Calculator.Result());
                // After AC, typing 1.5 and '=' gives a result the same key converts.
                Calculator.Press("b54");
                Calculator.Type("1.5=");
                Calculator.Press("b00 b31");
                Assert.Equal(Dms, Calculator.Result());
                Calculator.Press("b00 b31");                 // and back
                Assert.Equal("1.5", Calculator.Result());
                Calculator.Type("1.5");
                // While a line is being typed, b31 is a key of its own, so 1.5° is entered and '='
                // shows it in degree form.
                Calculator.Press("b00 b31 b84");             // while editing it types the degree mark
                Assert.Equal(Dms, Calculator.Result());
            }
        }

        [Fact]
        public void ShiftB83PutsInTheDrgMenusUnitMark()
        {
            foreach (string type in new[] { "b70", "b05 b72" })
            {
                StartReg(type, "1,2");
                // The Rad unit is picked while REG stays on.
                Calculator.Press("b06 b06 b06 b06 b71");     // MODE pages: Rad
                Calculator.Type("90");
                Calculator.Press("b00 b83 b70");             // SHIFT b83, 1: degrees
                Assert.StartsWith("char9 char0 degree", Calculator.Line());
                Calculator.Press("b84");
                // 90° in radians is π/2 = 1.570796327, and 100 grads gives the same.
                Assert.Equal("1.570796327", Calculator.Result());
                Calculator.Type("100");
                Calculator.Press("b00 b83 b72 b84");         // 3: grads
                Assert.Equal("1.570796327", Calculator.Result());
                Calculator.Press("b54 b03");                 // data view x1=
                Calculator.Type("90");
                // In the data view a value typed with a degree mark is stored converted to
                // radians.
                Calculator.Press("b00 b83 b70 b84");
                Assert.Equal("1.570796327", Calculator.Result());
            }
        }

        [Fact]
        public void SciShowsTheExponentOfTheResultInRegAndQuadratic()
        {
            StartReg("b70");
            // Sci 3 keeps three significant digits: 123456 becomes 1.23E+05.
            Calculator.Press("b06 b06 b06 b06 b06 b71 b72"); // Sci 3
            Calculator.Type("123456=");
            Assert.Equal("1.23E+05", Calculator.Result());
            Calculator.Press("b06 b06 b71 b05 b72");         // REG quadratic
            // The Sci setting stays on after the switch to quadratic: 1/3 becomes 3.33E-01.
            Calculator.Type("1/3=");
            Assert.Equal("3.33E-01", Calculator.Result());
        }

        [Fact]
        public void CubeRootOfANegativeNumberInRegAndQuadratic()
        {
            foreach (string type in new[] { "b70", "b05 b72" })
            {
                StartReg(type);
                Calculator.Press("b00 b21 b30");             // SHIFT cube root, (-)
                Calculator.Type("8=");
                Assert.Equal("-2", Calculator.Result());
            }
        }

        [Fact]
        public void LargeNegativeValuesAndTheirDegreeForm()
        {
            foreach (string type in new[] { "b70", "b05 b72" })
            {
                StartReg(type);
                Calculator.Type("~3000000000=");
                Assert.Equal("-3000000000", Calculator.Result());
                Calculator.Type("~(1000000000000/3)=");
                Calculator.Press("b00 b31");                 // SHIFT b31: no degree form, the value stays
                // -(10¹²/3) is shown in exponent form, and SHIFT b31 leaves it unchanged.
                Assert.Equal("-3.333333333E+11", Calculator.Result());
                Calculator.Type("~123456.5=");
                Calculator.Press("b00 b31");                 // degrees and minutes only, with the minus
                // 0.5° is 30 minutes, so -123456.5 becomes -123456°30 with the sign kept.
                Assert.Equal("-123456{161}30", Calculator.Result());
            }
        }

        [Fact]
        public void EngInNormTwoShowsValuesUnderOne()
        {
            foreach (string type in new[] { "b70", "b05 b72" })
            {
                StartReg(type);
                Calculator.Press("b06 b06 b06 b06 b06 b72 b71");     // Norm 2
                Calculator.Press("b06 b06 b06 b06 b06 b06 b70 b70"); // Eng on
                Calculator.Type("1/2=");
                // Eng with Norm 2 gives 1/2 as 500 in the result field.
                Assert.Equal("500", Calculator.Result());
            }
        }

        [Fact]
        public void DegreeFormCarriesSixtyMinutesKeepsHundredthsAndTakesANegatedFactor()
        {
            foreach (string type in new[] { "b70", "b05 b72" })
            {
                StartReg(type);
                Calculator.Type("1.999999=");
                Calculator.Press("b00 b31");
                // 1.999999° is 1°59'59.9964", which rounds up to 60 seconds and carries to 2°0'0.
                Assert.Equal("2{161}0{161}0", Calculator.Result());
                Calculator.Type("1.001408333=");
                Calculator.Press("b00 b31");
                // 0.001408333° × 3600 = 5.0699988", kept to hundredths as 5.07.
                Assert.Equal("1{161}0{161}5.07", Calculator.Result());
                Calculator.Type("(2)~1");                    // (2)(-)1°30° =
                Calculator.Press("b31");
                Calculator.Type("30");
                Calculator.Press("b31 b84");
                // (2) times -1°30' is 2 × -1.5 = -3°0'0.
                Assert.Equal("-3{161}0{161}0", Calculator.Result());
            }
        }

        [Fact]
        public void AProductPastTheRangeShowsAnErrorInRegAndQuadratic()
        {
            foreach (string type in new[] { "b70", "b05 b72" })
            {
                StartReg(type);                              // 1E99 x 1E99 x 1E99 x 1E99 =
                // 1E99 to the 4th power is 1E396, past the range.
                Calculator.Press("b70 b82 b52 b52 b63 b70 b82 b52 b52 b63 b70 b82 b52 b52 b63 b70 b82 b52 b52 b84");
                Assert.EndsWith("E R R O R", Calculator.Line());
            }
        }

        [Fact]
        public void ALineTypedDuringAColonRunIsKeptAfterItsErrorInRegAndQuadratic()
        {
            foreach (string type in new[] { "b70", "b05 b72" })
            {
                StartReg(type);
                Calculator.Press("b70 b01 b11 b71 b84");     // 1 : 2 =
                // The colon statement first shows 1, the value of its first part.
                Assert.Equal("1", Calculator.Result());
                Calculator.Type("1+=");
                Assert.Equal(SyntaxError, Calculator.Line());
                Calculator.Press("b04");                     // left: back to the typed line
                // After the Syntax ERROR, left brings back the typed line "1+".
                Assert.StartsWith("char1 add blank", Calculator.Line());
            }
        }

        [Fact]
        public void RegErrorsShowTheirMessageAndGiveTheLineBack()
        {
            StartReg("b70", "1,2", "2,2");
            // The two points have equal y, so B = 0 and x-hat = (y - A) / B fails.
            Calculator.Press("b52 b00 b71 b05 b05 b05 b70 b84");      // 9 x-hat with B = 0
            Assert.Equal(MathError, Calculator.Line());
            Calculator.Press("b54");
            Calculator.Type("1+,2");
            Calculator.Press("b45");                                  // 1+,2 DT
            Assert.Equal(SyntaxError, Calculator.Line());
            Calculator.Press("b04");                                  // left: back to the line
            // The pair line comes back after the syntax error with its comma intact.
            Assert.StartsWith("char1 add commaf char2", Calculator.Line());
            Calculator.Press("b54 b21 b30 b70 b84");                  // sqrt(-1)
            Assert.Equal(MathError, Calculator.Line());
            // The second statement of 1 : 3000000000 x! overflows while it is shown.
            Calculator.Press("b54 b70 b01 b11");
            Calculator.Type("3000000000");
            Calculator.Press("b00 b12");
            Calculator.Type("==");
            // The first '=' shows 1, and the second evaluates 3000000000!, which overflows.
            Assert.Equal(MathError, Calculator.Line());

            StartReg("b71", "0,2");                                   // Log: ln 0 at DT
            // A Log fit takes ln x, and ln 0 fails as soon as the pair is added.
            Assert.Equal(MathError, Calculator.Line());
        }

        [Fact]
        public void QuadScaleClearDropsDataAndMemoryAndDegKeepsTheResult()
        {
            StartReg("b05 b72", Square3);
            Calculator.Press("b61 b00 b40 b30 b50 b84");     // 5 STO A, 7 =
            Calculator.Press("b06 b06 b06 b06 b70");         // MODE pages: Deg
            // Changing the angle unit leaves the 7 shown.
            Assert.Equal("7", Calculator.Result());
            Calculator.Press("b00 b06 b70 b84");             // SHIFT CLR Scl =
            // After Scl, register A, which held 5, reads 0 and the count n is 0.
            Assert.Equal(0, Value("b01 b30 b84"));           // ALPHA A =
            Assert.Equal(0, Value("b00 b70 b72 b84"));       // n
        }

        [Fact]
        public void QuadraticErrorsShowTheirMessage()
        {
            StartReg("b05 b72", "1,1", "2,4");
            // With only two points the Quad fit gives a Math ERROR for C.
            Calculator.Press("b00 b71 b05 b05 b72 b84");              // C from two points
            Assert.Equal(MathError, Calculator.Line());
            Calculator.Press("b54");
            Calculator.Type("3,9");
            // Once a third point is added, y = x² has no real x for y = -1.
            Calculator.Press("b45 b42 b30 b70 b43 b00 b71 b05 b05 b05 b70 b84"); // (-1) x-hat1: no real root
            Assert.Equal(MathError, Calculator.Line());
            Calculator.Press("b54");
            Calculator.Type("1+,2");
            Calculator.Press("b45");                                  // 1+,2 DT
            Assert.Equal(SyntaxError, Calculator.Line());
            Calculator.Press("b54 b70 b01 b11");
            Calculator.Type("3000000000");
            Calculator.Press("b00 b12");
            Calculator.Type("==");
            // The same colon overflow as in Lin, checked in Quad.
            Assert.Equal(MathError, Calculator.Line());
        }
    }
}
