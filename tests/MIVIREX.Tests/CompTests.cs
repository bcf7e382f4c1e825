/*
 * Drives the calculator from its starting COMP mode by key codes and typed text, and checks
 * Calculator.Result and Calculator.Line after each step. Each test calls Calculator.Start and then
 * works through one feature: arithmetic, angle units, fractions, memories, the CLR menu, history
 * and line editing, the CALC and SOLVE prompts, calculus, degree-minute-second display, display
 * formats, colon statements, Pol and Rec, and error messages. Error checks compare the whole
 * spaced-out line with the message constants, so the exact spacing of a message is part of what is
 * tested. Screen and OutScreen flags are read directly for markers that Result does not carry.
 */
using Xunit;
using MIVIREX.DisplayScreen;
using Screen = MIVIREX.DisplayScreen.Screen;

namespace MIVIREX.Tests
{
    /// <summary>COMP mode, the mode the program starts in: one test per job, then its error paths.</summary>
    public class CompTests
    {
        /// <summary>
        /// Line() renders each display cell as a token separated by spaces, with blank for an empty
        /// cell; these are full-line images of the three error messages, including their leading
        /// blanks.
        /// </summary>
        const string SyntaxError = "S y n t a x blank E R R O R";
        const string MathError = "blank blank M a t h blank E R R O R";
        const string ArgError = "blank blank blank A r g blank E R R O R";
        /// <summary>
        /// Twelve blank tokens: the line as it reads after AC, used to check that nothing of a
        /// message is left behind.
        /// </summary>
        const string Blank = "blank blank blank blank blank blank blank blank blank blank blank blank";

        [Fact]
        public void ArithmeticKeepsPrecedence()
        {
            Calculator.Start();
            Calculator.Type("1+2=");
            Assert.Equal("3", Calculator.Result());
            Calculator.Type("2+3*4=");
            // 14 and not 20 confirms that multiplication binds before addition.
            Assert.Equal("14", Calculator.Result());
        }

        [Fact]
        public void FunctionsFollowTheAngleUnitChosenInTheModePages()
        {
            Calculator.Start();
            Calculator.Press("b21 b71 b84");                 // sqrt 2 =
            Assert.Equal("1.414213562", Calculator.Result());
            Calculator.Press("b33 b72 b80 b84");             // sin 30 = (Deg)
            // sin 30 is 0.5 only in degrees.
            Assert.Equal("0.5", Calculator.Result());
            Calculator.Press("b06 b06 b06 b06 b71");         // MODE pages -> Rad
            Calculator.Press("b33 b72 b80 b84");
            // After the pages select radians, the same keys take the sine of 30 radians,
            // -0.988031624.
            Assert.Equal("-0.988031624", Calculator.Result());
        }

        [Fact]
        public void FractionsAndTheirToggles()
        {
            Calculator.Start();
            Calculator.Press("b70 b20 b72 b73 b70 b20 b71 b84"); // 1/3 + 1/2 =
            // 5|6 is Result's form for five sixths, and each b20 press switches between it and the
            // decimal 0.833333333.
            Assert.Equal("5|6", Calculator.Result());
            Calculator.Press("b20");
            Assert.Equal("0.833333333", Calculator.Result());
            Calculator.Press("b20");
            Assert.Equal("5|6", Calculator.Result());
            Calculator.Press("b70 b20 b70 b20 b71 b84");         // 1 1/2 =
            // 1|1|2 is the mixed number one and a half, and SHIFT b20 turns it into the improper
            // 3|2.
            Assert.Equal("1|1|2", Calculator.Result());
            Calculator.Press("b00 b20");                         // d/c
            Assert.Equal("3|2", Calculator.Result());
            Calculator.Press("b70 b20");                         // 1/100000 - 1/100000 =
            Calculator.Type("100000-");
            Calculator.Press("b70 b20");
            Calculator.Type("100000=");
            // Two equal fractions with large denominators must cancel to exactly 0, with no
            // rounding residue.
            Assert.Equal("0", Calculator.Result());
        }

