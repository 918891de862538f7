// Stand-in for the Priritia Desktop Search program, which does not exist here: it appends the
// command line that it is started with, each argument in double quotes, as one line to
// commands.log beside itself, and prints it.
using System;
using System.IO;

namespace Priritia.DesktopSearch
{
    internal static class Program
    {
        private static void Main(string[] args)
        {
            var commandLine = "\"" + String.Join("\" \"", args) + "\"";
            File.AppendAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "commands.log"), commandLine + Environment.NewLine);
            Console.WriteLine(commandLine);
        }
    }
}
