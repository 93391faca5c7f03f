// Stand-ins for the publisher's other programs that edisc2 starts, which these machines lack:
//   su.exe                  the updater (restart after the settings, run the downloaded *.su)
//   telledor_installer.exe  the book installer (a download row's "install")
//   OID\HLOpenID.exe        the sign-in helper (the V2 login page's button)
// One source, built three times beside edisc2.exe by src/edisc2.csproj (target
// BuildProgramStandIns, Mono's mcs); each copy knows which one it is by its file name.
// Each reports its arguments on stderr and appends them to <name>.log beside itself.
// su.exe then waits until the program that started it has ended and starts the program again
// (mono <exe>, from its folder, in the same environment): for the settings' restart
// 3 <class> null "<exe>" the exe given, for the update 2 NULL "<new>.su" "<old>" the edisc2.exe
// beside su.exe (the downloaded .su is no real program and is not installed). With
// SU_NO_RESTART set (the tests' harness) it starts nothing.
// HLOpenID.exe HLOidCmd "<path of edisc2.exe>" also signs in a stand-in teacher at the api host
// (the stub server; HLOPENID_USER / HLOPENID_PASSWORD choose another stub account) and starts
// that program with /token <user> <role> <token>, the role being the account's kind.
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

namespace StandIns
{
    internal static class Program
    {
        private const string ApiHost = "api.textbook-press.example";
        private const string LoginUrl = "https://{0}/{1}/{2}/_auth/wo";

        private static string _name;
        private static string _log;

        private static int Main(string[] args)
        {
            // Started as OID\HLOpenID.exe without MONO_IOMAP, Mono reports the backslash as part
            // of the name.
            string exe = Assembly.GetEntryAssembly().Location.Replace('\\', '/');
            _name = Path.GetFileName(exe);
            _log = Path.Combine(Path.GetDirectoryName(exe), Path.GetFileNameWithoutExtension(exe) + ".log");

            StringBuilder line = new StringBuilder("started with " + args.Length + " argument(s):");
            foreach (string arg in args)
            {
                line.AppendFormat(" [{0}]", arg);
            }
            report(line.ToString());

            if (_name.Equals("HLOpenID.exe", StringComparison.OrdinalIgnoreCase))
            {
                return openIdLogin(args);
            }
            if (_name.Equals("su.exe", StringComparison.OrdinalIgnoreCase))
            {
                return restart(args, Path.GetDirectoryName(exe));
            }
            return 0;
        }

        /// <summary>
        /// su.exe: waits until the program that started it has ended (so its engine's port is
        /// free), then starts the program again.
        /// </summary>
        private static int restart(string[] args, string folder)
        {
            string program;
            if (args.Length >= 3 && args[0] == "3")
            {
                program = args[args.Length - 1];
            }
            else if (args.Length >= 4 && args[0] == "2")
            {
                report(string.Format("{0} is no real program: not installed", args[args.Length - 2]));
                program = Path.Combine(folder, "edisc2.exe");
            }
            else
            {
                report("expected: 3 <class> null \"<exe>\" or 2 NULL \"<new>.su\" \"<old>\"");
                return 2;
            }
            if (!string.IsNullOrEmpty(Environment.GetEnvironmentVariable("SU_NO_RESTART")))
            {
                report("SU_NO_RESTART is set: the program is not started again");
                return 0;
            }

            // The parent, while it still runs the program (it may have ended before this
            // started, and then this has another parent).
            string parent = statField(File.ReadAllText("/proc/self/stat"), 1);
            string command;
            try
            {
                command = File.ReadAllText("/proc/" + parent + "/cmdline");
            }
            catch (IOException)
            {
                command = string.Empty;
            }
            if (command.Contains(Path.GetFileName(program)))
            {
                report(string.Format("waiting for the program ({0}) to end", parent));
                while (running(parent))
                {
                    Thread.Sleep(200);
                }
            }

            ProcessStartInfo psi = new ProcessStartInfo("mono", "\"" + program + "\"");
            psi.UseShellExecute = false;
            psi.WorkingDirectory = Path.GetDirectoryName(Path.GetFullPath(program));
            Process.Start(psi);
            report(string.Format("started the program again: mono \"{0}\"", program));
            return 0;
        }

        /// <summary>True while the process runs (not ended, not left as a zombie).</summary>
        private static bool running(string pid)
        {
            try
            {
                string state = statField(File.ReadAllText("/proc/" + pid + "/stat"), 0);
                return state != "Z" && state != "X";
            }
            catch (IOException)
            {
                return false;
            }
        }

        /// <summary>
        /// A field of /proc/&lt;pid&gt;/stat after the name in brackets (which may hold spaces):
        /// 0 is the state, 1 the parent's id.
        /// </summary>
        private static string statField(string stat, int index)
        {
            return stat.Substring(stat.LastIndexOf(')') + 2).Split(' ')[index];
        }

        private static void report(string text)
        {
            string line = string.Format("{0} {1}: {2}", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), _name, text);
            Console.Error.WriteLine(line);
            try
            {
                File.AppendAllText(_log, line + Environment.NewLine, new UTF8Encoding(false));
            }
            catch (Exception x)
            {
                Console.Error.WriteLine("{0}: cannot write {1}: {2}", _name, _log, x.Message);
            }
        }

        /// <summary>
        /// HLOidCmd "program": signs the stand-in teacher in and starts the program with
        /// /token user role token.
        /// </summary>
        private static int openIdLogin(string[] args)
        {
            if (args.Length < 2 || args[0] != "HLOidCmd")
            {
                report("expected: HLOidCmd \"<path of edisc2.exe>\"");
                return 2;
            }
            string program = args[1];
            string user = Environment.GetEnvironmentVariable("HLOPENID_USER");
            string password = Environment.GetEnvironmentVariable("HLOPENID_PASSWORD");
            if (string.IsNullOrEmpty(user))
            {
                user = "oid.teacher@example.com";
                password = "secret5";
            }

            string reply;
            try
            {
                using (WebClient client = new WebClient())
                {
                    client.Encoding = Encoding.UTF8;
                    reply = client.UploadString(string.Format(LoginUrl, ApiHost,
                        Uri.EscapeDataString(user), Uri.EscapeDataString(password ?? string.Empty)), "POST", string.Empty);
                }
            }
            catch (Exception x)
            {
                report("sign-in request failed: " + x.Message);
                return 1;
            }

            string status = field(reply, "data_status");
            string role = field(reply, "authKind");
            string token = field(reply, "token");
            if (status != "succeed" || string.IsNullOrEmpty(token))
            {
                report(string.Format("sign-in of {0} refused ({1}: {2})", user, status, field(reply, "error")));
                return 1;
            }

            string arguments = string.Format("/token \"{0}\" \"{1}\" \"{2}\"", user, role, token);
            report(string.Format("signed in {0} ({1}); starting \"{2}\" {3}", user, role, program, arguments));
            ProcessStartInfo psi = new ProcessStartInfo(program, arguments);
            psi.UseShellExecute = false;
            psi.WorkingDirectory = Path.GetDirectoryName(Path.GetFullPath(program));
            Process.Start(psi);
            return 0;
        }

        /// <summary>
        /// The text value of a top-level field of the api's JSON reply, or "" when absent.
        /// </summary>
        private static string field(string json, string name)
        {
            Match m = Regex.Match(json, "\"" + name + "\"\\s*:\\s*\"((?:[^\"\\\\]|\\\\.)*)\"");
            return m.Success ? Regex.Unescape(m.Groups[1].Value) : string.Empty;
        }
    }
}
