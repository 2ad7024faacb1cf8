/*
 * Holds bank SFTP connection settings as rows of a DataTable. loadFtpConfig reads them through
 * ZalleRoAPI.processFtpConfiguration, decrypts the passwords with Crypto and adds one row per
 * bank. saveNewConfiguration builds a new FtpConfiguration from the rows, encrypts the passwords
 * and serializes it back to the file kept in InputFileName. Every row-building call depends on the
 * column order set up in initColumns, so the Rows.Add arguments and the column array must stay
 * aligned. Every column after the first two starts read-only, and setColumnsReadOnly toggles those
 * same columns later.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Windows.Forms;
using System.IO;
using System.Xml.Serialization;
using ZalleRo;
using WellaRia;
using ZalnoNex;
using System.Xml.XPath;

namespace WellaRia
{
    public class SftpConfigDataSet : DataTable
    {
        /// <summary>
        /// Bank numbers checked in loadFtpConfig; a match forces that row's port, as the comment
        /// there describes.
        /// </summary>
        static int[] PELRONIA = { 31, 52, 14, 46, 26 };
        /// <summary>
        /// Result of the last load. It is null when the file could not be processed, and then no
        /// rows are added.
        /// </summary>
        public FtpConfiguration ftpConfiguration { get; set; }
        /// <summary>
        /// Set by loadFtpConfig before parsing and used as the save target; while it is null or
        /// empty, saveNewConfiguration writes nothing.
        /// </summary>
        public string InputFileName { get; set; }

        /// <summary>
        /// Builds an empty table with the columns only; no file is read until loadFtpConfig is
        /// called.
        /// </summary>
        public SftpConfigDataSet(): base()
        {
            initColumns();
        }

        /// <summary>
        /// Column order here is positional: Rows.Add in loadFtpConfig and copyRow pass values in
        /// exactly this order, so inserting or moving a column shifts every value after it.
        /// </summary>
        void initColumns()
        {
            // Define columns
            var arrDataColumn = new[] {
                new DataColumn("chkBxSelect", typeof(bool)),
                new DataColumn("מופעל", typeof(bool)),
                new DataColumn("בנק", typeof(int)),
                new DataColumn("מספר חשבון", typeof(string)),
                new DataColumn("כבתובת השרת", typeof(string)),
                new DataColumn("Port", typeof(int)),
                new DataColumn("טביעת אצבע של השרת", typeof(string)),
                new DataColumn("שם משתמש", typeof(string)),
                new DataColumn("סיסמה", typeof(string)),
                new DataColumn("סיסמה קודמת", typeof(string)),
                new DataColumn("תיקיית הורדה מרוחקת", typeof(string)),
                new DataColumn("תיקיית העלה מקומית", typeof(string)),
                new DataColumn("פג תוקף סיסמה -שעות", typeof(int)),
                new DataColumn("פג תוקף סיסמה -ימים", typeof(int)),
            };

            // Starting at index 2 leaves the selection checkbox and the enable flag editable,
            // while the bank number and every later field start read-only. setColumnsReadOnly
            // toggles the same twelve columns.
            for (var i = 2; i < arrDataColumn.Length; i++) {
                arrDataColumn[i].ReadOnly = true;
            }
            Columns.AddRange(arrDataColumn);
        }

        // Load FTP configuration from file
        public bool loadFtpConfig(string inputFileName)
        {
            // Verify FileName
            if (string.IsNullOrEmpty(inputFileName))
            {
                MessageBox.Show("שם הקובץ חסר", "[CI3SG]: שגיאה...", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading);
                return (false);
            }
            // Stored before parsing, so a file that fails to load still becomes the target of a
            // later save.
            InputFileName = inputFileName;
            
            // Deserializes the XML document contained by the specified fileName.
            ftpConfiguration = ZalleRoAPI.processFtpConfiguration(inputFileName, false);

            // Build DataTable
            if (ftpConfiguration != null)
            {
                // Rows are appended to any rows already in the table, one per bank in the order
                // the list returns them.
                foreach(var item in ftpConfiguration.BanksList)
                {
                    // A missing port defaults to 22 unless the bank is listed in PELRONIA.
                    int iPort = item.Port ?? 22;

                    // Bank numbers in PELRONIA always get port 65022, replacing both the stored
                    // port and the default. saveNewConfiguration writes the row's port back, so
                    // the forced value ends up in the file.
                    if (PELRONIA.Contains(item.BankNumber))
                        iPort = 65022;

                    // Values follow the column order from initColumns. A null stored password
                    // becomes an empty string instead of being decrypted, and missing lifetimes
                    // become 0.
                    Rows.Add(
                        false,
                        item.Enable == "yes",
                        item.BankNumber,
                        item.Account,
                        item.Ftpsite,
                        iPort,
                        item.HostFingerprint,
                        item.Username,
                        item.Password == null ? "" : Crypto.Decrypt(item.Password, true),
                        item.OldPassword == null ? "" : Crypto.Decrypt(item.OldPassword, true),
                        item.FTPFromBankFolder,
                        item.FTPToBankFolder,
                        item.PasswordLifetimeHours ?? 0,
                        item.PasswordLifetimeDays ?? 0
                    );
                }
            }
            // Returns true whenever the name is non-empty, whether or not the configuration
            // parsed; a failed parse shows only as ftpConfiguration being null.
            return (true);
        }

        /// <summary>
        /// Builds the columns first because loadFtpConfig adds rows by position. The load result is
        /// discarded, so an empty name only shows the message box and leaves the table empty.
        /// </summary>
        public SftpConfigDataSet(string inputFileName): base()
        {
            initColumns();
            loadFtpConfig(inputFileName);
        }

        /// <summary>
        /// Returns true when there is no file to write, false when building or writing throws, and
        /// true after a successful write.
        /// </summary>
        public bool saveNewConfiguration()
        {
            // Verify FileName
            if (string.IsNullOrEmpty(InputFileName))
            {
                // With no file name, nothing was loaded from disk, so there is nothing to
                // overwrite and the call counts as success.
                return (true);
            }

            // Save new file with the new configration
            try
            {
                // Build structure to save
                FtpConfiguration _onfig = new FtpConfiguration();
                // Each row, in table order, becomes one bank entry. A DBNull in the enable, bank,
                // port or lifetime cells makes its cast throw, and the catch turns that into a
                // false result.
                foreach (DataRow row in this.Rows)
                {
                    // Passwords are encrypted with the same second argument that loadFtpConfig
                    // passes to Crypto.Decrypt. An empty cell is passed to Encrypt as an empty
                    // string, not left null.
                    _onfig.BanksList.Add(
                        new FtpConfiguration.Bank()
                        {
                            Enable = ((bool)row["מופעל"]) ? "yes" : "no",
                            BankNumber = (int)row["בנק"],
                            Account = row["מספר חשבון"].ToString(),
                            Ftpsite = row["כבתובת השרת"].ToString(),
                            Port = (int)row["Port"],
                            HostFingerprint = row["טביעת אצבע של השרת"].ToString(),
                            Username = row["שם משתמש"].ToString(),
                            Password = Crypto.Encrypt(row["סיסמה"].ToString(), true),
                            OldPassword = Crypto.Encrypt(row["סיסמה קודמת"].ToString(), true),
                            FTPFromBankFolder = row["תיקיית הורדה מרוחקת"].ToString(),
                            FTPToBankFolder = row["תיקיית העלה מקומית"].ToString(),
                            PasswordLifetimeHours = (int)row["פג תוקף סיסמה -שעות"],
                            PasswordLifetimeDays = (int)row["פג תוקף סיסמה -ימים"],
                        }
                    );
                }

                // Save file
                XmlSerializer serializer = new XmlSerializer(typeof(FtpConfiguration));
                // A StreamWriter opened with only a path replaces the whole file, so banks removed
                // from the table are also gone from the file.
                TextWriter writer = new StreamWriter(InputFileName);
                serializer.Serialize(writer, _onfig);
                writer.Close();
            }
            catch (Exception)
            {
                return (false);
            }

            return (true);
        }

        /// <summary>
        /// Applies one flag to the same twelve columns that initColumns locks, leaving the
        /// selection checkbox and the enable flag untouched.
        /// </summary>
        public void setColumnsReadOnly(bool readOnly)
        {
            // בנק
            this.Columns["בנק"].ReadOnly = readOnly;
            // מספר חשבון
            this.Columns["מספר חשבון"].ReadOnly = readOnly;
            // כבתובת השרת
            this.Columns["כבתובת השרת"].ReadOnly = readOnly;
            // Port
            this.Columns["Port"].ReadOnly = readOnly;
            // טביעת אצבע של השרת
            this.Columns["טביעת אצבע של השרת"].ReadOnly = readOnly;
            // שם משתמש
            this.Columns["שם משתמש"].ReadOnly = readOnly;
            // סיסמה
            this.Columns["סיסמה"].ReadOnly = readOnly;
            // סיסמה קודמת
            this.Columns["סיסמה קודמת"].ReadOnly = readOnly;
            // תיקיית הורדה מרוחקת
            this.Columns["תיקיית הורדה מרוחקת"].ReadOnly = readOnly;
            // תיקיית העלה מקומית
            this.Columns["תיקיית העלה מקומית"].ReadOnly = readOnly;
            // פג תוקף סיסמה -שעות
            this.Columns["פג תוקף סיסמה -שעות"].ReadOnly = readOnly;
            // פג תוקף סיסמה -ימים
            this.Columns["פג תוקף סיסמה -ימים"].ReadOnly = readOnly;
        }


        /// <summary>
        /// Appends a new row built from another row's values, looked up by column name, so the
        /// source row must have every one of these columns; the selection flag is copied too.
        /// </summary>
        public void copyRow(DataRow row)
        {
            Rows.Add(
                row["chkBxSelect"],
                row["מופעל"],
                row["בנק"],
                row["מספר חשבון"],
                row["כבתובת השרת"],
                row["Port"],
                row["טביעת אצבע של השרת"],
                row["שם משתמש"],
                row["סיסמה"],
                row["סיסמה קודמת"],
                row["תיקיית הורדה מרוחקת"],
                row["תיקיית העלה מקומית"],
                row["פג תוקף סיסמה -שעות"],
                row["פג תוקף סיסמה -ימים"]
            );
        }
    }
}
