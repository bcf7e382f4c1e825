using MIVIREX.DisplayScreen;
using Xunit;

namespace MIVIREX.Tests
{
    public class MatTests
    {
        /// <summary>
        /// Each key string ends with a space so that Press can join it to further keys. A, B and C
        /// pick Mat A, B and C from the MAT menu.
        /// </summary>
        const string Menu = "b00 b60 ", A = "b00 b60 b72 b70 ", B = "b00 b60 b72 b71 ", C = "b00 b60 b72 b72 ";
        const string Equal = "b84 ";

        /// <summary>Starts the program, enters MAT and sets A, B (2x2) and C (2x3).</summary>
        static void StartMat()
        {
            // Afterwards A = [1 2; 3 4], B = [5 6; 7 8] and C = [1 2 3; 4 5 6].
            Calculator.Start();
            Calculator.Press("b06 b06 b06 b71");
            Assert.True(Screen.matP.Visible);
            Enter("b70 ", "22", "1234");
            Enter("b71 ", "22", "5678");
            Enter("b72 ", "23", "123456");
        }

        /// <summary>Dimensions a matrix (rows, columns) and types its one-digit elements row by row.</summary>
        static void Enter(string matrix, string dim, string elements)
        {
            // Menu b70 opens Dim. Rows and columns are then typed as two separate entries.
            Calculator.Press(Menu + "b70 " + matrix);
            Calculator.Type(dim[0] + "=" + dim[1] + "=");
            // Every char is its own entry, so only one-digit elements can be set this way.
            foreach (char c in elements) Calculator.Type(c + "=");
            Calculator.Press("b54");
        }

        /// <summary>Evaluates the line and reads the matrix viewer element by element.</summary>
        static string Matrix(string keys, int elements)
        {
            // = shows element 11, and each further = moves on row by row. The result is therefore
            // the first elements values in row order. AC leaves the viewer so the next line starts
            // fresh.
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
            // The screen spells the letters apart ("E R R O R"), so spaces are removed before
            // searching.
            return Calculator.Line().Replace(" ", "").Contains("ERROR");
        }

        [Fact]
        public void DimensionAndEdit()
        {
            StartMat();
            Assert.Equal("1 2 3 4", Matrix(A, 4));
            // Edit A (menu b71 b70) opens at A11, and 9= overwrites only that element.
            Calculator.Press(Menu + "b71 b70 ");
            Calculator.Type("9=");
            Calculator.Press("b54");
            Assert.Equal("9 2 3 4", Matrix(A, 4));
            // A Dim with 4 rows is refused with an error.
            Calculator.Press(Menu + "b70 b70 ");
            Calculator.Type("4=");
            Assert.True(ErrorShown());
        }

        [Fact]
        public void RclInAnElementTypesTheRegister()
        {
            Calculator.Start();
            Calculator.Press("b50 b00 b40 b30");             // 7 STO A in COMP
            Calculator.Press("b06 b06 b06 b71 " + Menu + "b70 b70 ");
            Calculator.Type("2=2=");
            // RCL A inside an element enters the register value, 7, stored earlier in COMP.
            Calculator.Press("b40 b30 " + Equal);            // A11: RCL A =
            Calculator.Type("2=3=4=");
            Calculator.Press("b54");
            Assert.Equal("7 2 3 4", Matrix(A, 4));
        }

        [Fact]
        public void ShiftDmsKeyTogglesAResultOrAnElementAndTypesTheMarkWhileEditing()
        {
            Calculator.Start();
            Calculator.Press("b06 b06 b06 b71 ");
            Calculator.Press("b70 b81 b61 " + Equal + "b00 b31");       // 1.5 =, SHIFT b31
            // 1.5 = 1°30'0".
            Assert.Equal("1{161}30{161}0", Calculator.Result());
            Calculator.Press("b70 b00 b31 b72 b80 b00 b31 " + Equal);   // 1 SHIFT b31 30 SHIFT b31 =
            Assert.StartsWith("char1 degree char3 char0 degree", Calculator.Line());
            Calculator.Press(Menu + "b70 b70 ");
            Calculator.Type("2=2=1.5=");                                 // A11 = 1.5
            Calculator.Press("b04 b00 b31");                             // back to A11, SHIFT b31
            Assert.Equal("1{161}30{161}0", Calculator.Result());
        }

        [Fact]
        public void ShiftDmsKeyKeepsTheMinusAndCarriesSixtyMinutes()
        {
            Calculator.Start();
            Calculator.Press("b06 b06 b06 b71 ");
            // With this many degree digits only degrees and minutes are shown, and the minus stays
            // in front.
            Calculator.Type("~123456.5=");
            Calculator.Press("b00 b31");
            Assert.Equal("-123456{161}30", Calculator.Result());
            // 0.999999° = 59.99994 min = 59 min 59.9964 s. This rounds up to 60 s and carries
            // twice, giving 2°0'0.
            Calculator.Type("1.999999=");
            Calculator.Press("b00 b31");
            Assert.Equal("2{161}0{161}0", Calculator.Result());
        }

