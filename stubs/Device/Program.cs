// The device console: the host's part and no more. It loads the app, launches its MainLauncher
// activity and reads one command a line, printing the top screen after each.
//   dotnet run --project stubs/Device [-- --device FOLDER]
using System;
using System.IO;
using System.Reflection;
using AndroidHost;

class Program
{
    static void Main(string[] args)
    {
        int at = Array.IndexOf(args, "--device");
        string folder = at >= 0 ? args[at + 1] : Path.Combine(Directory.GetCurrentDirectory(), "device");
        Device.Start(folder, Assembly.Load("Teldanor"));
        Console.WriteLine("device folder: " + Device.Folder);
        Device.Launch();
        Console.Write(Device.Screen());
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0 || words[0].StartsWith("#"))
            {
                continue;
            }
            if (words[0] == "quit")
            {
                break;
            }
            Console.WriteLine("> " + line.Trim());
            try
            {
                Command(words);
            }
            catch (Exception ex)
            {
                Console.WriteLine("  error: " + (ex.InnerException ?? ex).Message);
            }
            Console.Write(Device.Screen());
        }
    }

    static void Command(string[] words)
    {
        switch (words[0])
        {
            case "screen": break;
            case "grant": Device.AnswerPermissions(true); break;
            case "deny": Device.AnswerPermissions(false); break;
            case "sleep": System.Threading.Thread.Sleep(int.Parse(words[1])); Device.Idle(); break;
            case "am" when words.Length > 2 && words[1] == "start": Device.Am(words[2..]); break;
            default: throw new ArgumentException("unknown command: " + string.Join(" ", words));
        }
    }
}
