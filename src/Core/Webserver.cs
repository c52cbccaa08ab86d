/*
 * Serves HTTP requests by looking up the URL path, without its leading slash, among registered
 * handler factories. StartListening starts the listener, then the configured number of background
 * threads, each blocking on GetContext while the listener is listening. Each request is optionally
 * filtered by remote address and passed to a handler. Its status, content type and UTF-8 body are
 * then copied to the client. After Dispose closes the listener, a pending GetContext throws, the
 * exception is caught, and the loop ends.
 */
using EmbeddedWebserver.Core.Handlers.Interfaces;
using System.IO.Enumeration;
using System.Net;
using System.Text;

namespace EmbeddedWebserver.Core;

public class Webserver(Configuration.EmbeddedWebapplicationConfiguration pConfiguration) : IDisposable
{
    private HttpListener _listener = new();
    private Dictionary<string, Func<IHandler>> _handlers = new();

    /// <summary>
    /// A new instance is created per request, so the type needs a public parameterless constructor.
    /// </summary>
    public void RegisterHandler(string pName, Type pType) => _handlers[pName] = () => (IHandler)Activator.CreateInstance(pType);

    /// <summary>
    /// The one instance is shared by all worker threads at once.
    /// </summary>
    public void RegisterThreadSafeHandler(string pName, IHandler pHandler) => _handlers[pName] = () => pHandler;

    public void StartListening()
    {
        _listener.Prefixes.Add($"http://*:{pConfiguration.Port}/");
        _listener.Start();
        for (var i = 0; i < pConfiguration.MaxWorkerThreadCount; i++)
        {
            new Thread(Work) { IsBackground = true }.Start();
        }
    }

    private void Work()
    {
        while (_listener.IsListening)
        {
            try
            {
                var received = _listener.GetContext();
                var context = new HttpContext { Method = received.Request.HttpMethod };
                var response = context.Response;
                // The mask uses * and ? wildcards; for example, 192.168.* allows 192.168.1.5.
                var allowed = !pConfiguration.RequestFilterModuleEnabled || FileSystemName.MatchesSimpleExpression(
                    pConfiguration.RequestFilterModuleAllowMask, received.Request.RemoteEndPoint.Address.ToString());
                // A path of /status looks up the key status.
                if (allowed && _handlers.TryGetValue(received.Request.Url.AbsolutePath[1..], out var handler))
                {
                    handler().ProcessRequest(context);
                }
                else
                {
                    response.StatusCode = allowed ? 404 : 403;
                }
                received.Response.StatusCode = response.StatusCode;
                received.Response.ContentType = response.ContentType;
                received.Response.Close(Encoding.UTF8.GetBytes(response.ResponseBody), false);
            }
            catch
            {
            }
        }
    }

    public void Dispose() => _listener.Close();
}
