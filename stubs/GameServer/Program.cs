// Stand-in for the game's server (not the real one), run from the command line:
//   dotnet run --project stubs/GameServer -- [--sfs-port N] [--http-port N] [--round SECONDS] [--version V]
//                                            [--accounts PATH] [--bulletin TEXT] [--verbose]
// It listens on 127.0.0.1 only and runs until killed. Point the client's http_proxy at the HTTP port.
using System;
using System.Globalization;
using System.Threading;

namespace GameServer
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            var s = new ServerSettings();
            for (int i = 0; i < args.Length; i++)
            {
                string next = i + 1 < args.Length ? args[i + 1] : null;
                switch (args[i])
                {
                    case "--sfs-port": s.SfsPort = int.Parse(next, CultureInfo.InvariantCulture); i++; break;
                    case "--http-port": s.HttpPort = int.Parse(next, CultureInfo.InvariantCulture); i++; break;
                    case "--round": s.RoundSeconds = int.Parse(next, CultureInfo.InvariantCulture); i++; break;
                    case "--version": s.Version = next; i++; break;
                    case "--accounts": s.AccountsFile = next; i++; break;
                    case "--bulletin": s.Bulletin = next; i++; break;
                    case "--verbose": s.Verbose = true; break;
                    default:
                        Console.Error.WriteLine("unknown option " + args[i]);
                        return 2;
                }
            }
            using (Server server = Server.Start(s))
            {
                Console.WriteLine("game server stand-in: sfs 127.0.0.1:" + server.SfsPort + ", http 127.0.0.1:" + server.HttpPort +
                                  ", round " + s.RoundSeconds + " s, version " + s.Version);
                Thread.Sleep(Timeout.Infinite);
            }
            return 0;
        }
    }
}
