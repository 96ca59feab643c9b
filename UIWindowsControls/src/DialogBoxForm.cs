/*
 * Builds a fixed-border dialog form in code: an icon at the top left, the message label beside it,
 * a multiline read-only details box below, and a button panel docked at the bottom. Callers fill
 * Message and MoreDetails, pick an icon with SetImage and pick a button set with SetButtons. Each
 * button carries a DialogResult, so clicking it closes the form with that result when the form is
 * shown as a dialog. MoreShown collapses or restores the details area by resizing the form.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace UIWindowsControls
{
    /// <summary>
    /// The custom dialog behind DialogBox: an icon, the message, a read-only "more details" area
    /// and the buttons of a MessageBoxButtons value, each closing the form with its DialogResult.
    /// </summary>
    public class DialogBoxForm : Form
    {
        private PictureBox picIcon;
        private Label lblMessage;
        private TextBox txtMoreDetails;
        private FlowLayoutPanel pnlButtons;
        /// <summary>
        /// Starts true because the constructor shows the details box at full height; the setter
        /// relies on this and resizes only on a real change.
        /// </summary>
        private bool m_moreShown = true;

        public DialogBoxForm()
        {
            picIcon = new PictureBox();
            picIcon.Location = new Point(12, 12);
            picIcon.Size = new Size(32, 32);

            lblMessage = new Label();
            lblMessage.Location = new Point(56, 12);
            lblMessage.Size = new Size(376, 64);
            lblMessage.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;

            txtMoreDetails = new TextBox();
            txtMoreDetails.Location = new Point(12, 84);
            txtMoreDetails.Size = new Size(420, 140);
            txtMoreDetails.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            txtMoreDetails.Multiline = true;
            txtMoreDetails.ReadOnly = true;
            txtMoreDetails.ScrollBars = ScrollBars.Both;
            txtMoreDetails.WordWrap = false;

            pnlButtons = new FlowLayoutPanel();
            pnlButtons.Dock = DockStyle.Bottom;
            pnlButtons.FlowDirection = FlowDirection.RightToLeft;
            pnlButtons.Height = 40;
            pnlButtons.Padding = new Padding(6);

            // A height of 272 leaves room for the details box (84 to 224) plus the 40-pixel button
            // panel at the bottom; collapsed, MoreShown uses 124: the message ends at 76, then the
            // panel follows.
            this.ClientSize = new Size(444, 272);
            this.Controls.AddRange(new Control[] { picIcon, lblMessage, txtMoreDetails, pnlButtons });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MinimizeBox = false;
            this.MaximizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
        }

        public string Message
        {
            get { return lblMessage.Text; }
            set { lblMessage.Text = value; }
        }

        public string MoreDetails
        {
            get { return txtMoreDetails.Text; }
            set { txtMoreDetails.Text = value; }
        }

        /// <summary>
        /// Hiding the details area also takes its height off the form, leaving message and buttons.
        /// </summary>
        public bool MoreShown
        {
            get { return m_moreShown; }
            set
            {
                if (m_moreShown == value)
                    return;
                m_moreShown = value;
                txtMoreDetails.Visible = value;
                // Only the height changes; the current width is kept.
                this.ClientSize = new Size(this.ClientSize.Width, value ? 272 : 124);
            }
        }

        public void SetImage(DialogBox.Icon icon)
        {
            System.Drawing.Icon image;
            switch (icon)
            {
                case DialogBox.Icon.Error:
                    image = SystemIcons.Error;
                    break;
                case DialogBox.Icon.Information:
                    image = SystemIcons.Information;
                    break;
                case DialogBox.Icon.Warning:
                    image = SystemIcons.Warning;
                    break;
                case DialogBox.Icon.Question:
                    image = SystemIcons.Question;
                    break;
                default:
                    image = null;
                    break;
            }
            // ToBitmap gives the picture box a bitmap of the system icon; any value without a
            // mapping clears the image.
            picIcon.Image = image == null ? null : image.ToBitmap();
        }

        /// <summary>
        /// Buttons appear in the order MessageBox uses; the first is the default button and has the
        /// focus, and Cancel (or a lone OK) answers the Esc key.
        /// </summary>
        public void SetButtons(MessageBoxButtons buttons)
        {
            DialogResult[] results;
            // Values not listed here, MessageBoxButtons.OK among them, fall to a lone OK button.
            switch (buttons)
            {
                case MessageBoxButtons.OKCancel:
                    results = new DialogResult[] { DialogResult.OK, DialogResult.Cancel };
                    break;
                case MessageBoxButtons.AbortRetryIgnore:
                    results = new DialogResult[] { DialogResult.Abort, DialogResult.Retry, DialogResult.Ignore };
                    break;
                case MessageBoxButtons.YesNoCancel:
                    results = new DialogResult[] { DialogResult.Yes, DialogResult.No, DialogResult.Cancel };
                    break;
                case MessageBoxButtons.YesNo:
                    results = new DialogResult[] { DialogResult.Yes, DialogResult.No };
                    break;
                case MessageBoxButtons.RetryCancel:
                    results = new DialogResult[] { DialogResult.Retry, DialogResult.Cancel };
                    break;
                default:
                    results = new DialogResult[] { DialogResult.OK };
                    break;
            }

            // Clearing first lets SetButtons be called again without stacking buttons or keeping a
            // stale accept or cancel button.
            pnlButtons.Controls.Clear();
            this.AcceptButton = null;
            this.CancelButton = null;
            // The panel flows right to left, so the buttons are added last first.
            for (int i = results.Length - 1; i >= 0; i--)
            {
                // For YesNoCancel the adds are Cancel, No, Yes; the right-to-left flow puts the
                // first one added at the right, so they read Yes, No, Cancel from left to right.
                Button button = new Button();
                // The caption is the enum name, e.g. "Yes" or "Retry".
                button.Text = results[i].ToString();
                button.DialogResult = results[i];
                pnlButtons.Controls.Add(button);
                // YesNo and AbortRetryIgnore have no Cancel and more than one button, so with them
                // Esc is bound to no button.
                if (results[i] == DialogResult.Cancel || results.Length == 1)
                    this.CancelButton = button;
            }
            // The last control added is results[0], e.g. Yes for YesNoCancel, so the first button
            // in order is the default and takes the focus.
            this.AcceptButton = (IButtonControl)pnlButtons.Controls[results.Length - 1];
            this.ActiveControl = pnlButtons.Controls[results.Length - 1];
        }
    }
}
