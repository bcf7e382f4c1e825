using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Collections;

using System.Xml;

using MIVIREX.CoreComp.InternalProcess;
using MIVIREX.CoreComp;

using MIVIREX.CoreCMPLX;
using MIVIREX.CoreCMPLX.InternalProcess;
using MIVIREX.Memory;
using Fraction = MIVIREX.CoreComp.Fraction;


namespace MIVIREX.IO
{
    /// <summary>
    /// Saves and restores memory registers as XML for the current calculator mode.
    /// </summary>
    internal class SystemMemory
    {
        public static ModeStatus modeStatus;

        public static void ExitApp()
        {
            if (OnExit != null)
            {
                EventArgs e = new EventArgs();
                OnExit(new object(), e);
            }
        }

        public static event EventHandler OnExit;


        /// <summary>
        /// Tries config.xml in the working directory, overwriting it; if that fails it appends to
        /// config.xml under %TEMP%.
        /// </summary>
        static StreamWriter saveGeneric()
        {
            StreamWriter fileW;
            try
            {
                fileW = new StreamWriter("config.xml", false, System.Text.Encoding.UTF8);
            }
            catch
            {
                IDictionary ite = Environment.GetEnvironmentVariables();
                string sta = ite["TEMP"].ToString();
                fileW = new StreamWriter(sta + "\\config.xml", true, System.Text.Encoding.UTF8);
            }

            return fileW;
        }



        /// <summary>
        /// The inline DTD declares tape id as an ID attribute; loading depends on this, because
        /// GetElementById only finds elements through declared ID attributes.
        /// </summary>
        static void saveComp()
        {
            StreamWriter fileW = saveGeneric();
            
            fileW.WriteLine("<?xml version=\"1.0\"?>");
            fileW.WriteLine("<!DOCTYPE root[");
            fileW.WriteLine("<!ELEMENT root (tape)+>");
            fileW.WriteLine("<!ELEMENT tape (#PCDATA)>");
            fileW.WriteLine("<!ATTLIST root mode CDATA \"\">");
            fileW.WriteLine("<!ATTLIST tape id ID #REQUIRED>");
            fileW.WriteLine("]>");


            // The mode is stored as the enum's integer value, and loading casts it straight back.
            fileW.WriteLine("<root mode=\"" + ((int)SystemMemory.modeStatus).ToString() + "\">");
            // Each value is written with a leading $, presumably so it reads back as a token
            // string through the numeric constructors on load.
            fileW.WriteLine("<tape id=\"A\">$" + StaMemoryComp.A.ToString() + "</tape>");
            fileW.WriteLine("<tape id=\"B\">$" + StaMemoryComp.B.ToString() + "</tape>");
            fileW.WriteLine("<tape id=\"C\">$" + StaMemoryComp.C.ToString() + "</tape>");
            fileW.WriteLine("<tape id=\"D\">$" + StaMemoryComp.D.ToString() + "</tape>");
            fileW.WriteLine("<tape id=\"E\">$" + StaMemoryComp.E.ToString() + "</tape>");
            fileW.WriteLine("<tape id=\"F\">$" + StaMemoryComp.F.ToString() + "</tape>");
            fileW.WriteLine("<tape id=\"X\">$" + StaMemoryComp.X.ToString() + "</tape>");
            fileW.WriteLine("<tape id=\"Y\">$" + StaMemoryComp.Y.ToString() + "</tape>");
            fileW.WriteLine("<tape id=\"M\">$" + StaMemoryComp.M.ToString() + "</tape>");
            fileW.WriteLine("</root>");

            fileW.Close();
        }

        
        static void saveCmplx()
        {
            StreamWriter fileW = saveGeneric();
                    
            fileW.WriteLine("<?xml version=\"1.0\"?>");
            fileW.WriteLine("<!DOCTYPE root[");
            fileW.WriteLine("<!ELEMENT root (tape)+>");
            fileW.WriteLine("<!ELEMENT tape (#PCDATA)>");
            fileW.WriteLine("<!ATTLIST root mode CDATA \"\">");
            fileW.WriteLine("<!ATTLIST tape id ID #REQUIRED>");
            fileW.WriteLine("]>");


            fileW.WriteLine("<root mode=\"" + ((int)SystemMemory.modeStatus).ToString() + "\">");
            fileW.WriteLine("<tape id=\"A\">$" + StaMemoryCmplx.A.ToString() + "</tape>");
            fileW.WriteLine("<tape id=\"B\">$" + StaMemoryCmplx.B.ToString() + "</tape>");
            fileW.WriteLine("<tape id=\"C\">$" + StaMemoryCmplx.C.ToString() + "</tape>");
            fileW.WriteLine("<tape id=\"D\">$" + StaMemoryCmplx.D.ToString() + "</tape>");
            fileW.WriteLine("<tape id=\"E\">$" + StaMemoryCmplx.E.ToString() + "</tape>");
            fileW.WriteLine("<tape id=\"F\">$" + StaMemoryCmplx.F.ToString() + "</tape>");
            fileW.WriteLine("<tape id=\"X\">$" + StaMemoryCmplx.X.ToString() + "</tape>");
            fileW.WriteLine("<tape id=\"Y\">$" + StaMemoryCmplx.Y.ToString() + "</tape>");
            fileW.WriteLine("<tape id=\"M\">$" + StaMemoryCmplx.M.ToString() + "</tape>");
            fileW.WriteLine("</root>");

            fileW.Close();

        }

