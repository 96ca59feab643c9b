/*
 * Tests ExtendedErrorProvider and ToolStripErrorDropDown on real forms, built in each test class's
 * constructor and disposed after every test. The first class checks counting, trimming, joining
 * and the change events on a form holding three text boxes. The second class places two text boxes
 * on different tab pages and the drop-down in a status strip, then checks the error list, the
 * flash and navigation to an error. Pump runs the message loop until a condition holds, so timer
 * ticks, cross-thread updates and focus changes can take effect while a test waits.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using UIWindowsControls;
using Xunit;

namespace DvrDesign.Tests.UIWindowsControls
{
    /// <summary>
    /// Joins the serial collection, since these tests create forms and pump messages.
    /// </summary>
    [Collection("WinForms")]
    public class ExtendedErrorProviderTests : IDisposable
    {
        private readonly Form form = new Form();
        private readonly TextBox name = new TextBox();
        private readonly TextBox age = new TextBox();
        private readonly TextBox city = new TextBox();
        private readonly ExtendedErrorProvider provider;

        public ExtendedErrorProviderTests()
        {
            form.Controls.AddRange(new Control[] { name, age, city });
            // The provider is created after the text boxes are added to the form.
            provider = new ExtendedErrorProvider(form);
        }

        public void Dispose() { form.Dispose(); }

        [Fact]
        public void SetError_CountsListsAndJoinsTheControlsWithErrors()
        {
            // Leading and trailing spaces are trimmed, as the joined text "Name required, Age"
            // shows, and setting city back to "" removes its error, which leaves a count of 2.
            provider.SetError(name, "Name required ");
            provider.SetError(age, " Age");
            provider.SetError(city, "City");
            provider.SetError(city, "");

            Assert.Equal(2, provider.ErrorCount);
            Assert.True(provider.HasErrors);
            // Sorted by TabIndex so the comparison does not depend on the order in which
            // ControlsWithErrors yields controls.
            Assert.Equal(new Control[] { name, age }, provider.ControlsWithErrors.OrderBy(c => c.TabIndex));
            Assert.Equal("Name required, Age", provider.GetErrors(", "));
        }

        [Fact]
        public void SetError_RaisesErrorSetOnlyOnAChange()
        {
            List<string> raised = new List<string>();
            provider.ErrorSet += (control, value) => raised.Add((control == name ? "name:" : "other:") + value);

            // Setting "" where there is no error raises nothing, and neither does repeating
            // "Required", so only the two real changes are recorded.
            provider.SetError(name, "");
            provider.SetError(name, "Required");
            provider.SetError(name, "Required");
            provider.SetError(name, "");

            Assert.Equal(new[] { "name:Required", "name:" }, raised);
        }

        [Fact]
        public void Clear_RemovesAllErrorsBeforeRaisingErrorsCleared()
        {
            provider.SetError(name, "Required");
            int countSeen = -1;
            // The handler records the count at the moment the event fires, so a value of 0 shows
            // the errors were removed before the event was raised.
            provider.ErrorsCleared += (s, e) => countSeen = provider.ErrorCount;

            provider.Clear();

            Assert.Equal(0, countSeen);
            Assert.False(provider.HasErrors);
            Assert.Equal("", provider.GetErrors(", "));
        }

        [Fact]
        public void Icon_RaisesIconChangedForANewIconOnly()
        {
            int raised = 0;
            provider.IconChanged += (s, e) => raised++;

            provider.Icon = SystemIcons.Warning;
            // Assigning the current icon back must not raise the event a second time.
            provider.Icon = provider.Icon;

            Assert.Equal(1, raised);
        }
    }

    [Collection("WinForms")]
    public class ToolStripErrorDropDownTests : IDisposable
    {
        private readonly Form form = new Form();
        private readonly TextBox first = new TextBox();
        private readonly TextBox onSecondTab = new TextBox();
        private readonly TabControl tabs = new TabControl();
        private readonly ExtendedErrorProvider provider;
        private readonly ToolStripErrorDropDown dropDown = new ToolStripErrorDropDown();

        public ToolStripErrorDropDownTests()
        {
            TabPage page1 = new TabPage("One");
            TabPage page2 = new TabPage("Two");
            page1.Controls.Add(first);
            page2.Controls.Add(onSecondTab);
            tabs.TabPages.AddRange(new[] { page1, page2 });
            StatusStrip strip = new StatusStrip();
            strip.Items.Add(dropDown);
            form.Controls.AddRange(new Control[] { tabs, strip });
            first.TabIndex = 1;
            // The control on the second page gets the lower TabIndex, and the expected Errors text
            // lists its error first.
            onSecondTab.TabIndex = 0;
            provider = new ExtendedErrorProvider(form);
        }

        public void Dispose()
        {
            // Lets any flash thread finish its 3 seconds before the form goes.
            if (form.Visible)
                Pump(() => false, 3200);
            form.Dispose();
        }

        /// <summary>
        /// Returns whether the condition held by the deadline; DoEvents processes pending messages,
        /// and the short sleep keeps the loop from spinning.
        /// </summary>
        private static bool Pump(Func<bool> until, int milliseconds)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!until() && watch.ElapsedMilliseconds < milliseconds)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
            return until();
        }

        [Fact]
        public void ErrorProvider_ListsTheProviderErrorsAndFollowsIt()
        {
            provider.SetError(first, "Name required");
            // The embedded newline appears as a space in the listed text "Age missing".
            provider.SetError(onSecondTab, "Age\nmissing");
            // Assigned after the errors are set, so the drop-down must pick up errors that already
            // exist.
            dropDown.ErrorProvider = provider;

            Assert.Equal(2, dropDown.ErrorCount);
            Assert.Equal("There are 2 errors", dropDown.Text);
            Assert.Equal("Error 1 of 2 - Age missing\nError 2 of 2 - Name required\n", dropDown.Errors);

            provider.SetError(onSecondTab, "");
            dropDown.ErrorTerminology = ToolStripErrorDropDown.ErrorType.Warning;
            // With one error left, the text shows that error with the terminology prefix instead
            // of a count.
            Assert.Equal("Warning: Name required", dropDown.Text);

            provider.Clear();
            Assert.Equal(0, dropDown.ErrorCount);
            Assert.Equal("", dropDown.Text);
        }

        [Fact]
        public void Flash_BlinksTheButtonAndRestoresIt()
        {
            // Here the provider is attached before any error is set, so the drop-down has to
            // follow later changes.
            dropDown.ErrorProvider = provider;
            provider.SetError(first, "Name required");
            // The form is shown so the flash has a visible button whose BackColor can change.
            form.Show();

            dropDown.Flash();

            Assert.True(Pump(() => dropDown.BackColor == SystemColors.ButtonHighlight, 2000));
            // The button must first turn to the highlight colour, then return to the control
            // colour within the longer wait.
            Assert.True(Pump(() => dropDown.BackColor == SystemColors.Control, 4000));
        }

        [Fact]
        public void ChoosingAnError_SelectsItsTabAndFocusesItsControl()
        {
            dropDown.ErrorProvider = provider;
            provider.SetError(first, "Name required");
            provider.SetError(onSecondTab, "Age missing");
            form.Show();
            object focused = null;
            // The event's sender is the control that has the chosen error.
            dropDown.FocusControlWithError += (s, e) => focused = s;

            // Items carry the bare error text, without the "Error n of m" prefix used in Errors.
            ToolStripItem item = ((ToolStripSplitButton)dropDown).DropDownItems.Cast<ToolStripItem>().Single(i => i.Text == "Age missing");
            item.PerformClick();

            Assert.Same(onSecondTab, focused);
            // Choosing the item switches to the second tab page, and focus only arrives once
            // messages have been pumped.
            Assert.Equal(1, tabs.SelectedIndex);
            Assert.True(Pump(() => onSecondTab.Focused, 1000));
        }
    }
}
