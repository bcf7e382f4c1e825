using MIVIREX.Memory;
using MIVIREX.DisplayScreen;

namespace MIVIREX.CoreBase.InternalProcess {
    /// <summary>
    /// class StaMemoryBase; to control calculator static memories and
    /// others functions related.
    /// </summary>
    internal class StaMemoryBase {
        /// <summary>
        /// if do input DO; skip all display while input numbers
        /// </summary>
        public static bool DisplayDo = false;

        // declartion memories
        public static BaseNumber Ans;
        /// <summary>
        /// Registers A-F, X and Y keep STOStyle order, which lets checkToken and checkSTO compute
        /// them by letter offset.
        /// </summary>
        public static BaseNumber A;
        public static BaseNumber B;
        public static BaseNumber C;
        public static BaseNumber D;
        public static BaseNumber E;
        public static BaseNumber F;
        public static BaseNumber X;
        public static BaseNumber Y;

        /// <summary>
        /// special memory M; when value = 0; [M] no display;
        /// [M+]=[M]+Ans
        /// </summary>
        private static BaseNumber mM;
        /// <summary>
        /// Every write to M, including M+ and M-, refreshes the M indicator, which is shown only
        /// while M is non-zero.
        /// </summary>
        public static BaseNumber M {
            get { return mM; }
            set {
                mM = value;
                // Init's whole-number copy of M leaves the shared value as it is.
                if (mM != (BaseNumber)(int)StaMemory.M) StaMemory.M = mM.Value;
                Screen.mStatus.Visible = mM != (BaseNumber)0;
            } 
        }

        /// <summary>
        /// M is set through its property so the indicator matches the loaded value at startup.
        /// </summary>
        public static void Init() {
            // init memories
            A = (BaseNumber)(int)StaMemory.A;
            B = (BaseNumber)(int)StaMemory.B;
            C = (BaseNumber)(int)StaMemory.C;
            D = (BaseNumber)(int)StaMemory.D;
            E = (BaseNumber)(int)StaMemory.E;
            F = (BaseNumber)(int)StaMemory.F;
            X = (BaseNumber)(int)StaMemory.X;
            Y = (BaseNumber)(int)StaMemory.Y;
            M = (BaseNumber)(int)StaMemory.M;
            Ans = (BaseNumber)(int)StaMemory.Ans;
        }

        /// <summary>
        /// get memories values
        /// </summary>
        /// <param name="stoStyle">memory to read</param>
        /// <returns></returns>
        public static BaseNumber popMemory(STOStyle stoStyle) {
            // Reading MAdd, MSub or None falls through to 0.
            switch (stoStyle) {
                case STOStyle.A:
                    return StaMemoryBase.A;
                case STOStyle.B:
                    return StaMemoryBase.B;
                case STOStyle.C:
                    return StaMemoryBase.C;
                case STOStyle.D:
                    return StaMemoryBase.D;
                case STOStyle.E:
                    return StaMemoryBase.E;
                case STOStyle.F:
                    return StaMemoryBase.F;
                case STOStyle.X:
                    return StaMemoryBase.X;
                case STOStyle.Y:
                    return StaMemoryBase.Y;
                case STOStyle.M:
                    return StaMemoryBase.M;
            }

            // Value returned for styles that are not readable registers.
            return BaseNumber.num0;
        }

        /// <summary>
        /// Recognizes a recall token of the exact form "(A)" to "(F)", "(X)", "(Y)" or "(M)".
        /// </summary>
        public static STOStyle checkToken(string token) {
            if (token.Length != 3) return STOStyle.None;
            if (token[0] != '(') return STOStyle.None;
            if (token[2] != ')') return STOStyle.None;
            // Relies on STOStyle.A..F being consecutive enum values.
            if (token[1] >= 'A' && token[1] <= 'F') return STOStyle.A + (token[1] - 'A');
            // Relies on STOStyle.Y directly following STOStyle.X.
            if (token[1] == 'X' || token[1] == 'Y') return STOStyle.X + (token[1] - 'X');
            if (token[1] == 'M') return STOStyle.M;
            return STOStyle.None;
        }

        /// <summary>
        /// Accepts "[M+]", "[M-]" or the exact 7-character form "[STO_r]".
        /// </summary>
        public static STOStyle checkSTO(string token) {
            if (token == "[M+]") return STOStyle.MAdd;
            if (token == "[M-]") return STOStyle.MSub;
            if (token.Length != 7) return STOStyle.None;
            if (token.Substring(0, 5) != "[STO_") return STOStyle.None;
            if (token[6] != ']') return STOStyle.None;

            if (token[5] == 'X') return STOStyle.X;
            if (token[5] == 'Y') return STOStyle.Y;
            if (token[5] == 'M') return STOStyle.M;
            // Any other register character is offset from A without a range check, so a letter
            // outside A-F gives a STOStyle value beyond F.
            return STOStyle.A + (token[5] - 'A');
        }

        public static void memorySTO(BaseNumber result, STOStyle stoStyle) {
            // A~F, X, Y are kept in Memory.StaMemory for the other modes (M through its setter).
            if (stoStyle <= STOStyle.Y) StaMemory.inputMemory(result.Value, stoStyle.ToString()[0]);
            if (stoStyle == STOStyle.MAdd) {
                // Uses the M property, so the indicator is updated after the add.
                M += result;
            } else if (stoStyle == STOStyle.MSub) {
                M -= result;
            } else switch (stoStyle) {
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
        /// Same matching rules as checkToken.
        /// </summary>
        public static STOStyle checkEqual(string token) {
            if (token.Length != 3) return STOStyle.None;
            if (token[0] != '(') return STOStyle.None;
            if (token[2] != ')') return STOStyle.None;
            if (token[1] >= 'A' && token[1] <= 'F') return STOStyle.A + (token[1] - 'A');
            if (token[1] == 'X' || token[1] == 'Y') return STOStyle.X + (token[1] - 'X');
            if (token[1] == 'M') return STOStyle.M;
            return STOStyle.None;
        }
    }
}
