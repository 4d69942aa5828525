/*
 * Shows the five bubble colours as a row of bubbles and lets the user click one to choose a new
 * colour for it. The constructor loads each colour from the saved settings Color0 to Color4. Paint
 * draws the row, and MouseDown maps a click back to a bubble through the same BubbleLocation, so
 * drawing and hit testing agree.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace BubbleBreaker
{
    public partial class frmColors : Form
    {
        /// <summary>
        /// The five palette bubbles, loaded from the saved colours. frmMain reads their colours
        /// after OK.
        /// </summary>
        internal Bubble[] Bubbles = new Bubble[5];
        const int BubbleSize = 30;
        public frmColors()
        {
            InitializeComponent();
            for (int x = 0; x < 5; x++)
            {
                Bubbles[x] = new Bubble();
                Bubbles[x].Size = BubbleSize;
                Bubbles[x].color = Color.FromArgb(BubbleData.GetSetting("Color" + x.ToString()));
            }
        }
        private Point BubbleLocation(int x)
        {
            // Bubbles are 30 pixels wide and start every 45 pixels, leaving 15 pixel gaps; bubble
            // 2 sits at (15 + 90, 15) = (105, 15).
            return new Point(BubbleSize / 2 + x * BubbleSize * 3 / 2, BubbleSize / 2);
        }
        private void frmColors_Paint(object sender, PaintEventArgs e)
        {
            e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
            for (int x = 0; x < 5; x++)
            {
                Bubbles[x].Draw(BubbleLocation(x), e.Graphics);
            }
        }
        private void frmColors_MouseDown(object sender, MouseEventArgs e)
        {
            for (int x = 0; x < 5; x++)
            {
                if (new Rectangle(BubbleLocation(x), new Size(BubbleSize, BubbleSize)).Contains(e.Location))
                {
                    dlgColor.Color = Bubbles[x].color;
                    // Only OK changes the bubble; Cancel keeps its colour.
                    if (dlgColor.ShowDialog(this) == DialogResult.OK)
                    {
                        Bubbles[x].color = dlgColor.Color;
                        Invalidate();
                    }
                }
            }
        }
    }
}
