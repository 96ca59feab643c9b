using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using mivatix.ActDoc.Core;

namespace mivatix.ActDoc.Core.Components
{
    /// <summary>
    /// Shows the node's public properties in a PropertyGrid; properties holding an object (an
    /// evaluation, for example) open into their own properties.
    /// </summary>
    public class VwGeneric : VwBase
    {
        private readonly PropertyGrid m_grid;

        public VwGeneric()
        {
            m_grid = new PropertyGrid();
            m_grid.Dock = DockStyle.Fill;
            m_grid.ToolbarVisible = false;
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
            m_grid.SelectedObject = nodo == null ? null : new CDescrittoreOggetto(nodo);
        }

        private void OnPropertyValueChanged(object sender, PropertyValueChangedEventArgs e)
        {
            if (ParentMainForm != null && Nodo != null)
                ParentMainForm.RefreshTitle(Nodo);
        }

        /// <summary>
        /// Presents an object through expandable property descriptors.
        /// </summary>
        private class CDescrittoreOggetto : CustomTypeDescriptor
        {
            private readonly object m_oggetto;

            public CDescrittoreOggetto(object oggetto)
                : base(TypeDescriptor.GetProvider(oggetto).GetTypeDescriptor(oggetto))
            {
                m_oggetto = oggetto;
            }

            public override PropertyDescriptorCollection GetProperties()
            {
                return GetProperties(null);
            }

            public override PropertyDescriptorCollection GetProperties(Attribute[] attributes)
            {
                return CProprieta.Avvolgi(TypeDescriptor.GetProperties(m_oggetto, attributes));
            }

            public override object GetPropertyOwner(PropertyDescriptor pd)
            {
                return m_oggetto;
            }
        }

        private class CConvertitore : ExpandableObjectConverter
        {
            public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
            {
                return CProprieta.Avvolgi(TypeDescriptor.GetProperties(value, attributes));
            }
        }

        private class CProprieta : PropertyDescriptor
        {
            private readonly PropertyDescriptor m_inner;

            private CProprieta(PropertyDescriptor inner)
                : base(inner)
            {
                m_inner = inner;
            }

            public static PropertyDescriptorCollection Avvolgi(PropertyDescriptorCollection props)
            {
                PropertyDescriptor[] res = new PropertyDescriptor[props.Count];
                for (int i = 0; i < props.Count; i++)
                    res[i] = new CProprieta(props[i]);
                return new PropertyDescriptorCollection(res);
            }

            public override TypeConverter Converter
            {
                get
                {
                    Type t = m_inner.PropertyType;
                    bool oggetto = t.IsClass && t != typeof(string) && !typeof(IEnumerable).IsAssignableFrom(t)
                        && !typeof(Type).IsAssignableFrom(t) && !typeof(Delegate).IsAssignableFrom(t);
                    if (oggetto && !m_inner.Converter.GetPropertiesSupported())
                        return new CConvertitore();
                    return m_inner.Converter;
                }
            }

            public override Type ComponentType { get { return m_inner.ComponentType; } }
            public override bool IsReadOnly { get { return m_inner.IsReadOnly; } }
            public override Type PropertyType { get { return m_inner.PropertyType; } }
            public override bool CanResetValue(object component) { return m_inner.CanResetValue(component); }
            public override object GetValue(object component) { return m_inner.GetValue(component); }
            public override void ResetValue(object component) { m_inner.ResetValue(component); }
            public override void SetValue(object component, object value) { m_inner.SetValue(component, value); }
            public override bool ShouldSerializeValue(object component) { return m_inner.ShouldSerializeValue(component); }
        }
    }
}
