// The device stand-in's console: the screen is printed as text after each change; standard input is the touch screen.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Newtonsoft.Json;

namespace Device
{
    public static class Program
    {
        const string Help = "commands: tap N | type N text | pull N | back | home | menu | show | push {json} | quit";

        /// <summary>The first argument, if any, is the path of another app head assembly to start.</summary>
        public static int Main(string[] args)
        {
            var lines = new BlockingCollection<string>();
            new Thread(() => { string l; while ((l = Console.ReadLine()) != null) lines.Add(l); lines.CompleteAdding(); }) { IsBackground = true }.Start();
            Console.WriteLine(Help);
            var phone = Phone.Start(args.Length > 0 ? System.Reflection.Assembly.LoadFrom(args[0]) : typeof(MobileApp.Droid.MainApplication).Assembly);
            string shown = null, seen = null;
            var seenAt = DateTime.UtcNow;
            while (phone.IsRunning)
            {
                phone.Looper.RunPending();
                var screen = string.Join("\n", phone.Screen());
                if (screen != seen) { seen = screen; seenAt = DateTime.UtcNow; }
                // A screen is printed once it has stayed the same for a moment (not every frame of a loading animation).
                if (seen != shown && DateTime.UtcNow - seenAt > TimeSpan.FromMilliseconds(300)) Console.WriteLine(shown = seen);
                if (!lines.TryTake(out var line, 20))
                {
                    if (lines.IsCompleted) break;
                    continue;
                }
                try
                {
                    if (!Do(phone, line.Trim())) break;
                }
                catch (Exception e) { Console.WriteLine($"? {e.Message}"); }
                if (line.Trim() == "show") shown = null;
            }
            return 0;
        }

        static bool Do(Phone phone, string line)
        {
            var dialog = phone.Dialog;
            if (dialog != null && line != "quit" && line != "show")
            {
                if (dialog.Kind != "prompt" && !dialog.Choices.Contains(line) && !(int.TryParse(line, out var n) && n >= 1 && n <= dialog.Choices.Count))
                    Console.WriteLine($"? answer 1..{dialog.Choices.Count}");
                else
                    phone.Answer(dialog.Kind == "prompt" && line.Length == 0 ? null : line);
                return true;
            }
            var words = line.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
            switch (words.Length > 0 ? words[0] : "")
            {
                case "tap": phone.Tap(int.Parse(words[1])); break;
                case "type": phone.Type(int.Parse(words[1]), words.Length > 2 ? words[2] : ""); break;
                case "pull": phone.Pull(int.Parse(words[1])); break;
                case "back": phone.Back(); break;
                case "home": phone.Home(); break;
                case "menu": phone.Menu(); break;
                case "show": break;
                case "push": phone.Push(JsonConvert.DeserializeObject<Dictionary<string, string>>(line.Substring(4))); break;
                case "quit": return false;
                default: Console.WriteLine(Help); break;
            }
            return true;
        }
    }
}