        [Fact]
        public void PermutationsAndCombinations()
        {
            Calculator.Start();
            Calculator.Press("b61 b00 b63 b71 b84");         // 5 nPr 2 =
            // 5P2 is 5·4 = 20, and 5C2 is 20/2! = 10.
            Assert.Equal("20", Calculator.Result());
            Calculator.Press("b61 b00 b64 b71 b84");         // 5 nCr 2 =
            Assert.Equal("10", Calculator.Result());
        }

        [Fact]
        public void MemoriesStoreRecallAndAns()
        {
            Calculator.Start();
            Calculator.Press("b61 b00 b40 b30");             // 5 STO A
            Calculator.Press("b50 b00 b40 b43");             // 7 STO X
            Calculator.Press("b71 b00 b40 b44");             // 2 STO Y
            Calculator.Press("b01 b30 b63 b01 b43 b73 b01 b44 b84"); // A x X + Y =
            // With A = 5, X = 7 and Y = 2, the expression is 5·7 + 2 = 37.
            Assert.Equal("37", Calculator.Result());
            Calculator.Press("b40 b30");                     // RCL A after a result shows it
            Assert.Equal("5", Calculator.Result());
            Calculator.Press("b72 b45 b70 b00 b45");         // 3 M+, 1 M-
            // 3 added to M and 1 taken from it leave M at 2, and mStatus shows M is in use.
            Assert.True(Screen.mStatus.Visible);
            Calculator.Press("b40 b45");                     // RCL M
            Assert.Equal("2", Calculator.Result());
            Calculator.Press("b83 b63 b60 b84");             // Ans x 4 =
            // Ans is the last result, 2 from RCL M, so Ans·4 = 8.
            Assert.Equal("8", Calculator.Result());
        }

        [Fact]
        public void ClearMenuInsertsATokenThatEqualsCarriesOut()
        {
            Calculator.Start();
            Calculator.Press("b61 b00 b40 b30 b72 b45");     // 5 STO A, 3 M+
            Calculator.Press("b00 b06 b71");                 // CLR Mode: nothing cleared yet
            // Choosing Mode from the CLR menu only puts a token on the line; nothing is cleared
            // until = runs it.
            Assert.StartsWith("M o d e blank c l e a r", Calculator.Line());
            Calculator.Press("b84");
            // A clear that has been carried out shows a row of dashes instead of a number.
            Assert.Equal("----------", Calculator.Result());
            Calculator.Press("b40 b30");
            // Clearing the mode settings leaves register A at 5.
            Assert.Equal("5", Calculator.Result());
            Calculator.Press("b00 b06 b70 b84");             // CLR Mcl =
            // Mcl clears memory: mStatus goes off, and A, cleared with it, recalls 0.
            Assert.False(Screen.mStatus.Visible);
            Calculator.Press("b40 b30");
            Assert.Equal("0", Calculator.Result());
            Calculator.Press("b72 b00 b40 b31");             // 3 STO B
            Calculator.Press("b00 b06 b72 b84");             // CLR All =
            // All clears register B as well.
            Assert.Equal("----------", Calculator.Result());
            Calculator.Press("b40 b31");
            Assert.Equal("0", Calculator.Result());
            Calculator.Press("b06 b54");                     // MODE, AC
            Calculator.Type("5*3");
            // With a typed line present, choosing Mcl and then pressing DEL must leave 5*3 to
            // evaluate to 15 rather than performing a clear.
            Calculator.Press("b00 b06 b70 b53");             // CLR Mcl, DEL: the typed line stays
            Calculator.Type("=");
            Assert.Equal("15", Calculator.Result());
        }

