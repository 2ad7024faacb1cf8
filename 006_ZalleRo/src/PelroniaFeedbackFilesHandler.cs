/*
 * Tracks two bank feedback slots for one deposit and reports whether their files are present. Slot
 * 0 needs a TAKIN and a SHGUY file, and is OK when the SHGUY file has at most 10 lines and WARNING
 * otherwise; slot 1 needs a Mashov file and is OK once it exists. Files are matched by name prefix
 * and the deposit id, in the folder from findFeedbackFolderName during reloads or in the archive
 * file's directory during initFeedbackStatus. Reloads skip a slot that has reached OK or WARNING,
 * and RELOAD marks a slot that is still waiting for its files.
 */
using System;
using System.Linq;
using System.Drawing.Drawing2D;
using System.Drawing;
using System.IO;
using System.Security.Cryptography;
using System.Text.RegularExpressions;

namespace ZalleRo
{
    class PelroniaFeedbackFilesHandler : FeedbackFilesHandler
    {
        /// <summary>
        /// returns true if all feedback files are found
        /// </summary>
        public override bool AllFeedbacksFilesFound
        {
            get
            {
                // WARNING counts as found, so a slot whose SHGUY file has too many lines still
                // completes the set.
                return ((m_feedbackStatus[0] == FeedbackStatus.OK || m_feedbackStatus[0] == FeedbackStatus.WARNING)
                             && (m_feedbackStatus[1] == FeedbackStatus.OK || m_feedbackStatus[1] == FeedbackStatus.WARNING));
            }
        }

        /// <summary>
        /// ctor - sets up the two feedback statuses as RELOAD
        /// </summary>
        /// <param name="depositId"> the number of the deposit id. if empty the feedback files are not searched for</param>
        ///  <param name="mode"> what archive pass the archive belongs to</param>
        public PelroniaFeedbackFilesHandler(string postprocessExePath, string archiveFileName, string depositId,  FeedbackFilesHandler.Mode mode)
            : base(postprocessExePath, archiveFileName, mode)
        {
            DepositID = depositId;
            // Both slots start as RELOAD, so the first reload or init call searches for them.
            m_feedbackStatus[0] = FeedbackStatus.RELOAD;
            m_feedbackStatus[1] = FeedbackStatus.RELOAD;
        }

        public override bool reloadFeedbackFiles()
        {
            // Returns false right away once both slots are found, so a completed deposit does no
            // further file searches.
            if (AllFeedbacksFilesFound)
            {
                return false;
            }
            // Both reloads are called before their results are combined, so each slot gets its own
            // search on every call.
            bool changed0 = reloadBankFirstFeedbackFileNames();
            bool changed1 = reloadBankSecondFeedbackFileName();
            return (changed0 || changed1);
        }
        public override bool openFeedbackFiles(int zeroBasedFeedbackNum)
        {
            if (zeroBasedFeedbackNum == 0)
            {
                try
                {
                    if (m_feedbackStatus[0] == FeedbackStatus.OK)
                    {
                        // An OK slot opens only the TAKIN file; a WARNING slot opens the SHGUY
                        // file as well.
                        System.Diagnostics.Process.Start(m_firstFeedbackFileNames[0]);
                        return true;
                    }
                    else if (m_feedbackStatus[0] == FeedbackStatus.WARNING)
                    {
                        System.Diagnostics.Process.Start(m_firstFeedbackFileNames[0]);
                        System.Diagnostics.Process.Start(m_firstFeedbackFileNames[1]);
                        return true;
                    }
                    ZalleRoAPI.s_logger.Error("PelroniaFeedbackFilesHandler.openFeedbackFiles(): unable to display missing file");
                }
                catch (Exception e)
                {
                    ZalleRoAPI.s_logger.Error(String.Concat("PelroniaFeedbackFilesHandler.openFeedbackFiles(): exception thrown during html file display:", e.Message, "stack: ", e.StackTrace));
                }
            }
            else if (zeroBasedFeedbackNum == 1)
            {
                if (m_feedbackStatus[1] == FeedbackStatus.OK || m_feedbackStatus[1] == FeedbackStatus.WARNING)
                {
                    // This call is not inside a try block, so a failure to open the file
                    // propagates to the caller.
                    System.Diagnostics.Process.Start(m_secondfFeedbackFileName);
                    return true;
                }
                else
                {
                    ZalleRoAPI.s_logger.Error("PelroniaFeedbackFilesHandler.openFeedbackFiles(): unable to display missing file");
                }
            }
            else
            {
                ZalleRoAPI.s_logger.Error("PelroniaFeedbackFilesHandler.openFeedbackFiles(): got invalid feedback index: " + zeroBasedFeedbackNum);
            }
            return false;
        }

