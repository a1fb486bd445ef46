// Phone stand-in: starts the app and reads the user's commands from standard input, one a line.
using System;

namespace PhoneHost
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            var output = Console.Out;
            using var phone = new Phone(output);
            phone.Start();
            string line;
            while (phone.IsOn && (line = Console.In.ReadLine()) != null)
            {
                if (line.Trim().Length == 0 || line.TrimStart().StartsWith("#")) continue;
                phone.Run(line);
            }
            return 0;
        }
    }
}
