using System.IO;

namespace ZalleRo
{
    /// <summary>
    /// Beside ZalleRoAPI's named mutex: a lock on a file in the temp folder, held while the API is
    /// initialised, so that a second running copy is refused also where the named mutex does not
    /// reach other processes (Mono on Linux).
    /// </summary>
    static class SingleCopyLock
    {
        private static FileStream s_lockFile;

        public static bool acquire()
        {
            if (s_lockFile != null)
            {
                return true;
            }
            var file = new FileStream(Path.Combine(Path.GetTempPath(), "{34F523CF-AB07-481B-B966-DDB3CC80B810}.lock"),
                FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite);
            try
            {
                file.Lock(0, 1);
            }
            catch (IOException)
            {
                file.Dispose();
                return false;
            }
            s_lockFile = file;
            return true;
        }

        public static void release()
        {
            s_lockFile?.Dispose();
            s_lockFile = null;
        }
    }
}
