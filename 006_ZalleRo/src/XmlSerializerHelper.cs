using System.IO;
using System.Xml.Serialization;

namespace ZalleRo
{
    /// <summary>
    /// Reads an object of type T from the bytes of its XML file.
    /// </summary>
    public class XmlSerializerHelper<T>
    {
        public T BytesToObject(byte[] bytes)
        {
            using (var stream = new MemoryStream(bytes))
            {
                return (T)new XmlSerializer(typeof(T)).Deserialize(stream);
            }
        }
    }
}
