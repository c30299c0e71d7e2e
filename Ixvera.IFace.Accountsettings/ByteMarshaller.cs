/*
 * Writes and reads a single byte through BinaryWriter and BinaryReader, and SizeOf reports the
 * fixed size of 1 that callers add up when sizing send buffers.
 */
using System.IO;
using Ixvera.Proglibs.Ipc2;

namespace Ixvera.IFace.Accountsettings
{
    internal static class ByteMarshaller
    {
        internal static int SizeOf(byte value)
        {
            return 1;
        }

        internal static void Encode(BinaryWriter toSend, byte value, ConnectionHandler ch)
        {
            toSend.Write(value);
        }

        internal static byte Decode(BinaryReader data, ConnectionHandler ch)
        {
            return data.ReadByte();
        }
    }
}
