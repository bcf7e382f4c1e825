using MIVIREX.DisplayScreen;
using Xunit;

namespace MIVIREX.Tests
{
    public class VctTests
    {
        /// <summary>
        /// Each key string ends in a space so they can be joined; A, B and C differ only in the
        /// last key, which picks the vector.
        /// </summary>
        const string Menu = "b00 b61 ", A = "b00 b61 b72 b70 ", B = "b00 b61 b72 b71 ", C = "b00 b61 b72 b72 ";
        const string Equal = "b84 ";

        /// <summary>Starts the program, enters VCT and sets A, B (size 3) and C (size 2).</summary>
        static void StartVct()
        {
            Calculator.Start();
            Calculator.Press("b06 b06 b06 b72");
            Assert.True(Screen.vctP.Visible);
            // A = (1,2,3), B = (4,5,6) and C = (3,4). The expected results in the tests below are
            // worked from these values.
            Enter("b70 ", "3", "123");
            Enter("b71 ", "3", "456");
            Enter("b72 ", "2", "34");
        }

        /// <summary>Dimensions a vector and types its one-digit elements.</summary>
        static void Enter(string vector, string size, string elements)
        {
            // Menu followed by b70 opens Dim for the chosen vector.
            Calculator.Press(Menu + "b70 " + vector);
            Calculator.Type(size + "=");
            // Each character is one element confirmed by "=", so elements can only be single
            // digits.
            foreach (char c in elements) Calculator.Type(c + "=");
            // b54 leaves the editor, so the next press starts on the calculation line.
            Calculator.Press("b54");
        }

        /// <summary>Evaluates the line and reads the vector viewer element by element.</summary>
        static string Vector(string keys, int elements)
        {
            // The first "=" evaluates and shows element 1, and each further "=" steps to the next.
            // With elements = 1 this only evaluates, which still sets the vector answer.
            Calculator.Press(keys + Equal);
            string s = Calculator.Result();
            for (int i = 1; i < elements; i++)
            {
                Calculator.Press(Equal);
                s += " " + Calculator.Result();
            }
            Calculator.Press("b54");
            return s;
        }

        static bool ErrorShown()
        {
            // Line() separates characters with spaces (e.g. "V c t A"), so the spaces are removed
            // before the search.
            return Calculator.Line().Replace(" ", "").Contains("ERROR");
        }

        [Fact]
        public void DimensionAndEdit()
        {
            StartVct();
            Assert.Equal("1 2 3", Vector(A, 3));
            Calculator.Press(Menu + "b71 b70 ");
            Calculator.Type("9=");
            Calculator.Press("b54");
            Assert.Equal("9 2 3", Vector(A, 3));
            // A size of 4 must be refused with an error.
            Calculator.Press(Menu + "b70 b70 ");
            Calculator.Type("4=");
            Assert.True(ErrorShown());
        }

        [Fact]
        public void DelInInsertModeAtTheLineEndLeavesTheCursorAtTheEnd()
        {
            Calculator.Start();
            Calculator.Press("b06 b06 b06 b72 ");
            Calculator.Type("123");
            Calculator.Press("b00 b53 b53");                             // INS, DEL the 3
            Calculator.Type("4");
            Calculator.Press("b00 b53");                                 // INS off again
            Calculator.Type("=");
            // DEL at the line end removes the 3 and leaves the cursor at the end, so the 4 is
            // appended and the result is 124.
            Assert.Equal("124", Calculator.Result());
        }

        [Fact]
        public void RclInTheSizeAndAnElementTypesTheRegister()
        {
            Calculator.Start();
            Calculator.Press("b72 b00 b40 b30");             // 3 STO A in COMP
            Calculator.Press("b06 b06 b06 b72 " + Menu + "b70 b70 ");
            Calculator.Press("b40 b30 " + Equal);            // size: RCL A =
            Calculator.Press("b40 b30 " + Equal);            // element 1: RCL A =
            Calculator.Type("2=1=");
            Calculator.Press("b54");
            // The recalled 3 sets the size to 3 and is also element 1.
            Assert.Equal("3 2 1", Vector(A, 3));
        }

        [Fact]
        public void ShiftDmsKeyTogglesAResultOrAnElementAndTypesTheMarkWhileEditing()
        {
            Calculator.Start();
            Calculator.Press("b06 b06 b06 b72 ");
            Calculator.Press("b70 b81 b61 " + Equal + "b00 b31");       // 1.5 =, SHIFT b31
            // 1.5 toggles to 1, 30, 0 shown with the mark between them, since 0.5 × 60 = 30.
            Assert.Equal("1{161}30{161}0", Calculator.Result());
            Calculator.Press("b70 b00 b31 b72 b80 b00 b31 " + Equal);   // 1 SHIFT b31 30 SHIFT b31 =
            Assert.StartsWith("char1 degree char3 char0 degree", Calculator.Line());
            Assert.Equal("1{161}30{161}0", Calculator.Result());
            Calculator.Press(Menu + "b70 b70 ");
            Calculator.Type("3=1.5=");                                   // element 1 = 1.5
            Calculator.Press("b04 b00 b31");                             // back to it, SHIFT b31
            Assert.Equal("1{161}30{161}0", Calculator.Result());
        }

