using System;
using System.Linq;
using MIVIREX.LCD;
using MIVIREX.Config;
using MIVIREX.DisplayScreen;
using MIVIREX.CoreREG.InternalProcess;

namespace MIVIREX.CoreREG
{
   /// <summary>
   /// Drives the regression-mode display: eleven digit cells (index 0 is the rightmost), ten
   /// decimal-point cells and three exponent cells, all borrowed from OutScreen.
   /// </summary>
   public class OutScreenReg
    {
       public LCDPictureBox r10;
       public LCDPictureBox r9;
       public LCDPictureBox r8;
       public LCDPictureBox r7;
       public LCDPictureBox r6;
       public LCDPictureBox r5;
       public LCDPictureBox r4;
       public LCDPictureBox r3;
       public LCDPictureBox r2;
       public LCDPictureBox r1;
       public LCDPictureBox r0;
       public LCDPictureBox r0m;
       public LCDPictureBox r1m;
       public LCDPictureBox r2m;
       public LCDPictureBox r3m;
       public LCDPictureBox r4m;
       public LCDPictureBox r5m;
       public LCDPictureBox r6m;
       public LCDPictureBox r7m;
       public LCDPictureBox r8m;
       public LCDPictureBox r9m;
       public LCDPictureBox x10;
       public LCDPictureBox exp1;
       public LCDPictureBox exp0;
       public LCDPictureBox exp2;
       public LCDPictureBox angleP;
       public LCDPictureBox riP;
       public LCDPictureBox iP;
       public LCDPictureBox[] arrayR;
       public LCDPictureBox[] arrayRm;
       public LCDPictureBox[] arrayExp ;
       
      public OutScreenReg()
       {
           r9m = OutScreen.r9m;
           r8m = OutScreen.r8m;
           r7m = OutScreen.r7m;
           r6m = OutScreen.r6m;
           r5m = OutScreen.r5m;
           r4m = OutScreen.r4m;
           r3m = OutScreen.r3m;
           r2m = OutScreen.r2m;
           r1m = OutScreen.r1m;
           r0m = OutScreen.r0m;
           	
           r10 = OutScreen.r10;
           r9 = OutScreen.r9;
           r8 = OutScreen.r8;
           r7 = OutScreen.r7;
           r6 = OutScreen.r6;
           r5 = OutScreen.r5;
           r4 = OutScreen.r4;
           r3 = OutScreen.r3;
           r2 = OutScreen.r2;
           r1 = OutScreen.r1;
           r0 = OutScreen.r0;
           
           exp0 = OutScreen.exp0;
           exp1 = OutScreen.exp1;
           exp2 = OutScreen.exp2;
           x10 = OutScreen.x10;
           
           angleP= OutScreen.angleP;
           riP = OutScreen.riP;
           iP = OutScreen.iP;
           
           // Index order matters: position 0 of each array is the rightmost cell, matching the
           // reversed fill in the transToScreenOutput helpers.
           arrayR = new LCDPictureBox[] { r0, r1, r2, r3, r4, r5, r6, r7, r8, r9, r10 };
           arrayRm = new LCDPictureBox[] { r0m, r1m, r2m, r3m, r4m, r5m, r6m, r7m, r8m, r9m };
           arrayExp = new LCDPictureBox[] { exp0, exp1, exp2 };
       }

      /// <summary>
      /// Redraws whatever value was last shown, so it needs a prior Draw call to have set ans.
      /// </summary>
      public void refresh()
      {
          Draw(ans);
      }

   MIVIREX.CoreREG.Fraction ans;
   /// <summary>
   /// Remembers which form is on screen so the toggle keys know which way to switch.
   /// </summary>
   MIVIREX.CoreREG.NumberStatus inNumberStatus;//Hinh thức của số - TP,PS,ABCD/C,°

   //Hiển thị
   public void Draw()
   {
       ans = MIVIREX.CoreREG.InternalProcess.StaMemoryReg.Ans;

       //in Degree
       if (ans.inDegree == 1)
       {
           DrawDegree();
           inNumberStatus = NumberStatus.Degree;
       }
       else
       {
           //có thể rút gọn
           if (ans.CanDrawFraction)
           {
               DrawFraction(ans);
               // The cast relies on the NumberStatus values after ThapPhan lining up with
               // Configure.PhanSo plus one.
               inNumberStatus = (MIVIREX.CoreREG.NumberStatus)(Configure.PhanSo + 1);
           }
           else
           {
               DrawNotFraction(ans);
               inNumberStatus = MIVIREX.CoreREG.NumberStatus.ThapPhan;
           }
       }
   }
   public void Draw(MIVIREX.CoreREG.Fraction x)
   {
       ans = x;
       //in Degree
       if (ans.inDegree == 1)
       {
           DrawDegree();
           inNumberStatus = NumberStatus.Degree;
       }
       else
       {
           //có thể chuyển thành phân số
           if (ans.CanDrawFraction)
           {
               DrawFraction(ans);
               inNumberStatus = (NumberStatus)(Configure.PhanSo + 1);
           }
           else
           {
               DrawNotFraction(ans);
               inNumberStatus = NumberStatus.ThapPhan;
           }
       }
   }

