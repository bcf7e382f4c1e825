/*
 * Drives the calculator by key codes and typed text in SD statistics mode, then checks the result
 * field, the text line and the visibility of indicators. It covers storing data with and without a
 * frequency, editing points in the data view, the sum, variable and distribution menus, display
 * formats, degree and angle-unit input, and recovery after errors. Most tests start through
 * StartSd, which calls Calculator.Start, enters SD and stores each given value. Expected numbers
 * follow from the stored data: for example, 1, 2 and 3 give n 3, sum 6 and mean 2.
 */
using Xunit;
using Screen = MIVIREX.DisplayScreen.Screen;

namespace MIVIREX.Tests
{
    /// <summary>SD mode (MODE MODE 1): one test per job, then its error paths.</summary>
    public class SdTests
    {
        /// <summary>
        /// Error texts are compared with Assert.Equal against the whole line, so any extra padding
        /// or characters in the displayed line make the test fail.
        /// </summary>
        const string SyntaxError = "S y n t a x blank E R R O R";
        const string MathError = "blank blank M a t h blank E R R O R";

        /// <summary>Starts the program, enters SD through the MODE pages and stores each value with DT.</summary>
        static void StartSd(params string[] data)
        {
            Calculator.Start();
            // This key sequence runs before any data is stored, so each value reaches the SD store
            // and not the COMP line.
            Calculator.Press("b06 b06 b70");
            // With no arguments the loop is skipped, and the test starts in SD with an empty store
            // and a result of 0.
            foreach (string x in data)
            {
                Calculator.Type(x);
                Calculator.Press("b45");
            }
        }

        [Fact]
        public void DataEntryWithDtAndWithAFrequency()
        {
            StartSd();
            Assert.True(Screen.sdP.Visible);
            Assert.Equal("0", Calculator.Result());
            Calculator.Type("1");
            Calculator.Press("b45");                         // 1 DT
            Assert.StartsWith("n equal", Calculator.Line());
            Assert.Equal("1", Calculator.Result());
            // The store already holds 1 with frequency 1. Adding 5 with frequency 3 gives n = 1 +
            // 3 = 4, which is the result checked next.
            Calculator.Press("b61 b00 b44 b72 b45");         // 5 ; 3 DT
            Assert.Equal("4", Calculator.Result());
            // The frequency weights the sum: 1 + 5 × 3 = 16.
            Calculator.Press("b00 b70 b71 b84");             // sum x =
            Assert.Equal("16", Calculator.Result());
        }

        [Fact]
        public void DataViewShowsAndEditsAPoint()
        {
            StartSd("1", "2", "3");
            Calculator.Press("b54 b03");                     // AC, down: x1=
            Assert.StartsWith("x char1 equal", Calculator.Line());
            Assert.Equal("1", Calculator.Result());
            Calculator.Press("b03 b03");                     // Freq1=, x2=
            Assert.StartsWith("x char2 equal", Calculator.Line());
            Assert.Equal("2", Calculator.Result());
            // Typing over x2 and pressing = replaces 2 with 5 in the store, so the sum of 1, 5 and
            // 3 checked below is 9.
            Calculator.Type("5=");
            Assert.Equal("5", Calculator.Result());
            Calculator.Press("b54 b00 b70 b71 b84");         // AC leaves; sum x =
            Assert.Equal("9", Calculator.Result());
            Calculator.Press("b54 b03");                     // x1=
            Calculator.Type("4");
            // The 4 typed into x1 must survive moving the cursor and leaving with down. Otherwise
            // the next sum would still count the old 1.
            Calculator.Press("b04 b03 b84");                 // left to the line start, down: the typed 4 stays
            Assert.Equal("4", Calculator.Result());
            Calculator.Press("b54 b00 b70 b71 b84");         // sum x = 4+5+3
            Assert.Equal("12", Calculator.Result());
        }

        [Fact]
        public void EditingTheLineKeepsWhatWasTyped()
        {
            StartSd("1");
            Calculator.Type("7+1");
            // On an ordinary line, moving left to the start and pressing down must neither open
            // the data view nor drop the typed 7+1. The = then gives 8.
            Calculator.Press("b04 b04 b04 b03 b84");         // left to the line start, down: no data view
            Assert.Equal("8", Calculator.Result());
            Calculator.Type("123");
            // Deleting at the end of 123 removes the 3. The later 4 must be appended after the 12,
            // so the result is 124, not 412 or 1243.
            Calculator.Press("b00 b53 b53");                 // INS, DEL at the end
            Calculator.Press("b60 b00 b53 b84");             // 4, INS, =
            Assert.Equal("124", Calculator.Result());
        }

