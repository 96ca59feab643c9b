using System;
using System.Reflection;

namespace ProjectBase.Utils
{
    public static class ObjectHelper
    {
        /// <summary>
        /// Copies every instance field (public or not) that source and target have in common:
        /// the fields of each class of source's hierarchy that target also derives from.
        /// Referenced objects are shared, not cloned.
        /// </summary>
        public static void ShallowCopy(object source, object target)
        {
            for (Type t = source.GetType(); t != null && t != typeof(object); t = t.BaseType)
            {
                if (!t.IsInstanceOfType(target)) continue;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    f.SetValue(target, f.GetValue(source));
            }
        }
    }
}
