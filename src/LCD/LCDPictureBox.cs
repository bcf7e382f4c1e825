using System.Windows.Forms;

namespace MIVIREX.LCD
{
    /// <summary>
    /// One cell or indicator of the display. Image takes a glyph code (see ResMan) and draws it on the
    /// main window's picture and, once addSecondPic has paired it, on the large screen's picture too.
    /// </summary>
    public class LCDPictureBox
    {
        private PictureBox pic, secondPic;
        private int image;
        private bool visible;

        public LCDPictureBox(PictureBox pic)
        {
            this.pic = pic;
            visible = pic.Visible;
        }

        public void addSecondPic(PictureBox second)
        {
            secondPic = second;
            // Indicators keep the large screen's own image: only a cell given a glyph code is copied.
            if (image != 0) secondPic.Image = ResMan.ResMan.LCDconvertToBitmap(image);
            secondPic.Visible = visible;
        }

        public int Image
        {
            get { return image; }
            set
            {
                image = value;
                pic.Image = ResMan.ResMan.convertToBitmap(value);
                if (secondPic != null) secondPic.Image = ResMan.ResMan.LCDconvertToBitmap(value);
            }
        }

        public bool Visible
        {
            get { return visible; }
            set
            {
                visible = value;
                pic.Visible = value;
                if (secondPic != null) secondPic.Visible = value;
            }
        }
    }
}