        [Fact]
        public void HistoryReplayAndLineEditing()
        {
            Calculator.Start();
            Calculator.Type("1+2=");
            Calculator.Type("3*4=");
            Calculator.Press("b02");                         // up
            Assert.StartsWith("char1 add char2 blank", Calculator.Line());
            Assert.Equal("3", Calculator.Result());
            Calculator.Press("b03");                         // down
            Assert.StartsWith("char3 multi char4 blank", Calculator.Line());
            Assert.Equal("12", Calculator.Result());
            Calculator.Press("b54 b70 b71 b72 b04 b04 b53 b84"); // 123, left left, DEL =
            // On a line still being typed, two lefts from the end land on 2 in overwrite mode, so
            // DEL removes it and 13 remains.
            Assert.Equal("13", Calculator.Result());
            Calculator.Press("b04 b04 b00 b53 b52 b00 b53 b84"); // left left, INS 9, INS =
            // After =, the first left only reopens the line with the cursor at its end, so the
            // second lands on 3 and the inserted 9 goes before it, giving 193.
            Assert.Equal("193", Calculator.Result());
            Calculator.Press("b05 b50 b84");                 // right opens at the start; 7 overwrites
            Assert.Equal("793", Calculator.Result());
            Calculator.Type("3*4");
            Calculator.Press("b04 b04 b04 b03 b84");         // left to the start, down keeps the line
            Assert.Equal("12", Calculator.Result());
        }

        [Fact]
        public void DelInInsertModeAtTheLineStartDeletesNothing()
        {
            Calculator.Start();
            Calculator.Type("12+3=");
            Calculator.Press("b05 b00 b53 b53");             // right opens at the start; INS, DEL
            // In insert mode with the cursor on the first token there is nothing before it, so DEL
            // leaves 12+3 unchanged and = gives 15.
            Assert.StartsWith("char1 char2 add char3 blank", Calculator.Line());
            Calculator.Press("b00 b53 b84");                 // INS =
            Assert.Equal("15", Calculator.Result());
        }

        [Fact]
        public void DelInInsertModeAtTheLineEndDeletesTheLastToken()
        {
            Calculator.Start();
            Calculator.Press("b70 b71 b72 b00 b53 b53 b60 b00 b53 b84"); // 123, INS, DEL, 4, INS =
            // In insert mode DEL removes the token before the cursor, here the final 3, so the
            // line becomes 12 and then 124.
            Assert.Equal("124", Calculator.Result());
        }

        [Fact]
        public void CalcAsksForXAndEvaluates()
        {
            Calculator.Start();
            Calculator.Press("b01 b43 b22 b73 b70 b10");     // X^2+1 CALC
            // CALC stops at a prompt whose line starts "X hoi"; entering 3 makes X^2+1 equal 10.
            Assert.StartsWith("X hoi", Calculator.Line());
            Calculator.Press("b72 b84");                     // 3 =
            Assert.Equal("10", Calculator.Result());
            // Once CALC has finished, x^2 = squares the answer 10 to give 100 instead of prompting
            // again.
            Calculator.Press("b22 b84");                     // x^2 = applies to the answer
            Assert.Equal("100", Calculator.Result());
        }

        [Fact]
        public void SolveFindsX()
        {
            Calculator.Start();
            Calculator.Press("b01 b43 b22 b01 b10 b60 b00 b10"); // X^2 = 4 SOLVE
            Calculator.Press("b70 b84 b00 b10");                 // guess 1, SOLVE
            // Starting from 1, SOLVE settles on the root 2 of X^2 = 4 and the line reads "X
            // equal".
            Assert.StartsWith("X equal", Calculator.Line());
            Assert.Equal("2", Calculator.Result());
            Calculator.Press("b54");
            Calculator.Type("3=");
            Calculator.Press("b01 b43 b22 b01 b10 b60 b00 b10"); // X^2 = 4 SOLVE
            // The prompt accepts an expression: with Ans at 3, Ans^2 starts the search at 9, and
            // it still ends at 2.
            Calculator.Press("b22 b84 b00 b10");                 // X? x^2 (Ans^2) =, SOLVE
            Assert.Equal("2", Calculator.Result());
            Calculator.Press("b54 b01 b43 b22 b01 b10 b80 b00 b10"); // X^2 = 0 SOLVE
            Calculator.Press("b80 b84 b00 b10");                 // guess 0 is already the root
            // A start value that already solves X^2 = 0 must still reach the "X equal" line.
            Assert.StartsWith("X equal", Calculator.Line());
        }

