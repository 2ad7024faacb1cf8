/*
 * Tracks the two feedback HTML files that belong to one archived deposit file and reports their
 * state for display. Each slot in m_feedbackStatus starts as RELOAD and becomes OK or WARNING when
 * a matching file is found, judged by its .S1 or .S2 suffix. initFeedbackStatus checks the names
 * already held or searches the archive file's folder. reloadFeedbackFiles searches the feedback
 * folder instead. Both searches go through getFeedbackFileFromFeedbackFolder, which builds a
 * wildcard pattern from the date and timestamp cut out of the archive file name.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

using System.Diagnostics;

using System.Globalization;

using ZalleRo.Properties;

namespace ZalleRo
{
    class HapoalimFeedbackFilesHandler : FeedbackFilesHandler
    {
        /// <summary>
        /// True only when both slots are OK or WARNING. A RELOAD in either slot means feedback is
        /// still missing.
        /// </summary>
        public override bool AllFeedbacksFilesFound
        {
            get
            {
                return (m_feedbackStatus[0] == FeedbackFilesHandler.FeedbackStatus.OK || m_feedbackStatus[0] == FeedbackFilesHandler.FeedbackStatus.WARNING) &&
                        (m_feedbackStatus[1] == FeedbackFilesHandler.FeedbackStatus.OK || m_feedbackStatus[1] == FeedbackFilesHandler.FeedbackStatus.WARNING);
            }
        }

        string m_depositFileName;


        /// <summary>
        /// Both slots start at RELOAD, so nothing counts as found until a search or check succeeds.
        /// </summary>
        public HapoalimFeedbackFilesHandler(string postprocessExePath, string archiveFileName, string depositId, Mode mode, string depositFileName) :
            base(postprocessExePath, archiveFileName, mode)
        {
            m_depositFileName = depositFileName;
            m_feedbackStatus[0] = FeedbackStatus.RELOAD;
            m_feedbackStatus[1] = FeedbackStatus.RELOAD;
        }

        /// <summary>
        /// Index 0 or 1 maps to the status image of that slot. Any other index, or a status other
        /// than OK, WARNING or RELOAD, returns null.
        /// </summary>
        public override Bitmap getBitmapForFeedback(int zeroBasedFeedback)
        {
            if (zeroBasedFeedback < 0 || zeroBasedFeedback > 1)
                return null;

            switch (getFeedbackStatus()[zeroBasedFeedback])
            {
                case FeedbackFilesHandler.FeedbackStatus.OK:
                    return Resources.ImageOk;
                case FeedbackFilesHandler.FeedbackStatus.WARNING:
                    return Resources.warning;
                case FeedbackFilesHandler.FeedbackStatus.RELOAD:
                    return Resources.reload;
                default:
                    break;
            }
            return null;
        }

        /// <summary>
        /// Returns false at once when both files are already known. Otherwise it returns true only
        /// if this call found at least one file.
        /// </summary>
        public override bool reloadFeedbackFiles()
        {
            if (AllFeedbacksFilesFound)
                return false;

            bool res = false;

            // The first slot is searched again unless it is OK, so a WARNING result is looked up
            // anew. The second slot is searched only while it is RELOAD.
            if (m_feedbackStatus[0] != FeedbackFilesHandler.FeedbackStatus.OK)
            {
                m_firstFeedbackFileNames.Clear();
                string firstFeedback = reloadBankFeedbackFileName(1);
                if (!string.IsNullOrEmpty(firstFeedback))
                {
                    ZalleRoAPI.s_logger.Debug("HapoalimFeedbackFilesHandler.reloadFeedbackFiles: adding the first feedback file: " + firstFeedback);
                    m_firstFeedbackFileNames.Add(firstFeedback);
                    res = true;
                }
            }

            if (m_feedbackStatus[1] == FeedbackFilesHandler.FeedbackStatus.RELOAD)
            {
                string secondFeedback = reloadBankFeedbackFileName(2);
                if (!string.IsNullOrEmpty(secondFeedback))
                {
                    ZalleRoAPI.s_logger.Debug("HapoalimFeedbackFilesHandler.reloadFeedbackFiles: adding the second feedback file: " + secondFeedback);
                    m_secondfFeedbackFileName = secondFeedback;
                    res = true;
                }
            }

            return res;
        }

        /// <summary>
        /// Index 0 opens the first stored name and index 1 the second name, each only when its slot
        /// is OK or WARNING. Exceptions from Process.Start are caught and logged only for index 0.
        /// </summary>
        public override bool openFeedbackFiles(int zeroBasedFeedbackNum)
        {
            if (zeroBasedFeedbackNum == 0)
            {
                try
                {
                    if (m_firstFeedbackFileNames.Count > 0 && m_feedbackStatus[0] == FeedbackFilesHandler.FeedbackStatus.OK || m_feedbackStatus[0] == FeedbackFilesHandler.FeedbackStatus.WARNING)
                    {
                        System.Diagnostics.Process.Start(m_firstFeedbackFileNames[0]);
                        return true;
                    }
                    else
                        ZalleRoAPI.s_logger.Error("HapoalimFeedbackFilesHandler.openFeedbackFiles(): unable to display missing file");
                }
                catch (Exception e)
                {
                    ZalleRoAPI.s_logger.Error("HapoalimFeedbackFilesHandler.openFeedbackFiles(): exception thrown during html file display:" + e.Message + "stack: " + e.StackTrace);
                    return false;
                }
                return true;
            }
            else if (zeroBasedFeedbackNum == 1)
            {
                if (m_feedbackStatus[1] == FeedbackFilesHandler.FeedbackStatus.OK || m_feedbackStatus[1] == FeedbackFilesHandler.FeedbackStatus.WARNING)
                {
                    System.Diagnostics.Process.Start(m_secondfFeedbackFileName);
                    return true;
                }
                else
                    ZalleRoAPI.s_logger.Error("HapoalimFeedbackFilesHandler.openFeedbackFiles(): unable to display missing file");
            }
            else
                ZalleRoAPI.s_logger.Error("HapoalimFeedbackFilesHandler.openFeedbackFiles(): got invalid feedback index: " + zeroBasedFeedbackNum);

            return false;
        }

        /// <summary>
        /// number is 1 or 2 and selects slot number - 1. The slot's stored name is cleared first,
        /// so a failed search leaves it empty and the status at RELOAD. If the archive timestamp
        /// finds nothing, characters 19 to 24 of the deposit file name are tried as a second
        /// timestamp with the same date.
        /// </summary>
        string reloadBankFeedbackFileName(int number)
        {
            int arrayIndex = number - 1;
            if (number == 1)
                m_firstFeedbackFileNames.Clear();
            else
                m_secondfFeedbackFileName = "";
            string feedbackFolder = null;

            try
            {
                feedbackFolder = findFeedbackFolderName();
                if (string.IsNullOrEmpty(feedbackFolder))
                {
                    ZalleRoAPI.s_logger.Error("HapoalimFeedbackFilesHandler.reloadBankFeedbackFileName Got null feedback folder");
                    m_feedbackStatus[arrayIndex] = FeedbackFilesHandler.FeedbackStatus.RELOAD;
                    return null;
                }

                if (!Directory.Exists(feedbackFolder))
                {
                    ZalleRoAPI.s_logger.Error("HapoalimFeedbackFilesHandler.reloadBankFeedbackFileName: feedback folder does not exist");
                    m_feedbackStatus[arrayIndex] = FeedbackFilesHandler.FeedbackStatus.RELOAD;
                    return null;
                }

            }
            catch (FileNotFoundException)
            {
                // Only FileNotFoundException from the folder lookup is turned into RELOAD. Other
                // exceptions reach the caller.
                m_feedbackStatus[arrayIndex] = FeedbackFilesHandler.FeedbackStatus.RELOAD;
                return null;
            }

            // Characters 5 to 10 of the archive file name are the ddMMyy date and characters 11 to
            // 16 the timestamp. A shorter name makes Substring throw here, outside the try block.
            FileInfo curInfo = new FileInfo(ArchiveFileName);
            string curName = curInfo.Name;
            string feedbackTimestamp = curName.Substring(11, 6);
            string dateStr = curName.Substring(5, 6);

            string res = getFeedbackFileFromFeedbackFolder(number, feedbackFolder, dateStr, feedbackTimestamp);

            if (res == null && !string.IsNullOrEmpty(m_depositFileName))
            {
                feedbackTimestamp = m_depositFileName.Substring(19, 6);
                res = getFeedbackFileFromFeedbackFolder(number, feedbackFolder, dateStr, feedbackTimestamp);
            }
            return res;
        }

        /// <summary>
        /// Uses the same date and timestamp extraction as reloadBankFeedbackFileName, but searches
        /// the folder that holds the archive file and does not clear the stored name.
        /// </summary>
        private string getFeedbackFileFromArchiveFolder(int feedbackNum)
        {
            FileInfo curInfo = new FileInfo(ArchiveFileName);
            string curName = curInfo.Name;
            string feedbackTimestamp = curName.Substring(11, 6);
            string dateStr = curName.Substring(5, 6);

            string archiveFolder = curInfo.Directory.FullName;

            ZalleRoAPI.s_logger.Debug(string.Format("HapoalimFeedbackFilesHandler.getFeedbackFileFromArchiveFolder(): try to find feedback {0} for Archive {1}", feedbackNum, ArchiveFileName));

            string res = getFeedbackFileFromFeedbackFolder(feedbackNum, archiveFolder, dateStr, feedbackTimestamp);

            if (res == null && !string.IsNullOrEmpty(m_depositFileName))
            {
                feedbackTimestamp = m_depositFileName.Substring(19, 6);
                res = getFeedbackFileFromFeedbackFolder(feedbackNum, archiveFolder, dateStr, feedbackTimestamp);
            }
            return res;
        }

        /// <summary>
        /// Tries the start date and the 14 days after it, 15 dates in all, and stops at the first
        /// date with any match. Among the matches, the newest by creation time wins and its suffix
        /// sets the slot status. If none of the 15 dates matches, the slot becomes RELOAD and null
        /// is returned.
        /// </summary>
        string getFeedbackFileFromFeedbackFolder(int feedbackNum, string feedbackFolder, string dateStr, string timestampStr)
        {
            int i = 0;
            // ParseExact throws FormatException if the six characters are not a valid ddMMyy date.
            // The pattern below needs the same date reordered as yyMMdd.
            DateTime dt = DateTime.ParseExact(dateStr, "ddMMyy", CultureInfo.InvariantCulture);
            do
            {
                // A wildcard for Directory.GetFiles: H and the feedback number, the timestamp
                // after PC, the date after D with any prefix, then any T and S parts before an
                // extension starting with HTM.
                string pattern = string.Format("H{0}.*.PC{1}.D*{2}.T*.S*.HTM*", feedbackNum, timestampStr, dt.ToString("yyMMdd"));

                var files = from d in Directory.GetFiles(feedbackFolder, pattern)
                            orderby new FileInfo(d).CreationTime descending
                            select d;

                if (files.Any())
                {
                    string result = files.First();
                    m_feedbackStatus[feedbackNum - 1] = feedbackStatusFromFileName(result);
                    return result;
                }

                dt = dt.AddDays(1);
                i++;
            } while (i < 15);

            ZalleRoAPI.s_logger.Warn(string.Format("HapoalimDepositGenerator.getFeedbackFileFromFeedbackFolder(): feedback {0}  file not found for timestamp", feedbackNum) + timestampStr);
            m_feedbackStatus[feedbackNum - 1] = FeedbackFilesHandler.FeedbackStatus.RELOAD;
            return null;
        }

        /// <summary>
        /// The check is case-sensitive: .S1.HTM or .S1.HTML gives OK, .S2 with the same endings
        /// gives WARNING, and any other ending logs a warning and yields RELOAD.
        /// </summary>
        static FeedbackFilesHandler.FeedbackStatus feedbackStatusFromFileName(string fileName)
        {
            if (fileName.EndsWith(".S1.HTML") || fileName.EndsWith(".S1.HTM"))
                return FeedbackFilesHandler.FeedbackStatus.OK;
            else if (fileName.EndsWith(".S2.HTML") || fileName.EndsWith(".S2.HTM"))
                return FeedbackFilesHandler.FeedbackStatus.WARNING;
            else
            {
                ZalleRoAPI.s_logger.Warn("HapoalimDepositGenerator.feedbackStatusFromFileName() got invalid file name for feedback file" + fileName);
                return FeedbackFilesHandler.FeedbackStatus.RELOAD;
            }
        }

        /// <summary>
        /// Checks a stored name before its status is trusted: the file must exist and its name must
        /// match a regular expression built from the archive's timestamp and date. The expression
        /// is stricter than the search pattern, requiring exactly two digits between D and the
        /// date, S followed by 1 or 2, and an HTM or HTML ending. Only the archive's own date is
        /// accepted, not the 14 later days the search allows.
        /// </summary>
        bool validateFeedbackFileNameFromArchive(string fileName, int number)
        {
            if (string.IsNullOrEmpty(fileName))
            {
                ZalleRoAPI.s_logger.Warn("HapoalimDepositGenerator.validateFeedbackFileNameFromArchive() got empty file name");
                return false;
            }

            FileInfo curInfo = new FileInfo(fileName);
            if (!curInfo.Exists)
            {
                ZalleRoAPI.s_logger.Warn("HapoalimDepositGenerator.validateFeedbackFileNameFromArchive() file not found: " + fileName);
                return false;
            }


            FileInfo archiveInfo = new FileInfo(ArchiveFileName);
            string curArchiveFileName = archiveInfo.Name;
            string feedbackTimestamp = curArchiveFileName.Substring(11, 6);
            string dateStr = curArchiveFileName.Substring(5, 6);

            DateTime dt = DateTime.ParseExact(dateStr, "ddMMyy", CultureInfo.InvariantCulture);

            // The doubled braces come out of string.Format as {2}, the regex count for the two
            // digits after D.
            string pattern = string.Format(@"H{0}\..*.PC{1}\.D\d{{2}}{2}\.T.+\.S[1,2]\.HTM(L)?$", number, feedbackTimestamp, dt.ToString("yyMMdd"));
            if (Regex.IsMatch(curInfo.Name, pattern))
            {
                return true;
            }
            ZalleRoAPI.s_logger.Warn("HapoalimDepositGenerator.validateFeedbackFileNameFromArchive() file name does not match the pattern for Hapoalim: " + fileName);
            return false;
        }

        /// <summary>
        /// For each slot, a held name is validated and its suffix gives the status; a name that
        /// fails validation leaves the slot unchanged. With no held name, the archive folder is
        /// searched and any found name is stored. Returns whether both slots are now OK or WARNING.
        /// </summary>
        public override bool initFeedbackStatus()
        {

            if (m_firstFeedbackFileNames.Count > 0)
            {
                if (validateFeedbackFileNameFromArchive(m_firstFeedbackFileNames[0], 1))
                    m_feedbackStatus[0] = feedbackStatusFromFileName(m_firstFeedbackFileNames[0]);
            }
            else
            {
                string fileNameForHtml = getFeedbackFileFromArchiveFolder(1);
                if (!string.IsNullOrEmpty(fileNameForHtml))
                {
                    m_firstFeedbackFileNames.Add(fileNameForHtml);
                    m_feedbackStatus[0] = feedbackStatusFromFileName(fileNameForHtml);
                }
            }

            if (!string.IsNullOrEmpty(m_secondfFeedbackFileName))
            {
                if (validateFeedbackFileNameFromArchive(m_secondfFeedbackFileName, 2))
                    m_feedbackStatus[1] = feedbackStatusFromFileName(m_secondfFeedbackFileName);
            }
            else
            {
                string fileNameForHtml = getFeedbackFileFromArchiveFolder(2);
                if (!string.IsNullOrEmpty(fileNameForHtml))
                {
                    m_secondfFeedbackFileName = fileNameForHtml;
                    m_feedbackStatus[1] = feedbackStatusFromFileName(m_secondfFeedbackFileName);
                }
            }

            return AllFeedbacksFilesFound;
        }

    }
}
