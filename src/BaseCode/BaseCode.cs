using System;

namespace MIVIREX.BaseCode
{
    class Node
    {
        public String[] array;
        public int totalArray; // so phan tu con tro tro vao
        public Node pNext;
        public Node(String[] a, int total)
        {
            // The backing array always holds 79 slots whatever total is, so total above 79 throws
            // while copying, and a may be longer than total.
            array = new String[79];
            for (int i = 0; i < total; i++)
                array[i] = a[i];
            totalArray = total;
            pNext = null;
        }
    }
    /// <summary>
    /// Singly linked circular list of entries: pTail.pNext always points back to pHead once
    /// anything is added, and pointer walks the ring for replay.
    /// </summary>
    public class Ring
    {
        private Node pHead;
        private Node pTail;
        private Node pointer; // Pointer la con tro dùng trong mang vong
        /// <summary>
        /// pTail and pointer start null, so move, pop and toArray throw NullReferenceException
        /// until Add has run once.
        /// </summary>
        public Ring()
        {
            pHead = null;
            pointer = pHead;
        }
        /// <summary>
        /// Checks whether pointer sits on the last node. On an empty ring both fields are null, so
        /// this reports true.
        /// </summary>
        public Boolean isEnd
        {
            get
            {
                if (this.pointer == this.pTail)
                    return true;
                else
                    return false;
            }
        }
        // kiem tra xem chi co 1 phan tu trong mang hay khong
        public Boolean isOnlyOne
        {
            get
            {
                // Also true on an empty ring, where both ends are null.
                if (this.pHead == this.pTail)
                    return true;
                else
                    return false;
            }
        }

        //Ham them 1 phan tu vao tai pTail
        public void Add(String[] a, int total)
        {
            // Appends after pTail and relinks the new tail to pHead, keeping the loop closed.
            // pointer is left where it was.
            Node t = new Node(a, total);
            if (pHead != null)
            {
                pTail.pNext = t;
                t.pNext = pHead;
                pTail = t;
            }
            else
            {
                pHead = t;
                pTail = t;
                // A lone node links to itself, so move on a single-entry ring keeps returning the
                // same entry.
                t.pNext = t;
                pointer = pHead;
            }

        } // end Add
        //Ham di chuyen phan tu sang phan tu moi trong mang
        public void move()
        {
            this.pointer = this.pointer.pNext;
        }
        //Ham pop: dưa phan tu tai vi tri con tro chi vao,nap vao 1 mang a nao do
        public void pop(ref String[] array, ref int total)
        {
            total = this.pointer.totalArray;
            for (int i = 0; i < total; i++)
                array[i] = this.pointer.array[i];
            // Advances after copying, so repeated calls cycle through entries oldest to newest and
            // then wrap round to the head.
            this.move();
        }
        // ham toArray: Chuyen mang vong thanh mang object[]
        public void toArray(ref String[] st, ref int nSt)
        {
            Node tp;

            // Walks once from the head, putting "(:)" between entries but not after the last.
            // Entries of 2 and 3 items give 6 slots.
            tp = this.pHead;
            nSt = 0;
            //  duyệt mảng vòng

            do
            {
                //lấy từng phần tử trong nút đưa vào mảng
                int i;
                // The copy happens in the loop header, and the body is the empty statement.
                for (i = 0; i < tp.totalArray; st[nSt++] = tp.array[i], i++) ;
                //duyệt mảng có vòng
                tp = tp.pNext;
                // thêm dấu ':' xen giữa các phần tử
                if (tp != pHead)
                    st[nSt++] = "(:)";
            } while (tp != pHead);
            return;
        }
    }
    //Class Math function dung cho cac hàm tính toán
    public static class MathFunction
    {
        //ham giai thua
        public static int giaithua( int n)
        {
            int r = 1;
            for (int i = 1; i <= n; i++)
            {
                r *= i;
            }
            return r;
        }
        // ham chinh hop : n!/(n-r)!
        public static int chinhhop( int n, int r)
        {
            // Multiplies (n-r+1) through n. For n=5 and r=2 that is 4*5 = 20. The product is int,
            // so large values wrap.
            if (r == 0)
                return 1;
            int x = 1;
            for (int i = (n - r + 1); i <= n; i++)
            {
                x *= i;
            }
            return x;
        }
        //ham to hop : n!/(r!*(n-r)!)
        public static int tohop( int n, int r)
        {
            if (r == 0)
                return 1;
            // Finds nPr, then divides by r!. For 5C2 that is 20/2 = 10. The division is exact only
            // while neither product has wrapped.
            int a = MathFunction.chinhhop(n, r);
            int b = MathFunction.giaithua(r);
            return a / b;
        }
        // ham vai truc do
        public static double sinFix(double x)
        {
            // Turns degrees (180 per pi) or grads (200 per pi) into radians. Any other mode is
            // treated as radians already.
            if (Config.Configure.Mode == CalculatorMode.Deg)
                x = x * Math.PI / 180;
            else if (Config.Configure.Mode == CalculatorMode.Gra)
                x = x * Math.PI / 200;
            double i = x / Math.PI;
            double j = Math.Floor(Math.Abs(i));
            double k = 1e-13;
            // Snaps results within 1e-13 of a whole multiple of pi to exactly 0, so sin 180 in Deg
            // shows 0 rather than a tiny residue. Values just below a multiple have a fraction
            // near 1 and are not snapped.
            if (Math.Abs(i) - j < k)
                return 0;
            return Math.Sin(x);
        }

