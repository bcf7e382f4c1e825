using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using MIVIREX.Config;
using MIVIREX.DisplayScreen;
using MIVIREX.LCD;
using Xunit;
using Screen = MIVIREX.DisplayScreen.Screen;

namespace MIVIREX.Tests
{
    public class WindowTests
    {
        static void Click(string menuItem)
        {
            // The menu handlers are private instance methods, so they are called by reflection
            // with a null sender. DoEvents lets the form handle what they queue.
            typeof(Form1).GetMethod(menuItem, BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(Calculator.Form, new object[] { null, EventArgs.Empty });
            Application.DoEvents();
        }

        /// <summary>
        /// Presses the keys and checks that every cell of the large screen whose main cell took a new
        /// glyph took a new picture too, and that the paired marks show and hide together.
        /// </summary>
        static void PressMirrored(LCD.LCD lcd, string keys)
        {
            var cells = new List<(LCDPictureBox main, PictureBox large)>();
            // Mirrored fields are found by name: 12 input cells e0–e11, 11 result cells r0–r10 and
            // 10 mark cells r0m–r9m.
            for (int i = 0; i < 12; i++) cells.Add((Screen.arrayE[i], Large(lcd, "e" + i)));
            for (int i = 0; i < 11; i++) cells.Add((OutScreen.arrayR[i], Large(lcd, "r" + i)));
            for (int i = 0; i < 10; i++) cells.Add((OutScreen.arrayRm[i], Large(lcd, "r" + i + "m")));
            // Images are kept by reference, so a change means a new image object, not changed
            // pixels.
            var glyphs = cells.Select(c => c.main.Image).ToArray();
            var pictures = cells.Select(c => c.large.Image).ToArray();
            Calculator.Press(keys);
            int changed = 0;
            for (int i = 0; i < cells.Count; i++)
                if (cells[i].main.Image != glyphs[i])
                {
                    changed++;
                    Assert.NotSame(pictures[i], cells[i].large.Image);
                }
            // Guards against keys that change nothing, which would let the loop pass vacuously.
            Assert.True(changed > 0);
            foreach (string mark in new[] { "cmplxP", "sdP", "regP", "eqnP", "matP", "vctP", "mStatus" })
                Assert.Equal(((LCDPictureBox)typeof(Screen).GetField(mark).GetValue(null)).Visible, Large(lcd, mark).Visible);
            Assert.Equal(OutScreen.iP.Visible, lcd.iP.Visible);
        }

        static PictureBox Large(LCD.LCD lcd, string name)
        {
            return (PictureBox)typeof(LCD.LCD).GetField(name).GetValue(lcd);
        }

        [Fact]
        public void LargeScreenMirrorsTheDisplayInTwoModes()
        {
            Calculator.Start();
            Calculator.Press("b06 b71");
            Calculator.Type("2*3=");
            Click("showLargeScreenToolStripMenuItem_Click");
            LCD.LCD lcd = (LCD.LCD)typeof(Form1).GetField("lcd", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Calculator.Form);
            try
            {
                Assert.True(lcd.Visible);
                // The seven MODE presses of the connect walk the pages back to CMPLX.
                Assert.Equal(12, Configure.InputMode);
                Assert.True(lcd.cmplxP.Visible);
                PressMirrored(lcd, "b70 b73 b41 b84");
                Assert.Equal("1", Calculator.Result());
                Assert.True(lcd.riP.Visible);
                PressMirrored(lcd, "b06 b70 b50 b63 b51 b84");
                Assert.Equal("56", Calculator.Result());
                Assert.False(lcd.cmplxP.Visible);
            }
            finally
            {
                // Closing in finally keeps a failed assert from leaving the window open for later
                // tests.
                lcd.Close();
            }
        }

        [Fact]
        public void ViewLogOpensTheViewerOnTheLog()
        {
            Calculator.Start();
            Calculator.Type("1+2=");
            // The program starts ViewLog.exe from its working directory, where it keeps the log.
            string viewer = Path.Combine(Path.GetDirectoryName(new Uri(typeof(Form1).Assembly.CodeBase).LocalPath), "ViewLog.exe");
            // Overwrites, so a rerun does not fail on an existing copy.
            File.Copy(viewer, Path.Combine(Calculator.Folder, "ViewLog.exe"), true);
            // Only processes started after this snapshot are scanned for the viewer.
            HashSet<int> before = new HashSet<int>(Process.GetProcesses().Select(p => p.Id));
            Click("viewLogToolStripMenu_Click");

            // Mono runs the viewer as "mono ViewLog.exe <log>".
            Process started = null;
            string commandLine = "";
            // Polls up to 50 × 100 ms = 5 s.
            for (int i = 0; i < 50 && started == null; i++, Thread.Sleep(100))
                foreach (Process p in Process.GetProcesses().Where(p => !before.Contains(p.Id)))
                {
                    // /proc cmdline separates arguments with NUL. A process that exits between the
                    // listing and the read throws an IOException and is skipped.
                    try { commandLine = File.ReadAllText("/proc/" + p.Id + "/cmdline").Replace('\0', ' '); }
                    catch (IOException) { continue; }
                    if (commandLine.Contains("ViewLog.exe")) { started = p; break; }
                }
            Assert.NotNull(started);
            try
            {
                string logPath = (string)typeof(Form1).GetField("logPath", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Calculator.Form);
                // Trim drops the space left by the trailing NUL.
                Assert.EndsWith("ViewLog.exe " + logPath, commandLine.Trim());
                string[] log;
                // FileShare.ReadWrite lets the read go ahead if the program still has the log open
                // for writing.
                using (StreamReader reader = new StreamReader(new FileStream(Path.Combine(Calculator.Folder, logPath), FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
                    log = reader.ReadToEnd().Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
                // The log records key codes, so the "1+2=" typed above must be its last four
                // entries.
                Assert.Equal(new[] { "b70", "b73", "b71", "b84" }, log.Skip(log.Length - 4));
            }
            finally
            {
                // Kills the viewer even when an assert fails, so no stray process is left behind.
                started.Kill();
            }
        }
    }
}
