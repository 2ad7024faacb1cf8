/*
 * Manages a WinSCP SFTP session for one bank account's transfer configuration, and the one-time
 * registration that enables it. openNewSession reuses or creates CurrentSession, decrypts the
 * stored password and passes it to openNewSessionImp. That method opens the session on a worker
 * task and turns a failure, or a stall past 20 seconds, into an exception.
 * performFirstTimeOperations checks for a version file in the app-data folder; when it is absent,
 * it reads the user name from ini files, saves it into the configuration and posts bank number and
 * user name as JSON to SftpRequestUrl. On success it enables the configuration and writes the
 * version file.
 */
using Newtonsoft.Json;
using System;
using System.Configuration;
using System.IO;
using System.Net;
using System.Linq;
using System.Reflection;
using WinSCP;
using System.Text.RegularExpressions;
using System.Text;

namespace ZalleRo
{
    /// <summary>
    /// Pairs an account's data with its bank configuration as an EventArgs payload.
    /// </summary>
    public class SftpTransferEventArgs : EventArgs
    {
        public SftpTransferEventArgs(AcceptorAccountData _acceptorAccountData, FtpConfiguration.Bank _bankFtpConfiguration)
        {
            this.acceptorAccountData = _acceptorAccountData;
            this.bankFtpConfiguration = _bankFtpConfiguration;
        }

        public AcceptorAccountData acceptorAccountData { get; set; }

        public FtpConfiguration.Bank bankFtpConfiguration { get; set; }
    }

    public class SftpSessionManager
    {
        protected AcceptorAccountData m_acceptorAccountData;

        protected FtpConfiguration m_ftpConfiguration;

        public bool PrivateKeyMissing { get; set; } = false;

        /// <summary>
        /// Read-only alias: returns the same object as FileTransferConfiguration.
        /// </summary>
        public FtpConfiguration.Bank CurrentBankAccountSftpConfiguration { get { return FileTransferConfiguration; } }

        public bool IsNewInstallation { get; set; } = false;

        public FtpConfiguration.Bank FileTransferConfiguration { get; set; } = null;

        /// <summary>
        /// Its presence in the app-data folder marks registration as done; isNewInstallation tests
        /// for it and writeDownTheFirstTimeFile creates it.
        /// </summary>
        protected string m_versionFileName = "cylatec_version.txt";

        public SftpSessionManager(AcceptorAccountData acceptorAccountData, FtpConfiguration ftpConfiguration, FtpConfiguration.Bank _currentBankAccountSftpConfiguration)
        {
            m_acceptorAccountData = acceptorAccountData;
            m_ftpConfiguration = ftpConfiguration;
            CurrentSession = null;
            IsNewInstallation = false;
            FileTransferConfiguration = _currentBankAccountSftpConfiguration;
        }