        /// <summary>
        /// Writes the file as saveComp does, for the registers A, B, C, D, E, F, X, Y, M given in
        /// that order. type goes to the root's type attribute: REG's menu code (220 to 225) or
        /// BASE's number base, empty for the other modes.
        /// </summary>
        static void saveRegisters(string type, params object[] tapes)
        {
            StreamWriter fileW = saveGeneric();

            fileW.WriteLine("<?xml version=\"1.0\"?>");
            fileW.WriteLine("<!DOCTYPE root[");
            fileW.WriteLine("<!ELEMENT root (tape)+>");
            fileW.WriteLine("<!ELEMENT tape (#PCDATA)>");
            fileW.WriteLine("<!ATTLIST root mode CDATA \"\">");
            fileW.WriteLine("<!ATTLIST root type CDATA \"\">");
            fileW.WriteLine("<!ATTLIST tape id ID #REQUIRED>");
            fileW.WriteLine("]>");

            fileW.WriteLine("<root mode=\"" + ((int)SystemMemory.modeStatus).ToString() + "\" type=\"" + type + "\">");
            string[] ids = { "A", "B", "C", "D", "E", "F", "X", "Y", "M" };
            for (int i = 0; i < ids.Length; i++)
                fileW.WriteLine("<tape id=\"" + ids[i] + "\">$" + tapes[i].ToString() + "</tape>");
            fileW.WriteLine("</root>");

            fileW.Close();
        }

        static void saveSd()
        {
            saveRegisters("", CoreSD.InternalProcess.StaMemorySd.A, CoreSD.InternalProcess.StaMemorySd.B,
                CoreSD.InternalProcess.StaMemorySd.C, CoreSD.InternalProcess.StaMemorySd.D,
                CoreSD.InternalProcess.StaMemorySd.E, CoreSD.InternalProcess.StaMemorySd.F,
                CoreSD.InternalProcess.StaMemorySd.X, CoreSD.InternalProcess.StaMemorySd.Y,
                CoreSD.InternalProcess.StaMemorySd.M);
        }

        /// <summary>
        /// REG and REG quadratic share ModeStatus.Reg; Configure.InputMode (220 to 224 REG, 225
        /// quadratic) tells them apart and is kept as the type.
        /// </summary>
        static void saveReg()
        {
            string type = Config.Configure.InputMode.ToString();
            if (Config.Configure.InputMode == 225)
                saveRegisters(type, CoreREGQ.InternalProcess.StaMemoryRegQ.A, CoreREGQ.InternalProcess.StaMemoryRegQ.B,
                    CoreREGQ.InternalProcess.StaMemoryRegQ.C, CoreREGQ.InternalProcess.StaMemoryRegQ.D,
                    CoreREGQ.InternalProcess.StaMemoryRegQ.E, CoreREGQ.InternalProcess.StaMemoryRegQ.F,
                    CoreREGQ.InternalProcess.StaMemoryRegQ.X, CoreREGQ.InternalProcess.StaMemoryRegQ.Y,
                    CoreREGQ.InternalProcess.StaMemoryRegQ.M);
            else
                saveRegisters(type, CoreREG.InternalProcess.StaMemoryReg.A, CoreREG.InternalProcess.StaMemoryReg.B,
                    CoreREG.InternalProcess.StaMemoryReg.C, CoreREG.InternalProcess.StaMemoryReg.D,
                    CoreREG.InternalProcess.StaMemoryReg.E, CoreREG.InternalProcess.StaMemoryReg.F,
                    CoreREG.InternalProcess.StaMemoryReg.X, CoreREG.InternalProcess.StaMemoryReg.Y,
                    CoreREG.InternalProcess.StaMemoryReg.M);
        }

