/*
 * Serializes a list of Media as a 4-byte element count followed by each element in
 * MediaMarshaller's format, passing the connection handler and brokers on to every element.
 */
using System.IO;
using System.Collections.Generic;
using Ixvera.IFace.Accountsettings;

namespace Ixvera.IFace.Accountsettings
{
// Generated
using Dus = Ixvera.Proglibs.Dus.Dus;
using ByteStream = Ixvera.Proglibs.Ipc2.ByteStream;
using ConnectionHandler = Ixvera.Proglibs.Ipc2.ConnectionHandler;
using IProxy = Ixvera.Proglibs.Ipc2.IProxy;
using IServer = Ixvera.Proglibs.Ipc2.IServer;
using IStub = Ixvera.Proglibs.Ipc2.IStub;

public static class MediaListMarshaller
{
    public static int SizeOf(List<Media> value)
    {
        // Starts at 4 bytes for the count, so an empty list sizes to 4.
        int retVal = 4;
        foreach(var elem in value)
        {
            retVal += MediaMarshaller.SizeOf(elem);
        }
        return retVal;
    }

    public static void Encode(BinaryWriter toSend, List<Media> mediaList, ConnectionHandler ch, IInterfaceBrokers brokers)
    {
        // copy list to make sure we can't run into concurrent modifications of original list
        var list = new List<Media>(mediaList);
        // The count is taken from the copy, so it always matches the number of elements written in
        // the loop below.
        int size = list.Count;
        toSend.Write(size);
        foreach(var item in list)
        {
            MediaMarshaller.Encode(toSend, item, ch, brokers);
        }
    }

    public static List<Media> Decode(BinaryReader data, ConnectionHandler ch, IInterfaceBrokers brokers)
    {
        int elemCount = data.ReadInt32();
        // A negative count is rejected before anything is decoded, and a count of 0 yields an
        // empty list.
        if (elemCount < 0)
        {
            throw new InvalidDataException("Invalid element count: " + elemCount);
        }
        var retVal = new List<Media>();
        for(int i = 0; i < elemCount; ++i)
        {
            // Elements are read in wire order, so the decoded list keeps the sender's order.
            retVal.Add(MediaMarshaller.Decode(data, ch, brokers));
        }
        return retVal;
    }
}
} // Ixvera.IFace.Accountsettings
