/*
 * Holds the XML-serialized application settings and the logic that builds the FTP bank list from
 * several files. Configuration is deserialized once by loadConfiguration into a shared static
 * instance, which reloadConfiguration replaces. Its SW and HW members nest further serializable
 * types such as IOFiles, Certificates, IN_File and OUT_File. processFtpConfiguration requires
 * m_sw.m_ioFiles.ArchivePath to name an existing directory. It loads a default file, an optional
 * given file and an mSftp.xml from the archive directory (or its backup folder), merges their bank
 * lists with the earlier sources winning, and saves the result as mSftp.xml. Many settings are
 * kept as text in XML and exposed as bools through paired string properties.
 */
using NLog;
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Text.RegularExpressions;
using System.Xml.Serialization;

namespace ZalleRo
{
    /// <summary>
    /// Root settings object, serialized under the element name CI3GS. FtpConfig is excluded from
    /// XML and is filled only by processFtpConfiguration.
    /// </summary>
    [XmlType(Namespace = "", TypeName = "CI3GS")]
    public class Configuration
    {
        /// <summary>
        /// Cached instance shared by loadConfiguration and reloadConfiguration. Both read and write
        /// it only while holding lockObj.
        /// </summary>
        static private Configuration m_instance = null;
        static private object lockObj = new object();

        public bool StandAlone { get; set; }
        [XmlIgnore]
        public FtpConfiguration FtpConfig { get; set; }

        public bool WaitForFileChange { get; set; }
        [XmlElement(Namespace = "", ElementName = "SW")]
        public SW m_sw;
        [XmlElement(Namespace = "", ElementName = "HW")]
        public HW m_hw;

        public bool GUIMode { get; set; }

        public string StationID { get; set; }

        /// <summary>
        /// Bank numbers that accountAllowedForDeposit accepts. A list whose only entry is -1 means
        /// every bank.
        /// </summary>
        public List<int> AllowedBanksList { get; set; }

