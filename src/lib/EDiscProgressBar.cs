/*
 * Progress bar that paints its own fill with a solid brush over the themed bar, using gray until
 * ProgressColor is set; each new color disposes the previous brush.
 */
using System.Windows.Forms;
using System.Drawing;

namespace TelvaTo.lib
{
    class EDiscProgressBar : ProgressBar
    {
        private Brush _brush;
        public EDiscProgressBar()
        {
            this.SetStyle(ControlStyles.UserPaint,true);
        }

        public Color ProgressColor
        {
            set
            {
                if (_brush != null) _brush.Dispose();
                _brush = new SolidBrush(value);
            }
        }


        protected override void OnPaint(PaintEventArgs e)
        {

            if (_brush == null)
            {
                _brush = new SolidBrush(Color.Gray);
            }
            // The client area, not the clip: a partial repaint must not change the fill.
            Rectangle rec = ClientRectangle;

            // Fill width scales with Value/Maximum, less a 2-pixel inset per side: width 200,
            // Value 50, Maximum 100 gives 200*0.5-4 = 96.
            rec.Width = (int)(rec.Width * ((double)Value / Maximum)) - 4;

            if (ProgressBarRenderer.IsSupported)
            {
                ProgressBarRenderer.DrawHorizontalBar(e.Graphics, ClientRectangle);
            }

            rec.Height = rec.Height - 4;
            e.Graphics.FillRectangle(_brush, 2, 2, rec.Width, rec.Height);
        }
    }
}
