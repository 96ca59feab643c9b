#region Using Directives

using System;
using System.Windows.Forms;
using System.Diagnostics.CodeAnalysis;

#endregion

namespace UIWindowsControls
{
    /// <summary>
    /// Provides an easy to use interface for displaying a dialog box
    /// </summary>
    public static class DialogBox
    {
        /// <summary>
        /// if set to true uses the standard .net.  normally we don't want to do this, because, the more detailed display allows
        /// people to create problems explanations and also copy out narrative as well for later reports to be linkied to things
        /// like bugzilla or something else.  The print button is also quite useful for printing deatils of the complete error.
        /// we can also have a better friendly display when deatils is too long, or too complex to type all of it in
        /// real estate is available so a more friendly detail layout
        /// since the thrown messages should be complete so users can understand what to do to fix
        /// </summary>
        public static bool UseStandardDialogs = false;

        #region Enumerations

        /// <summary>
        /// Specifies constants defining which icon to display on a message box.
        /// </summary>
        public enum Icon
        {
            /// <summary>
            /// GetIcon maps these by member, not by number. A value outside the four shows no icon
            /// on the standard path.
            /// </summary>
            Error = 0,
            Information = 1,
            Warning = 2,
            Question = 3
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Displays messages to user
        /// </summary>
        /// <param name="owner">A <see cref="IWin32Window"/> object containing the windows owner references</param>
        /// <param name="message">A <see cref="System.String"/> containing the Display messages summary</param>
        /// <param name="moreDetails">A <see cref="System.String"/> containing the Display messages deatils to display</param>
        /// <param name="caption">A <see cref="System.String"/> containing the Display messages caption or title to use in the Display box style</param>
        /// <param name="icon">A <see cref="Icon"/> containing the icon to use in the Display box style</param>
        /// <param name="buttons">A <see cref="MessageBoxButtons"/> contining the buttons to use in the Display box style</param>
        /// <returns>A <see cref="DialogResult"/> object containing the Display result</returns>
        public static DialogResult Display(IWin32Window owner, string message, string moreDetails, string caption, Icon icon, MessageBoxButtons buttons)
        {
            // Stays None only if the dialog never runs.
            System.Windows.Forms.DialogResult result = DialogResult.None;

            // A Control owner may belong to another thread, so the dialog is built and shown
            // through Invoke on that control's thread. Invoke blocks until the dialog closes, and
            // the lambda writes the answer into the captured local. Invoke needs the control's
            // window handle to exist. Any other owner, including the null passed by the overloads
            // without one, shows the dialog on the calling thread.
            if (owner is Control)
                ((Control)owner).Invoke(new MethodInvoker(() => { result = DisplayDialog(owner, message, moreDetails, caption, icon, buttons); }));
            else
                result = DisplayDialog(owner, message, moreDetails, caption, icon, buttons);

            return result;
        }

        /// <summary>
        /// Every public overload ends here, on the owner's thread when the owner is a Control.
        /// </summary>
        private static DialogResult DisplayDialog(IWin32Window owner, string message, string moreDetails, string caption, Icon icon, MessageBoxButtons buttons)
        {
            // UseStandardDialogs is a plain static field read on every call. Changing it affects
            // every later dialog in the process, from any thread.
            if (!UseStandardDialogs)
            {
                DialogBoxForm frm = new DialogBoxForm();
                frm.Text = caption;
                frm.Message = message;
                frm.MoreDetails = moreDetails;
                // String == compares values, so identical text, or both null, hides the details
                // section. The exception overloads pass the stack trace as details, and it is null
                // for an exception that was never thrown. On this path only this equality hides
                // details; null or empty details are still handed to the form.
                if (message == moreDetails) //if they are the same don't show more deatils
                    frm.MoreShown = false;
                frm.SetImage(icon);
                frm.SetButtons(buttons);
                // Blocks until the user closes the form.
                return frm.ShowDialog(owner);
            }
            else
            {
                //don't show more deatils if they are the same
                if (moreDetails != message && !string.IsNullOrEmpty(moreDetails))
                    message += "\r\n\r\nMore Details:\r\n" + moreDetails;
                // Details are appended only when they are non-empty and differ from the message.
                // For "Save failed" and "Disk full" the text becomes "Save failed", a blank line,
                // "More Details:", then "Disk full". The custom form above has no empty check, so
                // the two paths differ for empty details.
                return MessageBox.Show(owner, message, caption, buttons, GetIcon(icon));
            }
        }

