/*
 * Writes and reads an int as the 4 little-endian bytes BinaryWriter uses, and SizeOf returns that
 * fixed 4 for callers sizing send buffers.
 */
using System.IO;
using Ixvera.Proglibs.Ipc2;

namespace Ixvera.IFace.Accountsettings
{
    internal static class IntMarshaller
    {
        internal static int SizeOf(int value)
        {
            return 4;
        }

        internal static void Encode(BinaryWriter toSend, int value, ConnectionHandler ch)
        {
            toSend.Write(value);
        }

        internal static int Decode(BinaryReader data, ConnectionHandler ch)
        {
            return data.ReadInt32();
        }
    }
}
