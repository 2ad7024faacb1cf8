/*
 * Tracks the one HTML feedback file expected for the deposit in DepositID. It sets slot 0 of the
 * inherited status array to OK when the file is found and to RELOAD when it is not.
 * initFeedbackStatus checks a remembered file name against the deposit pattern, or searches the
 * archive file's directory when no single name is remembered. reloadFeedbackFiles calls it first
 * and, when that finds nothing, searches the folder that findFeedbackFolderName gives. The
 * searches store the path in slot 0 of m_firstFeedbackFileNames, and openFeedbackFiles reads it
 * from there.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace ZalleRo
{
    class DiscontFeedbackFilesHandler : FeedbackFilesHandler
    {
        private decimal m_totalDepositAmount;

        public DiscontFeedbackFilesHandler(string postprocessExePath, string archiveFileName, string depositId, FeedbackFilesHandler.Mode mode, decimal totalDepositAmount)
            : base(postprocessExePath, archiveFileName, mode)
        {
            DepositID     = depositId;
            // Starts as RELOAD rather than the base's NA, so before any search
            // getBitmapForFeedback shows the reload image and AllFeedbacksFilesFound is false.
            this.m_feedbackStatus[0] = FeedbackStatus.RELOAD;
            m_totalDepositAmount = totalDepositAmount;
        }

        public override bool reloadFeedbackFiles()
        {
            // Cheaper checks come first. A remembered file that still exists, or a match in the
            // archive file's directory, sets OK and ends here with false, meaning no new folder
            // search was done.
            initFeedbackStatus();
            if (AllFeedbacksFilesFound)
            {
                return false;
            }
            if (String.IsNullOrEmpty(DepositID))
            {
                ZalleRoAPI.s_logger.Warn("DiscontFeedbackFilesHandler.reloadFeedbackFiles(): DepositID is empty, bailing out...");
                return false;
            }
            // Cleared so the search below starts from an empty list, and reloadSingleFeedbackFile
            // adds the new path as the only entry.
            this.m_firstFeedbackFileNames.Clear();
            string feedbackFolder = null;
            try
            {
                // In SFTP mode this is the auxiliary directory itself. In the other mode it throws
                // FileNotFoundException when the exe path or its services folder is missing, and
                // returns null when no ini file names an existing folder; both cases leave the
                // status at RELOAD.
                feedbackFolder = findFeedbackFolderName();
            }
            catch (System.IO.FileNotFoundException)
            {
                this.m_feedbackStatus[0] = FeedbackStatus.RELOAD;
                return false;
            }
            if (String.IsNullOrEmpty(feedbackFolder))
            {
                this.m_feedbackStatus[0] = FeedbackStatus.RELOAD;
                return false;
            }
            return reloadSingleFeedbackFile(feedbackFolder);
        }

        private bool reloadSingleFeedbackFile(string feedbackFolder)
        {
            string newFile;
            try
            {
                // This is a wildcard, not a regex: for DepositID "123" the pattern is
                // "*123*.HTM*", which matches a name like "dep123_ack.HTML". The first name
                // returned is used even when several match.
                string searchPattern = String.Format("*{0}*.HTM*", DepositID);
                newFile = Directory.GetFiles(feedbackFolder, searchPattern).FirstOrDefault();
            }
            catch (Exception exc)
            {
                // A failure in the directory search, such as a missing folder, is logged and
                // treated as not found, but the status is left as it was.
                ZalleRoAPI.s_logger.Error("DiscontFeedbackFilesHandler.reloadSingleFeedbackFile: exception caught: "+ exc.Message);
                return false;
            }
          
            if (!String.IsNullOrEmpty(newFile))
            {
                m_feedbackStatus[0] = FeedbackStatus.OK;
                // Overwrites slot 0 instead of appending, so repeated calls do not grow the list;
                // initFeedbackStatus checks the remembered name only when the list holds exactly
                // one entry.
                if (this.m_firstFeedbackFileNames.Count > 0)
                {
                    this.m_firstFeedbackFileNames[0] = newFile;
                }
                else
                {
                    this.m_firstFeedbackFileNames.Add(newFile);
                }
                ZalleRoAPI.s_logger.Debug("DiscontFeedbackFilesHandler reloadSingleFeedbackFile - 1st feedback file found:" + this.m_firstFeedbackFileNames.First());
            }
            else
            {
                ZalleRoAPI.s_logger.Debug("DiscontFeedbackFilesHandler reloadSingleFeedbackFile - 1st feedback file not found");
                this.m_feedbackStatus[0] = FeedbackStatus.RELOAD;
                return false;
            }
            // True means a file was found and stored; initFeedbackStatus records this result in
            // DataUpdated.
            return true;
        }

        /// <summary>
        /// Only index 0 is valid here. The stored path is handed to Process.Start so the system
        /// opens it with its associated program. Returns false for any other index, when the file
        /// has not been found, or when the start throws.
        /// </summary>
        public override bool openFeedbackFiles(int zeroBasedFeedbackNum)
        {
            if (zeroBasedFeedbackNum == 0)
            {
                if (AllFeedbacksFilesFound)
                {
                    try
                    {
                        Process.Start(m_firstFeedbackFileNames[0]);
                    }
                    catch (Exception exc)
                    {
                        ZalleRoAPI.s_logger.Error("DiscontFeedbackFilesHandler.openFeedbackFiles(): exception thrown during pdf file display:" + exc.Message + "stack: " + exc.StackTrace);
                        return false;
                    }

                    return true;

                }
                else
                {
                    ZalleRoAPI.s_logger.Error("DiscontFeedbackFilesHandler.openFeedbackFiles(): unable to display missing file");

                }
            }
            else
            {
                ZalleRoAPI.s_logger.Error("DiscontFeedbackFilesHandler.openFeedbackFiles(): got invalid feedback index: " + zeroBasedFeedbackNum.ToString());


            }
            return false;
        }

        /// <summary>
        /// Sets slot 0 without a full folder search when possible. With exactly one remembered
        /// name, that name must match the regex for DepositID; if the file is gone, its directory
        /// is searched for another match. With no remembered names or several, the archive file's
        /// directory is searched instead. Returns AllFeedbacksFilesFound.
        /// </summary>
        public override bool initFeedbackStatus()
        {
            if ((m_firstFeedbackFileNames.Count == 1) && !String.IsNullOrEmpty(m_firstFeedbackFileNames[0]) )
            {
                // The regex is unanchored: for DepositID "123" the pattern ".*123.*.HTM*" matches
                // "C:\fb\dep123.HTML". A name that does not match leaves the status unchanged.
                string pattern = String.Format(".*{0}.*.HTM*", DepositID);
                if (Regex.IsMatch(m_firstFeedbackFileNames[0], pattern))
                {
                    if (System.IO.File.Exists(m_firstFeedbackFileNames[0]))
                    {
                        m_feedbackStatus[0] =  FeedbackStatus.OK;
                    }
                    else
                    {
                        FileInfo fi = new FileInfo(m_firstFeedbackFileNames[0]);
                        // A missing directory ends the check with false and leaves the status as
                        // it was.
                        if (!Directory.Exists(fi.Directory.FullName))
                        {
                            ZalleRoAPI.s_logger.Error("DiscontFeedbackFilesHandler initFeedbackStatus: " + fi.Directory.FullName + " doesn't exist");
                            return false;
                        }

                        // The same pattern string is passed as the file-search pattern; the first
                        // result replaces the remembered name and sets OK.
                        string[] files = Directory.GetFiles(fi.Directory.FullName, pattern);
                        if (files == null || files.Length == 0)
                        {
                              ZalleRoAPI.s_logger.Warn("DiscontFeedbackFilesHandler initFeedbackStatus - feedback file " + m_firstFeedbackFileNames[0] + " does not exist, seek a bug");
                        }
                        else
                        {
                            ZalleRoAPI.s_logger.Debug("DiscontFeedbackFilesHandler initFeedbackStatus - found alternative feedback file " + files[0] + " does not exist, seek a bug");
                            m_firstFeedbackFileNames[0] = files[0];
                            m_feedbackStatus[0] = FeedbackStatus.OK;
                        }
                    }
                }
                else
                {
                    ZalleRoAPI.s_logger.Debug("DiscontFeedbackFilesHandler initFeedbackStatus - feedback file name " + m_firstFeedbackFileNames[0] + "does not fit a pattern for Discont, seek a bug");
                }
            }
            else
            {
                FileInfo fi = new FileInfo(this.ArchiveFileName);
                // The assignment inside the condition makes DataUpdated record whether the archive
                // directory held a matching file.
                if (!(DataUpdated = reloadSingleFeedbackFile(fi.Directory.FullName)))
                {
                    ZalleRoAPI.s_logger.Debug("DiscontFeedbackFilesHandler reloadFeedbackFiles - feedback file name does not exist or empty, seek a bug");
                }
            }

            return AllFeedbacksFilesFound;

        }

    }
}
