using System;
using System.IO;
using System.Text;

namespace GameHost
{
    /// <summary>
    /// dotnet run --project Host [-- --save DIR] [--resources DIR]
    /// (or the GAME_SAVE_DIR / GAME_RESOURCES_DIR environment settings).
    /// Reads commands from standard input, one a line, until `quit` or the end of input.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            string save = null;
            string resources = null;
            for (int i = 0; i < args.Length; i++)
            {
                if ((args[i] == "--save" || args[i] == "-s") && i + 1 < args.Length) save = args[++i];
                else if ((args[i] == "--resources" || args[i] == "-r") && i + 1 < args.Length) resources = args[++i];
                else if (args[i] == "--help" || args[i] == "-h")
                {
                    Console.WriteLine("usage: Host [--save DIR] [--resources DIR]");
                    Console.WriteLine("commands: click <object> [<method> [arg]] | wait <seconds> | show | quit");
                    return 0;
                }
            }
            Console.OutputEncoding = Encoding.UTF8;
            Game.Start(save, resources);
            string line;
            while (!Game.Quit && (line = Console.ReadLine()) != null)
            {
                Console.Out.Write(Game.Run(line));
                Console.Out.Flush();
            }
            return 0;
        }
    }
}