        /// <summary>
        /// Returns true once FtpConfig has been built and saved to mSftp.xml in the archive
        /// directory. Returns false when the archive path is empty or missing, or when any step
        /// throws. When merging, precedence from highest to lowest is mSftp.xml (or its backup),
        /// then configFileName, then Default_sftp.xml.
        /// </summary>
        public bool processFtpConfiguration(string configFileName, bool rewrite2File)
        {
            try
            {
                // The ArchivePath getter also creates the parent folder of the path and returns an
                // empty string if that fails with an IOException, so an empty value here covers
                // that case too.
                if (String.IsNullOrEmpty(m_sw.m_ioFiles.ArchivePath))
                {
                    ZalleRoAPI.s_logger.Error("got invalid Archive path");
                    return false;
                }
                if (!Directory.Exists(m_sw.m_ioFiles.ArchivePath))
                {
                    ZalleRoAPI.s_logger.Error(m_sw.m_ioFiles.ArchivePath + " : directory does not exist");
                    return false;
                }
                // Default_sftp.xml is named by a relative path, so it resolves against the
                // process's current directory, as does the File.Copy below.
                FtpConfiguration baseDefaultConfig = FtpConfiguration.createConfiguration("Default_sftp.xml");
                FtpConfiguration archiveConfig = null;
                if (File.Exists(configFileName))
                {
                    archiveConfig = FtpConfiguration.createConfiguration(configFileName);
                }
                FtpConfiguration destinationConfig = null;
                // Both candidate names are made absolute. The backup copy lives in a backup
                // subfolder of the archive directory and is read only when the primary file is
                // missing or zero bytes long.
                string mSftpOriginalName = Path.GetFullPath(m_sw.m_ioFiles.ArchivePath + Path.DirectorySeparatorChar + "mSftp.xml");
                string mSftpBackupName = Path.GetFullPath(m_sw.m_ioFiles.ArchivePath + Path.DirectorySeparatorChar + "backup" + Path.DirectorySeparatorChar + "mSftp.xml");

                if (File.Exists(mSftpOriginalName) && (new FileInfo(mSftpOriginalName).Length > 0))
                {
                    ZalleRoAPI.s_logger.Debug("loading msftp.xml file: " + mSftpOriginalName);
                    destinationConfig = FtpConfiguration.createConfiguration(mSftpOriginalName);
                }
                else if (File.Exists(mSftpBackupName) && (new FileInfo(mSftpBackupName).Length > 0))
                {
                    ZalleRoAPI.s_logger.Debug("loading backup msftp.xml file: " + mSftpBackupName);
                    destinationConfig = FtpConfiguration.createConfiguration(mSftpBackupName);
                }

                // if there is no destination configuration file - assuming that first time. 
                if ((null == destinationConfig) || (null == destinationConfig.BanksList) || (destinationConfig.BanksList.Count == 0))
                {
                    // With no usable mSftp.xml and no given file, the default file is copied over
                    // mSftp.xml and its parsed contents become FtpConfig directly. Otherwise the
                    // given file's banks are merged over the defaults.
                    if (null == archiveConfig)
                    {
                        ZalleRoAPI.s_logger.Info("both msftp.xml and sftp.xml are absent. Copy default_sftp.xml into archive directory");
                        File.Copy("Default_sftp.xml", mSftpOriginalName, true);
                        FtpConfig = baseDefaultConfig;
                        FtpConfig.FileName = mSftpOriginalName;
                        FtpConfig.generateMissingData(m_sw.m_ioFiles.ArchivePath);
                        FtpConfig.saveUpdatedConfiguration();
                    }
                    else
                    {
                        ZalleRoAPI.s_logger.Debug("msftp.xml is absent. Merge sftp.xml and default_sftp.xml into archive directory");
                        FtpConfig = new FtpConfiguration();
                        // Example: given-file banks (10, A) and (12, B) with defaults (10, A,
                        // other port) and (20, C) yield (10, A) from the given file, then (12, B),
                        // then (20, C).
                        FtpConfig.BanksList = unionListsKeepLeft(archiveConfig.BanksList, baseDefaultConfig.BanksList);
                        FtpConfig.FileName = mSftpOriginalName;
                        FtpConfig.generateMissingData(m_sw.m_ioFiles.ArchivePath);
                        FtpConfig.saveUpdatedConfiguration();
                    }
                    return true;
                }

                // Reached only when mSftp.xml supplied at least one bank.
                if (null == archiveConfig)
                {
                    ZalleRoAPI.s_logger.Debug("sftp.xml is absent. Merge default_sftp.xml and msftp.xml into archive directory");
                    // Substitutes a freshly constructed FtpConfiguration when the default file
                    // produced null, so the merge below has an object to read from.
                    if (null == baseDefaultConfig)
                    {
                        baseDefaultConfig = new FtpConfiguration();
                    }
                    FtpConfig = new FtpConfiguration();
                    FtpConfig.BanksList = unionListsKeepLeft(destinationConfig.BanksList, baseDefaultConfig.BanksList);
                    FtpConfig.FileName = mSftpOriginalName;
                    FtpConfig.generateMissingData(m_sw.m_ioFiles.ArchivePath);
                    FtpConfig.saveUpdatedConfiguration();
                    return true;
                }

                {
                    ZalleRoAPI.s_logger.Debug("Merge default -> sftp -> msftp into archive directory");
                    FtpConfig = new FtpConfiguration();
                    // Merges mSftp.xml over the given file first, then over the defaults. For a
                    // bank and account present in all three files, the mSftp.xml entry is kept.
                    FtpConfig.BanksList = unionListsKeepLeft(unionListsKeepLeft(destinationConfig.BanksList, archiveConfig.BanksList), baseDefaultConfig.BanksList);
                    FtpConfig.FileName = mSftpOriginalName;
                    FtpConfig.generateMissingData(m_sw.m_ioFiles.ArchivePath);
                    FtpConfig.saveUpdatedConfiguration();
                    return true;
                }
            }
            catch (Exception ex)
            {
                ZalleRoAPI.s_logger.Error("Exception occurred during FtpConfiguration parsing: " + ex.Message
                    + " Stack: " + ex.StackTrace);
                // Shows a modal Windows Forms message box, so this path blocks the calling thread
                // until the user dismisses it.
                System.Windows.Forms.MessageBox.Show("Exception occurred. Contact support");
                return false;
            }
        }

