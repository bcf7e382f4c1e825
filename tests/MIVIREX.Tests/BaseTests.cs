using MIVIREX.DisplayScreen;
using MIVIREX.ResMan;
using Xunit;

namespace MIVIREX.Tests
{
    public class BaseTests
    {
        /// <summary>
        /// Each key string ends with a space so the constants can be concatenated into one Press
        /// sequence.
        /// </summary>
        const string Dec = "b22 ", Hex = "b23 ", Bin = "b24 ", Oct = "b25 ", Logic = "b12 ", Equal = "b84 ";

        /// <summary>Starts the program and enters BASE-N through the second MODE page.</summary>
        static void StartBase()
        {
            Calculator.Start();
            Calculator.Press("b06 b06 b72");
            Assert.Equal("0", Calculator.Result());
            // BASE-N opens in decimal, which the dcfix indicator in the first expression cell
            // shows.
            Assert.Equal((int)FontRes.dcfix, OutScreen.arrayExp[0].Image);
        }

        static bool ErrorShown()
        {
            // Spaces are removed first because Line joins glyph names with spaces.
            return Calculator.Line().Replace(" ", "").Contains("ERROR");
        }

        [Fact]
        public void ConvertsBetweenBases()
        {
            StartBase();
            // 32 is 20 in hex, 100000 in binary and 40 in octal; each base key converts the shown
            // answer in place.
            Calculator.Type("32=");
            Calculator.Press(Hex);
            Assert.Equal("20", Calculator.Result());
            Assert.Equal((int)FontRes.hcfix, OutScreen.arrayExp[0].Image);
            Calculator.Press(Bin);
            Assert.Equal("100000", Calculator.Result());
            Calculator.Press(Oct);
            Assert.Equal("40", Calculator.Result());
            Calculator.Press(Dec);
            Assert.Equal("32", Calculator.Result());
        }

        [Fact]
        public void HexDigits()
        {
            StartBase();
            // A hex answer must show its letter digit with the numB glyph, not a decimal glyph.
            Calculator.Press(Hex + "b30 b73 b70 " + Equal);
            Assert.Equal((int)FontRes.numB, OutScreen.arrayR[0].Image);
            Calculator.Press("b34");
            Assert.Equal((int)FontRes.eBold, Screen.arrayE[0].Image);
            // The first arrayE glyph is checked again after a further calculation and after an
            // error cleared with AC, so neither may reset it.
            Calculator.Press("b54 b70 " + Logic + "b70 b70 " + Equal + "b34");
            Assert.Equal((int)FontRes.eBold, Screen.arrayE[0].Image);
            Calculator.Type("1/0=");
            Calculator.Press("b54 b34");
            Assert.Equal((int)FontRes.eBold, Screen.arrayE[0].Image);
        }

        [Fact]
        public void LogicPages()
        {
            StartBase();
            // Logic is pressed once, twice or three times before an item digit, and each count
            // reaches a separate menu page.
            Calculator.Press("b72 " + Logic + "b70 b71 " + Equal);
            Assert.Equal("2", Calculator.Result());
            Calculator.Press("b61 " + Logic + Logic + "b70 b72 " + Equal);
            Assert.Equal("6", Calculator.Result());
            Calculator.Press(Logic + Logic + "b71 b80 " + Equal);
            // Negative results such as -1 and -5 come back in signed decimal.
            Assert.Equal("-1", Calculator.Result());
            Calculator.Press(Logic + Logic + "b72 b61 " + Equal);
            Assert.Equal("-5", Calculator.Result());
            Calculator.Press(Logic + Logic + Logic + "b71 b35 b73 " + Logic + Logic + Logic + "b70 b70 " + Equal);
            Assert.Equal("16", Calculator.Result());
        }

        [Fact]
        public void StoreAndRecall()
        {
            StartBase();
            // 7 STO A; RCL A right after shows 7, and A x 2 gives 14.
            Calculator.Press("b50 b00 b40 b30");
            Calculator.Press("b40 b30");
            Assert.Equal("7", Calculator.Result());
            Calculator.Press("b01 b30 b63 b71 " + Equal);
            Assert.Equal("14", Calculator.Result());
            Calculator.Press("b54 b40 b30 " + Equal);
            Assert.Equal("7", Calculator.Result());
            // 0 STO M, 4 M+, 1 M- leaves M at 3, which also lights the memory indicator.
            Calculator.Press("b80 b00 b40 b45 b60 b45 b70 b00 b45 b40 b45");
            Assert.Equal("3", Calculator.Result());
            Assert.True(Screen.mStatus.Visible);
        }

        [Fact]
        public void ErrorMessageReturnsToTheBaseScreen()
        {
            StartBase();
            Calculator.Type("1/0=");
            Assert.True(ErrorShown());
            Calculator.Press("b54");
            Assert.False(ErrorShown());
            Assert.Equal((int)FontRes.dcfix, OutScreen.arrayExp[0].Image);
            Calculator.Type("6*7=");
            Assert.Equal("42", Calculator.Result());
        }

        [Fact]
        public void RangeAndDigitErrors()
        {
            StartBase();
            // 512 is past the binary range, so converting it is an error, and AC leaves the binary
            // indicator on.
            Calculator.Type("512=");
            Calculator.Press(Bin);
            Assert.True(ErrorShown());
            Calculator.Press("b54");
            Assert.Equal((int)FontRes.bcfix, OutScreen.arrayExp[0].Image);
            // Ten binary ones read back as -1, so the top binary digit acts as a sign.
            Calculator.Type("1111111111=");
            Calculator.Press(Dec);
            Assert.Equal("-1", Calculator.Result());
            Calculator.Press(Bin);
            // 2 is not a binary digit, so entering it in binary is an error.
            Calculator.Type("2=");
            Assert.True(ErrorShown());
        }

        [Fact]
        public void DownKeepsATypedLineWithTheCursorAtItsStart()
        {
            StartBase();
            // Two history lines give down a line to move to; the typed line must be kept instead.
            Calculator.Type("1=2=");
            Calculator.Press("b54");
            Calculator.Type("12");
            Calculator.Press("b04 b04 b03 " + Equal);             // left left, down, =
            Assert.Equal("12", Calculator.Result());
        }

        [Fact]
        public void DelAtTheEndInInsertMode()
        {
            StartBase();
            Calculator.Press("b70 b71 b72 b00 b53 b53 b60");      // 123, INS, DEL, 4
            Calculator.Press("b00 b53 " + Equal);                 // INS =
            Assert.Equal("124", Calculator.Result());
        }

        [Fact]
        public void ClearMenuKeepsTheTypedLineInEditing()
        {
            StartBase();
            Calculator.Type("1=");
            Calculator.Press("b00 b83 b54");                      // DRG menu left with AC
            Calculator.Type("2+3");
            Calculator.Press("b00 b06 b70 b53 " + Equal);         // SHIFT CLR Mcl, DEL, =
            Assert.Equal("5", Calculator.Result());
        }
    }
}
