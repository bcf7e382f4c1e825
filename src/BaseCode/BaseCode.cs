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
            // The offset subtracts pi/2 after dividing by pi, and the snap test is the same
            // whole-number check used by sinFix.
            double i = x / Math.PI - Math.PI / 2;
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
}
