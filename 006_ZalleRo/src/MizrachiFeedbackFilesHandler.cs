/*
 * Tracks a single Mizrachi feedback PDF for a deposit. It searches a folder for files named
 * *_*_<deposit>.pdf and takes the newest by creation time. reloadFeedbackFiles searches the folder
 * found by the base handler. initFeedbackStatus either verifies a stored name or, when none is
 * stored, searches the archive file's folder. Only slot 0 of m_feedbackStatus is used, and it
 * becomes OK only after a file was found or verified.
 */
using System;
using System.Linq;

namespace ZalleRo
{
    using System.IO;

    class MizrachiFeedbackFilesHandler : FeedbackFilesHandler
    {

        string m_depositOutFileName;

        public MizrachiFeedbackFilesHandler(string postprocessExePath, string archiveFileName, string depositOutFileName, Mode mode)
            : base(postprocessExePath, archiveFileName, mode)
        {
            m_depositOutFileName = depositOutFileName;
            // Starts as RELOAD until a file is found or verified.
            m_feedbackStatus[0] = FeedbackStatus.RELOAD;
        }

        public override bool reloadFeedbackFiles()
        {
            if (this.AllFeedbacksFilesFound)
                return false;
            m_firstFeedbackFileNames.Clear();
            string feedbackFolder = null;
            // Set to RELOAD before searching, so every early return below leaves the slot
            // unresolved.
            m_feedbackStatus[0] = FeedbackStatus.RELOAD;
            try
            {
                feedbackFolder = findFeedbackFolderName();
            }
            catch (FileNotFoundException)
            {
                return false;
            }
            if (string.IsNullOrEmpty(feedbackFolder))
            {
                return false;
            }
            return loadSingleFeedbackFile(feedbackFolder);
        }

        private bool loadSingleFeedbackFile(string feedbackFolder)
        {
            // if m_depositOutFileName contains the ".zip" extension trim it since 1st feedback file doesn't contain it
            string outFileName = m_depositOutFileName;
            // The check is case-sensitive: "DEP.zip" becomes "DEP" and the pattern "*_*_DEP.pdf",
            // while a ".ZIP" suffix is kept.
            if (m_depositOutFileName.EndsWith(".zip"))
            {
                outFileName = m_depositOutFileName.Substring(0, m_depositOutFileName.Length - 4);
            }
            string pattern = "*_*_" + outFileName + ".pdf";

            if (!Directory.Exists(feedbackFolder))
            {
                ZalleRoAPI.s_logger.Debug("MizrachiFeedbackFilesHandler loadSingleFeedbackFile - missing directory :" + feedbackFolder);
                m_feedbackStatus[0] = FeedbackStatus.RELOAD;
                return false;
            }

            DirectoryInfo hdDirectoryInWhichToSearch = new DirectoryInfo(feedbackFolder);

            // Sorted newest first, so First below picks the most recently created match.
            var dirInfo = from d in Directory.GetFiles(hdDirectoryInWhichToSearch.FullName, pattern)
                          orderby new FileInfo(d).CreationTime descending
                          select d;

            if (!dirInfo.Any())
            {
                ZalleRoAPI.s_logger.Debug("MizrachiFeedbackFilesHandler loadSingleFeedbackFile - no matching files found :" + pattern);
                m_feedbackStatus[0] = FeedbackStatus.RELOAD;
                return false;
            }
            string feedBackFileName = dirInfo.First();

            m_firstFeedbackFileNames.Add(feedBackFileName);
            ZalleRoAPI.s_logger.Debug("MizrachiFeedbackFilesHandler loadSingleFeedbackFile - 1st feedback file found: " + feedBackFileName);
            m_feedbackStatus[0] = FeedbackStatus.OK;

            return true;
        }

        public override bool openFeedbackFiles(int zeroBasedFeedbackNum)
        {
            // Only index 0 is valid; any other index is logged and gives false.
            if (zeroBasedFeedbackNum == 0)
            {
                if (m_feedbackStatus[0] == FeedbackStatus.OK)
                {
                    try
                    {
                        System.Diagnostics.Process.Start(m_firstFeedbackFileNames[0]);
                    }
                    catch (System.Exception exc)
                    {
                        ZalleRoAPI.s_logger.Error("MizrachiFeedbackFilesHandler.openFeedbackFiles(): exception thrown during pdf file display:" + exc.Message + "stack: " + exc.StackTrace);
                        return false;
                    }
                    return true;
                }
                else
                {
                    ZalleRoAPI.s_logger.Error("MizrachiFeedbackFilesHandler.openFeedbackFiles(): unable to display missing file");
                }
            }
            else
            {
                ZalleRoAPI.s_logger.Error("MizrachiFeedbackFilesHandler.openFeedbackFiles(): got invalid feedback index: " + zeroBasedFeedbackNum.ToString());
            }
            return false;
        }

        public override bool initFeedbackStatus()
        {
            // A stored name is used only when exactly one non-empty entry exists; otherwise the
            // archive file's folder is searched.
            if (m_firstFeedbackFileNames.Count == 1 && !string.IsNullOrEmpty(m_firstFeedbackFileNames[0]))
            {
                // Verification needs a .PDF suffix, ignoring case, and an existing file; it can
                // set OK but never resets the slot.
                if (m_firstFeedbackFileNames[0].EndsWith(".PDF", System.StringComparison.InvariantCultureIgnoreCase))
                {
                    if (File.Exists(m_firstFeedbackFileNames[0]))
                    {
                        m_feedbackStatus[0] = FeedbackStatus.OK;
                    }
                    else
                    {
                        ZalleRoAPI.s_logger.Debug("MizrachiFeedbackFilesHandler initFeedbackStatus - 1st feedback file does not exist:" + m_firstFeedbackFileNames[0]);
                    }
                }
                else
                {
                    ZalleRoAPI.s_logger.Debug("MizrachiFeedbackFilesHandler initFeedbackStatus - 1st feedback file does not fit Mizrachi name pattern:" + m_firstFeedbackFileNames[0]);
                }
            }
            else
            {
                FileInfo archFileInfo = new FileInfo(ArchiveFileName);
                string feedbackFolder = archFileInfo.Directory.FullName;
                // DataUpdated records whether the search found a file.
                if (!(DataUpdated = loadSingleFeedbackFile(feedbackFolder)))
                {
                    ZalleRoAPI.s_logger.Debug("MizrachiFeedbackFilesHandler initFeedbackStatus - no feedback file name supplied:");
                }
            }
            return AllFeedbacksFilesFound;
        }
    }
}
