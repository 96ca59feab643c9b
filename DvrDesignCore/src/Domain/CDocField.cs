/*
 * A named document field, with a code, a display name, a category, a type, an optional format and
 * a value. Static helpers merge, filter and prune lists of these fields, and all of them match
 * fields through FindCampo, by Codname with case ignored. Clone is shallow, so a cloned field
 * shares its Valore object with the source. OverrideCampi and RemoveCampi return new lists of
 * clones and leave their inputs unchanged. AddWithoutOverwrite and RemoveIdentical change the list
 * passed as their first argument.
 */
namespace DvrDesign.Core.Domain
{
    using System;
    using System.Collections.Generic;
    using ProjectBase.Utils;

    public class CDocField
    {
        /// <summary>
        /// With none, ValoreAsString throws NotSupportedException, so a field that gets rendered
        /// must be ftString or ftDatetime.
        /// </summary>
        public enum ETipo
        {
            none,
            ftString,
            ftDatetime
        }

        #region Class members
        private String m_codname;
        private String m_categoria;
        private String m_nome;
        private Object m_valore;
        private ETipo m_tipo;
        private String m_formato;
        private Boolean m_builtin;

        #endregion

        public CDocField()
        {
        }

        public CDocField(ETipo tipo)
        {
            m_tipo = tipo;
        }

        /// <summary>
        /// Fields are assigned directly here, so the non-empty checks in the Codname and Nome
        /// setters don't run and a null or empty code is accepted.
        /// </summary>
        public CDocField(ETipo tipo, String codname, String nome, String valore)
        {
            m_tipo = tipo;
            m_codname = codname;
            m_nome = nome;
            this.m_valore = valore;
        }

        /// <summary>
        /// MemberwiseClone keeps the runtime type of a subclass and copies references, so Valore
        /// and the strings are shared with the source.
        /// </summary>
        public virtual CDocField Clone()
        {
            return MemberwiseClone() as CDocField;
        }

        public virtual void CopyFrom(CDocField aField)
        {
            ObjectHelper.ShallowCopy(aField, this);
        }

        #region Class Properties

        public Boolean Builtin
        {
            get { return m_builtin; }
            set { m_builtin = value; }
        }

        public String Codname
        {
            get { return m_codname; }
            set
            {
                // Null or empty codes are rejected here, so any field whose code was set through
                // this property has a code that FindCampo can match.
                if (String.IsNullOrEmpty(value))
                    throw new ApplicationException("Il codice del campo non può essere nullo.");
                this.m_codname = value;
            }
        }

        public String Nome
        {
            get { return m_nome; }
            set
            {
                if (String.IsNullOrEmpty(value))
                    throw new ApplicationException("Il nome del campo non può essere nullo.");
                if (value.Length > 0)
                {
                    this.m_nome = value;
                }
            }
        }

        public ETipo Tipo
        {
            get { return m_tipo; }
            set { m_tipo = value; }
        }

        public String Formato
        {
            get { return m_formato; }
            set { m_formato = value; }
        }
        public virtual Object Valore
        {
            get { return m_valore; }
            set
            {
                m_valore = value;
            }
        }

        public virtual String ValoreAsString
        {
            get
            {
                // Convert.ToDateTime turns a null Valore into DateTime.MinValue. A non-empty
                // Formato is passed to DateTime.ToString as its format string, and an empty one
                // uses the current culture's default format.
                if (Tipo == ETipo.ftDatetime)
                {
                    if (String.IsNullOrEmpty(Formato))
                    {
                        return Convert.ToDateTime(Valore).ToString();
                    }
                    else
                        return Convert.ToDateTime(Valore).ToString(Formato);
                }
                else if (Tipo == ETipo.ftString)
                {
                    // Convert.ToString turns a null Valore into an empty string.
                    return Convert.ToString(Valore);
                }
                else
                    throw new NotSupportedException();
            }
        }

        public String Categoria
        {
            get { return m_categoria; }
            set { m_categoria = value; }
        }
        #endregion

        /// <summary>
        /// The result keeps the order and count of lista, and each entry is a clone. Only Valore is
        /// taken from the first override with the same code, and overrides with no match in lista
        /// are dropped. Example: lista [A=1, B=2] with overrides [b=9, C=3] gives [A=1, B=9].
        /// </summary>
        public static List<CDocField> OverrideCampi(List<CDocField> lista, List<CDocField> listaOverride)
        {
            List<CDocField> result = new List<CDocField>();
            foreach (CDocField docField in lista) {
                CDocField cloneCampo = docField.Clone();
                CDocField f = FindCampo(listaOverride, cloneCampo.Codname);
                if (f != null) {
                    cloneCampo.Valore = f.Valore;
                }
                result.Add(cloneCampo);
            }
            return result;
        }

        /// <summary>
        /// Same code ignoring case and equal value; two null values count as equal.
        /// </summary>
        private bool EquivalentTo(CDocField field)
        {
            if (String.Compare(Codname, field.Codname, true) != 0)
                return false;
            // Object.Equals uses the value type's own Equals, so two equal strings or equal boxed
            // numbers match.
            return Object.Equals(Valore, field.Valore);
        }

        /// <summary>
        /// This is a linear scan that returns the first match, comparing codes with case ignored,
        /// or null when nothing matches. String.Compare treats two nulls as equal, so a null code
        /// matches an item whose Codname is null.
        /// </summary>
        public static CDocField FindCampo(List<CDocField> listaCampi, string codname)
        {
            foreach (CDocField item in listaCampi)
            {
                if (String.Compare(item.Codname, codname, true) == 0)
                    return item;
            }
            return null;
        }

        /// <summary>
        /// Builds a new list of clones of the fields in lista whose code is absent from
        /// elementiDaRimuovere, and leaves lista unchanged.
        /// </summary>
        public static List<CDocField> RemoveCampi(List<CDocField> lista, List<CDocField> elementiDaRimuovere)
        {
            List<CDocField> res = new List<CDocField>();
            foreach (CDocField docField in lista)
            {
                if (FindCampo(elementiDaRimuovere, docField.Codname) == null)
                    res.Add(docField.Clone());
            }
            return res;
        }

        /// <summary>
        /// lista grows during the loop, so a code that appears twice in elementiDaAggiungere is
        /// added only once, and codes already in lista are never overwritten.
        /// </summary>
        public static void AddWithoutOverwrite(List<CDocField> lista, List<CDocField> elementiDaAggiungere)
        {
            foreach (CDocField docField in elementiDaAggiungere)
            {
                if (FindCampo(lista, docField.Codname) == null)
                {
                    lista.Add(docField.Clone());
                }
            }
        }

        public static void RemoveIdentical(List<CDocField> lista, List<CDocField> fieldsToRemove)
        {
            // The loop walks backwards so that RemoveAt doesn't shift entries still to be visited.
            // A field is removed only when its code and its value both match. Example: lista [A=1,
            // B=2] with [A=1, B=3] leaves [B=2].
            for (Int32 i = lista.Count - 1; i >= 0; i -= 1)
            {
                CDocField f = FindCampo(fieldsToRemove, lista[i].Codname);
                if ((f != null) && (f.EquivalentTo(lista[i])))
                    lista.RemoveAt(i);
            }
        }
    }
}
