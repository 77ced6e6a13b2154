// Stand-in for Quest.Shared.Serialization (the maker's shared library): reading and writing objects as XML.
using System.IO;
using System.Xml.Serialization;

namespace Quest.Shared.Serialization
{
    public static class XmlSerializationExtensions
    {
        public static T FromXml<T>(this Stream stream)
        {
            return (T)new XmlSerializer(typeof(T)).Deserialize(stream);
        }

        public static T FromXml<T>(this FileInfo file)
        {
            using (var stream = file.OpenRead())
            {
                return stream.FromXml<T>();
            }
        }

        /// <summary>
        /// Writes the object to the file, replacing what it held.
        /// </summary>
        public static void ToXml<T>(this T value, FileInfo file)
        {
            using (var stream = file.Create())
            {
                new XmlSerializer(typeof(T)).Serialize(stream, value);
            }
            file.Refresh();
        }
    }
}
