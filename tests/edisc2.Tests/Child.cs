// The job tests run the program in a child process: Application.StartupPath (dl.data, hlHis.bin,
// the engine, the download folder) is the folder of the process's main assembly, and under
// `dotnet test` that is the SDK's test host folder. So each job test copies this output folder
// and the stand-ins of <repo>/bin into a run folder and starts `mono edisc2.Tests.exe @Scenario
// [program args]` there with its own HOME: Main below runs Program.Main (the program's own start)
// on its STA thread and the scenario on another thread, which drives the main form through
// Invoke and reflection, prints whether it passed and ends the process.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using TelvaTo;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Edisc2.Tests
{
    internal static class Child
    {
        public static readonly string Out = AppDomain.CurrentDomain.BaseDirectory;
        public static readonly string Repo = Path.GetFullPath(Path.Combine(Out, "../../../../.."));
        public static string RequestsLog => Path.Combine(Environment.GetEnvironmentVariable("STUB_RUN") ?? Path.Combine(Repo, ".run"), "requests.log");
        /// <summary>The stub server's own log: a line a request, https with its TLS version.</summary>
        public static string ServerLog => Path.Combine(Path.GetDirectoryName(RequestsLog), "server.log");

        /// <summary>A run folder: this output folder plus the stand-ins beside the exe, and a HOME.</summary>
        public static string NewRun()
        {
            string dir = Path.Combine(Path.GetTempPath(), "edisc2-tests", Guid.NewGuid().ToString("N").Substring(0, 8));
            Directory.CreateDirectory(Path.Combine(dir, "home"));
            Directory.CreateDirectory(Path.Combine(dir, "OID"));
            foreach (string f in Directory.GetFiles(Out))
                File.Copy(f, Path.Combine(dir, Path.GetFileName(f)));
            string bin = Path.Combine(Repo, "bin");
            foreach (string f in Directory.GetFiles(bin, "lib*.dll.so").Concat(new[] { "su.exe", "telledor_installer.exe", "telledor.mdb", "telledor.txt", "OID/HLOpenID.exe" }.Select(n => Path.Combine(bin, n))))
                File.Copy(f, Path.Combine(dir, f.Substring(bin.Length + 1)));
            Process.Start("chmod", "+x \"" + Path.Combine(dir, "telledor.mdb") + "\"").WaitForExit();
            return dir;
        }

        /// <summary>
        /// Runs the scenario in a child in dir and returns its output; asserts that it passed, or,
        /// with programExits, that the program ended the child itself and the scenario did not fail.
        /// </summary>
        public static string Run(string dir, Action scenario, params string[] args) => Run(dir, false, scenario, args);

        public static string Run(string dir, bool programExits, Action scenario, params string[] args)
        {
            var psi = new ProcessStartInfo("mono", "--debug " + string.Join(" ", new[] { Path.Combine(dir, "edisc2.Tests.exe"), "@" + scenario.Method.DeclaringType.FullName + ":" + scenario.Method.Name }.Concat(args).Select(a => "\"" + a.Replace("\"", "\\\"") + "\"")))
            {
                UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true, WorkingDirectory = dir,
            };
            psi.EnvironmentVariables["HOME"] = Path.Combine(dir, "home");
            // su.exe only reports: it starts no program again beside the tests.
            psi.EnvironmentVariables["SU_NO_RESTART"] = "1";
            psi.EnvironmentVariables.Remove("XDG_DATA_HOME");
            psi.EnvironmentVariables.Remove("XDG_CONFIG_HOME");
            var output = new StringBuilder();
            using (var p = new Process { StartInfo = psi })
            {
                DataReceivedEventHandler take = (s, e) => { if (e.Data != null) lock (output) output.AppendLine(e.Data); };
                p.OutputDataReceived += take;
                p.ErrorDataReceived += take;
                p.Start();
                p.BeginOutputReadLine();
                p.BeginErrorReadLine();
                bool ended = p.WaitForExit(150000);
                if (!ended) p.Kill();
                // An engine left running holds the output pipes open.
                string left = KillEngines(dir) ? "engine left over, killed\n" : "";
                p.WaitForExit();
                string text;
                lock (output) text = output.ToString() + left;
                int failed = text.IndexOf(Failed);
                bool passed = ended && failed < 0 && (programExits || text.Contains(Passed));
                string tail = string.Join("\n", text.Split('\n').Where(l => !l.Contains("無啟動訊息")).Reverse().Take(30).Reverse());
                Assert.True(passed, (failed < 0 ? "" : text.Substring(failed, Math.Min(1200, text.Length - failed)) + "\n...\n")
                    + (ended ? "ended, " : "timed out, ") + "output:\n" + tail);
                return text;
            }
        }

        /// <summary>Kills an engine that the child left running (by the run folder's engine path).</summary>
        public static bool KillEngines(string dir)
        {
            string engine = Path.Combine(dir, "telledor.mdb");
            bool killed = false;
            foreach (string proc in Directory.GetDirectories("/proc").Where(d => Path.GetFileName(d).All(char.IsDigit)))
            {
                try
                {
                    if (File.ReadAllText(Path.Combine(proc, "cmdline")).StartsWith(engine))
                    {
                        Process.GetProcessById(int.Parse(Path.GetFileName(proc))).Kill();
                        killed = true;
                    }
                }
                catch (Exception) { }
            }
            return killed;
        }

        public static long LogLength(string log = null) => File.Exists(log ?? RequestsLog) ? new FileInfo(log ?? RequestsLog).Length : 0;

        /// <summary>What the stub server logged (GA, Firebase; or in the given log) since the given length.</summary>
        public static string LogSince(long from, string log = null)
        {
            using (var fs = new FileStream(log ?? RequestsLog, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                fs.Seek(from, SeekOrigin.Begin);
                return new StreamReader(fs).ReadToEnd();
            }
        }

        private const string Passed = "SCENARIO PASSED", Failed = "SCENARIO FAILED";

        public static void Clean(string dir)
        {
            try { Directory.Delete(dir, true); } catch (Exception) { }
        }

        /// <summary>The child: runs Program.Main with the program's arguments and the scenario beside it.</summary>
        [STAThread]
        private static int Main(string[] a)
        {
            // Started as "the program" by a stand-in (HLOpenID.exe signs in and starts it): no scenario.
            if (a.Length == 0 || !a[0].StartsWith("@"))
                return 0;
            string[] name = a[0].Substring(1).Split(':');
            MethodInfo scenario = typeof(Child).Assembly.GetType(name[0]).GetMethod(name[1], BindingFlags.Static | BindingFlags.NonPublic);
            new Thread(() =>
            {
                try { scenario.Invoke(null, null); Console.WriteLine(Passed); }
                catch (Exception e) { Console.WriteLine(Failed + ": " + (e.InnerException ?? e)); }
                Ui.Finish();
            }) { IsBackground = true }.Start();
            typeof(frmMain).Assembly.GetType("TelvaTo.Program").GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic)
                .Invoke(null, new object[] { a.Skip(1).ToArray() });
            Ui.ProgramEnded.Set();
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }

    /// <summary>The scenario's hold on the running program (child side).</summary>
    internal static class Ui
    {
        public static frmMain Main;
        public static readonly ManualResetEvent ProgramEnded = new ManualResetEvent(false);
        /// <summary>Texts of the modal dialogs that were answered, in order.</summary>
        public static readonly List<string> Dialogs = new List<string>();
        /// <summary>A scenario's own answer to a modal dialog (true: handled).</summary>
        public static Func<Form, bool> OnDialog;
        public static string Dir => Application.StartupPath;

        /// <summary>Waits for the main form and its first tick (engine started and connected).</summary>
        public static void Begin()
        {
            Until(() => (Main = Application.OpenForms.OfType<frmMain>().FirstOrDefault()) != null, 30, "the main form");
            Do(() =>
            {
                var closer = new System.Windows.Forms.Timer { Interval = 100 };
                closer.Tick += (s, e) => { closer.Stop(); try { Answer(); } finally { closer.Start(); } };
                closer.Start();
            });
            Until(() => Get("_webSocket") is WebSocketSharp.WebSocket ws && ws.ReadyState == WebSocketSharp.WebSocketState.Open, 30, "the engine connection");
        }

        /// <summary>Answers each open modal dialog: the first button (OK/Yes), the profile's OK, the news' close.</summary>
        private static void Answer()
        {
            foreach (Form f in Application.OpenForms.Cast<Form>().ToArray())
            {
                if (f == Main || !f.Visible || !f.Modal || (OnDialog != null && OnDialog(f)))
                    continue;
                Control[] news = f.Controls.Find("tbNews", true);
                lock (Dialogs) Dialogs.Add(news.Length > 0 ? news[0].Text : (Field(f, "msgbox_text") as string ?? f.Text));
                Control[] ok = f.Controls.Find("btnOK", true).Concat(f.Controls.Find("btnNewsClose", true)).ToArray();
                Click(ok.Length > 0 ? ok[0] : ((Button[])Field(f, "buttons"))[0]);
            }
        }

        public static string[] DialogTexts { get { lock (Dialogs) return Dialogs.ToArray(); } }

        public static void Until(Func<bool> cond, int seconds, string what)
        {
            var sw = Stopwatch.StartNew();
            while (true)
            {
                try { if (cond()) return; } catch (Exception) { if (sw.Elapsed.TotalSeconds > seconds) throw; }
                if (sw.Elapsed.TotalSeconds > seconds) throw new TimeoutException("waited " + seconds + " s for " + what);
                Thread.Sleep(200);
            }
        }

        public static T Do<T>(Func<T> f) => (T)Main.Invoke(f);
        public static void Do(Action a) => Main.Invoke(a);

        /// <summary>A field of the main form (read off the UI thread: values only).</summary>
        public static object Get(string name) => Field(Main, name);
        public static T C<T>(string name) where T : class => (T)Get(name);
        /// <summary>Raises a control's Click (its wired handlers) on the UI thread.</summary>
        public static void Click(string name) => Do(() => Click(Get(name)));

        public static void Click(object control) => Invoke(control, "OnClick", EventArgs.Empty);

        public static object Field(object o, string name)
        {
            for (Type t = o.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public);
                if (f != null) return f.GetValue(o);
            }
            return null;
        }

        public static object Invoke(object o, string name, params object[] args)
        {
            for (Type t = o.GetType(); t != null; t = t.BaseType)
            {
                MethodInfo m = t.GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args.Length);
                if (m != null)
                {
                    try { return m.Invoke(o, args); }
                    catch (TargetInvocationException e) { throw e.InnerException; }
                }
            }
            throw new MissingMethodException(o.GetType().Name, name);
        }

        /// <summary>
        /// Stops the engine that the form started, takes the icon out of the tray (left in it,
        /// Mono's exit waits some 40 s on it) and ends the child.
        /// </summary>
        public static void Finish()
        {
            try
            {
                if (Main != null && Get("_aria2Process") is Process p && !p.HasExited) p.Kill();
                if (Main != null && !Main.IsDisposed) Do(() => C<NotifyIcon>("notifyIcon").Visible = false);
            }
            catch (Exception) { }
            Console.Out.Flush();
            Environment.Exit(0);
        }

        /// <summary>E-mail login through the login page's button; the profile and news dialogs are answered.</summary>
        public static void Login(string user = "teacher@example.com", string password = "secret1")
        {
            Do(() =>
            {
                C<TextBox>("txtbUID").Text = user;
                C<MaskedTextBox>("msktxtbPWD").Text = password;
                Click(Get("btnLogin"));
            });
        }

        public static TabPage Page => Do(() => C<TabControl>("tabCMain").SelectedTab);

        public static TreeNode Node(string fileId) => Do(() => (TreeNode)Invoke(Main, "GetNodeByFileID", fileId));

        public static TelvaTo.UI.DownloadItem Row(string fileId) => Do(() =>
        {
            S3Files f = ((List<S3Files>)Get("_DLFiles"))?.Find(x => x.FileID == fileId);
            return f == null ? null : (TelvaTo.UI.DownloadItem)Invoke(Main, "getDLItemRow", f.ID);
        });

        public static S3Files.DownloadStatus? Status(string fileId) => Do(() => ((List<S3Files>)Get("_DLFiles"))?.Find(x => x.FileID == fileId)?.Status);

        /// <summary>Double-clicks the file's node in the tree.</summary>
        public static void Download(string fileId)
        {
            Do(() =>
            {
                var tv = C<TreeView>("tvFiles");
                tv.SelectedNode = (TreeNode)Invoke(Main, "GetNodeByFileID", fileId);
                Invoke(tv, "OnDoubleClick", EventArgs.Empty);
            });
        }

        /// <summary>Clicks a button of the file's download row.</summary>
        public static void RowClick(string fileId, string button) => Do(() => Click(Find(Row(fileId), button)));

        public static Control Find(Control parent, string name) => parent.Controls.Find(name, true)[0];

        public static void UntilFinished(string fileId, int seconds = 40) =>
            Until(() => Status(fileId) == S3Files.DownloadStatus.Finished, seconds, "download " + fileId + " finished");
    }
}
