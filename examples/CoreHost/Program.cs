// examples/CoreHost: starts the v2 core (Zenriria.Core.App) on the console stand-in of a phone and reads
// commands from standard input (see the README: screen, run, set, dialog, back, open, push, quit).
using System;

namespace CoreHost
{
    public static class Program
    {
        public static void Main()
        {
            var host = new Host();
            host.Start();
            Console.Write(host.Screen());
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                Console.WriteLine($"> {line}");
                if (!host.Execute(line))
                    break;
                if (!line.StartsWith("screen"))
                    Console.Write(host.Screen());
            }
        }
    }
}
