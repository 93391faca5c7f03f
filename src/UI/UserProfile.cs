/*
 * A borderless, topmost dialog that shows an identity text, set through the write-only UserDetail,
 * and returns the user's choice as its DialogResult. Both buttons share one click handler, and the
 * form hides itself after the choice is made.
 */
using System;
using System.Windows.Forms;



namespace TelvaTo.UI
{
    public partial class UserProfile : Form
    {
        bool _formFocus = false;

        public UserProfile()
        {
            InitializeComponent();
            this.ShowInTaskbar = false;
        }

        public String UserDetail
        {
            set {
                this.tbID.Text = value;
            }
        }

        private void btnConfirmed_Clicked(object sender, EventArgs e)
        {
            // The direct cast gives null only when sender is null; in that case the handler
            // returns without setting a result.
            Button tmpButton = (Button)sender;
            if (tmpButton == null)
            {
                return;
            }

            string senderName = tmpButton.Name;
            // Abort is the fallback for any sender whose name is neither "btnOK" nor "btnCancel".
            this.DialogResult = DialogResult.Abort;
            if (senderName == "btnOK")
            {
                this.DialogResult = DialogResult.OK;
            } else if (senderName == "btnCancel")
            {
                this.DialogResult = DialogResult.Cancel;
            }

            this.Hide();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void UserProfile_Shown(object sender, EventArgs e)
        {
            // Centres the form on the primary screen. For a 1920x1080 screen and the 350x600
            // client area this gives Left 785 and Top 240.
            this.Left = (Screen.PrimaryScreen.Bounds.Width - this.ClientSize.Width) / 2;
            this.Top = (Screen.PrimaryScreen.Bounds.Height - this.ClientSize.Height) / 2;
        }

        private void tbID_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Marks every key press as handled, so typed characters are thrown away wherever this
            // handler is attached.
            e.Handled = true;
        }
    }
}