        /// <summary>
        /// BaseNumber writes its digits in the current base, so the base is kept as the type.
        /// </summary>
        static void saveBase()
        {
            saveRegisters(((int)CoreBase.Base.baseType).ToString(),
                CoreBase.InternalProcess.StaMemoryBase.A, CoreBase.InternalProcess.StaMemoryBase.B,
                CoreBase.InternalProcess.StaMemoryBase.C, CoreBase.InternalProcess.StaMemoryBase.D,
                CoreBase.InternalProcess.StaMemoryBase.E, CoreBase.InternalProcess.StaMemoryBase.F,
                CoreBase.InternalProcess.StaMemoryBase.X, CoreBase.InternalProcess.StaMemoryBase.Y,
                CoreBase.InternalProcess.StaMemoryBase.M);
        }

        static void saveDegree2()
        {
            saveRegisters("", CoreDegree2.InternalProcess.StaMemoryDegree2.A, CoreDegree2.InternalProcess.StaMemoryDegree2.B,
                CoreDegree2.InternalProcess.StaMemoryDegree2.C, CoreDegree2.InternalProcess.StaMemoryDegree2.D,
                CoreDegree2.InternalProcess.StaMemoryDegree2.E, CoreDegree2.InternalProcess.StaMemoryDegree2.F,
                CoreDegree2.InternalProcess.StaMemoryDegree2.X, CoreDegree2.InternalProcess.StaMemoryDegree2.Y,
                CoreDegree2.InternalProcess.StaMemoryDegree2.M);
        }

        static void saveDegree3()
        {
            saveRegisters("", CoreDegree3.InternalProcess.StaMemoryDegree3.A, CoreDegree3.InternalProcess.StaMemoryDegree3.B,
                CoreDegree3.InternalProcess.StaMemoryDegree3.C, CoreDegree3.InternalProcess.StaMemoryDegree3.D,
                CoreDegree3.InternalProcess.StaMemoryDegree3.E, CoreDegree3.InternalProcess.StaMemoryDegree3.F,
                CoreDegree3.InternalProcess.StaMemoryDegree3.X, CoreDegree3.InternalProcess.StaMemoryDegree3.Y,
                CoreDegree3.InternalProcess.StaMemoryDegree3.M);
        }

        static void saveUnknown2()
        {
            saveRegisters("", CoreUnknown2.InternalProcess.StaMemoryUnknown2.A, CoreUnknown2.InternalProcess.StaMemoryUnknown2.B,
                CoreUnknown2.InternalProcess.StaMemoryUnknown2.C, CoreUnknown2.InternalProcess.StaMemoryUnknown2.D,
                CoreUnknown2.InternalProcess.StaMemoryUnknown2.E, CoreUnknown2.InternalProcess.StaMemoryUnknown2.F,
                CoreUnknown2.InternalProcess.StaMemoryUnknown2.X, CoreUnknown2.InternalProcess.StaMemoryUnknown2.Y,
                CoreUnknown2.InternalProcess.StaMemoryUnknown2.M);
        }

        static void saveUnknown3()
        {
            saveRegisters("", CoreUnknown3.InternalProcess.StaMemoryUnknown3.A, CoreUnknown3.InternalProcess.StaMemoryUnknown3.B,
                CoreUnknown3.InternalProcess.StaMemoryUnknown3.C, CoreUnknown3.InternalProcess.StaMemoryUnknown3.D,
                CoreUnknown3.InternalProcess.StaMemoryUnknown3.E, CoreUnknown3.InternalProcess.StaMemoryUnknown3.F,
                CoreUnknown3.InternalProcess.StaMemoryUnknown3.X, CoreUnknown3.InternalProcess.StaMemoryUnknown3.Y,
                CoreUnknown3.InternalProcess.StaMemoryUnknown3.M);
        }