        [Fact]
        public void DrgMenuMarksAValueTheSizeOrAnElement()
        {
            Calculator.Start();
            Calculator.Press("b06 b06 b06 b06 b71 b06 b06 b06 b72 ");  // Rad, VCT
            Calculator.Press("b52 b80 b00 b83 b70 " + Equal);           // 90 SHIFT b83 Deg =
            // In Rad mode, 90 marked Deg gives π/2 ≈ 1.570796327.
            Assert.Equal("1.570796327", Calculator.Result());
            Calculator.Press(Menu + "b70 b70 ");                        // Dim A
            Calculator.Press("b72 b00 b83 b71");                        // size: 3 SHIFT b83 Rad
            // The mark is typed into the size entry, yet the size still resolves to 3, as the
            // three elements below show.
            Assert.StartsWith("char3 rMu blank", Calculator.Line());
            Calculator.Press(Equal + "b52 b80 b00 b83 b70 " + Equal);   // =, element 1: 90 Deg =
            Calculator.Type("2=1=");
            Calculator.Press("b54");
            Assert.Equal("1.570796327 2 1", Vector(A, 3));
        }

        [Fact]
        public void ModeFromEditor()
        {
            StartVct();
            Calculator.Press(Menu + "b71 b70 b06 b06 b06 b06 b70 ");
            Assert.Equal("1", Calculator.Result());
            Assert.StartsWith("V c t A", Calculator.Line());
            // Leaving VCT must hide the vctP mark and give back plain arithmetic.
            Calculator.Press("b06 b70 ");
            Assert.Equal(11, MIVIREX.Config.Configure.InputMode);
            Assert.False(Screen.vctP.Visible);
            Calculator.Type("1+2=");
            Assert.Equal("3", Calculator.Result());
        }

        [Fact]
        public void ViewVctAns()
        {
            StartVct();
            // Computes A + B only to make it the vector answer, which is read back on the next
            // line.
            Vector(A + "b73 " + B, 1);
            Assert.Equal("5 7 9", Vector("b00 b61 b72 b60 ", 3));
        }

        [Fact]
        public void DotProduct()
        {
            StartVct();
            // A·B = 1·4 + 2·5 + 3·6 = 32.
            Calculator.Press(A + Menu + "b05 b70 " + B + Equal);
            Assert.Equal("32", Calculator.Result());
        }

        [Fact]
        public void CrossProduct()
        {
            StartVct();
            // A×B = (2·6 − 3·5, 3·4 − 1·6, 1·5 − 2·4) = (−3, 6, −3).
            Assert.Equal("-3 6 -3", Vector(A + "b63 " + B, 3));
        }

        [Fact]
        public void SumAndScalarProduct()
        {
            StartVct();
            Assert.Equal("5 7 9", Vector(A + "b73 " + B, 3));
            // The same b63 key scales a vector: 2 × (1,2,3) = (2,4,6).
            Assert.Equal("2 4 6", Vector("b71 b63 " + A, 3));
        }

        [Fact]
        public void Abs()
        {
            StartVct();
            // |C| = √(3² + 4²) = 5.
            Calculator.Press("b00 b43 " + C + Equal);
            Assert.Equal("5", Calculator.Result());
        }

        [Fact]
        public void CubeRootOfANegativeNumber()
        {
            Calculator.Start();
            Calculator.Press("b06 b06 b06 b72 ");
            // A negative radicand must give the real root −2, not an error.
            Calculator.Press("b00 b21 b30 b51 " + Equal);               // cube root (-)8 =
            Assert.Equal("-2", Calculator.Result());
            Calculator.Press("b72 b00 b23 b42 b30 b51 b43 " + Equal);   // 3 x-root ((-)8) =
            Assert.Equal("-2", Calculator.Result());
        }

        [Fact]
        public void DimErrorForUnequalSizes()
        {
            StartVct();
            // Adding a size-3 and a size-2 vector must raise an error, which b54 then clears.
            Calculator.Press(A + "b73 " + C + Equal);
            Assert.True(ErrorShown());
            Calculator.Press("b54");
            Assert.False(ErrorShown());
        }

        [Fact]
        public void Ans()
        {
            StartVct();
            Calculator.Press(A + Menu + "b05 b70 " + B + Equal);
            // Ans holds the dot product 32, so Ans × 2 = 64.
            Calculator.Press("b83 b63 b71 " + Equal);
            Assert.Equal("64", Calculator.Result());
        }

        [Fact]
        public void ClearAll()
        {
            StartVct();
            Calculator.Press(A + Menu + "b05 b70 " + B + Equal);
            // After clear all, both the result and Ans must read 0.
            Calculator.Press("b00 b06 b72 " + Equal + "b54");
            Assert.Equal("0", Calculator.Result());
            Calculator.Press("b83 " + Equal);
            Assert.Equal("0", Calculator.Result());
        }
    }
}
