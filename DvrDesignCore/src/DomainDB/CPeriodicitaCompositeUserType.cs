namespace DvrDesign.Core.DomainDB
{
    using System;
    using System.Data;
    using System.Data.Common;
    using NHibernate.Engine;

    /// <summary>
    /// CPeriodicitaCompositeUserType.
    /// </summary>
    public class CPeriodicitaCompositeUserType : NHibernate.UserTypes.IUserType
    {
        /// <summary>
        /// Confronto.
        /// </summary>
        /// <param name="x">x.</param>
        /// <param name="y">y.</param>
        /// <returns>Nuovo.</returns>
        public new bool Equals(object x, object y)
        {
            // Reference equality first covers both the same instance and two nulls. Only then does
            // a single null mean "different". NHibernate relies on this to decide whether the
            // period is dirty.
            if (x == y)
            {
                return true;
            }
            else if (x == null || y == null)
            {
                return false;
            }
            else
            {
                // Delegates to CPeriodicita.Equals, so dirty checking depends on that class
                // comparing by value.
                return x.Equals(y);
            }
        }

        /// <summary>
        /// Hash Code.
        /// </summary>
        /// <param name="x">x.</param>
        /// <returns>Nuovo.</returns>
        public int GetHashCode(Object x)
        {
            // There is no null guard, so x must not be null here.
            return x.GetHashCode();
        }

        /// <summary>
        /// Get data.
        /// </summary>
        /// <param name="rs">rs.</param>
        /// <param name="names">Names.</param>
        /// <param name="session">Session.</param>
        /// <param name="owner">Owner.</param>
        /// <returns>New.</returns>
        public object NullSafeGet(DbDataReader rs, string[] names, ISessionImplementor session, object owner)
        {
            // Only the first column (the unit) is checked for DB null. A row with a unit and a
            // null number still reaches Convert.ToInt32 below.
            if (rs.IsDBNull(rs.GetOrdinal(names[0])) || Convert.ToString(rs[names[0]]) == string.Empty)
            {
                return null;
            }

            // Column order follows SqlTypes: names[0] holds the unit as the enum's integer,
            // names[1] holds the number.
            EPeriodicitaUM um = (EPeriodicitaUM)Convert.ToInt32(rs[names[0]]);
            int iNum = Convert.ToInt32(rs[names[1]]);
            return new CPeriodicita(um, iNum);
        }

        /// <summary>
        /// Imposta dato.
        /// </summary>
        /// <param name="cmd">Comando.</param>
        /// <param name="value">Valore.</param>
        /// <param name="index">Indice.</param>
        /// <param name="session">Sessione.</param>
        public void NullSafeSet(DbCommand cmd, object value, int index, ISessionImplementor session)
        {
            // Both parameters are always written, so the two columns stay in step. A null period
            // stores DBNull in both.
            if (value == null)
            {
                ((IDataParameter)cmd.Parameters[index]).Value = DBNull.Value;
                ((IDataParameter)cmd.Parameters[index + 1]).Value = DBNull.Value;
            }
            else
            {
                // The unit is written as its int value, matching the cast back to EPeriodicitaUM
                // in NullSafeGet.
                CPeriodicita p = (CPeriodicita)value;
                ((IDataParameter)cmd.Parameters[index]).Value = (int)p.UM;
                ((IDataParameter)cmd.Parameters[index + 1]).Value = p.Num;
            }
        }

        /// <summary>
        /// Copia profonda.
        /// </summary>
        /// <param name="value">Valore.</param>
        /// <returns>Nuovo.</returns>
        public object DeepCopy(object value)
        {
            if (value == null)
            {
                return null;
            }

            // A real copy is needed because IsMutable is true. NHibernate keeps this copy as a
            // snapshot and compares it against the live object later.
            CPeriodicita p = (CPeriodicita)value;
            return p.Copy();
        }

        /// <summary>
        /// Replace.
        /// </summary>
        /// <param name="original">Originale.</param>
        /// <param name="target">Target.</param>
        /// <param name="owner">Owner.</param>
        /// <returns>Nuovo.</returns>
        public object Replace(object original, object target, object owner)
        {
            // On merge with no existing target the original instance is passed through. Otherwise
            // the target receives its own copy.
            if (target == null)
            {
                return original;
            }
            else
            {
                return DeepCopy(original);
            }
        }

        /// <summary>
        /// Assemble.
        /// </summary>
        /// <param name="cached">Cache.</param>
        /// <param name="owner">Owner.</param>
        /// <returns>Nuovo.</returns>
        public object Assemble(object cached, object owner)
        {
            // Cached state and entity state never share an instance, so edits to one cannot leak
            // into the other.
            return DeepCopy(cached);
        }

        /// <summary>
        /// Disassemble.
        /// </summary>
        /// <param name="value">Valore.</param>
        /// <returns>Nuovo.</returns>
        public object Disassemble(object value)
        {
            return DeepCopy(value);
        }

        /// <summary>
        /// Tipi SQL.
        /// </summary>
        public NHibernate.SqlTypes.SqlType[] SqlTypes
        {
            get
            {
                // Two Int32 columns, in the order used by the names and parameter indexes above:
                // unit, then number.
                NHibernate.SqlTypes.SqlType[] sqlTypes = new NHibernate.SqlTypes.SqlType[2];
                sqlTypes[0] = new NHibernate.SqlTypes.SqlType(DbType.Int32);
                sqlTypes[1] = new NHibernate.SqlTypes.SqlType(DbType.Int32);
                return sqlTypes;
            }
        }

        /// <summary>
        /// Returned type.
        /// </summary>
        public Type ReturnedType
        {
            get
            {
                return typeof(CPeriodicita);
            }
        }

        /// <summary>
        /// La proprietà IsMutable ritorna true se l'oggetto è mutabile.
        /// </summary>
        public bool IsMutable
        {
            get
            {
                return true;
            }
        }
    }
}