        static void saveMat()
        {
            saveRegisters("", CoreMAT.InternalProcess.StaMemoryMat.A, CoreMAT.InternalProcess.StaMemoryMat.B,
                CoreMAT.InternalProcess.StaMemoryMat.C, CoreMAT.InternalProcess.StaMemoryMat.D,
                CoreMAT.InternalProcess.StaMemoryMat.E, CoreMAT.InternalProcess.StaMemoryMat.F,
                CoreMAT.InternalProcess.StaMemoryMat.X, CoreMAT.InternalProcess.StaMemoryMat.Y,
                CoreMAT.InternalProcess.StaMemoryMat.M);
        }

        static void saveVct()
        {
            saveRegisters("", CoreVCT.InternalProcess.StaMemoryVct.A, CoreVCT.InternalProcess.StaMemoryVct.B,
                CoreVCT.InternalProcess.StaMemoryVct.C, CoreVCT.InternalProcess.StaMemoryVct.D,
                CoreVCT.InternalProcess.StaMemoryVct.E, CoreVCT.InternalProcess.StaMemoryVct.F,
                CoreVCT.InternalProcess.StaMemoryVct.X, CoreVCT.InternalProcess.StaMemoryVct.Y,
                CoreVCT.InternalProcess.StaMemoryVct.M);
        }



        /// <summary>
        /// Writes the registers of the current mode.
        /// </summary>
        public static void saveMemoryToFile()
        {
            switch (SystemMemory.modeStatus)
            {
                case ModeStatus.Comp:
                    saveComp();
                    break;

                case ModeStatus.Cmplx:
                    saveCmplx();
                    break;

                case ModeStatus.Sd:
                    saveSd();
                    break;

                case ModeStatus.Reg:
                    saveReg();
                    break;

                case ModeStatus.Base:
                    saveBase();
                    break;

                case ModeStatus.Degree2:
                    saveDegree2();
                    break;

                case ModeStatus.Degree3:
                    saveDegree3();
                    break;

                case ModeStatus.Unknown2:
                    saveUnknown2();
                    break;
                
                case ModeStatus.Unknown3:
                    saveUnknown3();
                    break;

                case ModeStatus.Mat:
                    saveMat();
                    break;

                case ModeStatus.Vct:
                    saveVct();
                    break;

            }
        }






        static void loadComp(XmlDocument doc)
        {


            StaMemoryComp.A = new Fraction(doc.GetElementById("A").InnerText);
            StaMemoryComp.B = new Fraction(doc.GetElementById("B").InnerText);
            StaMemoryComp.C = new Fraction(doc.GetElementById("C").InnerText);
            StaMemoryComp.D = new Fraction(doc.GetElementById("D").InnerText);
            StaMemoryComp.E = new Fraction(doc.GetElementById("E").InnerText);
            StaMemoryComp.F = new Fraction(doc.GetElementById("F").InnerText);
            StaMemoryComp.X = new Fraction(doc.GetElementById("X").InnerText);
            StaMemoryComp.Y = new Fraction(doc.GetElementById("Y").InnerText);
            StaMemoryComp.M = new Fraction(doc.GetElementById("M").InnerText);
        }

        
        /// <summary>
        /// Calls Comp.SubModeOnReturn(12) before the registers are filled.
        /// </summary>
        static void loadCmplx(XmlDocument doc)
        {
            Comp.SubModeOnReturn(12);

            StaMemoryCmplx.A = new CmplxNumber( doc.GetElementById("A").InnerText );
            StaMemoryCmplx.B = new CmplxNumber( doc.GetElementById("B").InnerText );
            StaMemoryCmplx.C = new CmplxNumber( doc.GetElementById("C").InnerText );
            StaMemoryCmplx.D = new CmplxNumber( doc.GetElementById("D").InnerText );
            StaMemoryCmplx.E = new CmplxNumber( doc.GetElementById("E").InnerText );
            StaMemoryCmplx.F = new CmplxNumber( doc.GetElementById("F").InnerText );
            StaMemoryCmplx.X = new CmplxNumber( doc.GetElementById("X").InnerText );
            StaMemoryCmplx.Y = new CmplxNumber( doc.GetElementById("Y").InnerText );
            StaMemoryCmplx.M = new CmplxNumber( doc.GetElementById("M").InnerText );

        }

