using System.IO;
using System.Text;

namespace LuaFramework
{
    /// <summary>
    /// The body of a socket message: strings are a big-endian ushort byte count, then UTF-8.
    /// </summary>
    public class ByteBuffer
    {
        readonly BinaryReader reader;

        public ByteBuffer(byte[] data)
        {
            reader = new BinaryReader(new MemoryStream(data));
        }

        public string ReadString()
        {
            int len = Converter.GetBigEndian(reader.ReadUInt16());
            return Encoding.UTF8.GetString(reader.ReadBytes(len));
        }
    }
}
