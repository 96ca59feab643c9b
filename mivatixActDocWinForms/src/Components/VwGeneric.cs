/*
 * Hosts a PropertyGrid filling the view and shows in it the node given to Initialize. Before the
 * node is shown, the public properties of its type are walked and, once per type for the whole
 * process, object-valued property types get an expandable converter and List/IList property types
 * get a collection editor. The grid is disabled for a locked node, and each edited value makes the
 * main form refresh the node's title.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Reflection;
using System.Windows.Forms;
using mivatix.ActDoc.Core;

namespace mivatix.ActDoc.Core.Components
{
    /// <summary>
    /// Shows the node's public properties in a PropertyGrid; properties holding an object (an
    /// evaluation, for example) open into their own properties. A locked node is shown read-only.
    /// </summary>
    public class VwGeneric : VwBase
    {
        /// <summary>
        /// Editors named by assembly-qualified type name; the string-collection one is used only
        /// for List&lt;string&gt;, this one for every other list.
        /// </summary>
        private const string EDITOR_ELENCHI = "System.ComponentModel.Design.CollectionEditor, System.Design, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a";
        private const string EDITOR_STRINGHE = "System.Windows.Forms.Design.StringCollectionEditor, System.Design, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a";

        /// <summary>
        /// Static, so each type is registered once for all views; it also stops the walk on types
        /// that refer back to themselves.
        /// </summary>
        private static readonly HashSet<Type> m_tipiVisti = new HashSet<Type>();

        private readonly PropertyGrid m_grid;

        public VwGeneric()
        {
            m_grid = new PropertyGrid();
            m_grid.Dock = DockStyle.Fill;
            m_grid.ToolbarVisible = false;
            // This handler is the only way edits made in the grid reach the main form.
            m_grid.PropertyValueChanged += OnPropertyValueChanged;
            Controls.Add(m_grid);
        }

        public PropertyGrid Grid
        {
            get { return m_grid; }
        }

        public override void Initialize(CActiveDocNode nodo, IDaoManProvider daoManProv)
        {
            base.Initialize(nodo, daoManProv);
            if (nodo != null)
            {
                // Attributes are added before the node is set, so the rows built for it already
                // use them.
                RendiEspandibili(nodo.GetType());
            }
            m_grid.SelectedObject = nodo;
            // A null node leaves an empty, enabled grid; a locked node disables the whole grid,
            // expanding included.
            m_grid.Enabled = nodo == null || !nodo.IsLocked;
        }

        private void OnPropertyValueChanged(object sender, PropertyValueChangedEventArgs e)
        {
            // Needs both a main form and a node, otherwise edits refresh nothing.
            if (ParentMainForm != null && Nodo != null)
                ParentMainForm.RefreshTitle(Nodo);
        }

        /// <summary>
        /// Gives an ExpandableObjectConverter to the class types of t's properties (and of theirs)
        /// that have no converter of their own, and the collection editor to their List/IList types.
        /// </summary>
        private static void RendiEspandibili(Type t)
        {
            foreach (PropertyInfo p in t.GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                Type pt = p.PropertyType;
                // List<X> or IList<X>: the editor is attached, then X is walked; for List<string>
                // the string editor is used and string itself is skipped below.
                if (pt.IsGenericType && (pt.GetGenericTypeDefinition() == typeof(List<>) || pt.GetGenericTypeDefinition() == typeof(IList<>)))
                {
                    if (!m_tipiVisti.Add(pt)) continue;
                    TypeDescriptor.AddAttributes(pt, new EditorAttribute(pt == typeof(List<string>) ? EDITOR_STRINGHE : EDITOR_ELENCHI, typeof(UITypeEditor).AssemblyQualifiedName));
                    RendiEspandibili(pt.GetGenericArguments()[0]);
                    continue;
                }
                // Value types, string, object, other collections, Type and delegates get no
                // converter and are not walked.
                if (!pt.IsClass || pt == typeof(string) || pt == typeof(object) || typeof(IEnumerable).IsAssignableFrom(pt)
                    || typeof(Type).IsAssignableFrom(pt) || typeof(Delegate).IsAssignableFrom(pt))
                    continue;
                if (!m_tipiVisti.Add(pt)) continue;
                // Only when the descriptor returns the plain TypeConverter, meaning no converter
                // was declared, so types with their own converter keep it.
                if (TypeDescriptor.GetConverter(pt).GetType() == typeof(TypeConverter))
                    TypeDescriptor.AddAttributes(pt, new TypeConverterAttribute(typeof(ExpandableObjectConverter)));
                RendiEspandibili(pt);
            }
        }
    }
}
