/*
 * Plain settings; Webserver reads the port, worker count, and client address filter switch and
 * mask.
 */
namespace EmbeddedWebserver.Core.Configuration;

public class EmbeddedWebapplicationConfiguration
{
    public int Port;
    public int MaxWorkerThreadCount;
    public bool FileSystemHandlerEnableDirectoryBrowsing;
    public bool RequestFilterModuleEnabled;
    public string RequestFilterModuleAllowMask;
}
