/*
 * Builds the application's default configuration in memory and installs it as the shared
 * FileConfig.cfg. The single method first resets FileConfig.cfg to a blank Cfg(0). It then fills a
 * separate Cfg section by section: general, feeder, device, scanning, archive, one keyboard
 * program, three input-file definitions and two output-file definitions. Only after all of that
 * does it assign the result to FileConfig.cfg. Start and end are traced through DebugView. Any
 * exception is caught, logged with its message and not rethrown, which leaves FileConfig.cfg as
 * the blank Cfg(0).
 */
using System;
using System.Windows.Forms;
using System.Xml.Serialization;
using WellaRia.Utils.DebugViewer;
using DalriNia;
using static DalriNia.FileConfig;

namespace WellaRia
{
    public partial class frmMain : System.Windows.Forms.Form
    {
        /// <summary>
        /// Takes no input and returns nothing; its only result is the side effect on the static
        /// FileConfig.cfg. Callers cannot tell success from failure by return value or exception;
        /// only the DebugView trace records a fatal error.
        /// </summary>
        private void XML_SetDefVals()
        {
            // The whole build sits inside one try, so a failure in any constructor or assignment
            // is logged instead of reaching the form.
            try
            {
                string strTrace;
                // cfgTemp collects every default. FileConfig.cfg receives it only after the last
                // list entry is added, so this method never exposes a half-filled config through
                // FileConfig.cfg.
                Cfg cfgTemp = new Cfg(0);
                KbdPrg tKbdPrg = new KbdPrg(0);
                // These act as scratch variables. Each list entry below starts from a fresh
                // constructor call, so settings from the previous entry do not carry over.
                IOFiles_INFile tIOFiles_INFile = new IOFiles_INFile(0);
                IOFiles_OUTFile tIOFiles_OUTFile = new IOFiles_OUTFile(0);

                strTrace = "Start.";
                DebugView.Write(DebugView.MsgTypes.InfoEx, 
                                DebugView.MsgSubTypes.None, 
                                "frmMain", "XML_SetDefVals", strTrace);

                // Clearing the shared config first means that, if anything below throws,
                // FileConfig.cfg is left as this blank Cfg(0), not whatever it held before the
                // call.
                FileConfig.cfg = new Cfg(0);

                // General stuff
                cfgTemp.val.General.eScannerType = ScannerTypes.None; 
                cfgTemp.val.General.MobileScanEnabled = true; 
                cfgTemp.val.General.Upload_ChexEnabled = false;
                // This is the only flag set in the map part; every other map entry keeps what
                // Cfg(0) gives it.
                cfgTemp.map.General.bLoaded_ScannerType = true;

                // Feeder stuff
                cfgTemp.val.Feeder.bEnable = true;
                cfgTemp.val.Feeder.bOneDoc = true;
                // Feeding starts on, one document at a time, with a delay of 750, in the
                // milliseconds its name indicates.
                cfgTemp.val.Feeder.iDelayMs = 750;

                // DoubleFeed stuff
                cfgTemp.val.DoubleFeed.bEnable = false;
                cfgTemp.val.DoubleFeed.iPower = 0;

                // Device stuff
                cfgTemp.val.Device.bAutoFeed = false;
                cfgTemp.val.Device.eDocEndPos = DocEndPosTypes.Output;

                // DB_CheckInput stuff
                cfgTemp.val.DB_CheckInput.SubsCode = -1;
                cfgTemp.val.DB_CheckInput.PrmtCode = -1;
                cfgTemp.val.DB_CheckInput.UserName = "a";
                cfgTemp.val.DB_CheckInput.PassWord = "b";

                //****************************************
                // Printer
                //****************************************
                cfgTemp.val.Printer.eEnable = PrinterEnTypes.off;
                cfgTemp.val.Printer.bEnableSmart = false;

                //****************************************
                // Micr
                //****************************************
                cfgTemp.val.Micr.eFont = MicrFontTypes.E13B;
                cfgTemp.val.Micr.bSaveSamples = false;

                // Scan stuff - General:
                cfgTemp.val.Scan.bEnable = true;
                // The scan path "." is relative, so the folder it names depends on the process
                // working directory at the time it is used.
                cfgTemp.val.Scan.strPath = ".";
                // Scan stuff - Images specific:
                cfgTemp.val.Scan.Imgs.F1.eFormat = ImageFormat.tiff;
                cfgTemp.val.Scan.Imgs.F1.ePaging = ImagePaging.Single;
                cfgTemp.val.Scan.Imgs.F1.iResolution = 200;
                cfgTemp.val.Scan.Imgs.F2.eFormat = ImageFormat.bmp;
                cfgTemp.val.Scan.Imgs.F2.ePaging = ImagePaging.Single;
                cfgTemp.val.Scan.Imgs.F2.iResolution = 200;
                cfgTemp.val.Scan.Imgs.R1.eFormat = ImageFormat.tiff;
                cfgTemp.val.Scan.Imgs.R1.ePaging = ImagePaging.Single;
                cfgTemp.val.Scan.Imgs.R1.iResolution = 200;
                cfgTemp.val.Scan.Imgs.R2.eFormat = ImageFormat.bmp;
                cfgTemp.val.Scan.Imgs.R2.ePaging = ImagePaging.Single;
                cfgTemp.val.Scan.Imgs.R2.iResolution = 200;

                // Archive stuff - General:
                cfgTemp.val.Archive.bEnable = false;
                // Archiving starts disabled, yet its path, sub-directory naming and per-image
                // names are still filled in, so they hold defined values whichever way bEnable is
                // later set.
                cfgTemp.val.Archive.strPath = ".\\Archive\\";
                // Archive stuff - SubDirs specific:
                cfgTemp.val.Archive.SubDirs.bEnable = false;
                cfgTemp.val.Archive.SubDirs.eNameType = ArchSubDirNameTypes.ByDate;
                // Archive stuff - Images specific:
                cfgTemp.val.Archive.Imgs.F1.bEnable = true;
                cfgTemp.val.Archive.Imgs.F1.eNameType = ArchImageNameTypes.Fixed;
                cfgTemp.val.Archive.Imgs.F1.strName = "Fimg1";
                cfgTemp.val.Archive.Imgs.F2.bEnable = true;
                cfgTemp.val.Archive.Imgs.F2.eNameType = ArchImageNameTypes.Fixed;
                cfgTemp.val.Archive.Imgs.F2.strName = "Fimg2";
                cfgTemp.val.Archive.Imgs.R1.bEnable = true;
                cfgTemp.val.Archive.Imgs.R1.eNameType = ArchImageNameTypes.Fixed;
                cfgTemp.val.Archive.Imgs.R1.strName = "Rimg1";
                cfgTemp.val.Archive.Imgs.R2.bEnable = true;
                cfgTemp.val.Archive.Imgs.R2.eNameType = ArchImageNameTypes.Fixed;
                cfgTemp.val.Archive.Imgs.R2.strName = "Rimg2";
                cfgTemp.val.Archive.Imgs.M.bEnable = true;
                cfgTemp.val.Archive.Imgs.M.eNameType = ArchImageNameTypes.Fixed;
                cfgTemp.val.Archive.Imgs.M.strName = "Mimg";

                // KbdPrgs stuff
                cfgTemp.val.KbdPrgs = new System.Collections.ArrayList();
                // KbdPrgs is an untyped ArrayList, so readers must cast entries back to KbdPrg;
                // exactly one default program, with ID "1", is added.
                tKbdPrg.strID = "1";
                tKbdPrg.eWndType = KbdPrgWinAppearTypes.On;
                tKbdPrg.ePrintType = KbdPrgPrintTypes.On_String;
                tKbdPrg.strPrintLine = "Abcd1234";
                tKbdPrg.bImgF = true;
                tKbdPrg.bImgR = true;
                tKbdPrg.eDocCheck = DocCheckEnTypes.ON_BOI;
                tKbdPrg.iKbdSpeed = 5;

                // The template is stored verbatim and is not interpreted here. The \" sequences
                // place literal double quotes inside the stored string.
                tKbdPrg.strKbdTemplate = "{s=50}{c=1} {\"[Prg-1]\"}+{\": \"}C1:0atC2:03tC3:03tC4:03t2C5:0ae";

                cfgTemp.val.KbdPrgs.Add(tKbdPrg);

                // IOFiles stuff - General:
                cfgTemp.val.IOFiles.eVisualMode = IOFiles_VisualMode.GUI_ON;
                // Unlike Archive.strPath above, this path has no trailing backslash.
                cfgTemp.val.IOFiles.strArchivePath = ".\\Archive";
                cfgTemp.val.IOFiles.strArchiveName = "DepositData";
                cfgTemp.val.IOFiles.bDupMerge = false;
                // IOFiles_IN stuff - Particular INs:
                cfgTemp.val.IOFiles.Files_IN = new System.Collections.ArrayList();
                // Three input-file definitions follow, and only INFile_1 is enabled. INFile_1
                // (ByCol) writes its field specs as number pairs such as "1:10". INFile_2 and
                // INFile_3 (ByPos) use letter or letter-digit codes instead. How either form is
                // read is left to the code that parses these entries.
                tIOFiles_INFile = new IOFiles_INFile(0);
                tIOFiles_INFile.strName = "INFile_1";
                tIOFiles_INFile.bEnable = true;
                tIOFiles_INFile.strPath = ".\\CI3DF\\IN_Files";
                tIOFiles_INFile.eOprMode = IOFiles_INFile_OprMode.Listen;
                tIOFiles_INFile.eFileType = IOFiles_FileType.TXT;
                tIOFiles_INFile.bFileDeleteAtEnd = false;
                tIOFiles_INFile.eParsingMode = IOFiles_ParsingMode.ByCol;
                // This TXT input skips two header lines; INFile_2 uses 0 and INFile_3 uses 1.
                tIOFiles_INFile.iHeaderNofLines = 2;
                tIOFiles_INFile.eParsingDir = IOFiles_ParsingDir.L2R;
                // Written in .NET custom date format notation: day before month and a four-digit
                // year. INFile_2 uses month first with a two-digit year, and INFile_3 month first
                // with a four-digit year.
                tIOFiles_INFile.strDateFormat = "dd/MM/yyyy";
                tIOFiles_INFile.bSumDotEn = true;
                // Cheque fields:
                tIOFiles_INFile.ChequeFields.strChequeNo = "1:10";
                tIOFiles_INFile.ChequeFields.strBankNo = "11:12";
                tIOFiles_INFile.ChequeFields.strBranchNo = "13:15";
                tIOFiles_INFile.ChequeFields.strOpcode = "16:17";
                tIOFiles_INFile.ChequeFields.strAccount = "18:29";
                tIOFiles_INFile.ChequeFields.strSum = "30:39";
                tIOFiles_INFile.ChequeFields.strDate = "40:49";
                // Account fields:
                tIOFiles_INFile.AccountFields.bEnable = false;
                // Account fields are disabled in all three inputs. Each spec carries a leading
                // "1:" ahead of the same form used by that entry's cheque fields.
                tIOFiles_INFile.AccountFields.strName = "1:1:10";
                tIOFiles_INFile.AccountFields.strBankNo = "1:11:12";
                tIOFiles_INFile.AccountFields.strBranchNo = "1:13:15";
                tIOFiles_INFile.AccountFields.strAccountType = "1:16:17";
                tIOFiles_INFile.AccountFields.strAccountNo = "1:18:29";
                tIOFiles_INFile.AccountFields.deposit2Chex = false;
                tIOFiles_INFile.AccountFields.strPath = "1:30:39";
                tIOFiles_INFile.AccountFields.strPathSafe = "1:40:49";
                tIOFiles_INFile.AccountFields.bImagesEn = true;
                tIOFiles_INFile.AccountFields.iSumLimit = 50000;
                // Restricted bank numbers are held as one comma-separated string; INFile_3 and
                // OUTFile_2 leave it empty.
                tIOFiles_INFile.AccountFields.strRestrictedBankNums = "10,11,12";
                cfgTemp.val.IOFiles.Files_IN.Add(tIOFiles_INFile);

                // Assigning a new instance here leaves INFile_1, already added to Files_IN,
                // untouched by the assignments that follow.
                tIOFiles_INFile = new IOFiles_INFile(0);
                tIOFiles_INFile.strName = "INFile_2";
                tIOFiles_INFile.bEnable = false;
                tIOFiles_INFile.strPath = ".\\CI3DF\\IN_Files2";
                tIOFiles_INFile.eOprMode = IOFiles_INFile_OprMode.ByCmd;
                tIOFiles_INFile.eFileType = IOFiles_FileType.XLS;
                tIOFiles_INFile.bFileDeleteAtEnd = true;
                tIOFiles_INFile.eParsingMode = IOFiles_ParsingMode.ByPos;
                tIOFiles_INFile.iHeaderNofLines = 0;
                tIOFiles_INFile.eParsingDir = IOFiles_ParsingDir.R2L;
                tIOFiles_INFile.strDateFormat = "MM/dd/yy";
                tIOFiles_INFile.bSumDotEn = false;
                // Cheque fields:
                tIOFiles_INFile.ChequeFields.strChequeNo = "A";
                tIOFiles_INFile.ChequeFields.strBankNo = "B";
                tIOFiles_INFile.ChequeFields.strBranchNo = "C";
                tIOFiles_INFile.ChequeFields.strOpcode = "D";
                tIOFiles_INFile.ChequeFields.strAccount = "E";
                tIOFiles_INFile.ChequeFields.strSum = "F";
                tIOFiles_INFile.ChequeFields.strDate = "G";
                // Account fields:
                tIOFiles_INFile.AccountFields.bEnable = false;
                tIOFiles_INFile.AccountFields.strName = "1:A";
                tIOFiles_INFile.AccountFields.strBankNo = "1:B";
                tIOFiles_INFile.AccountFields.strBranchNo = "1:C";
                tIOFiles_INFile.AccountFields.strAccountType = "1:D";
                tIOFiles_INFile.AccountFields.deposit2Chex = false;
                tIOFiles_INFile.AccountFields.strAccountNo = "1:E";
                tIOFiles_INFile.AccountFields.strPath = "1:F";
                tIOFiles_INFile.AccountFields.strPathSafe = "1:G";
                tIOFiles_INFile.AccountFields.bImagesEn = true;
                tIOFiles_INFile.AccountFields.iSumLimit = 50001;
                tIOFiles_INFile.AccountFields.strRestrictedBankNums = "11,12,13";
                cfgTemp.val.IOFiles.Files_IN.Add(tIOFiles_INFile);

                tIOFiles_INFile = new IOFiles_INFile(0);
                tIOFiles_INFile.strName = "INFile_3";
                tIOFiles_INFile.bEnable = false;
                tIOFiles_INFile.strPath = ".\\CI3DF\\IN_Files3";
                tIOFiles_INFile.eOprMode = IOFiles_INFile_OprMode.Listen;
                tIOFiles_INFile.eFileType = IOFiles_FileType.PDF;
                tIOFiles_INFile.bFileDeleteAtEnd = true;
                tIOFiles_INFile.eParsingMode = IOFiles_ParsingMode.ByPos;
                tIOFiles_INFile.iHeaderNofLines = 1;
                tIOFiles_INFile.eParsingDir = IOFiles_ParsingDir.L2R;
                tIOFiles_INFile.strDateFormat = "MM/dd/yyyy";
                tIOFiles_INFile.bSumDotEn = true;
                // Cheque fields:
                tIOFiles_INFile.ChequeFields.strChequeNo = "A1";
                tIOFiles_INFile.ChequeFields.strBankNo = "B1";
                tIOFiles_INFile.ChequeFields.strBranchNo = "C1";
                tIOFiles_INFile.ChequeFields.strOpcode = "D1";
                tIOFiles_INFile.ChequeFields.strAccount = "E1";
                tIOFiles_INFile.ChequeFields.strSum = "F1";
                tIOFiles_INFile.ChequeFields.strDate = "G1";
                // Account fields:
                tIOFiles_INFile.AccountFields.bEnable = false;
                tIOFiles_INFile.AccountFields.strName = "1:A1";
                tIOFiles_INFile.AccountFields.strBankNo = "1:B1";
                tIOFiles_INFile.AccountFields.strBranchNo = "1:C1";
                tIOFiles_INFile.AccountFields.strAccountType = "1:D1";
                tIOFiles_INFile.AccountFields.strAccountNo = "1:E1";
                tIOFiles_INFile.AccountFields.strPath = "1:F1";
                tIOFiles_INFile.AccountFields.strPathSafe = "1:G1";
                tIOFiles_INFile.AccountFields.bImagesEn = true;
                tIOFiles_INFile.AccountFields.iSumLimit = 50002;
                tIOFiles_INFile.AccountFields.strRestrictedBankNums = "";
                tIOFiles_INFile.AccountFields.deposit2Chex = false;
                cfgTemp.val.IOFiles.Files_IN.Add(tIOFiles_INFile);

                // IOFiles_OUT stuff - Particular OUTs:
                cfgTemp.val.IOFiles.Files_OUT = new System.Collections.ArrayList();
                // Two output-file definitions follow, each with its bank, branch, account type and
                // account number held as strings; only OUTFile_1 is enabled.
                tIOFiles_OUTFile = new IOFiles_OUTFile(0);
                tIOFiles_OUTFile.strName = "OUTFile_1";
                tIOFiles_OUTFile.bEnable = true;
                tIOFiles_OUTFile.strBankNo = "12";
                tIOFiles_OUTFile.strBranchNo = "345";
                tIOFiles_OUTFile.strAccountType = "75";
                tIOFiles_OUTFile.strAccountNo = "1234567890";
                tIOFiles_OUTFile.strPath = ".\\CI3DF\\OUT_Files";
                tIOFiles_OUTFile.strPathSafe = ".";
                tIOFiles_OUTFile.bImagesEn = true;
                // Every entry gets a distinct sum limit: 50000 to 50002 for the inputs, 50010 and
                // 50011 for the outputs.
                tIOFiles_OUTFile.iSumLimit = 50010;
                tIOFiles_OUTFile.strRestrictedBankNums = "20,21,22";
                cfgTemp.val.IOFiles.Files_OUT.Add(tIOFiles_OUTFile);

                tIOFiles_OUTFile = new IOFiles_OUTFile(0);
                tIOFiles_OUTFile.strName = "OUTFile_2";
                tIOFiles_OUTFile.bEnable = false;
                tIOFiles_OUTFile.strBankNo = "23";
                tIOFiles_OUTFile.strBranchNo = "456";
                tIOFiles_OUTFile.strAccountType = "56";
                tIOFiles_OUTFile.strAccountNo = "2345678901";
                tIOFiles_OUTFile.strPath = ".\\CI3DF\\OUT_Files2";
                tIOFiles_OUTFile.strPathSafe = "..\\safe.exe";
                tIOFiles_OUTFile.bImagesEn = true;
                tIOFiles_OUTFile.iSumLimit = 50011;
                tIOFiles_OUTFile.strRestrictedBankNums = "";
                cfgTemp.val.IOFiles.Files_OUT.Add(tIOFiles_OUTFile);

                // Set real cfg:
                FileConfig.cfg = cfgTemp;

                // This trace is reached only when every assignment above has completed, including
                // the hand-over to FileConfig.cfg. It is written as Info, whereas the start trace
                // uses InfoEx.
                strTrace = "End.";
                DebugView.Write(DebugView.MsgTypes.Info,
                                DebugView.MsgSubTypes.None,
                                "frmMain", "XML_SetDefVals", strTrace);
            }
            catch (Exception e)
            {
                // Only the exception message is logged. The method then returns normally, with
                // FileConfig.cfg still holding the blank Cfg(0) from the reset step.
                string strTrace = "Fatal error..." + e.Message;
                DebugView.Write(DebugView.MsgTypes.Error,
                                DebugView.MsgSubTypes.None,
                                "frmMain", "XML_SetDefVals", strTrace);
            }
        }
    }
}
