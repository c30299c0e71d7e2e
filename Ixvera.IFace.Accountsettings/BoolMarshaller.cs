/*
 * Writes and reads a bool as one byte through BinaryWriter and BinaryReader, and SizeOf reports
 * that same fixed count so callers can size buffers before encoding.
 */
using System.IO;
using Ixvera.Proglibs.Ipc2;

namespace Ixvera.IFace.Accountsettings
{
    internal static class BoolMarshaller
    {
        internal static int SizeOf(bool value)
        {
            return 1;
        }

        internal static void Encode(BinaryWriter toSend, bool value, ConnectionHandler ch)
        {
            toSend.Write(value);
        }

        internal static bool Decode(BinaryReader data, ConnectionHandler ch)
        {
            return data.ReadBoolean();
        }
    }
}