        [Fact]
        public void RclInCalcAndSolvePromptsTypesTheRegister()
        {
            Calculator.Start();
            Calculator.Press("b50 b00 b40 b30");             // 7 STO A
            Calculator.Press("b01 b43 b73 b70 b10");         // X+1 CALC
            Calculator.Press("b40 b30 b84");                 // X? RCL A =
            // RCL at the prompt enters the register's value, so X+1 with X = 7 gives 8.
            Assert.Equal("8", Calculator.Result());
            Calculator.Press("b54 b01 b43 b22 b01 b10 b60 b00 b10"); // X^2 = 4 SOLVE
            Calculator.Press("b40 b30 b84");                 // X? RCL A =
            // At the SOLVE prompt, = first shows the entered 7, and SHIFT b10 then solves to 2.
            Assert.Equal("7", Calculator.Result());
            Calculator.Press("b00 b10");
            Assert.Equal("2", Calculator.Result());
        }

        [Fact]
        public void ShiftDmsKeyInCalcAndSolvePromptsTogglesTheShownValue()
        {
            Calculator.Start();
            Calculator.Press("b01 b43 b73 b70 b10");         // X+1 CALC
            Calculator.Press("b80 b81 b61 b84 b00 b31");     // X? 0.5 = gives 1.5, SHIFT b31
            // SHIFT b31 switches the shown prompt result to degrees, minutes and seconds: 1.5
            // becomes 1, 30, 0.
            Assert.Equal("1{161}30{161}0", Calculator.Result());
            Calculator.Press("b54 b01 b43 b22 b01 b10 b60 b00 b10"); // X^2 = 4 SOLVE
            Calculator.Press("b80 b81 b61 b84 b00 b31");     // X? 0.5 =, SHIFT b31
            // At the SOLVE prompt the value entered, 0.5, becomes 0, 30, 0.
            Assert.Equal("0{161}30{161}0", Calculator.Result());
        }

        [Fact]
        public void ShiftDmsKeyShowsAResultInDegreesMinutesAndSeconds()
        {
            Calculator.Start();
            Calculator.Type("1.000013889=");                 // 1 degree 0 minutes 0.05 seconds
            Calculator.Press("b00 b31");
            Assert.Equal("1{161}0{161}0.05", Calculator.Result());
            Calculator.Type("~100000.5=");                   // too long for the seconds
            Calculator.Press("b00 b31");
            // The half degree becomes 30 minutes, and only degrees and minutes are shown because
            // the seconds no longer fit.
            Assert.Equal("-100000{161}30", Calculator.Result());
            Calculator.Type("1.999999=");                    // 59 minutes 59.9964 seconds
            Calculator.Press("b00 b31");
            Assert.Equal("2{161}0{161}0", Calculator.Result());
            Calculator.Press("b42 b71 b43 b30 b70 b31 b72 b80 b31 b84"); // (2)(-)1 deg 30 deg =
            Assert.Equal("-3{161}0{161}0", Calculator.Result());
        }

        [Fact]
        public void DerivativeAndIntegralWithArgErrorForABadN()
        {
            Calculator.Start();
            Calculator.Press("b00 b11 b01 b43 b22 b44 b72 b43 b84");         // d/dx(X^2,3) =
            // The derivative of X^2 at 3 is 2·3 = 6, and the integral of X^2 from 0 to 3 is 27/3 =
            // 9.
            Assert.Equal("6", Calculator.Result());
            Calculator.Press("b11 b01 b43 b22 b44 b80 b44 b72 b43 b84");     // integral(X^2,0,3) =
            Assert.Equal("9", Calculator.Result());
            Calculator.Press("b11 b01 b43 b22 b44 b80 b44 b72 b44 b80 b43 b84"); // n = 0
            // An n of 0 gives the Arg message rather than a number.
            Assert.Equal(ArgError, Calculator.Line());
        }

