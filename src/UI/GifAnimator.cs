/*
 * Plays an animation from a single bitmap that holds equal-width frames side by side, copying one
 * frame onto the control's surface on each timer tick. The caller sets Bitmap and then calls
 * startAnimation, which sizes the control to one frame and starts the timer. Each tick draws the
 * current frame and advances it, counting one loop whenever it wraps back to frame 0. Drawing goes
 * through a Graphics object created once in the constructor, which Dispose releases together with
 * the timer.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace TelvaTo.UI
{
    public class GifAnimator : UserControl
    {
        private Bitmap _bitmap;
        private int _frameWidth;
        private int _frameHeight;
        private Graphics graphics;
        private Timer fTimer;
        /// <summary>
        /// Number of full passes after which the tick handler stops the timer; it is compared for
        /// equality with _loopCounter.
        /// </summary>
        private int _loopCount;
        private int _loopCounter;
        private int _frameCount;
        private int _currentFrame;
        #region Component Designer generated code

        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            if (disposing)
            {
                fTimer.Dispose();
                graphics.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // GifAnimator
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = Color.Red;
            this.Name = "GifAnimator";
            this.Size = new System.Drawing.Size(57, 46);
            this.ResumeLayout(false);

        }

        #endregion

        public Bitmap Bitmap
        {
            get
            {
                return _bitmap;
            }
            set
            {
                _bitmap = value;
            }
        }

        /// <summary>
        /// Frames sit left to right, so frame 3 of a strip with 40-pixel-wide frames is copied from
        /// x = 120, at full height, to the control's top-left corner.
        /// </summary>
        private void Draw(int iFrame)
        {
            int src_off = iFrame * _frameWidth;
            Rectangle rectSrc = new Rectangle(src_off, 0, _frameWidth, _frameHeight);
            graphics.DrawImage(_bitmap, 0, 0, rectSrc, GraphicsUnit.Pixel);
        }

        private void DrawFrame()
        {
            Draw(_currentFrame);
            // Wrapping from the last frame back to frame 0 is what counts one completed loop.
            if (_currentFrame < _frameCount - 1)
            {
                _currentFrame++;
            }
            else
            {
                _loopCounter++;
                _currentFrame = 0;
            }
        }

        public GifAnimator()
        {
            InitializeComponent();
            graphics = this.CreateGraphics();
            fTimer = new Timer();
            fTimer.Tick += new System.EventHandler(this.FTimer_Tick);
        }

        /// <summary>
        /// With LoopCount 2 and 6 frames, the counter reaches 2 after 12 draws, and the next tick
        /// stops the timer without drawing. LoopCount 0 stops on the first tick. A negative
        /// LoopCount is never matched, so the frames keep cycling.
        /// </summary>
        private void FTimer_Tick(object sender, System.EventArgs e)
        {
            if (_loopCounter == -1)
            {
                DrawFrame();
                return;
            }

            if (_loopCount == _loopCounter)
            {
                fTimer.Enabled = false;
                return;
            }
            DrawFrame();
        }

        /// <summary>
        /// Bitmap must be set before this call. Frame count uses integer division: a 250-pixel
        /// strip with 40-pixel frames gives 6 frames, and the last 10 pixels are never drawn.
        /// frWidth 0 throws, and so does a timer interval below 1. _currentFrame is not reset, so a
        /// restart continues from the frame after the last one drawn.
        /// </summary>
        public void startAnimation(int frWidth, int DelayInterval, int LoopCount)
        {
            this._frameWidth = frWidth;
            this._loopCount = LoopCount;
            this._loopCounter = 0;
            this._frameCount = _bitmap.Width / _frameWidth;
            this._frameHeight = _bitmap.Height;
            this.Width = _frameWidth;
            this.Height = _frameHeight;
            this.fTimer.Interval = DelayInterval;
            this.fTimer.Enabled = true;
        }
        public void StopAnimation()
        {
            fTimer.Enabled = false;
        }
    }
}
