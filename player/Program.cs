// The start: what the Unity player does when the game is launched, headless, with typed input.
using System;
using System.Collections.Concurrent;
using System.Globalization;
using System.Threading;

namespace Player
{
    /// <summary>
    /// Main reads its options, starts the shell, then alternates between running typed commands and
    /// advancing one frame until the shell quits or standard input ends. It returns 0 on a normal
    /// exit or after help, and 2 on any unknown argument.
    /// </summary>
    public static class Program
    {
        const string Usage = "usage: Player [--sfs-host H] [--sfs-port P] [--prefs FILE] [--log FILE|-] [--http-proxy URL] [--fps N]\n" +
            "commands (one a line on standard input): click <path> | rclick <path> | hover <path> | type <path> <text> |\n" +
            "  key <KeyCode>[+<KeyCode>...] | wait <seconds> | show | quit   (<path>: an active object's name or a/b path; quote names with spaces)";

        public static int Main(string[] args)
        {
            var settings = new PlayerSettings();
            for (int i = 0; i < args.Length; i++)
            {
                // value is the argument after the option, or null when the option comes last; each
                // option case steps i past the value it consumed.
                string value = i + 1 < args.Length ? args[i + 1] : null;
                switch (args[i])
                {
                    case "--sfs-host": settings.SfsHost = value; i++; break;
                    // Both numeric options are parsed with the invariant culture, so the same
                    // digits are read the same way on any machine.
                    case "--sfs-port": settings.SfsPort = int.Parse(value, CultureInfo.InvariantCulture); i++; break;
                    case "--prefs": settings.PrefsPath = value; i++; break;
                    // A "-" is turned into a null LogPath rather than kept as a file name.
                    case "--log": settings.LogPath = value == "-" ? null : value; i++; break;
                    case "--http-proxy": settings.HttpProxy = value; i++; break;
                    case "--fps": settings.FrameRate = int.Parse(value, CultureInfo.InvariantCulture); i++; break;
                    case "--help":
                    case "-h":
                        Console.WriteLine(Usage);
                        return 0;
                    default:
                        Console.Error.WriteLine(Usage);
                        return 2;
                }
            }

            // Lines are read on their own thread; the main thread runs frames and the commands between them.
            var lines = new BlockingCollection<string>();
            // The reader thread only queues lines, and all commands run on the main thread between
            // frames. CompleteAdding at end of input lets IsCompleted become true once the queue
            // drains. IsBackground means a thread still blocked in ReadLine does not keep the
            // process alive after Main returns.
            var reader = new Thread(() =>
            {
                string line;
                while ((line = Console.In.ReadLine()) != null) lines.Add(line);
                lines.CompleteAdding();
            }) { IsBackground = true };

            using (var shell = new Shell(settings))
            {
                shell.Start();
                reader.Start();
                while (!shell.Quitting)
                {
                    string line;
                    // Every queued line runs before the next frame. Quitting is checked before
                    // each line, so lines queued after a quit are never executed.
                    while (!shell.Quitting && lines.TryTake(out line))
                    {
                        string output = shell.Execute(line);
                        // A command with empty output prints nothing. The flush after every
                        // command lets a process driving standard input see each reply at once.
                        if (output.Length > 0) Console.Out.WriteLine(output);
                        Console.Out.Flush();
                    }
                    // IsCompleted turns true only after input has ended and every line has been
                    // taken. At that point the loop exits without running another frame.
                    if (lines.IsCompleted || shell.Quitting) break;
                    // Each frame advances 1/FrameRate seconds: --fps 30 gives about 0.033 s. A
                    // rate of 0 or less is clamped to 1, giving a 1 s step.
                    shell.Run(1f / Math.Max(1, settings.FrameRate));
                }
            }
            return 0;
        }
    }
}
