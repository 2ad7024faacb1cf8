/*
 * Opens WinSCP sessions for Leumi with a fallback to an older password. When the current password
 * fails authentication and an old one is configured, the session is opened again with the old one,
 * and m_useOldPassword stays set for the rest of the object's life. A successful open stamps
 * PasswordUpdate if it was unset. markSessionSuccessful acts only while the current password is in
 * use: if a per-user transition file exists in the upload folder, it stamps PasswordUpdate, saves
 * the configuration and deletes the file.
 */
using System;
using WinSCP;
using System.IO;

namespace ZalleRo
{
    class LeumiSftpSessionManager : SftpSessionManager
    {
        /// <summary>
        /// Only ever set to true in this class; once set, later authentication failures get no
        /// further fallback.
        /// </summary>
        private bool m_useOldPassword;
        private string m_uploadSrcDir;

        public LeumiSftpSessionManager(FtpConfiguration ftpConfiguration, string uploadSrcDir, AcceptorAccountData acceptorAccountData, FtpConfiguration.Bank _currentBankAccountSftpConfiguration)
            : base(acceptorAccountData, ftpConfiguration, _currentBankAccountSftpConfiguration)
        {
            m_uploadSrcDir = uploadSrcDir;
            m_versionFileName = "leumi_ci3gs_version.txt";
        }

        public override Session openNewSession()
        {
            try
            {
                openNewSession(false);
            }
            catch (Exception exc)
            {
                // Authentication failures are recognised only by this text in the exception
                // message.
                if (exc.Message.Contains("Authentication failed"))
                {
                    ZalleRoAPI.s_logger.Error(string.Format("LeumiSftpSessionManager: Authentication error, Error: {0}, site is {1}, username is {2}", exc, FileTransferConfiguration.Ftpsite, FileTransferConfiguration.Username));
                    // When the old password is already in use, an authentication failure is
                    // swallowed and CurrentSession is returned as it is.
                    if (!m_useOldPassword)
                    {
                        if (FileTransferConfiguration.OldPassword.NonEmpty())
                        {
                            ZalleRoAPI.s_logger.Debug("LeumiSftpSessionManager: retry open a session with old password");
                            m_useOldPassword = true;
                            return openNewSession(true);
                        }
                        else
                        {
                            ZalleRoAPI.s_logger.Debug("LeumiSftpSessionManager: old password is null");
                            // With no old password to try, the caller gets null instead of an
                            // exception.
                            return null;
                        }
                    }
                }
                else
                {
                    // Any other error propagates to the caller.
                    throw exc;
                }
            }
            return CurrentSession;
        }

        private Session openNewSession(bool useOldPassword)
        {
            // An existing Session object is reused after closing it; the "Session is not opened"
            // error from closing a never-opened session is ignored.
            if (CurrentSession != null)
            {
                try
                {
                    CurrentSession.Close();
                }
                catch (Exception exce)
                {
                    if (!exce.Message.Contains("Session is not opened"))
                    {
                        throw exce;
                    }
                }
            }
            else
            {
                CurrentSession = new Session();
                // Created only once per manager, with a 7000 ms (7 second) reconnect time.
                CurrentSession.ReconnectTimeInMilliseconds = 7000;
            }
            // Both passwords are stored encrypted and decrypted just before use.
            string passwordStr = useOldPassword ? Crypto.Decrypt(FileTransferConfiguration.OldPassword, true) : Crypto.Decrypt(FileTransferConfiguration.Password, true);
            ZalleRoAPI.s_logger.Debug("LeumiSftpSessionManager: gonna open a new session");
            openNewSessionImp(passwordStr);
            ZalleRoAPI.s_logger.Debug("LeumiSftpSessionManager: new session opened");
            // Reached only after openNewSessionImp returned; PasswordUpdate is stamped only when
            // it has no value yet.
            if (!FileTransferConfiguration.PasswordUpdate.HasValue)
            {
                this.FileTransferConfiguration.PasswordUpdate = DateTime.Now;
                saveUpdatedConfiguration();
            }
            return CurrentSession;
        }
        private bool checkPasswordExpired()
        {
            ZalleRoAPI.s_logger.Debug("checkPasswordExpired start");
            DateTime lastUpdate = FileTransferConfiguration.PasswordUpdate.Value;
            DateTime now = DateTime.Now;
            TimeSpan diff = now - lastUpdate;
            bool passwordExpired = false;
            if (FileTransferConfiguration?.PasswordLifetimeHours > 0)
            {
                passwordExpired = diff.TotalHours > FileTransferConfiguration.PasswordLifetimeHours;
            }
            else if (FileTransferConfiguration?.PasswordLifetimeDays > 0)
            {
                passwordExpired = diff.Days > FileTransferConfiguration.PasswordLifetimeDays;
            }

            if (passwordExpired)
            {
                ZalleRoAPI.s_logger.Debug("checkPasswordExpired: generate new password for user " + FileTransferConfiguration.Username);
                return true;
            }
            else
            {
                ZalleRoAPI.s_logger.Debug("checkPasswordExpired end");
                return false;
            }
        }
        public override void markSessionSuccessful()
        {
            // Does nothing while the old password is in use.
            if (!m_useOldPassword)
            {
                ZalleRoAPI.s_logger.Debug("LeumiSftpSessionManager.markSessionSuccessful: password update succeed");
                DirectoryInfo putFromDir = new DirectoryInfo(m_uploadSrcDir);
                // The file sits directly in the upload folder and is named
                // "<username>_B2BVF_Micers_TransitionLog.Dat".
                string file = string.Format("{0}{1}{2}_B2BVF_Micers_TransitionLog.Dat", putFromDir.FullName, Path.DirectorySeparatorChar, this.FileTransferConfiguration.Username);
                if (File.Exists(file))
                {
                    ZalleRoAPI.s_logger.Debug("LeumiSftpSessionManager.markSessionSuccessful: removing the password update upload file");
                    //after a successful connection we are saving a current date in password update field
                    this.FileTransferConfiguration.PasswordUpdate = DateTime.Now;
                    saveUpdatedConfiguration();
                    // The file is deleted only after the new timestamp has been saved.
                    File.Delete(file);
                }
            }
        }
    }
}