        public virtual void openNewSessionImp(string password)
        {
            // the session is opened on a separate task so that a hanging connection times out after 20 seconds
            ZalleRoAPI.s_logger.Debug("openNewSessionImp(): going to open a new session");
            // Set by the worker task and read after Wait returns; it stays empty when Open
            // succeeds.
            string errorstr = "";

            // create session options
            WinSCP.SessionOptions sessionOptions = new WinSCP.SessionOptions
            {
                Timeout = TimeSpan.FromMinutes(1),
                Protocol = Protocol.Sftp,
                HostName = FileTransferConfiguration.Ftpsite,
                PortNumber = (int)(FileTransferConfiguration.Port == null ? 22 : FileTransferConfiguration.Port),
                UserName = FileTransferConfiguration.Username,
                Password = password,
                SshHostKeyPolicy = SshHostKeyPolicy.AcceptNew
            };

            try
            {
                var task = System.Threading.Tasks.Task.Factory.StartNew(() =>
                {
                    try
                    {
                        // CurrentSession must already exist here; openNewSession creates it before
                        // calling this method.
                        CurrentSession.Open(sessionOptions);
                    }
                    catch (Exception e)
                    {
                        errorstr = e.Message;
                        // Clearing the session makes the next openNewSession build a new Session
                        // object instead of reusing this one.
                        CurrentSession = null;
                    }
                });
                // Wait returns false if the task has not finished within 20 seconds; the task
                // itself is not cancelled.
                if (task.Wait(new System.TimeSpan(0, 0, 20)))
                {
                    if (CurrentSession == null && !string.IsNullOrEmpty(errorstr))
                    {
                        // opening the session faulted - 
                        // throw here so the user gets a message
                        throw new Exception(errorstr);
                    }
                }
                else
                {
                    ZalleRoAPI.s_logger.Warn(string.Format("openNewSessionImp(): connection timed out. Address {0}, port {1}", FileTransferConfiguration.Ftpsite, sessionOptions.PortNumber));
                    throw new Exception("sftp connection timed out");
                }
            }
            catch (AggregateException e)
            {
                // The first inner exception is rethrown and the throw ends the loop, so later
                // inner exceptions are not raised.
                foreach (var v in e.InnerExceptions)
                {
                    throw v; // just pass it on
                }
            }
        }

        public virtual Session openNewSession()
        {
            // An open session is closed and reopened on the same object; otherwise a new Session
            // with a 7-second reconnect interval replaces it.
            if (CurrentSession != null && CurrentSession.Opened)
            {
                CurrentSession.Close();
            }
            else
            {
                CurrentSession = new WinSCP.Session();
                CurrentSession.ReconnectTimeInMilliseconds = 7 * 1000;
            }

            // The configuration holds the password encrypted; it is decrypted just before each
            // open.
            string password = Crypto.Decrypt(FileTransferConfiguration.Password, true);

            ZalleRoAPI.s_logger.Debug("openNewSession(): going to open a new session");
            openNewSessionImp(password);
            return CurrentSession;
        }

        public Session CurrentSession { get; set; }

        /// <summary>
        /// Overridable hook that does nothing in this class.
        /// </summary>
        public virtual void markSessionSuccessful()
        {
        }

        /// <summary>
        /// Returns false when no configuration object was supplied, otherwise whatever the
        /// configuration's own save returns.
        /// </summary>
        public bool saveUpdatedConfiguration()
        {
            ZalleRoAPI.s_logger.Debug("saveUpdatedConfiguration start");
            if (m_ftpConfiguration == null)
            {
                ZalleRoAPI.s_logger.Debug("saveUpdatedConfiguration got null m_ftpConfiguration");
                return false;
            }
            bool retval = m_ftpConfiguration.saveUpdatedConfiguration();

            ZalleRoAPI.s_logger.Debug("saveUpdatedConfiguration end");
            return retval;
        }

        public bool isNewInstallation()
        {
            ZalleRoAPI.s_logger.Debug("isNewInstallation start");
            string appdataFolder = DepositProcessor.getAppDataFolderEnsureCreated();
            string successFullPath = string.Format("{0}{1}{2}", appdataFolder, Path.DirectorySeparatorChar, m_versionFileName);
            // A missing version file means registration has not completed, so true is returned.
            bool retval = (File.Exists(successFullPath) == false);
            if (retval)
                ZalleRoAPI.s_logger.Debug("isNewInstallation: file " + successFullPath + " doesn't exist");
            else
                ZalleRoAPI.s_logger.Debug("isNewInstallation: file " + successFullPath + " exists");
            ZalleRoAPI.s_logger.Debug("isNewInstallation end");
            return retval;
        }

        protected virtual string constructPostPayload()
        {
            return constructPostPayloadBase();
        }