        [Fact]
        public void DerivativeWhereTheFunctionFailsBelowXIsAMathError()
        {
            Calculator.Start();
            Calculator.Press("b00 b11 b21 b01 b43 b44 b30 b70 b43 b84"); // d/dx(sqrt X, -1) =
            // Square root has no real value around X = -1, so the derivative there is reported as
            // a Math error.
            Assert.Equal(MathError, Calculator.Line());
        }

        [Fact]
        public void OddRootsAndAsinhOfNegatives()
        {
            Calculator.Start();
            Calculator.Press("b72 b00 b23 b42 b30 b51 b43 b84");         // 3 xroot (-8) =
            // An odd root of a negative stays real: the cube root of -8 is -2.
            Assert.Equal("-2", Calculator.Result());
            Calculator.Press("b32 b00 b33 b30 b70");                     // asinh -1
            Calculator.Type("00000000=");                                //   00000000 =
            // The typed zeros make -100000000, and asinh of it is -ln(2×10^8), about -19.11382792,
            // with its sign kept.
            Assert.Equal("-19.11382792", Calculator.Result());
        }

        [Fact]
        public void AFractionPowerBelowTheRangeIsZero()
        {
            Calculator.Start();
            Calculator.Press("b42 b70 b20 b72 b43 b23 b50 b80 b80 b84"); // (1|3)^700 =
            // (1/3)^700 is about 10^-334, below the range of representable numbers, so the result
            // is expected to be 0 rather than an error.
            Assert.Equal("0", Calculator.Result());
        }

        [Fact]
        public void ConstantsAndConversions()
        {
            Calculator.Start();
            Calculator.Press("b13 b71 b50 b84");             // CONST 27 =
            Assert.Equal("8.314472", Calculator.Result());
            Calculator.Press("b70 b00 b13 b80 b70 b84");     // 1 CONV 01 (in -> cm) =
            Assert.Equal("2.54", Calculator.Result());
        }

        [Fact]
        public void AtmConstantIsInPascalsLikeTheOtherConstants()
        {
            Calculator.Start();
            Calculator.Press("b13 b60 b80 b84");             // CONST 40 =
            // 101325 is one standard atmosphere expressed in pascals.
            Assert.Equal("101325", Calculator.Result());
        }

        [Fact]
        public void DrgMenuMarksTheAngleUnitOfAValue()
        {
            Calculator.Start();
            Calculator.Press("b00 b82 b00 b83 b71 b84");     // pi r =  (Deg)
            // π marked as radians reads 180 in the degree unit, and 100 marked as grads reads 90.
            Assert.Equal("180", Calculator.Result());
            Calculator.Press("b70 b80 b80 b00 b83 b72 b84"); // 100 g =
            Assert.Equal("90", Calculator.Result());
        }

        [Fact]
        public void DrgMenuInCalcAndSolvePromptsMarksTheValue()
        {
            Calculator.Start();
            Calculator.Press("b06 b06 b06 b06 b71");         // MODE pages -> Rad
            Calculator.Press("b01 b43 b73 b70 b10");         // X+1 CALC
            Calculator.Press("b52 b80 b00 b83 b70 b84");     // X? 90 SHIFT b83 Deg =
            // In radian mode, 90 marked as degrees at the prompt becomes π/2, so CALC adds 1 and
            // gives 2.570796327.
            Assert.Equal("2.570796327", Calculator.Result());
            Calculator.Press("b54 b01 b43 b22 b01 b10 b60 b00 b10"); // X^2 = 4 SOLVE
            Calculator.Press("b52 b80 b00 b83 b70 b84");     // X? 90 Deg =
            // At the SOLVE prompt, = shows the converted start value itself, 1.570796327.
            Assert.Equal("1.570796327", Calculator.Result());
        }

