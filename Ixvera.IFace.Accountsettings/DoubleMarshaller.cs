/*
 * Writes and reads a double as the 8 little-endian IEEE 754 bytes BinaryWriter uses, and SizeOf
 * returns that fixed 8 for callers sizing send buffers.
 */
using System.IO;
using Ixvera.Proglibs.Ipc2;

namespace Ixvera.IFace.Accountsettings
{
    internal static class DoubleMarshaller
    {
        internal static int SizeOf(double value)
        {
            return 8;
        }

        internal static void Encode(BinaryWriter toSend, double value, ConnectionHandler ch)
        {
            toSend.Write(value);
        }

        internal static double Decode(BinaryReader data, ConnectionHandler ch)
        {
            return data.ReadDouble();
        }
    }
}
