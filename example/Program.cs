// The host's part: a console program in place of the engine's player. Reads one command a line
// until the input ends, and prints the screen after each.
using System;

namespace Assets.Project.Scripts.Example
{
    public static class Program
    {
        public static void Main()
        {
            Host.Launch();
            Host.Wait(1f);
            Console.Write(Host.Screen());
            // The splash screen gives way to the main menu.
            Host.Wait(2f);
            Console.Write(Host.Screen());
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                if (line.Trim().Length == 0)
                {
                    continue;
                }
                Console.WriteLine("> " + line.Trim());
                bool known;
                try
                {
                    known = Host.Run(line);
                }
                catch (Exception exception) when (exception is ArgumentException || exception is FormatException)
                {
                    known = false;
                }
                if (!known)
                {
                    Console.WriteLine("Commands: tap <method>, wait <seconds>, swipe <items>, focus off, focus on");
                    continue;
                }
                Console.Write(Host.Screen());
            }
        }
    }
}
