/*
 * Drives the calculator in CMPLX mode by key codes and typed text, and checks what it shows after
 * each step. Each test enters the mode through StartCmplx, presses a sequence, and compares
 * Calculator.Result or Calculator.Line with the expected text. Result returns only the part on
 * display, so a two-part value is read by calling Other, which presses SHIFT = to swap parts;
 * successive calls alternate between the two. OutScreen.riP, iP and angleP are read to check which
 * part or form is shown. The tests also cover angle-unit pages, memories, history, errors, colon
 * runs and line editing as they behave in this mode.
 */
using MIVIREX.DisplayScreen;
using Xunit;

namespace MIVIREX.Tests
{
    public class CmplxTests
    {
        /// <summary>
        /// Each code ends with a space so the constants can be joined straight into the
        /// space-separated strings Calculator.Press takes; for example, Shift + Equal gives "b00
        /// b84 ".
        /// </summary>
        const string Shift = "b00 ", Equal = "b84 ", I = "b41 ";

        /// <summary>Starts the program and enters CMPLX through the first MODE page.</summary>
        static void StartCmplx()
        {
            Calculator.Start();
            // The assertion after this key pair stops the test at once if the pages no longer lead
            // to CMPLX, instead of letting later checks fail on misleading numbers.
            Calculator.Press("b06 b71");
            Assert.True(Screen.cmplxP.Visible);
        }

        /// <summary>Shows the other part of the last result (SHIFT =).</summary>
        static string Other()
        {
            // A second call swaps back again, so an even number of calls returns to the part shown
            // first.
            Calculator.Press(Shift + Equal);
            return Calculator.Result();
        }

        static bool ErrorShown()
        {
            // Line() spaces out its tokens, as the message constants in CompTests show ("M a t h
            // blank E R R O R"), so the spaces are dropped before the search; this matches Math,
            // Syntax and Arg messages alike.
            return Calculator.Line().Replace(" ", "").Contains("ERROR");
        }

        [Fact]
        public void ArithmeticTogglesRealAndImaginary()
        {
            StartCmplx();
            Calculator.Press("b42 b71 b73 b72 " + I + "b43 b73 b42 b60 b74 b61 " + I + "b43 " + Equal);
            // The real part is shown first, with riP visible while it is.
            Assert.Equal("6", Calculator.Result());
            Assert.True(OutScreen.riP.Visible);
            // One Other gives the imaginary part -2 with iP on, and a second returns to 6, so the
            // toggle cycles between two states.
            Assert.Equal("-2", Other());
            Assert.True(OutScreen.iP.Visible);
            Assert.Equal("6", Other());
        }

        [Fact]
        public void AbsArgConjg()
        {
            StartCmplx();
            // Each function is closed and evaluated on its own line; only the conjugate yields a
            // value with a second part, real 2 and imaginary -3 after Other.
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
            // A value with no real part still has a defined argument, 90 in the default degree
            // unit.
            Calculator.Press(Shift + "b42 b42 b71 " + I + "b43 " + Equal);
            Assert.Equal("90", Calculator.Result());
            // The same kind of value sent through SHIFT b73 gives modulus 2 first and angle 90
            // after Other, the polar form also used in ToPolarAndToRectangular.
            Calculator.Press("b71 " + I + Shift + "b73 " + Equal);
            Assert.Equal("2", Calculator.Result());
            Assert.Equal("90", Other());
        }

        [Fact]
        public void ArgOfANegativeRealPartAddsAHalfTurnInTheAngleUnit()
        {
            StartCmplx();
            // Mode is asserted before each calculation so the expected numbers are tied to the
            // unit actually set.
            Calculator.Press("b06 b06 b06 b06 b71");
            Assert.Equal(2, Config.Configure.Mode);
            Calculator.Press(Shift + "b42 b42 b30 b70 b73 " + I + "b43 " + Equal);
            // 2.35619449 is 3π/4 in radians and 150 is the same angle in grads (135 degrees), so
            // the half turn for a negative real part is added in whichever unit is active.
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
            // 1.414213562 is √2 and 45 the angle, the modulus and argument of 1 + i; angleP marks
            // that the second part is an angle.
            Assert.Equal("1.414213562", Calculator.Result());
            Assert.Equal("45", Other());
            Assert.True(OutScreen.angleP.Visible);
            Calculator.Press("b71 " + Shift + "b30 b62 b80 " + Shift + "b74 " + Equal);
            // Modulus 2 at 60 degrees converts back to 1 and 1.732050808 (2·cos 60 and 2·sin 60),
            // and iP shows the second part is imaginary again.
            Assert.Equal("1", Calculator.Result());
            Assert.Equal("1.732050808", Other());
            Assert.True(OutScreen.iP.Visible);
        }

