using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace UIWindowsControls
{
    // provides an error provider that can reflect error states as intended
    // this error provider will also provide a count of errors and if has errors based on the control

    /// <summary>
    /// Provides a user interface for indicating that a control on a form has an error associated with it.
    /// </summary>
    /// <filterpriority>2</filterpriority>
    [ToolboxBitmap(typeof(ErrorProvider))]
    public class ExtendedErrorProvider : ErrorProvider, ISupportInitialize
    {
        #region Instrinsic Methods
        public ExtendedErrorProvider()
        {
        }

        public ExtendedErrorProvider(ContainerControl parentControl)
            : base(parentControl)
        {
        }

        public ExtendedErrorProvider(IContainer container)
            : base(container)
        {
        }

        /// <summary>
        /// This hides ErrorProvider.SetError rather than overriding it. Only calls made through an
        /// ExtendedErrorProvider reference raise ErrorSet; a call through an ErrorProvider
        /// reference changes the icon and raises nothing.
        /// </summary>
        public void SetError(Control control, string value)
        {
            // GetError returns an empty string for a control with no error, so clearing an already
            // clear control with "" returns here. ErrorSet fires only on an actual change.
            if (GetError(control) == value)
                return;

            base.SetError(control, value);
            m_errors[control] = value;

            // Raised after the base update, so handlers that call GetError or ErrorCount already
            // see the new value.
            if (ErrorSet != null)
                ErrorSet(control, value);
        }
        #endregion

        public delegate void ErrorSetMethod(Control control, string value);
        public event ErrorSetMethod ErrorSet;

        #region Icon Changed Event
        public new System.Drawing.Icon Icon
        {
            get { return base.Icon; }
            set
            {
                // Icon does not overload equality, so this compares references. Assigning a
                // different instance of the same image still raises IconChanged.
                if (Icon != value)
                {
                    base.Icon = value;
                    if (IconChanged != null)
                        IconChanged(this, EventArgs.Empty);
                }
            }
        }
        #endregion

        #region Cleared Event
        /// <summary>
        /// Clears the list of errors displayed in the error provider.
        /// </summary>
        public new void Clear()
        {
            // The base clears first, so ErrorsCleared handlers already see ErrorCount as zero.
            base.Clear();
            m_errors.Clear();
            if (ErrorsCleared != null)
                ErrorsCleared(this, EventArgs.Empty);
        }

        /// <summary>
        /// Occurs when the errors are cleared.
        /// </summary>
        public event EventHandler ErrorsCleared;
        #endregion

        #region IconChanged 
        /// <summary>
        /// Occurs when the <see cref="ErrorProvider.Icon"/> property has changed.
        /// </summary>
        public event EventHandler IconChanged;
        #endregion

        #region Initialized Event
        public event EventHandler Initialized;
        #endregion

        #region Control With Errors
        /// <summary>
        /// Gets all the controls with errors from this provider.
        /// </summary>
        /// <value>An array of controls with errors.</value>
        [Browsable(false)]
        public Control[] ControlsWithErrors
        {
            get
            {
                List<Control> controlsWithError = new List<Control>();
                // Walks every control the base class keeps an entry for, through its private
                // table (or this class's own one on Mono), and skips entries whose error text is empty.
                foreach (Control control in Items.Keys)
                {
                    string error = GetError(control);
                    // The is-check is false for null, so a null error counts as no error.
                    if (error is string && error != "")
                        controlsWithError.Add(control);
                }
                // A new array is built on every read, so ErrorCount and HasErrors each pay for a
                // full scan.
                return controlsWithError.ToArray();
            }
        }
        #endregion

        #region Error Buffer
        /// <summary>
        /// Gets a formatted list of errors.
        /// </summary>
        /// <param name="separator">A <see cref="String"/> that denotes a line return.</param>
        /// <returns>A <see cref="String"/> contains a list of error messages with the 
        /// specified line return.
        /// </returns>
        public string GetErrors(string separator)
        {
            string valueBuffer = "";

            foreach (Control control in ControlsWithErrors)
            {
                // Each message is trimmed. With ", " as the separator, "Name required " and " Age"
                // give "Name required, Age". A whitespace-only error counts in ErrorCount but adds
                // nothing here.
                string value = GetError(control).Trim();
                if (!string.IsNullOrEmpty(value))
                {
                    // The separator goes only between non-empty entries, so the result never
                    // starts or ends with one. No errors gives "".
                    if (!string.IsNullOrEmpty(valueBuffer))
                        valueBuffer += separator;

                    valueBuffer += value;
                }
            }

            return valueBuffer;
        }
        #endregion

        #region Count
        /// <summary>
        /// Gets the number of errors in this error provider.
        /// </summary>
        public int ErrorCount
        {
            get { return ControlsWithErrors.Length; }
        }

        /// <summary>
        /// Gets a value indicating whether this instance has errors.
        /// </summary>
        public bool HasErrors
        {
            get { return ErrorCount > 0; }
        }
        #endregion

        #region Private Properties
        /// <summary>
        /// These getters reach private members of ErrorProvider by name. Each FieldInfo is looked
        /// up once per instance and then cached; where a field is not there (Mono), the plain path
        /// is taken.
        /// </summary>
        private BindingFlags NonPublicInstanceFlags
        {
            get { return BindingFlags.Instance | BindingFlags.NonPublic; }
        }

        private FieldInfo m_fieldErrorManager;
        private BindingManagerBase ErrorManager
        {
            get
            {
                if (m_fieldErrorManager == null)
                    m_fieldErrorManager = typeof(ErrorProvider).GetField("errorManager", NonPublicInstanceFlags);

                // Mono's ErrorProvider has no such field: the container's manager for the data source is used.
                if (m_fieldErrorManager == null)
                    return ContainerControl != null && DataSource != null ? ContainerControl.BindingContext[DataSource, DataMember] : null;
                return (m_fieldErrorManager.GetValue(this) as BindingManagerBase);
            }
        }

        private FieldInfo m_fieldItems;
        private Dictionary<Control, string> m_errors = new Dictionary<Control, string>();
        private System.Collections.IDictionary Items
        {
            get
            {
                if (m_fieldItems == null)
                    m_fieldItems = typeof(ErrorProvider).GetField("items", NonPublicInstanceFlags);

                // Mono's ErrorProvider has no such field: the errors set through this class are read instead.
                if (m_fieldItems == null)
                    return m_errors;
                return (m_fieldItems.GetValue(this) as System.Collections.IDictionary);
            }
        }

        private FieldInfo m_fieldInitializing;
        private bool Initializing
        {
            get
            {
                if (m_fieldInitializing == null)
                    m_fieldInitializing = typeof(ErrorProvider).GetField("initializing", NonPublicInstanceFlags);

                if (m_fieldInitializing == null)
                    return false;
                return ((bool)m_fieldInitializing.GetValue(this));
            }
        }

        #endregion

        #region DataSource
        /// <summary>
        /// ErrorProvider implements EndInit explicitly, so a derived class can reach it only
        /// through its interface-qualified private name. Reflection runs the base logic from the
        /// re-implementation below.
        /// </summary>
        private void BaseEndInit()
        {
            string methodName = "System.ComponentModel.ISupportInitialize.EndInit";
            MethodInfo method = typeof(ErrorProvider).GetMethod(methodName, NonPublicInstanceFlags);
            method.Invoke(this, null);
        }

        [DefaultValue((string)null), AttributeProvider(typeof(IListSource))]
        new public object DataSource
        {
            get { return base.DataSource; }
            set
            {
                // Outside initialization the base replaces its binding manager at once. Handlers
                // must come off the old manager before the set and go onto the new one after it.
                // During initialization the base defers that, so wiring waits for EndInit.
                if (!Initializing)
                {
                    UnwireEvents(ErrorManager);
                    base.DataSource = value;
                    WireEvents(ErrorManager);
                }
                else
                {
                    m_setErrorManagerOnEndInit = true;
                    base.DataSource = value;
                }
            }
        }

        [DefaultValue((string)null)]
        new public string DataMember
        {
            get { return base.DataMember; }
            set
            {
                if (!Initializing)
                {
                    UnwireEvents(ErrorManager);
                    base.DataMember = value;
                    WireEvents(ErrorManager);
                }
                else
                {
                    m_setErrorManagerOnEndInit = true;
                    base.DataMember = value;
                }
            }
        }

        /// <summary>
        /// Because this class re-lists ISupportInitialize, a designer's EndInit call lands here
        /// rather than in the base. If the data source is still initializing, the work waits for
        /// its Initialized event.
        /// </summary>
        void ISupportInitialize.EndInit()
        {
            ISupportInitializeNotification notify = DataSource as ISupportInitializeNotification;

            if (notify == null || notify.IsInitialized)
                EndInitCore();
            else
                notify.Initialized += new EventHandler(EndInitCore);
        }

        private void EndInitCore(object sender, EventArgs e)
        {
            ISupportInitializeNotification notify = DataSource as ISupportInitializeNotification;

            // Unsubscribed first so the deferred path runs only once.
            if (notify != null)
                notify.Initialized -= new EventHandler(EndInitCore);

            EndInitCore();
        }

        private bool m_setErrorManagerOnEndInit = false;
        private void EndInitCore()
        {
            // The base must finish initializing first, because it builds the binding manager that
            // WireEvents attaches to.
            BaseEndInit();

            if (m_setErrorManagerOnEndInit)
                WireEvents(ErrorManager);

            if (Initialized != null)
                Initialized(this, EventArgs.Empty);
        }

        private void UnwireEvents(BindingManagerBase listManager)
        {
            if (listManager != null)
            {
                listManager.BindingComplete -= new BindingCompleteEventHandler(ErrorManager_BindingComplete);
                CurrencyManager currencyManager = listManager as CurrencyManager;

                if (currencyManager != null)
                {
                    currencyManager.ItemChanged -= new ItemChangedEventHandler(ErrorManager_ItemChanged);
                    currencyManager.Bindings.CollectionChanged -= new CollectionChangeEventHandler(ErrorManager_BindingsChanged);
                }
            }
        }

        private void WireEvents(BindingManagerBase listManager)
        {
            if (listManager != null)
            {
                listManager.BindingComplete += new BindingCompleteEventHandler(ErrorManager_BindingComplete);
                CurrencyManager currencyManager = listManager as CurrencyManager;

                if (currencyManager != null)
                {
                    currencyManager.ItemChanged += new ItemChangedEventHandler(ErrorManager_ItemChanged);
                    currencyManager.Bindings.CollectionChanged += new CollectionChangeEventHandler(ErrorManager_BindingsChanged);
                }
            }
        }

        private void ErrorManager_BindingComplete(object sender, BindingCompleteEventArgs e)
        {
            Binding binding = e.Binding;

            // Null error text is passed on as an empty string, so ErrorSet handlers never get null
            // from this path.
            if (binding != null && binding.Control != null && ErrorSet != null)
                ErrorSet(binding.Control, e.ErrorText == null ? string.Empty : e.ErrorText);
        }

        private void ErrorManager_BindingsChanged(object sender, CollectionChangeEventArgs e)
        {
            ErrorManager_CurrentChanged(ErrorManager, e);
        }

        private void ErrorManager_ItemChanged(object sender, ItemChangedEventArgs e)
        {
            BindingManagerBase manager = ErrorManager;
            BindingsCollection bindings = manager.Bindings;

            int bindingsCount = bindings.Count;
            // Index -1 with an empty list means the list was reset to nothing, so every bound
            // control is reported clear. This raises ErrorSet only and leaves the icons as they
            // are.
            if (e.Index == -1 && manager.Count == 0)
            {
                if (ErrorSet != null)
                {
                    for (int i = 0; i < bindingsCount; i++)
                    {
                        if (bindings[i].Control != null)
                            ErrorSet(bindings[i].Control, "");
                    }
                }
            }
            else ErrorManager_CurrentChanged(sender, e);
        }

        private void ErrorManager_CurrentChanged(object sender, EventArgs e)
        {
            BindingManagerBase manager = ErrorManager;

            // Nothing is raised while the list is empty. ErrorsCleared is raised whatever the
            // current item is, but the remaining errors are announced again only when it
            // implements IDataErrorInfo.
            if (manager.Count != 0)
            {
                object dataErrorInfo = manager.Current;

                if (ErrorsCleared != null)
                    ErrorsCleared(this, EventArgs.Empty);

                if (dataErrorInfo is System.ComponentModel.IDataErrorInfo)
                {
                    if (ErrorSet != null)
                    {
                        foreach (Control control in ControlsWithErrors)
                            ErrorSet(control, GetError(control));
                    }
                }
            }
        }

        #endregion

    }
}
