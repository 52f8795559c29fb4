// The start: boots the game headless in a save folder (the first argument, or the current folder) and reads
// one command a line from standard input until `quit` or the end of input.
using System;
using System.IO;

namespace Example
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            var folder = Path.GetFullPath(args.Length > 0 ? args[0] : ".");
            Directory.CreateDirectory(folder);
            Host.Boot(folder);
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                Console.WriteLine("> " + line);
                if (!Host.Execute(line, Console.WriteLine)) break;
            }
            Host.Quit();
        }
    }
}
