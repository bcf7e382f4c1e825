namespace MIVIREX.CoreSD
{
    /// <summary>
    /// Key numbers: btnN is the key named "bN" (row, column).
    /// </summary>
    class fuHao
    {
        /// <summary>
        /// Each value equals the digits after "b" in the key name, which is what the menu handlers
        /// parse. For example, 70 is row 7, column 0.
        /// </summary>
        public const int btn0 = 0;
        public const int btn1 = 1;
        public const int btn2 = 2;
        public const int btn3 = 3;
        public const int btn4 = 4;
        public const int btn5 = 5;
        public const int btn6 = 6;
        public const int btn10 = 10;
        public const int btn11 = 11;
        public const int btn12 = 12;
        public const int btn13 = 13;
        public const int btn20 = 20;
        public const int btn21 = 21;
        public const int btn22 = 22;
        public const int btn23 = 23;
        public const int btn24 = 24;
        public const int btn25 = 25;
        public const int btn30 = 30;
        public const int btn31 = 31;
        public const int btn32 = 32;
        public const int btn33 = 33;
        public const int btn34 = 34;
        public const int btn35 = 35;
        /// <summary>
        /// There is no btn41; row 4 skips column 1.
        /// </summary>
        public const int btn40 = 40;
        public const int btn42 = 42;
        public const int btn43 = 43;
        public const int btn44 = 44;
        public const int btn45 = 45;
        public const int btn50 = 50;
        public const int btn51 = 51;
        public const int btn52 = 52;
        public const int btn53 = 53;
        public const int btn54 = 54;
        public const int btn60 = 60;
        public const int btn61 = 61;
        public const int btn62 = 62;
        public const int btn63 = 63;
        public const int btn64 = 64;
        public const int btn70 = 70;
        public const int btn71 = 71;
        public const int btn72 = 72;
        public const int btn73 = 73;
        public const int btn74 = 74;
        public const int btn80 = 80;
        public const int btn81 = 81;
        public const int btn82 = 82;
        public const int btn83 = 83;
        public const int btn84 = 84;
    }
}
