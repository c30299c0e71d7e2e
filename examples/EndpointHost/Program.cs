// The start of the endpoint: registers a DummyDontUse server, whose object stands in for the module
// that owns it, and serves AccountsettingsBinaryEndpoint on ws://127.0.0.1:PORT/accountsettings/
// through the System.Web stand-in's loopback server until Ctrl+C.
using System;
using System.Threading;
using System.Web;
using Ixvera.IFace.Accountsettings;

namespace EndpointHost
{
    class PrintingDummyDontUse : IDummyDontUse
    {
        public void DummyDontUse()
        {
            Console.WriteLine("server: DummyDontUse() called");
        }
    }

    static class Program
    {
        static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 8080;
            var stopped = new ManualResetEvent(false);
            Console.CancelKeyPress += (sender, e) => { e.Cancel = true; stopped.Set(); };

            DummyDontUseConnector.RegisterServer(new PrintingDummyDontUse());
            using (new LoopbackServer("http://127.0.0.1:" + port + "/accountsettings/", () => new AccountsettingsBinaryEndpoint()))
            {
                Console.WriteLine("serving ws://127.0.0.1:" + port + "/accountsettings/ (Ctrl+C stops)");
                stopped.WaitOne();
                DummyDontUseConnector.UnregisterServer();
            }
        }
    }
}