        public static double cosFix(double x)
        {
            if (Config.Configure.Mode == CalculatorMode.Deg)
                x = x * Math.PI / 180;
            else if (Config.Configure.Mode == CalculatorMode.Gra)
                x = x * Math.PI / 200;
            // The offset subtracts one half after dividing by pi, and the snap test is the same
            // whole-number check used by sinFix.
            double i = x / Math.PI - 0.5;
            double j = Math.Floor(Math.Abs(i));
            double k = 1e-13;
            if (Math.Abs(i) - j < k)
                return 0;
            return Math.Cos(x);
        }

        public static double tanFix(double x)
        {
            if (Config.Configure.Mode == CalculatorMode.Deg)
                x = x * Math.PI / 180;
            else if (Config.Configure.Mode == CalculatorMode.Gra)
                x = x * Math.PI / 200;
            double i = x / Math.PI;
            double j = Math.Floor(Math.Abs(i));
            double k = 1e-13;
            // Snaps tan to 0 at whole multiples of pi, the same test as sinFix.
            if (Math.Abs(i) - j < k)
                return 0;
            return Math.Tan(x);
        }
        // phan so va hon so 

        public static double phanSo(double x1, double x2, ref int checkHonSo, double x1Old, double x2Old)
        {
            if (checkHonSo != 0)
            {
                checkHonSo = -1;
                return x1Old + x2Old / x2;
            }
            else
            {
                return x1 / x2;
            }
        }
    }

    // Don vi goc, so sanh voi Config.Configure.Mode
    public static class CalculatorMode
    {
        public const int Deg = 1;
        public const int Rad = 2;
        public const int Gra = 3;
    }

    // Ham dung cho man hinh ket qua chung (DisplayScreen.OutScreen)
    public static class Base
    {
        /// <summary>
        /// Turns value into the fraction ts/ms by continued fractions, stopping once ts/ms equals
        /// value to ten digits or the denominator would pass 1E10. Example: 0.75 gives 3 and 4.
        /// </summary>
        public static void phanSoHoa(double value, ref double ts, ref double ms)
        {
            double x = Math.Abs(value);
            double h0 = 0, h1 = 1, k0 = 1, k1 = 0;
            double r = x;
            for (int i = 0; i < 64; i++)
            {
                double a = Math.Floor(r);
                double h2 = a * h1 + h0;
                double k2 = a * k1 + k0;
                if (k2 > 1E10) break;
                h0 = h1; h1 = h2;
                k0 = k1; k1 = k2;
                if (Math.Abs(x - h1 / k1) <= x * 1E-10) break;
                r = 1 / (r - a);
                if (double.IsInfinity(r) || double.IsNaN(r)) break;
            }
            ts = (value < 0) ? -h1 : h1;
            ms = k1;
        }

        /// <summary>
        /// A fraction is drawn when both parts are whole, ts is not 0, ms is not 1 (as
        /// Fraction.CanDrawFraction) and ts, the separator and ms fit in ten cells. st1 and st2
        /// get the digits of ts and ms.
        /// </summary>
        public static bool checkDisplayPS(double ts, double ms, ref string st1, ref string st2)
        {
            if (ts != Math.Floor(ts) || ms != Math.Floor(ms)) return false;
            if (ts == 0 || ms <= 1) return false;
            st1 = ts.ToString("0");
            st2 = ms.ToString("0");
            return st1.Length + 1 + st2.Length <= 10;
        }

        /// <summary>
        /// Number text for OutScreen.SplitStringNumber: ten significant digits, always with a dot,
        /// and "E" with a signed three-digit exponent outside 0.01 to 9999999999. Examples: 0 gives
        /// "0.", 2.5 gives "2.5", 12345678901 gives "1.234567890E+010".
        /// </summary>
        public static string DoubleToString(double value)
        {
            double x = Math.Abs(value);
            if (x != 0 && (x < 0.0099999999995 || x >= 9.9999999995E9))
                return value.ToString("E9");
            string st = value.ToString("G10");
            if (st.IndexOf('.') == -1) st += ".";
            return st;
        }
    }
}
