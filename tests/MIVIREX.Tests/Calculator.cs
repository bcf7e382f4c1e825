using System;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using MIVIREX.DisplayScreen;
using MIVIREX.ResMan;
using Xunit;
using Screen = MIVIREX.DisplayScreen.Screen;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MIVIREX.Tests
{
    /// <summary>
    /// Drives the program as a user does: starts Form1 (its Load is the real start), presses keys
    /// through Form1's own click handler (logged and raised by key name) and reads the LCD cells.
    /// All of the program's state is static, so each test starts the program afresh.
    /// </summary>
    static class Calculator
    {
        public static Form1 Form;
        public static readonly string Folder = Path.Combine(Path.GetTempPath(), "mivirex-tests");

        /// <summary>Starts the program with no saved config.xml (or with the saved one).</summary>
        public static void Start(bool keepSaved = false)
        {
            Stop();
            Directory.CreateDirectory(Folder);
            Directory.SetCurrentDirectory(Folder);
            if (!keepSaved)
            {
                // A first start: no config.xml and no registers kept in the user settings.
                if (File.Exists("config.xml")) File.Delete("config.xml");
                Properties.Settings.Default.Memory = null;
            }
            // The key event is static and keeps the handlers of an earlier window.
            typeof(Form1).GetField("buttonClickHandler", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            Form = new Form1();
            Form.Show();
            Application.DoEvents();
        }

        /// <summary>Closes the window the way the Exit menu does (config.xml is written).</summary>
        public static void Stop()
        {
            if (Form == null) return;
            Form.Close();
            Form.Dispose();
            Form = null;
        }

        /// <summary>Presses the keys named in a space separated list, e.g. "b70 b73 b71 b84".</summary>
        public static void Press(string keys)
        {
            MethodInfo click = typeof(Form1).GetMethod("Button_Click", BindingFlags.NonPublic | BindingFlags.Instance);
            foreach (string key in keys.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
            {
                Control pic = Form.Controls.Find(key, true)[0];
                click.Invoke(Form, new object[] { pic, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0) });
                Application.DoEvents();
            }
        }

        /// <summary>Types digits, '.', '-' (the (-) key) and + - x / ( ) into key presses.</summary>
        public static void Type(string text)
        {
            StringBuilder keys = new StringBuilder();
            foreach (char c in text)
            {
                string key;
                switch (c)
                {
                    case '0': key = "b80"; break;
                    case '1': key = "b70"; break;
                    case '2': key = "b71"; break;
                    case '3': key = "b72"; break;
                    case '4': key = "b60"; break;
                    case '5': key = "b61"; break;
                    case '6': key = "b62"; break;
                    case '7': key = "b50"; break;
                    case '8': key = "b51"; break;
                    case '9': key = "b52"; break;
                    case '.': key = "b81"; break;
                    case '~': key = "b30"; break;
                    case '+': key = "b73"; break;
                    case '-': key = "b74"; break;
                    case '*': key = "b63"; break;
                    case '/': key = "b64"; break;
                    case '(': key = "b42"; break;
                    case ')': key = "b43"; break;
                    case ',': key = "b44"; break;
                    case '=': key = "b84"; break;
                    default: throw new ArgumentException("no key for " + c);
                }
                keys.Append(key).Append(' ');
            }
            Press(keys.ToString());
        }

        /// <summary>
        /// The result line as text: digits, '-', the decimal point, '|' for the fraction mark and
        /// an exponent as "E+12"; the trailing point of a whole number is dropped.
        /// </summary>
        public static string Result()
        {
            StringBuilder s = new StringBuilder();
            for (int i = 10; i >= 0; i--)
            {
                s.Append(ResultChar(OutScreen.arrayR[i].Image));
                if (i <= 9 && OutScreen.arrayRm[i].Image == 141) s.Append('.');
            }
            string text = s.ToString().Trim().TrimEnd('.');
            if (OutScreen.x10.Visible && OutScreen.x10.Image == 183)
                text += "E" + (OutScreen.arrayExp[2].Image == 140 ? "-" : "+")
                    + (OutScreen.arrayExp[1].Image - 11) + (OutScreen.arrayExp[0].Image - 11);
            return text;
        }

        static string ResultChar(int glyph)
        {
            if (glyph >= 1 && glyph <= 10) return ((char)('0' + glyph - 1)).ToString();
            if (glyph >= 143 && glyph <= 148) return ((char)('A' + glyph - 143)).ToString();
            if (glyph >= 153 && glyph <= 158) return ((char)('A' + glyph - 153)).ToString();
            switch (glyph)
            {
                case 135: case 138: return "-";
                case 142: return "|";
                case 136: case 137: return " ";
            }
            return "{" + glyph + "}";
        }

        /// <summary>The twelve cells of the input line, named through ResMan.FontRes.</summary>
        public static string Line()
        {
            StringBuilder s = new StringBuilder();
            for (int i = 0; i < 12; i++)
            {
                int glyph = Screen.arrayE[i].Image;
                s.Append(Enum.IsDefined(typeof(FontRes), glyph) ? ((FontRes)glyph).ToString() : glyph.ToString()).Append(' ');
            }
            return s.ToString().Trim();
        }
    }
}
