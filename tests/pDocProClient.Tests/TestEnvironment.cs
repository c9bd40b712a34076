using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace pDocProClient.Tests
{
    /// <summary>
    /// Gives each test an empty registry of its own and runs the programs' forms on a UI thread
    /// whose dialogs it answers. Mono keeps HKLM under $MONO_REGISTRY_PATH and HKCU under
    /// $HOME/.mono/registry, both under this run's own temporary folder here.
    /// </summary>
    static class TestEnvironment
    {
        public const string InstallKey = @"Software\pDoc Pro Client";
        public const string PolicyKey = @"Software\Microsoft\Windows\CurrentVersion\Policies\System";
        public const string UserKey = @"Software\pDoc Pro Client\Client Home Screen";
        public static readonly string Root = Path.Combine(Path.GetTempPath(), "pDocProClient.Tests." + Process.GetCurrentProcess().Id);
        static readonly Type KeyHandler = typeof(Registry).Assembly.GetType("Microsoft.Win32.KeyHandler");

        static TestEnvironment()
        {
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Root, "registry"));
            Environment.SetEnvironmentVariable("HOME", Path.Combine(Root, "home"));
            // Mono read HOME when this process started, so its HKCU folder is moved here too.
            KeyHandler.GetField("user_store", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, Path.Combine(Root, "home", ".mono", "registry"));
            AppDomain.CurrentDomain.ProcessExit += (s, e) => Directory.Delete(Root, true);
        }

        /// <summary>
        /// Starts from an empty registry, a clean environment and an empty work folder, then
        /// writes the install key's "Name=Value" pairs (no key when none are given).
        /// </summary>
        public static string Reset(params string[] installValues)
        {
            // The keys that the last test's programs left open are closed by their finalizers now,
            // not amid this test's keys.
            GC.Collect();
            GC.WaitForPendingFinalizers();
            DropRegistryCache();
            foreach (string name in new[] { "registry", "home", "work" })
            {
                if (Directory.Exists(Path.Combine(Root, name)))
                    Directory.Delete(Path.Combine(Root, name), true);
            }
            Directory.CreateDirectory(Path.Combine(Root, "work"));
            foreach (string name in new[] { "SIGNATURE_DEVICE", "SIGPLUS_VERSION" })
                Environment.SetEnvironmentVariable(name, null);
            if (installValues.Length > 0)
                SetValues(Registry.LocalMachine, InstallKey, installValues);
            return Path.Combine(Root, "work");
        }

        public static void SetValues(RegistryKey root, string path, params string[] nameValues)
        {
            using (RegistryKey key = root.CreateSubKey(path))
            {
                foreach (string pair in nameValues)
                    key.SetValue(pair.Substring(0, pair.IndexOf('=')), pair.Substring(pair.IndexOf('=') + 1));
            }
        }

        public static object Value(RegistryKey root, string path, string name)
        {
            using (RegistryKey key = root.OpenSubKey(path))
                return key == null ? null : key.GetValue(name);
        }

        /// <summary>
        /// Forgets the keys Mono holds in memory, so the files that another process wrote are read
        /// again; keys this process left unsaved are not written afterwards.
        /// </summary>
        public static void DropRegistryCache()
        {
            // Under Mono's own lock: the finalizer thread closes keys the programs left open.
            lock (KeyHandler)
            {
                foreach (string name in new[] { "key_to_handler", "dir_to_handler" })
                    ((Hashtable)KeyHandler.GetField(name, BindingFlags.Static | BindingFlags.NonPublic).GetValue(null)).Clear();
            }
        }

        /// <summary>
        /// Puts a script of that name first on PATH that writes its arguments to a file of the
        /// same name with ".args" added, and gives that file's path.
        /// </summary>
        public static string RecordingScript(string folder, string name)
        {
            string script = Path.Combine(folder, name);
            File.WriteAllText(script, "#!/bin/sh\necho \"$@\" > \"$0.args\"\n");
            Process.Start("chmod", "+x \"" + script + "\"").WaitForExit();
            string path = Environment.GetEnvironmentVariable("PATH");
            if (!path.StartsWith(folder + ":"))
                Environment.SetEnvironmentVariable("PATH", folder + ":" + path);
            return script + ".args";
        }

        /// <summary>
        /// Starts a process that Process.GetProcessesByName finds under the given name, which
        /// Mono takes from the executable file: a copy of sleep of that name.
        /// </summary>
        public static Process StartNamedProcess(string folder, string name)
        {
            string sleep = Environment.GetEnvironmentVariable("PATH").Split(':').Select(path => Path.Combine(path, "sleep")).First(File.Exists);
            string copy = Path.Combine(folder, name);
            File.Copy(sleep, copy);
            Process.Start("chmod", "+x \"" + copy + "\"").WaitForExit();
            Process process = Process.Start(new ProcessStartInfo(copy, "60") { UseShellExecute = false });
            for (int i = 0; i < 50 && Process.GetProcessesByName(name).Length == 0; i++)
                Thread.Sleep(100);
            return process;
        }

        /// <summary>
        /// Kills the process and waits for it, so that no dead process of its name is left.
        /// </summary>
        public static void Stop(Process process)
        {
            if (!process.HasExited)
                process.Kill();
            process.WaitForExit();
        }

        public static string WaitForFile(string path)
        {
            for (int i = 0; i < 100 && !File.Exists(path); i++)
                Thread.Sleep(100);
            Thread.Sleep(100);
            return File.Exists(path) ? File.ReadAllText(path).Trim() : null;
        }

        /// <summary>
        /// Runs a program's code on a UI thread of its own. Each dialog it shows is recorded by
        /// its text, then handed to answer, or closed when answer is null or returns false.
        /// </summary>
        public static List<string> RunUi(Action action, Func<Form, bool> answer = null)
        {
            var seen = new List<string>();
            Exception error = null;
            var thread = new Thread(() =>
            {
                var handled = new HashSet<Form>();
                var timer = new System.Windows.Forms.Timer { Interval = 200 };
                timer.Tick += (s, e) =>
                {
                    foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => !f.InvokeRequired && f.Visible && !handled.Contains(f)).ToList())
                    {
                        handled.Add(form);
                        seen.Add(DialogText(form));
                        if (answer == null || !answer(form))
                            form.Close();
                    }
                };
                timer.Start();
                try
                {
                    action();
                }
                catch (Exception ex)
                {
                    error = ex;
                }
                timer.Dispose();
            });
            thread.IsBackground = true;
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            Assert.True(thread.Join(60000), "the program did not end within a minute");
            if (error != null)
                throw new Exception("the program threw", error);
            return seen;
        }

        /// <summary>
        /// A message box's message, else the form's title and its visible labels' texts.
        /// </summary>
        static string DialogText(Form form)
        {
            FieldInfo message = form.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
            if (message != null)
                return (string)message.GetValue(form);
            var texts = new List<string> { form.Text };
            Collect(form, texts);
            return string.Join(" | ", texts);
        }

        static void Collect(Control parent, List<string> texts)
        {
            foreach (Control control in parent.Controls)
            {
                if (control is Label && control.Visible)
                    texts.Add(control.Text);
                Collect(control, texts);
            }
        }

        public static T Find<T>(Form form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true).Single();
        }

        /// <summary>
        /// Clicks the button once the dialog handler has returned, so that the dialogs the click
        /// opens are answered too; then closes the form when asked.
        /// </summary>
        public static bool Click(Form form, string buttonName, bool thenClose = false)
        {
            Button button = Find<Button>(form, buttonName);
            form.BeginInvoke(new Action(() =>
            {
                button.PerformClick();
                if (thenClose)
                    form.Close();
            }));
            return true;
        }

        public static object Field(object target, string name)
        {
            return target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(target);
        }

        public static object CallPrivate(Type type, string method, object target = null, params object[] args)
        {
            return type.GetMethod(method, BindingFlags.Static | BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(target, args);
        }
    }
}
