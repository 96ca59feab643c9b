/*
 * Writes values into an in-memory buffer in the layout SerializationReader expects. An owner's
 * GetObjectData gets a writer from GetWriter, writes its fields in a fixed order and ends with
 * AddToInfo, which stores the owner's Version and the bytes as two entries; ObjectToBytes is the
 * standalone path for a single value. WriteObject puts a tag before each value and recurses into
 * arrays, lists, ISerializable entries and [Serializable] fields. A per-thread set of objects
 * currently being written breaks cycles by writing null for a reference back to one of them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using System.Text;

namespace DMSoft.ObjectRepository.Interf
{
    /// <summary>
    /// Writes an object's fields into a buffer that AddToInfo stores, with the owner's Version,
    /// in the SerializationInfo given to GetObjectData. SerializationReader reads them back in the
    /// same order.
    /// </summary>
    public class SerializationWriter : BinaryWriter
    {
        // Objects whose WriteObject is running on this thread: a reference back to one of them
        // is written as null (back references are restored by the owners when read).
        [ThreadStatic]
        private static HashSet<object> m_inCorso;

        /// <summary>
        /// Owned by this writer; AddToInfo and ObjectToBytes copy it out with ToArray.
        /// </summary>
        private readonly MemoryStream m_stream;
        /// <summary>
        /// Captured at creation and written only by AddToInfo.
        /// </summary>
        private readonly int m_version;

        private SerializationWriter(MemoryStream stream, int version)
            : base(stream, Encoding.UTF8)
        {
            m_stream = stream;
            m_version = version;
        }

        public static SerializationWriter GetWriter(IStoreableObject owner)
        {
            // Each owner gets a fresh empty buffer, and its Version is read now rather than at
            // AddToInfo.
            return new SerializationWriter(new MemoryStream(), owner.Version);
        }

        /// <summary>
        /// The bytes of obj as WriteObject writes it (a node subtree for the clipboard, for
        /// example); SerializationReader.BytesToObject reads them back.
        /// </summary>
        public static byte[] ObjectToBytes(object obj)
        {
            // The version 1 given here is never written, since only AddToInfo stores m_version.
            using (SerializationWriter w = new SerializationWriter(new MemoryStream(), 1))
            {
                w.WriteObject(obj);
                // Flush pushes everything written into the MemoryStream before it is copied out.
                w.Flush();
                return w.m_stream.ToArray();
            }
        }

        /// <summary>
        /// Stores the version and the written bytes in info.
        /// </summary>
        public void AddToInfo(SerializationInfo info)
        {
            // Flush first so every byte written so far reaches m_stream; anything written after
            // this call is not in info.
            Flush();
            info.AddValue(SerializationTypes.VersionKey, m_version);
            info.AddValue(SerializationTypes.DataKey, m_stream.ToArray());
        }

        /// <summary>
        /// Null is allowed.
        /// </summary>
        public override void Write(string value)
        {
            // Flag then string: null is the single byte 00, "ab" is 01, length 02, then the two
            // characters. WriteObject calls base.Write to skip the flag.
            base.Write(value != null);
            if (value != null) base.Write(value);
        }

        public void WriteNullableBool(bool? value)
        {
            // Flag then value: null is 00, true is 01 01.
            base.Write(value.HasValue);
            if (value.HasValue) base.Write(value.Value);
        }

        public void WriteNullableDateTime(DateTime? value)
        {
            base.Write(value.HasValue);
            // ToBinary keeps the Kind alongside the ticks.
            if (value.HasValue) base.Write(value.Value.ToBinary());
        }

        /// <summary>
        /// Length-prefixed; null is allowed.
        /// </summary>
        public void WriteByteArray(byte[] value)
        {
            // -1 marks null, so null and an empty array differ: null is four bytes of -1, empty is
            // a length 0 with no data.
            base.Write(value == null ? -1 : value.Length);
            if (value != null) base.Write(value);
        }

        /// <summary>
        /// Count, then each element with its own type, so a list of a base type keeps its
        /// subclasses. Null is allowed.
        /// </summary>
        public void Write<T>(IList<T> list)
        {
            // Each element goes through WriteObject with its own tag and type, and the cycle rule
            // applies to each one.
            base.Write(list == null ? -1 : list.Count);
            if (list == null) return;
            foreach (T item in list)
                WriteObject(item);
        }

        /// <summary>
        /// Writes null, strings, StringBuilders, primitives, enums, byte arrays, images, types,
        /// ISerializable objects (the entries their GetObjectData adds), arrays and lists, and
        /// [Serializable] objects (their fields); anything else throws SerializationException.
        /// </summary>
        public void WriteObject(object obj)
        {
            if (obj == null)
            {
                // Null has its own tag, so the later branches never see null.
                WriteTag(SerializationTag.Null);
                return;
            }

            Type t = obj.GetType();
            // byte[] is tested before the composite branch, so it is written as raw bytes instead
            // of as an Array of tagged bytes.
            if (obj is string)
            {
                WriteTag(SerializationTag.String);
                // base.Write, without the null flag, because null was handled above.
                base.Write((string)obj);
            }
            else if (obj is StringBuilder)
            {
                WriteTag(SerializationTag.StringBuilder);
                base.Write(obj.ToString());
            }
            else if (t.IsEnum)
            {
                WriteTag(SerializationTag.Enum);
                base.Write(SerializationTypes.NameOf(t));
                // The value is widened to Int64; an enum based on ulong with a value above
                // long.MaxValue makes Convert.ToInt64 throw OverflowException.
                base.Write(Convert.ToInt64(obj));
            }
            else if (t.IsPrimitive || obj is decimal || obj is DateTime)
            {
                WriteTag(SerializationTag.Primitive);
                WritePrimitive(obj);
            }
            else if (obj is byte[])
            {
                WriteTag(SerializationTag.ByteArray);
                WriteByteArray((byte[])obj);
            }
            else if (obj is Type)
            {
                WriteTag(SerializationTag.Type);
                base.Write(SerializationTypes.NameOf((Type)obj));
            }
            else if (obj is Image)
            {
                WriteTag(SerializationTag.Image);
                using (MemoryStream ms = new MemoryStream())
                {
                    ((Image)obj).Save(ms, ImageFormat.Png);
                    WriteByteArray(ms.ToArray());
                }
            }
            else
            {
                // Created lazily because a [ThreadStatic] field initializer would run only on the
                // first thread; each thread gets its own set.
                if (m_inCorso == null) m_inCorso = new HashSet<object>(new ReferenceComparer());
                // Value types are skipped because each boxing yields a new object, so identity
                // cannot reveal a cycle. Only objects on the current nesting path count, so an
                // object reached twice in separate branches is written twice.
                if (!t.IsValueType && m_inCorso.Contains(obj))
                {
                    WriteTag(SerializationTag.Null);
                    return;
                }
                m_inCorso.Add(obj);
                try
                {
                    WriteComposite(obj, t);
                }
                finally
                {
                    // In finally so a write that throws does not leave the object marked for later
                    // writes on this thread.
                    m_inCorso.Remove(obj);
                }
            }
        }

        private void WriteComposite(object obj, Type t)
        {
            if (obj is Array)
            {
                Array a = (Array)obj;
                // Only one-dimensional arrays; the element type name, length and each tagged
                // element follow.
                if (a.Rank != 1) throw new SerializationException("Solo vettori monodimensionali: " + t);
                WriteTag(SerializationTag.Array);
                base.Write(SerializationTypes.NameOf(t.GetElementType()));
                base.Write(a.Length);
                foreach (object o in a)
                    WriteObject(o);
            }
            else if (obj is IList && !(obj is ISerializable))
            {
                // An IList that is also ISerializable goes to the ISerializable branch instead;
                // the concrete type name lets the reader build the same list type.
                IList l = (IList)obj;
                WriteTag(SerializationTag.List);
                base.Write(SerializationTypes.NameOf(t));
                base.Write(l.Count);
                foreach (object o in l)
                    WriteObject(o);
            }
            else if (obj is ISerializable)
            {
                // GetObjectData fills a fresh info for t, and its entries are what the object's
                // deserialization constructor will read.
                SerializationInfo info = new SerializationInfo(t, new FormatterConverter());
                ((ISerializable)obj).GetObjectData(info, new StreamingContext(StreamingContextStates.All));
                WriteTag(SerializationTag.Serializable);
                // GetObjectData may name another type to build (SetType)
                base.Write(info.FullTypeName + ", " + info.AssemblyName);
                // Entry count, then name and tagged value per entry, matching ReadSerializable.
                base.Write(info.MemberCount);
                foreach (SerializationEntry e in info)
                {
                    base.Write(e.Name);
                    WriteObject(e.Value);
                }
            }
            else if (t.IsSerializable)
            {
                // Fields tag: type name, field count, then key and tagged value for each field
                // SerializationTypes.Fields returns.
                List<FieldInfo> fields = SerializationTypes.Fields(t);
                WriteTag(SerializationTag.Fields);
                base.Write(SerializationTypes.NameOf(t));
                base.Write(fields.Count);
                foreach (FieldInfo f in fields)
                {
                    base.Write(SerializationTypes.FieldKey(f));
                    WriteObject(f.GetValue(obj));
                }
            }
            else
            {
                // Reached by a class that is neither an array, list, ISerializable nor
                // [Serializable].
                throw new SerializationException("Tipo non serializzabile: " + t.FullName);
            }
        }

        private void WritePrimitive(object obj)
        {
            // The boxed value's TypeCode chooses both the tag byte and the write.
            TypeCode tc = Type.GetTypeCode(obj.GetType());
            if (tc == TypeCode.Object)
            {
                // IntPtr, UIntPtr
                throw new SerializationException("Tipo non serializzabile: " + obj.GetType().FullName);
            }
            base.Write((byte)tc);
            switch (tc)
            {
                case TypeCode.Boolean: base.Write((bool)obj); break;
                // Char is written as a four-byte int, which the reader narrows back.
                case TypeCode.Char: base.Write((int)(char)obj); break;
                case TypeCode.SByte: base.Write((sbyte)obj); break;
                case TypeCode.Byte: base.Write((byte)obj); break;
                case TypeCode.Int16: base.Write((short)obj); break;
                case TypeCode.UInt16: base.Write((ushort)obj); break;
                case TypeCode.Int32: base.Write((int)obj); break;
                case TypeCode.UInt32: base.Write((uint)obj); break;
                case TypeCode.Int64: base.Write((long)obj); break;
                case TypeCode.UInt64: base.Write((ulong)obj); break;
                case TypeCode.Single: base.Write((float)obj); break;
                case TypeCode.Double: base.Write((double)obj); break;
                case TypeCode.Decimal: base.Write((decimal)obj); break;
                case TypeCode.DateTime: base.Write(((DateTime)obj).ToBinary()); break;
            }
        }

        private void WriteTag(SerializationTag tag)
        {
            // One byte per tag, the enum's byte value.
            base.Write((byte)tag);
        }
    }
}
