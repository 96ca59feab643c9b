using System;
using System.Collections.Generic;

namespace ProjectBase.Utils
{
    /// <summary>
    /// Base of the persistent entities: identity is the ID. An object whose ID still has its
    /// default value is transient and equals only itself.
    /// </summary>
    [Serializable]
    public abstract class DomainObject<T>
    {
        private T m_id = default(T);

        public virtual T ID
        {
            get { return m_id; }
            set { m_id = value; }
        }

        public virtual bool IsTransient()
        {
            return EqualityComparer<T>.Default.Equals(m_id, default(T));
        }

        public override bool Equals(object obj)
        {
            DomainObject<T> other = obj as DomainObject<T>;
            if (other == null) return false;
            if (ReferenceEquals(this, other)) return true;
            if (IsTransient() || other.IsTransient()) return false;
            // a proxy and its entity have related types, two different entities do not
            if (!GetType().IsInstanceOfType(other) && !other.GetType().IsInstanceOfType(this)) return false;
            return EqualityComparer<T>.Default.Equals(ID, other.ID);
        }

        public override int GetHashCode()
        {
            if (IsTransient()) return base.GetHashCode();
            return (GetType().FullName + "|" + ID).GetHashCode();
        }
    }
}
