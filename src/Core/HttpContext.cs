/*
 * Request and response model handed to handlers; responses default to status 200 and an empty
 * body.
 */
namespace EmbeddedWebserver.Core;

public enum HttpMethods
{
    Get
}

public class HttpContext
{
    public string Method;
    public HttpResponse Response = new();
}

public class HttpResponse
{
    public int StatusCode = 200;
    public string ResponseBody = "";
    public string ContentType;
}
