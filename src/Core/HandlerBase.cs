/*
 * Base for single-method handlers: other methods get status 405 and never reach the worker.
 */
namespace EmbeddedWebserver.Core.Handlers.Abstract;

public abstract class HandlerBase(HttpMethods pMethod) : Interfaces.IHandler
{
    public void ProcessRequest(HttpContext pContext)
    {
        // The enum name Get becomes GET, because this ordinal comparison needs the uppercase
        // method name.
        if (pContext.Method == pMethod.ToString().ToUpperInvariant())
        {
            ProcessRequestWorker(pContext);
        }
        else
        {
            pContext.Response.StatusCode = 405;
        }
    }

    protected abstract void ProcessRequestWorker(HttpContext pContext);
}