        [Fact]
        public void EngShiftsTheExponent()
        {
            Calculator.Start();
            Calculator.Press("b70 b71 b72 b60 b84 b41");     // 1234 = ENG
            // ENG moves the exponent to a multiple of three, and the shifted key moves it the
            // other way, giving 0.001234E+06.
            Assert.Equal("1.234E+03", Calculator.Result());
            Calculator.Press("b00 b41");                     // <-ENG
            Assert.Equal("0.001234E+06", Calculator.Result());
        }

        [Fact]
        public void FixKeepsItsTrailingZeros()
        {
            Calculator.Start();
            Calculator.Press("b06 b06 b06 b06 b06 b70 b72"); // Fix 3
            Calculator.Type("200/7*14=");
            // Fix 3 pads results to three decimals, so 400 shows as 400.000 and 0.25 as 0.250.
            Assert.Equal("400.000", Calculator.Result());
            Calculator.Type("1/4=");
            Assert.Equal("0.250", Calculator.Result());
        }

        [Fact]
        public void NormTwoWritesValuesUnderOneE9WithTheirExponent()
        {
            Calculator.Start();
            Calculator.Press("b06 b06 b06 b06 b06 b72 b71"); // Norm 2
            Calculator.Type("1/2000000000=");
            // Under Norm 2 a value below 1E-9 is written with an exponent, 5E-10; ENG on 0.5 gives
            // 500E-03.
            Assert.Equal("5E-10", Calculator.Result());
            Calculator.Type("0.5=");
            Calculator.Press("b41");                         // ENG
            Assert.Equal("500E-03", Calculator.Result());
        }

        [Fact]
        public void ColonStatementsShowOneResultPerEquals()
        {
            Calculator.Start();
            Calculator.Press("b70 b73 b70 b01 b11 b71 b73 b71 b84"); // 1+1 : 2+2 =
            Assert.Equal("2", Calculator.Result());
            // dispP is on while a colon run still has statements left to show, and each = shows
            // the next result.
            Assert.True(OutScreen.dispP.Visible);
            Calculator.Press("b84");
            Assert.Equal("4", Calculator.Result());
        }

        [Fact]
        public void ColonStatementsIgnoreTokensLeftPastAShorterLine()
        {
            Calculator.Start();
            Calculator.Press("b70 b73 b71 b01 b11 b72 b63 b60 b01 b11 b61 b74 b50 b84"); // 1+2 : 3x4 : 5-7 =
            Assert.Equal("3", Calculator.Result());
            Calculator.Press("b84");
            Assert.Equal("12", Calculator.Result());
            Calculator.Press("b84");
            // The run shows 3, 12 and -2 in turn.
            Assert.Equal("-2", Calculator.Result());
            Calculator.Press("b54");
            Calculator.Type("5+5=");
            Assert.Equal("10", Calculator.Result());
            // After AC, a plain 5+5 turns dispP off, and another = recomputes 10 instead of
            // reaching a statement left over from the longer run.
            Assert.False(OutScreen.dispP.Visible);
            Calculator.Press("b84");
            Assert.Equal("10", Calculator.Result());
        }

        [Fact]
        public void AcEndsAColonRunSoTheNextLineStartsItsOwn()
        {
            Calculator.Start();
            Calculator.Press("b70 b73 b71 b01 b11 b72 b63 b60 b84"); // 1+2 : 3x4 =
            Assert.Equal("3", Calculator.Result());
            Assert.True(OutScreen.dispP.Visible);
            Calculator.Press("b54");
            Calculator.Press("b50 b80 b01 b11 b51 b84");     // 70 : 8 =
            // After AC mid-run, 70 : 8 starts a run of its own: the first = shows 70 and the next
            // shows 8, not the unfinished 3x4.
            Assert.Equal("70", Calculator.Result());
            Calculator.Press("b84");
            Assert.Equal("8", Calculator.Result());
        }