   //Nhấn phím: Chuyển ABC <-->DC
   public void DrawABCDC()
   {
       // Holds the reduced fraction when Ans itself cannot be drawn as one.
       MIVIREX.CoreREG.Fraction x = default(MIVIREX.CoreREG.Fraction);
       if (inNumberStatus == MIVIREX.CoreREG.NumberStatus.ABC)
       {
           if (ans.CanDrawFraction)//có thể giản ước, Ans lưu dạng ABC ban đầu:  Tu <-->Mau
               DrawFraction(ans, true);
           else if (ans.TryToParseFraction(ref x))//không thể giản ước, Ans lưu dạng fs đã giản ước.
               DrawFraction(x, true);
           else return;
           inNumberStatus = MIVIREX.CoreREG.NumberStatus.DC;
       }
       else
       {
           if (ans.CanDrawFraction)
               DrawFraction(ans, false);
           else if (ans.TryToParseFraction(ref x))
               DrawFraction(x, false);
           else return;
           inNumberStatus = MIVIREX.CoreREG.NumberStatus.ABC;
       }
   }

   //Nhấn phím Sh_d  :  Chuyển TP <-->PS
   public void DrawThapPhanPhanSo()
   {
       // From decimal, switch to fraction only if one can be built; from any other form, fall back
       // to decimal.
       if (inNumberStatus == MIVIREX.CoreREG.NumberStatus.ThapPhan)
       {
           MIVIREX.CoreREG.Fraction x = default(MIVIREX.CoreREG.Fraction);

           //Chuyển ANS sang dạng phân số  don-vi
           if (ans.CanDrawFraction)
               DrawFraction(ans);
           else if (ans.TryToParseFraction(ref x))
               DrawFraction(x);
           else return;
           //Nếu thành công đổi inNumberStatus
           inNumberStatus = (NumberStatus)(Configure.PhanSo + 1);
       }
       else
       {
           DrawNotFraction(ans);
           inNumberStatus = MIVIREX.CoreREG.NumberStatus.ThapPhan;
       }
   }
   //Nhấn phím: `  : Chuyển số        << --->> Độ phút
   public void DrawDegreeThapPhan()
   {
       if (inNumberStatus == MIVIREX.CoreREG.NumberStatus.Degree)
       {
           DrawNotFraction(ans);
           inNumberStatus = MIVIREX.CoreREG.NumberStatus.ThapPhan;
       }
       else
       {
           if (ans.CanDrawDegree)
               DrawDegree();
           else return;

           inNumberStatus = MIVIREX.CoreREG.NumberStatus.Degree;
       }
   }
   
   public void DrawFraction(MIVIREX.CoreREG.Fraction x)
   {
       //Convert to string
       string st = x.ConvertToString(Configure.PhanSo != 0);
       //Hien thi len man hinh
       int []cvOutput=new int[11];
       transToScreenOutput(st,ref cvOutput);
       for (int i = 0; i < 11;++i )
       {
           arrayR[i].Image = cvOutput[i];
       }
       // An empty exponent clears the exponent cells, and the decimal-point row is blanked next
       // since fractions use the bar sign instead of a point.
       DrawPostE("");
       for (int i = 0; i < 10; ++i)
       {
           arrayRm[i].Image = 131;//'0'
       }

   }
   public void DrawFraction(MIVIREX.CoreREG.Fraction x,bool isDC)
   {
       //Convert to string
       string st = x.ConvertToString(isDC);
       //Hien thi len man hinh
       int[] cvOutput = new int[11];
       transToScreenOutput(st, ref cvOutput);
       for (int i = 0; i < 11; ++i)
       {
           arrayR[i].Image = cvOutput[i];
       }
       DrawPostE("");
       for (int i = 0; i < 10; ++i)
       {
           arrayRm[i].Image = 131;//'0'
       }
   }
   /// <summary>
   /// Maps an exponent that is a multiple of three to its engineering prefix image; anything else,
   /// including out-of-range values, falls back to the image for 12.
   /// </summary>
   public int convertToEng(int k)
   {
       switch(k)
       {
           case -15:return 166;
           case -12:return 167;
           case -9:return 168;
           case -6:return 169;
           case -3:return 170;
           case 3:return 171;
           case 6:return 172;
           case 9:return 173;
           case 12:return 174;
           default : return 174;
       }
   }

