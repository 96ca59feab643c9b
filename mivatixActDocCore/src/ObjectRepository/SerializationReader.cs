/*
 * Reads back the byte layout that SerializationWriter produces. GetReader takes the version and
 * the byte block from the two SerializationInfo entries that AddToInfo stored and wraps the block
 * in a read-only stream; the owner's constructor then reads its fields in the same order its
 * GetObjectData wrote them. ReadObject reads a one-byte tag and rebuilds strings, primitives,
 * enums, byte arrays, images, types, arrays, lists, ISerializable objects and field-by-field
 * objects, recursing for nested values. Type names go through SerializationTypes.Resolve, and both
 * object paths end in Completa, which runs deserialization callbacks and object-reference
 * substitution.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using System.Text;

namespace DMSoft.ObjectRepository.Interf
{
    /// <summary>
    /// Reads, in a (SerializationInfo, StreamingContext) constructor, what SerializationWriter
    /// wrote in GetObjectData.
    /// </summary>
    public class SerializationReader : BinaryReader
    {
        /// <summary>
        /// UTF8 matches the writer's encoding; a different encoding would decode the
        /// length-prefixed strings into other characters.
        /// </summary>
        private SerializationReader(Stream stream)
            : base(stream, Encoding.UTF8)
        {
        }

        /// <summary>
        /// version: the Version the owner had when it was written.
        /// </summary>
        public static SerializationReader GetReader(SerializationInfo info, object owner, out int version)
        {
            // The version is the owner's Version at write time, so a constructor such as
            // CBinItem's can pick which fields to read; a missing entry makes GetInt32 throw
            // SerializationException.
            version = info.GetInt32(SerializationTypes.VersionKey);
            byte[] data = (byte[])info.GetValue(SerializationTypes.DataKey, typeof(byte[]));
            // The returned reader owns this stream, and disposing the reader closes it.
            return new SerializationReader(new MemoryStream(data, false));
        }

        /// <summary>
        /// Counterpart of SerializationWriter.ObjectToBytes: reads exactly one tagged value from
        /// the start of data, and any bytes after it are ignored.
        /// </summary>
        public static object BytesToObject(byte[] data)
        {
            using (SerializationReader r = new SerializationReader(new MemoryStream(data, false)))
            {
                return r.ReadObject();
            }
        }

        /// <summary>
        /// A bool flag comes first: false gives null, true is followed by the string, matching the
        /// writer's Write(string) override. Calls inside ReadObject use base.ReadString instead,
        /// because tagged strings carry no flag.
        /// </summary>
        public override string ReadString()
        {
            return base.ReadBoolean() ? base.ReadString() : null;
        }

        /// <summary>
        /// Same flag scheme as strings: bytes 00 give null, 01 00 give false, 01 01 give true.
        /// </summary>
        public bool? ReadNullableBool()
        {
            if (!base.ReadBoolean()) return null;
            return base.ReadBoolean();
        }

        /// <summary>
        /// The Int64 comes from DateTime.ToBinary, so FromBinary restores the Kind as well as the
        /// ticks.
        /// </summary>
        public DateTime? ReadNullableDateTime()
        {
            if (!base.ReadBoolean()) return null;
            return DateTime.FromBinary(base.ReadInt64());
        }

        public byte[] ReadByteArray()
        {
            // A length of -1 (any negative) means null, while 0 gives an empty array; ReadBytes
            // returns fewer bytes if the stream ends early.
            int len = base.ReadInt32();
            return len < 0 ? null : base.ReadBytes(len);
        }

        /// <summary>
        /// Counterpart of the writer's Write&lt;T&gt;(IList&lt;T&gt;): a count, then one tagged
        /// value per element, each cast to T, so an element of an unrelated type throws
        /// InvalidCastException.
        /// </summary>
        public List<T> ReadList<T>()
        {
            int count = base.ReadInt32();
            if (count < 0) return null;
            List<T> res = new List<T>(count);
            for (int i = 0; i < count; i++)
                res.Add((T)ReadObject());
            return res;
        }

        public object ReadObject()
        {
            // The tag byte must be read first; every case then reads exactly the payload the
            // writer put after that tag, in the same order, and an unknown byte throws.
            SerializationTag tag = (SerializationTag)base.ReadByte();
            switch (tag)
            {
                case SerializationTag.Null:
                    return null;
                case SerializationTag.String:
                    // base.ReadString, not the override, because WriteObject writes tagged strings
                    // without the null flag; null has its own tag.
                    return base.ReadString();
                case SerializationTag.StringBuilder:
                    return new StringBuilder(base.ReadString());
                case SerializationTag.Enum:
                    {
                        Type t = SerializationTypes.Resolve(base.ReadString());
                        // The value was written as Int64; Enum.ToObject converts it back to the
                        // enum's underlying type.
                        return Enum.ToObject(t, base.ReadInt64());
                    }
                case SerializationTag.Primitive:
                    return ReadPrimitive();
                case SerializationTag.ByteArray:
                    return ReadByteArray();
                case SerializationTag.Type:
                    return SerializationTypes.Resolve(base.ReadString());
                case SerializationTag.Image:
                    // The bytes are the PNG the writer saved, so the result is always a Bitmap
                    // whatever Image subclass was written.
                    using (MemoryStream ms = new MemoryStream(ReadByteArray()))
                    using (Image img = Image.FromStream(ms))
                    {
                        // a copy, so the stream can be closed
                        return new Bitmap(img);
                    }
                case SerializationTag.Array:
                    {
                        // The element type is resolved first so CreateInstance builds a typed
                        // array; SetValue then throws if a read element does not fit that type.
                        Type elemType = SerializationTypes.Resolve(base.ReadString());
                        Array a = Array.CreateInstance(elemType, base.ReadInt32());
                        for (int i = 0; i < a.Length; i++)
                            a.SetValue(ReadObject(), i);
                        return a;
                    }
                case SerializationTag.List:
                    {
                        Type t = SerializationTypes.Resolve(base.ReadString());
                        int count = base.ReadInt32();
                        // The list's own type is built with its parameterless constructor, public
                        // or not, and elements are added in written order through IList.Add.
                        IList l = (IList)Activator.CreateInstance(t, true);
                        for (int i = 0; i < count; i++)
                            l.Add(ReadObject());
                        return l;
                    }
                case SerializationTag.Serializable:
                    return ReadSerializable();
                case SerializationTag.Fields:
                    return ReadFields();
                default:
                    throw new SerializationException("Dati non validi.");
            }
        }

        private object ReadSerializable()
        {
            // Type name and entry count come first, then name/value pairs, rebuilding the
            // SerializationInfo the object's GetObjectData filled.
            Type t = SerializationTypes.Resolve(base.ReadString());
            int count = base.ReadInt32();
            SerializationInfo info = new SerializationInfo(t, new FormatterConverter());
            for (int i = 0; i < count; i++)
            {
                string name = base.ReadString();
                object value = ReadObject();
                // Each value is added with its runtime type so the constructor's GetValue can
                // convert it; null is added as object.
                info.AddValue(name, value, value == null ? typeof(object) : value.GetType());
            }

            StreamingContext ctxt = new StreamingContext(StreamingContextStates.All);
            // The deserialization constructor is looked up public or non-public; without it
            // reading cannot go on and SerializationException is thrown.
            ConstructorInfo ci = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null,
                new Type[] { typeof(SerializationInfo), typeof(StreamingContext) }, null);
            if (ci == null)
                throw new SerializationException("Manca il costruttore (SerializationInfo, StreamingContext) di " + t.FullName);

            object obj;
            try
            {
                // Exceptions from the constructor arrive wrapped in TargetInvocationException;
                // they are rethrown as SerializationException carrying the inner message and
                // exception.
                obj = ci.Invoke(new object[] { info, ctxt });
            }
            catch (TargetInvocationException ex)
            {
                throw new SerializationException("Errore nella lettura di " + t.FullName + ": " + ex.InnerException.Message, ex.InnerException);
            }
            // Callbacks and substitution happen only after the constructor has read everything.
            return Completa(obj, ctxt);
        }

        private object ReadFields()
        {
            Type t = SerializationTypes.Resolve(base.ReadString());
            int count = base.ReadInt32();
            // No constructor runs, so field initializers are skipped too: fields absent from the
            // stream keep zero or null.
            object obj = FormatterServices.GetUninitializedObject(t);
            Dictionary<string, FieldInfo> fields = new Dictionary<string, FieldInfo>();
            // Keys include the declaring type, so a field m_x in both a base A and a derived B
            // stays apart as "A:m_x" and "B:m_x".
            foreach (FieldInfo f in SerializationTypes.Fields(t))
                fields[SerializationTypes.FieldKey(f)] = f;
            for (int i = 0; i < count; i++)
            {
                string key = base.ReadString();
                object value = ReadObject();
                FieldInfo f;
                // fields no longer in the class are skipped
                if (fields.TryGetValue(key, out f))
                    f.SetValue(obj, value);
            }
            // Same completion as the ISerializable path.
            return Completa(obj, new StreamingContext(StreamingContextStates.All));
        }

        private static object Completa(object obj, StreamingContext ctxt)
        {
            // OnDeserialization runs before GetRealObject, and the callback gets a null sender.
            if (obj is IDeserializationCallback)
                ((IDeserializationCallback)obj).OnDeserialization(null);
            if (obj is IObjectReference)
                obj = ((IObjectReference)obj).GetRealObject(ctxt);
            return obj;
        }

        private object ReadPrimitive()
        {
            // The TypeCode byte chooses the read; each case reads the same width the writer used
            // for that code.
            TypeCode tc = (TypeCode)base.ReadByte();
            switch (tc)
            {
                case TypeCode.Boolean: return base.ReadBoolean();
                // Char was written as a four-byte Int32, so it is read as Int32 and narrowed.
                case TypeCode.Char: return (char)base.ReadInt32();
                case TypeCode.SByte: return base.ReadSByte();
                case TypeCode.Byte: return base.ReadByte();
                case TypeCode.Int16: return base.ReadInt16();
                case TypeCode.UInt16: return base.ReadUInt16();
                case TypeCode.Int32: return base.ReadInt32();
                case TypeCode.UInt32: return base.ReadUInt32();
                case TypeCode.Int64: return base.ReadInt64();
                case TypeCode.UInt64: return base.ReadUInt64();
                case TypeCode.Single: return base.ReadSingle();
                case TypeCode.Double: return base.ReadDouble();
                case TypeCode.Decimal: return base.ReadDecimal();
                case TypeCode.DateTime: return DateTime.FromBinary(base.ReadInt64());
                // Any code outside this set, such as Object or Empty, means the data does not
                // match the format.
                default: throw new SerializationException("Dati non validi.");
            }
        }
    }
}
