using System;
using System.Linq;
using MIVIREX.DisplayScreen;
using MIVIREX.CoreREG;
using MIVIREX.BaseCode;

namespace MIVIREX.CoreREG.InternalProcess
{
   public class Eval
   {
      /// <summary>
      /// Splits the input "x , y ; freq" into three token groups; each buffer holds 79 tokens, so
      /// longer groups overflow it.
      /// </summary>
      public static void EvalStat(string[] input,int nInput,ref Fraction valueX, ref Fraction valueY, ref Fraction freq)
       {
           string[] X1X2X3stst_temp=new string[79];string[] Y1Y2Y3stst_temp=new string[79];string[] Freqtemp=new string[79];
           int t1=0,t2,t3;
           //X1 X2 X3
           int i;
           for(i=0;i<nInput;++i)
           {
               if(input[i]==",")//doc xong X1X2X3
               {
                   break;
               }
               X1X2X3stst_temp[t1++]=input[i];
           }
           
           
           //Y1 Y2 Y3
           t2=0;
           for (i = i + 1; i < nInput; ++i)
           {
               if (input[i] == ";")//doc xong Y1Y2Y3
               {
                   break;
               }
               Y1Y2Y3stst_temp[t2++] = input[i];
           }
           
           //Freq
           t3=0;
           for (i = i + 1; i < nInput;++i )
           {
               Freqtemp[t3++] = input[i];
           }
           
           //Tính theo nhóm Stsa
           valueX = EvalString(X1X2X3stst_temp, t1);
           
           //VALUE of Y1..
           if (t2 == 0) throw new Exceptions.SyntaxError();
           valueY = EvalString(Y1Y2Y3stst_temp, t2);
           //START: FREQUENCY
           //VALUE of FREQ
           if (t3 == 0) freq = (Fraction)1.0;
           else
               freq = EvalString(Freqtemp, t3);

       }

      /// <summary>
      /// Splits on "(:)" into a multi-statement ring; a single statement is evaluated at once and
      /// returns false.
      /// </summary>
      public static bool EvalColon(string[] input,int nInput,ref Ring ring)
      {
          if (input[0] == @"(:)") throw new Exceptions.SyntaxError();

          Ring resultRing = new Ring();
          int i = 0;
          string[] temp = new string[79];
          int nTemp = 0;
          while (i < nInput)
          {
              temp[nTemp++] = input[i++];
              if (i < nInput && input[i] ==@"(:)")
              {
                  i++;
                  resultRing.Add(temp, nTemp); 
                  nTemp = 0;
              }
          }
          resultRing.Add(temp, nTemp);
          if (resultRing.isOnlyOne)
          {
              EvalEqual(input, nInput);
              return false;
          }
          else
          {
              ring = resultRing;
              return true;
          }
      }

      public static void EvalEqual(string[] input, int nInput)
      {
          Fraction value;
          // "NAME = expr" form: the name must be a storable target, or a syntax error is raised.
          if (nInput > 2 && input[1] == "(=)")
          {
              STOStyle type = StaMemoryReg.checkEqual(input[0]);
              if (type != STOStyle.None )
              {
                  string[] after = new string[79];
                  int nAfter = nInput - 2;
                  for (int i = 0; i < nAfter; ++i)
                      after[i] = input[i + 2];

                  value = EvalSTO(after, nAfter);
                  StaMemoryReg.memorySTO(value, type);

              }
              else throw new Exceptions.SyntaxError();
          }
          else value = EvalSTO(input, nInput);

          // Ans is updated even after an assignment, so the assigned value becomes the result.
          StaMemoryReg.Ans = value;
      }

      public static Fraction EvalSTO(string[] input, int nInput)
      {
          // A trailing STO token stores the value of everything before it.
          STOStyle type = StaMemoryReg.checkSTO(input[nInput - 1]);
          Fraction value;
          if (type != STOStyle.None )
          {
              value = EvalString(input, nInput - 1);
              StaMemoryReg.memorySTO(value, type);
          }
          else value = EvalString(input, nInput);

          return value;
      }


      public static Fraction EvalString(string[] input, int nInput)
      {
          bool checkDegree;
          string[] temp = new string[79];
          int nTemp = nInput;
          for (int i = 0; i < nInput; ++i) temp[i] = input[i];
          EvalOperand.Eval(input, nInput, ref temp, ref nTemp);
          EvalConstant.Eval(ref temp, ref nTemp);
          EvalOpenBrace.Eval(ref temp, ref nTemp);

          checkDegree = false;
          Fraction answer = EvalSimpleString(temp, nTemp, ref checkDegree);
          answer.inDegree = Convert.ToInt32(checkDegree);
          return answer;

      }



      /// <summary>
      /// Each pass reduces its operators in place, and the order is the precedence; after the last
      /// pass exactly one token must remain.
      /// </summary>
      public static Fraction EvalSimpleString(string[] input, int nInput,ref bool checkDegree)
      {
          string[] temp = new string[79];
          int nTemp = nInput;
          for (int i = 0; i < nInput; ++i) temp[i] = input[i];

          
            //PRIORITY 1: FUNTION HAVE ONE ARGUMENT
          EvalFunction1.Eval(ref temp, ref nTemp);
	        //PRIORITY 2: SEXAGESIMAL: ., ..
          EvalFunction2.Eval(ref temp, ref nTemp);
	        //PRIORITY 3: STAT FUNCTION
          EvalFunction3.Eval (ref temp, ref nTemp);
	        //PRIORITY 4: ANGLE FUNCTION
          EvalFunction4.Eval(ref temp, ref nTemp);
	        //PRIORITY 5: POWER,INV,SQRT,^... these functions : f(x) = x'
          EvalFunction5.Eval(ref temp, ref nTemp);
	        //PRIORITY 6:SQRT
          EvalFunction6.Eval(ref temp, ref nTemp);
	        //PRIORITY 7:ABS
          EvalFunction7.Eval(ref temp, ref nTemp);
	        //PRIORITY 8: DICE
          EvalFunction8.Eval(ref temp, ref nTemp);
          //PRIORITY 9 : NOT EXIST
          //PRIORITY 10: nPr,nCr
          EvalFunction10.Eval(ref temp, ref nTemp);
	        //PRIORITY 11: IN DEGREE `
          EvalFunction11.Eval(ref temp, ref nTemp);
          //NHIEU HON 1 NOT COMMAND
          if (nTemp > 1)
              throw new Exceptions.SyntaxError();

          //xoa bo dau: ` Do,phut,giay
          checkDegree = false;
          // A degree mark in the result flags it for degree-minutes-seconds display.
          if (temp[0].Contains("`"))
          {
              checkDegree = true;
              temp[0] = temp[0].Replace("`", "");
          }

          Fraction result = new Fraction(temp[0]);
          return result;
      }

   }
}
