using MIVIREX.Memory;
using MIVIREX.Config;

namespace MIVIREX.CoreUnknown3.InternalProcess
{
    /// <summary>
    /// Fraction copies of the shared memory values for this mode. Init reloads them from StaMemory,
    /// and memorySTO writes back to both.
    /// </summary>
    class StaMemoryUnknown3
    {
        public static bool DisplayDo;
        public static Fraction Ans;
        public static Fraction A;
        public static Fraction B ;
        public static Fraction C ;
        public static Fraction D;
        public static Fraction E ;
        public static Fraction F ;
        public static Fraction X;
        public static Fraction Y;
        /// <summary>
        /// Assign through M rather than mM so that StaMemory.M and the memory indicator stay in
        /// step.
        /// </summary>
        static Fraction mM;
        public static Fraction M
        {
            set
            {
                mM = value;
                StaMemory.M = mM.Value;
                // Setting M also shows the on-screen memory indicator whenever M is nonzero.
                DisplayScreen.Screen.mStatus.Visible = mM != (Fraction)0;
            }
            get
            {
                return mM;
            }
        }
        public static void Init()
        {
            A = (Fraction)StaMemory.A;
            B = (Fraction)StaMemory.B;
            C = (Fraction)StaMemory.C;
            D = (Fraction)StaMemory.D;
            E = (Fraction)StaMemory.E;
            F = (Fraction)StaMemory.F;

            X = (Fraction)StaMemory.X;
            Y = (Fraction)StaMemory.Y;
            // M goes through its setter, which also writes the value back to StaMemory.M and
            // refreshes the indicator.
            M = (Fraction)StaMemory.M;

            Ans = (Fraction)StaMemory.Ans;

                
        }
        public static Fraction popMemory(STOStyle stoStyle)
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
                default:
                    // Any style without a stored variable, including None, MAdd and MSub, reads as
                    // zero.
                    return Fraction.num0;
            }
        }

        /// <summary>
        /// Reads a variable reference such as "(A)". A to F map to 1 through 6, and X and Y to 7
        /// and 8. Anything else that fits the shape is None.
        /// </summary>
        public static STOStyle checkToken(string token)
        {
            // The token must be exactly three characters, such as "(C)".
            if (token.Length != 3) return STOStyle.None;
            if (token[0] != '(') return STOStyle.None;
            if (token[2] != ')') return STOStyle.None;
            if (token[1] >= 'A' && token[1]<='F')
                return (STOStyle) (1 + token[1] - 'A');
            if (token[1] == 'X' || token[1] == 'Y')
                return (STOStyle)(7 + token[1] - 'X');
            if (token[1] == 'M') return STOStyle.M;
            return STOStyle.None;
        }
         /// <summary>
         /// Reads "[STO_?]" tokens. Any other letter in the slot is cast by its distance from 'A',
         /// with no range check.
         /// </summary>
         public static STOStyle checkSTO(string token)
        {
            if (token=="[M+]") return STOStyle.MAdd;
            if (token == "[M-]") return STOStyle.MSub;
            // Exactly seven characters, as in "[STO_A]".
            if (token.Length != 7) return STOStyle.None;
            if (token.Substring(0, 5) != "[STO_") return STOStyle.None;
            if (token[6] != ']') return STOStyle.None;
            if (token[5] == 'X') return STOStyle.X;
            if (token[5] == 'Y') return STOStyle.Y;
            if (token[5] == 'M') return STOStyle.M;
            // For example, "[STO_C]" gives 'C' - 'A' + 1 = 3, the same value checkToken gives for
            // "(C)".
            return (STOStyle)(token[5] - 'A' + 1);
        }
         public static void memorySTO(Fraction result, STOStyle stoStyle)
         {
             // A~F, X, Y are kept in Memory.StaMemory for the other modes (M through its setter).
             if (stoStyle <= STOStyle.Y) StaMemory.inputMemory(result.Value, stoStyle.ToString()[0]);
             // M+ and M- add to or subtract from M through its setter, so the indicator updates as
             // well.
             if (stoStyle == STOStyle.MAdd)
             {
                 M += result;
                 return;
             }
             if (stoStyle == STOStyle.MSub)
             {
                 M -= result;
                 return;
             }
             // Only plain stores reach this switch, because M+ and M- have already returned.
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
             }
         }
         /// <summary>
         /// Same rules and results as checkToken.
         /// </summary>
         public static STOStyle checkEqual(string token)
         {
             if (token.Length != 3) return STOStyle.None;
             if (token[0] != '(') return STOStyle.None;
             if (token[2] != ')') return STOStyle.None;
             if (token[1] >= 'A' && token[1] <= 'F')
                 return (STOStyle)(1 + token[1] - 'A');
             if (token[1] == 'X' || token[1] == 'Y')
                 return (STOStyle)(7 + token[1] - 'X');
             if (token[1] == 'M') return STOStyle.M;
             return STOStyle.None;
         }
    }
}
