using System;
using System.IO;

namespace ZalleRo
{
    public class ImageInfo
    {
        private string m_fullPath = null;

        public bool Exists { get; set; }

        public string FullPath {
            get
            {
                return m_fullPath;
            }
            set
            {
                // Only "..\" or ".\" prefixes (with the system's separator) are joined to the
                // current directory; other relative forms are stored unchanged.
                if (value.StartsWith (".." + Path.DirectorySeparatorChar) || value.StartsWith("." + Path.DirectorySeparatorChar))
                {
                    m_fullPath = Path.Combine(Directory.GetCurrentDirectory(), value);
                }
                else
                {
                    m_fullPath = value;
                }
            }
        }

        public ImageInfo(bool exists, string fullPath)
        {
            Exists = false;
            FullPath = fullPath;

            // Checks the raw argument rather than FullPath, so a relative path is tested against
            // the process's current directory; Exists becomes true only for a file of at least one
            // byte.
            if (System.IO.File.Exists(fullPath)) {
                System.IO.FileInfo fInfo = new System.IO.FileInfo(fullPath);
                if (fInfo.Length > 0)
                    Exists = true;
            }
        }

    }
}
