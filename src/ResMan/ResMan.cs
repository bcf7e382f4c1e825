using System.Drawing;
using MIVIREX.LCD;
using System.Resources;
using System.Drawing.Imaging;
using MIVIREX.Properties;
namespace MIVIREX.ResMan
{
    public static class ResMan
    {
        public static string[] Resources;
        /// <summary>
        /// Throws NullReferenceException if Init has not run yet. Ids that Init never assigns (0,
        /// 28, 31 and anything above 190) pass a null name to GetObject. An id of 400 or more
        /// throws IndexOutOfRangeException.
        /// </summary>
        public static Bitmap convertToBitmap(int id)
        {
            // Looks the name up in the Properties resource set. A name not found gives null here
            // rather than an exception.
            return (Bitmap)(MIVIREX.Properties.Resources.ResourceManager.GetObject(ResMan.Resources[(id)]));
        }
        /// <summary>
        /// Same id table as convertToBitmap, but the name is looked up in the LCD resource set, so
        /// one id can resolve to different images in the two sets.
        /// </summary>
        public static Bitmap LCDconvertToBitmap(int id)
        {
            // If the name is missing from LCDRes this returns null, and a cast of null to Bitmap
            // stays null.
            return (Bitmap)(MIVIREX.LCD.LCDRes.ResourceManager.GetObject(ResMan.Resources[(id)]));
        }
        /// <summary>
        /// Must run once before any lookup. Calling it again replaces the array and drops any
        /// entries added since.
        /// </summary>
        public static void Init()
        {
        // Sized well above the highest id used (190) so ids can be added without resizing.
        // Unassigned slots stay null.
        ResMan.Resources = new string[400];
        // Ids 1-10 hold the ten digits in order, so a digit d maps to id d + 1 (7 gives id 8).
        ResMan.Resources[1] = "_0bfix";
        ResMan.Resources[2] = "_1bfix";
        ResMan.Resources[3] = "_2bfix";
        ResMan.Resources[4] = "_3bfix";
        ResMan.Resources[5] = "_4bfix";
        ResMan.Resources[6] = "_5bfix";
        ResMan.Resources[7] = "_6bfix";
        ResMan.Resources[8] = "_7bfix";
        ResMan.Resources[9] = "_8bfix";
        ResMan.Resources[10] = "_9bfix";
        // Ids 11-20 hold a second digit set with the same +11 offset (7 gives id 18).
        ResMan.Resources[11] = "_0cfix";
        ResMan.Resources[12] = "_1cfix";
        ResMan.Resources[13] = "_2cfix";
        ResMan.Resources[14] = "_3cfix";
        ResMan.Resources[15] = "_4cfix";
        ResMan.Resources[16] = "_5cfix";
        ResMan.Resources[17] = "_6cfix";
        ResMan.Resources[18] = "_7cfix";
        ResMan.Resources[19] = "_8cfix";
        ResMan.Resources[20] = "_9cfix";
        // Ids 89-98 hold a third digit set, so digit d maps to d + 89 (7 gives id 96).
        ResMan.Resources[89] = "_0";
        ResMan.Resources[90] = "_1";
        ResMan.Resources[91] = "_2";
        ResMan.Resources[92] = "_3";
        ResMan.Resources[93] = "_4";
        ResMan.Resources[94] = "_5";
        ResMan.Resources[95] = "_6";
        ResMan.Resources[96] = "_7";
        ResMan.Resources[97] = "_8";
        ResMan.Resources[98] = "_9";
        ResMan.Resources[21] = "aIn";
        ResMan.Resources[47] = "aThg";
        ResMan.Resources[22] = "bIn";
        ResMan.Resources[48] = "bThg";
        ResMan.Resources[23] = "cIn";
        ResMan.Resources[49] = "cThg";
        ResMan.Resources[24] = "dIn";
        ResMan.Resources[50] = "dThg";
        ResMan.Resources[25] = "eIn";
        ResMan.Resources[51] = "eThg";
        ResMan.Resources[26] = "fIn";
        // The same name is assigned again at id 166, so both ids draw one image.
        ResMan.Resources[52] = "fara";
        ResMan.Resources[27] = "gIn";
        ResMan.Resources[53] = "gThg";
        ResMan.Resources[54] = "hThg";
        ResMan.Resources[55] = "iThg";
        ResMan.Resources[29] = "iIn";
        ResMan.Resources[56] = "jThg";
        ResMan.Resources[30] = "jIn";
        ResMan.Resources[57] = "kThg";
        ResMan.Resources[32] = "lIn";
        ResMan.Resources[58] = "lThg";
        ResMan.Resources[33] = "mIn";
        ResMan.Resources[59] = "mThg";
        ResMan.Resources[34] = "nIn";
        ResMan.Resources[60] = "nThg";
        ResMan.Resources[35] = "oIn";
        ResMan.Resources[61] = "oThg";
        ResMan.Resources[36] = "pIn";
        ResMan.Resources[62] = "pThg";
        ResMan.Resources[37] = "qIn";
        ResMan.Resources[63] = "qThg";
        ResMan.Resources[38] = "rIn";
        ResMan.Resources[64] = "rThg";
        ResMan.Resources[39] = "sIn";
        ResMan.Resources[65] = "sThg";
        ResMan.Resources[40] = "tIn";
        ResMan.Resources[66] = "tThg";
        ResMan.Resources[41] = "uIn";
        ResMan.Resources[42] = "vIn";
        ResMan.Resources[68] = "vThg";
        ResMan.Resources[69] = "wThg";
        ResMan.Resources[43] = "wHoa";
        ResMan.Resources[44] = "xIn";
        ResMan.Resources[70] = "xThg";
        ResMan.Resources[45] = "yIn";
        ResMan.Resources[71] = "yThg";
        ResMan.Resources[72] = "zThg";
        ResMan.Resources[102] = "add";
        ResMan.Resources[103] = "cheo";
        ResMan.Resources[104] = "chinhhop";
        ResMan.Resources[105] = "closebrace";
        ResMan.Resources[106] = "commaf";
        ResMan.Resources[107] = "div";
        ResMan.Resources[108] = "dot";
        ResMan.Resources[109] = "eInS";
        ResMan.Resources[110] = "equal";
        ResMan.Resources[111] = "gt";
        ResMan.Resources[112] = "hoi";
        ResMan.Resources[113] = "minus1";
        ResMan.Resources[114] = "mu";
        ResMan.Resources[115] = "multi";
        ResMan.Resources[116] = "negative";
        ResMan.Resources[117] = "nhay";
        ResMan.Resources[118] = "openbrace";
        ResMan.Resources[119] = "phanSo";
        ResMan.Resources[120] = "pi";
        ResMan.Resources[121] = "square";
        ResMan.Resources[122] = "squareroot";
        ResMan.Resources[123] = "tohop";
        ResMan.Resources[124] = "tp";
        ResMan.Resources[125] = "xsmall";
        ResMan.Resources[126] = "minus";
        ResMan.Resources[127] = "blank";
        ResMan.Resources[128] = "cube";
        ResMan.Resources[129] = "_10";
        ResMan.Resources[130] = "arrow";
        ResMan.Resources[131] = "comma_blank";
        ResMan.Resources[132] = "c_blank";
        ResMan.Resources[133] = "cursor";
        ResMan.Resources[134] = "insert";
        ResMan.Resources[135] = "minusbfix";
        ResMan.Resources[136] = "b_blank";
        ResMan.Resources[138] = "minusb";
        ResMan.Resources[137] = "minusbfix_blank";
        ResMan.Resources[140] = "minusc";
        ResMan.Resources[139] = "minusc_blank";
        ResMan.Resources[141] = "dotb";
        ResMan.Resources[142] = "pSob";
        ResMan.Resources[143] = "aBold";
        ResMan.Resources[144] = "bBold";
        ResMan.Resources[145] = "cBold";
        ResMan.Resources[146] = "dBold";
        ResMan.Resources[147] = "eBold";
        ResMan.Resources[148] = "fBold";
        ResMan.Resources[149] = "dcfix";
        ResMan.Resources[150] = "hcfix";
        ResMan.Resources[151] = "bcfix";
        ResMan.Resources[152] = "ocfix";
        ResMan.Resources[153] = "Abfix";
        ResMan.Resources[154] = "Bbfix";
        ResMan.Resources[155] = "Cbfix";
        ResMan.Resources[156] = "Dbfix";
        ResMan.Resources[157] = "Ebfix";
        ResMan.Resources[158] = "Fbfix";
        // Ids 99-101 follow straight on from the 89-98 digit set.
        ResMan.Resources[99] = "_1Thg";
        ResMan.Resources[100] = "_2Thg";
        ResMan.Resources[101] = "_3Thg";
        ResMan.Resources[159] = "_do";
        ResMan.Resources[160] = "CmplxAngle";
        ResMan.Resources[161] = "degree";
        ResMan.Resources[162] = "colon";
        ResMan.Resources[166] = "fara";
        ResMan.Resources[167] = "pico";
        ResMan.Resources[168] = "nano";
        ResMan.Resources[169] = "micro";
        ResMan.Resources[170] = "mili";
        ResMan.Resources[171] = "kilo";
        ResMan.Resources[172] = "mega";
        ResMan.Resources[173] = "giga";
        ResMan.Resources[174] = "tetra";
        ResMan.Resources[164] = "greater";
        ResMan.Resources[163] = "delta";
        ResMan.Resources[165] = "eHoa";
        ResMan.Resources[175] = "microThg";
        ResMan.Resources[73] = "oThgS";
        ResMan.Resources[74] = "hHoa";
        ResMan.Resources[81] = "alphaChar";
        ResMan.Resources[67] = "uThg";
        ResMan.Resources[88] = "unfinite";
        ResMan.Resources[82] = "lamda";
        ResMan.Resources[83] = "grama";
        ResMan.Resources[84] = "deltaThg";
        ResMan.Resources[85] = "epsilon";
        ResMan.Resources[86] = "gHoa1";
        ResMan.Resources[87] = "phi";
        ResMan.Resources[46] = "z";
        ResMan.Resources[176] = "dotUp";
        ResMan.Resources[177] = "semicolon";
        ResMan.Resources[178] = "sigma";
        ResMan.Resources[180] = "xNgang";
        ResMan.Resources[179] = "minus1low";
        ResMan.Resources[182] = "tilde";
        ResMan.Resources[183] = "x10";
        ResMan.Resources[184] = "x10_blank";
        ResMan.Resources[185] = "ls";
        ResMan.Resources[181] = "yNgang";
        ResMan.Resources[75] = "aInS";
        ResMan.Resources[76] = "bInS";
        ResMan.Resources[77] = "cInS";
        ResMan.Resources[78] = "xMu";
        ResMan.Resources[79] = "yMu";
        ResMan.Resources[80] = "num4S";
        ResMan.Resources[186] = "percent";
        ResMan.Resources[187] = "rMu";
        ResMan.Resources[188] = "gMu";
        // Menus and messages pass these ids directly in their int arrays, so renumbering an entry
        // changes every screen that uses it.
        ResMan.Resources[189] = "comma";
        ResMan.Resources[190] = "sharp";
        }
    }
}