        [Fact]
        public void AcOutOfTheDataViewTakesItsArrowMarks()
        {
            StartSd("1", "2", "3");
            Calculator.Press("b54 b03 b03");                 // AC, down twice: Freq1=
            // While the view shows a frequency line in the middle of the data, both up and down
            // marks are lit. The next AC must clear both.
            Assert.True(Screen.UpP.Visible && Screen.DownP.Visible);
            Calculator.Press("b54");                         // AC leaves the view
            Assert.False(Screen.UpP.Visible || Screen.DownP.Visible);
        }

        [Fact]
        public void SumsMenu()
        {
            StartSd("1", "2", "3");
            Calculator.Press("b00 b70 b70 b84");             // sum x^2
            // 1² + 2² + 3² = 14. Each menu pick is followed by the = key, so the result is shown
            // directly.
            Assert.Equal("14", Calculator.Result());
            Calculator.Press("b00 b70 b71 b84");             // sum x
            Assert.Equal("6", Calculator.Result());
            Calculator.Press("b00 b70 b72 b84");             // n
            Assert.Equal("3", Calculator.Result());
        }

        [Fact]
        public void VariablesMenu()
        {
            StartSd("1", "2", "3");
            Calculator.Press("b00 b71 b70 b84");             // mean
            Assert.Equal("2", Calculator.Result());
            Calculator.Press("b00 b71 b71 b84");             // sigma n
            // Population deviation of 1, 2, 3: the squared deviations sum to 2, and sqrt(2 / 3) ≈
            // 0.8164965809. With n − 1 the value is sqrt(2 / 2) = 1, checked after it.
            Assert.Equal(0.8164965809, double.Parse(Calculator.Result()), 8);
            Calculator.Press("b00 b71 b72 b84");             // sigma n-1
            Assert.Equal("1", Calculator.Result());
        }

        [Fact]
        public void Distributions()
        {
            StartSd("1", "2", "3");
            Calculator.Press("b00 b72 b70 b70 b43 b84");     // P(1)
            // P, Q and R give the standard normal values at 1: P(1) ≈ 0.8413 is the lower tail,
            // Q(1) = P(1) − 0.5 ≈ 0.3413, and R(1) = 1 − P(1) ≈ 0.1587.
            Assert.Equal(0.8413, double.Parse(Calculator.Result()), 4);
            Calculator.Press("b00 b72 b71 b70 b43 b84");     // Q(1)
            Assert.Equal(0.3413, double.Parse(Calculator.Result()), 4);
            Calculator.Press("b00 b72 b72 b70 b43 b84");     // R(1)
            Assert.Equal(0.1587, double.Parse(Calculator.Result()), 4);
            // The normalized value of 3 is (3 − mean) / σn = (3 − 2) / 0.8164965809 ≈ 1.224744871,
            // shown with ten significant digits.
            Calculator.Press("b72 b00 b72 b60 b84");         // 3 ->t
            Assert.Equal("1.224744871", Calculator.Result());
        }

        [Fact]
        public void SciShowsTheExponentOfTheResult()
        {
            StartSd();
            Calculator.Press("b06 b06 b06 b06 b06 b71 b72"); // Sci 3
            Calculator.Type("123456=");
            // Sci 3 keeps three significant digits plus an exponent: 123456 becomes 1.23E+05 and
            // 1/3 becomes 3.33E-01.
            Assert.Equal("1.23E+05", Calculator.Result());
            Calculator.Type("1/3=");
            Assert.Equal("3.33E-01", Calculator.Result());
            Calculator.Press("b06 b06 b06 b06 b06 b72 b71"); // Norm 2
            // Eng is switched on only after Norm 2 replaces Sci. 1/2 then shows as 500 with the
            // milli mark at the end of the line, not as an exponent.
            Calculator.Press("b06 b06 b06 b06 b06 b06 b70 b70"); // Eng on
            Calculator.Type("1/2=");
            Assert.Equal("500", Calculator.Result());
            Assert.EndsWith("mili", Calculator.Line());
        }

