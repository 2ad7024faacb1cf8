/*
 * Tracks the two Leumi feedback PDFs for one deposit: slot 0 is <deposit>.BLL_0.PDF and slot 1 is
 * <deposit>.BLL.PDF. Both are looked up in the folder the base handler finds or, when no name is
 * stored, in the archive file's folder. Each slot of m_feedbackStatus is OK once its file was seen
 * on disk; a failed lookup sets it back to RELOAD. reloadSingleFeedbackFile stores the expected
 * path even when the file is missing, and openFeedbackFiles and initFeedbackStatus later use it.
 * getBitmapForFeedback maps each slot's status to an icon.
 */
using System;
using System.Drawing;
using System.IO;

namespace ZalleRo
{
    class LeumiFeedbackFilesHandler : FeedbackFilesHandler
    {
        string m_depositOutFileName;

        public LeumiFeedbackFilesHandler(string postprocessExePath, string archiveFileName, string depositOutFileName, Mode mode)
            : base(postprocessExePath, archiveFileName, mode)
        {
            m_depositOutFileName = depositOutFileName;
            // Both slots start as RELOAD, so AllFeedbacksFilesFound stays false until both files
            // are confirmed.
            m_feedbackStatus[0] = FeedbackStatus.RELOAD;
            m_feedbackStatus[1] = FeedbackStatus.RELOAD;
        }

        public override bool reloadFeedbackFiles()
        {
            // Returns true only when this call found both files; false when either is missing or
            // both were already known.
            if (this.AllFeedbacksFilesFound)
                return false;
            m_firstFeedbackFileNames.Clear();
            string feedbackFolder = null;
            try
            {
                feedbackFolder = findFeedbackFolderName();
            }
            catch (FileNotFoundException)
            {
                // A missing feedback folder resets both slots so the next reload starts again from
                // scratch.
                m_feedbackStatus[0] = FeedbackStatus.RELOAD;
                m_feedbackStatus[1] = FeedbackStatus.RELOAD;
                return false;
            }
            // The second file is looked up only after the first is present.
            if (reloadSingleFeedbackFile(feedbackFolder, 0))
            {
                return reloadSingleFeedbackFile(feedbackFolder, 1);
            }
            return false;
        }

        public bool reloadSingleFeedbackFile(string feedbackFolder, int feedBackNum)
        {
            if (AllFeedbacksFilesFound)
                return false;

            // Clears only the name of the slot being reloaded; the other slot keeps its name.
            if (feedBackNum == 0)
            {
                m_firstFeedbackFileNames.Clear();
            }
            else
            {
                m_secondfFeedbackFileName = "";
            }

            if (String.IsNullOrEmpty(feedbackFolder))
            {
                m_feedbackStatus[feedBackNum] = FeedbackStatus.RELOAD;
                return false;
            }

            string[] patterns = { ".BLL_0.PDF", ".BLL.PDF" };
            // For a deposit name X this builds X.BLL_0.PDF for slot 0 and X.BLL.PDF for slot 1
            // inside the folder.
            string feedBackFileName = feedbackFolder + Path.DirectorySeparatorChar + m_depositOutFileName + patterns[feedBackNum];
            // The expected name is stored before the existence check, so openFeedbackFiles and
            // initFeedbackStatus can use it later.
            if (feedBackNum == 0)
            {
                m_firstFeedbackFileNames.Add(feedBackFileName);
            }
            else
            {
                m_secondfFeedbackFileName = feedBackFileName;
            }
            if (File.Exists(feedBackFileName))
            {
                ZalleRoAPI.s_logger.Debug(string.Format("LeumiFeedbackFilesHandler reloadSingleFeedbackFile no {0} - file found:", feedBackNum) + feedBackFileName);
                m_feedbackStatus[feedBackNum] = FeedbackStatus.OK;
            }
            else
            {
                ZalleRoAPI.s_logger.Debug(string.Format("LeumiFeedbackFilesHandler reloadSingleFeedbackFile  no {0} - file not found:", feedBackNum) + feedBackFileName);
                m_feedbackStatus[feedBackNum] = FeedbackStatus.RELOAD;
                return false;
            }

            return true;
        }

