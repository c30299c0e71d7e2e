/*
 * Declares the single remote call of the accountsettings interface; DummyDontUseProxy implements
 * it on clients, and DummyDontUseStub forwards incoming calls to a server implementation.
 */
namespace Ixvera.IFace.Accountsettings
{
// Generated
using Dus = Ixvera.Proglibs.Dus.Dus;
using ByteStream = Ixvera.Proglibs.Ipc2.ByteStream;
using ConnectionHandler = Ixvera.Proglibs.Ipc2.ConnectionHandler;
using Connector = Ixvera.Proglibs.Ipc2.Connector;
using IServer = Ixvera.Proglibs.Ipc2.IServer;
using IStub = Ixvera.Proglibs.Ipc2.IStub;
using IProxy = Ixvera.Proglibs.Ipc2.IProxy;

public interface IDummyDontUse
{

    void DummyDontUse();
};
} // Ixvera.IFace.Accountsettings
