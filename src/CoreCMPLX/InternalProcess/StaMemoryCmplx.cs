/*
 * Holds the complex-mode registers Ans, A–F, X, Y and M as static fields and maps store tokens
 * onto them. checkSTO reads a trailing store token such as [STO_A], [M+] or [M-], and checkEqual
 * reads an assignment target such as (A). memorySTO writes a value into the register either of
 * them picked. Stored values also pass their real part to StaMemory, and Init loads StaMemory back
 * in as real values, so registers carry over to other modes only by their real part.
 */
using System;
using MIVIREX.Memory;
using MIVIREX.Properties;

namespace MIVIREX.CoreCMPLX.InternalProcess
{
    public static class StaMemoryCmplx
    { 
        public static bool DisplayDo = false;

        // static memory A~F, X,Y, Ans, M
        public static CmplxNumber Ans;
        public static CmplxNumber A;
        public static CmplxNumber B;
        public static CmplxNumber C;
        public static CmplxNumber D;
        public static CmplxNumber E;
        public static CmplxNumber F;
        public static CmplxNumber X;
        public static CmplxNumber Y;
        private static CmplxNumber mM;
        /// <summary>
        /// Every assignment to M, including M +=, M -= and Init, runs this setter: it mirrors the
        /// real part into StaMemory.M and shows the M status indicator only while M is nonzero.
        /// </summary>
        public static CmplxNumber M
        {
            get
            {
                return mM;
            }
            set
            {
                mM = value;
                StaMemory.M = mM.Real.Value;
                DisplayScreen.Screen.mStatus.Visible = mM != (CmplxNumber)0.0;
            }
        }

        public static void Init()
        {
            // Each StaMemory value is cast to double, then to CmplxNumber; M is set through its
            // property, so the indicator is refreshed too.
            A = (CmplxNumber)(double)StaMemory.A;
            B = (CmplxNumber)(double)StaMemory.B;
            C = (CmplxNumber)(double)StaMemory.C;
            D = (CmplxNumber)(double)StaMemory.D;
            E = (CmplxNumber)(double)StaMemory.E;
            F = (CmplxNumber)(double)StaMemory.F;
            X = (CmplxNumber)(double)StaMemory.X;
            Y = (CmplxNumber)(double)StaMemory.Y;
            M = (CmplxNumber)(double)StaMemory.M;
            Ans = (CmplxNumber)(double)StaMemory.Ans;
        }

        public static STOStyle checkSTO(string token)
        {
            // M+ and M- are matched first; every other store token must be exactly seven
            // characters: "[STO_", one letter, "]".
            if (token == "[M+]") return STOStyle.MAdd;
            if (token == "[M-]") return STOStyle.MSub;
            if (token.Length != 7) return STOStyle.None;
            if (token.Substring(0, 5) != "[STO_") return STOStyle.None;
            if (token[6] != ']') return STOStyle.None;

            if (token[5] == 'X') return STOStyle.X;
            if (token[5] == 'Y') return STOStyle.Y;
            if (token[5] == 'M') return STOStyle.M;

            // Other letters are taken as offsets from A, e.g. "[STO_C]" gives the member two past
            // STOStyle.A.
            return (STOStyle)(Convert.ToInt32(STOStyle.A) + token[5] - 'A');
        }

        // 메모리에 읽는 Sto
        public static void memorySTO(CmplxNumber result, STOStyle stoStyle)
        {
            // A~F, X, Y are kept in Memory.StaMemory for the other modes (M through its setter).
            if (stoStyle <= STOStyle.Y) StaMemory.inputMemory(result.Real.Value, stoStyle.ToString()[0]);
            // M+, M-
            if (stoStyle == STOStyle.MAdd)
            {
                // The compound assignment reads M and writes it back through the setter, so the
                // mirror and indicator follow the new sum.
                M += result;
                return;
            }
            if (stoStyle == STOStyle.MSub)
            {
                M -= result;
                return;
            }

            // A~F
            if (stoStyle == STOStyle.A)
            {
                A = result;
                return;
            }
            if (stoStyle == STOStyle.B)
            {
                B = result;
                return;
            }
            if (stoStyle == STOStyle.C)
            {
                C = result;
                return;
            }
            if (stoStyle == STOStyle.D)
            {
                D = result;
                return;
            }
            if (stoStyle == STOStyle.E)
            {
                E = result;
                return;
            }
            if (stoStyle == STOStyle.F)
            {
                F = result;
                return;
            }

            // X,Y
            if (stoStyle == STOStyle.X)
            {
                X = result;
                return;
            }
            if (stoStyle == STOStyle.Y)
            {
                Y = result;
                return;
            }

            // M
            if (stoStyle == STOStyle.M)
            {
                M = result;
                return;
            }
        }

        public static STOStyle checkEqual(string token)
        {
            // Accepts only three-character targets "(L)": A–F map by offset from STOStyle.A, X and
            // Y by offset from STOStyle.X, so "(Y)" is one past X, and M maps directly; anything
            // else, such as "(Ans)", gives None.
            if (token.Length != 3) return STOStyle.None;
            if (token[0] != '(') return STOStyle.None;
            if (token[2] != ')') return STOStyle.None;

            // A ~ F
            if (token[1] >= 'A' && token[1] <= 'F') return (STOStyle)(Convert.ToInt32(STOStyle.A) + token[1] - 'A');

            // X ~ Y
            if (token[1] == 'X' || token[1] == 'Y') return (STOStyle)(Convert.ToInt32(STOStyle.X) + token[1] - 'X');

            // M
            if (token[1] == 'M') return STOStyle.M;

            return STOStyle.None;
        }
    }
}
