// Stand-ins for the publisher's other programs that edisc2 starts, which these machines lack:
//   su.exe                  the updater (restart after the settings, run the downloaded *.su)
//   telledor_installer.exe  the book installer (a download row's "install")
//   OID\HLOpenID.exe        the sign-in helper (the V2 login page's button)
// One source, built three times beside edisc2.exe by src/edisc2.csproj (target
// StandInPrograms, Mono's mcs); each copy knows which one it is by its file name.
// Each reports its arguments on stderr and appends them to <name>.log beside itself.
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
            return 0;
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