        [Fact]
        public void DrgMenuMarksAValueASizeOrAnElement()
        {
            Calculator.Start();
            // The unit is Rad, so 90 degrees = π/2 = 1.570796327.
            Calculator.Press("b06 b06 b06 b06 b71 b06 b06 b06 b71 ");  // Rad, MAT
            Calculator.Press("b52 b80 b00 b83 b70 " + Equal);           // 90 SHIFT b83 Deg =
            Assert.Equal("1.570796327", Calculator.Result());
            Calculator.Press(Menu + "b70 b70 ");                        // Dim A
            // A DRG mark on a size entry is accepted, and it stays on the line until =.
            Calculator.Press("b71 b00 b83 b71");                        // rows: 2 SHIFT b83 Rad
            Assert.StartsWith("char2 rMu blank", Calculator.Line());
            Calculator.Press(Equal + "b71 b00 b83 b71");                // =, columns: 2 Rad
            Assert.StartsWith("char2 rMu blank", Calculator.Line());
            Calculator.Press(Equal + "b52 b80 b00 b83 b70 " + Equal);   // =, A11: 90 Deg =
            Calculator.Type("2=3=4=");
            Calculator.Press("b54");
            Assert.Equal("1.570796327 2 3 4", Matrix(A, 4));
        }

        [Fact]
        public void ModeFromEditor()
        {
            StartMat();
            // Changing the angle unit from inside the editor keeps the editor open on A11.
            Calculator.Press(Menu + "b71 b70 b06 b06 b06 b06 b70 ");
            Assert.Equal("1", Calculator.Result());
            Assert.StartsWith("M a t A", Calculator.Line());
            // MODE 1 must return to COMP (InputMode 11) and hide the MAT mark, and COMP must then
            // evaluate 1+2.
            Calculator.Press("b06 b70 ");
            Assert.Equal(11, MIVIREX.Config.Configure.InputMode);
            Assert.False(Screen.matP.Visible);
            Calculator.Type("1+2=");
            Assert.Equal("3", Calculator.Result());
        }

        [Fact]
        public void ViewMatAns()
        {
            StartMat();
            // Only element 11 of A+B is viewed, but MatAns still holds the whole sum.
            Matrix(A + "b73 " + B, 1);
            Assert.Equal("6 8 10 12", Matrix("b00 b60 b72 b60 ", 4));
        }

        [Fact]
        public void ArrowMarksFollowTheCellAndTheLine()
        {
            StartMat();
            Calculator.Press(Menu + "b71 b70 ");             // edit A at A11
            Calculator.Type("1=2=3=4=");                     // back at A11
            Assert.False(Screen.UpP.Visible);
            Assert.True(Screen.DownP.Visible);
            Calculator.Press("b54");                         // AC out of the editor: the line's marks
            Assert.False(Screen.DownP.Visible);
            Calculator.Press(A + Equal);                     // MatAns11
            Assert.False(Screen.UpP.Visible);
            Assert.True(Screen.DownP.Visible);
            Calculator.Press("b54");                         // the line's history marks
            Assert.True(Screen.UpP.Visible);
            Assert.False(Screen.DownP.Visible);
        }

        [Fact]
        public void Arithmetic()
        {
            StartMat();
            // A×B gives 19 = 1·5 + 2·7 and 50 = 3·6 + 4·8. A² (b22) gives 7 = 1·1 + 2·3 and 22 =
            // 3·2 + 4·4.
            Assert.Equal("6 8 10 12", Matrix(A + "b73 " + B, 4));
            Assert.Equal("-4 -4 -4 -4", Matrix(A + "b74 " + B, 4));
            Assert.Equal("19 22 43 50", Matrix(A + "b63 " + B, 4));
            Assert.Equal("2 4 6 8", Matrix("b71 b63 " + A, 4));
            Assert.Equal("7 10 15 22", Matrix(A + "b22 ", 4));
        }

        [Fact]
        public void Determinant()
        {
            StartMat();
            // det A = 1·4 − 2·3 = −2.
            Calculator.Press(Menu + "b05 b70 " + A + Equal);
            Assert.Equal("-2", Calculator.Result());
        }

        [Fact]
        public void Transpose()
        {
            StartMat();
            // The 2x3 matrix C transposes to a 3x2 matrix, read row by row.
            Assert.Equal("1 4 2 5 3 6", Matrix(Menu + "b05 b71 " + C, 6));
        }

        [Fact]
        public void Inverse()
        {
            StartMat();
            // A⁻¹ = (1/−2)·[4 −2; −3 1]. The same key on a plain number gives its reciprocal.
            Assert.Equal("-2 1 1.5 -0.5", Matrix(A + "b12 ", 4));
            Calculator.Type("4");
            Calculator.Press("b12 " + Equal);                // 4 x^-1 =
            Assert.Equal("0.25", Calculator.Result());
        }

