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

        static void saveSd()
        {
        }

        static void saveReg()
        {
        }

        static void saveBase()
        {
        }

        static void saveDegree2()
        {
        }

        static void saveDegree3()
        {
        }

        static void saveUnknown2()
        {
        }

        static void saveUnknown3()
        {
        }

        static void saveMat()
        {
        }

        static void saveVct()
        {
        }



        /// <summary>
        /// Only Comp and Cmplx write anything; the other modes leave the file as it is.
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

        static void loadSd()
        {
        }

        static void loadReg()
        {
        }

        static void loadBase()
        {
        }

        static void loadDegree2()
        {
        }

        static void loadDegree3()
        {
        }

        static void loadUnknown2()
        {
        }

        static void loadUnknown3()
        {
        }

        static void loadMat()
        {
        }

        static void loadVct()
        {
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
                    loadSd();
                    break;

                case ModeStatus.Reg:
                    loadReg();
                    break;

                case ModeStatus.Degree2:
                    loadDegree2();
                    break;

                case ModeStatus.Degree3:
                    loadDegree3();
                    break;

                case ModeStatus.Unknown2:
                    loadUnknown2();
                    break;

                case ModeStatus.Unknown3:
                    loadUnknown3();
                    break;

                case ModeStatus.Mat:
                    loadMat();
                    break;

                case ModeStatus.Vct:
                    loadVct();
                    break;
            }
        
        }


    }
}
