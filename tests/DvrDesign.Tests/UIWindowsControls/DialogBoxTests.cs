/*
 * Tests the DialogBox helpers by opening each dialog for real and answering it from a timer on the
 * same thread, then inspecting the form that was shown. Answer starts a 50 ms timer before making
 * the blocking call; the tick finds the open modal form, records it in shown and clicks the button
 * whose caption matches. Custom and ButtonTexts read shown, so they only make sense after Answer
 * has returned. The constructor and Dispose both reset the static UseStandardDialogs flag, so the
 * theory that turns it on cannot leak into other tests.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using UIWindowsControls;
using Xunit;

namespace DvrDesign.Tests.UIWindowsControls
{
    /// <summary>
    /// Classes tagged with this collection run one at a time, because they share static state such
    /// as UseStandardDialogs and Application.OpenForms.
    /// </summary>
    [CollectionDefinition("WinForms", DisableParallelization = true)]
    public class WinFormsCollection { }

    [Collection("WinForms")]
    public class DialogBoxTests : IDisposable
    {
        /// <summary>
        /// Assigned by the timer tick in Answer and stays null until a modal dialog has opened.
        /// </summary>
        private Form shown;

        public DialogBoxTests() { DialogBox.UseStandardDialogs = false; }

        public void Dispose() { DialogBox.UseStandardDialogs = false; }

        internal static IEnumerable<Control> AllControls(Control parent)
        {
            // Depth-first, each child comes before its own descendants, so buttons and pictures
            // nested inside panels are found as well.
            return parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(AllControls(c)));
        }

        /// <summary>
        /// Runs a call that shows a modal dialog; once the dialog is open, a timer on this thread
        /// clicks its button captioned answer (or aborts it if there is none).
        /// </summary>
        private DialogResult Answer(string answer, Func<DialogResult> call)
        {
            // This is the Windows Forms timer, which ticks through the message loop that the modal
            // dialog runs, so the tick can reach the dialog while call() is still blocked.
            Timer timer = new Timer();
            timer.Interval = 50;
            timer.Tick += (s, e) =>
            {
                Form form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal);
                // A tick can fire before the dialog is open; returning without stopping the timer
                // simply retries 50 ms later.
                if (form == null)
                    return;
                // Stopping first keeps a later tick from acting on the same dialog again or on
                // some other form.
                timer.Stop();
                shown = form;
                // Ampersands are removed so an accelerator caption such as "&Retry" still matches
                // "Retry".
                Button button = AllControls(form).OfType<Button>().FirstOrDefault(b => b.Text.Replace("&", "") == answer);
                if (button != null)
                    button.PerformClick();
                else
                    form.DialogResult = DialogResult.Abort;
            };
            timer.Start();
            // The finally block disposes the timer even if call throws.
            try { return call(); }
            finally { timer.Dispose(); }
        }

        /// <summary>
        /// Fails the test when the standard message box was shown instead of DialogBoxForm.
        /// </summary>
        private DialogBoxForm Custom { get { return Assert.IsType<DialogBoxForm>(shown); } }

        /// <summary>
        /// Sorted so the expected arrays do not depend on the order of the buttons in the layout.
        /// </summary>
        private string[] ButtonTexts { get { return AllControls(shown).OfType<Button>().Select(b => b.Text).OrderBy(t => t).ToArray(); } }

        [Fact]
        public void Display_WithControlOwner_ShowsTheTextsAndReturnsTheClickedButton()
        {
            using (Form owner = new Form())
            {
                owner.CreateControl();
                // Reading Handle forces the owner's window to be created, so Display is given a
                // real window to parent the dialog on.
                IntPtr handle = owner.Handle;

                DialogResult result = Answer("Retry", () => DialogBox.Display(owner, "Copy failed", "File locked", "Copy", DialogBox.Icon.Warning, MessageBoxButtons.RetryCancel));

                Assert.Equal(DialogResult.Retry, result);
                Assert.Equal("Copy", Custom.Text);
                Assert.Equal("Copy failed", Custom.Message);
                Assert.Equal("File locked", Custom.MoreDetails);
                // The details differ from the message here, so the details section is expected to
                // be open.
                Assert.True(Custom.MoreShown);
                Assert.Equal(new[] { "Cancel", "Retry" }, ButtonTexts);
                Assert.NotNull(AllControls(shown).OfType<PictureBox>().Single().Image);
            }
        }

        [Fact]
        public void DisplayError_FromException_ShowsMessageAndStackTrace()
        {
            Exception error;
            // Throwing and catching gives the exception a non-null StackTrace, which is what
            // MoreDetails is compared against.
            try { throw new InvalidOperationException("Boom"); }
            catch (Exception ex) { error = ex; }

            DialogResult result = Answer("OK", () => DialogBox.DisplayError(error));

            Assert.Equal(DialogResult.OK, result);
            Assert.Equal("Error", Custom.Text);
            Assert.Equal("Boom", Custom.Message);
            Assert.Equal(error.StackTrace, Custom.MoreDetails);
            Assert.Equal(new[] { "OK" }, ButtonTexts);
        }

        [Fact]
        public void DisplayError_DetailsSameAsMessage_HidesTheDetails()
        {
            DialogResult result = Answer("OK", () => DialogBox.DisplayError("Disk full", "Disk full"));

            Assert.Equal(DialogResult.OK, result);
            // Details identical to the message count as nothing extra, so the details section
            // stays closed.
            Assert.False(Custom.MoreShown);
        }

        [Fact]
        public void DisplayInformation_ShowsAnOkBoxCaptionedInformation()
        {
            DialogResult result = Answer("OK", () => DialogBox.DisplayInformation("Saved", "3 files"));

            Assert.Equal(DialogResult.OK, result);
            Assert.Equal("Information", Custom.Text);
            Assert.Equal("Saved", Custom.Message);
            Assert.Equal(new[] { "OK" }, ButtonTexts);
        }

        [Fact]
        public void DisplayQuestion_AsksYesNo()
        {
            DialogResult result = Answer("No", () => DialogBox.DisplayQuestion("Delete the node?", "It has 2 children"));

            Assert.Equal(DialogResult.No, result);
            Assert.Equal("Delete the node?", Custom.Message);
            Assert.Equal(new[] { "No", "Yes" }, ButtonTexts);
        }

        [Fact]
        public void DisplaySave_AsksYesNoCancel()
        {
            DialogResult result = Answer("Cancel", () => DialogBox.DisplaySave("Document.dvr"));

            Assert.Equal(DialogResult.Cancel, result);
            Assert.Equal("Save Changes", Custom.Text);
            Assert.Equal("Save changes before exiting?", Custom.Message);
            // DisplaySave puts the document name into the details, while the caption and message
            // are fixed texts.
            Assert.Equal("Document.dvr", Custom.MoreDetails);
            Assert.Equal(new[] { "Cancel", "No", "Yes" }, ButtonTexts);
        }

        // Mono's MessageBox is a form too, so it is closed the same way; its text is read from
        // the private field Mono keeps it in.
        [Theory]
        [InlineData("Disk full", "Save failed\r\n\r\nMore Details:\r\nDisk full")]
        [InlineData("", "Save failed")]
        [InlineData("Save failed", "Save failed")]
        public void StandardDialog_AppendsOnlyDistinctDetails(string details, string expectedText)
        {
            // Dispose sets the flag back to false after this theory.
            DialogBox.UseStandardDialogs = true;

            DialogResult result = Answer("Yes", () => DialogBox.DisplayQuestion("Save failed", details, "Save"));

            Assert.Equal(DialogResult.Yes, result);
            Assert.IsNotType<DialogBoxForm>(shown);
            Assert.Equal("Save", shown.Text);
            // With "Disk full", the details follow a blank line and a "More Details:" header;
            // empty details, or details equal to the message, leave the text as the message alone.
            Assert.Equal(expectedText, shown.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(shown));
        }
    }
}
