using System;
using System.IO;
using System.Linq;
using UnityEngine;

namespace Player
{
    public static class Program
    {
        const string Usage = "usage: Player [--data DIR] [--language japanese|english] [--screen WxH]";

        public static int Main(string[] args)
        {
            var data = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".escape-room");
            var lang = Environment.GetEnvironmentVariable("LANG") ?? string.Empty;
            var language = lang.StartsWith("ja") ? SystemLanguage.Japanese : SystemLanguage.English;
            int width = 640, height = 1136;
            for (var i = 0; i + 1 < args.Length; i += 2)
            {
                switch (args[i])
                {
                    case "--data": data = args[i + 1]; break;
                    case "--language" when Enum.TryParse<SystemLanguage>(args[i + 1], true, out var l): language = l; break;
                    case "--screen" when args[i + 1].Split('x') is var s && s.Length == 2 && int.TryParse(s[0], out width) && int.TryParse(s[1], out height): break;
                    default:
                        Console.Error.WriteLine(Usage);
                        return 2;
                }
            }
            if (args.Length % 2 == 1)
            {
                Console.Error.WriteLine(Usage);
                return 2;
            }

            // The engine's log goes to a file in the data folder, as a device's log would.
            Directory.CreateDirectory(data);
            var log = new StreamWriter(Path.Combine(data, "player.log"), true) { AutoFlush = true };
            Console.SetError(log);

            var player = new GamePlayer(data, language, width, height);
            Console.WriteLine(player.Render());
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                if (line.Trim() == "quit") break;
                Console.WriteLine(player.Execute(line));
            }
            PlayerPrefs.Save();
            return 0;
        }
    }
}
