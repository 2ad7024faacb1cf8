// Stand-in for the cabinet libraries ZalleRo calls (Microsoft.Deployment.Compression,
// Microsoft.Deployment.Compression.Cab and CSCreateCabinet.SignableCabinetPackage): a cabinet is
// packed by Debian's gcab and signed with a PKCS#12 certificate by Debian's osslsigncode.
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;

namespace Microsoft.Deployment.Compression
{
    public enum CompressionLevel { None, Min, Normal, Max }

    public class ArchiveProgressEventArgs : EventArgs
    {
    }
}

namespace Microsoft.Deployment.Compression.Cab
{
    public class CabInfo
    {
        public string FullName { get; }

        public CabInfo(string path)
        {
            FullName = Path.GetFullPath(path);
        }

        /// <summary>Packs the files of sourceDirectory, by their paths relative to it.</summary>
        public void Pack(string sourceDirectory, bool includeSubdirectories, CompressionLevel compLevel, EventHandler<ArchiveProgressEventArgs> progressHandler)
        {
            string dir = Path.GetFullPath(sourceDirectory);
            var files = Directory.GetFiles(dir, "*", includeSubdirectories ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly)
                .Select(f => f.Substring(dir.Length).TrimStart(Path.DirectorySeparatorChar));
            if (File.Exists(FullName))
            {
                File.Delete(FullName);
            }
            string args = (compLevel == CompressionLevel.None ? "-c " : "-cz ") + Quote(FullName) + " " + string.Join(" ", files.Select(Quote));
            Run("gcab", args, dir);
            progressHandler?.Invoke(this, new ArchiveProgressEventArgs());
        }

        protected static string Quote(string arg)
        {
            return "\"" + arg + "\"";
        }

        /// <summary>Runs a tool and throws with its error output when it fails.</summary>
        protected static void Run(string tool, string args, string workingDirectory)
        {
            var info = new ProcessStartInfo(tool, args)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                WorkingDirectory = workingDirectory
            };
            using (var process = Process.Start(info))
            {
                string output = process.StandardOutput.ReadToEnd();
                string error = process.StandardError.ReadToEnd();
                process.WaitForExit();
                if (process.ExitCode != 0)
                {
                    throw new IOException(string.Format("{0} failed ({1}): {2}{3}", tool, process.ExitCode, error, output).Trim());
                }
            }
        }
    }
}

namespace CSCreateCabinet
{
    using Microsoft.Deployment.Compression.Cab;

    public class SignableCabinetPackage : CabInfo
    {
        private SignableCabinetPackage(string path) : base(path)
        {
        }

        public static SignableCabinetPackage LoadOrCreateCab(string path)
        {
            return new SignableCabinetPackage(path);
        }

        public static SignableCabinetPackage LoadCab(string path)
        {
            if (!File.Exists(path))
            {
                throw new FileNotFoundException("Cabinet not found", path);
            }
            return new SignableCabinetPackage(path);
        }

        /// <summary>Signs the cabinet in place; the certificate path may come quoted.</summary>
        public void Sign(string certificatePath, string password)
        {
            string signed = FullName + ".signed";
            Run("osslsigncode", string.Format("sign -pkcs12 {0} -pass {1} -in {2} -out {3}",
                Quote(certificatePath.Trim('"')), Quote(password ?? ""), Quote(FullName), Quote(signed)), Path.GetDirectoryName(FullName));
            File.Delete(FullName);
            File.Move(signed, FullName);
        }
    }
}
