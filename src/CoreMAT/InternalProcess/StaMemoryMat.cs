/*
 * Holds the matrix mode's stored values: Ans, the lettered memories A to F, X, Y and M, and four
 * dimensioned matrices addressed by ids 0 to 3. Init loads the lettered memories from
 * Memory.StaMemory, and memorySTO writes a stored value's top-left entry back there when its
 * Dimension is 11. checkToken, checkEqual and checkSTO turn recall, assignment and store tokens
 * into STOStyle values that popMemory and memorySTO act on, and the M property also drives the
 * memory indicator on DisplayScreen.Screen.
 */
using System.Windows.Forms;
using System;
namespace MIVIREX.CoreMAT.InternalProcess
{
    using Memory;

    class StaMemoryMat
    {
        public static bool DisplayDo;
        public static Matrix Ans;
        public static Matrix MatrixAns;
        public static Matrix MatrixA;
        public static Matrix MatrixB;
        public static Matrix MatrixC;
        public static Matrix A;
        public static Matrix B;
        public static Matrix C;
        public static Matrix D;
        public static Matrix E;
        public static Matrix F;
        public static Matrix X;
        public static Matrix Y;
        /// <summary>
        /// M is backed by mM; its setter mirrors the top-left entry into StaMemory.M when Dimension
        /// is 11, and hides DisplayScreen.Screen.mStatus when n is 1 and that entry's TuSo is 0,
        /// showing it otherwise. Every assignment to M, including M += and M -= in memorySTO,
        /// passes through this setter.
        /// </summary>
        static Matrix mM;
        public static Matrix M
        {
            set
            {
                mM = value;
                if (mM.Dimension == 11) StaMemory.M = mM.array[0][0].Value;
                if (mM.n == 1 && mM.array[0][0].TuSo == 0)
                    DisplayScreen.Screen.mStatus.Visible = false;
                else DisplayScreen.Screen.mStatus.Visible = true;
            }
            get { return mM; }
        }
        public static void Init()
        {
            A = (Matrix)StaMemory.A;
            B = (Matrix)StaMemory.B;
            C = (Matrix)StaMemory.C;
            D = (Matrix)StaMemory.D;
            E = (Matrix)StaMemory.E;
            F = (Matrix)StaMemory.F;
            X = (Matrix)StaMemory.X;
            Y = (Matrix)StaMemory.Y;
            // Assigning through the setter means Init also sets the M indicator and mirrors the
            // value back to StaMemory.M when Dimension is 11.
            M = (Matrix)StaMemory.M;
            // Ans is reset to zero rather than loaded.
            Ans = Matrix.num0;
        }
        public static Matrix popMemory(STOStyle stoStyle)
        {
            switch (stoStyle)
            {
                case STOStyle.A:
                    return A;
                case STOStyle.B:
                    return B;
                case STOStyle.C:
                    return C;
                case STOStyle.D:
                    return D;
                case STOStyle.E:
                    return E;
                case STOStyle.F:
                    return F;
                case STOStyle.X:
                    return X;
                case STOStyle.Y:
                    return Y;
                case STOStyle.M:
                    return M;
                // None, MAdd and MSub have no stored value here and yield zero.
                default:
                    return Matrix.num0;
            }
        }
        public static STOStyle checkToken(String token)
        {
            // Only tokens of exactly the form "(L)" name a memory.
            if (token.Length != 3) return STOStyle.None;
            if (token[0] != '(') return STOStyle.None;
            if (token[2] != ')') return STOStyle.None;
            // Letters map by offset, 'C' giving 1 + 2 = 3 and 'Y' giving 7 + 1 = 8, so STOStyle
            // must number A to F as 1 to 6, X as 7 and Y as 8 for the casts to land on the
            // matching names.
            if (token[1] >= 'A' && token[1] <= 'F')
                return (STOStyle)(1 + token[1] - 'A');
            else
                if (token[1] == 'X' || token[1] == 'Y')
                return (STOStyle)(7 + token[1] - 'X');
            else
                if (token[1] == 'M')
                return STOStyle.M;
            return STOStyle.None;
        }
        public static STOStyle checkSTO(String token)
        {
            // M+ and M- are recognised before the length test, which they would fail.
            if (token == "[M+]") return STOStyle.MAdd;
            else if (token == "[M-]") return STOStyle.MSub;
            if (token.Length != 7) return STOStyle.None;
            if (token.Substring(0, 5) != "[STO_") return STOStyle.None;
            if (token[6] != ']') return STOStyle.None;
            if (token[5] == 'X') return STOStyle.X;
            if (token[5] == 'Y') return STOStyle.Y;
            if (token[5] == 'M') return STOStyle.M;
            // Any other letter after "[STO_" maps by offset from 'A', so "[STO_C]" gives 1 + 2 =
            // 3.
            return (STOStyle)(1 + token[5] - 'A');
        }
        public static void memorySTO(Matrix result,STOStyle stoStyle)
        {
            // A~F, X, Y are kept in Memory.StaMemory for the other modes (M through its setter).
            if (stoStyle <= STOStyle.Y && result.Dimension == 11) StaMemory.inputMemory(result.array[0][0].Value, stoStyle.ToString()[0]);
            // M+ and M- update M through its setter, so the indicator and the StaMemory mirror
            // follow, and they return before the plain assignment switch.
            if (stoStyle == STOStyle.MAdd)
            {
                M += result;
                return;
            }
            else if (stoStyle == STOStyle.MSub)
            {
                M -= result;
                return;
            }
            switch (stoStyle)
            {
                case STOStyle.A:
                    A = result;
                    break;
                case STOStyle.B:
                    B = result;
                    break;
                case STOStyle.C:
                    C = result;
                    break;
                case STOStyle.D:
                    D = result;
                    break;
                case STOStyle.E:
                    E = result;
                    break;
                case STOStyle.F:
                    F = result;
                    break;
                case STOStyle.X:
                    X = result;
                    break;
                case STOStyle.Y:
                    Y = result;
                    break;
                case STOStyle.M:
                    M = result;
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// Accepts the same "(L)" tokens as checkToken and maps them identically.
        /// </summary>
        public static STOStyle checkEqual(String token)
        {
            if (token.Length != 3) return STOStyle.None;
            if (token[0] != '(') return STOStyle.None;
            if (token[2] != ')') return STOStyle.None;
            if (token[1] >= 'A' && token[1] <= 'F')
                return (STOStyle)(1 + token[1] - 'A');
            else
                if (token[1] == 'X' || token[1] == 'Y')
                    return (STOStyle)(7 + token[1] - 'X');
                else if (token[1] == 'M')
                    return STOStyle.M;
            return STOStyle.None;
        }
        /// <summary>
        /// Ids 0, 1 and 2 select MatrixA, MatrixB and MatrixC, 3 selects MatrixAns, and any other
        /// id is ignored; the chosen slot gets a fresh Matrix built from m and n.
        /// </summary>
        public static void DimMatrix(int MatrixID, int m, int n)
        {
            switch (MatrixID)
            {
                case 0:
                    MatrixA = new Matrix(m, n);
                    break;
                case 1:
                    MatrixB = new Matrix(m, n);
                    break;
                case 2:
                    MatrixC = new Matrix(m, n);
                    break;
                case 3:
                    MatrixAns = new Matrix(m, n);
                    break;
                default:
                    break;
            }
        }
        public static Matrix PopMatrix(int MatrixID)
        {
            switch (MatrixID)
            {
                case 0:
                    return MatrixA;
                case 1:
                    return MatrixB;
                case 2:
                    return MatrixC;
                case 3:
                    return MatrixAns;
                default:
                    // An unknown id returns Matrix.Matrix03D instead of null.
                    return Matrix.Matrix03D;
            }
        }

        public static void SaveMatrix(int MatrixID, Matrix result)
        {
            switch (MatrixID)
            {
                case 0:
                    MatrixA = result;
                    break;
                case 1:
                    MatrixB = result;
                    break;
                case 2:
                    MatrixC = result;
                    break;
                case 3:
                    MatrixAns = result;
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// Writes one element, so the matrix for that id must already exist through DimMatrix or
        /// SaveMatrix and the indices must lie inside it; unknown ids are ignored.
        /// </summary>
        public static void SaveMatrix(int MatrixID, Fraction result, int iMatrix, int jMatrix)
        {
            switch (MatrixID)
            {
                case 0:
                    MatrixA.array[iMatrix][jMatrix] = result;
                    break;
                case 1:
                    MatrixB.array[iMatrix][jMatrix] = result;
                    break;
                case 2:
                    MatrixC.array[iMatrix][jMatrix] = result;
                    break;
                case 3:
                    MatrixAns.array[iMatrix][jMatrix] = result;
                    break;
                default:
                    break;
            }
        }
    }
}
