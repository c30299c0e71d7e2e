/*
 * Writes a string as a 4-byte byte count followed by its UTF-8 bytes, and reads that format back.
 */
using System.IO;
using System.Text;
using Ixvera.Proglibs.Ipc2;

namespace Ixvera.IFace.Accountsettings
{
    internal static class StringMarshaller
    {
        internal static int SizeOf(string value)
        {
            // Counts UTF-8 bytes rather than characters, so "é" takes 4 + 2 = 6 bytes.
            return 4 + Encoding.UTF8.GetByteCount(value);
        }

        internal static void Encode(BinaryWriter toSend, string value, ConnectionHandler ch)
        {
            var strVal = Encoding.UTF8.GetBytes(value);
            toSend.Write(strVal.Length);
            toSend.Write(strVal);
        }

        internal static string Decode(BinaryReader data, ConnectionHandler ch)
        {
            int count = data.ReadInt32();
            if (count < 0)
            {
                throw new InvalidDataException("Invalid string length: " + count);
            }
            // When the stream can seek, a length longer than the remaining bytes is rejected here;
            // otherwise ReadBytes returns only the bytes that are left.
            if (data.BaseStream.CanSeek && count > data.BaseStream.Length - data.BaseStream.Position)
            {
                throw new EndOfStreamException("String length exceeds remaining data: " + count);
            }
            var strVal = data.ReadBytes(count);
            return Encoding.UTF8.GetString(strVal);
        }
    }
}