        [Fact]
        public void AngleEntry()
        {
            StartCmplx();
            Calculator.Press("b71 " + Shift + "b30 b72 b80 " + Equal);
            // A value entered in modulus-angle form is shown in rectangular form after =: 2 at 30
            // degrees is √3 + i.
            Assert.Equal("1.732050808", Calculator.Result());
            Assert.Equal("1", Other());
        }

        [Fact]
        public void CosineIsZeroAtAnOddQuarterTurn()
        {
            StartCmplx();
            Calculator.Press("b34 b52 b80 " + Equal);
            // Cosine at 90 must display exactly 0, not a tiny rounding residue.
            Assert.Equal("0", Calculator.Result());
            // 2 angle 90 is 2i: a zero real part shows the imaginary part alone.
            Calculator.Press("b71 " + Shift + "b30 b52 b80 " + Equal);
            Assert.Equal("2", Calculator.Result());
            Assert.True(OutScreen.iP.Visible);
            // riP marks a two-part value in ArithmeticTogglesRealAndImaginary, so its absence
            // confirms no real part is on display.
            Assert.False(OutScreen.riP.Visible);
        }

        [Fact]
        public void StoreAndRecall()
        {
            StartCmplx();
            // The value is stored with SHIFT b40 and recalled with b40 of the same register;
            // Result shows its real part, 2.
            Calculator.Press("b71 b73 b72 " + I + Shift + "b40 b30");
            Calculator.Press("b40 b30");
            Assert.Equal("2", Calculator.Result());
            // A sum that uses the recalled register keeps its imaginary part, so both parts of the
            // result read 3.
            Calculator.Press("b01 b30 b73 b70 " + Equal);
            Assert.Equal("3", Calculator.Result());
            Assert.Equal("3", Other());
            // The memory keys write into M; Result still reads 3 afterwards, and mStatus turns on
            // once M has been written.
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
            // Up steps back through history: the first press shows the oldest entry 6, a second
            // press stays on it, and down moves on to the complex entry whose parts both read 1.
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
            // Several exits from an error are tried in turn, and each must leave the calculator
            // ready for a line that evaluates normally.
            Calculator.Press("b05 b53");
            Calculator.Type("1=");
            Assert.Equal("1", Calculator.Result());
            Calculator.Type("2+)=");
            Assert.True(ErrorShown());
            // Left reopens 2+) with the cursor at its end, so DEL removes ")" and the typed 3
            // completes 2+3, which is 5.
            Calculator.Press("b04 b53");
            Calculator.Type("3=");
            Assert.Equal("5", Calculator.Result());
            // The angle key with no value before it must give an error.
            Calculator.Press(Shift + "b30 b72 b80 " + Equal);
            Assert.True(ErrorShown());
            // After AC, a second SHIFT b73 directly after the first in one line must also be
            // rejected.
            Calculator.Press("b54 b70 b73 " + I + Shift + "b73 b73 b70 " + Equal);
            Assert.True(ErrorShown());
        }

        [Fact]
        public void PowerWithoutALeftOperandIsASyntaxErrorAlsoInAColonRun()
        {
            StartCmplx();
            Calculator.Press("b23 b71 " + Equal);                 // ^ 2 =
            // A power key with nothing on its left is a syntax error on a line of its own.
            Assert.StartsWith("S y n t a x", Calculator.Line());
            Calculator.Press("b54 b70 b01 b11 b23 b71 " + Equal); // AC 1 : ^ 2 =
            // In a colon run the first statement evaluates to 1; only the next = reaches ^ 2 and
            // shows the error.
            Assert.Equal("1", Calculator.Result());
            Calculator.Press(Equal);
            Assert.StartsWith("S y n t a x", Calculator.Line());
            // AC must clear both the message and the unfinished run so a fresh line evaluates.
            Calculator.Press("b54");
            Calculator.Type("6*7=");
            Assert.Equal("42", Calculator.Result());
        }