        // take order from left as key unique hashtag
        static private List<FtpConfiguration.Bank> unionListsKeepLeft(
            List<FtpConfiguration.Bank> left, 
            List<FtpConfiguration.Bank> right)
        {
            // The copy of left keeps every left entry, including duplicates within left, in their
            // original order. Right entries are appended in their own order only when nothing
            // already in result matches by bank number and account. Because result grows during
            // the loop, a later duplicate within right is also skipped. A null argument throws,
            // which processFtpConfiguration's catch handles.
            List<FtpConfiguration.Bank> result = new List<FtpConfiguration.Bank>(left);
            right.ForEach((rightElem) =>
            {
                if (!result.Any((leftElem) => BankBasicInfoEqual(leftElem, rightElem)))
                {
                    ZalleRoAPI.s_logger.Debug(String.Format("unionListsKeepLeft: add new config: bank = {0}, account = {1}, port = {2}",
                            rightElem.BankNumber, rightElem.Account, rightElem.Port));
                    result.Add(rightElem);
                }
                else
                {
                    ZalleRoAPI.s_logger.Debug(String.Format("unionListsKeepLeft: skip add existing config: bank = {0}, account = {1}, port = {2}",
                            rightElem.BankNumber, rightElem.Account, rightElem.Port));
                }
            });
            return result;
        }

        /// <summary>
        /// Port is not compared, so two banks that differ only in port count as the same entry.
        /// </summary>
        static private bool BankBasicInfoEqual(FtpConfiguration.Bank left, FtpConfiguration.Bank right)
        {
            return left.BankNumber == right.BankNumber &&
                left.Account == right.Account;
        }

        /// <summary>
        /// Returns the text after the first '=' of the first line matching pattern. Only the second
        /// split piece is kept: Station_ID=AB-12 gives AB-12, and text after a second '=' would be
        /// dropped. Returns null when the file is absent or when NonEmpty rejects the found line,
        /// which is null if no line matched. The warning texts mention StationID whatever the
        /// caller is looking up.
        /// </summary>
        public static string GetValueFromIni(string fileName, string pattern)
        {
            if (File.Exists(fileName))
            {
                string[] lines = File.ReadAllLines(fileName);
                string foundLine = lines
                    .Where(l => Regex.IsMatch(l, pattern))
                    .FirstOrDefault();

                if (!foundLine.NonEmpty())
                {
                    ZalleRoAPI.s_logger.Warn("StationID is missing, skipping StationID initialization");
                    return null;
                }
                var keyValuePair = foundLine.Split('=');
                var result = keyValuePair[1];
                ZalleRoAPI.s_logger.Info("Got result " + result);
                return result;
            }

            ZalleRoAPI.s_logger.Warn("CI3GS.ini is missing, skipping StationID initialization");
            return null;
        }

        public bool loadStationId()
        {
            // The pattern anchors the whole line and accepts both StationID= and Station_ID=
            // followed only by letters, digits, underscores or hyphens. A value with spaces or a
            // trailing remark is therefore not found, and StationID is set to null.
            this.StationID = GetValueFromIni("CI3GS.ini", "^Station(_)?ID=[\\w-]+$");
            return this.StationID.NonEmpty();
        }

        /// <summary>
        /// Defaults apply when the XML omits these members. XmlSerializer runs this constructor
        /// before filling fields, and the SW and HW constructors in turn create IOFiles, Archive
        /// and Scan.
        /// </summary>
        public Configuration()
        {
            StandAlone = false;
            WaitForFileChange = false;
            FtpConfig = new FtpConfiguration();
            m_sw = new SW();
            m_hw = new HW();
        }

