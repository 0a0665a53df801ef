using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace SurveyApp.Tests
{
    /// <summary>
    /// Runs the app as the start command does: the device stand-in (stubs/Device) as a child process
    /// with its own app data folder, pointed at a QuestionEngine address; commands go to its stdin and
    /// each answer is the screen it prints.
    /// </summary>
    public sealed class DeviceSession : IDisposable
    {
        private readonly Process _process;

        public DeviceSession(string address, string home = null)
        {
            Home = home ?? Path.Combine(Path.GetTempPath(), "device-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Home);
            var binFolder = new DirectoryInfo(AppContext.BaseDirectory.TrimEnd('/'));
            var root = binFolder;
            while (!File.Exists(Path.Combine(root.FullName, "SurveyApp.slnx"))) root = root.Parent;
            var device = Path.Combine(root.FullName, "stubs", "Device", "bin", binFolder.Parent.Name, binFolder.Name, "Device.dll");
            var start = new ProcessStartInfo("dotnet", device)
            {
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                UseShellExecute = false
            };
            start.Environment["HOME"] = Home;
            start.Environment["QUESTION_ENGINE_ADDRESS"] = address;
            _process = Process.Start(start);
            _process.ErrorDataReceived += (sender, e) => { };
            _process.BeginErrorReadLine();
            Screen = ReadScreen();
        }

        public string Home { get; }

        /// <summary>The last screen the device printed, or its answer to a command it could not carry out.</summary>
        public string Screen { get; private set; }

        public string Send(string command)
        {
            _process.StandardInput.WriteLine(command);
            var echo = _process.StandardOutput.ReadLine();
            if (echo != "> " + command) throw new InvalidOperationException("device answered " + echo);
            return Screen = ReadScreen();
        }

        /// <summary>The number of the first item on the screen whose line holds text.</summary>
        public int Item(string text)
        {
            var line = Screen.Split('\n').First(l => l.Contains(text) && Regex.IsMatch(l, @"^\s*\d+\. "));
            return int.Parse(line.Trim().Split('.')[0]);
        }

        public string Tap(string text) => Send("tap " + Item(text));

        private string ReadScreen()
        {
            var lines = new List<string>();
            var line = _process.StandardOutput.ReadLine() ?? throw new InvalidOperationException("the device stopped");
            if (!line.StartsWith("--- ")) return line;
            while ((line = _process.StandardOutput.ReadLine()) != null && line != "---") lines.Add(line);
            return string.Join("\n", lines);
        }

        public void Dispose()
        {
            if (!_process.HasExited)
            {
                _process.StandardInput.WriteLine("quit");
                if (!_process.WaitForExit(10000)) _process.Kill();
            }
        }
    }
}
