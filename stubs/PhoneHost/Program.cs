// Phone stand-in: starts the app and reads the user's commands from standard input, one a line. The app's
// Application.Properties are kept between starts in PHONE_PROPERTIES (default ~/.phonehost/properties.xml);
// PHONE_CLEAN=1 deletes that file first, as a new phone would start.
using System;
using System.IO;

namespace PhoneHost
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            var output = Console.Out;
            using var phone = new Phone(output);
            phone.PropertiesFile = Environment.GetEnvironmentVariable("PHONE_PROPERTIES")
                ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".phonehost", "properties.xml");
            if (Environment.GetEnvironmentVariable("PHONE_CLEAN") == "1" && File.Exists(phone.PropertiesFile)) File.Delete(phone.PropertiesFile);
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
