/*
 * Writes and reads a long as the 8 little-endian bytes BinaryWriter uses, and SizeOf returns that
 * fixed 8 for callers sizing send buffers.
 */
using System.IO;
using Ixvera.Proglibs.Ipc2;

namespace Ixvera.IFace.Accountsettings
{
    internal static class LongMarshaller
    {
        internal static int SizeOf(long value)
        {
            return 8;
        }

        internal static void Encode(BinaryWriter toSend, long value, ConnectionHandler ch)
        {
            toSend.Write(value);
        }

        internal static long Decode(BinaryReader data, ConnectionHandler ch)
        {
            return data.ReadInt64();
        }
    }
}