        /// <summary>
        /// find the file names of the first feedback files
        /// </summary>
        ///  <returns>true iff one or both files were changed</returns>
        private bool reloadBankFirstFeedbackFileNames()
        {
            if (m_feedbackStatus[0] == FeedbackStatus.OK || m_feedbackStatus[0] == FeedbackStatus.WARNING)
            {
                return false;
            }
            // Set back to RELOAD before the search, so a failed lookup leaves the slot marked as
            // waiting.
            m_feedbackStatus[0] = FeedbackStatus.RELOAD;
            string feedbackFolder = null;
            try
            {
               feedbackFolder = findFeedbackFolderName();
            }
            catch (FileNotFoundException)
            {
                // A missing feedback folder is not treated as an error; the slot stays RELOAD
                // until a later call.
                return false; // could not find the path, cancel
            }
            if (string.IsNullOrEmpty(feedbackFolder))
            {
                return false;
            }
            return reloadBankFirstFeedbackFileNames(feedbackFolder);
        }
        private bool reloadBankFirstFeedbackFileNames(string feedbackFolder )
        {
            if (m_feedbackStatus[0] == FeedbackStatus.OK || m_feedbackStatus[0] == FeedbackStatus.WARNING)
            {
                return false;
            }
            // Names are cleared first, so after a failed search the list is empty; names are
            // stored only as a pair.
            m_firstFeedbackFileNames.Clear();

            String firstFile = getFilenameUsingPattern(feedbackFolder, "TAKIN");
            String secondFile = getFilenameUsingPattern(feedbackFolder, "SHGUY");
            if (!firstFile.Equals("none") && !secondFile.Equals("none"))
            {
                m_firstFeedbackFileNames.Add(firstFile);
                m_firstFeedbackFileNames.Add(secondFile);
                string[] secondFileLines = File.ReadAllLines(secondFile);

                int count = secondFileLines.Count();
                // A SHGUY file with 10 lines gives OK; one with 11 lines gives WARNING.
                m_feedbackStatus[0] = (count <= 10) ? FeedbackStatus.OK : FeedbackStatus.WARNING;
            }
            else
            {
                m_feedbackStatus[0] = FeedbackStatus.RELOAD;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns the single file matching &lt;pattern&gt;*.&lt;DepositID&gt;.TXT, or "none" when
        /// the id is empty, the folder cannot be listed, or zero or several files match. For id
        /// 1430050 and pattern TAKIN, the search mask is TAKIN*.1430050.TXT.
        /// </summary>
        protected String getFilenameUsingPattern(string feedbackFolder, string pattern)
        {
            if (string.IsNullOrEmpty(DepositID))
            {
                ZalleRoAPI.s_logger.Warn("PelroniaFeedbackFilesHandler.getFilenameUsingPattern(): DepositID is empty, bailing out...");
                return "none";
            }
            string[] filePathNames;
            try
            {
                filePathNames = Directory.GetFiles(feedbackFolder, pattern + "*." + DepositID + ".TXT")
                    .OrderByDescending(d => new FileInfo(d).CreationTime).ToArray();
            }
            catch (Exception e)
            {
                ZalleRoAPI.s_logger.Error("PelroniaFeedbackFilesHandler.getFilenameUsingPattern: exception caught: " + e.Message);
                return "none";
            }
            // Several matches are treated like none, so an ambiguous folder leaves the slot in
            // RELOAD.
            if (filePathNames.Length == 1)
            {
                return filePathNames.First();
            }
            else if (filePathNames.Length > 1)
            {
                return "none";
            }
            else // = 0
            {
                return "none";
            }
        }
     
        /// <summary>
        /// check existence of the second feedback file, convert its name to absolute
        /// </summary>
        /// <returns>true iff changed</returns>
        protected bool reloadBankSecondFeedbackFileName()
        {
            if (m_feedbackStatus[1] == FeedbackStatus.OK || m_feedbackStatus[1] == FeedbackStatus.WARNING)
            {
                return false;
            }
            string feedbackFolder = null;
            // Marked RELOAD before the search, as for slot 0.
            m_feedbackStatus[1] = FeedbackStatus.RELOAD;
            try
            {
                feedbackFolder = findFeedbackFolderName();
            }
            catch (FileNotFoundException)
            {
                return false; // could not find the path, cancel
            }
            if (string.IsNullOrEmpty(feedbackFolder))
            {
                return false;
            }
            return reloadBankSecondFeedbackFileName(feedbackFolder);
        }

        /// <summary>
        /// Unlike the parameterless overload, this one does not check the current status first;
        /// initFeedbackStatus calls it only when slot 1 is not OK.
        /// </summary>
        protected bool reloadBankSecondFeedbackFileName(string feedbackFolder)
        {
            // A "none" result is stored as the name too; the File.Exists check below then decides
            // the status.
            m_secondfFeedbackFileName = getFilenameUsingPattern(feedbackFolder, "Mashov");
            if (File.Exists(m_secondfFeedbackFileName))
            {
                m_feedbackStatus[1] = FeedbackStatus.OK;
                return true;
            }
            else 
            {
                m_feedbackStatus[1] = FeedbackStatus.RELOAD;
                return false;
            }
        }


        public override Bitmap getBitmapForFeedback(int zeroBasedFeedback)
        {
            // Only indexes 0 and 1 exist; any other index gives null.
            if (zeroBasedFeedback < 0 || zeroBasedFeedback > 1)
            {
                return null;
            }
            // Status values other than the three handled here give no image.
            switch (getFeedbackStatus()[zeroBasedFeedback])
            {
                case FeedbackStatus.OK:
                    return s_openFeedbackImage;
                case FeedbackStatus.RELOAD:
                    return ZalleRo.Properties.Resources.reload;
                case FeedbackStatus.WARNING:
                    return ZalleRo.Properties.Resources.warning;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Validates the feedback names already held and sets statuses from them, falling back to a
        /// search in the archive file's directory. For slot 0, two stored names with TAKIN and
        /// SHGUY prefixes (any case) that both exist set the status from the SHGUY line count.
        /// Stored names that fail a check are only logged, and no search follows. Returns whether
        /// slot 1 ends OK.
        /// </summary>
        public override bool initFeedbackStatus()
        {
            if (  m_firstFeedbackFileNames.Count == 2 && !string.IsNullOrEmpty(m_firstFeedbackFileNames[0]) && !string.IsNullOrEmpty(m_firstFeedbackFileNames[1]) )
            {
                FileInfo firstFile = new FileInfo(m_firstFeedbackFileNames[0]);
                if (firstFile.Name.StartsWith("TAKIN",System.StringComparison.InvariantCultureIgnoreCase))
                {
                    if (firstFile.Exists)
                    {
                        FileInfo secondFile = new FileInfo(m_firstFeedbackFileNames[1]);
                        if (secondFile.Name.StartsWith("SHGUY", System.StringComparison.InvariantCultureIgnoreCase))
                        {
                            if (secondFile.Exists)
                            {
                                string[] secondFileLines = File.ReadAllLines(m_firstFeedbackFileNames[1]);
                                int lineCount = secondFileLines.Count();
                                m_feedbackStatus[0] = (lineCount <= 10) ? FeedbackStatus.OK : FeedbackStatus.WARNING;
                            }
                            else
                            {
                                ZalleRoAPI.s_logger.Debug("PelroniaFeedbackFilesHandler initFeedbackStatus - 2nd feedback file does not exist:" + m_firstFeedbackFileNames[1]);
                            }
                        }
                        else
                        {
                            ZalleRoAPI.s_logger.Debug("PelroniaFeedbackFilesHandler initFeedbackStatus - 1st feedback file does not fit Pelronia the 2nd file name pattern:" + m_firstFeedbackFileNames[1]);
                        }
                    }
                    else
                    {
                        ZalleRoAPI.s_logger.Debug("PelroniaFeedbackFilesHandler initFeedbackStatus - 1st feedback file does not exist:" + m_firstFeedbackFileNames[0]);
                    }
                }
                else
                {
                    ZalleRoAPI.s_logger.Debug("PelroniaFeedbackFilesHandler initFeedbackStatus - 1st feedback file does not fit Pelronia 1st file name pattern:" + m_firstFeedbackFileNames[0]);
                }
            }
            else
            {
                // Reached when the list does not hold exactly two non-empty names, for example
                // when no names were stored.
                FileInfo firstFile = new FileInfo(ArchiveFileName);
                // Returns false without searching when slot 0 is already OK or WARNING, so
                // DataUpdated is then false as well.
                DataUpdated = reloadBankFirstFeedbackFileNames(firstFile.Directory.FullName);
                if (!DataUpdated)
                {
                    ZalleRoAPI.s_logger.Debug("PelroniaFeedbackFilesHandler initFeedbackStatus - no feedback file name supplied:");
                }
            }

            // Without a deposit id, slot 1 is neither validated nor searched, and its status stays
            // as it was.
            if (string.IsNullOrEmpty(DepositID))
            {
                ZalleRoAPI.s_logger.Error("PelroniaFeedbackFilesHandler initFeedbackStatus: DepositID is null or empty ");
            }
            else
            {
                if (!string.IsNullOrEmpty(m_secondfFeedbackFileName))
                {
                    FileInfo secondFile = new FileInfo(m_secondfFeedbackFileName);
                    // The deposit id goes into the pattern unchanged; for example, id 1430050
                    // accepts Mashov_A.1430050.TXT in any letter case.
                    string pattern = string.Format(@"^Mashov.*\.{0}\.TXT$", DepositID);
                    if (Regex.IsMatch(secondFile.Name, pattern, RegexOptions.IgnoreCase))
                    {
                        if (secondFile.Exists)
                        {
                            // An existing, matching stored name makes slot 1 OK, so the directory
                            // search below is skipped.
                            m_feedbackStatus[1] = FeedbackStatus.OK;
                            ZalleRoAPI.s_logger.Error("PelroniaFeedbackFilesHandler initFeedbackStatus: succeeded with the 2nd feedback file");
                        }
                        else
                        {
                            ZalleRoAPI.s_logger.Error("PelroniaFeedbackFilesHandler initFeedbackStatus: the 2nd feedback file doesn't exist " + m_secondfFeedbackFileName);
                        }
                    }
                    else
                    {
                        ZalleRoAPI.s_logger.Error("PelroniaFeedbackFilesHandler initFeedbackStatus: the 2nd feedback file doesn't fit the name pattern for Pelronia " + m_secondfFeedbackFileName);
                    }
                }
                FileInfo firstFile = new FileInfo(ArchiveFileName);
                // Slot 1 is re-searched in the archive's directory only when the saved name
                // did not validate above.
                bool success = m_feedbackStatus[1] == FeedbackStatus.OK
                    || reloadBankSecondFeedbackFileName(firstFile.Directory.FullName);
                // Stays true only if it was already true and slot 1 is OK (found above or by this search).
                DataUpdated &= success;
                if (!success)
                {
                    ZalleRoAPI.s_logger.Debug("PelroniaFeedbackFilesHandler initFeedbackStatus - no feedback file name supplied:");
                }
                ZalleRoAPI.s_logger.Error("PelroniaFeedbackFilesHandler.reloadBankSecondFeedbackFileName: empty 2nd feedback file name ");
            }
            // Only slot 1 decides the return value; the outcome for slot 0 is left in its status.
            return m_feedbackStatus[1] == FeedbackStatus.OK;
        }
    }
}
