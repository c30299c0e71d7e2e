// Stand-in for ASP.NET's System.Web hosting: IHttpHandler and HttpContext with the members the
// endpoint calls, and LoopbackServer, a small HttpListener server on this machine in the place of
// IIS. It gives each request a new handler and calls ProcessRequest, then runs the function of an
// accepted WebSocket request on the upgraded socket, or sends the status code.
using System;
using System.Net;
using System.Net.WebSockets;
using System.Threading.Tasks;

namespace System.Web
{
    public interface IHttpHandler
    {
        bool IsReusable { get; }
        void ProcessRequest(HttpContext context);
    }

    public class HttpResponse
    {
        public int StatusCode { get; set; }
    }

    public class HttpContext
    {
        internal Func<WebSocketContext, Task> WebSocketFunc;
        public bool IsWebSocketRequest { get; private set; }
        public HttpResponse Response { get; private set; }

        internal HttpContext(bool isWebSocketRequest)
        {
            IsWebSocketRequest = isWebSocketRequest;
            Response = new HttpResponse { StatusCode = 200 };
        }

        public void AcceptWebSocketRequest(Func<WebSocketContext, Task> userFunc)
        {
            WebSocketFunc = userFunc;
        }
    }

    public sealed class LoopbackServer : IDisposable
    {
        private readonly HttpListener mListener = new HttpListener();
        private readonly Func<IHttpHandler> mCreateHandler;

        /// <summary>
        /// Serves prefix, such as "http://127.0.0.1:8080/accountsettings/", until disposed.
        /// </summary>
        public LoopbackServer(string prefix, Func<IHttpHandler> createHandler)
        {
            mCreateHandler = createHandler;
            mListener.Prefixes.Add(prefix);
            mListener.Start();
            Task.Run(Serve);
        }

        private async Task Serve()
        {
            while (true)
            {
                HttpListenerContext listenerContext;
                try
                {
                    listenerContext = await mListener.GetContextAsync();
                }
                catch (Exception)
                {
                    return; // the listener was closed
                }
                _ = Task.Run(() => Handle(listenerContext));
            }
        }

        private async Task Handle(HttpListenerContext listenerContext)
        {
            var context = new HttpContext(listenerContext.Request.IsWebSocketRequest);
            WebSocketContext wsContext = null;
            try
            {
                mCreateHandler().ProcessRequest(context);
                if (context.WebSocketFunc == null)
                {
                    listenerContext.Response.StatusCode = context.Response.StatusCode;
                    listenerContext.Response.Close();
                    return;
                }
                wsContext = await listenerContext.AcceptWebSocketAsync(null);
                await context.WebSocketFunc(wsContext);
                wsContext.WebSocket.Dispose();
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("LoopbackServer: " + e.Message);
                // After the upgrade, the aborted socket's stream takes no more writes, so ending the
                // response closes the connection without writing the HTTP header into it again.
                wsContext?.WebSocket.Abort();
                listenerContext.Response.Abort();
            }
        }

        public void Dispose()
        {
            mListener.Close();
        }
    }
}