        [Fact]
        public void CubeRootAndPermutationKeys()
        {
            StartSd();
            Calculator.Press("b00 b21");                     // cube root
            Calculator.Type("~8=");
            // A negative radicand must give the real cube root, −2, not an error. 5 nPr 2 = 5 × 4
            // = 20.
            Assert.Equal("-2", Calculator.Result());
            Calculator.Press("b61 b00 b63 b71 b84");         // 5 nPr 2 =
            Assert.Equal("20", Calculator.Result());
        }

        [Fact]
        public void FullDataStoreShowsItsMessage()
        {
            StartSd();
            // 80 single points fill the store, so n is 80. The next DT shows the full message and
            // is not stored.
            for (int i = 0; i < 80; i++) Calculator.Press("b70 b45");
            Assert.Equal("80", Calculator.Result());
            Calculator.Press("b70 b45");
            Assert.EndsWith("D a t a blank F u l l", Calculator.Line());
            Calculator.Press("b54");                         // EditOFF ESC
            Assert.StartsWith("E d i t O F F", Calculator.Line());
            // After the EditOFF choice the store grows past 80 without opening the view, so n
            // reaches 81.
            Calculator.Press("b70 b70 b45");                 // 1: store without the view
            Assert.Equal("81", Calculator.Result());
        }

        [Fact]
        public void MemoryClearAndAngleSetupKeepTheResult()
        {
            StartSd("1", "2", "3");
            Calculator.Press("b61 b00 b40 b30");             // 5 STO A
            // Memory clear resets both the shown result and register A to 0. The statistics data
            // is kept, so n is still 3.
            Calculator.Press("b00 b06 b70 b84");             // SHIFT CLR Mcl =
            Assert.Equal("0", Calculator.Result());
            Calculator.Press("b01 b30 b84");                 // ALPHA A =
            Assert.Equal("0", Calculator.Result());
            Calculator.Press("b00 b70 b72 b84");             // n: the data stays
            Assert.Equal("3", Calculator.Result());
            // Changing the angle unit through the MODE pages must leave the last result, 3, on
            // display.
            Calculator.Press("b06 b06 b06 b06 b70");         // MODE pages: Deg
            Assert.Equal("3", Calculator.Result());
        }

        [Fact]
        public void RclRecallsARegisterStoredInComp()
        {
            // No StartSd here: the value goes into A while still in COMP. Recalling it in SD shows
            // that registers survive the mode change.
            Calculator.Start();
            Calculator.Press("b50 b00 b40 b30");             // COMP: 7 STO A
            Calculator.Press("b06 b06 b70 b40 b30 b84");     // SD: RCL A =
            Assert.Equal("7", Calculator.Result());
            Calculator.Type("1=");
            // RCL is pressed right after a result, not while editing a line, and must show A's 7
            // without another =.
            Calculator.Press("b40 b30");                     // after a result RCL shows the value at once
            Assert.Equal("7", Calculator.Result());
        }

        [Fact]
        public void ShiftB31ShowsTheResultInDegreesMinutesSeconds()
        {
            // This expected text is shared by three checks: converting a data point, converting a
            // result, and entering the value with degree marks.
            const string Dms = "1{161}30{161}0";             // 1°30'0"
            StartSd("1.5");
            Calculator.Press("b54 b03 b00 b31");             // data view x1=, SHIFT b31
            Assert.Equal(Dms, Calculator.Result());
            Calculator.Press("b54");
            Calculator.Type("1.5=");
            Calculator.Press("b00 b31");
            Assert.Equal(Dms, Calculator.Result());
            // Pressing the same key twice toggles back to the decimal form 1.5.
            Calculator.Press("b00 b31");                     // and back
            Assert.Equal("1.5", Calculator.Result());
            Calculator.Type("1.5");
            Calculator.Press("b00 b31 b84");                 // while editing it types the degree mark
            Assert.Equal(Dms, Calculator.Result());
            Calculator.Type("(2)~1");
            // The degree key here marks the typed −1 and 30 as a degree value. Multiplying it by
            // (2) gives 2 × −1.5 = −3, shown as −3 degrees with zero minutes and seconds.
            Calculator.Press("b31 b72 b80 b31 b84");         // (2)(-)1°30° =
            Assert.Equal("-3{161}0{161}0", Calculator.Result());
            Calculator.Type("1.999999999=");
            Calculator.Press("b00 b31");                     // 59'59.99996" rounds up into the next degree
            Assert.Equal("2{161}0{161}0", Calculator.Result());
            // 0.0008472222222 of a degree is 0.0008472222222 × 3600 ≈ 3.05 seconds, with zero
            // minutes.
            Calculator.Type("1.0008472222222=");
            Calculator.Press("b00 b31");                     // 1 deg 0' 3.05"
            Assert.Equal("1{161}0{161}3.05", Calculator.Result());
        }