        [Fact]
        public void NegativeResultsBeyondTheIntRangeAndInDegrees()
        {
            StartCmplx();
            Calculator.Type("0-3000000000=");
            // 3000000000 lies beyond the 32-bit int range, so the negative result must be
            // formatted without losing digits.
            Assert.Equal("-3000000000", Calculator.Result());
            Calculator.Type("1+10.05/3600=");
            Calculator.Press("b31");                              // 1°0'10.05"
            // Result joins the degree, minute and second fields with the {161} marker; 10.05/3600
            // of a degree is 10.05 seconds.
            Assert.Equal("1{161}0{161}10.05", Calculator.Result());
            Calculator.Type("1.999999=");
            Calculator.Press("b31");                              // 2°0'0", not 1°60'0"
            // 1.999999 degrees is 1, 59 minutes and 59.9964 seconds, so rounding the seconds must
            // carry into minutes and then degrees.
            Assert.Equal("2{161}0{161}0", Calculator.Result());
        }

        [Fact]
        public void ImpliedProductWithANegatedDegreeValue()
        {
            StartCmplx();
            Calculator.Type("(2)~1");
            Calculator.Press("b31");
            Calculator.Type("30");
            Calculator.Press("b31 " + Equal);                     // (2)(-)1°30° =
            // The ~ key negates, so (2) times -1 degree 30 minutes is -3 degrees; the implied
            // product must apply to the whole negated degree value.
            Assert.Equal("-3{161}0{161}0", Calculator.Result());
        }

        [Fact]
        public void CubeRootOfANegativeNumber()
        {
            StartCmplx();
            Calculator.Press(Shift + "b21 b30 b51 " + Equal);     // cube root (-)8 =
            // The cube root of -8 must come out as the real -2 in this mode.
            Assert.Equal("-2", Calculator.Result());
        }

        [Fact]
        public void EngShowsAValueBelowOneInNorm2()
        {
            StartCmplx();
            Calculator.Press("b06 b06 b06 b06 b06 b72 b71");      // Norm 2
            Calculator.Press("b06 b06 b06 b06 b06 b06 b70 b70");  // Eng
            Calculator.Type("0.5=");
            // Under Norm 2 with Eng set, 0.5 shows as 500, and the line ends with the prefix text
            // "mili".
            Assert.Equal("500", Calculator.Result());
            Assert.EndsWith("mili", Calculator.Line());
        }

        [Fact]
        public void ALineTypedDuringAColonRunIsKeptAfterItsError()
        {
            StartCmplx();
            Calculator.Press("b70 b01 b11 b71 " + Equal);         // 1 : 2 =
            Calculator.Type("5/0=");
            Assert.True(ErrorShown());
            Calculator.Press("b04");
            // The line typed while the 1 : 2 run is pending replaces the run, and after its error,
            // left returns to that typed line rather than to the colon statement.
            Assert.StartsWith("char5 div char0 blank", Calculator.Line());
        }

        [Fact]
        public void DownKeepsATypedLineWithTheCursorAtItsStart()
        {
            StartCmplx();
            Calculator.Type("1=2=");
            Calculator.Press("b54");
            Calculator.Type("12");
            Calculator.Press("b04 b04 b03 " + Equal);             // left left, down, =
            // A typed 12 with the cursor moved to its start must survive the down key: down keeps
            // an unevaluated line instead of stepping into history.
            Assert.Equal("12", Calculator.Result());
        }

        [Fact]
        public void DelAtTheEndInInsertMode()
        {
            StartCmplx();
            Calculator.Press("b70 b71 b72 " + Shift + "b53 b53 b60"); // 123, INS, DEL, 4
            Calculator.Press(Shift + "b53 " + Equal);             // INS =
            // DEL at the end in insert mode removes the final 3, so 4 follows 12, and the second
            // INS leaves insert mode before =.
            Assert.Equal("124", Calculator.Result());
        }

        [Fact]
        public void ALineTakesNoKeyPast79()
        {
            StartCmplx();
            Calculator.Type(new string('1', 79) + "2=");         // the 80th key is dropped
            // 79 ones is about 1.111111111×10^78; had the trailing 2 been kept, the number would
            // have 80 digits and an exponent of 79, so E+78 proves the key was dropped.
            Assert.Equal("1.111111111E+78", Calculator.Result());
        }

        [Fact]
        public void ClearMenuKeepsTheTypedLineInEditing()
        {
            StartCmplx();
            Calculator.Type("1=");
            Calculator.Press(Shift + "b83 b54");                  // DRG menu left with AC
            Calculator.Type("2+3");
            Calculator.Press(Shift + "b06 b70 b53 " + Equal);     // SHIFT CLR Mcl, DEL, =
            // Leaving the DRG menu with AC, then choosing Mcl and pressing DEL, must not discard
            // 2+3: the line still evaluates to 5.
            Assert.Equal("5", Calculator.Result());
        }
    }
}