        /// <summary>
        /// A null or empty list denies every bank. Example: [-1] allows any bank number, while [-1,
        /// 12] allows only 12, because -1 acts as the wildcard only when it is the sole entry.
        /// </summary>
        public bool accountAllowedForDeposit(int bankNumber)
        {
            if ((null == AllowedBanksList) || (AllowedBanksList.Count == 0))
            {
                return false;
            }
            // if thers is only one element in configured allowed accounts -1 we deposit for all accounts
            if ((AllowedBanksList.Count == 1) && (AllowedBanksList.First() == -1))
            {
                return true;
            }
            return AllowedBanksList.Contains(bankNumber);
        }

        public bool isSilentMode()
        {
            // The comparison is exact and case-sensitive, so the value on counts as off.
            return m_sw.m_ioFiles.SilentMode.Equals("ON");
        }

        /// <summary>
        /// indicates whether current configuration requires Pelronia Bank checking of the security deposit
        /// based on configuration settings from ci3gs.xml
        /// </summary>
        /// <returns></returns>
        public bool CheckPelroniaSecurityDeposit()
        {
            // Exact, case-sensitive match like isSilentMode, unlike the upper-cased comparisons in
            // getImagesArchiveRecoveryDirectoryName.
            return m_sw.m_ioFiles.PelroniaSecurityDeposit.Equals("ON");
        }

        /// <summary>
        /// Returns the data target path, made absolute by getRelativeDirectoryName. This happens
        /// only when the Data section exists, TargetType is TEXTFILETREE and Enable is TRUE or ON,
        /// all compared case-insensitively. Otherwise returns null.
        /// </summary>
        public string getImagesArchiveRecoveryDirectoryName()
        {
            // exmp: \ci3fx\bin\data\ci3gs.xml
            if ((m_sw.m_data != null) && (m_sw.m_data.TargetPath != null) && (m_sw.m_data.TargetType != null)
                && (m_sw.m_data.TargetType.ToUpper().Equals("TEXTFILETREE"))
                && (m_sw.m_data.Enable != null) && ((m_sw.m_data.Enable.ToUpper().Equals("TRUE") || (m_sw.m_data.Enable.ToUpper().Equals("ON")))))
            {
                return getRelativeDirectoryName(m_sw.m_data.TargetPath);
            }
            return null;
        }