        // Each load switches to its mode first (as loadCmplx), then fills the registers.
        static void loadSd(XmlDocument doc)
        {
            Comp.SubModeOnReturn(21);

            CoreSD.InternalProcess.StaMemorySd.A = new CoreSD.Fraction(doc.GetElementById("A").InnerText);
            CoreSD.InternalProcess.StaMemorySd.B = new CoreSD.Fraction(doc.GetElementById("B").InnerText);
            CoreSD.InternalProcess.StaMemorySd.C = new CoreSD.Fraction(doc.GetElementById("C").InnerText);
            CoreSD.InternalProcess.StaMemorySd.D = new CoreSD.Fraction(doc.GetElementById("D").InnerText);
            CoreSD.InternalProcess.StaMemorySd.E = new CoreSD.Fraction(doc.GetElementById("E").InnerText);
            CoreSD.InternalProcess.StaMemorySd.F = new CoreSD.Fraction(doc.GetElementById("F").InnerText);
            CoreSD.InternalProcess.StaMemorySd.X = new CoreSD.Fraction(doc.GetElementById("X").InnerText);
            CoreSD.InternalProcess.StaMemorySd.Y = new CoreSD.Fraction(doc.GetElementById("Y").InnerText);
            CoreSD.InternalProcess.StaMemorySd.M = new CoreSD.Fraction(doc.GetElementById("M").InnerText);
        }

        /// <summary>
        /// The type attribute is the menu code saveReg kept: 220 to 224 REG, 225 REG quadratic.
        /// </summary>
        static void loadReg(XmlDocument doc)
        {
            int type = Convert.ToInt32(doc.DocumentElement.Attributes["type"].Value);
            Comp.SubModeOnReturn(type);

            if (type == 225)
            {
                CoreREGQ.InternalProcess.StaMemoryRegQ.A = new CoreREGQ.Fraction(doc.GetElementById("A").InnerText);
                CoreREGQ.InternalProcess.StaMemoryRegQ.B = new CoreREGQ.Fraction(doc.GetElementById("B").InnerText);
                CoreREGQ.InternalProcess.StaMemoryRegQ.C = new CoreREGQ.Fraction(doc.GetElementById("C").InnerText);
                CoreREGQ.InternalProcess.StaMemoryRegQ.D = new CoreREGQ.Fraction(doc.GetElementById("D").InnerText);
                CoreREGQ.InternalProcess.StaMemoryRegQ.E = new CoreREGQ.Fraction(doc.GetElementById("E").InnerText);
                CoreREGQ.InternalProcess.StaMemoryRegQ.F = new CoreREGQ.Fraction(doc.GetElementById("F").InnerText);
                CoreREGQ.InternalProcess.StaMemoryRegQ.X = new CoreREGQ.Fraction(doc.GetElementById("X").InnerText);
                CoreREGQ.InternalProcess.StaMemoryRegQ.Y = new CoreREGQ.Fraction(doc.GetElementById("Y").InnerText);
                CoreREGQ.InternalProcess.StaMemoryRegQ.M = new CoreREGQ.Fraction(doc.GetElementById("M").InnerText);
            }
            else
            {
                CoreREG.InternalProcess.StaMemoryReg.A = new CoreREG.Fraction(doc.GetElementById("A").InnerText);
                CoreREG.InternalProcess.StaMemoryReg.B = new CoreREG.Fraction(doc.GetElementById("B").InnerText);
                CoreREG.InternalProcess.StaMemoryReg.C = new CoreREG.Fraction(doc.GetElementById("C").InnerText);
                CoreREG.InternalProcess.StaMemoryReg.D = new CoreREG.Fraction(doc.GetElementById("D").InnerText);
                CoreREG.InternalProcess.StaMemoryReg.E = new CoreREG.Fraction(doc.GetElementById("E").InnerText);
                CoreREG.InternalProcess.StaMemoryReg.F = new CoreREG.Fraction(doc.GetElementById("F").InnerText);
                CoreREG.InternalProcess.StaMemoryReg.X = new CoreREG.Fraction(doc.GetElementById("X").InnerText);
                CoreREG.InternalProcess.StaMemoryReg.Y = new CoreREG.Fraction(doc.GetElementById("Y").InnerText);
                CoreREG.InternalProcess.StaMemoryReg.M = new CoreREG.Fraction(doc.GetElementById("M").InnerText);
            }
        }

