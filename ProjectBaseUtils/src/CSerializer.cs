using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace ProjectBase.Utils
{
    /// <summary>
    /// XML form of an object (XmlSerializer: public read/write properties and fields).
    /// </summary>
    public static class CSerializer
    {
        public static string Serialize(object obj)
        {
            return Serialize(obj, new Type[0]);
        }

        /// <summary>
        /// extraTypes: types that may appear where the declared type is a base class or object.
        /// Null gives null.
        /// </summary>
        public static string Serialize(object obj, params Type[] extraTypes)
        {
            if (obj == null) return null;
            XmlSerializer ser = new XmlSerializer(obj.GetType(), extraTypes ?? new Type[0]);
            using (StringWriter sw = new StringWriter())
            {
                ser.Serialize(sw, obj);
                return sw.ToString();
            }
        }

        public static T Deserialize<T>(string xml)
        {
            XmlSerializer ser = new XmlSerializer(typeof(T));
            using (StringReader sr = new StringReader(xml))
            {
                return (T)ser.Deserialize(sr);
            }
        }
    }
}
