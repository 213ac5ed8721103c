// The start: `dotnet run --project stubs/Player` loads "Title" and reads commands, one a line,
// from standard input (see README.md). PlayerPrefs are kept in $PLAYERPREFS, else ./PlayerPrefs.txt.
using System;
using System.IO;

namespace Player
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            string prefs = Environment.GetEnvironmentVariable("PLAYERPREFS");
            var session = new Session(Session.FindRoot(), Console.Out, string.IsNullOrEmpty(prefs) ? Path.GetFullPath("PlayerPrefs.txt") : prefs);
            session.Start();
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                if (Console.IsInputRedirected) Console.WriteLine("> " + line);
                if (!session.Command(line)) break;
            }
            return 0;
        }
    }
}