        /// <summary>
        /// The digits are read in the base saveBase kept as the type.
        /// </summary>
        static void loadBase(XmlDocument doc)
        {
            CoreBase.BaseType type = (CoreBase.BaseType)Convert.ToInt32(doc.DocumentElement.Attributes["type"].Value);
            Comp.SubModeOnReturn(23);

            CoreBase.InternalProcess.StaMemoryBase.A = new CoreBase.BaseNumber(doc.GetElementById("A").InnerText, type);
            CoreBase.InternalProcess.StaMemoryBase.B = new CoreBase.BaseNumber(doc.GetElementById("B").InnerText, type);
            CoreBase.InternalProcess.StaMemoryBase.C = new CoreBase.BaseNumber(doc.GetElementById("C").InnerText, type);
            CoreBase.InternalProcess.StaMemoryBase.D = new CoreBase.BaseNumber(doc.GetElementById("D").InnerText, type);
            CoreBase.InternalProcess.StaMemoryBase.E = new CoreBase.BaseNumber(doc.GetElementById("E").InnerText, type);
            CoreBase.InternalProcess.StaMemoryBase.F = new CoreBase.BaseNumber(doc.GetElementById("F").InnerText, type);
            CoreBase.InternalProcess.StaMemoryBase.X = new CoreBase.BaseNumber(doc.GetElementById("X").InnerText, type);
            CoreBase.InternalProcess.StaMemoryBase.Y = new CoreBase.BaseNumber(doc.GetElementById("Y").InnerText, type);
            CoreBase.InternalProcess.StaMemoryBase.M = new CoreBase.BaseNumber(doc.GetElementById("M").InnerText, type);
        }

        static void loadDegree2(XmlDocument doc)
        {
            Comp.SubModeOnReturn(322);

            CoreDegree2.InternalProcess.StaMemoryDegree2.A = new CoreDegree2.Fraction(doc.GetElementById("A").InnerText);
            CoreDegree2.InternalProcess.StaMemoryDegree2.B = new CoreDegree2.Fraction(doc.GetElementById("B").InnerText);
            CoreDegree2.InternalProcess.StaMemoryDegree2.C = new CoreDegree2.Fraction(doc.GetElementById("C").InnerText);
            CoreDegree2.InternalProcess.StaMemoryDegree2.D = new CoreDegree2.Fraction(doc.GetElementById("D").InnerText);
            CoreDegree2.InternalProcess.StaMemoryDegree2.E = new CoreDegree2.Fraction(doc.GetElementById("E").InnerText);
            CoreDegree2.InternalProcess.StaMemoryDegree2.F = new CoreDegree2.Fraction(doc.GetElementById("F").InnerText);
            CoreDegree2.InternalProcess.StaMemoryDegree2.X = new CoreDegree2.Fraction(doc.GetElementById("X").InnerText);
            CoreDegree2.InternalProcess.StaMemoryDegree2.Y = new CoreDegree2.Fraction(doc.GetElementById("Y").InnerText);
            CoreDegree2.InternalProcess.StaMemoryDegree2.M = new CoreDegree2.Fraction(doc.GetElementById("M").InnerText);
        }

