/*
 * Starts an embedded web server on port 12000 with at most five worker threads, no directory
 * browsing and a request filter set to the 127.0.0.* mask. It then registers three handlers and
 * blocks forever. "hello" and "random" are registered by type, while "rnd" gets one shared
 * instance. Each handler is built for GET and sets a body: a greeting or a JSON object with a
 * random number.
 */
using EmbeddedWebserver.Core;
using EmbeddedWebserver.Core.Configuration;
using EmbeddedWebserver.Core.Handlers.Abstract;
using System.Threading;

namespace EmbeddedWebserver.Test
{
    public class Program
    {
        public static void Main()
        {
            var configuration = new EmbeddedWebapplicationConfiguration
            {
                Port = 12000,
                MaxWorkerThreadCount = 5,
                FileSystemHandlerEnableDirectoryBrowsing = false,
                RequestFilterModuleEnabled = true,
                RequestFilterModuleAllowMask = "127.0.0.*"
            };

            using (var server = new Webserver(configuration))
            {
                server.RegisterHandler("hello", typeof(TestHandler));
                server.RegisterHandler("random", typeof(RandomHandler));
                server.RegisterThreadSafeHandler("rnd", new RandomHandler());
                server.StartListening();
                // Sleeping forever keeps Main inside the using block, so the server is never
                // disposed while it listens.
                Thread.Sleep(Timeout.Infinite);
            }
        }
    }

    internal class TestHandler : HandlerBase
    {
        public TestHandler()
            : base(HttpMethods.Get)
        {
        }

        protected override void ProcessRequestWorker(HttpContext pContext)
        {
            pContext.Response.ResponseBody = "Hello world!";
        }
    }

    internal class RandomHandler : HandlerBase
    {
        /// <summary>
        /// Random.Shared is safe to use from several threads at once, so the single "rnd" instance
        /// can serve concurrent requests.
        /// </summary>
        private static System.Random _generator = System.Random.Shared;

        public RandomHandler()
            : base(HttpMethods.Get)
        {
        }

        protected override void ProcessRequestWorker(HttpContext pContext)
        {
            // A draw of 42 gives the body { "value": 42}.
            pContext.Response.ResponseBody = "{ \"value\": " + _generator.Next() + "}";
            pContext.Response.ContentType = "application/json";
        }
    }
}
