/*
 * Converts an IDummyDontUse reference to and from a 4-byte object id on the wire. Which side of
 * the connection this runs on decides what the id means. A client sends the stub id its proxy
 * stands for and turns ids it receives into cached proxies. A server registers the local object as
 * a stub to obtain an id and maps received ids back to that stub's instance.
 */
using System.IO;

namespace Ixvera.IFace.Accountsettings
{
// Generated
using Dus = Ixvera.Proglibs.Dus.Dus;
using ByteStream = Ixvera.Proglibs.Ipc2.ByteStream;
using ConnectionHandler = Ixvera.Proglibs.Ipc2.ConnectionHandler;
using IProxy = Ixvera.Proglibs.Ipc2.IProxy;
using IServer = Ixvera.Proglibs.Ipc2.IServer;
using IStub = Ixvera.Proglibs.Ipc2.IStub;

public static class DummyDontUseMarshaller
{
    public static int SizeOf(IDummyDontUse value)
    {
        return 4;
    }

    public static void Encode(BinaryWriter toSend, IDummyDontUse dummyDontUse, ConnectionHandler ch)
    {
        if (!ch.IsServer)
        {
            // On the client side the value must be a DummyDontUseProxy, so passing a local
            // implementation here throws InvalidCastException.
            DummyDontUseProxy proxy = (DummyDontUseProxy)dummyDontUse;
            toSend.Write(proxy.StubId);
            return;
        }
        DummyDontUseStub stub = (DummyDontUseStub)ch.GetOrCreateStub(dummyDontUse, typeof(IDummyDontUse), (int id) => {  return new DummyDontUseStub(dummyDontUse, id, ch); }
        );
        toSend.Write(stub.Id);
    }

    public static IDummyDontUse Decode(BinaryReader data, ConnectionHandler ch)
    {
        IDummyDontUse retVal = null;
        int id = data.ReadInt32();
        
        if (!ch.IsServer)
        {
            retVal = (IDummyDontUse)ch.GetOrCreateProxy(id,  () => { return new DummyDontUseProxy(id, ch); } );                
        }
        else
        {
            retVal = (IDummyDontUse)ch.GetStub(id).Instance;
        }
        
        return retVal;
    }
}
} // Ixvera.IFace.Accountsettings