        static void loadDegree3(XmlDocument doc)
        {
            Comp.SubModeOnReturn(323);

            CoreDegree3.InternalProcess.StaMemoryDegree3.A = new CoreDegree3.Fraction(doc.GetElementById("A").InnerText);
            CoreDegree3.InternalProcess.StaMemoryDegree3.B = new CoreDegree3.Fraction(doc.GetElementById("B").InnerText);
            CoreDegree3.InternalProcess.StaMemoryDegree3.C = new CoreDegree3.Fraction(doc.GetElementById("C").InnerText);
            CoreDegree3.InternalProcess.StaMemoryDegree3.D = new CoreDegree3.Fraction(doc.GetElementById("D").InnerText);
            CoreDegree3.InternalProcess.StaMemoryDegree3.E = new CoreDegree3.Fraction(doc.GetElementById("E").InnerText);
            CoreDegree3.InternalProcess.StaMemoryDegree3.F = new CoreDegree3.Fraction(doc.GetElementById("F").InnerText);
            CoreDegree3.InternalProcess.StaMemoryDegree3.X = new CoreDegree3.Fraction(doc.GetElementById("X").InnerText);
            CoreDegree3.InternalProcess.StaMemoryDegree3.Y = new CoreDegree3.Fraction(doc.GetElementById("Y").InnerText);
            CoreDegree3.InternalProcess.StaMemoryDegree3.M = new CoreDegree3.Fraction(doc.GetElementById("M").InnerText);
        }

        // EQN with 2 unknowns keeps CoreUnknown3's Fraction.
        static void loadUnknown2(XmlDocument doc)
        {
            Comp.SubModeOnReturn(312);

            CoreUnknown2.InternalProcess.StaMemoryUnknown2.A = new CoreUnknown3.Fraction(doc.GetElementById("A").InnerText);
            CoreUnknown2.InternalProcess.StaMemoryUnknown2.B = new CoreUnknown3.Fraction(doc.GetElementById("B").InnerText);
            CoreUnknown2.InternalProcess.StaMemoryUnknown2.C = new CoreUnknown3.Fraction(doc.GetElementById("C").InnerText);
            CoreUnknown2.InternalProcess.StaMemoryUnknown2.D = new CoreUnknown3.Fraction(doc.GetElementById("D").InnerText);
            CoreUnknown2.InternalProcess.StaMemoryUnknown2.E = new CoreUnknown3.Fraction(doc.GetElementById("E").InnerText);
            CoreUnknown2.InternalProcess.StaMemoryUnknown2.F = new CoreUnknown3.Fraction(doc.GetElementById("F").InnerText);
            CoreUnknown2.InternalProcess.StaMemoryUnknown2.X = new CoreUnknown3.Fraction(doc.GetElementById("X").InnerText);
            CoreUnknown2.InternalProcess.StaMemoryUnknown2.Y = new CoreUnknown3.Fraction(doc.GetElementById("Y").InnerText);
            CoreUnknown2.InternalProcess.StaMemoryUnknown2.M = new CoreUnknown3.Fraction(doc.GetElementById("M").InnerText);
        }

        static void loadUnknown3(XmlDocument doc)
        {
            Comp.SubModeOnReturn(313);

            CoreUnknown3.InternalProcess.StaMemoryUnknown3.A = new CoreUnknown3.Fraction(doc.GetElementById("A").InnerText);
            CoreUnknown3.InternalProcess.StaMemoryUnknown3.B = new CoreUnknown3.Fraction(doc.GetElementById("B").InnerText);
            CoreUnknown3.InternalProcess.StaMemoryUnknown3.C = new CoreUnknown3.Fraction(doc.GetElementById("C").InnerText);
            CoreUnknown3.InternalProcess.StaMemoryUnknown3.D = new CoreUnknown3.Fraction(doc.GetElementById("D").InnerText);
            CoreUnknown3.InternalProcess.StaMemoryUnknown3.E = new CoreUnknown3.Fraction(doc.GetElementById("E").InnerText);
            CoreUnknown3.InternalProcess.StaMemoryUnknown3.F = new CoreUnknown3.Fraction(doc.GetElementById("F").InnerText);
            CoreUnknown3.InternalProcess.StaMemoryUnknown3.X = new CoreUnknown3.Fraction(doc.GetElementById("X").InnerText);
            CoreUnknown3.InternalProcess.StaMemoryUnknown3.Y = new CoreUnknown3.Fraction(doc.GetElementById("Y").InnerText);
            CoreUnknown3.InternalProcess.StaMemoryUnknown3.M = new CoreUnknown3.Fraction(doc.GetElementById("M").InnerText);
        }

