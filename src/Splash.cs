using System.Drawing;
using System.Windows.Forms;

namespace MIVIREX
{
    /// <summary>
    /// Start-up window: Form1's constructor shows it and Form1_Load closes it once loading is done.
    /// The original splash art is not in the repository; this window is a blank placeholder.
    /// </summary>
    public class Splash : Form
    {
        public Splash()
        {
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.CenterScreen;
            ShowInTaskbar = false;
            ClientSize = new Size(300, 150);
            BackColor = Color.White;
        }
    }
}