        /// <summary>
        /// Error maps to Stop, which has the same value as MessageBoxIcon.Error and Hand.
        /// </summary>
        private static MessageBoxIcon GetIcon(Icon icon)
        {
            switch (icon)
            {
                case Icon.Error:
                    return MessageBoxIcon.Stop;
                case Icon.Information:
                    return MessageBoxIcon.Information;
                case Icon.Question:
                    return MessageBoxIcon.Question;
                case Icon.Warning:
                    return MessageBoxIcon.Warning;
                // A value outside the named members, such as a cast integer, gives no icon instead
                // of throwing.
                default:
                    return MessageBoxIcon.None;
            }
        }

        #endregion

        #region Display Wrappers

        /// <summary>
        /// Summary for this dialog box
        /// </summary>
        /// <param name="message">A <see cref="System.String"/> containing the Display messages summary</param>
        /// <param name="moreDetails">A <see cref="System.String"/> containing the Display messages deatils to display</param>
        /// <param name="caption">A <see cref="System.String"/> containing the Display messages caption or title to use in the Display box style</param>
        /// <param name="icon">A <see cref="Icon"/> containing the icon to use in the Display box style</param>
        /// <param name="buttons">A <see cref="MessageBoxButtons"/> contining the buttons to use in the Display box style</param>
        /// <returns>A <see cref="DialogResult"/> object containing the Display result</returns>
        public static DialogResult Display(string message, string moreDetails, string caption, Icon icon, MessageBoxButtons buttons) { return Display(null, message, moreDetails, caption, icon, buttons); }

        /// <summary>
        /// Displays messages to user
        /// </summary>
        /// <param name="owner">A <see cref="IWin32Window"/> object containing the windows owner references</param>
        /// <param name="message">A <see cref="System.String"/> containing the Display messages summary</param>
        /// <param name="moreDetails">A <see cref="System.String"/> containing the Display messages deatils to display</param>
        /// <param name="caption">A <see cref="System.String"/> containing the Display messages caption or title to use in the Display box style</param>
        /// <param name="icon">A <see cref="Icon"/> containing the icon to use in the Display box style</param>
        /// <returns>A <see cref="DialogResult"/> object containing the Display result</returns>
        public static DialogResult Display(IWin32Window owner, string message, string moreDetails, string caption, Icon icon) { return Display(owner, message, moreDetails, caption, icon, MessageBoxButtons.OK); }

        /// <summary>
        /// Displays messages to user
        /// </summary>
        /// <param name="message">A <see cref="System.String"/> containing the Display messages summary</param>
        /// <param name="moreDetails">A <see cref="System.String"/> containing the Display messages deatils to display</param>
        /// <param name="caption">A <see cref="System.String"/> containing the Display messages caption or title to use in the Display box style</param>
        /// <param name="icon">A <see cref="Icon"/> containing the icon to use in the Display box style</param>
        /// <returns>A <see cref="DialogResult"/> object containing the Display result</returns>
        public static DialogResult Display(string message, string moreDetails, string caption, Icon icon) { return Display(message, moreDetails, caption, icon, MessageBoxButtons.OK); }

        /// <summary>
        /// Displays an error to the user
        /// </summary>
        /// <param name="owner">A <see cref="IWin32Window"/> object containing the windows owner references</param>
        /// <param name="message">A <see cref="System.String"/> containing the error messages summary</param>
        /// <param name="moreDetails">A <see cref="System.String"/> containing the error messages deatils to display</param>
        /// <param name="caption">A <see cref="System.String"/> containing the error messages caption or title to use in the error box style</param>
        /// <param name="buttons">A <see cref="MessageBoxButtons"/> contining the buttons to use in the box style</param>
        /// <returns>A <see cref="DialogResult"/> object containing the error result</returns>
        public static DialogResult DisplayError(IWin32Window owner, string message, string moreDetails, string caption, MessageBoxButtons buttons) { return Display(owner, message, moreDetails, caption, Icon.Error, buttons); }

        /// <summary>
        /// Displays an error to the user
        /// </summary>
        /// <param name="message">A <see cref="System.String"/> containing the error messages summary</param>
        /// <param name="moreDetails">A <see cref="System.String"/> containing the error messages deatils to display</param>
        /// <param name="caption">A <see cref="System.String"/> containing the error messages caption or title to use in the error box style</param>
        /// <param name="buttons">A <see cref="MessageBoxButtons"/> contining the buttons to use in the box style</param>
        /// <returns>A <see cref="DialogResult"/> object containing the error result</returns>
        public static DialogResult DisplayError(string message, string moreDetails, string caption, MessageBoxButtons buttons) { return Display(message, moreDetails, caption, Icon.Error, buttons); }