        /// <summary>
        /// Returns null for a missing user name or configuration. Otherwise, as a side effect, the
        /// ini user name overwrites FileTransferConfiguration.Username and is saved before any
        /// request is sent.
        /// </summary>
        protected string constructPostPayloadBase()
        {
            string uname = getUserNameFromIniFile();
            if (string.IsNullOrEmpty(uname))
            {
                ZalleRoAPI.s_logger.Error("SftpSessionManager:constructPostPayload: got null or empty username from ini file");
                return null;
            }

            ZalleRoAPI.s_logger.Debug("SftpSessionManager:constructPostPayload got username " + uname);

            if (FileTransferConfiguration == null)
            {
                ZalleRoAPI.s_logger.Debug("SftpSessionManager:constructPostPayload got null FileTransferConfiguration. Bailing out");
                return null;
            }
            FileTransferConfiguration.Username = uname;
            saveUpdatedConfiguration();

            // Doubled braces are literal braces in string.Format. Example: bank 12 and user abc
            // give {"BankNumber": 12,"SafeUsername": "abc"}.
            return string.Format("{{\"BankNumber\": {0},\"SafeUsername\": \"{1}\"}}", FileTransferConfiguration.BankNumber, uname);
        }

        public virtual void performFirstTimeOperations()
        {
            performFirstTimeOperationsBase();
        }

        protected virtual string getPostUrl()
        {
            // first, validate everything:
            if (string.IsNullOrEmpty(ZalleRoAPI.id))
            {
                ZalleRoAPI.s_logger.Error("got empty or null id - bailing out");
                return null;
            }
            if (string.IsNullOrEmpty(ZalleRoAPI.hw_serial_number))
            {
                ZalleRoAPI.s_logger.Error("got empty or null hw_serial_number - bailing out");
                return null;
            }
            if (string.IsNullOrEmpty(ZalleRoAPI.sw_serial_number))
            {
                ZalleRoAPI.s_logger.Error("got empty or null sw_serial_number - bailing out");
                return null;
            }

            ZalleRoAPI.s_logger.Debug("SftpSessionManager:getPostUrl before url construct");
            // Example: id A1, hardware serial H2 and software serial S3 give SftpRequestUrl
            // followed by /id/A1/h/H2/s/S3.
            string url = SftpRequestUrl + "/id/" + ZalleRoAPI.id +
                                    "/h/" + ZalleRoAPI.hw_serial_number +
                                    "/s/" + ZalleRoAPI.sw_serial_number;
            return url;
        }

        /// <summary>
        /// Where the first-time registration is posted: the host program's appSettings key
        /// "SftpRequestUrl" (e.g. CI3GS.exe.config), else the CI3 service itself.
        /// </summary>
        public static string SftpRequestUrl { get; set; } =
            ConfigurationManager.AppSettings["SftpRequestUrl"] ?? "https://ci3.service.example/sftprequest";