   public void DrawEng(MIVIREX.CoreREG.Fraction x)
   {
       string st="";
       st = x.ConvertToEng(Configure.DisplayInteger);
       string[] div=st.Split('E');
       string so_dau_phai=div[0];
       so_dau_phai=normalizeStringNumber(so_dau_phai);
       // Without an E part the exponent is taken as zero, so no prefix is drawn.
       string exp_phai="+000";
       if (div.Length == 2) exp_phai = div[1];// ky hieu E
       DrawPreE(so_dau_phai);
       DrawPostE(exp_phai);

       int e = Convert.ToInt32(exp_phai);
       if(e !=0)
       {
           // Prefixes exist only from -15 to 12; outside that range engineering mode is turned off
           // for later draws.
           if(e < -15 || e > 12)
           {
               Configure.disableEng();
           }
           else
           {
               Screen.e11.Image = convertToEng(e);//E bi ghi e do luc khoi tao
               Screen.e10.Image = 127;
               Configure.enableEng();
           }
       }

   }

   public void DrawNotFraction(MIVIREX.CoreREG.Fraction x)
   {
       if (Configure.Eng)
           DrawEng(x);
       else
       {
           //Convert ANS into string e.gpTu|Mau
           string st = x.ConvertToIntegerString(Configure.DisplayInteger);

           //xử lý: 1,thêm số .0  2,xử lý E+00x
           string[] div = st.Split('E');
           string so_dau_phai = div[0];

           //xử lý: Xoa cach cham_.
           so_dau_phai = normalizeStringNumber(so_dau_phai);

           //E
           string exp_phai = "";
           if (div.Length == 2) exp_phai = div[1];// ky hieu E

           //Hien thi phan so
           DrawPreE(so_dau_phai);
           DrawPostE(exp_phai);
       }
   }

