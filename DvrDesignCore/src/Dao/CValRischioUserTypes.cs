/*
 * Maps the two-column risk evaluations to NHibernate custom types. The generic base handles
 * equality, copying and parameter binding, and each subclass supplies Copy, Read, Write and the
 * SQL types of its two columns. NHibernate calls NullSafeGet with the two column names to build an
 * object from a row, and NullSafeSet to fill two consecutive command parameters starting at index.
 * Caching, merging and change detection all go through DeepCopy, so each subclass's Copy must
 * return an object that shares no mutable state with its source.
 */
using System;
using System.Data;
using System.Data.Common;
using DvrDesign.Core.DomainDB;
using NHibernate.Engine;
using NHibernate.SqlTypes;
using NHibernate.UserTypes;

namespace DvrDesign.Core.Dao
{
    /// <summary>
    /// Base of the user types that keep a risk evaluation in two columns. A row always gives an
    /// object back, also when both columns are null (a draft evaluation), as CRischio expects.
    /// </summary>
    public abstract class CValRischioUserTypeBase<T> : IUserType where T : CValRischioBase
    {
        protected abstract T Copy(T value);
        protected abstract T Read(object first, object second);
        protected abstract object[] Write(T value);
        public abstract SqlType[] SqlTypes { get; }

        /// <summary>
        /// The new keyword hides object.Equals(object) on this type. Two nulls or the same
        /// reference are equal, and a single null is not. Otherwise the evaluation class's own
        /// Equals decides, and NHibernate uses that result to tell whether the property changed.
        /// </summary>
        public new bool Equals(object x, object y)
        {
            if (ReferenceEquals(x, y))
                return true;
            if (x == null || y == null)
                return false;
            return x.Equals(y);
        }

        public int GetHashCode(object x)
        {
            return x == null ? 0 : x.GetHashCode();
        }

        public object NullSafeGet(DbDataReader rs, string[] names, ISessionImplementor session, object owner)
        {
            return Read(rs[names[0]], rs[names[1]]);
        }

        public void NullSafeSet(DbCommand cmd, object value, int index, ISessionImplementor session)
        {
            // A null value writes DBNull into both parameters. Otherwise Write must return at
            // least two entries, and a null entry (for example an unset ValutazioneP) also becomes
            // DBNull.
            object[] values = value == null ? new object[2] : Write((T)value);
            for (int i = 0; i < 2; i++)
                cmd.Parameters[index + i].Value = values[i] ?? DBNull.Value;
        }

        public object DeepCopy(object value)
        {
            return value == null ? null : Copy((T)value);
        }

        /// <summary>
        /// The target is ignored: merging always yields a fresh copy of the original, as for any
        /// mutable type.
        /// </summary>
        public object Replace(object original, object target, object owner)
        {
            return DeepCopy(original);
        }

        public object Assemble(object cached, object owner)
        {
            return DeepCopy(cached);
        }

        /// <summary>
        /// Disassemble and Assemble store and restore copies, so a cached evaluation is never the
        /// same instance a session is editing.
        /// </summary>
        public object Disassemble(object value)
        {
            return DeepCopy(value);
        }

        public Type ReturnedType
        {
            get { return typeof(T); }
        }

        public bool IsMutable
        {
            // Because the type is mutable, NHibernate keeps a DeepCopy snapshot and compares it
            // with Equals to detect changes.
            get { return true; }
        }
    }

    /// <summary>
    /// CValRischioPxD in two integer columns (P, D).
    /// </summary>
    public class CValRischioPxDUserType : CValRischioUserTypeBase<CValRischioPxD>
    {
        protected override CValRischioPxD Copy(CValRischioPxD value)
        {
            return new CValRischioPxD(value);
        }

        protected override CValRischioPxD Read(object first, object second)
        {
            // DBNull becomes a null int and anything else goes through Convert.ToInt32. For
            // example, a bigint 3 in column P gives ValutazioneP 3.
            return new CValRischioPxD(first == DBNull.Value ? (int?)null : Convert.ToInt32(first),
                second == DBNull.Value ? (int?)null : Convert.ToInt32(second));
        }

        protected override object[] Write(CValRischioPxD value)
        {
            return new object[] { value.ValutazioneP, value.ValutazioneD };
        }

        public override SqlType[] SqlTypes
        {
            get { return new SqlType[] { SqlTypeFactory.Int32, SqlTypeFactory.Int32 }; }
        }
    }

    /// <summary>
    /// CValRischioElenco in two text columns (category, entry).
    /// </summary>
    public class CValRischioElencoUserType : CValRischioUserTypeBase<CValRischioElenco>
    {
        protected override CValRischioElenco Copy(CValRischioElenco value)
        {
            return new CValRischioElenco(value.ValutazioneCategoria, value.ValutazioneVoce);
        }

        protected override CValRischioElenco Read(object first, object second)
        {
            // The as-casts turn DBNull into null, so two null columns give an evaluation with both
            // category and entry null.
            return new CValRischioElenco(first as string, second as string);
        }

        protected override object[] Write(CValRischioElenco value)
        {
            return new object[] { value.ValutazioneCategoria, value.ValutazioneVoce };
        }

        public override SqlType[] SqlTypes
        {
            // The category column is limited to 255 characters, while the entry is a clob text
            // column.
            get { return new SqlType[] { SqlTypeFactory.GetString(255), new StringClobSqlType() }; }
        }
    }
}
