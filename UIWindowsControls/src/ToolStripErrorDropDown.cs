/*
 * Shows the errors of an ExtendedErrorProvider as a toolbar split button. Each error becomes a
 * drop-down menu item whose Tag is the control at fault, and the button's own text and image sum
 * up how many errors there are. Setting ErrorProvider loads that provider's current errors and
 * then subscribes AddError, ClearErrors and RefreshText to its ErrorSet, ErrorsCleared and
 * IconChanged events. Clicking an item brings its control into view, focuses it and flashes it.
 * Both kinds of flash run on background threads that hand each visual step to the UI thread
 * through Invoke.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.ComponentModel;
using System.Collections;
using System.Windows.Forms;
using System.Drawing;
using System.Threading;

namespace UIWindowsControls
{
    [ToolboxBitmap(typeof(ErrorProvider))]
    public class ToolStripErrorDropDown : ToolStripSplitButton
    {
        /// <summary>
        /// The value's name appears in the button text, the dialog caption and each line of Errors,
        /// and Warning also selects the warning icon in the dialog.
        /// </summary>
        public enum ErrorType
        {
            Error,
            Warning
        }

        public event EventHandler FocusControlWithError;

        /// <summary>
        /// Orders items by the TabIndex of the control in their Tag, and by item text when the
        /// indexes tie. For example, TabIndex 2 sorts before 5. Every item must carry a Control in
        /// Tag, or the cast fails.
        /// </summary>
        private class ErrorComparer : IComparer<ToolStripItem>
        {
            #region IComparer<ToolStripItem> Members
            public int Compare(ToolStripItem x, ToolStripItem y)
            {
                Control controlX = (Control)x.Tag;
                Control controlY = (Control)y.Tag;
                int tabindex = controlX.TabIndex.CompareTo(controlY.TabIndex);
                if (tabindex == 0) return x.Text.CompareTo(y.Text);
                return tabindex;
            }
            #endregion
        }

        private ExtendedErrorProvider m_errorProvider;
        private ErrorType m_errorTerminology;
        private bool m_autoSort;
        /// <summary>
        /// Holds the thread of the button's own flash, so a new Flash call can abort one that is
        /// still running.
        /// </summary>
        private Thread m_threadFlash;

        public ToolStripErrorDropDown()
        {
            this.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
        }

        /// <summary>
        /// Has the EventHandler signature so it can serve ErrorsCleared; the ErrorProvider setter
        /// calls it with nulls.
        /// </summary>
        private void ClearErrors(object sender, EventArgs e)
        {
            this.Items.Clear();
            this.RefreshText();
        }

        [Browsable(false)]
        public string Errors
        {
            get
            {
                // With two warnings this yields lines such as "Warning 1 of 2 - Name required",
                // each ending in a newline.
                StringBuilder builder = new StringBuilder();
                for (int i = 0; i < Items.Count; i++)
                {
                    builder.AppendFormat("{0} {1} of {2} - {3}\n", ErrorTerminology, i + 1, Items.Count, Items[i].Text);
                }
                return builder.ToString();
            }
        }

        [Browsable(false)]
        public int ErrorCount
        {
            get { return Items.Count; }
        }

        /// <summary>
        /// Matches by reference on Tag and removes at most the first match, which is enough because
        /// AddError keeps one item per control.
        /// </summary>
        private void RemoveError(Control control)
        {
            for (int i = 0; i < Items.Count; i++)
            {
                if (Items[i].Tag == control)
                {
                    Items.RemoveAt(i);
                    break;
                }
            }
        }

        /// <summary>
        /// Removing first keeps one item per control, so a new message replaces the old one. A null
        /// or empty message therefore just clears that control's error.
        /// </summary>
        private void AddError(Control control, string message)
        {
            RemoveError(control);
            if (message != null && message != "")
            {
                // Newlines become spaces so the menu item stays on a single line.
                ToolStripItem item = new ToolStripMenuItem(message.Replace("\n", " "));
                item.Tag = control;
                item.Image = ErrorProvider.Icon.ToBitmap();
                item.TextAlign = ContentAlignment.MiddleLeft;
                item.Click += new EventHandler(item_Click);
                this.Items.Add(item);
                if (AutoSort)
                {
                    Sort();
                }
                // A count of exactly one also occurs when the only error's message is replaced, so
                // that case flashes too.
                if (this.ErrorCount == 1)
                {
                    Flash();
                }
            }
            RefreshText();
        }

        /// <summary>
        /// Handles IconChanged: the button and every item take a fresh bitmap of the provider's new
        /// icon.
        /// </summary>
        private void RefreshText(object sender, EventArgs e)
        {
            this.RefreshText();
            foreach (ToolStripItem item in Items)
            {
                item.Image = ErrorProvider.Icon.ToBitmap();
            }
        }

        /// <summary>
        /// Writes through base because the public Text and Image setters ignore values. For
        /// example, three errors with Error terminology give "There are 3 errors", and one gives
        /// "Error: " followed by that item's text.
        /// </summary>
        private void RefreshText()
        {
            switch (ErrorCount)
            {
                case 0:
                    base.Text = "";
                    base.Image = null;
                    break;
                case 1:
                    base.Text = ErrorTerminology.ToString() + ": " + Items[0].Text;
                    base.Image = ErrorProvider.Icon.ToBitmap();
                    break;
                default:
                    base.Text = "There are " + ErrorCount + " " + ErrorTerminology.ToString().ToLower() + "s";
                    base.Image = ErrorProvider.Icon.ToBitmap();
                    break;
            }
        }

        public void Sort()
        {
            // The item collection is copied into a List so it can be sorted, then cleared and
            // refilled in the new order.
            List<ToolStripItem> sortedList = new List<ToolStripItem>(Items.Count);
            foreach (ToolStripItem item in Items)
            {
                sortedList.Add(item);
            }
            sortedList.Sort(new ErrorComparer());
            Items.Clear();
            Items.AddRange(sortedList.ToArray());
        }

        protected override void OnButtonClick(EventArgs e)
        {
            // Base runs first so ButtonClick subscribers are raised before the control acts.
            base.OnButtonClick(e);
            switch (ErrorCount)
            {
                case 0:
                    break;
                case 1:
                    // With one error the button behaves like a click on that item.
                    item_Click(Items[0], null);
                    break;
                default:
                    string caption = ErrorTerminology.ToString() + "s";
                    DialogBox.Icon iconValue;
                    switch (ErrorTerminology)
                    {
                        case ErrorType.Warning:
                            iconValue = DialogBox.Icon.Warning;
                            break;
                        default:
                            iconValue = DialogBox.Icon.Error;
                            break;
                    }
                    // The dialog gets the button's summary text plus the full Errors list.
                    DialogBox.Display(this.Owner, Text, Errors, caption, iconValue);
                    break;
            }
        }

        /// <summary>
        /// Precondition: ErrorProvider is set, since its ContainerControl bounds the walk.
        /// </summary>
        private void item_Click(object sender, EventArgs e)
        {
            Control control = (Control)((ToolStripItem)sender).Tag;
            // Walks up from the control toward the provider's container, selecting each TabPage
            // passed on the way so that a control on nested tabs becomes visible before it is
            // scrolled to.
            while (control.Parent != null && control.Parent != m_errorProvider.ContainerControl)
            {
                control = control.Parent;
                if (control is TabPage && control.Parent is TabControl)
                {
                    ((TabControl)control.Parent).SelectedTab = (TabPage)control;
                }
            }
            // The walk overwrote the control variable, so the original control is read again from
            // the Tag.
            Control source = (Control)((ToolStripItem)sender).Tag;
            m_errorProvider.ContainerControl.ScrollControlIntoView(source);
            source.Focus();
            if ( this.FocusControlWithError != null)
                this.FocusControlWithError(source, new EventArgs());
            Flash(source);
        }

        [DefaultValue(null)]
        public ExtendedErrorProvider ErrorProvider
        {
            get { return m_errorProvider; }
            set
            {
                // Removing handlers through new delegates works because delegates compare equal by
                // target and method.
                if (m_errorProvider != null)
                {
                    m_errorProvider.ErrorSet -= new ExtendedErrorProvider.ErrorSetMethod(AddError);
                    m_errorProvider.ErrorsCleared -= new EventHandler(ClearErrors);
                    m_errorProvider.IconChanged -= new EventHandler(RefreshText);
                }
                ClearErrors(null, null);
                m_errorProvider = value;
                if (value == null)
                    return;
                // Errors are loaded before subscribing, so none of them is added twice. Loading
                // goes through AddError, so it may flash.
                foreach (Control control in value.ControlsWithErrors)
                {
                    AddError(control, value.GetError(control));
                }
                // Sorts once after loading whether or not AutoSort is on.
                Sort();
                m_errorProvider.ErrorSet += new ExtendedErrorProvider.ErrorSetMethod(AddError);
                m_errorProvider.ErrorsCleared += new EventHandler(ClearErrors);
                m_errorProvider.IconChanged += new EventHandler(RefreshText);
            }
        }

        [DefaultValue(ErrorType.Error)]
        public ErrorType ErrorTerminology
        {
            get { return m_errorTerminology; }
            set
            {
                m_errorTerminology = value;
                // The summary text updates at once; existing item texts do not change.
                RefreshText();
            }
        }

        /// <summary>
        /// Read only by AddError, so turning it on does not reorder items already present.
        /// </summary>
        [DefaultValue(false)]
        public bool AutoSort
        {
            get { return m_autoSort; }
            set { m_autoSort = value; }
        }

        /// <summary>
        /// Reaches the real item list, because the public DropDownItems is hidden.
        /// </summary>
        private ToolStripItemCollection Items
        {
            get { return base.DropDownItems; }
        }

        /// <summary>
        /// Invoke needs the toolbar's window handle, so nothing runs until Owner is created. The
        /// loop stops early if the toolbar is disposed; once no error is left, each step shows the
        /// plain button.
        /// </summary>
        private void FlashThread()
        {
            if (this.Owner != null && this.Owner.Created)
            {
                // Six steps 500 ms apart give three blank/normal cycles over about three seconds.
                // The last step is odd, so the button ends in its normal look.
                for (int i = 0; i < 6; i++)
                {
                    if (this.Owner == null || this.Owner.IsDisposed) return;
                    // Invoke blocks until the step has run, so each step reads the current value
                    // of i.
                    this.Owner.Invoke(new MethodInvoker(() =>
                        {
                            if (i % 2 == 0 && this.ErrorCount > 0)
                            {
                                // A blank bitmap the size of the current image hides the icon
                                // while keeping the button's layout.
                                this.SetImage(new Bitmap(this.Image.Width, this.Image.Height));
                                this.BackColor = SystemColors.ButtonHighlight;
                                this.ForeColor = SystemColors.HighlightText;
                            }
                            else
                            {
                                this.RefreshText();
                                this.BackColor = SystemColors.Control;
                                this.ForeColor = SystemColors.ControlText;
                            }
                        }));
                        Thread.Sleep(500);
                }
            }
        }

        /// <summary>
        /// Alternates the control's colors over six half-second steps. It checks IsDisposed before
        /// each Invoke and ends on an odd step.
        /// </summary>
        private void FlashThread(Control control)
        {
            for (int i = 0; i < 6; i++)
            {
                if (control.IsDisposed)
                    return;
                control.Invoke(new MethodInvoker(() =>
                    {
                        if (i % 2 == 0)
                        {
                            control.BackColor = SystemColors.Highlight;
                            control.ForeColor = SystemColors.HighlightText;
                        }
                        else
                        {
                            // Color.Empty drops the control's own colors, so it shows its default
                            // or inherited ones again.
                            control.BackColor = Color.Empty;
                            control.ForeColor = Color.Empty;
                        }
                    }));
                Thread.Sleep(500);
            }
        }

        /// <summary>
        /// Lets the flash bypass the Image override, whose setter does nothing.
        /// </summary>
        private void SetImage(Image image)
        {
            base.Image = image;
        }

        public void Flash()
        {
            // Only one button flash runs at a time; a running one is aborted before the new one
            // starts.
            if (m_threadFlash != null && m_threadFlash.IsAlive)
                m_threadFlash.Abort();
            m_threadFlash = new Thread(() => this.FlashThread());
            m_threadFlash.Name = "Flash thread";
            // A background thread does not keep the process alive on exit.
            m_threadFlash.IsBackground = true;
            m_threadFlash.Start();
        }

        public void Flash(Control control)
        {
            // Each call starts its own thread with nothing tracking it, so repeated clicks can
            // flash one control from several threads.
            Thread thread = new Thread(() => this.FlashThread(control));
            thread.Name = "Flash Control thread";
            thread.IsBackground = true;
            thread.Start();
        }

        #region Browsable false properties
        /// <summary>
        /// Redeclared so the designer default matches the ImageAndText style set in the
        /// constructor.
        /// </summary>
        [DefaultValue(ToolStripItemDisplayStyle.ImageAndText), Browsable(true)]
        public override ToolStripItemDisplayStyle DisplayStyle
        {
            get { return base.DisplayStyle; }
            set { base.DisplayStyle = value; }
        }

        [Browsable(false)]
        public override string Text
        {
            get { return base.Text; }
            // The setter discards values, so only RefreshText can change the text.
            set { }
        }

        [Browsable(false)]
        public override Image Image
        {
            get { return base.Image; }
            // Ignored as well; the image changes only through RefreshText and SetImage.
            set { }
        }

        [Browsable(false)]
        public new ContentAlignment ImageAlign
        {
            // The hidden properties with empty setters show their base values but drop
            // assignments.
            get { return base.ImageAlign; }
            set { }
        }

        [Browsable(false)]
        public new ToolStripItemImageScaling ImageScaling
        {
            get { return base.ImageScaling; }
            set { }
        }

        [Browsable(false)]
        public new Color ImageTransparentColor
        {
            get { return base.ImageTransparentColor; }
            set { }
        }

        [Browsable(false)]
        public new bool AutoToolTip
        {
            get { return base.AutoToolTip; }
            set { }
        }

        [Browsable(false)]
        public new string ToolTipText
        {
            get { return base.ToolTipText; }
            set { }
        }

        [Browsable(false)]
        public new ToolStripItemCollection DropDownItems
        {
            // Returns the items of a newly made button, so outside code never reaches the real
            // list.
            get { return new ToolStripSplitButton().DropDownItems; }
        }

        [Browsable(false)]
        public new bool DoubleClickEnabled
        {
            // These members pass values through and are only hidden from the property grid.
            get { return base.DoubleClickEnabled; }
            set { base.DoubleClickEnabled = value; }
        }

        [Browsable(false)]
        public override Image BackgroundImage
        {
            get { return base.BackgroundImage; }
            set { base.BackgroundImage = value; }
        }

        [Browsable(false)]
        public override ImageLayout BackgroundImageLayout
        {
            get { return base.BackgroundImageLayout; }
            set { base.BackgroundImageLayout = value; }
        }

        [Browsable(false)]
        public override ContentAlignment TextAlign
        {
            get { return base.TextAlign; }
            set { base.TextAlign = value; }
        }

        [Browsable(false)]
        public new ToolStripDropDown DropDown
        {
            get { return base.DropDown; }
            // Assignments are ignored, so the drop-down built by the base class stays in place.
            set { }
        }
        #endregion
    }
}