        /// <summary>
        /// Displays an error to the user
        /// </summary>
        /// <param name="owner">A <see cref="IWin32Window"/> object containing the windows owner references</param>
        /// <param name="message">A <see cref="System.String"/> containing the error messages summary</param>
        /// <param name="moreDetails">A <see cref="System.String"/> containing the error messages deatils to display</param>
        /// <param name="caption">A <see cref="System.String"/> containing the error messages caption or title to use in the error box style</param>
        /// <returns>A <see cref="DialogResult"/> object containing the error result</returns>
        public static DialogResult DisplayError(IWin32Window owner, string message, string moreDetails, string caption) { return DisplayError(owner, message, moreDetails, caption, MessageBoxButtons.OK); }

        /// <summary>
        /// Displays an error to the user
        /// </summary>
        /// <param name="message">A <see cref="System.String"/> containing the error messages summary</param>
        /// <param name="moreDetails">A <see cref="System.String"/> containing the error messages deatils to display</param>
        /// <param name="caption">A <see cref="System.String"/> containing the error messages caption or title to use in the error box style</param>
        /// <returns>A <see cref="DialogResult"/> object containing the error result</returns>
        public static DialogResult DisplayError(string message, string moreDetails, string caption) { return DisplayError(message, moreDetails, caption, MessageBoxButtons.OK); }

        /// <summary>
        /// Displays an error to the user
        /// </summary>
        /// <param name="owner">A <see cref="IWin32Window"/> object containing the windows owner references</param>
        /// <param name="message">A <see cref="System.String"/> containing the error messages summary</param>
        /// <param name="moreDetails">A <see cref="System.String"/> containing the error messages deatils to display</param>
        /// <returns>A <see cref="DialogResult"/> object containing the error result</returns>
        public static DialogResult DisplayError(IWin32Window owner, string message, string moreDetails) { return DisplayError(owner, message, moreDetails, "Error"); }

        /// <summary>
        /// Displays an error to the user
        /// </summary>
        /// <param name="message">A <see cref="System.String"/> containing the error messages summary</param>
        /// <param name="moreDetails">A <see cref="System.String"/> containing the error messages deatils to display</param>
        /// <returns>A <see cref="DialogResult"/> object containing the error result</returns>
        public static DialogResult DisplayError(string message, string moreDetails) { return DisplayError(message, moreDetails, "Error"); }

        /// <summary>
        /// Displays an error to the user
        /// </summary>
        /// <param name="owner">A <see cref="IWin32Window"/> object containing the windows owner references</param>
        /// <param name="ex">A <see cref="Exception"/> object containing the error exception</param>
        /// <param name="caption">A <see cref="System.String"/> containing the error messages caption or title to use in the error box style</param>
        /// <returns>A <see cref="DialogResult"/> object containing the error result</returns>
        public static DialogResult DisplayError(IWin32Window owner, Exception ex, string caption) { return DisplayError(owner, ex.Message, ex.StackTrace, caption); }

        /// <summary>
        /// Displays an error to the user
        /// </summary>
        /// <param name="ex">A <see cref="Exception"/> object containing the error exception</param>
        /// <param name="caption">A <see cref="System.String"/> containing the error messages caption or title to use in the error box style</param>
        /// <returns>A <see cref="DialogResult"/> object containing the error result</returns>
        public static DialogResult DisplayError(Exception ex, string caption) { return DisplayError(null, ex, caption); }

        /// <summary>
        /// Displays an error to the user
        /// </summary>
        /// <param name="owner">A <see cref="IWin32Window"/> object containing the windows owner references</param>
        /// <param name="ex">A <see cref="Exception"/> object containing the error exception</param>
        /// <returns>A <see cref="DialogResult"/> object containing the error result</returns>
        public static DialogResult DisplayError(IWin32Window owner, Exception ex) { return DisplayError(owner, ex, "Error"); }

        /// <summary>
        /// Displays an error to the user
        /// </summary>
        /// <param name="ex">A <see cref="Exception"/> object containing the error exception</param>
        /// <returns>A <see cref="DialogResult"/> object containing the error result</returns>
        public static DialogResult DisplayError(Exception ex) { return DisplayError((IWin32Window)null, ex); }

