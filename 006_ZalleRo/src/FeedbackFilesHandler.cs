/*
 * Base for per-bank handlers of deposit feedback files. It holds a two-slot status array, of which
 * the shown code reads slot 0, a list of first feedback file names and a second file name, and it
 * maps status to an icon. Mode decides where feedback is looked for: in SFTP mode the archive
 * file's directory; otherwise a folder named by an ini file with ActionType=1 in the services
 * folder under the postprocess exe path. reloadFeedbackFiles, initFeedbackStatus and
 * openFeedbackFiles are virtual with fixed defaults, so subclasses supply the real searching.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace ZalleRo
{
    public class FeedbackFilesHandler
    {
        /// <summary>
        /// Slot 0 counts as found for OK and WARNING. RELOAD selects the reload icon, and NA is the
        /// state the constructor sets.
        /// </summary>
        public enum FeedbackStatus { OK, WARNING, RELOAD, NA };
        public enum Mode { CyberArk, SFTP };
        /// <summary>
        /// Two slots, both NA at construction.
        /// </summary>
        protected FeedbackStatus[] m_feedbackStatus;
        protected List<string> m_firstFeedbackFileNames;
        protected string m_secondfFeedbackFileName;
        /// <summary>
        /// Shared by every instance and created once by the static constructor.
        /// </summary>
        protected static Bitmap s_openFeedbackImage;
        private string _feedbackReloadCmdLineArgument = "";
        public string FeedbacksAuxilliaryDirectory { get; set; }

        public string ArchiveFileName { get; set; }

        public bool Cash { get; set; }
        public string DepositID { get; set; }

        public Mode m_mode { get; set; }

        public bool DataUpdated { get; set; }

        static FeedbackFilesHandler()
        {

            // Scaled to 28 by 28 pixels once, so getBitmapForFeedback returns the same object each
            // time.
            s_openFeedbackImage = new Bitmap(ZalleRo.Properties.Resources.folder_open, 28, 28);
        }

        /// <summary>
        /// On first read, it takes the folder that findFeedbackFolderName finds. An exception makes
        /// it return null.
        /// </summary>
        public string FeedbackReloadCmdLineArgument
        {
            get
            {
                // Null counts as empty, so after a failed search the next read tries again.
                if (String.IsNullOrEmpty(_feedbackReloadCmdLineArgument))
                {
                    ZalleRoAPI.s_logger.Debug("_feedbackReloadCmdLineArgument is empty, running findFeedbackFolderName()");
                    try
                    {
                        _feedbackReloadCmdLineArgument = this.findFeedbackFolderName();
                    }
                    catch (Exception exc)
                    {
                        ZalleRoAPI.s_logger.Error("FeedbackReloadCmdLineArgument - get: exception occurred during findFeedbackFolderName() call: " + exc.Message + ", stack: " + exc.StackTrace);
                        _feedbackReloadCmdLineArgument = null;
                        return null;
                    }

                }
                return _feedbackReloadCmdLineArgument;
            }
            set
            {
                _feedbackReloadCmdLineArgument = value;

                // ini file has to be found. This code scans for the ini file according to the path in _feedbackReloadCmdLineArgument
                FileInfo fileInfo = new FileInfo(_feedbackReloadCmdLineArgument);
                DirectoryInfo dirInfo = fileInfo.Directory;
                FileInfo[] iniFiles = dirInfo.GetFiles("*.ini");
                bool found = false;
                string uploadFileName = _feedbackReloadCmdLineArgument;
                foreach (FileInfo file in iniFiles)
                {
                    // The assignment inside the condition keeps found true for the check after the
                    // loop.
                    if (found = File.ReadAllLines(file.FullName).Where(l => l.StartsWith("ActionType=1")).Any())
                    {
                        _feedbackReloadCmdLineArgument = file.FullName;
                        ZalleRoAPI.s_logger.Error("found ini file for download: " + file.FullName + "! Upload file name is " + uploadFileName);
                        break;
                    }
                }
                if (!found)
                {
                    ZalleRoAPI.s_logger.Error("failed to find ini file for download! Upload file name is " + uploadFileName);
                }
            }
        }
        public DateTime UploadDate { get; set; }
        /// <summary>
        /// Reads only slot 0.
        /// </summary>
        public virtual bool AllFeedbacksFilesFound { get { return (m_feedbackStatus[0] == FeedbackFilesHandler.FeedbackStatus.OK || m_feedbackStatus[0] == FeedbackFilesHandler.FeedbackStatus.WARNING); } }
        public bool DistiributionDateFound { get; set; }

        public FeedbackFilesHandler(string postprocessExePath, string archiveFileName, Mode mode)
        {
            ZalleRoAPI.s_logger.Debug(String.Format( "FeedbackFilesHandler ctor. Got postprocessExePath: {0}, archiveFileName {1}, mode = {2}", postprocessExePath, archiveFileName, mode));
            DataUpdated = false;
            m_mode = mode;
            DistiributionDateFound = false;
            // SFTP mode keeps feedback beside the archive file. The other mode keeps the exe path,
            // under which findFeedbackFolderName looks for a services folder.
            if (m_mode == Mode.SFTP)
            {
                FileInfo fi = new FileInfo(archiveFileName);
                FeedbacksAuxilliaryDirectory = fi.DirectoryName;
            }
            else
            {
                FeedbacksAuxilliaryDirectory = postprocessExePath;
            }
            

            m_firstFeedbackFileNames = new List<string>();
            ArchiveFileName = archiveFileName;

            // Both slots start at NA, so AllFeedbacksFilesFound is false until a subclass sets
            // slot 0.
            m_feedbackStatus = new FeedbackStatus[] { FeedbackStatus.NA, FeedbackStatus.NA};
        }

        public void addFirstFeedbackFileName(string filename)
        {
            m_firstFeedbackFileNames.Add(filename);
        }

        public void setSecondFeedbackFileName(string filename)
        {
            m_secondfFeedbackFileName = filename;
        }



        public virtual bool initFeedbackStatus()
        {
            return false;
        }

        public string findFeedbackFolderName()
        {
            return findFeedbackFolderName(m_mode, FeedbacksAuxilliaryDirectory);
        }

        /// <summary>
        /// In SFTP mode the directory is returned as given, without checking it. Otherwise ini
        /// files in "&lt;dir&gt;\services" are read as windows-1255 text, newest creation time
        /// first. The first file that has a line containing "ActionType=1" and a "FolderName=" line
        /// naming an existing folder wins. Throws FileNotFoundException when the directory is empty
        /// or services is missing, and returns null when no ini file qualifies.
        /// </summary>
        public static string findFeedbackFolderName(Mode mode, string feedbacksAuxilliaryDirectory)
        {
            if (mode == Mode.SFTP)
            {
                return feedbacksAuxilliaryDirectory;
            }
            if (String.IsNullOrEmpty(feedbacksAuxilliaryDirectory))
            {
                ZalleRoAPI.s_logger.Warn("findFeedBackFolderName: FolderName - PostprocessExePath is null or empty ");
                throw new FileNotFoundException("findFeedBackFolderName: FolderName - PostprocessExePath is null or empty");
            }
            var dirInfo = new DirectoryInfo(feedbacksAuxilliaryDirectory + @"\services");
            string folderName = null;

            if (dirInfo.Exists)
            {
                var iniFiles = Directory.GetFiles(dirInfo.FullName, "*.ini").OrderByDescending(d => new FileInfo(d).CreationTime);

                foreach (string FileName in iniFiles)
                {
                    ZalleRoAPI.s_logger.Debug("findFeedBackFolderName: search in file " + FileName);
                    List<string> lines = File.ReadLines(FileName, Encoding.GetEncoding("windows-1255")).ToList();
                    var Items = lines.Where(l => Regex.IsMatch(l, "ActionType=1"));

                    if (Items.Count() != 0)
                    {
                        var folderNameLines = lines.Where(l => Regex.IsMatch(l, "^" + "FolderName="));
                        if (folderNameLines.Count() != 0)
                        {
                            var parsed = folderNameLines.First().Split('=');
                            // A value that itself contains '=' splits into more than two parts, so
                            // that file is skipped.
                            if (parsed.Count() != 2)
                            {
                                ZalleRoAPI.s_logger.Warn("findFeedBackFolderName: FolderName - invalid pattern " + folderNameLines.First());
                                continue;
                            }
                            folderName = parsed[1];

                            if (!String.IsNullOrEmpty(feedbacksAuxilliaryDirectory) && !DepositProcessor.IsFullPath(folderName))
                            {
                                // after all exe.path was in the same dir as ini file, I would like to keep this operation intact, 
                                // meaning if something is relative, prepend with current dir 
                                ZalleRoAPI.s_logger.Debug("findFeedBackFolderName: FolderName is not root, looking at exe folder");
                                // A relative name is joined to the exe directory: "C:\app" and
                                // "FolderName=feedback" give "C:\app\feedback".
                                folderName = feedbacksAuxilliaryDirectory + Path.DirectorySeparatorChar + folderName;
                            }
                            ZalleRoAPI.s_logger.Debug("findFeedBackFolderName: FolderName - found folder name " + folderName);

                            if (!Directory.Exists(folderName))
                            {
                                ZalleRoAPI.s_logger.Error("findFeedbackFolderName: directory does not exist:" + folderName);
                                folderName = null;
                                continue; // get next ini file
                            }
                            feedbacksAuxilliaryDirectory = FileName;
                            return folderName;
                        }
                    }
                }
            }
            else
            {
                ZalleRoAPI.s_logger.Error("failed to find directory " + dirInfo.FullName);
                throw new FileNotFoundException("Directory does not exist");
            }
            return folderName;
        }

        /// <summary>
        /// ToArray gives a copy, so callers cannot change the handler's list.
        /// </summary>
        public string[] getBankFirstFeedbackFileNames()
        {
            return m_firstFeedbackFileNames.ToArray();
        }

        public string getBankSecondFeedbackFileName()
        {
            return m_secondfFeedbackFileName;
        }

        public virtual bool reloadFeedbackFiles()
        {
            return false;
        }

        /// <summary>
        /// Returns the array itself, not a copy, so changes made by callers reach the handler.
        /// </summary>
        public virtual FeedbackStatus[] getFeedbackStatus()
        {
            return m_feedbackStatus;
        }

        public virtual bool openFeedbackFiles(int zeroBasedFeedbackNum)
        {
            return true;
        }

        /// <summary>
        /// Only index 0 has an icon: the shared folder image for OK, the reload resource for
        /// RELOAD, and null for WARNING, NA or any other index.
        /// </summary>
        public virtual Bitmap getBitmapForFeedback(int zeroBasedFeedback)
        {
            if (zeroBasedFeedback == 0)
            {
                switch (getFeedbackStatus()[zeroBasedFeedback])
                {
                    case FeedbackStatus.OK:
                        return s_openFeedbackImage;
                    case FeedbackStatus.RELOAD:
                        return ZalleRo.Properties.Resources.reload;
                    default:
                        return null;
                }
            }

            return null;
        }

    }
}
