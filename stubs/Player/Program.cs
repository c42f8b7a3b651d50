// The host's start: `dotnet run --project stubs/Player [-- SCENE]` starts the server stand-in and the first
// scene, then reads the commands of Host.Command from stdin until `quit` or the end of input.
using System;

namespace Player
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            Console.OutputEncoding = System.Text.Encoding.UTF8;
            Host.Start(args.Length > 0 ? args[0] : Host.FirstScene);
            string line;
            while (!Host.Quit && (line = Console.ReadLine()) != null) Host.Command(line);
            Host.Stop();
        }
    }
}