        /// <summary>
        /// Displays information to the user
        /// </summary>
        /// <param name="owner">A <see cref="IWin32Window"/> object containing the windows owner references</param>
        /// <param name="message">A <see cref="System.String"/> containing the information messages summary</param>
        /// <param name="moreDetails">A <see cref="System.String"/> containing the information messages deatils to display</param>
        /// <param name="caption">A <see cref="System.String"/> containing the information messages caption or title to use in the information box style</param>
        /// <param name="buttons">A <see cref="MessageBoxButtons"/> contining the buttons to use in the information box style</param>
        /// <returns>A <see cref="DialogResult"/> object containing the information result</returns>
        public static DialogResult DisplayInformation(IWin32Window owner, string message, string moreDetails, string caption, MessageBoxButtons buttons) { return Display(owner, message, moreDetails, caption, Icon.Information, buttons); }

        /// <summary>
        /// Displays information to the user
        /// </summary>
        /// <param name="message">A <see cref="System.String"/> containing the information messages summary</param>
        /// <param name="moreDetails">A <see cref="System.String"/> containing the information messages deatils to display</param>
        /// <param name="caption">A <see cref="System.String"/> containing the information messages caption or title to use in the information box style</param>
        /// <param name="buttons">A <see cref="MessageBoxButtons"/> contining the buttons to use in the box style</param>
        /// <returns>A <see cref="DialogResult"/> object containing the information result</returns>
        public static DialogResult DisplayInformation(string message, string moreDetails, string caption, MessageBoxButtons buttons) { return Display(message, moreDetails, caption, Icon.Information, buttons); }

        /// <summary>
        /// Displays information to the user
        /// </summary>
        /// <param name="owner">A <see cref="IWin32Window"/> object containing the windows owner references</param>
        /// <param name="message">A <see cref="System.String"/> containing the information messages summary</param>
        /// <param name="moreDetails">A <see cref="System.String"/> containing the information messages deatils to display</param>
        /// <param name="caption">A <see cref="System.String"/> containing the information messages caption or title to use in the information box style</param>
        /// <returns>A <see cref="DialogResult"/> object containing the information result</returns>
        public static DialogResult DisplayInformation(IWin32Window owner, string message, string moreDetails, string caption) { return DisplayInformation(owner, message, moreDetails, caption, MessageBoxButtons.OK); }

        /// <summary>
        /// Displays information to the user
        /// </summary>
        /// <param name="message">A <see cref="System.String"/> containing the information messages summary</param>
        /// <param name="moreDetails">A <see cref="System.String"/> containing the information messages deatils to display</param>
        /// <param name="caption">A <see cref="System.String"/> containing the information messages caption or title to use in the information box style</param>
        /// <returns>A <see cref="DialogResult"/> object containing the information result</returns>
        public static DialogResult DisplayInformation(string message, string moreDetails, string caption) { return DisplayInformation(message, moreDetails, caption, MessageBoxButtons.OK); }

        /// <summary>
        /// Displays information to the user
        /// </summary>
        /// <param name="owner">A <see cref="IWin32Window"/> object containing the windows owner references</param>
        /// <param name="message">A <see cref="System.String"/> containing the information messages summary</param>
        /// <param name="moreDetails">A <see cref="System.String"/> containing the information messages deatils to display</param>
        /// <returns>A <see cref="DialogResult"/> object containing the information result</returns>
        public static DialogResult DisplayInformation(IWin32Window owner, string message, string moreDetails) { return DisplayInformation(owner, message, moreDetails, "Information"); }

        /// <summary>
        /// Displays information to the user
        /// </summary>
        /// <param name="message">A <see cref="System.String"/> containing the information messages summary</param>
        /// <param name="moreDetails">A <see cref="System.String"/> containing the information messages deatils to display</param>
        /// <returns>A <see cref="DialogResult"/> object containing the information result</returns>
        public static DialogResult DisplayInformation(string message, string moreDetails) { return DisplayInformation(message, moreDetails, "Information"); }

        /// <summary>
        /// Asks the user a question
        /// </summary>
        /// <param name="owner">A <see cref="IWin32Window"/> object containing the windows owner references</param>
        /// <param name="message">A <see cref="System.String"/> containing the question messages summary</param>
        /// <param name="moreDetails">A <see cref="System.String"/> containing the question messages deatils to display</param>
        /// <param name="caption">A <see cref="System.String"/> containing the question messages caption or title to use in the question box style</param>
        /// <param name="buttons">A <see cref="MessageBoxButtons"/> contining the buttons to use in the question box style</param>
        /// <returns>A <see cref="DialogResult"/> object containing the question result</returns>
        public static DialogResult DisplayQuestion(IWin32Window owner, string message, string moreDetails, string caption, MessageBoxButtons buttons) { return Display(owner, message, moreDetails, caption, Icon.Question, buttons); }