   /// <summary>
   /// vt is the cell index from the right; a minus in cell 10, the leftmost, uses the sign image,
   /// while elsewhere it uses the exponent-style dash. Digits map as '0' to 1 up to '9' to 10.
   /// </summary>
   private int changeNumberToID(char st,int vt)
   {
       if (st == '-')//Dấu '-'
       {
           if (vt == 10)
               return 135;//dau am -
           else
               return 138;
       }
       else
           return (1 + st - '0');
   }
   /// <summary>
   /// Returns how many characters follow the first match, or -1 when there is none; for example
   /// "12.5" with '.' gives 1.
   /// </summary>
   public static int stringChar(string st, char key)//thứ tự so với cuối
   {
       int i = 0;
       int n = st.Length;
       while (i < n)
       {
           if (st[i] == key)
           {
               break;
           }
           ++i;
       }
       if (i < n) return (n - i - 1);
       else return -1;
   }
   //Tìm vị trí dấu chấm, ở thứ mấy. xóa dấu chấm
   public static int whereDot(ref string st)
   {
       int endPoint = stringChar(st, '.');
       if (endPoint >= 0)
       {
           int n = st.Length;
           char[] st2 = st.ToCharArray();
           //Loại bỏ dấu .
           for (int i = n - 1 - endPoint; i < n - 1; ++i)
           {
               st2[i] = st2[i + 1];
           }
           st2[n - 1] = '\0';
           st = new string(st2, 0, n - 1);
       }
       else { endPoint = 0; }//số nguyên
       return endPoint;
   }
   /// <summary>
   /// Keeps the leading characters up to ten digits, ignoring signs and dots, so the number fits
   /// the eleven cells.
   /// </summary>
   private string normalizeStringNumber(string st)
   {
       //lọc lấy phần <=10 ký tự:"(-)"+"."+"0..9" se <10
       string st2 = "";
       int n = 0, numberDigit = 0;
       while (n < st.Length && numberDigit < 10)
       {
           if (st[n] != '.' && st[n] != '-') numberDigit++;
           n++;
       }
       if (n < st.Length)
           st2 = st.Remove(n);
       else st2 = st;

       //nếu số bên phải dạng ban đầu không có "."
       if (!st2.Contains(@".")) st2 += '.';

       //Xóa các số 0 phía sau: Nếu ở chế độ t.phân và thêm được số 0 vào:
       if (Configure.DisplayInteger >= 20)
       {
           // This stops at the dot at the latest, because the dot was added above.
           while (st2[st2.Length - 1] == '0')
               st2 = st2.Remove(st2.Length - 1);
       }

       return st2;
   }
   /// <summary>
   /// Fills the output from the rightmost cell; '|' is the fraction bar. Cells beyond the string
   /// are blanked, and cell 10 gets the cursor image when it is free.
   /// </summary>
   private void transToScreenOutput(string fraction, ref int[] output)
   {
       int n = fraction.Length;
       //Tim Moc
       int vt = n - 1;
       while( vt >= 0)
       {

           if (fraction[vt] != '|')//ly
           {
               output[n - 1 - vt] = changeNumberToID(fraction[vt], n - 1 - vt);
           }
           else
           {
               output[n - 1 - vt] = 142;
           }
           --vt;
       }
       //cần hiển thị ký tự trống (136) ở cuối
       if (n < 10)
       {
           for (vt = n; vt < 10; ++vt)
               output[vt] = 136;
       }
       if (n < 11)
           output[10] = 137;//cursorBlackImage

   }
   private void transToScreenOutputE(string st, ref int[] output)
   {
       int n = st.Length;
       // With no exponent, both digits show blank and the sign shows plus.
       if (n == 0)
       {
           for (int vt = 0; vt < 2; ++vt)
               output[vt] = 132;
           output[2] = 139;
       }
       else
       {
           if (st[0] != '-')
               output[2] = 139;
           else output[2] = 140;//dấu trừ mũ

           // Reads characters 2 and 3 of the exponent string into cells 1 and 0; for example
           // "+012" fills cell 1 with '1' and cell 0 with '2', so the string must be four
           // characters long.
           for (int vt = 2; vt < 4; ++vt)
           {
               output[3 - vt] = 11 + st[vt] - '0';
           }
       }
   }
   private int transToScreenOutputNotFaction(string st, ref int[] output)
   {
       int endPoint = whereDot(ref st);
       int n = st.Length;
       //Hien thi so
       int vt = n - 1;
       while (vt >= 0)
       {
           output[n - 1 - vt] = changeNumberToID(st[vt], n - 1 - vt);
           --vt;
       }
       
       //cần hiển thị ký tự trống (136) ở cuối
       if (n < 10)
       {
           for (vt = n; vt < 10; ++vt)
               output[vt] = 136;
       }
       if (n < 11)
           output[10] = 137;//cursor
       return endPoint;
       
   }
   private int transToScreenOutputDegree(string st, ref int[] output)
   {
       // The digit count after the dot is found before removing it; this gives n when there is no
       // dot, because IndexOf returns -1.
       int endPoint = st.Length -1- st.IndexOf('.');

       st = st.Replace(".", "");
       int n = st.Length;
       //Hien thi so
       int vt = n - 1;
       while (vt >= 0)
       {
           if (st[vt] == '`')//degree
           {
               output[n - 1 - vt] = 161;
           }
           else
           {
               output[n - 1 - vt] = changeNumberToID(st[vt], n - 1 - vt);
           }
           --vt;
       }
       
        //cần hiển thị ký tự trống (136) ở cuối
       if (n < 10)
       {
           for (vt = n; vt < 10; ++vt)
               output[vt] = 136;
       }
       if (n < 11)
           output[10] = 137;//cursor
       return endPoint;
       
   }


//HIển thị 
   public void DrawPostE(string st2)
   {
       // An exponent of zero is hidden, but the DisplayInteger range from 10 to 19 always shows
       // the exponent, even "+000".
       if (st2 == "+000") st2 = "";
       if (st2 == "" && Configure.DisplayInteger < 20 && Configure.DisplayInteger>=10)
       {
           st2 = "+000";
       }
         
       //Vẽ Hinh ảnh
       int[] cvOutput = new int[11];
       transToScreenOutputE(st2, ref cvOutput);

       // The ×10 marker is shown only when there is an exponent.
       if(st2 !="")x10.Image = 183;
       else x10.Image = 184;
       x10.Visible = !Configure.Eng;
       for (int i = 0; i < 3; ++i)
       {
           arrayExp[i].Image = cvOutput[i];
       }
   }
   public void DrawPreE(string st1)
   {
       //Vẽ Hinh ảnh
       int[] cvOutput1 = new int[11];
       int endPoint = transToScreenOutputNotFaction(st1, ref cvOutput1);

       for (int i = 0; i < 11; ++i)
       {
           arrayR[i].Image = cvOutput1[i];
       }
       
       for (int i = 0; i < 10; ++i)//10 dau cham
       {
           // Lights the point after the cell that holds the last whole-number digit.
           if (i == endPoint)
               arrayRm[i].Image = 141;//'.'
           else arrayRm[i].Image = 131;//'0'
       }
   }

   public void DrawDegree()
   {
       //Vẽ Hinh ảnh
       int[] cvOutput1 = new int[11];
       int endPoint = transToScreenOutputDegree(ans.ConvertToDegree(), ref cvOutput1);

       for (int i = 0; i < 11; ++i)
       {
           arrayR[i].Image = cvOutput1[i];
       }

       for (int i = 0; i < 10; ++i)//10 dau cham
       {
           if (i == endPoint)
               arrayRm[i].Image = 141;//'.'
           else arrayRm[i].Image = 131;//'0'
       }
   }
}
}