        [Fact]
        public void PolAndRecStoreIntoEAndF()
        {
            Calculator.Start();
            Calculator.Press("b00 b73 b70 b44 b70 b43 b84"); // Pol(1,1) =
            // Pol(1,1) shows r = √2 and leaves the angle 45 in F; Rec(2,60) shows x = 1 and leaves
            // y = √3 in F.
            Assert.Equal("1.414213562", Calculator.Result());
            Calculator.Press("b40 b35");                     // RCL F
            Assert.Equal("45", Calculator.Result());
            Calculator.Press("b00 b74 b71 b44 b62 b80 b43 b84"); // Rec(2,60) =
            Assert.Equal("1", Calculator.Result());
            Calculator.Press("b40 b35");
            Assert.Equal("1.732050808", Calculator.Result());
        }

        [Fact]
        public void PolAngleLiesWithinAHalfTurnEitherSide()
        {
            Calculator.Start();
            Calculator.Press("b00 b73 b30 b70 b44 b70 b43 b84"); // Pol(-1,1) =
            Calculator.Press("b40 b35");
            // Pol(-1,1) stores 135, and Pol(0,-2) gives r 2 with -90, so the angles fall between
            // -180 and 180 degrees.
            Assert.Equal("135", Calculator.Result());
            Calculator.Press("b00 b73 b80 b44 b30 b71 b43 b84"); // Pol(0,-2) =
            Assert.Equal("2", Calculator.Result());
            Calculator.Press("b40 b35");
            Assert.Equal("-90", Calculator.Result());
        }

        [Fact]
        public void SyntaxErrorHoldsTheKeysUntilAcClearsIt()
        {
            Calculator.Start();
            Calculator.Press("b71 b43 b43 b84");             // 2)) =
            Assert.Equal(SyntaxError, Calculator.Line());
            Calculator.Press("b70");                         // ignored under the message
            // While the syntax message is shown, a digit key changes nothing; AC then restores the
            // blank line and a result of 0.
            Assert.Equal(SyntaxError, Calculator.Line());
            Calculator.Press("b54");
            Assert.Equal(Blank, Calculator.Line());
            Assert.Equal("0", Calculator.Result());
            Calculator.Type("1+2=");
            Assert.Equal("3", Calculator.Result());
        }

        [Fact]
        public void MathErrorsAndCursorKeysReopenTheInput()
        {
            Calculator.Start();
            Calculator.Type("1/0=");
            Assert.Equal(MathError, Calculator.Line());
            Calculator.Press("b04");                         // left: back to the input
            // Left after a math error reopens 1/0 with the cursor at its end, so DEL removes the 0
            // and 2 gives 1/2 = 0.5.
            Assert.StartsWith("char1 div char0", Calculator.Line());
            Calculator.Press("b53 b71 b84");                 // DEL 2 =
            Assert.Equal("0.5", Calculator.Result());
            Calculator.Press("b21 b30 b60 b84");             // sqrt(-4) =
            // The square root of -4 is a Math error in this mode.
            Assert.Equal(MathError, Calculator.Line());
        }

        [Fact]
        public void ErrorsInsideColonStatementsShowAMessage()
        {
            Calculator.Start();
            Calculator.Press("b70 b73 b70 b01 b11 b70 b64 b80 b84"); // 1+1 : 1/0 =
            Assert.Equal("2", Calculator.Result());
            // The fault is in the second statement, so its message appears only on the second =.
            Calculator.Press("b84");
            Assert.Equal(MathError, Calculator.Line());
            Calculator.Press("b54");
            Assert.Equal("0", Calculator.Result());
            Calculator.Press("b70 b73 b70 b01 b11 b84 b84"); // 1+1 : (empty) = =
            // An empty statement after the colon is a syntax error, again shown only on the second
            // =.
            Assert.Equal(SyntaxError, Calculator.Line());
            Calculator.Press("b54");
            Assert.Equal("0", Calculator.Result());
            Calculator.Press("b70 b73 b70 b01 b11 b71 b73 b71 b84"); // 1+1 : 2+2 =
            Calculator.Type("1/0=");                         // a new line typed during the run
            Assert.Equal(MathError, Calculator.Line());
            Calculator.Press("b04");                         // left: back to that line
            Assert.StartsWith("char1 div char0 blank", Calculator.Line());
        }
    }
}