        [Fact]
        public void CubeRootOfANegativeValue()
        {
            StartMat();
            Calculator.Press("b00 b21");                     // SHIFT cube root
            Calculator.Type("~8=");
            Assert.Equal("-2", Calculator.Result());
            // An odd root of a negative base is real, both through the cube root and through the
            // x-th root.
            Calculator.Press("b72 b00 b23");                 // 3 SHIFT x-root
            Calculator.Type("(~8)=");
            Assert.Equal("-2", Calculator.Result());
        }

        [Fact]
        public void PolStoresTheAngleOfEveryQuadrant()
        {
            StartMat();
            Calculator.Press("b00 b73");
            // Pol leaves the angle in F: 180 on the negative x axis, −90 on the negative y axis.
            Calculator.Type("~1,0)=");                       // Pol(-1,0) =
            Assert.Equal("1", Calculator.Result());
            Calculator.Press("b40 b35");                     // RCL F
            Assert.Equal("180", Calculator.Result());
            Calculator.Press("b00 b73");
            Calculator.Type("0,~2)=");                       // Pol(0,-2) =
            Calculator.Press("b40 b35");
            Assert.Equal("-90", Calculator.Result());
        }

        [Fact]
        public void NegativeValuesPastTheIntRange()
        {
            StartMat();
            // −3000000000 is below int.MinValue (−2147483648).
            Calculator.Type("~3000000000=");
            Assert.Equal("-3000000000", Calculator.Result());
            Calculator.Press("b31");                         // DMS key: no degree form, value stays
            Assert.Equal("-3000000000", Calculator.Result());
        }

        [Fact]
        public void ProductPastTheDoubleRangeShowsAnError()
        {
            Calculator.Start();
            Calculator.Press("b06 b06 b06 b71 ");
            Calculator.Press("b70 b82 b52 b52 b63 b70 b82 b52 b52 b63 b70 b82 b52 b52 b63 b70 b82 b52 b52 " + Equal); // 1E99x1E99x1E99x1E99=
            Assert.True(ErrorShown());
        }

        [Fact]
        public void EngShowsANormTwoValueUnderOne()
        {
            StartMat();
            Calculator.Press("b06 b06 b06 b06 b06 b72 b71");  // Norm 2
            // In Norm 2, 0.5 stays a plain decimal. Eng rewrites it as 500 with the mili prefix.
            Calculator.Type("1/2=");
            Calculator.Press("b06 b06 b06 b06 b06 b06 b70 b70");  // Eng on
            Assert.Equal("500", Calculator.Result());
            Assert.EndsWith("mili", Calculator.Line());
        }

        [Fact]
        public void DimErrorForUnequalSizes()
        {
            StartMat();
            // A is 2x2 and C is 2x3, so their sum is an error. AC must clear it.
            Calculator.Press(A + "b73 " + C + Equal);
            Assert.True(ErrorShown());
            Calculator.Press("b54");
            Assert.False(ErrorShown());
        }

        [Fact]
        public void Ans()
        {
            StartMat();
            // det A = −2 becomes Ans, and Ans × 3 = −6.
            Calculator.Press(Menu + "b05 b70 " + A + Equal);
            Calculator.Press("b83 b63 b72 " + Equal);
            Assert.Equal("-6", Calculator.Result());
        }

        [Fact]
        public void ClearAll()
        {
            StartMat();
            Calculator.Press(Menu + "b05 b70 " + A + Equal);
            // Clearing all (SHIFT MODE b72 =) also resets Ans to 0.
            Calculator.Press("b00 b06 b72 " + Equal + "b54");
            Assert.Equal("0", Calculator.Result());
            Calculator.Press("b83 " + Equal);
            Assert.Equal("0", Calculator.Result());
        }

        [Fact]
        public void ClearMenuKeepsTheTypedLineEditable()
        {
            Calculator.Start();
            Calculator.Press("b06 b06 b06 b71 ");
            Calculator.Type("1+2=");
            // MODE then AC leaves the menu without a change.
            Calculator.Press("b06 b54");                     // MODE, AC
            Calculator.Type("5");
            // Mcl chosen while a line is open goes into that line. Deleting it leaves 5 to
            // evaluate.
            Calculator.Press("b00 b06 b70");                 // SHIFT MODE, Mcl
            Calculator.Press("b04 b53 " + Equal);            // left, DEL the Mcl, =
            Assert.Equal("5", Calculator.Result());
        }

        [Fact]
        public void DelInInsertModeAtTheLineEnd()
        {
            Calculator.Start();
            Calculator.Press("b06 b06 b06 b71 ");
            // 123, INS, DEL removes the 3, then 4 is typed and INS is switched off, giving 124.
            Calculator.Press("b70 b71 b72 b00 b53 b53 b60 b00 b53 " + Equal); // 123, INS, DEL, 4, INS =
            Assert.Equal("124", Calculator.Result());
        }
    }
}
