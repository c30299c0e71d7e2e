/*
 * Offers static entry points for publishing an IDummyDontUse implementation as a server and for
 * connecting to one as a client, all routed through one shared connector instance. RegisterServer
 * gives the base class a factory that wraps the served object in a DummyDontUseStub for each id it
 * assigns. Connect opens a connection, sends a connect request, decodes the proxy returned in the
 * reply and checks the server's version string against the client's. Disconnect reaches the
 * connection through the proxy that Connect returned.
 */
using System.Collections.Generic;

namespace Ixvera.IFace.Accountsettings
{
// Generated
using Dus = Ixvera.Proglibs.Dus.Dus;
using ByteStream = Ixvera.Proglibs.Ipc2.ByteStream;
using ConnectionHandler = Ixvera.Proglibs.Ipc2.ConnectionHandler;
using Connector = Ixvera.Proglibs.Ipc2.Connector;
using IServer = Ixvera.Proglibs.Ipc2.IServer;
using IStub = Ixvera.Proglibs.Ipc2.IStub;

public class DummyDontUseConnector : Connector
{
    private const string CLIENT_VERSION = "1.0.0";
    /// <summary>
    /// Every static method works on this one instance, so registering, connecting and disconnecting
    /// all share its state.
    /// </summary>
    private static DummyDontUseConnector sInstance = new DummyDontUseConnector();
    
    public static void RegisterServer(IDummyDontUse instance)
    {
        RegisterServer(instance, false);
    }

    public static void RegisterServer(IDummyDontUse instance, bool allowRemote)
    {
        sInstance.SetProtocolChksum("58C443D1E96268812AFA3FAEC6FFAC7D");
        List<string> imports = new List<string>();
        imports.Add("accountsettings");
        // The factory receives the id and object the connector chooses and wraps them in a stub
        // bound to that connection handler.
        sInstance.RegisterServerImpl(Defines.ModuleName, allowRemote, typeof(IDummyDontUse), instance,  (int id, ConnectionHandler ch, object inst) => { return new DummyDontUseStub((IDummyDontUse)inst, id, ch); }, imports);
    }

    public static void UnregisterServer()
    {
        sInstance.UnregisterServerImpl();
    }

    public static IDummyDontUse Connect()
    {
        return Connect((string)null);
    }

    public static IDummyDontUse Connect(string host)
    {
        List<string> imports = new List<string>();
        imports.Add("accountsettings");
        var ch = sInstance.ConnectImpl(Defines.ModuleName, host, imports);
        
        // connect
        var toSend = ch.Allocate(9);
        // The 9-byte request uses the same layout as proxy calls: a 4-byte stub id, a 1-byte
        // module id and a 4-byte method id, with both ids set to 0 here.
        IntMarshaller.Encode(toSend.Writer, 0, ch);
        ByteMarshaller.Encode(toSend.Writer, 0, ch);
        IntMarshaller.Encode(toSend.Writer, (int)MethodId.DUMMYDONTUSE__CONNECT, ch);
        
        var data = ch.Send(toSend, true);
        // The reply holds the proxy's stub id first and then the server version string, in the
        // order DummyDontUseStub writes them for DUMMYDONTUSE__CONNECT.
        var retVal = DummyDontUseMarshaller.Decode(data.Reader, ch);
        
        // check version
        var version = StringMarshaller.Decode(data.Reader, ch);
        // The reply buffer is freed before the version check, so it is already released when the
        // assertion runs.
        ch.Free(data);
        Dus.Assert(version == CLIENT_VERSION, "Server version differs from client version (" + version + " != " + CLIENT_VERSION + ")", "C:\\agent03\\_work\\1\\b\\Release_x64\\interfaces\\InterMediates\\accountsettings.ifcodegen\\generated\\cs2\\accountsettings\\csharp2\\src\\IDummyDontUse.cs", 79, "Connect");
        
        return retVal;
    }

    public static void Disconnect(IDummyDontUse connectorProxy)
    {
        // Only an object that implements IProxy can be passed here, because the cast is how the
        // connection to close is found; any other object throws InvalidCastException.
        sInstance.DisconnectImpl(((Ixvera.Proglibs.Ipc2.IProxy)connectorProxy).GetConnectionHandler());
    }
}
} // Ixvera.IFace.Accountsettings
