// Stands in for the program's update server: command-line entry.
//   mono UpdateServer.exe [port] [folder] [--make-sample folder]
using System;
using System.Globalization;
using System.Threading;

namespace UpdateServer
{
    public static class Program
    {
        private const string Usage =
            "usage: UpdateServer.exe [port] [folder] [--make-sample folder]\n" +
            "  port           TCP port on 127.0.0.1 (default 8088)\n" +
            "  folder         folder whose files are served (default: the current one)\n" +
            "  --make-sample  first writes update.json (dated now) and package.zip into the folder";

        public static int Main(string[] args)
        {
            var port = 8088;
            var folder = ".";
            var sample = false;
            try
            {
                for (var i = 0; i < args.Length; i++)
                {
                    switch (args[i])
                    {
                        case "--make-sample":
                            if (i + 1 >= args.Length)
                                throw new FormatException("a folder is missing after --make-sample");
                            folder = args[++i];
                            sample = true;
                            break;
                        case "-h":
                        case "--help": Console.WriteLine(Usage); return 0;
                        default:
                            int number;
                            if (int.TryParse(args[i], NumberStyles.None, CultureInfo.InvariantCulture, out number))
                                port = number;
                            else
                                folder = args[i];
                            break;
                    }
                }
                if (port < 1 || port > 65535)
                    throw new FormatException("port out of range");
            }
            catch (FormatException e)
            {
                Console.Error.WriteLine("bad arguments: " + e.Message);
                Console.Error.WriteLine(Usage);
                return 2;
            }

            if (sample)
            {
                var now = DateTime.Now;
                Sample.Make(folder, now.AddTicks(-(now.Ticks % TimeSpan.TicksPerSecond)));
            }
            var server = new FolderServer(folder) { Log = line => Console.WriteLine(line) };
            server.Start(port);
            Console.WriteLine("UpdateServer serving {0} at {1}", server.Folder, server.Url);
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }
}