        /// <summary>
        /// Returns true only for an HTTP 200 answer. The payload is built first, so the user name
        /// is saved to configuration even when a later check or the request fails.
        /// </summary>
        protected bool sendHttpRequestToServer()
        {

            ZalleRoAPI.s_logger.Debug("SftpSessionManager:sendHttpRequestToServer start");
            string requestPayload = constructPostPayload();

            ZalleRoAPI.s_logger.Debug("SftpSessionManager:sendHttpRequestToServer after constructPostPayload()");
            if (string.IsNullOrEmpty(requestPayload))
            {
                ZalleRoAPI.s_logger.Error("SftpSessionManager:sendHttpRequestToServer: got null or empty post payload. Bailing out");
                return false;
            }

            // first, validate everything:
            if (string.IsNullOrEmpty(ZalleRoAPI.id))
            {
                ZalleRoAPI.s_logger.Error("got empty or null id - bailing out");
                return false;
            }
            if (string.IsNullOrEmpty(ZalleRoAPI.hw_serial_number))
            {
                ZalleRoAPI.s_logger.Error("got empty or null hw_serial_number - bailing out");
                return false;
            }
            if (string.IsNullOrEmpty(ZalleRoAPI.sw_serial_number))
            {
                ZalleRoAPI.s_logger.Error("got empty or null sw_serial_number - bailing out");
                return false;
            }

            string url = getPostUrl();
            if (url == null)
            {
                ZalleRoAPI.s_logger.Error("got null url, bailing out");
                return false;
            }

            // now construct the server request
            ZalleRoAPI.s_logger.Debug("SftpSessionManager:sendHttpRequestToServer POST Url: " + url);
            var httpWebRequest = (HttpWebRequest)WebRequest.Create(url);
            // Five seconds, in milliseconds, for getting the request stream and the response.
            httpWebRequest.Timeout = 5000;
            httpWebRequest.ContentType = "application/json";
            httpWebRequest.Method = "POST";

            try
            {
                using (var streamWriter = new StreamWriter(httpWebRequest.GetRequestStream()))
                {
                    ZalleRoAPI.s_logger.Debug("SftpSessionManager:sendHttpRequestToServer payload for POST: " + requestPayload);
                    streamWriter.Write(requestPayload);
                }
                // GetResponse throws WebException for error status codes, and the catch below
                // turns that into false; the else branch sees only non-error codes other than 200.
                var httpResponse = (HttpWebResponse)httpWebRequest.GetResponse();
                if (httpResponse.StatusCode == HttpStatusCode.OK)
                {
                    ZalleRoAPI.s_logger.Debug("SftpSessionManager:sendHttpRequestToServer POST succeeded. Enable sftp config");
                }
                else
                {
                    ZalleRoAPI.s_logger.Warn(string.Format("SftpSessionManager.sendHttpRequestToServer() - POST failed: error code = {0}", httpResponse.StatusCode));
                    return false;
                }
                // The body is only logged; success depends on the status code alone.
                using (var streamReader = new StreamReader(httpResponse.GetResponseStream()))
                {
                    var result = streamReader.ReadToEnd();
                    ZalleRoAPI.s_logger.Debug("Http call response: " + result);
                }
            }
            catch (Exception e)
            {
                ZalleRoAPI.s_logger.Error("SftpSessionManager.sendHttpRequestToServer(): exception occurred: " + e.Message + ", stack: " + e.StackTrace);
                return false;
            }

            return true;
        }

        protected void performFirstTimeOperationsBase()
        {
            ZalleRoAPI.s_logger.Debug("SftpSessionManager:performFirstTimeOperationsBase start");
            // The assignment inside the condition updates IsNewInstallation on every call.
            if (!(IsNewInstallation = isNewInstallation()))
            {
                ZalleRoAPI.s_logger.Debug("SftpSessionManager:performFirstTimeOperationsBase not first installation. Stop");
                return;
            }

            // On success the configuration is enabled and saved before the version file is
            // written. If the POST fails, nothing is written, so the next call tries the
            // registration again.
            if (sendHttpRequestToServer())
            {
                ZalleRoAPI.s_logger.Debug("SftpSessionManager:performFirstTimeOperationsBase POST succeeded. Enable sftp config");
                FileTransferConfiguration.Enable = "yes";
                saveUpdatedConfiguration();
                writeDownTheFirstTimeFile();
            }
            else
            {
                ZalleRoAPI.s_logger.Warn("SftpSessionManager.performFirstTimeOperationsBase() - sendHttpRequestToServer failed");
            }

        }


        public void writeDownTheFirstTimeFile()
        {
            Version version = Assembly.GetExecutingAssembly().GetName().Version;
            string buildVersion = version.ToString();
            string appdataFolder = DepositProcessor.getAppDataFolderEnsureCreated();
            string successFullPath = string.Format("{0}{1}{2}", appdataFolder, Path.DirectorySeparatorChar, m_versionFileName);
            ZalleRoAPI.s_logger.Debug("SftpSessionManager.writeDownTheFirstTimeFile(): gonna write down the version file: " + successFullPath);
            File.WriteAllText(successFullPath, buildVersion);
        }

