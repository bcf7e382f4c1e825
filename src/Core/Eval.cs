using System;
using System.Windows.Forms;
namespace MIVIREX.Core
{
    public static class Eval
    {


        /// <summary>
        /// Parses, rewrites to postfix and evaluates; Ans is then set and any memory store from the
        /// expression is applied afterwards.
        /// </summary>
        public static double evalString(string[] input, int nInput)
         //input nhan 1 bieu thuc y chang trc khi an phim "=" nInput la so inputoken cua input
        {
            // Reset here so only a "[/]" met during this evaluation turns on fraction display.
            MIVIREX.Memory.StaMemory.DisplayPS = false;
            string[] output2 = new string[79];
            int nOutput2 = 0;

            string[] tmp = new string[79];
            int nTmp = 0;

            string[] bufferInput2 = new string[79];
            int nBufferInput2 = 0;

            string debug = "";
            Imply.convertToToken(input, nInput, ref output2, ref nOutput2);
            char inputMemory1 = '\0';
            char inputMemory2 = '\0';

            bool addMemoryMinusM = false;
            bool addMemoryPlusM = MIVIREX.Memory.StaMemory.memoryCheckM(output2, nOutput2, ref addMemoryMinusM);
            // Drops the trailing M+/M- token so it is not evaluated as part of the expression.
            if (addMemoryPlusM) nOutput2 = nOutput2 - 1;

            bool checkIsInputMemory1 = MIVIREX.Memory.StaMemory.
                memoryCheckInputString(output2, nOutput2, ref inputMemory1);

            bool checkIsInputMemory2 = MIVIREX.Memory.StaMemory.
               memoryCheckEqual(ref output2, ref nOutput2, ref inputMemory2);

            // The trailing store-target token is removed before the expression is reshaped.
            if (checkIsInputMemory1)
                nOutput2--;



            // These rewrite passes depend on each other's output; compress must run before
            // decompress and fix2.
            Imply.fix3(output2, nOutput2, ref bufferInput2, ref nBufferInput2);
            Imply.fix1(bufferInput2, nBufferInput2, ref tmp, ref nTmp);
            Imply.compress(tmp, nTmp, ref output2, ref nOutput2);

            for (int i =0;i<nOutput2;i++)
            {
                debug += output2[i];
                debug += ' ';    
            }
            MessageBox.Show(debug);
            debug = "";



            Imply.decompress(output2, nOutput2, ref tmp, ref nTmp);
            Imply.fix2(tmp, nTmp, ref bufferInput2, ref nBufferInput2);
            for (int i = 0; i < nBufferInput2; i++)
            {
                debug += bufferInput2[i];
                debug += ' ';
            }
            MessageBox.Show(debug);
            debug = "";




            InversionChar.inverseChar(bufferInput2, nBufferInput2, ref output2, ref nOutput2);
            for (int i = 0; i < nOutput2; i++)
            {
                debug += output2[i];
                debug += ' ';
            }
            MessageBox.Show(debug);
            debug = "";










            InversionChar.decompress2(output2, nOutput2, ref tmp, ref nTmp);
            for (int i = 0; i < nTmp; i++)
            {
                debug += tmp[i];
                debug += ' ';
            }
            MessageBox.Show(debug);
            debug = "";
 
            
            double x = EvalCore.eval(ref tmp, ref nTmp);
            string str = "";
            str = x.ToString();
            MessageBox.Show(str);


            // Ans is updated before memory writes, so stores see the same value as Ans.
            MIVIREX.Memory.StaMemory.Ans = x;

            if (checkIsInputMemory1)
            {

                MIVIREX.Memory.StaMemory.inputMemory(x, inputMemory1);
            }

            if (checkIsInputMemory2)
            {

                MIVIREX.Memory.StaMemory.inputMemory(x, inputMemory2);
            }

            if (addMemoryPlusM)
            {

                // When the minus flag is set the value is added to M, otherwise subtracted; the
                // names are the reverse of this.
                if (addMemoryMinusM)
                    MIVIREX.Memory.StaMemory.inputMemory(MIVIREX.Memory.StaMemory.M + x, 'M');
                else
                    MIVIREX.Memory.StaMemory.inputMemory(MIVIREX.Memory.StaMemory.M - x, 'M');
            }

            return x;
        }

    }
}