        [Fact]
        public void ShiftB83PutsInTheDrgMenusUnitMark()
        {
            StartSd("1");
            // Radians are chosen first, so a value marked as degrees must be converted: 90° = π/2
            // ≈ 1.570796327.
            Calculator.Press("b06 b06 b06 b06 b71");         // MODE pages: Rad
            Calculator.Type("90");
            Calculator.Press("b00 b83 b70");                 // SHIFT b83, 1: degrees
            Assert.StartsWith("char9 char0 degree", Calculator.Line());
            Calculator.Press("b84");
            Assert.Equal("1.570796327", Calculator.Result());
            Calculator.Type("100");
            // 100 grads is also a right angle, so the same π/2 appears.
            Calculator.Press("b00 b83 b72 b84");             // 3: grads
            Assert.Equal("1.570796327", Calculator.Result());
            Calculator.Press("b54 b03");                     // data view x1=
            Calculator.Type("90");
            // The unit mark also works while editing x1 in the data view, not only on the
            // calculation line.
            Calculator.Press("b00 b83 b70 b84");
            Assert.Equal("1.570796327", Calculator.Result());
        }

        [Fact]
        public void NegativeWholeResultsBelowTheIntRangeAreShown()
        {
            StartSd();
            // −3000000000 is below Int32.MinValue (−2147483648), so the whole-number display must
            // not go through an int.
            Calculator.Type("0-3000000000=");
            Assert.Equal("-3000000000", Calculator.Result());
        }

        [Fact]
        public void AnOverflowingProductEndsInAnErrorInsteadOfHanging()
        {
            StartSd();
            // The product is 1E396, past the largest double (about 1.8E308), so the evaluation
            // ends in an error. AC then clears it so that 2= works again.
            Calculator.Press("b70 b82 b52 b52 b63 b70 b82 b52 b52 b63 b70 b82 b52 b52 b63 b70 b82 b52 b52 b84"); // 1E99x1E99x1E99x1E99=
            Assert.EndsWith("E R R O R", Calculator.Line());
            Calculator.Press("b54");
            Calculator.Type("2=");
            Assert.Equal("2", Calculator.Result());
        }

        [Fact]
        public void ErrorsShowTheirMessageAndGiveTheLineBack()
        {
            StartSd();
            // With an empty store the mean divides by n = 0, which raises a math error. AC then
            // brings back a result of 0.
            Calculator.Press("b00 b71 b70 b84");             // mean with no data
            Assert.Equal(MathError, Calculator.Line());
            Calculator.Press("b54");
            Assert.Equal("0", Calculator.Result());
            Calculator.Press("b21 b30 b70 b84");             // sqrt(-1)
            Assert.Equal(MathError, Calculator.Line());
            // A line that ends in an operator cannot be stored with DT and gives a syntax error.
            // The left key afterwards puts back the 1+ for editing.
            Calculator.Press("b54 b70 b73 b45");             // 1+ DT
            Assert.Equal(SyntaxError, Calculator.Line());
            Calculator.Press("b04");                         // left: back to the line
            Assert.StartsWith("char1 add", Calculator.Line());
            // One stored point makes n − 1 = 0, so σn−1 is a math error.
            Calculator.Press("b54 b61 b45 b00 b71 b72 b84"); // sigma n-1 of one point
            Assert.Equal(MathError, Calculator.Line());
            // The second statement of 1 : 3000000000 x! overflows while it is shown.
            Calculator.Press("b54 b70 b01 b11");
            Calculator.Type("3000000000");
            Calculator.Press("b00 b12");
            Calculator.Type("==");
            Assert.Equal(MathError, Calculator.Line());
            // A line typed while 1+1 : 2+2 is shown comes back after its error.
            Calculator.Press("b54 b70 b73 b70 b01 b11 b71 b73 b71 b84");
            // The line that comes back after the division by zero must be the new 7/0 line, not
            // the earlier multi-statement line.
            Calculator.Type("7/0=");
            Assert.Equal(MathError, Calculator.Line());
            Calculator.Press("b04");
            Assert.StartsWith("char7 div char0", Calculator.Line());
        }
    }
}
