using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;


using NLog;
using Ionic.Zip;

namespace ZalleRo
{
    /// <summary>
    /// Maps header key names to actions that copy a string value into the holder given to the
    /// constructor; a caller looks up a key in DispatchTable and invokes the action with the value.
    /// The dictionary uses the default string comparer, so keys match case-sensitively and exactly
    /// as spelled here.
    /// </summary>
    public class ArchiveFileParser
    {
        /// <summary>
        /// Target of every action. The lambdas capture this, so they read m_holder when they run,
        /// not when they are built.
        /// </summary>
        private ArchiveDataHolder    m_holder;

        // Dispatch tables. A table for every one of the parsing functions

        public Dictionary<string, Action<string>> DispatchTable { get; set; }

        /// <summary>
        /// The holder must be non-null, and its AcceptorAccount must exist before any account key
        /// is invoked, because those actions dereference it without a check.
        /// </summary>
        public ArchiveFileParser(ArchiveDataHolder holder)
        {
            this.m_holder                   = holder;

            // Entries are added with the indexer, so a duplicate key would silently replace the
            // earlier action. The public setter also lets callers swap the whole table.
            DispatchTable = new Dictionary<string, Action<string>>();

            DispatchTable["DepositInputFileName"] = (string theValueOfParam) =>
            {
                this.m_holder.DepositInputFileName          = theValueOfParam;
            };

            DispatchTable["DepositOutFilename"] = (string theValueOfParam) =>
            {
                this.m_holder.DepositOutFilename            = theValueOfParam;
            };

            DispatchTable["DepositZipFilename"] = (string theValueOfParam) =>
            {
                this.m_holder.DepositZipFilename                            = theValueOfParam;
            };

            DispatchTable["PathSafe"] = (string theValueOfParam) =>
            {
                this.m_holder.AcceptorAccount.PostprocessExePath            = theValueOfParam;
                // A new feedback handler is built each time this key is seen, replacing any
                // handler an earlier key created. The account's service ini file is initialised
                // only after the path has been stored.
                this.m_holder.m_feedbackFilesHandler                        = this.m_holder.createFeedbackFilesHandler();
                this.m_holder.AcceptorAccount.initServiceIniFile();
            };

            DispatchTable["PostProcessExeCommandLineArgs"] = (string theValueOfParam) =>
            {
                this.m_holder.AcceptorAccount.PostProcessExeCommandLineArgs = theValueOfParam;
                // Creates the feedback handler on demand, so this key works whatever its position
                // relative to "PathSafe".
                if (this.m_holder.m_feedbackFilesHandler == null)
                {
                    this.m_holder.m_feedbackFilesHandler = this.m_holder.createFeedbackFilesHandler();
                }
                // The handler receives the value already stored on the account, not the raw
                // parameter, so the two stay equal.
                this.m_holder.m_feedbackFilesHandler.FeedbackReloadCmdLineArgument = this.m_holder.AcceptorAccount.PostProcessExeCommandLineArgs;

            };
            DispatchTable["OutputPath"] = (string theValueOfParam) =>
            {
                this.m_holder.AcceptorAccount.OutputPath                            = theValueOfParam;
            };

            DispatchTable["AccountType"] = (string theValueOfParam) =>
            {
                // No conversion errors are caught in these numeric keys. Convert.ToInt32 throws
                // FormatException for non-numeric text and OverflowException outside the Int32
                // range, and both propagate to the caller. A null string converts to 0.
                this.m_holder.AcceptorAccount.AccountType                           = Convert.ToInt32(theValueOfParam);
            };

            DispatchTable["Name"] = (string theValueOfParam) =>
            {
                this.m_holder.AcceptorAccount.Name                                  = theValueOfParam;
            };

            DispatchTable["BankNumber"] = (string theValueOfParam) =>
            {
                this.m_holder.AcceptorAccount.BankNumber                            = Convert.ToInt32(theValueOfParam);
            };

            DispatchTable["BranchNumber"] = (string theValueOfParam) =>
            {
                this.m_holder.AcceptorAccount.BranchNumber                          = Convert.ToInt32(theValueOfParam);
            };

            DispatchTable["AccountNumber"] = (string theValueOfParam) =>
            {
                // Int64 is used here, so account numbers above 2,147,483,647 are accepted.
                this.m_holder.AcceptorAccount.AccountNumber                         = Convert.ToInt64(theValueOfParam); 
            };

            DispatchTable["MaxAmount"] = (string theValueOfParam) =>
            {
                this.m_holder.AcceptorAccount.MaxAmount                             = Convert.ToInt32(theValueOfParam);
            };

            DispatchTable["Restricted"] = (string theValueOfParam) =>
            {
                // The first segment is skipped because the loop starts at 1. For example,
                // "R:12:31" splits into ["R","12","31"] and adds 12 and 31. Values are appended,
                // so repeating the key accumulates entries. An empty segment such as "R::5" throws
                // FormatException.
                string[] strArray = theValueOfParam.Split(':');

                for (int i=1;i<strArray.Length; i++)
                {
                    this.m_holder.AcceptorAccount.RestrictedBankNumbers.Add(Convert.ToInt32(strArray[i]));
                }
            };

            DispatchTable["DepositType"] = (string theValueOfParam) =>
            {
                // "1" or "cash" -> cash, anything else -> check
                if (theValueOfParam.CompareTo("1") == 0 || theValueOfParam.Equals("cash", StringComparison.CurrentCultureIgnoreCase) == true)
                {
                    this.m_holder.Cash = true;
                }
                else
                {
                    this.m_holder.Cash = false;
                }

                // Unlike the feedback-file keys, this key never creates a handler. It only
                // forwards Cash to one that already exists.
                if (this.m_holder.m_feedbackFilesHandler != null)
                {
                    this.m_holder.m_feedbackFilesHandler.Cash = this.m_holder.Cash;
                }

            };

            DispatchTable["Deposit2chex"] = (string theValueOfParam) =>
            {
                // This is an exact, case-sensitive match: "True" or "1" gives false. DepositType
                // and PresenceRequired accept more forms.
                if (theValueOfParam.CompareTo("true") == 0)
                {
                    this.m_holder.AcceptorAccount.Deposit2Chex = true;
                }
                else
                {
                    this.m_holder.AcceptorAccount.Deposit2Chex = false;
                }
            };

            DispatchTable["PresenceRequired"] = (string theValueOfParam) =>
            {
                // Accepts "1" or "yes" in any letter case. Every other value, including "true",
                // turns presence off.
                if (theValueOfParam.CompareTo("1") == 0 || theValueOfParam.Equals("yes", StringComparison.CurrentCultureIgnoreCase) == true)
                {
                    this.m_holder.PresenceRequired       = true;
                }
                else
                {
                    this.m_holder.PresenceRequired       = false;
                }
            };

            DispatchTable["DepositID"] = (string theValueOfParam) =>
            {
                this.m_holder.DepositID = theValueOfParam;
                // As with DepositType, the ID reaches the handler only if one exists at this
                // point.
                if (this.m_holder.m_feedbackFilesHandler != null)
                {
                    this.m_holder.m_feedbackFilesHandler.DepositID = this.m_holder.DepositID;
                }
            };

            DispatchTable["DepositSuceeded"] = (string theValueOfParam) =>
            {
                // Only the lowercase string "true" marks success. The key name must be matched
                // with its spelling as it stands here.
                this.m_holder.DepositSucceeded = (theValueOfParam == "true") ? true : false;
            };

            DispatchTable["Tooltip"] = (string theValueOfParam) =>
            {

                this.m_holder.Tooltip = theValueOfParam;
            };

            DispatchTable["SentBy"] = (string theValueOfParam) =>
            {
                try
                {
                    // Enum.Parse with this overload is case-sensitive. It also accepts numeric
                    // strings, which map to the underlying value even when no member has that
                    // value. Any parse failure is logged and falls back to NA, so this key never
                    // throws.
                    this.m_holder.m_sentBy = (ArchiveDataHolder.SentBy) Enum.Parse(typeof(ArchiveDataHolder.SentBy), theValueOfParam);
                }
                catch (Exception exc)
                {
                    ZalleRoAPI.s_logger.Error("exception occurred while trying to parse SentBy string: " + theValueOfParam + ": " + exc.Message);
                    this.m_holder.m_sentBy = ArchiveDataHolder.SentBy.NA;
                }
            };

            DispatchTable["FirstBankFeedback"] = (string theValueOfParam) =>
            {
                // Like PostProcessExeCommandLineArgs, these keys create the handler on demand,
                // so they work whatever their position relative to "PathSafe".
                if (this.m_holder.m_feedbackFilesHandler == null)
                {
                    ZalleRoAPI.s_logger.Warn("FirstBankFeedback delegate. m_feedbackFilesHandler is null. Create one");
                    // This creates the same handler that "PathSafe" builds. A later "PathSafe"
                    // would still replace it with a fresh one.
                    this.m_holder.m_feedbackFilesHandler = this.m_holder.createFeedbackFilesHandler();
                }
                this.m_holder.m_feedbackFilesHandler.addFirstFeedbackFileName(theValueOfParam);
            };

            DispatchTable["SecondBankFeedback"] = (string theValueOfParam) =>
            {
                if (this.m_holder.m_feedbackFilesHandler == null)
                {
                    ZalleRoAPI.s_logger.Warn("SecondBankFeedback delegate. m_feedbackFilesHandler is null. Create one");
                    this.m_holder.m_feedbackFilesHandler = this.m_holder.createFeedbackFilesHandler();
                }
                this.m_holder.m_feedbackFilesHandler.setSecondFeedbackFileName(theValueOfParam);
            };


            // *************  load on demand header fields

            DispatchTable["UploadDate"] = (string theValueOfParam) =>
            {
                try
                {
                    // "u" is the universal sortable pattern: date, space, time, trailing Z, for
                    // example "yyyy-MM-dd HH:mm:ssZ". On failure, updateDate and
                    // distributionDateFound keep their previous values, so the flag is set only by
                    // a successful parse.
                    this.m_holder.updateDate = DateTime.ParseExact(theValueOfParam, "u", CultureInfo.InvariantCulture);
                    this.m_holder.distributionDateFound = true;
                }
                catch (Exception exc)
                {
                    ZalleRoAPI.s_logger.Error("load on demand: failed to parse DateTime of deposit upload: " + theValueOfParam + " " + exc.Message);
                }
            };

            DispatchTable["StationID"] = (string theValueOfParam) =>
            {
                // "StationID" and "Station_ID" write the same field, so whichever of the two is
                // applied last wins.
                this.m_holder.StationID                               = theValueOfParam;
            };
            DispatchTable["Station_ID"] = (string theValueOfParam) =>
            {
                this.m_holder.StationID                               = theValueOfParam;
            };

        }

        public void parseArchiveHeader(ArchiveDataHolder holder)
        {
        }
    };
}