        /// <summary>
        /// Example: \\host\share and C:\data come back unchanged, since a drive path has :\ at
        /// index 1. The path data\out becomes the current directory plus \data\out. A rooted path
        /// without a drive, such as \data, is also appended.
        /// </summary>
        public static string getRelativeDirectoryName(string directoryName)
        {
            // if this is a network share - return as is, othrwise - append to current directory.
            if ( directoryName.StartsWith(@"\\") || directoryName.IndexOf(@":\")==1) 
            {
                return directoryName;
            }
            return Directory.GetCurrentDirectory() + "" + Path.DirectorySeparatorChar + directoryName;
        }

        /// <summary>
        /// Deserializes fileName only on the first call. Later calls return the cached instance and
        /// ignore their fileName. If reading or deserializing throws, m_instance stays null and the
        /// next call tries again.
        /// </summary>
        public static Configuration loadConfiguration(String fileName)
        {
            lock(lockObj)
            {
                if (m_instance == null)
                {
                    var xmlToLoad = File.ReadAllBytes(fileName);
                    XmlSerializerHelper<Configuration> xmlObjectProcessor = new XmlSerializerHelper<Configuration>();
                    m_instance = xmlObjectProcessor.BytesToObject(xmlToLoad);                    
                }
                return m_instance;
            }
        }

        // clears instance and reload configuration
        public static Configuration reloadConfiguration(String fileName)
        {
            // Always rereads fileName and replaces the shared instance. Callers still holding the
            // previous object keep the old settings.
            lock (lockObj)
            {   
                var xmlToLoad = File.ReadAllBytes(fileName);
                XmlSerializerHelper<Configuration> xmlObjectProcessor = new XmlSerializerHelper<Configuration>();
                m_instance = xmlObjectProcessor.BytesToObject(xmlToLoad);
                return m_instance;
            }
        }
    }

    /// <summary>
    /// Section read by getImagesArchiveRecoveryDirectoryName. All three values are free text
    /// compared there without regard to case.
    /// </summary>
    [XmlType(Namespace = "", TypeName = "Data")]
    public class Data
    {
        public string Enable { get; set; }
        public string TargetType { get; set; }
        public string TargetPath { get; set; }
    }

    [XmlType(Namespace = "", TypeName = "SW")]
    public class SW
    {
        [XmlElement(Namespace = "", ElementName = "Data")]
        public Data m_data;
        [XmlElement(Namespace = "", ElementName = "IO_Files")]
        public IOFiles m_ioFiles;

        /// <summary>
        /// EditDataEnabled defaults to ON. m_data and certificates stay null unless the XML
        /// supplies them.
        /// </summary>
        public SW()
        {
            m_ioFiles = new IOFiles();
            EditDataEnabled = "ON";
        }

        public string Notification { get; set; }
        [XmlElement(Namespace = "", ElementName = "Certificates")]
        public Certificates certificates { get; set; }
        public string EditDataEnabled { get; set; }

        public bool enableEditData()
        {
            // Case-insensitive, unlike the SilentMode check in Configuration.
            return EditDataEnabled.ToUpper().Equals("ON");
        }
    }

    [XmlType(Namespace = "", TypeName = "HW")]
    public class HW
    {
        [XmlElement(Namespace = "", ElementName = "Archive")]
        public Archive m_archive { get; set; }
        [XmlElement(Namespace = "", ElementName = "Scan")]
        public Scan m_scan;

        [XmlIgnore]
        public bool MobileScan { get; set; }

        /// <summary>
        /// XML carries the text form. Only the exact value ON sets the bool, so on or an absent
        /// element reads as false. Writing always emits ON or OFF.
        /// </summary>
        [XmlElement(Namespace = "", ElementName = "MobileScan")]
        public string MobileScanString
        {
            get
            {
                return MobileScan ? "ON" : "OFF";
            }
            set
            {
                MobileScan = value.NonEmpty() && (value == "ON");
            }
        }
        public string MobileUrl { get; set; }

        public string TerminalId { get; set; }

        public string WorkspaceId { get; set; }

        public string ApiKey { get; set; }

        [XmlIgnore]
        public bool Upload_Chex { get; set; }
        /// <summary>
        /// Same ON/OFF mapping as MobileScanString.
        /// </summary>
        [XmlElement(Namespace = "", ElementName = "Upload_Chex")]
        public string Upload_ChexString
        {
            get
            {
                return Upload_Chex ? "ON" : "OFF";
            }
            set
            {
                Upload_Chex = value.NonEmpty() && (value == "ON");
            }
        }

        [XmlIgnore]
        public bool FetchFromChex { get; set; }
        /// <summary>
        /// Same ON/OFF mapping as MobileScanString.
        /// </summary>
        [XmlElement(Namespace = "", ElementName = "FetchFromChex")]
        public string FetchFromChexString
        {
            get
            {
                return FetchFromChex ? "ON" : "OFF";
            }
            set
            {
                FetchFromChex = value.NonEmpty() && (value == "ON");
            }
        }

        public HW()
        {
            m_archive = new Archive();
            m_scan = new Scan();
        }
    }

    [XmlType(Namespace = "", TypeName = "Archive")]
    public class Archive
    {
        [XmlElement(Namespace = "", ElementName = "Path")]
        public string m_path { get; set; }

        public Archive()
        {
            m_path = "";
        }
    }

    public class Scan
    {
        string m_path;
        /// <summary>
        /// The getter creates the directory on demand. If creation throws, for example for a null
        /// m_path, it logs and returns the system temp path without changing m_path, so the next
        /// read tries again.
        /// </summary>
        public string Path
        {
            get
            {
                if (!Directory.Exists(m_path))
                {
                    try
                    {
                        Directory.CreateDirectory(m_path);
                    }
                    catch (Exception ex)
                    {
                        ZalleRoAPI.s_logger.Error("Got exception during temp dir creation! " + ex.ToString());
                        return System.IO.Path.GetTempPath();
                    }
                }
                return m_path;
            }
            set
            {
                m_path = value;
            }
        }

        public Image[] Images { get; set; }

        public class Image
        {
            public string Source { get; set; }

            public String Format { get; set; }

            public String Paging { get; set; }

            public int Resolution { get; set; }

            public int Threshold { get; set; }

            public String IQA_En { get; set; }
        }

        public Scan()
        {
            // Starts at the temp path, so a missing Path element in the XML leaves scans in the
            // temp directory.
            m_path = System.IO.Path.GetTempPath();
        }
    }

    [XmlType(Namespace = "", TypeName = "Certificates")]
    public class Certificates
    {
        [XmlElement(Namespace = "", ElementName = "Certificate")]
        public List<Certificate> certificates { get; set; }

        /// <summary>
        /// Returns the first certificate whose Bank matches bankName, ignoring case under the
        /// current culture. Returns null when none matches or the list is absent.
        /// </summary>
        public Certificate getCertificateByBank(string bankName)
        {
            if (certificates == null)
            {
                return null;
            }
            foreach (Certificate cert in certificates)
            {
                if (string.Equals(bankName, cert.Bank, StringComparison.CurrentCultureIgnoreCase))
                {
                    return cert;
                }
            }
            return null;
        }
    }

    public class Certificate
    {
        [XmlAttribute("Bank")]
        public string Bank { get; set; }

        public string CertificatePath { get; set; }

        public string CertificatePassword { get; set; }
    }

    [XmlType(Namespace = "", TypeName = "IO_Files")]
    public class IOFiles
    {
        private String m_archiveDirectoryPath;
        /// <summary>
        /// Ensures the folder containing path exists and returns path unchanged, or an empty string
        /// when creating it throws an IOException. The folder created is the parent: for
        /// C:\arc\files it is C:\arc, while C:\arc\files\ with a trailing separator creates files
        /// itself. Other exception types, such as from a null path, propagate to the caller.
        /// </summary>
        private String EvaluatePath(String path)
        {
            try
            {
                String currentDictionary = Path.GetDirectoryName(path);

                if (!Directory.Exists(currentDictionary))
                {
                    DirectoryInfo di = Directory.CreateDirectory(currentDictionary);
                }
            }
            catch (IOException ioExp)
            {
                Console.WriteLine(ioExp.Message);
                return "";
            }
            return path;
        }

        [XmlElement(Namespace = "", ElementName = "ArchivePath")]
        public string ArchivePath
        {
            // Evaluated on every get, including when the serializer writes the object out.
            get { return EvaluatePath(m_archiveDirectoryPath); }
            set { m_archiveDirectoryPath = value; }
        }
        [XmlIgnore]
        public bool CyberArkEnabled { get; set; }
        [XmlElement(Namespace = "", ElementName = "CyberArk")]
        public string CyberArkString
        {
            get
            {
                return CyberArkEnabled ? "true" : "false";
            }
            set
            {
                CyberArkEnabled = value.NonEmpty() && (value == "yes");
            }
        }
        [XmlElement(Namespace = "", ElementName = "ArchiveName")]
        public string ArchiveName { get; set; }

        [XmlElement(Namespace = "", ElementName = "SilentMode")]
        public string SilentMode { get; set; }

        [XmlElement(Namespace = "", ElementName = "PelroniaSecurityDeposit")]
        public string PelroniaSecurityDeposit { get; set; }

        [XmlElement(Namespace = "", ElementName = "DupMerge")]
        public string DuplicateChecksMerge { get; set; }

        /// <summary>
        /// Compared ignoring case under the current culture. Null or empty means false.
        /// </summary>
        public bool MergeDuplicates { get
            {
                return !string.IsNullOrEmpty(DuplicateChecksMerge) && DuplicateChecksMerge.Equals("ON", StringComparison.CurrentCultureIgnoreCase);
            } }

        /// <summary>
        /// These defaults keep isSilentMode and CheckPelroniaSecurityDeposit false when the XML
        /// omits those elements.
        /// </summary>
        public IOFiles()
        {
            SilentMode = "OFF";
            PelroniaSecurityDeposit = "OFF";
        }

        [XmlElement(Namespace = "", ElementName = "IN_Files")]
        public InFiles inFiles { get; set; }

        [XmlElement(Namespace = "", ElementName = "OUT_Files")]
        public OutFiles outFiles { get; set; }
    }

    [XmlType(Namespace = "", TypeName = "IN_Files")]
    public class InFiles
    {
        /// <summary>
        /// XmlElement on the list makes each IN_File a repeated child of IN_Files with no extra
        /// wrapper element.
        /// </summary>
        [XmlElement(Namespace = "", ElementName = "IN_File")]
        public List<IN_File> inFiles { get; set; }
    }

    [XmlType(Namespace = "", TypeName = "OUT_Files")]
    public class OutFiles
    {
        [XmlElement(Namespace = "", ElementName = "OUT_File")]
        public List<OUT_File> outFiles { get; set; }
    }

    [XmlType(Namespace = "", TypeName = "IN_File")]
    public class IN_File
    {
        public string Name { get; set; }
        public string Enable { get; set; }
        public string Path { get; set; }
        public string AutoRunEnable { get; set; }
        public string FileType { get; set; }
        public string DeleteAtEnd { get; set; }
        public string Parsing { get; set; }
        public int Header { get; set; }
        public string Direction { get; set; }
        public string DateFormat { get; set; }
        public string SumDotEnable { get; set; }
        public string FullPath { get; set; }

        [XmlElement(Namespace = "", ElementName = "ChequeFields")]
        public ChequeFields chequeFields { get; set; }

        [XmlElement(Namespace = "", ElementName = "AccountFields")]
        public AccountFields accountFields { get; set; }

        public IN_File()
        { 
        }
    
        /// <summary>
        /// FullPath is not set by this constructor and stays null.
        /// </summary>
        public IN_File
            (
                string name,
                string enable,
                string path,
                string autoRunEnable,
                string fileType,
                string deleteAtEnd,
                string parsing,
                int header,
                string direction,
                string dateFormat,
                string sumDotEnable,
                ChequeFields in_checqueFields,
                AccountFields in_accountFields
            )
        {
            Name = name;
            Enable = enable;
            Path = path;
            AutoRunEnable = autoRunEnable;
            FileType = fileType;
            DeleteAtEnd = deleteAtEnd;
            Parsing = parsing;
            Header = header;
            Direction = direction;
            DateFormat = dateFormat;
            SumDotEnable = sumDotEnable;
            chequeFields = in_checqueFields;
            accountFields = in_accountFields;
        }
    }

    [XmlType(Namespace = "", TypeName = "ChequeFields")]
    public class ChequeFields
    {
        public string ChequeNo { get; set; }
        public string BankNo { get; set; }
        public string BranchNo { get; set; }
        public string OpCode { get; set; }
        public string Account { get; set; }
        public string Sum { get; set; }
        public string Date { get; set; }

        // gemel extensions
        public string GemelBranchNo { get; set; }
        public string FundNumber { get; set; }
        public string DepositType { get; set; }
        public string GemelAccountNo { get; set; }

        public ChequeFields() {}

        public ChequeFields
            (
                string chequeNo,
                string bankNo,
                string branchNo,
                string opCode,
                string account,
                string sum,
                string date
            )
        {
            ChequeNo = chequeNo;
            BankNo = bankNo;
            BranchNo = branchNo;
            OpCode = opCode;
            Account = account;
            Sum = sum;
            Date = date;
        }
    }

    [XmlType(Namespace = "", TypeName = "AccountFields")]
    public class AccountFields
    {
        /// <summary>
        /// Member order differs from OUT_File.DepositTo, so the numeric values of the two enums do
        /// not line up. Only their names match.
        /// </summary>
        public enum DepositTo
        {
            Chex,
            CI3GS
        }

        public string Enable { get; set; } // for IN file only

        [XmlElement(Namespace = "", ElementName = "AccountType")]
        public string AccountType { get; set; }
        public string Name { get; set; }
        public string BankNo { get; set; }
        public string BranchNo { get; set; }
        public string AccountNo { get; set; }
        public string Path { get; set; }
        public string PathSafe { get; set; }
        public string SafeService { get; set; }
        public string ImagesEnable { get; set; }
        public string SumLimit { get; set; }
        public string RestrictedBankNums { get; set; }

        public AccountFields()
        {
            depositTo = DepositTo.CI3GS;
        }

        [XmlIgnore]
        public DepositTo depositTo { get; set; }
        public bool need2Deposit2Chex()
        {
            return depositTo == DepositTo.Chex;
        }

        [XmlElement(Namespace = "", ElementName = "DepositTo")]
        public string DepositToString
        {
            get
            {
                return depositTo == DepositTo.Chex ? "Chex" : "CI3GS";
            }
            // Enum.Parse is case-sensitive here, so chex falls back to CI3GS like unknown or empty
            // text. A numeric string parses as a number, so 0 selects Chex in this enum.
            set
            {
                if (value.NonEmpty())
                {
                    try
                    {
                        depositTo = (DepositTo)Enum.Parse(typeof(DepositTo), value);
                    }
                    catch(Exception ex) 
                    {
                        depositTo = DepositTo.CI3GS;
                    }  
                }
                else
                {
                    depositTo = DepositTo.CI3GS;
                }
            }
        }
    }

    [XmlType(Namespace = "", TypeName = "OUT_File")]
    public class OUT_File
    {
        /// <summary>
        /// Here CI3GS is the zero value, so a default-initialized field reads as CI3GS.
        /// </summary>
        public enum DepositTo
        {
            CI3GS,
            Chex
        }

        public string Name { get; set; }
        public string BankNo { get; set; }
        public string BranchNo { get; set; }
        /// <summary>
        /// Check or Cash
        /// </summary>
        [XmlElement(Namespace = "", ElementName = "AccountType")]
        public string AccountType { get; set; }
        public string AccountNo { get; set; }
        public string Path { get; set; }
        public string PathSafe { get; set; }
        public string SafeService { get; set; }
        public string ImagesEnable { get; set; }
        public string SumLimit { get; set; }
        public string RestrictedBankNums { get; set; }

        public OUT_File()
        {
            depositTo = DepositTo.CI3GS;
        }
        
        /// <summary>
        /// This constructor does not chain to the parameterless one, but depositTo still reads
        /// CI3GS because that is the enum's zero value. SafeService is left null.
        /// </summary>
        public OUT_File
            (
                String name,
                String bankNo,
                String branchNo,
                String accountType,
                String accountNo,
                String path,
                String pathSafe,
                String imagesEnable,
                String sumLimit,
                String restrictedBankNums
            )
        {
            Name = name;
            BankNo = bankNo;
            BranchNo = branchNo;
            AccountType = accountType;
            AccountNo = accountNo;
            Path = path;
            PathSafe = pathSafe;
            ImagesEnable = imagesEnable;
            SumLimit = sumLimit;
            RestrictedBankNums = restrictedBankNums;
        }

        [XmlIgnore]
        public DepositTo depositTo { get; set; }
        public bool need2Deposit2Chex()
        {
            return depositTo == DepositTo.Chex;
        }
        
        [XmlElement(Namespace = "", ElementName = "DepositTo")]
        public string DepositToString
        {
            get
            {
                return depositTo == DepositTo.Chex ? "Chex" : "CI3GS";
            }
            // Same parsing as AccountFields, except that numeric 0 selects CI3GS here because of
            // the different member order.
            set
            {
                if (value.NonEmpty())
                {
                    try
                    {
                        depositTo = (DepositTo)Enum.Parse(typeof(DepositTo), value);
                    }
                    catch (Exception ex)
                    {
                        depositTo = DepositTo.CI3GS;
                    }
                }
                else
                {
                    depositTo = DepositTo.CI3GS;
                }
            }
        }
    }
}
