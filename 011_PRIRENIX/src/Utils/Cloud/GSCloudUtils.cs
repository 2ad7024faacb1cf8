using System;

namespace PRIRENIX.Utils.Cloud
{
    /// <summary>
    /// The settings for posting archive files to a cloud address (set by frmMain from PRIRENIX.ini), and
    /// the test of such an address.
    /// </summary>
    public static class GSCloudUtils
    {
        public static readonly object m_lock_objGenAccess = new object();

        public static bool PostFile_bEn = false;
        public static int PostFile_iTimeoutMs = 30000;
        public static int PostFile_iNofAttempts = 3;
        public static int PostFile_iDelayBetweenAttemptsMs = 1000;

        /// <summary>
        /// A cloud archive is a web address (http or https), not a folder.
        /// </summary>
        public static bool bIsPathCloud(string strPath)
        {
            return Uri.TryCreate((strPath ?? "").Trim(), UriKind.Absolute, out Uri uri) && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps);
        }
    }
}
