// Stand-in for the Sfs2X client's Sfs2X.Logging namespace (the game only imports it).
namespace Sfs2X.Logging
{
    public enum LogLevel { }
}
