/*
 * Handlers receive one context per request and write their result into its response.
 */
namespace EmbeddedWebserver.Core.Handlers.Interfaces;

public interface IHandler
{
    void ProcessRequest(HttpContext pContext);
}