        public override bool openFeedbackFiles(int zeroBasedFeedbackNum)
        {
            if (zeroBasedFeedbackNum == 0)
            {
                // Slot 0 opens the first stored name.
                return openFeedbackFile(m_feedbackStatus[0], m_firstFeedbackFileNames[0]);
            }
            else if (zeroBasedFeedbackNum == 1)
            {
                return openFeedbackFile(m_feedbackStatus[1], m_secondfFeedbackFileName);
            }

            return false;
        }

        private bool openFeedbackFile(FeedbackStatus status, string fileName)
        {
            // Only an OK slot is opened; Process.Start hands the PDF to the application associated
            // with it, and any failure is logged and gives false.
            if (status == FeedbackStatus.OK)
            {
                try
                {
                    System.Diagnostics.Process.Start(fileName);
                }
                catch (System.Exception exc)
                {
                    ZalleRoAPI.s_logger.Error("LeumiFeedbackFilesHandler.openFeedbackFiles(): exception thrown during pdf file display:" + exc.Message + "stack: " + exc.StackTrace);
                    return false;
                }
                return true;
            }
            return false;
        }

        private bool initFeedbackStatus(int feedbackNum, string feedbackFileName, string pattern)
        {
            // A stored name is only verified: it must end with the slot's suffix, ignoring case,
            // and exist. This can set OK but never sets RELOAD.
            if (feedbackFileName.NonEmpty())
            {
                if (feedbackFileName.EndsWith(pattern, System.StringComparison.InvariantCultureIgnoreCase))
                {
                    if (File.Exists(feedbackFileName))
                    {
                        m_feedbackStatus[feedbackNum] = FeedbackStatus.OK;
                    }
                    else
                    {
                        ZalleRoAPI.s_logger.Debug(string.Format("LeumiFeedbackFilesHandler initFeedbackStatus - feedback {0} file does not exist: {1}", feedbackNum, feedbackFileName));
                    }
                }
                else
                {
                    ZalleRoAPI.s_logger.Debug(string.Format("LeumiFeedbackFilesHandler initFeedbackStatus - feedback  {0} file does not fit Leumi name pattern: {1}", feedbackNum, feedbackFileName));
                }
            }
            else
            {
                // Without a stored name, the slot is looked up in the archive file's folder, and
                // DataUpdated records whether it was found.
                FileInfo archFileInfo = new FileInfo(ArchiveFileName);
                string feedbackFolder = archFileInfo.DirectoryName;
                if (!(DataUpdated = reloadSingleFeedbackFile(feedbackFolder, feedbackNum))) // file not found
                {
                    ZalleRoAPI.s_logger.Debug("LeumiFeedbackFilesHandler initFeedbackStatus - no feedback file name supplied:");
                }
            }
            return true;
        }

        public override bool initFeedbackStatus()
        {
            // Slot 0 is checked only when exactly one first name is stored; otherwise it keeps its
            // current status. Slot 1 is always checked.
            if (this.m_firstFeedbackFileNames.Count == 1)
            {
                initFeedbackStatus(0, m_firstFeedbackFileNames[0], ".BLL_0.PDF");
            }
            initFeedbackStatus(1, m_secondfFeedbackFileName, ".BLL.PDF");
            return this.AllFeedbacksFilesFound;
        }

        public override bool AllFeedbacksFilesFound
        {
            get
            {
                return m_feedbackStatus[0] == FeedbackStatus.OK && m_feedbackStatus[1] == FeedbackStatus.OK;
            }
        }

        public override Bitmap getBitmapForFeedback(int zeroBasedFeedback)
        {
            if ((zeroBasedFeedback < 0) || (zeroBasedFeedback > 1))
                return null;

            // Status values other than OK and RELOAD give no bitmap.
            switch (getFeedbackStatus()[zeroBasedFeedback])
            {
                case FeedbackStatus.OK: return ZalleRo.Properties.Resources.ImageOk;
                case FeedbackStatus.RELOAD: return ZalleRo.Properties.Resources.reload;
            }
            return null;
        }
    }
}
