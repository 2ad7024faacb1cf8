/*
 * Converts settings between their configuration values and the text shown in the main form's combo
 * boxes, in both directions. Cmb_bSetVal takes a FormComboboxTypes selector and a boxed value,
 * picks a display label for it and writes that label into the matching combo box. Cmb_bGetVal
 * reads the selected combo's text, lower-cases and trims it in most branches, and maps it back to
 * a boxed value returned through its ref parameter. The two methods share only the combo controls
 * and the literal labels, so a value survives a set-then-get round trip only when the label
 * written by one method is matched by the other. Both methods write a start and an end entry
 * through DebugView, catch exceptions raised in their bodies, and return false for a selector they
 * do not handle.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace WellaRia
{
    public partial class frmMain : Form
    {
        /// <summary>
        /// Writes the label for one configuration value into the combo box chosen by eCmbType. The
        /// expected boxed type of oCmbVal depends on the selector: an enum for most branches, an
        /// int for resolution and header size, and a string for the date format. Returns true when
        /// the selector is handled. Returns false for an unhandled selector or when the outer catch
        /// runs, for example when oCmbVal cannot be cast to the type its branch expects.
        /// </summary>
        bool Cmb_bSetVal(FormComboboxTypes eCmbType, object oCmbVal)
        {
            // Declarations -
            bool bRetSuccess;
            // ii carries the header-size number, and only the INFile_HeaderSize branch gives it a
            // value other than 0.
            int ii;
            string sCmbText;
            // sLogEntry is reused for the start, warning, end and error messages of this call.
            string sLogEntry;
        	
            // The casts of oCmbVal run inside this try. If the boxed type is wrong, the exception
            // lands in the outer catch, which logs an error and returns false instead of passing
            // the exception to the caller.
            try
            {
                // Init -
                bRetSuccess = true;
                ii = 0;
                // oCmbVal.ToString() is called here before any branch runs. A null oCmbVal
                // therefore throws at this point, the outer catch returns false, and no combo box
                // is changed.
                sLogEntry = "Start (Type=" + eCmbType.ToString() + " , Val=" + oCmbVal.ToString() + ").";
                // The start entry is logged as InfoEx. The end entry below is logged as Info, and
                // failures are logged as Warning or Error.
                Utils.DebugViewer.DebugView.Write(
                    Utils.DebugViewer.DebugView.MsgTypes.InfoEx, 
                    Utils.DebugViewer.DebugView.MsgSubTypes.None,
                    "frmMain",
                    "Cmb_bSetVal",
                    sLogEntry);
                // Every branch starts from an empty label. An enum value that is not listed in a
                // branch's inner switch leaves the label empty, so that combo's text is set to ""
                // rather than kept.
                sCmbText = "";

                // Select ComboBox-Type (Switch to Text) -
                switch (eCmbType)
                {
                	#region DeviceType
                    // Unboxes to ScannerTypes, and a value that does not unbox to that enum throws
                    // into the outer catch. This is the only branch that also enables its combo
                    // box.
                    case FormComboboxTypes.DeviceType:
                        {
                            // Scanner Types -
                            switch ((DalriNia.FileConfig.ScannerTypes)oCmbVal)
                            {
                                // None is shown as "Auto-Detect". Cmb_bGetVal lower-cases the text
                                // and compares it with "auto-detect", and it also maps any
                                // unrecognized text back to None.
                                case DalriNia.FileConfig.ScannerTypes.None:
                                    sCmbText = "Auto-Detect";
                                    break;
                                case DalriNia.FileConfig.ScannerTypes.VisionX:
                                    sCmbText = "VisionX";
                                    break;
                                case DalriNia.FileConfig.ScannerTypes.IDeal:
                                    sCmbText = "I-Deal";
                                    break;
                                // The label "ChequeMate" is matched in Cmb_bGetVal as
                                // "chequemate", so changing the label's letters here requires the
                                // same change in that comparison.
                                case DalriNia.FileConfig.ScannerTypes.CM:
                                    sCmbText = "ChequeMate";
                                    break;
                                case DalriNia.FileConfig.ScannerTypes.VisionNext:
                                    sCmbText = "VisionNext";
                                    break;
                            }
                        	
                            // Set in ComboBox -
                            cmbDeviceType.Text = sCmbText;
                            // Enable ComboBox -
                            cmbDeviceType.Enabled = true;
                        }
                        break;
                    #endregion
                    
                    #region MicrFonts
                    // Each MICR label is matched in Cmb_bGetVal after lower-casing. For example,
                    // "CMC7+OCR OR OCRLINE" becomes "cmc7+ocr or ocrline" and maps to
                    // CMC7_N_OCR_OR_OCRLINE. An empty label from an unlisted value reads back as
                    // AUTO. This branch does not change the combo's Enabled state.
                    case FormComboboxTypes.MicrFontType:
                        {
                            // MICR-Fonts Types -
                            switch ((DalriNia.FileConfig.MicrFontTypes)oCmbVal)
                            {
                                case DalriNia.FileConfig.MicrFontTypes.AUTO:
                                    sCmbText = "AUTO";
                                    break;
                                case DalriNia.FileConfig.MicrFontTypes.AUTO_N_OCR:
                                    sCmbText = "AUTO+OCR";
                                    break;
                                case DalriNia.FileConfig.MicrFontTypes.CMC7:
                                    sCmbText = "CMC7";
                                    break;
                                case DalriNia.FileConfig.MicrFontTypes.CMC7_OR_OCRLINE:
                                    sCmbText = "CMC7 OR OCRLINE";
                                    break;
                                case DalriNia.FileConfig.MicrFontTypes.CMC7_N_OCR:
                                    sCmbText = "CMC7+OCR";
                                    break;
                                case DalriNia.FileConfig.MicrFontTypes.CMC7_N_OCR_OR_OCRLINE:
                                    sCmbText = "CMC7+OCR OR OCRLINE";
                                    break;
                                case DalriNia.FileConfig.MicrFontTypes.E13B:
                                    sCmbText = "E13B";
                                    break;
                                case DalriNia.FileConfig.MicrFontTypes.E13B_N_OCR:
                                    sCmbText = "E13B+OCR";
                                    break;
                            }
                        	
                            // Set in ComboBox -
                            cmbMicrFont.Text = sCmbText;
                        }
                        break;
                    #endregion

                    #region DateFieldInits
                    // These labels are Hebrew literals that Cmb_bGetVal compares character for
                    // character. A label changed here without the same change there reads back as
                    // Blank, which is that method's fallback.
                    case FormComboboxTypes.DateFieldInitType:
                        {
                            // Date-Field Init Types -
                            switch ((DalriNia.FileConfig.GUIDateFieldInitTypes)oCmbVal)
                            {
                                case DalriNia.FileConfig.GUIDateFieldInitTypes.Blank:
                                    sCmbText = "ריק";
                                    break;
                                case DalriNia.FileConfig.GUIDateFieldInitTypes.Today:
                                    sCmbText = "תאריך נוכחי";
                                    break;
                                case DalriNia.FileConfig.GUIDateFieldInitTypes.Auto:
                                    sCmbText = "תאריך עוקב";
                                    break;
                            }

                            // Set in ComboBox -
                            cmbDateFieldInit.Text = sCmbText;
                        }
                        break;
                    #endregion

                    #region ScanFileType
                    // All four image selectors share one mapping, and the selector only decides
                    // which combo box receives the label. A format outside the four listed ones
                    // leaves the label empty, and Cmb_bGetVal reads an empty label back as None.
                    case FormComboboxTypes.ScanFileType_Fimg:
                    case FormComboboxTypes.ScanFileType_Fimg2:
                    case FormComboboxTypes.ScanFileType_Rimg:
                    case FormComboboxTypes.ScanFileType_Rimg2:
                        {
                            // ScanFileType Types -
                            switch ((DalriNia.FileConfig.ImageFormat)oCmbVal)
                            {
                                // "None" has no explicit comparison in Cmb_bGetVal. It still reads
                                // back as None because None is the fallback there.
                                case DalriNia.FileConfig.ImageFormat.None:
                                    sCmbText = "None";
                                    break;
                                case DalriNia.FileConfig.ImageFormat.tiff:
                                    sCmbText = "TIFF";
                                    break;
                                // The grayscale format is shown as plain "JPEG", and only the
                                // colour format carries a suffix. Cmb_bGetVal maps "jpeg" back to
                                // jpg.
                                case DalriNia.FileConfig.ImageFormat.jpg:
                                    sCmbText = "JPEG";
                                    break;
                                case DalriNia.FileConfig.ImageFormat.jpg_color:
                                    sCmbText = "JPEG_COLOR";
                                    break;
                            }
                        	
                            // Set in ComboBox -
                            if (eCmbType == FormComboboxTypes.ScanFileType_Fimg)
                            {
                                cmbScanFileType_Fimg.Text = sCmbText;
                            }
                            else if (eCmbType == FormComboboxTypes.ScanFileType_Fimg2)
                            {
                                cmbScanFileType_Fimg2.Text = sCmbText;
                            }
                            else if (eCmbType == FormComboboxTypes.ScanFileType_Rimg)
                            {
                                cmbScanFileType_Rimg.Text = sCmbText;
                            }
                            else if (eCmbType == FormComboboxTypes.ScanFileType_Rimg2)
                            {
                                cmbScanFileType_Rimg2.Text = sCmbText;
                            }
                        }
                        break;
                    #endregion

                    #region ScanResolution
                    // Expects a boxed int, and any other boxed type fails the unboxing and ends in
                    // the outer catch. Only 100, 200 and 300 produce a label. For example, 150
                    // leaves the combo text empty, and Cmb_bGetVal then reads that back as 100.
                    case FormComboboxTypes.ScanResolution_Fimg:
                    case FormComboboxTypes.ScanResolution_Fimg2:
                    case FormComboboxTypes.ScanResolution_Rimg:
                    case FormComboboxTypes.ScanResolution_Rimg2:
                        {
                            // ScanResolution Types -
                            switch ((int)oCmbVal)
                            {
                                case 100:
                                    sCmbText = "100";
                                    break;
                                case 200:
                                    sCmbText = "200";
                                    break;
                                case 300:
                                    sCmbText = "300";
                                    break;
                            }
                        	
                            // Set in ComboBox -
                            if (eCmbType == FormComboboxTypes.ScanResolution_Fimg)
                            {
                                cmbScanResolution_Fimg.Text = sCmbText;
                            }
                            else if (eCmbType == FormComboboxTypes.ScanResolution_Fimg2)
                            {
                                cmbScanResolution_Fimg2.Text = sCmbText;
                            }
                            else if (eCmbType == FormComboboxTypes.ScanResolution_Rimg)
                            {
                                cmbScanResolution_Rimg.Text = sCmbText;
                            }
                            else if (eCmbType == FormComboboxTypes.ScanResolution_Rimg2)
                            {
                                cmbScanResolution_Rimg2.Text = sCmbText;
                            }
                        }
                        break;
                    #endregion

                    #region ArchFileName
                    // The standard archive combo and the "Ex" archive combo share these labels.
                    // Each label ends in a period, which Trim does not remove, and Cmb_bGetVal
                    // compares the text with the period included.
                    case FormComboboxTypes.ArchiveFileNameType:
                    case FormComboboxTypes.ArchiveExFileNameType:
                        {
                            // Archive File-Name Types -
                            switch ((DalriNia.FileConfig.ArchImageNameTypes)oCmbVal)
                            {
                                // Fixed is also what Cmb_bGetVal returns for unrecognized text, so
                                // an empty label from an unlisted value reads back as Fixed.
                                case DalriNia.FileConfig.ArchImageNameTypes.Fixed:
                                    sCmbText = "קבוע.";
                                    break;
                                case DalriNia.FileConfig.ArchImageNameTypes.ByChequeDetails:
                                    sCmbText = "פרטי שיק.";
                                    break;
                                case DalriNia.FileConfig.ArchImageNameTypes.ByTime:
                                    sCmbText = "תאריך ושעה.";
                                    break;
                                case DalriNia.FileConfig.ArchImageNameTypes.Custom:
                                    sCmbText = "מותאם אישית.";
                                    break;
                            }
                        	
                            // Set in ComboBox -
                            if (eCmbType == FormComboboxTypes.ArchiveFileNameType)
                            {
                                cmbArchiveFileNameType.Text = sCmbText;
                            }
                            else if (eCmbType == FormComboboxTypes.ArchiveExFileNameType)
                            {
                                cmbArchiveEx_FileNameType.Text = sCmbText;
                            }
                        }
                        break;
                    #endregion

                    #region ArchSubDirName
                    // Unlike the other enum branches, this one catches a failed cast locally. A
                    // bad value then shows the "none" label and the call can still return true.
                    case FormComboboxTypes.ArchiveSubDirType:
                    case FormComboboxTypes.ArchiveExSubDirType:
                        {
                            // Both locals are scoped to this case block. eArchSubDirNameType is
                            // read only when the cast succeeds.
                            DalriNia.FileConfig.ArchSubDirNameTypes eArchSubDirNameType;
                            int iArchSubDirNameType;
                        
                            // Init -
                            eArchSubDirNameType = (DalriNia.FileConfig.ArchSubDirNameTypes)0;
                            // iArchSubDirNameType is only a flag, where a value below zero means
                            // the cast failed. It never holds the configuration value itself.
                            iArchSubDirNameType = 0;
                        
                            // Set type (From INT, may have unknown value from startup init,...) -
                            try 
                            {
                                // For the "none" label, Cmb_bGetVal returns the boxed int -1. Here
                                // that value either unboxes to an enum value with no named member
                                // or throws, and both paths lead to the same "none" label below.
                                eArchSubDirNameType = (DalriNia.FileConfig.ArchSubDirNameTypes)oCmbVal;
                            }
                            catch
                            {
                                // Marks the failed cast so that the check below picks the "none"
                                // label without reading eCmbType's enum value.
                                iArchSubDirNameType = -1;
                            }

                            // Archive Sub-Dir Types -
                            if (iArchSubDirNameType < 0)
                            {
                                sCmbText = "ללא.";
                            }
                            else
                            {
                                switch (eArchSubDirNameType)
                                {
                                    case DalriNia.FileConfig.ArchSubDirNameTypes.ByDate:
                                        sCmbText = "תאריך.";
                                        break;
                                    case DalriNia.FileConfig.ArchSubDirNameTypes.ByChequeDetails:
                                        sCmbText = "פרטי שיק.";
                                        break;
                                    // default covers every value other than ByDate and
                                    // ByChequeDetails, including unnamed numbers such as -1. This
                                    // is why "none" needs no named member in ArchSubDirNameTypes.
                                    default:
                                        sCmbText = "ללא.";
                                        break;
                                }
                            }
                        	
                            // Set in ComboBox -
                            if (eCmbType == FormComboboxTypes.ArchiveSubDirType)
                            {
                                cmbArchiveSubDirType.Text = sCmbText;
                            }
                            else if (eCmbType == FormComboboxTypes.ArchiveExSubDirType)
                            {
                                cmbArchiveEx_SubDirType.Text = sCmbText;
                            }
                        }
                        break;
                    #endregion

                    #region PrgWindow
                    // Three window modes have labels. A value that is not one of them leaves the
                    // label empty, which Cmb_bGetVal reads back as Off.
                    case FormComboboxTypes.PrgWindow:
                        {
                            // Program-Window Types -
                            switch ((DalriNia.FileConfig.KbdPrgWinAppearTypes)oCmbVal)
                            {
                                case DalriNia.FileConfig.KbdPrgWinAppearTypes.On:
                                    sCmbText = "תמיד";
                                    break;
                                // This label is the same literal as the Off labels of the print
                                // and document-check combos. Each lookup reads only its own combo
                                // box, so the shared text does not mix the settings.
                                case DalriNia.FileConfig.KbdPrgWinAppearTypes.Off:
                                    sCmbText = "ללא";
                                    break;
                                case DalriNia.FileConfig.KbdPrgWinAppearTypes.On_Reject:
                                    sCmbText = "בשגיאה";
                                    break;
                            }
                        	
                            // Set in ComboBox -
                            cmbPrg_Window.Text = sCmbText;
                        }
                        break;
                    #endregion

                    #region PrgDocEndPos
                    // Only Feeder and Output have labels. The fallback in Cmb_bGetVal is Output,
                    // so an empty label reads back as Output rather than Feeder.
                    case FormComboboxTypes.PrgDocEndPos:
                        {
                            // Doc-End-Position Types -
                            switch ((DalriNia.FileConfig.DocEndPosTypes)oCmbVal)
                            {
                                case DalriNia.FileConfig.DocEndPosTypes.Feeder:
                                    sCmbText = "בתא כניסה";
                                    break;
                                case DalriNia.FileConfig.DocEndPosTypes.Output:
                                    sCmbText = "בתא יציאה";
                                    break;
                            }
                        	
                            // Set in ComboBox -
                            cmbPrg_DocEndPos.Text = sCmbText;
                        }
                        break;
                    #endregion

                    #region PrgPrinterEn
                    // Cmb_bGetVal has no explicit comparison for the Off label. Off comes back
                    // through that method's fallback, as does any text it does not recognize.
                    case FormComboboxTypes.PrgPrintEn:
                        {
                            // Print Types -
                            switch ((DalriNia.FileConfig.KbdPrgPrintTypes)oCmbVal)
                            {
                                case DalriNia.FileConfig.KbdPrgPrintTypes.Off:
                                    sCmbText = "ללא";
                                    break;
                                case DalriNia.FileConfig.KbdPrgPrintTypes.On_String:
                                    sCmbText = "לפי מחרוזת";
                                    break;
                                case DalriNia.FileConfig.KbdPrgPrintTypes.On_File:
                                    sCmbText = "לפי קובץ";
                                    break;
                                case DalriNia.FileConfig.KbdPrgPrintTypes.On_Clipboard:
                                    sCmbText = "לפי לוח";
                                    break;
                            }
                        		
                            // Set in ComboBox -
                            cmbPrg_PrintEn.Text = sCmbText;
                        }
                        break;
                    #endregion

                    #region PrgCheckCheque
                    // Cmb_bGetVal compares these labels after Trim only, without lower-casing. An
                    // exact match of the literal is therefore required.
                    case FormComboboxTypes.PrgDocCheckEn:
                        {
                            // Doc-Check Types -
                            switch ((DalriNia.FileConfig.DocCheckEnTypes)oCmbVal)
                            {
                                case DalriNia.FileConfig.DocCheckEnTypes.OFF:
                                    sCmbText = "ללא";
                                    break;
                                case DalriNia.FileConfig.DocCheckEnTypes.ON_BOI:
                                    sCmbText = "לפי בנק ישראל";
                                    break;
                            }
                        	
                            // Set in ComboBox -
                            cmbPrg_CheckCheque.Text = sCmbText;
                        }
                        break;
                    #endregion

                    #region IOFiles
                    // File-type labels are plain upper-case names, and Cmb_bGetVal matches them
                    // after lower-casing. For example, "XLS" becomes "xls" and maps to XLS, while
                    // unrecognized text falls back to TXT.
                    case FormComboboxTypes.INFile_FileType:
                        {
                            // Files-In-File-Type Types -
                            switch ((DalriNia.FileConfig.IOFiles_FileType)oCmbVal)
                            {
                                case DalriNia.FileConfig.IOFiles_FileType.TXT:
                                    sCmbText = "TXT";
                                    break;
                                case DalriNia.FileConfig.IOFiles_FileType.XLS:
                                    sCmbText = "XLS";
                                    break;
                                case DalriNia.FileConfig.IOFiles_FileType.PDF:
                                    sCmbText = "PDF";
                                    break;
                            }
                        	
                            // Set in ComboBox -
                            cmbINFiles_FileType.Text = sCmbText;
                        }
                        break;
                        
                    // Unrecognized or empty text on the read side falls back to ByPos, so an
                    // unlisted value shown here as an empty label reads back as ByPos.
                    case FormComboboxTypes.INFile_ParsingMode:
                        {
                            // Files-In-FileParsing-Mode Types -
                            switch ((DalriNia.FileConfig.IOFiles_ParsingMode)oCmbVal)
                            {
                                case DalriNia.FileConfig.IOFiles_ParsingMode.ByPos:
                                    sCmbText = "לפי פוזיציות";
                                    break;
                                case DalriNia.FileConfig.IOFiles_ParsingMode.ByCol:
                                    sCmbText = "לפי עמודות";
                                    break;
                            }
                        	
                            // Set in ComboBox -
                            cmbINFiles_ParsingMode.Text = sCmbText;
                        }
                        break;
                        
                    // Direction labels are the enum names themselves. On the read side, any text
                    // other than "l2r" or "r2l" after lower-casing becomes L2R.
                    case FormComboboxTypes.INFile_ParsingDir:
                        {
                            // Files-In-FileParsing-Dir Types -
                            switch ((DalriNia.FileConfig.IOFiles_ParsingDir)oCmbVal)
                            {
                                case DalriNia.FileConfig.IOFiles_ParsingDir.R2L:
                                    sCmbText = "R2L";
                                    break;
                                case DalriNia.FileConfig.IOFiles_ParsingDir.L2R:
                                    sCmbText = "L2R";
                                    break;
                            }
                        	
                            // Set in ComboBox -
                            cmbINFiles_ParsingDir.Text = sCmbText;
                        }
                        break;
                        
                    // Shows any int, not only values from a fixed list. For example, 3 is shown as
                    // "3", and a failed cast shows "0".
                    case FormComboboxTypes.INFile_HeaderSize:
                        {
                            // Init -
                            ii = 0;
                        	
                            // Converts oCmbVal to Text - Header-Size -
                            try
                            {
                                // With a null value, ii keeps its initial 0 and "0" is written.
                                if (oCmbVal != null)
                                {
                                    // Unboxing requires a boxed int. Any other boxed type throws
                                    // here and is handled by the catch below rather than the outer
                                    // catch.
                                    ii = (int)oCmbVal;
                                }
                            }
                            catch(Exception ex)
                            {
                                ii = 0;
                                // oCmbVal is not null on this path, because the null case skips
                                // the cast, so ToString() can be called in the message.
                                sLogEntry = "Failed converting INFile's Header-Size var \"" + oCmbVal.ToString() + "\" to ComboBox-Text (Int32)..." + ex.Message;
                                Utils.DebugViewer.DebugView.Write(
                                    Utils.DebugViewer.DebugView.MsgTypes.Warning, 
                                    Utils.DebugViewer.DebugView.MsgSubTypes.None,
                                    "frmMain",
                                    "Cmb_bSetVal",
                                    sLogEntry);
                            }

                            // Set in ComboBox -
                            cmbINFiles_FileHeaderNofLines.Text = ii.ToString();
                        }
                        break;
                        
                    // Copies the value's text unchanged, with no list of allowed formats, so
                    // whatever string the setting holds becomes the combo text.
                    case FormComboboxTypes.INFile_DateFormat:
                        {
                            // Converts oCmbVal to Text - Date-Format Text -
                            try
                            {
                                if (oCmbVal != null)
                                {
                                    // The cast requires an actual string. Any other type throws,
                                    // is logged by the catch, and leaves the combo text empty
                                    // while the call still returns true.
                                    sCmbText = (string)oCmbVal;
                                }
                            }
                            catch(Exception ex)
                            {
                                sCmbText = "";
                                sLogEntry = "Failled converting INFile's Date-Format ComboBox-Text \"" + oCmbVal.ToString() + "\" to (String)..." + ex.Message;
                                Utils.DebugViewer.DebugView.Write(
                                    Utils.DebugViewer.DebugView.MsgTypes.Warning, 
                                    Utils.DebugViewer.DebugView.MsgSubTypes.None,
                                    "frmMain",
                                    "Cmb_bSetVal",
                                    sLogEntry);
                            }

                            // Set in ComboBox -
                            cmbINFiles_DateFormat.Text = sCmbText;
                        }
                        break;
                    #endregion

                    // An unhandled selector changes no combo box. The end entry below is still
                    // written, and the method returns false.
                    default:
                        bRetSuccess = false;
                        break;
                }

                // Exit -
                sLogEntry = "End(OK=" + bRetSuccess.ToString() + ").";
                Utils.DebugViewer.DebugView.Write(
                    Utils.DebugViewer.DebugView.MsgTypes.Info, 
                    Utils.DebugViewer.DebugView.MsgSubTypes.None,
                    "frmMain",
                    "Cmb_bSetVal",
                    sLogEntry);
            }
            catch(Exception ex)
            {
                bRetSuccess = false;
                sLogEntry = "Fatal Error..." + ex.Message;
                Utils.DebugViewer.DebugView.Write(
                    Utils.DebugViewer.DebugView.MsgTypes.Error, 
                    Utils.DebugViewer.DebugView.MsgSubTypes.None,
                    "frmMain",
                    "Cmb_bSetVal",
                    sLogEntry);
            }
        	
            // Done -
            return bRetSuccess;
        }

        /// <summary>
        /// Reads the text of the combo box chosen by eCmbType, maps it to a configuration value,
        /// and writes the boxed result to oCmbVal only when it returns true. Text that matches no
        /// label is not a failure: each branch substitutes its own fallback value, so a true result
        /// does not mean the text was recognized. An unhandled selector returns false and leaves
        /// oCmbVal as the caller passed it.
        /// </summary>
        bool Cmb_bGetVal(FormComboboxTypes eCmbType, ref object oCmbVal)
        {
            // Declarations -
            bool bRetSuccess;
            // iHeaderSize is used only by the INFile_HeaderSize branch, where it holds the parsed
            // number or 0.
            int iHeaderSize;
            string sCmbText, sLogEntry;

            try
            {
                // Init -
                bRetSuccess = true;
                iHeaderSize = 0;
                // Unlike Cmb_bSetVal, the start entry does not read oCmbVal, so a null incoming
                // value does not fail at this point.
                sLogEntry = "Start (Type=" + eCmbType.ToString() + ").";
                Utils.DebugViewer.DebugView.Write(
                    Utils.DebugViewer.DebugView.MsgTypes.InfoEx, 
                    Utils.DebugViewer.DebugView.MsgSubTypes.None,
                    "frmMain",
                    "Cmb_bGetVal",
                    sLogEntry);
                sCmbText = "";
                // oCfgVal is a placeholder that every handled case overwrites. It is copied to
                // oCmbVal only after the switch, when bRetSuccess is still true.
                object oCfgVal = new object();

                // Select ComboBox-Type -
                switch (eCmbType)
                {
                	#region DeviceType
                    case FormComboboxTypes.DeviceType:
                        {
                            // Lower-casing and trimming make the comparison tolerant of case and
                            // surrounding spaces. For example, " VisionX " becomes "visionx" and
                            // maps to VisionX.
                            sCmbText = cmbDeviceType.Text.ToLower().Trim();
                        	
                            // Scanner Types -
                            if (sCmbText == "auto-detect")
                            {
                                oCfgVal = DalriNia.FileConfig.ScannerTypes.None;
                            }
                            else if (sCmbText == "visionx")
                            {
                                oCfgVal = DalriNia.FileConfig.ScannerTypes.VisionX;
                            }
                            else if(sCmbText == "i-deal")
                            {
                                oCfgVal = DalriNia.FileConfig.ScannerTypes.IDeal;
                            }
                            else if(sCmbText == "chequemate")
                            {
                                oCfgVal = DalriNia.FileConfig.ScannerTypes.CM;
                            }
                            else if(sCmbText == "visionnext")
                            {
                                oCfgVal = DalriNia.FileConfig.ScannerTypes.VisionNext;
                            }
                            else
                            {
                                // by default -
                                oCfgVal = DalriNia.FileConfig.ScannerTypes.None;
                            }
                        }
                        break;
                    #endregion
                    
                    #region MicrFonts
                    case FormComboboxTypes.MicrFontType:
                        {
                            // The text is normalized the same way as the device type, so
                            // "E13B+OCR" becomes "e13b+ocr" and maps to E13B_N_OCR.
                            sCmbText = cmbMicrFont.Text.ToLower().Trim();
                        	
                            // Check Box-Micr-Engine-Type -
                            if (sCmbText == "auto")
                            {
                            	oCfgVal = DalriNia.FileConfig.MicrFontTypes.AUTO;
                            }
                            else if (sCmbText == "auto+ocr")
                            {
                                oCfgVal = DalriNia.FileConfig.MicrFontTypes.AUTO_N_OCR;
                            }
                            else if(sCmbText == "cmc7")
                            {
                                oCfgVal = DalriNia.FileConfig.MicrFontTypes.CMC7;
                            }
                            else if(sCmbText == "cmc7 or ocrline")
                            {
                                oCfgVal = DalriNia.FileConfig.MicrFontTypes.CMC7_OR_OCRLINE;
                            }
                            else if(sCmbText == "cmc7+ocr")
                            {
                                oCfgVal = DalriNia.FileConfig.MicrFontTypes.CMC7_N_OCR;
                            }
                            else if(sCmbText == "cmc7+ocr or ocrline")
                            {
                                oCfgVal = DalriNia.FileConfig.MicrFontTypes.CMC7_N_OCR_OR_OCRLINE;
                            }
                            else if(sCmbText == "e13b")
                            {
                                oCfgVal = DalriNia.FileConfig.MicrFontTypes.E13B;
                            }
                            else if(sCmbText == "e13b+ocr")
                            {
                                oCfgVal = DalriNia.FileConfig.MicrFontTypes.E13B_N_OCR;
                            }
                            else
                            {
                                // by default -
                                oCfgVal = DalriNia.FileConfig.MicrFontTypes.AUTO;
                            }
                        }
                        break;
                    #endregion

                    #region DateFieldInits
                    case FormComboboxTypes.DateFieldInitType:
                        {
                            // ToLower leaves Hebrew letters as they are, so in effect only the
                            // Trim changes this text before the comparisons.
                            sCmbText = cmbDateFieldInit.Text.ToLower().Trim();

                            // Date-Field Init Types -
                            if (sCmbText == "ריק")
                            {
                                oCfgVal = DalriNia.FileConfig.GUIDateFieldInitTypes.Blank;
                            }
                            else if (sCmbText == "תאריך נוכחי")
                            {
                                oCfgVal = DalriNia.FileConfig.GUIDateFieldInitTypes.Today;
                            }
                            else if (sCmbText == "תאריך עוקב")
                            {
                                oCfgVal = DalriNia.FileConfig.GUIDateFieldInitTypes.Auto;
                            }
                            else
                            {
                                // by default -
                                oCfgVal = DalriNia.FileConfig.GUIDateFieldInitTypes.Blank;
                            }
                        }
                        break;
                    #endregion

                    #region ScanFileType
                    case FormComboboxTypes.ScanFileType_Fimg:
                    case FormComboboxTypes.ScanFileType_Fimg2:
                    case FormComboboxTypes.ScanFileType_Rimg:
                    case FormComboboxTypes.ScanFileType_Rimg2:
                        {
                            // Get Text -
                            if (eCmbType == FormComboboxTypes.ScanFileType_Fimg)
                            {
                                sCmbText = cmbScanFileType_Fimg.Text;
                            }
                            else if (eCmbType == FormComboboxTypes.ScanFileType_Fimg2)
                            {
                                sCmbText = cmbScanFileType_Fimg2.Text;
                            }
                            else if (eCmbType == FormComboboxTypes.ScanFileType_Rimg)
                            {
                                sCmbText = cmbScanFileType_Rimg.Text;
                            }
                            else if (eCmbType == FormComboboxTypes.ScanFileType_Rimg2)
                            {
                                sCmbText = cmbScanFileType_Rimg2.Text;
                            }
                        	
                            // Only this branch guards against empty text before lower-casing. An
                            // empty string stays empty and reaches the fallback.
                            if (!string.IsNullOrEmpty(sCmbText))
                            {
                                sCmbText = sCmbText.ToLower().Trim();
                            }
                            
                            // Check Box-Image-File-Type -
                            if (sCmbText == "jpeg")
                            {
                                oCfgVal = DalriNia.FileConfig.ImageFormat.jpg;
                            }
                            else if (sCmbText == "jpeg_color")
                            {
                                oCfgVal = DalriNia.FileConfig.ImageFormat.jpg_color;
                            }
                            else if (sCmbText == "tiff")
                            {
                                oCfgVal = DalriNia.FileConfig.ImageFormat.tiff;
                            }
                            else
                            {
                                // by default -
                                oCfgVal = DalriNia.FileConfig.ImageFormat.None;
                            }
                        }
                        break;
                    #endregion

                    #region ScanResolution
                    case FormComboboxTypes.ScanResolution_Fimg:
                    case FormComboboxTypes.ScanResolution_Fimg2:
                    case FormComboboxTypes.ScanResolution_Rimg:
                    case FormComboboxTypes.ScanResolution_Rimg2:
                        {
                            // Get Text -
                            if (eCmbType == FormComboboxTypes.ScanResolution_Fimg)
                            {
                                sCmbText = cmbScanResolution_Fimg.Text.ToLower().Trim();
                            }
                            else if (eCmbType == FormComboboxTypes.ScanResolution_Fimg2)
                            {
                                sCmbText = cmbScanResolution_Fimg2.Text.ToLower().Trim();
                            }
                            else if (eCmbType == FormComboboxTypes.ScanResolution_Rimg)
                            {
                                sCmbText = cmbScanResolution_Rimg.Text.ToLower().Trim();
                            }
                            else if (eCmbType == FormComboboxTypes.ScanResolution_Rimg2)
                            {
                                sCmbText = cmbScanResolution_Rimg2.Text.ToLower().Trim();
                            }
                        	
                            // Check Box-Image-Resolution -
                            if (sCmbText == "100")
                            {
                                oCfgVal = 100;
                            }
                            else if (sCmbText == "200")
                            {
                                oCfgVal = 200;
                            }
                            else if (sCmbText == "300")
                            {
                                oCfgVal = 300;
                            }
                            else
                            {
                                // by default -
                                oCfgVal = 100;
                            }
                        }
                        break;
                    #endregion

                    #region ArchFileName
                    case FormComboboxTypes.ArchiveFileNameType:
                    case FormComboboxTypes.ArchiveExFileNameType:
                        {
                            // Get Text -
                            if (eCmbType == FormComboboxTypes.ArchiveFileNameType)
                            {
                                sCmbText = cmbArchiveFileNameType.Text;
                            }
                            else if (eCmbType == FormComboboxTypes.ArchiveExFileNameType)
                            {
                                sCmbText = cmbArchiveEx_FileNameType.Text;
                            }
                        	
                            // Trim/lower-case -
                            if (!string.IsNullOrWhiteSpace(sCmbText))
                            {
                                sCmbText = sCmbText.ToLower().Trim();
                            }
                        	
                            // Archive File-Name Types -
                            if (sCmbText == "פרטי שיק.")
                            {
                                oCfgVal = DalriNia.FileConfig.ArchImageNameTypes.ByChequeDetails;
                            }
                            else if (sCmbText == "תאריך ושעה.")
                            {
                                oCfgVal = DalriNia.FileConfig.ArchImageNameTypes.ByTime;
                            }
                            else if (sCmbText == "מותאם אישית.")
                            {
                                oCfgVal = DalriNia.FileConfig.ArchImageNameTypes.Custom;
                            }
                            else if (sCmbText == "קבוע.")
                            {
                                oCfgVal = DalriNia.FileConfig.ArchImageNameTypes.Fixed;
                            }
                            else
                            {
                                // by default -
                                oCfgVal = DalriNia.FileConfig.ArchImageNameTypes.Fixed;
                            }
                        }
                        break;
                    #endregion

                    #region ArchSubDirName
                    case FormComboboxTypes.ArchiveSubDirType:
                    case FormComboboxTypes.ArchiveExSubDirType:
                        {
                            // Get Text -
                            if (eCmbType == FormComboboxTypes.ArchiveSubDirType)
                            {
                                sCmbText = cmbArchiveSubDirType.Text;
                            }
                            else if (eCmbType == FormComboboxTypes.ArchiveExSubDirType)
                            {
                                sCmbText = cmbArchiveEx_SubDirType.Text;
                            }
                        	
                            // Trim/lower-case -
                            if (!string.IsNullOrWhiteSpace(sCmbText))
                            {
                                sCmbText = sCmbText.ToLower().Trim();
                            }
                        	
                            // Archive Sub-Dir Types -
                            if (sCmbText == "פרטי שיק.")
                            {
                                oCfgVal = DalriNia.FileConfig.ArchSubDirNameTypes.ByChequeDetails;
                            }
                            else if (sCmbText == "תאריך.")
                            {
                                oCfgVal = DalriNia.FileConfig.ArchSubDirNameTypes.ByDate;
                            }
                            else
                            {
                                // by default -
                                oCfgVal = -1;
                            }
                        }
                        break;
                    #endregion

                    #region PrgWindow
                    case FormComboboxTypes.PrgWindow:
                        {
                            // The text is trimmed, and lower-casing has no effect on the Hebrew
                            // labels that follow.
                            sCmbText = cmbPrg_Window.Text.ToLower().Trim();
                        	
                            // Program-Window Types -
                            if (sCmbText == "תמיד")
                            {
                                oCfgVal = DalriNia.FileConfig.KbdPrgWinAppearTypes.On;
                            }
                            else
                            if (sCmbText == "ללא")
                            {
                                oCfgVal = DalriNia.FileConfig.KbdPrgWinAppearTypes.Off;
                            }
                            else
                            if (sCmbText == "בשגיאה")
                            {
                                oCfgVal = DalriNia.FileConfig.KbdPrgWinAppearTypes.On_Reject;
                            }
                            else
                            {
                                // by default -
                                oCfgVal = DalriNia.FileConfig.KbdPrgWinAppearTypes.Off;
                            }
                        }
                        break;
                    #endregion

                    #region PrgDocEndPos
                    case FormComboboxTypes.PrgDocEndPos:
                        {
                            // Only the two labels written by Cmb_bSetVal are recognized here.
                            sCmbText = cmbPrg_DocEndPos.Text.ToLower().Trim();
                        	
                            // Doc-End-Position Types -
                            if (sCmbText == "בתא כניסה")
                            {
                                oCfgVal = DalriNia.FileConfig.DocEndPosTypes.Feeder;
                            }
                            else
                            if (sCmbText == "בתא יציאה")
                            {
                                oCfgVal = DalriNia.FileConfig.DocEndPosTypes.Output;
                            }
                            else
                            {
                                // by default -
                                oCfgVal = DalriNia.FileConfig.DocEndPosTypes.Output;
                            }
                        }
                        break;
                    #endregion

                    #region PrgPrinterEn
                    case FormComboboxTypes.PrgPrintEn:
                        {
                            // No comparison exists for the Off label. That label, like any unknown
                            // text, reaches Off through the fallback.
                            sCmbText = cmbPrg_PrintEn.Text.ToLower().Trim();
                        	
                            // Print Types -
                            if (sCmbText == "לפי מחרוזת")
                            {
                                oCfgVal = DalriNia.FileConfig.KbdPrgPrintTypes.On_String;
                            }
                            else
                            if (sCmbText == "לפי קובץ")
                            {
                                oCfgVal = DalriNia.FileConfig.KbdPrgPrintTypes.On_File;
                            }
                            else
                            if (sCmbText == "לפי לוח")
                            {
                                oCfgVal = DalriNia.FileConfig.KbdPrgPrintTypes.On_Clipboard;
                            }
                            else
                            {
                                // by default -
                                oCfgVal = DalriNia.FileConfig.KbdPrgPrintTypes.Off;
                            }
                        }
                        break;
                    #endregion

                    #region PrgCheckCheque
                    case FormComboboxTypes.PrgDocCheckEn:
                        {
                            // Only Trim is applied here, so the literals below must match exactly,
                            // which they do for the labels Cmb_bSetVal writes.
                            sCmbText = cmbPrg_CheckCheque.Text.Trim();
                        	
                            // Doc-Check Types -
                            if (sCmbText == "ללא")
                            {
                                oCfgVal = DalriNia.FileConfig.DocCheckEnTypes.OFF;
                            }
                            else
                            if (sCmbText == "לפי בנק ישראל")
                            {
                                oCfgVal = DalriNia.FileConfig.DocCheckEnTypes.ON_BOI;
                            }
                            else
                            {
                                // by default -
                                oCfgVal = DalriNia.FileConfig.DocCheckEnTypes.OFF;
                            }
                        }
                        break;
                    #endregion

                    #region IOFiles
                    case FormComboboxTypes.INFile_FileType:
                        {
                            // Lower-cased text is compared with "txt", "xls" and "pdf". Anything
                            // else, including empty text, gives TXT.
                            sCmbText = cmbINFiles_FileType.Text.ToLower().Trim();
                        	
                            // Files-In-File-Type Types -
                            if (sCmbText == "txt")
                            {
                                oCfgVal = DalriNia.FileConfig.IOFiles_FileType.TXT;
                            }
                            else
                            if (sCmbText == "xls")
                            {
                                oCfgVal = DalriNia.FileConfig.IOFiles_FileType.XLS;
                            }
                            else
                            if (sCmbText == "pdf")
                            {
                                oCfgVal = DalriNia.FileConfig.IOFiles_FileType.PDF;
                            }
                            else
                            {
                                // by default -
                                oCfgVal = DalriNia.FileConfig.IOFiles_FileType.TXT;
                            }
                        }
                        break;
                        
                    case FormComboboxTypes.INFile_ParsingMode:
                        {
                            // Unknown or empty text gives ByPos, the same as its own label.
                            sCmbText = cmbINFiles_ParsingMode.Text.ToLower().Trim();
                        	
                            // Files-In-FileParsing-Mode Types -
                            if (sCmbText == "לפי פוזיציות")
                            {
                                oCfgVal = DalriNia.FileConfig.IOFiles_ParsingMode.ByPos;
                            }
                            else if (sCmbText == "לפי עמודות")
                            {
                                oCfgVal = DalriNia.FileConfig.IOFiles_ParsingMode.ByCol;
                            }
                            else
                            {
                                // by default -
                                oCfgVal = DalriNia.FileConfig.IOFiles_ParsingMode.ByPos;
                            }
                        }
                        break;
                        
                    case FormComboboxTypes.INFile_ParsingDir:
                        {
                            // Any text other than "l2r" or "r2l" gives L2R.
                            sCmbText = cmbINFiles_ParsingDir.Text.ToLower().Trim();
                        	
                            // Files-In-FileParsing-Dir Types -
                            if (sCmbText == "l2r")
                            {
                                oCfgVal = DalriNia.FileConfig.IOFiles_ParsingDir.L2R;
                            }
                            else if (sCmbText == "r2l")
                            {
                                oCfgVal = DalriNia.FileConfig.IOFiles_ParsingDir.R2L;
                            }
                            else
                            {
                                // by default -
                                oCfgVal = DalriNia.FileConfig.IOFiles_ParsingDir.L2R;
                            }
                        }
                        break;
                        
                    case FormComboboxTypes.INFile_HeaderSize:
                        {
                            // The header size is free text rather than a fixed list, so it is
                            // parsed as a number instead of being matched against labels.
                            sCmbText = cmbINFiles_FileHeaderNofLines.Text.ToLower().Trim();
                        
                            // Convert -
                            try
                            {
                                iHeaderSize = 0;
                                // Empty or whitespace-only text gives 0 without a warning, because
                                // int.Parse is skipped.
                                if (!string.IsNullOrWhiteSpace(sCmbText))
                                {
                                    // int.Parse throws on text such as "abc" and on numbers
                                    // outside the Int32 range. Both cases go to the catch below. A
                                    // value such as " 12 " has already been trimmed to "12" and
                                    // gives 12.
                                    iHeaderSize = int.Parse(sCmbText);
                                }
                            }
                            catch(Exception ex)
                            {
                                // A failed parse is logged as a warning and gives 0. The call
                                // still returns true, so the caller cannot tell a typed "0" from a
                                // parse failure.
                                iHeaderSize = 0;
                                sLogEntry = "Failled converting INFile's Header-Size ComboBox-Text \"" + sCmbText + "\" to \"Int32\" var..." + ex.Message;
                                Utils.DebugViewer.DebugView.Write(
                                    Utils.DebugViewer.DebugView.MsgTypes.Warning, 
                                    Utils.DebugViewer.DebugView.MsgSubTypes.None,
                                    "frmMain",
                                    "Cmb_bGetVal",
                                    sLogEntry);
                            }

                            // Set value -
                            oCfgVal = iHeaderSize; 
                        }
                        break;
                        
                    case FormComboboxTypes.INFile_DateFormat:
                        {
                            // The date format is not lower-cased, so the letter case typed in the
                            // combo is kept in the returned string.
                            sCmbText = cmbINFiles_DateFormat.Text;
                        	
                            // Convert -
                            sCmbText = string.IsNullOrWhiteSpace(sCmbText) ? "" : sCmbText.Trim();
                        
                            // Done by default -
                            oCfgVal = sCmbText;
                        }
                        break;
                    #endregion

                    // An unhandled selector leaves oCfgVal unused, and the check below keeps the
                    // caller's oCmbVal unchanged.
                    default:
                        bRetSuccess = false;
                        break;
                }
            	
                // Set new Value, if OK -
                if (bRetSuccess)
                {
                    oCmbVal = oCfgVal;
                }

                // Exit -
                sLogEntry = "End(OK=" + bRetSuccess.ToString() + " , Val=" + oCmbVal.ToString() + ").";
                Utils.DebugViewer.DebugView.Write(
                    Utils.DebugViewer.DebugView.MsgTypes.Info, 
                    Utils.DebugViewer.DebugView.MsgSubTypes.None,
                    "frmMain",
                    "Cmb_bGetVal",
                    sLogEntry);
            }
            catch(Exception ex)
            {
                bRetSuccess = false;
                sLogEntry = "Fatal Error..." + ex.Message;
                Utils.DebugViewer.DebugView.Write(
                    Utils.DebugViewer.DebugView.MsgTypes.Error, 
                    Utils.DebugViewer.DebugView.MsgSubTypes.None,
                    "frmMain",
                    "Cmb_bGetVal",
                    sLogEntry);
            }
        	
            // Done -
            return bRetSuccess;
        }
    }
}
