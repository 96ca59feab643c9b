/*
 * Defines the one-byte tags put before each value and the helpers shared by reader and writer: the
 * keys of the two SerializationInfo entries, type-name writing and lookup, the field list of a
 * [Serializable] class with the key of each field, and an identity comparer used to detect cycles.
 * Tags are stored as numbers, so their order is part of the stored format.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace DMSoft.ObjectRepository.Interf
{
    /// <summary>
    /// Kinds of value written by SerializationWriter.WriteObject.
    /// </summary>
    internal enum SerializationTag : byte
    {
        /// <summary>
        /// Implicit numbering gives Null 0, String 1, and so on up to Fields 11; inserting or
        /// reordering members changes the meaning of data already stored.
        /// </summary>
        Null = 0,
        String,
        StringBuilder,
        Primitive,
        Enum,
        ByteArray,
        Image,
        Type,
        Serializable,   // ISerializable: the entries its GetObjectData adds
        Array,
        List,           // IList with its own type
        Fields          // [Serializable] object: its instance fields
    }

    internal static class SerializationTypes
    {
        /// <summary>
        /// Entry names that AddToInfo writes and GetReader reads; both sides must use the same
        /// strings.
        /// </summary>
        internal const string VersionKey = "version";
        internal const string DataKey = "data";

        internal static string NameOf(Type t)
        {
            return t.AssemblyQualifiedName;
        }

        internal static Type Resolve(string name)
        {
            // The exact assembly-qualified name is tried first; if it does not load, the text
            // before the first ", " (the full type name) is searched in each already loaded
            // assembly, first match winning, and with no match SerializationException is thrown.
            Type t = Type.GetType(name, false);
            if (t != null) return t;
            string fullName = name.Split(new string[] { ", " }, StringSplitOptions.None)[0];
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                t = a.GetType(fullName, false);
                if (t != null) return t;
            }
            throw new System.Runtime.Serialization.SerializationException("Tipo non trovato: " + name);
        }

        /// <summary>
        /// Instance fields of every class of t's hierarchy, except [NonSerialized] and delegates
        /// (event handlers).
        /// </summary>
        internal static List<FieldInfo> Fields(Type t)
        {
            List<FieldInfo> res = new List<FieldInfo>();
            // Walks from t up the base classes, stopping before object; derived fields are listed
            // first, which is the order the writer uses.
            for (; t != null && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // [NonSerialized] and delegate fields are left out, so after ReadFields they
                    // hold their defaults.
                    if (f.IsNotSerialized || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                    res.Add(f);
                }
            }
            return res;
        }

        internal static string FieldKey(FieldInfo f)
        {
            // Declaring type plus name keeps hidden fields of the same name in base and derived
            // classes apart.
            return f.DeclaringType.FullName + ":" + f.Name;
        }
    }

    /// <summary>
    /// Identity only: RuntimeHelpers.GetHashCode ignores overridden Equals and GetHashCode, so two
    /// equal but distinct objects are tracked separately.
    /// </summary>
    internal sealed class ReferenceComparer : IEqualityComparer<object>
    {
        public new bool Equals(object x, object y) { return ReferenceEquals(x, y); }
        public int GetHashCode(object obj) { return RuntimeHelpers.GetHashCode(obj); }
    }
}
