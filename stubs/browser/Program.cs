// Stand-in for a web browser: records what it was asked to open in opened.log beside itself.
// "browser.exe --register" enters it as the http handler in HKLM, where the program looks for it.
using System;
using System.IO;

namespace StandIn
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            if (args.Length == 1 && args[0] == "--register")
            {
                string self = typeof(Program).Assembly.Location;
                using (Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Classes\http\Shell\open\command"))
                    key.SetValue("", "\"" + self + "\" \"%1\"");
                return;
            }
            string log = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "opened.log");
            File.AppendAllText(log, string.Join(" ", args) + "\n");
        }
    }
}
