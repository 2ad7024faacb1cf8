// Stand-in for Windows Script Host's shell object WScript.Shell (COM), which is the host's and not on Linux:
// creating it through its CLSID aborts Mono. CreateShortcut gives a shortcut object; Save writes it, with its
// target and icon, to the file the caller named, as plain "key=value" lines under [Shortcut] instead of a
// binary .lnk.
using System.IO;

namespace IWshRuntimeLibrary
{
    public class WshShell
    {
        public WshShortcut CreateShortcut(string PathLink)
        {
            return new WshShortcut(PathLink);
        }
    }

    public class WshShortcut
    {
        public WshShortcut(string PathLink)
        {
            FullName = PathLink;
        }

        public string FullName { get; }

        public string TargetPath { get; set; } = "";

        public string IconLocation { get; set; } = "";

        public void Save()
        {
            File.WriteAllText(FullName, "[Shortcut]\nTargetPath=" + TargetPath + "\nIconLocation=" + IconLocation + "\n");
        }
    }
}
