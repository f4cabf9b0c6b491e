using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using Microsoft.AspNetCore.Builder;
using Microsoft.Data.Sqlite;
using Newtonsoft.Json;
using Server;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MobileApp.Tests
{
    /// <summary>
    /// One run of the app as the README starts it: the server stand-in (here in-process, on a free port of 127.0.0.1)
    /// and the device stand-in as its own process, with a fresh data folder. The test reads the device's text screen
    /// and touches it by the text of the element, as a user would.
    /// </summary>
    public sealed class Session : IDisposable
    {
        public readonly WebApplication Server;
        public readonly string DataDir = Directory.CreateTempSubdirectory("draririx-").FullName;
        public Store Store => Store.Of(Server);

        readonly List<string> output = new List<string>();
        Process device;

        readonly string appHead;

        /// <summary>appHead: the path of another app head assembly for the device to start (default: DrariRix's).</summary>
        public Session(bool start = true, string appHead = null)
        {
            this.appHead = appHead;
            Server = Program.Build(new[] { "--urls", "http://127.0.0.1:0" });
            Server.StartAsync().GetAwaiter().GetResult();
            // The app is pointed at this server by the address setting of the app information page.
            SetPreference("SERVER_ADDRESS", Server.Urls.First());
            SetPreference("DEBUG_MODE", "False");
            if (start)
                Start();
        }

        /// <summary>A value of the device's preferences file: what the app set, or what a test sets before a start.</summary>
        public string Preference(string key) => Preferences().TryGetValue(key, out var value) ? value : null;

        public void SetPreference(string key, string value)
        {
            var values = Preferences();
            values[key] = value;
            File.WriteAllText(Path.Combine(DataDir, "preferences.json"), JsonConvert.SerializeObject(values));
        }

        Dictionary<string, string> Preferences()
        {
            var path = Path.Combine(DataDir, "preferences.json");
            return File.Exists(path) ? JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(path)) : new Dictionary<string, string>();
        }

        /// <summary>The device process's environment (e.g. LANG, the phone's language), set before Start.</summary>
        public Dictionary<string, string> Environment { get; } = new Dictionary<string, string>();

        public void Start()
        {
            // The device's own build folder (tests/MobileApp.Tests/bin/<config>/<tfm> -> stubs/Android/Device/bin/<config>/<tfm>).
            var dll = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../../../stubs/Android/Device/bin",
                new DirectoryInfo(AppContext.BaseDirectory).Parent.Name, new DirectoryInfo(AppContext.BaseDirectory).Name, "Device.dll"));
            var info = new ProcessStartInfo("dotnet", $"\"{dll}\"" + (appHead != null ? $" \"{appHead}\"" : "")) { RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true };
            info.Environment["DEVICE_DATA_DIR"] = DataDir;
            info.Environment["LANG"] = "en_US.UTF-8"; // the phone's language, whatever the machine's
            foreach (var variable in Environment) info.Environment[variable.Key] = variable.Value;
            lock (output) output.Clear();
            device = Process.Start(info);
            device.OutputDataReceived += (s, e) => { if (e.Data != null) lock (output) output.Add(e.Data); };
            device.ErrorDataReceived += (s, e) => { if (e.Data != null) lock (output) output.Add("[stderr] " + e.Data); };
            device.BeginOutputReadLine();
            device.BeginErrorReadLine();
        }

        public void Stop()
        {
            if (device == null)
                return;
            if (!device.HasExited)
            {
                // a device whose app was just killed may be closing its input already
                try { device.StandardInput.WriteLine("quit"); } catch (IOException) { }
                if (!device.WaitForExit(10000))
                    device.Kill(true);
            }
            device.WaitForExit();
            device = null;
        }

        public void Restart()
        {
            Stop();
            Start();
        }

        /// <summary>All the device has printed since its start.</summary>
        public string Log { get { lock (output) return string.Join("\n", output); } }

        /// <summary>The last screen printed: its title line, then the numbered elements (and a dialog, if one is open).</summary>
        public List<string> Screen
        {
            get
            {
                lock (output)
                {
                    var top = output.FindLastIndex(l => l.StartsWith("=== "));
                    return top < 0 ? new List<string>() : output.Skip(top).ToList();
                }
            }
        }

        public void Send(string line)
        {
            lock (output) output.Add("> " + line);
            device.StandardInput.WriteLine(line);
        }

        /// <summary>Waits until the screen (or, with log, anything printed) holds the text.</summary>
        public bool Sees(string text, int seconds = 30, bool log = false) =>
            Until(() => log ? Log.Contains(text) : Screen.Any(l => l.Contains(text)), seconds);

        /// <summary>Waits until the condition holds; one that meets a database error (a table the app has not
        /// made yet) is not met yet.</summary>
        public static bool Until(Func<bool> condition, int seconds = 15)
        {
            var until = DateTime.UtcNow.AddSeconds(seconds);
            while (DateTime.UtcNow < until)
            {
                try
                {
                    if (condition())
                        return true;
                }
                catch (SqliteException) { }
                Thread.Sleep(50);
            }
            return false;
        }

        /// <summary>A database of the phone (databases/<paramref name="file"/>), opened unpooled, so the app goes on
        /// using it.</summary>
        public SqliteConnection Database(string file)
        {
            var db = new SqliteConnection($"Data Source={Path.Combine(DataDir, "databases", file)};Pooling=False");
            db.Open();
            return db;
        }

        /// <summary>Asserts the screen comes to hold the text.</summary>
        public void Expect(string text)
        {
            if (!Sees(text))
                Assert.Fail($"'{text}' not shown; the device printed:\n{Log}");
        }

        /// <summary>The number of the element of the current screen whose line holds the text (the n-th such line).</summary>
        public int Number(string text, int nth = 1)
        {
            Expect(text);
            var line = Screen.Where(l => l.Contains(text)).Skip(nth - 1).First();
            return int.Parse(line.Trim().Split('.')[0]);
        }

        public void Tap(string text)
        {
            Send("tap " + Number(text));
        }

        public void Type(string text, string value, int nth = 1) => Send($"type {Number(text, nth)} {value}");

        /// <summary>Answers the open dialog, after it has shown the text.</summary>
        public void Answer(string shown, string answer)
        {
            Expect(shown);
            Send(answer);
        }

        /// <summary>Logs in from the login page.</summary>
        public void Login(string user, string password)
        {
            Expect("entry: [Username]");
            Type("entry: [Username]", user);
            Type("entry: []", password);
            Tap("button: Accedi");
        }

        public void Dispose()
        {
            Stop();
            Server.StopAsync().GetAwaiter().GetResult();
            try { Directory.Delete(DataDir, true); } catch (IOException) { }
        }
    }
}