        /// <summary>
        /// Looks in a services folder beside the PostprocessExePath executable and returns its ini
        /// files, newest created first; returns null when data or folders are missing.
        /// </summary>
        protected string[] getIniFilesInServicesDirectory()
        {
            if (m_acceptorAccountData == null)
            {
                ZalleRoAPI.s_logger.Error("SftpSessionManager.getServicesDirectory: m_acceptorAccountData == null");
                return null;
            }


            if (string.IsNullOrEmpty(m_acceptorAccountData.PostprocessExePath))
            {
                ZalleRoAPI.s_logger.Error("SftpSessionManager.getServicesDirectory: got null or empty service file name");
                return null;
            }

            var fileInfo = new FileInfo(m_acceptorAccountData.PostprocessExePath);
            var rootDir = fileInfo.Directory;

            if (!rootDir.Exists)
            {
                ZalleRoAPI.s_logger.Error(string.Format("SftpSessionManager.getServicesDirectory: service directory doesn't exist: {0}", rootDir));
                return null;
            }

            string serviceDir = rootDir.FullName + "\\services";
            var dir = new DirectoryInfo(serviceDir);
            if (!dir.Exists)
            {
                ZalleRoAPI.s_logger.Error("SftpSessionManager.getUserNameFromIniFile: service directory doesn't exist: " + serviceDir);
                return null;
            }

            return Directory.GetFiles(serviceDir, "*.ini")
                .OrderByDescending(d => new FileInfo(d).CreationTime).ToArray();
        }

        protected string getUserNameFromIniFile()
        {
            var files = getIniFilesInServicesDirectory();

            // An empty ini list is treated the same as a missing folder.
            if (files != null && Enumerable.Count(files) > 0)
            {
                string userName = getDataEntryFromIniFile(files, 2, "UserName");
                // The name is lower-cased; an empty string passes through, and
                // constructPostPayloadBase rejects it.
                return userName == null ? null : userName.ToLower();
            }
            ZalleRoAPI.s_logger.Error("SftpSessionManager.getUserNameFromIniFile: no ini files found");
            return null;
        }

        /// <summary>
        /// Takes token2Search from every file with a line matching the regular expression
        /// ActionType={actionType}. Returns null if two files give a non-empty value, an empty
        /// string if none does, and the single value otherwise.
        /// </summary>
        protected string getDataEntryFromIniFile(string[] files, int actionType, string token2Search)
        {
            string retStr = "";
            foreach (string fileName in files)
            {
                ZalleRoAPI.s_logger.Debug("SftpSessionManager.getDataEntryFromIniFile: search in file " + fileName);
                // Read in the Windows-1255 code page.
                var lines = File.ReadLines(fileName, Encoding.GetEncoding("windows-1255")).ToList();
                if (Enumerable.Any(Enumerable.Where(lines, l => Regex.IsMatch(l, string.Format("ActionType={0}", actionType)))))
                {
                    var filtered = Enumerable.Where(lines, l => l.StartsWith(token2Search + "="));
                    if (Enumerable.Count(filtered) != 0)
                    {
                        // Only the first matching line counts, and the text after its last equals
                        // sign is taken: UserName=abc gives abc, UserName=a=b gives b.
                        string value = Enumerable.Last(Enumerable.First(filtered).Split('='));

                        if (!string.IsNullOrEmpty(value))
                        {
                            if (!string.IsNullOrEmpty(retStr))
                            {
                                ZalleRoAPI.s_logger.Debug("SftpSessionManager.getUserNameFromIniFile: found duplicate " + token2Search + ": " + retStr);
                                return null;
                            }
                            retStr = value;
                        }
                    }
                }
            }

            return retStr;
        }

        /// <summary>
        /// srcFilePath is not used; the path comes only from the bank configuration.
        /// </summary>
        public virtual string constructfullUploadPath(string srcFilePath)
        {
            return FileTransferConfiguration.constructUploadPath();
        }
    }
}