        static void loadMat(XmlDocument doc)
        {
            Comp.SubModeOnReturn(33);

            CoreMAT.InternalProcess.StaMemoryMat.A = new CoreMAT.Matrix(doc.GetElementById("A").InnerText);
            CoreMAT.InternalProcess.StaMemoryMat.B = new CoreMAT.Matrix(doc.GetElementById("B").InnerText);
            CoreMAT.InternalProcess.StaMemoryMat.C = new CoreMAT.Matrix(doc.GetElementById("C").InnerText);
            CoreMAT.InternalProcess.StaMemoryMat.D = new CoreMAT.Matrix(doc.GetElementById("D").InnerText);
            CoreMAT.InternalProcess.StaMemoryMat.E = new CoreMAT.Matrix(doc.GetElementById("E").InnerText);
            CoreMAT.InternalProcess.StaMemoryMat.F = new CoreMAT.Matrix(doc.GetElementById("F").InnerText);
            CoreMAT.InternalProcess.StaMemoryMat.X = new CoreMAT.Matrix(doc.GetElementById("X").InnerText);
            CoreMAT.InternalProcess.StaMemoryMat.Y = new CoreMAT.Matrix(doc.GetElementById("Y").InnerText);
            CoreMAT.InternalProcess.StaMemoryMat.M = new CoreMAT.Matrix(doc.GetElementById("M").InnerText);
        }

        static void loadVct(XmlDocument doc)
        {
            Comp.SubModeOnReturn(34);

            CoreVCT.InternalProcess.StaMemoryVct.A = new CoreVCT.Vector(doc.GetElementById("A").InnerText);
            CoreVCT.InternalProcess.StaMemoryVct.B = new CoreVCT.Vector(doc.GetElementById("B").InnerText);
            CoreVCT.InternalProcess.StaMemoryVct.C = new CoreVCT.Vector(doc.GetElementById("C").InnerText);
            CoreVCT.InternalProcess.StaMemoryVct.D = new CoreVCT.Vector(doc.GetElementById("D").InnerText);
            CoreVCT.InternalProcess.StaMemoryVct.E = new CoreVCT.Vector(doc.GetElementById("E").InnerText);
            CoreVCT.InternalProcess.StaMemoryVct.F = new CoreVCT.Vector(doc.GetElementById("F").InnerText);
            CoreVCT.InternalProcess.StaMemoryVct.X = new CoreVCT.Vector(doc.GetElementById("X").InnerText);
            CoreVCT.InternalProcess.StaMemoryVct.Y = new CoreVCT.Vector(doc.GetElementById("Y").InnerText);
            CoreVCT.InternalProcess.StaMemoryVct.M = new CoreVCT.Vector(doc.GetElementById("M").InnerText);
        }



        /// <summary>
        /// Reads only config.xml in the working directory, never the %TEMP% copy. Setting
        /// XmlResolver to null keeps the DTD from pulling in outside resources.
        /// </summary>
        public static void loadMemoryFromFile()
        {
            if (!File.Exists("config.xml")) return;

            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.Load("config.xml");


            // A missing mode attribute or missing tape id throws here or in the load methods;
            // nothing is caught.
            string st = doc.DocumentElement.Attributes["mode"].Value;
            SystemMemory.modeStatus = (ModeStatus)Convert.ToInt32(st);

            switch (SystemMemory.modeStatus)
            {
                case ModeStatus.Comp:
                    loadComp(doc);
                    break;

                case ModeStatus.Cmplx:
                    loadCmplx(doc);
                    break;

                case ModeStatus.Sd:
                    loadSd(doc);
                    break;

                case ModeStatus.Reg:
                    loadReg(doc);
                    break;

                case ModeStatus.Base:
                    loadBase(doc);
                    break;

                case ModeStatus.Degree2:
                    loadDegree2(doc);
                    break;

                case ModeStatus.Degree3:
                    loadDegree3(doc);
                    break;

                case ModeStatus.Unknown2:
                    loadUnknown2(doc);
                    break;

                case ModeStatus.Unknown3:
                    loadUnknown3(doc);
                    break;

                case ModeStatus.Mat:
                    loadMat(doc);
                    break;

                case ModeStatus.Vct:
                    loadVct(doc);
                    break;
            }
        
        }


    }
}
