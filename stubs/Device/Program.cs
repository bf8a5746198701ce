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
        // The app's own threads end with its process, as on the device.
        Environment.Exit(0);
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
            case "click": Device.Click(words[1]); break;
            case "type": Device.Type(words[1], string.Join(" ", words[2..])); break;
            case "select": Device.Select(words[1], int.Parse(words[2])); break;
            case "item": Device.Item(words[1], int.Parse(words[2])); break;
            case "seek": Device.Seek(words[1], int.Parse(words[2])); break;
            case "menu": Device.ChooseMenuItem(words[1]); break;
            case "marker": Device.Marker(string.Join(" ", words[1..])); break;
            case "back": Device.Back(); break;
            case "rotate": Device.Rotate(); break;
            case "prefs": Device.Prefs(words[1], words[2], string.Join(" ", words[3..])); break;
            case "button": Device.Button(words[1]); break;
            case "fix":
                Device.Fix(Number(words[1]), Number(words[2]), (float)Number(words[3]), (float)Number(words[4]), words.Length > 5 ? words[5] : "gps");
                break;
            default: throw new ArgumentException("unknown command: " + string.Join(" ", words));
        }
    }

    static double Number(string text) => double.Parse(text, System.Globalization.CultureInfo.InvariantCulture);
}
