using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using TordeTix.IO;
using TordeTix.Xml;

namespace TordeTix.Tests
{
    /// <summary>
    /// Starts the stand-ins the jobs talk to: a device on a pseudo-terminal serial line (socat) or
    /// in the network namespace "tordetix-sim", and the update server on this machine.
    /// </summary>
    public sealed class Rig : IDisposable
    {
        static int lineNumber = 40;
        readonly List<Process> processes = new List<Process>();
        readonly List<string> links = new List<string>();
        public readonly List<string> Output = new List<string>();

        public static string Here => AppDomain.CurrentDomain.BaseDirectory;
        public static string UpdateFolder => Path.GetFullPath(Path.Combine(Here, "../../../../../stubs/UpdateServer/www"));

        Process Start(string file, string args, string ready)
        {
            var p = new Process { StartInfo = new ProcessStartInfo(file, args) { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true } };
            var started = new ManualResetEventSlim();
            p.OutputDataReceived += (s, e) => { lock (Output) Output.Add(e.Data ?? ""); if (ready == null || e.Data?.Contains(ready) == true) started.Set(); };
            p.Start();
            p.BeginOutputReadLine();
            processes.Add(p);
            if (ready != null && !started.Wait(20000))
                throw new TimeoutException($"{file} {args}");
            return p;
        }

        /// <summary>
        /// A device on a new serial line; returns the program's end of the line.
        /// </summary>
        public string SerialDevice(string fwid, string extra = "")
        {
            int n = Interlocked.Increment(ref lineNumber);
            string port = $"/dev/ttyUSB{n}", device = Path.Combine(Path.GetTempPath(), $"tordetix-line{n}");
            Start("socat", $"pty,rawer,link={port} pty,rawer,link={device}", null);
            links.Add(port);
            links.Add(device);
            for (int i = 0; i < 50 && !(File.Exists(port) && File.Exists(device)); i++) Thread.Sleep(100);
            Start("mono", $"{Path.Combine(Here, "DeviceSimulator.exe")} --serial {device} --fwid {fwid} {extra}", "ready");
            return port;
        }

        /// <summary>
        /// A device (or gateway) in the namespace tordetix-sim, found over UDP from this one.
        /// </summary>
        public void NetworkDevice(string fwid, string udp)
        {
            Start("ip", $"netns exec tordetix-sim mono {Path.Combine(Here, "DeviceSimulator.exe")} --tcp 10.77.0.2 --udp {udp} --fwid {fwid}", "ready");
        }

        public void UpdateServer(string folder)
        {
            Start("mono", $"{Path.Combine(Here, "UpdateServer.exe")} {folder}", "ready");
        }

        public void Dispose()
        {
            foreach (var p in processes)
            {
                try { p.Kill(); p.WaitForExit(2000); } catch { }
            }
            // A link left behind would name a terminal that a later line gets.
            links.ForEach(File.Delete);
            Thread.Sleep(200);
        }

        /// <summary>
        /// Answers every message box that opens while action runs, and returns their texts.
        /// </summary>
        public static List<string> Answering(DialogResult answer, Action action)
        {
            var texts = new List<string>();
            var timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                {
                    if (form.Modal && form.GetType().Name.Contains("MessageBox"))
                    {
                        // Mono's message box draws its text itself and keeps it in a field.
                        texts.Add(string.Join("\n", form.GetType().GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                            .Where(f => f.FieldType == typeof(string)).Select(f => f.GetValue(form))));
                        form.DialogResult = answer;
                    }
                }
            };
            timer.Start();
            try { action(); } finally { timer.Stop(); timer.Dispose(); }
            return texts;
        }

        /// <summary>
        /// Shows the form in a window, as Main shows it in its workspace.
        /// </summary>
        public static void Show(Form form)
        {
            if (form.Parent == null)
            {
                var window = new Form { Width = 1000, Height = 700 };
                form.Dock = DockStyle.Fill;
                window.Controls.Add(form);
                window.Show();
            }
            form.Show();
            Application.DoEvents();
        }

        /// <summary>
        /// Types text into the file name of every file dialog that opens while action runs and
        /// accepts it.
        /// </summary>
        public static void Choosing(string text, Action action)
        {
            var timer = new System.Windows.Forms.Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                {
                    var name = AllControls(form).OfType<ComboBox>().FirstOrDefault(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown);
                    if (form.Modal && name != null && form.AcceptButton is Button open)
                    {
                        name.Text = text;
                        open.PerformClick();
                    }
                }
            };
            timer.Start();
            try { action(); } finally { timer.Stop(); timer.Dispose(); }
        }

        /// <summary>
        /// Lets the window timers run for a while, as the message loop does.
        /// </summary>
        public static void Pump(int milliseconds)
        {
            var until = DateTime.Now.AddMilliseconds(milliseconds);
            while (DateTime.Now < until)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        public static IEnumerable<T> Find<T>(Control c) => AllControls(c).OfType<T>();

        static IEnumerable<Control> AllControls(Control c) => c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(AllControls(x)));

        /// <summary>
        /// The search finds devices over the interface the settings name.
        /// </summary>
        public static void Connect(CommunicationInterface over)
        {
            var manager = DeviceManager.Instance;
            GuardSignalForm();
            XmlAppSettings.Instance.CommunicationInterface = (int)over;
            // Lines of earlier tests are gone, so every port is tried.
            XmlAppSettings.Instance.ScanAllPorts = true;
            manager.Transition(new Transition(null, manager.DeviceManagerStateStart));
            manager.Search();
        }

        /// <summary>
        /// SignalForm's state handler names the WPF parameter tree, so Mono cannot compile it:
        /// it is taken off the manager here (the logging test runs its connected branch).
        /// </summary>
        public static void GuardSignalForm()
        {
            var form = Forms.SignalForm.Instance;
            var field = typeof(DeviceManager).GetField("StateChanged", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
            var handlers = (EventHandler<TransitionEventArgs>)field.GetValue(DeviceManager.Instance);
            foreach (var handler in (handlers?.GetInvocationList() ?? new Delegate[0]).Where(h => h.Target == form).Cast<EventHandler<TransitionEventArgs>>())
            {
                DeviceManager.Instance.StateChanged -= handler;
            }
        }

        /// <summary>
        /// The culture that Program.Main sets, for the tests of every class.
        /// </summary>
        public static void ProgramCulture()
        {
            CultureInfo.DefaultThreadCurrentCulture = CultureInfo.DefaultThreadCurrentUICulture = XmlAppSettings.Culture;
            CultureInfo.CurrentCulture = CultureInfo.CurrentUICulture = XmlAppSettings.Culture;
        }

        public static string State => DeviceManager.Instance.CurrentState.GetType().Name;
    }
}
