// Stand-in for the key-log viewer that MIVIREX starts from its right-click menu
// (Process.Start("ViewLog.exe", "\"<log path>\"")). The original viewer is not in the repository;
// this one shows the text of the file it is given, read-only.
using System;
using System.IO;
using System.Windows.Forms;

namespace ViewLog
{
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            string path = args.Length > 0 ? args[0].Trim('"') : "dordario.log";
            TextBox text = new TextBox();
            text.Multiline = true;
            text.ReadOnly = true;
            text.ScrollBars = ScrollBars.Both;
            text.Dock = DockStyle.Fill;
            if (File.Exists(path))
            {
                // MIVIREX keeps the log open for writing while the viewer reads it.
                using (StreamReader reader = new StreamReader(new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
                    text.Text = reader.ReadToEnd();
            }
            Form form = new Form();
            form.Text = path;
            form.Width = 400;
            form.Height = 500;
            form.Controls.Add(text);
            Application.Run(form);
        }
    }
}