        /// <summary>
        /// Asks the user a question
        /// </summary>
        /// <param name="message">A <see cref="System.String"/> containing the question messages summary</param>
        /// <param name="moreDetails">A <see cref="System.String"/> containing the question messages deatils to display</param>
        /// <param name="caption">A <see cref="System.String"/> containing the question messages caption or title to use in the question box style</param>
        /// <param name="buttons">A <see cref="MessageBoxButtons"/> contining the buttons to use in the question box style</param>
        /// <returns>A <see cref="DialogResult"/> object containing the question result</returns>
        public static DialogResult DisplayQuestion(string message, string moreDetails, string caption, MessageBoxButtons buttons) { return Display(message, moreDetails, caption, Icon.Question, buttons); }

        /// <summary>
        /// Asks the user a question
        /// </summary>
        /// <param name="owner">A <see cref="IWin32Window"/> object containing the windows owner references</param>
        /// <param name="message">A <see cref="System.String"/> containing the question messages summary</param>
        /// <param name="moreDetails">A <see cref="System.String"/> containing the question messages deatils to display</param>
        /// <param name="caption">A <see cref="System.String"/> containing the question messages caption or title to use in the question box style</param>
        /// <returns>A <see cref="DialogResult"/> object containing the question result</returns>
        public static DialogResult DisplayQuestion(IWin32Window owner, string message, string moreDetails, string caption) { return DisplayQuestion(owner, message, moreDetails, caption, MessageBoxButtons.YesNo); }

        /// <summary>
        /// Asks the user a question
        /// </summary>
        /// <param name="message">A <see cref="System.String"/> containing the question messages summary</param>
        /// <param name="moreDetails">A <see cref="System.String"/> containing the question messages deatils to display</param>
        /// <param name="caption">A <see cref="System.String"/> containing the question messages caption or title to use in the question box style</param>
        /// <returns>A <see cref="DialogResult"/> object containing the question result</returns>
        public static DialogResult DisplayQuestion(string message, string moreDetails, string caption) { return DisplayQuestion(message, moreDetails, caption, MessageBoxButtons.YesNo); }

        /// <summary>
        /// Asks the user a question
        /// </summary>
        /// <param name="owner">A <see cref="IWin32Window"/> object containing the windows owner references</param>
        /// <param name="message">A <see cref="System.String"/> containing the question messages summary</param>
        /// <param name="moreDetails">A <see cref="System.String"/> containing the question messages deatils to display</param>
        /// <returns>A <see cref="DialogResult"/> object containing the question result</returns>
        public static DialogResult DisplayQuestion(IWin32Window owner, string message, string moreDetails) { return DisplayQuestion(owner, message, moreDetails, ""); }

        /// <summary>
        /// Asks the user a question
        /// </summary>
        /// <param name="message">A <see cref="System.String"/> containing the question messages summary</param>
        /// <param name="moreDetails">A <see cref="System.String"/> containing the question messages deatils to display</param>
        /// <returns>A <see cref="DialogResult"/> object containing the question result</returns>
        public static DialogResult DisplayQuestion(string message, string moreDetails) { return DisplayQuestion(message, moreDetails, ""); }

        /// <summary>
        /// Prompts the user to save changes
        /// </summary>
        /// <param name="owner">A <see cref="IWin32Window"/> object containing the windows owner references</param>
        /// <param name="moreDetails">A <see cref="System.String"/> containing the question messages deatils to display</param>
        /// <returns>A <see cref="DialogResult"/> object containing the question result</returns>
        public static DialogResult DisplaySave(IWin32Window owner, string moreDetails) { return Display(owner, "Save changes before exiting?", moreDetails, "Save Changes", Icon.Question, MessageBoxButtons.YesNoCancel); }

        /// <summary>
        /// Prompts the user to save changes
        /// </summary>
        /// <param name="moreDetails">A <see cref="System.String"/> containing the question messages deatils to display</param>
        /// <returns>A <see cref="DialogResult"/> object containing the question result</returns>
        public static DialogResult DisplaySave(string moreDetails) { return DisplaySave(null, moreDetails); }

        /// <summary>
        /// Prompts the user to save changes
        /// </summary>
        /// <param name="owner">A <see cref="IWin32Window"/> object containing the windows owner references</param>
        /// <returns>A <see cref="DialogResult"/> object containing the question result</returns>
        public static DialogResult DisplaySave(IWin32Window owner) { return DisplaySave(owner, null); }

        /// <summary>
        /// Prompts the user to save changes
        /// </summary>
        /// <returns>A <see cref="DialogResult"/> object containing the question result</returns>
        public static DialogResult DisplaySave() { return DisplaySave(null, null); }

        #endregion

    }
}
