// Stand-in for IWshRuntimeLibrary, the COM interop library of the Windows Script Host
// (wshom.ocx), for building and running the program where Windows is not: only the shortcut
// members HLWin32 uses. Save writes the shortcut as a plain text file naming its target,
// arguments and working folder; a real .lnk is a binary Windows format.
using System.IO;
using System.Text;

namespace IWshRuntimeLibrary
{
    public interface IWshShortcut
    {
        string TargetPath { get; set; }
        string Arguments { get; set; }
        string WorkingDirectory { get; set; }
        string Description { get; set; }
        void Save();
    }

    public class WshShell
    {
        /// <summary>
        /// A new shortcut to be saved at PathLink; cast the result to IWshShortcut, as with the
        /// COM library.
        /// </summary>
        public object CreateShortcut(string PathLink)
        {
            return new TextShortcut(Path.GetFullPath(PathLink));
        }

        private class TextShortcut : IWshShortcut
        {
            private const string Header = "; shortcut written by the Windows Script Host stand-in (a real .lnk is a binary Windows format)";

            private readonly string _fullName;
            public string TargetPath { get; set; }
            public string Arguments { get; set; }
            public string WorkingDirectory { get; set; }
            public string Description { get; set; }

            public TextShortcut(string fullName)
            {
                _fullName = fullName;
            }

            public void Save()
            {
                File.WriteAllLines(_fullName, new string[]
                {
                    Header,
                    "TargetPath=" + TargetPath,
                    "Arguments=" + Arguments,
                    "WorkingDirectory=" + WorkingDirectory,
                    "Description=" + Description,
                }, new UTF8Encoding(false));
            }
        }
    }
}
