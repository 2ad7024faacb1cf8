/*
 * Prepares the static inputs that frmChequeDetails reads before it is shown for one cheque
 * document: codeline fields, amount, payment date, up to four option fields and display flags are
 * written straight into the form class's static members. Callers first supply INI-derived settings
 * through bSetVals_Init_INI or the eight-argument bSetVals. They then call bSetVals with the
 * document number and calling context. That run resets per-cheque state, decides which money/date
 * fill modes apply, and fills fields, clipboard money/date, pre-cheque money/date and flags in
 * that order. Shared class state is written under m_lockGenAccess, and configuration values are
 * copied under FileConfig.lockGenAccess into locals before use. A one-shot Done flag turns
 * repeated bSetVals calls into no-ops until Clear or a new INI init resets it, and the FormResult
 * methods keep a dialog result that FormResult_bSet stores and FormResult_bGet reads back under
 * the same lock.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Forms;

using PRIRENIX.Utils.DebugViewer;

using DalriNia;
using static DalriNia.FileConfig;

using PRIRENIX.VX.API;




namespace PRIRENIX.Utils.ChequeDetailsForm
{



    /// <summary>
    /// Static class - Includes the Basic initializations and Tools for <see cref="frmChequeDetails"/>.
    /// <para>Handling the Start up of the GUI <see cref="frmChequeDetails"/>.</para>
    /// </summary>
    public static class ChequeDetailsFormTools
    {
        /// <summary>
        /// General Thread Protection <see cref="object"/> - Function Access Lock
        /// </summary>
        public static readonly object m_lockGenAccess = new object();





        #region GUI-Opr Initial Parameters: INI...
        // ***********************************************
        // ***********************************************
        //     GUI-INI Opr Initial Parameters: INI...
        // ***********************************************
        // ***********************************************

        /// <summary>
        /// The to-be-used Form TopMost Methode, from INI-File - MS Responder/API Modified Call (1)
        /// </summary>
        private static int    m_iFormTopMostMethode               = 1   ;

        /// <summary>
        /// The to-be-used Money/Date Decode from Clipboard, from INI-File - ON/OFF = 0/1
        /// </summary>
        private static int    m_iCBMoneyDateDecode                = 1   ;

        /// <summary>
        /// INI "Account is OK Check Timeout" - number of mSec to wait till check is done - 2000
        /// </summary>
        private static int    m_iIsAccountOKTimeoutMs             = 2000;
        // ***********************************************
        // ***********************************************





        // ***********************************************
        // ***********************************************
        //     GUI-INI Normal (Basic) Parameters: CUR...
        // ***********************************************
        // ***********************************************
        /// <summary>
        /// Back-reference to the caller (from which thread was a cheque picked)
        /// </summary>
        private static VX.API.clsVXApi.BridgeThread m_eCallingEvent     = VX.API.clsVXApi.BridgeThread.WMPAR_SORTER_DISCONNECTED;

        /// <summary>
        /// Back Reference if Calling Event was CFL-Only or Regular
        /// </summary>
        private static bool                         m_CallingEvent_bIsCFL      = false;

        /// <summary>
        /// Back Reference to Active-Operato-Cfg-Data via current window parameters
        /// </summary>
        private static KbdPrg                       m_sActiveOprPrg         = new KbdPrg(0);

        /// <summary>
        /// Back reference to Codeline-Type, CMC7 (or OCR-Line if FALSE)
        /// </summary>
        private static bool                         m_CodelineType_bCMC7    = false;
        // ***********************************************
        // ***********************************************
        #endregion GUI-Opr Initial Parameters: INI...





        #region Flags...
        // *******************
        // *******************
        // Seperate Vars for Logic Access-Protected Flags (1)
        // *******************
        // *******************
        private static bool m_Status_SetFormVals_bDone       = false;
        /// <summary>
        /// Enable/Done pairs for the two money/date sources. Each ModeEn flag is decided by its
        /// bIsModeEn_ method, which also resets the matching Done flag to false. Each Done flag is
        /// set only by the matching bSetVals_MoneyDate_ method, and only while that mode is on.
        /// InitVars clears all four.
        /// </summary>
        private static bool m_Status_FillMoneyDate_CB_bModeEn= false;
        private static bool m_Status_FillMoneyDate_CB_bDone  = false;
        private static bool m_Status_FillMoneyDate_PreChq_bModeEn = false;
        private static bool m_Status_FillMoneyDate_PreChq_bDone   = false;
        /// <summary>
        /// Starts as not valid with DialogResult.None; FormResult_bClear and FormResult_bSet change
        /// its fields in place under m_lockGenAccess, and InitVars clears it on every reset.
        /// </summary>
        private static FormResultType m_Status_sFormResult = new FormResultType(0);
        // *******************
        // *******************
        //
        public static bool Status_SetFormVals_bDone {
            // Read-only view of the one-shot flag; the backing field is written only inside this
            // class, set to true at the end of a bSetVals run and back to false by InitVars.
            get {
                return m_Status_SetFormVals_bDone;
            }
        }

        public static bool Status_FillMoneyDate_CB_bModeEn {
            // True after bIsModeEn_FillMoneyDate_CB found the INI switch, the scanner/event
            // pairing and the window type all matching for the current cheque.
            get {
                return m_Status_FillMoneyDate_CB_bModeEn;
            }
        }

        public static bool Status_FillMoneyDate_CB_bDone {
            // True when the clipboard decode succeeded for the current cheque; while it is set,
            // bSetVals_MoneyDate_PreChq leaves amount and date alone.
            get {
                return m_Status_FillMoneyDate_CB_bDone;
            }
        }

        public static bool Status_FillMoneyDate_PreChq_bModeEn {
            // Result of the last pre-cheque mode check, which needs a CMC7 codeline, an Auto
            // date-field init type and a "Cheque" window type.
            get {
                return m_Status_FillMoneyDate_PreChq_bModeEn;
            }
        }

        public static bool Status_FillMoneyDate_PreChq_bDone {
            // True when PreCheque.ChqProps_bIsNext matched the current cheque's codeline and its
            // next date and amount were copied into the form.
            get {
                return m_Status_FillMoneyDate_PreChq_bDone;
            }
        }

        public static FormResultType Status_sFormResult {
            // FormResultType is a struct, so this getter returns a copy; changing the copy's
            // fields does not alter the stored result, which only the FormResult_ methods and
            // InitVars update.
            get {
                return m_Status_sFormResult;
            }
        }
        // *******************
        // *******************
        // *******************
        // *******************
        //
        public static int iFormTopMostMethode {
            // Stored by bSetVals_Init_INI and handed to the form as DlgOprMode_iFormTopMostMethode
            // by bSetVals_Flags.
            get {
                return m_iFormTopMostMethode;
            }
        }

        public static int iCBMoneyDateDecode {
            // Only the value 1 turns clipboard decoding on in bIsModeEn_FillMoneyDate_CB. After
            // type initialisation this reads 0, because the static constructor's full InitVars
            // overrides the field initialiser of 1.
            get {
                return m_iCBMoneyDateDecode;
            }
        }

        public static int iIsAccountOKTimeoutMs {
            // Copied into frmChequeDetails.IsAccountOK_iTimeoutMs by bSetVals_FieldsContent for
            // each cheque.
            get {
                return m_iIsAccountOKTimeoutMs;
            }
        }

        public static VX.API.clsVXApi.BridgeThread eCallingEvent {
            // Chooses the branch in both bIsModeEn_FillMoneyDate_CB and bSetVals_Flags. The reset
            // value WMPAR_SORTER_DISCONNECTED falls into the default branch of both, so clipboard
            // mode and all image flags stay off until bSetVals stores a real event.
            get {
                return m_eCallingEvent;
            }
        }

        public static bool CallingEvent_bIsCFL {
            // When true, bSetVals_Flags does not look up the stored image-swap flag for a
            // WMPAR_DOC_COMPLETED document and treats the images as not swapped.
            get {
                return m_CallingEvent_bIsCFL;
            }
        }

        public static KbdPrg sActiveOprPrg {
            // Its eWndType must read "Cheque" for either money/date mode to switch on; its
            // ePrintType and eDocCheck are used by bSetVals_Flags.
            get {
                return m_sActiveOprPrg;
            }
        }

        public static bool CodelineType_bCMC7 {
            // False selects the OCR-Line path, where all five codeline fields stay empty and the
            // pre-cheque mode cannot switch on.
            get {
                return m_CodelineType_bCMC7;
            }
        }
        // *******************
        // *******************
        #endregion Flags...





        // ****************************************
        // ****************************************
        //    Init\Init .Net
        // ****************************************
        // ****************************************
        static ChequeDetailsFormTools() {
            // Field initialisers have already run before this body, and the full InitVars then
            // overwrites them, so the defaults that count are the ones set in InitVars. Any
            // exception is logged here and not rethrown.
            try {
                string strDbg = "Start.";
                DebugView.Write(DebugView.MsgTypes.InfoEx,  DebugView.MsgSubTypes.None, "ChequeDetailsFormTools" , "ChequeDetailsFormTools" , strDbg);

                InitVars(true);

                strDbg = "End.";
                DebugView.Write(DebugView.MsgTypes.Info, DebugView.MsgSubTypes.None, "ChequeDetailsFormTools" , "ChequeDetailsFormTools" , strDbg);
            }
            catch (Exception exp11) {
                string strMsg = "Fatal Error..." + exp11.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "ChequeDetailsFormTools" , "ChequeDetailsFormTools" , strMsg);				
            }
        }// END of *.cctr (Init)




        /// <summary>
        /// Init the static Class Variables
        /// </summary>
        /// <param name="bFull">Full (ALL) or Partial (Only Class Members) Init</param>
        private static void  InitVars(bool bFull ) {
            // Resets state in two tiers. A partial run keeps the INI settings and the calling
            // context, and clears only per-cheque status, form field content and the form result.
            // A full run also restores the INI defaults, the calling context and the form's
            // display flags.
            try {                
                string strDbg = "Start(" + (bFull ? "Full" : "Partial") + ").";
                DebugView.Write(DebugView.MsgTypes.InfoEx,      DebugView.MsgSubTypes.None, "ChequeDetailsFormTools" , "InitVars" , strDbg);

                // All resets run under one hold of m_lockGenAccess, so methods here that take
                // their snapshots under this lock see either the old state or the fully reset one.
                // FormResult_bClear takes the same lock again, which C# allows on the same thread
                // because Monitor locks are reentrant.
                lock (m_lockGenAccess) {
                if (bFull) {


                // *******************
                // *******************
                m_iFormTopMostMethode   = 1;
                // Full-init default is 0, so clipboard money/date decoding stays off until
                // bSetVals_Init_INI stores 1.
                m_iCBMoneyDateDecode    = 0;                
                // Default account-check wait in milliseconds; bSetVals_FieldsContent passes the
                // stored value on to the form.
                m_iIsAccountOKTimeoutMs = 2000;
                // *******************
                // *******************
                //
                // *******************
                // *******************
                m_eCallingEvent     = PRIRENIX.VX.API.clsVXApi.BridgeThread.WMPAR_SORTER_DISCONNECTED;
                m_CallingEvent_bIsCFL = false;
                m_sActiveOprPrg     = new KbdPrg(0);
                m_CodelineType_bCMC7= false;
                // *******************
                // *******************


                } // EOF bFull
                //

                // *******************
                // *******************
                    m_Status_SetFormVals_bDone = false;

                    // Both fill modes and their Done flags drop to off here; bSetVals recomputes
                    // them after it has stored the new context, and clearing the set-values flag
                    // just above re-arms bSetVals.
                    m_Status_FillMoneyDate_CB_bModeEn = false;
                    m_Status_FillMoneyDate_CB_bDone   = false;

                    m_Status_FillMoneyDate_PreChq_bModeEn = false;
                    m_Status_FillMoneyDate_PreChq_bDone   = false;

                    // Passes bFull on, so a partial reset clears the form's field content but
                    // keeps the form's display flags.
                    InitVars_Form(bFull);

                    // The form result is cleared on every reset, full or partial, so a new cheque
                    // cannot read the previous dialog's answer through FormResult_bGet.
                    FormResult_bClear();
                // *******************
                // *******************
                } // EOF lock 
                //


                strDbg = "End.";
                DebugView.Write(DebugView.MsgTypes.Info, DebugView.MsgSubTypes.None, "ChequeDetailsFormTools" , "InitVars" , strDbg);
            }
            catch (Exception exp11) {
                string strMsg = "Fatal Error..." + exp11.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "ChequeDetailsFormTools" , "InitVars" , strMsg);				
            }
        }// END of *.InitVars
        //
        //

        /// <summary>
        /// Init the static Class Variables - and of Form-Fields
        /// </summary>
        /// <param name="bFull">Full (ALL) or Partial (Only Class Members) Init</param>
        private static void  InitVars_Form(bool bFull ) {
            // Writes straight into frmChequeDetails static members; when it is reached from
            // InitVars, it runs inside that method's hold of m_lockGenAccess.
            try {                
                string strDbg = "Start(" + (bFull ? "Full" : "Partial") + ").";
                DebugView.Write(DebugView.MsgTypes.InfoEx,      DebugView.MsgSubTypes.None, "ChequeDetailsFormTools" , "InitVars_Form" , strDbg);

                // *******************
                // *******************
                frmChequeDetails.strBankNo      = "";
                frmChequeDetails.strBranchNo    = "";
                frmChequeDetails.strActionCode  = "";
                frmChequeDetails.strAccount     = "";
                frmChequeDetails.strChequeNo    = "";
                frmChequeDetails.strAmount      = "";
                // The payment date starts as the current time but is flagged blank; only a
                // successful clipboard or pre-cheque fill clears that flag later.
                frmChequeDetails.dtmPaymentDate = DateTime.Now;
                frmChequeDetails.bPaymentDateInitBlank = true;

                // One empty option value is assigned to all four slots; bSetVals_FieldsContent
                // later replaces the slots that have configured fields.
                frmChequeDetails.OptFieldTyp eEmpty = new frmChequeDetails.OptFieldTyp(0);
                frmChequeDetails.eOptField1     = eEmpty;
                frmChequeDetails.eOptField2     = eEmpty;
                frmChequeDetails.eOptField3     = eEmpty;
                frmChequeDetails.eOptField4     = eEmpty;
                // *******************
                // *******************
                //

                strDbg = "Init \"frmChequeDetails\"-Fields Done.";                
                DebugView.Write(DebugView.MsgTypes.InfoEx,      DebugView.MsgSubTypes.None, "ChequeDetailsFormTools" , "InitVars_Form" , strDbg);




                // *******************
                // *******************
                // *******************
                // *******************
                if (bFull) {

                // Full-only flags. The account timeout returns to 2000 ms; snippets, swap,
                // fill-cheque and doc-check return to off; the dialog goes back to full, editable
                // fields with no pre-message box. bSetVals_FieldsContent and bSetVals_Flags
                // overwrite these for each cheque.
                frmChequeDetails.IsAccountOK_iTimeoutMs = 2000;
                frmChequeDetails.FRimgs_bIsFullSizeSnippet  = false;
                frmChequeDetails.FRimgs_bSwapped            = false;
                frmChequeDetails.CMFillChequeCmd_bActivate  = false;
                frmChequeDetails.eDocCheck                  = DocCheckEnTypes.OFF;
                frmChequeDetails.DlgOprMode_eFieldsDispTyp  = frmChequeDetails.DlgOprMode_FieldDispTypes.Full;
                frmChequeDetails.DlgOprMode_eFieldsEditEn   = true;
                frmChequeDetails.DlgOprMode_PreMsgBox_bEn   = false;

                strDbg = "Init \"frmChequeDetails\"-Flags Done.";
                DebugView.Write(DebugView.MsgTypes.InfoEx,      DebugView.MsgSubTypes.None, "ChequeDetailsFormTools" , "InitVars_Form" , strDbg);

                } // EOF bFull
                // *******************
                // *******************
                // *******************
                // *******************
                //


                strDbg = "End.";
                DebugView.Write(DebugView.MsgTypes.Info, DebugView.MsgSubTypes.None, "ChequeDetailsFormTools" , "InitVars_Form" , strDbg);
            }
            catch (Exception exp11) {
                string strMsg = "Fatal Error..." + exp11.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "ChequeDetailsFormTools" , "InitVars_Form" , strMsg);				
            }
        }// END of *.InitVars_Form
        //
        //




        // ******************************
        // ******************************
        //     Get Mode Method
        // ******************************
        // ******************************
        /// <summary>
        /// Check if Money/Date (from Clipboard) is by INI setting and Conditions Ok - Sets a valid Static Return Value.
        /// </summary>
        /// <returns>True - Money/Date (from Clipboard) ON / False - OFF</returns>
        private static bool  bIsModeEn_FillMoneyDate_CB() {
            // Decides clipboard money/date mode from three inputs that must all agree: the INI
            // value must be exactly 1, the scanner type must fit the calling event, and the active
            // program's window type must be "Cheque".
            bool bRetVal, bIsInnerModeEn = false;
            string strDbg;

            try {
                strDbg = "Start.";
                DebugView.Write(DebugView.MsgTypes.InfoEx,  DebugView.MsgSubTypes.None, "ChequeDetailsFormTools" , "bIsModeEn_FillMoneyDate_CB" , strDbg);

				bRetVal             = false;
                bIsInnerModeEn      = false;


                // ***********************
                // ***********************
                lock (m_lockGenAccess) {
                    // Reset first, so if an exception occurs later in this method the mode stays
                    // off and no clipboard content is marked as used for this cheque.
                    m_Status_FillMoneyDate_CB_bModeEn = false;
                    m_Status_FillMoneyDate_CB_bDone   = false;
                } // EOF lock
                // ***********************
                // ***********************
                //


                int                         l_iCBMoneyDateDecode;
                PRIRENIX.VX.API.clsVXApi.BridgeThread   l_eCallingEvent = VX.API.clsVXApi.BridgeThread.WMPAR_SORTER_DISCONNECTED;
                KbdPrgWinAppearTypes        l_eWndType;
                ScannerTypes                l_eScannerType;

                // ***********************
                // ***********************
                // ***********************
                // ***********************
                lock (m_lockGenAccess) {
                    // Shared values are copied under this class's lock, then the scanner type
                    // under FileConfig's lock. The two locks are never held together, and the
                    // checks below work on stable local copies.
                    l_iCBMoneyDateDecode= m_iCBMoneyDateDecode;
                    l_eCallingEvent     = m_eCallingEvent;
                    l_eWndType          = m_sActiveOprPrg.eWndType; 
                } // EOF lock
                //
                lock (FileConfig.lockGenAccess) {
                    l_eScannerType      = FileConfig.cfg.val.General.eScannerType;
                } // EOF lock
                //
                // ***********************
                // ***********************
                // ***********************
                // ***********************
                //

                strDbg = "Get Input-Vars: ([INI]MoneyDate[CB]-ModeEn Val = " + l_iCBMoneyDateDecode.ToString("N0") + "), ";
                strDbg+= "(Calling-Event = \"" + l_eCallingEvent.ToString() + "\"), ";
                strDbg+= "([Prg]WndType = \"" + l_eWndType.ToString() + "\"), ";
                strDbg+= "(ScannerType = \"" + l_eScannerType.ToString() + "\").";
                DebugView.Write(DebugView.MsgTypes.InfoEx,      DebugView.MsgSubTypes.None, "ChequeDetailsFormTools" , "bIsModeEn_FillMoneyDate_CB" , strDbg);



                // General Device Availability Check:
                switch (l_eCallingEvent) {
                // Each event is paired with one scanner type, compared by enum name. A
                // set-item-output event counts only with "Esselte", and a document-completed event
                // only with "Olivetti_I". Any other event, including the reset value, disables the
                // mode.
                case VX.API.clsVXApi.BridgeThread.WMPAR_SORTER_SET_ITEM_OUTPUT:
                    bIsInnerModeEn = (l_eScannerType.ToString() == "Esselte") ? true : false;
                    break;
                case VX.API.clsVXApi.BridgeThread.WMPAR_DOC_COMPLETED:
                    bIsInnerModeEn = (l_eScannerType.ToString() == "Olivetti_I") ? true : false;
                    break;
                default:
                    bIsInnerModeEn = false;
                    break;
                }
                strDbg = "Device-Type " + (bIsInnerModeEn ? "OK - " : "Mismatch...") + "(\"" + l_eScannerType.ToString() + "\" / " + l_eCallingEvent.ToString() + ").";
                DebugView.Write(bIsInnerModeEn ? DebugView.MsgTypes.InfoEx : DebugView.MsgTypes.Info, DebugView.MsgSubTypes.None,
                    "ChequeDetailsFormTools" , "bIsModeEn_FillMoneyDate_CB" , strDbg);


                // Example: INI 1, WMPAR_DOC_COMPLETED, scanner Olivetti_I and window Cheque give
                // true. Changing the INI value to 2, or the window type to anything other than
                // Cheque, gives false, since only equality with 1 counts.
                bRetVal =   ( (l_iCBMoneyDateDecode == 1) && bIsInnerModeEn &&
                              (l_eWndType.ToString() == "Cheque") 
                            ) ? true : false;

                strDbg = "Clipboard Money/Date Decode Mode " + (bRetVal ? "ON - " : "OFF...") + "(";
                strDbg+= "[INI]CBMoneyDateDecode " + ((l_iCBMoneyDateDecode == 1) ? "ON" : "OFF") + "[Val=" + l_iCBMoneyDateDecode.ToString("N0") + "], ";
                strDbg+= "Device-Type " + (bIsInnerModeEn ? "OK" : "Mismatch") + ", ";
                strDbg+= "Prg-WndType=" + l_eWndType.ToString() + ").";
                DebugView.Write(DebugView.MsgTypes.InfoEx,      DebugView.MsgSubTypes.None, "ChequeDetailsFormTools" , "bIsModeEn_FillMoneyDate_CB" , strDbg);


                // ***********************
                // ***********************
                lock (m_lockGenAccess) {
                    // Published so that bSetVals_MoneyDate_CB, when called with
                    // bPerformModeEnCheck false, can use this decision without rechecking.
                    m_Status_FillMoneyDate_CB_bModeEn = bRetVal;
                } // EOF lock
                // ***********************
                // ***********************


                strDbg = "End (Mode[CB]-" + (bRetVal ? "ON" : "OFF") + ").";
                DebugView.Write(DebugView.MsgTypes.Info, DebugView.MsgSubTypes.None, "ChequeDetailsFormTools" , "bIsModeEn_FillMoneyDate_CB" , strDbg);
                return bRetVal;


            }
            catch (Exception exp11) {
                string strMsg = "Fatal Error..." + exp11.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "ChequeDetailsFormTools" , "bIsModeEn_FillMoneyDate_CB" , strMsg);				
                // On exception the caller gets false. If the exception came before the result was
                // published, the stored mode keeps the off value from the reset above.
                return false;
            }
        }// END of *.bIsModeEn_FillMoneyDate_CB
        //
        //

        /// <summary>
        /// Check if Money/Date (from Pre-Cheque) is by Conditions Ok - Sets a valid Static Return Value.
        /// </summary>
        /// <returns>True - Money/Date (from Pre-Cheque) ON / False - OFF</returns>
        private static bool  bIsModeEn_FillMoneyDate_PreChq() {
            bool bRetVal;
            string strDbg;

            try {
                strDbg = "Start.";
                DebugView.Write(DebugView.MsgTypes.InfoEx,  DebugView.MsgSubTypes.None, "ChequeDetailsFormTools" , "bIsModeEn_FillMoneyDate_PreChq" , strDbg);

				// Enables the pre-cheque source only for a CMC7 codeline, a date field configured
				// as Auto and a "Cheque" window type. An OCR-Line cheque never qualifies, since
				// its codeline fields are left empty.
				bRetVal             = false;


                // ***********************
                // ***********************
                lock (m_lockGenAccess) {
                    // Same reset-first pattern as the clipboard check: both pre-cheque flags are
                    // cleared before the new decision is made.
                    m_Status_FillMoneyDate_PreChq_bModeEn = false;
                    m_Status_FillMoneyDate_PreChq_bDone   = false;
                } // EOF lock
                // ***********************
                // ***********************
                //


                bool                    l_CodelineType_bCMC7;
                GUIDateFieldInitTypes   l_eDateFieldInitTyp;
                KbdPrgWinAppearTypes    l_eWndType;



                // ***********************
                // ***********************
                // ***********************
                // ***********************
                lock (m_lockGenAccess) {
                    // Codeline type and window type are copied under this class's lock, the
                    // date-field init type under FileConfig's lock.
                    l_CodelineType_bCMC7 = m_CodelineType_bCMC7;
                    l_eWndType = m_sActiveOprPrg.eWndType; 
                } // EOF lock
                //
                lock (FileConfig.lockGenAccess) {
                    l_eDateFieldInitTyp = FileConfig.cfg.val.gui.eDateFieldInitTyp;
                } // EOF lock
                //
                // ***********************
                // ***********************
                // ***********************
                // ***********************
                //

                strDbg = "Get Input-Vars: (Codeline-Type = " + (l_CodelineType_bCMC7 ? "CMC7" : "OCR-Line") + "), ";
                strDbg+= "(Date-Field Init-Type = \"" + l_eDateFieldInitTyp.ToString() + "\"), ";
                strDbg+= "(WndType = \"" + l_eWndType.ToString() + "\").";
                DebugView.Write(DebugView.MsgTypes.InfoEx,      DebugView.MsgSubTypes.None, "ChequeDetailsFormTools" , "bIsModeEn_FillMoneyDate_PreChq" , strDbg);


                // Example: CMC7 with Auto and Cheque gives true. The same cheque with a Blank
                // date-field type gives false, even though bSetVals_FieldsContent also starts a
                // Blank date as empty.
                bRetVal =   (l_CodelineType_bCMC7 &&
                    (l_eDateFieldInitTyp == GUIDateFieldInitTypes.Auto) &&
                            (l_eWndType.ToString() == "Cheque") )
                            ? true : false;

                strDbg = "Pre-Cheque Money/Date Decode Mode " + (bRetVal ? "ON - " : "OFF...") + "(";
                strDbg+= "CodelineType=" + (l_CodelineType_bCMC7 ? "CMC7" : "OCR-Line") + ", ";
                strDbg+= "DateField-Type=" + l_eDateFieldInitTyp.ToString() + ", ";
                strDbg+= "Prg-WndType=" + l_eWndType.ToString() + ").";
                DebugView.Write(DebugView.MsgTypes.InfoEx,      DebugView.MsgSubTypes.None, "ChequeDetailsFormTools" , "bIsModeEn_FillMoneyDate_PreChq" , strDbg);


                // ***********************
                // ***********************
                lock (m_lockGenAccess) {
                    // Stored for bSetVals_MoneyDate_PreChq, which combines this flag with the
                    // clipboard Done flag to decide whether it fills anything.
                    m_Status_FillMoneyDate_PreChq_bModeEn = bRetVal;
                } // EOF lock
                // ***********************
                // ***********************


                strDbg = "End (Mode[PreChq]-" + (bRetVal ? "ON" : "OFF") + ").";
                DebugView.Write(DebugView.MsgTypes.Info, DebugView.MsgSubTypes.None, "ChequeDetailsFormTools" , "bIsModeEn_FillMoneyDate_PreChq" , strDbg);
                return bRetVal;


            }
            catch (Exception exp11) {
                string strMsg = "Fatal Error..." + exp11.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "ChequeDetailsFormTools" , "bIsModeEn_FillMoneyDate_PreChq" , strMsg);				
                return false;
            }
        }// END of *.bIsModeEn_FillMoneyDate_PreChq
        //
        //
        // ******************************
        // ******************************
        //





        // ***********************************
        // ***********************************
        //    Input Field Setting Methods
        // ***********************************
        // ***********************************

        /// <summary>
        /// Sets the Cheque Parameters in the Form-Class.
        /// </summary>
        /// <param name="dwDocNo">Current Document-No.</param>
        /// <returns>True on Success</returns>
        private static bool  bSetVals_FieldsContent( uint dwDocNo ) {
            // Fills the codeline fields, the default amount and date, the account-check timeout
            // and the four option slots for one document. The codeline text must already be in the
            // form before bSetVals_MoneyDate_PreChq runs, because that step matches against it.
            bool				bRetVal = true;
            string				strBankNo="", strBranchNo = "", strActionCode = "", strAccount="", strChequeNo="";
            string              strDbg;
            // One buffer is passed to every bGetCodeline call, and its text is read right after
            // each call that reports success.
            StringBuilder		sbFieldContent = new StringBuilder();



            try {
                strDbg = "Start(DocNo=" + dwDocNo.ToString() + ").";
                DebugView.Write(DebugView.MsgTypes.InfoEx,  DebugView.MsgSubTypes.None, "ChequeDetailsFormTools" , "bSetVals_FieldsContent" , strDbg);



                // ***********************
                // ***********************
                bool                    l_CodelineType_bCMC7;
                int                     l_iIsAccountOKTimeoutMs;
                GUIDateFieldInitTypes   l_eDateFieldInitTyp;
                lock (m_lockGenAccess) {
                    // Codeline type and timeout are copied under this class's lock and the
                    // date-field type under FileConfig's lock, so neither lock is held while the
                    // document store is read.
                    l_CodelineType_bCMC7    = m_CodelineType_bCMC7;
                    l_iIsAccountOKTimeoutMs = m_iIsAccountOKTimeoutMs;
                } // EOF lock
                lock (FileConfig.lockGenAccess) {
                    l_eDateFieldInitTyp     = FileConfig.cfg.val.gui.eDateFieldInitTyp;
                } // EOF lock
                // ***********************
                // ***********************

                strDbg = "Get Input-Vars: (Codeline-Type = " + (l_CodelineType_bCMC7 ? "CMC7" : "OCR-Line") + "), ";
                strDbg+= "(AccountCheck[BOI] Timeout = " + l_iIsAccountOKTimeoutMs.ToString("N0") + " mSec), ";
                strDbg+= "(Date-Field Init-Type = \"" + l_eDateFieldInitTyp.ToString() + "\").";
                DebugView.Write(DebugView.MsgTypes.InfoEx,      DebugView.MsgSubTypes.None, "ChequeDetailsFormTools" , "bSetVals_FieldsContent" , strDbg);

                // *******************
                // *******************
                if (l_CodelineType_bCMC7) {

                // All five codeline reads happen within one hold of the document store's lock, so
                // no other holder of that lock runs between them. Each call passes false first and
                // a limit of 1023 characters.
                lock (VX.Docs.DataHandler.sclsVXData_Docs.m_lockGenAccess) {
                    // Each read keeps the buffer text only when bGetCodeline reports success. A
                    // failed read gives an empty string for that field and does not stop the
                    // method or change its return value.
                    strBankNo       =   VX.Docs.DataHandler.sclsVXData_Docs.bGetCodeline(false, dwDocNo,
                                            VX.Docs.DataHandler.sclsVXData_Docs.CodelineFieldTypes.BankNo,
                                            sbFieldContent, 1023) && sbFieldContent  != null ? sbFieldContent.ToString() : "";

                    strBranchNo     =   VX.Docs.DataHandler.sclsVXData_Docs.bGetCodeline(false, dwDocNo,
                                            VX.Docs.DataHandler.sclsVXData_Docs.CodelineFieldTypes.BranchNo_Short,
                                            sbFieldContent, 1023) && sbFieldContent  != null ? sbFieldContent.ToString() : "";

                    strActionCode   =   VX.Docs.DataHandler.sclsVXData_Docs.bGetCodeline(false, dwDocNo,
                                            VX.Docs.DataHandler.sclsVXData_Docs.CodelineFieldTypes.ActionCode,
                                            sbFieldContent, 1023) && sbFieldContent  != null ? sbFieldContent.ToString() : "";

                    strAccount      =   VX.Docs.DataHandler.sclsVXData_Docs.bGetCodeline(false, dwDocNo,
                                            VX.Docs.DataHandler.sclsVXData_Docs.CodelineFieldTypes.AccountNo,
                                            sbFieldContent, 1023) && sbFieldContent  != null ? sbFieldContent.ToString() : "";

                    strChequeNo     =   VX.Docs.DataHandler.sclsVXData_Docs.bGetCodeline(false, dwDocNo,
                                            VX.Docs.DataHandler.sclsVXData_Docs.CodelineFieldTypes.ChequeNo,
                                            sbFieldContent, 1023) && sbFieldContent  != null ? sbFieldContent.ToString() : "";
                } // EOF lock

                } // EOF bCMC7
                else {

                // OCR-Line cheques get no codeline parsing, so all five fields are empty and the
                // pre-cheque match has nothing to compare.
                strBankNo       = "";
                strBranchNo     = "";
                strActionCode   = "";
                strAccount      = "";
                strChequeNo     = "";
                } // EOF NOT bCMC7
                // *******************
                // *******************
                //

                frmChequeDetails.strBankNo      = strBankNo;
                frmChequeDetails.strBranchNo    = strBranchNo;
                frmChequeDetails.strActionCode  = strActionCode;
                frmChequeDetails.strAccount     = strAccount;
                frmChequeDetails.strChequeNo    = strChequeNo;

                // The amount is reset to empty for each cheque; only the clipboard or pre-cheque
                // step can fill it afterwards.
                frmChequeDetails.strAmount      = "";
                frmChequeDetails.dtmPaymentDate = DateTime.Now;
                // Blank and Auto both start the date as blank; Auto differs only in allowing the
                // pre-cheque step to fill it. Any other init type shows the current time set on
                // the line above.
                frmChequeDetails.bPaymentDateInitBlank = (l_eDateFieldInitTyp == GUIDateFieldInitTypes.Blank || l_eDateFieldInitTyp == GUIDateFieldInitTypes.Auto) ? true : false;
                // The timeout stored by bSetVals_Init_INI reaches the form here.
                frmChequeDetails.IsAccountOK_iTimeoutMs = l_iIsAccountOKTimeoutMs;

                strDbg = "frmChequeDetails(Basic[" + (l_CodelineType_bCMC7 ? "CMC7" : "OCR-Line") + "]): ";
                strDbg+= "BankNo=" + (string.IsNullOrWhiteSpace(strBankNo) ? "Empty" : "\"" + strBankNo + "\"");
                strDbg+= ", BranchNo=" + (string.IsNullOrWhiteSpace(strBranchNo) ? "Empty" : "\"" + strBranchNo + "\"");
                strDbg+= ", OprCode=" + (string.IsNullOrWhiteSpace(strActionCode) ? "Empty" : "\"" + strActionCode + "\"");
                strDbg+= ", AccountNo=" + (string.IsNullOrWhiteSpace(strAccount) ? "Empty" : "\"" + strAccount + "\"");
                strDbg+= ", ChequeNo=" + (string.IsNullOrWhiteSpace(strChequeNo) ? "Empty" : "\"" + strChequeNo + "\"");
                strDbg+= ", PaymentDateInitBlank " + (frmChequeDetails.bPaymentDateInitBlank ? "ON" : "OFF");
                strDbg+= ", IsAccountOK-TO = " + frmChequeDetails.IsAccountOK_iTimeoutMs.ToString("N0") + " mSec.";
                DebugView.Write(DebugView.MsgTypes.InfoEx,      DebugView.MsgSubTypes.None, "ChequeDetailsFormTools" , "bSetVals_FieldsContent" , strDbg);


                // ****************
                // ****************
                frmChequeDetails.OptFieldTyp eEmpty = new frmChequeDetails.OptFieldTyp(0);
                frmChequeDetails.eOptField1     = eEmpty;
                frmChequeDetails.eOptField2     = eEmpty;
                frmChequeDetails.eOptField3     = eEmpty;
                frmChequeDetails.eOptField4     = eEmpty;

                int iOptField = 0;
                // Configured option fields are taken in the dictionary's enumeration order, and
                // the first four fill slots 1 to 4.
                List<OptionField>   lstOptField = FileConfig.cfg.val.gui.OptionFields.Values.ToList();
                if (lstOptField != null) {
                    foreach (OptionField sOptField in lstOptField) {
                        // A new value is built for each configured field. It is enabled, and it
                        // takes its mandatory and read-only flags, its label and its pre-text from
                        // the configuration entry.
                        eEmpty = new frmChequeDetails.OptFieldTyp(0);
                        eEmpty.bEn = true;
                        eEmpty.bMandatory = sOptField.bMandatory;
                        eEmpty.strLabel = sOptField.strID;
						// strText is the text frmChequeDetails.CmbOpr_strGetText returns for the
						// pre-text, while strTextItems keeps the pre-text exactly as configured.
						eEmpty.strText = frmChequeDetails.CmbOpr_strGetText(sOptField.strPreText);
						eEmpty.strTextItems = sOptField.strPreText;
                        eEmpty.bReadOnly = sOptField.bReadOnly;

                        // iOptField picks the slot: 0 goes to eOptField1, 1 to eOptField2, 2 to
                        // eOptField3 and 3 to eOptField4.
                        switch (iOptField) {
                        case 0:
                            frmChequeDetails.eOptField1 = eEmpty;
                            break;
                        case 1:
                            frmChequeDetails.eOptField2 = eEmpty;
                            break;
                        case 2:
                            frmChequeDetails.eOptField3 = eEmpty;
                            break;
                        case 3:
                            frmChequeDetails.eOptField4 = eEmpty;
                            break;
                        } // EOF switch

                        iOptField++;
                        // Stops after the fourth slot. With six configured fields, fields five and
                        // six are ignored; with two, slots 3 and 4 keep the empty value.
                        if (iOptField > 3) {
                            break;
                        }
                    } // EOF for each
                } // EOF enter if list is not null
                // ****************
                // ****************

                strDbg = "frmChequeDetails(OptFields): ";
                strDbg+= "[1]:" + frmChequeDetails.eOptField1.ToString() + ", ";
                strDbg+= "[2]:" + frmChequeDetails.eOptField2.ToString() + ", ";
                strDbg+= "[3]:" + frmChequeDetails.eOptField3.ToString() + ", ";
                strDbg+= "[4]:" + frmChequeDetails.eOptField4.ToString() + ".";
                DebugView.Write(DebugView.MsgTypes.InfoEx,      DebugView.MsgSubTypes.None, "ChequeDetailsFormTools" , "bSetVals_FieldsContent" , strDbg);



                strDbg = "End (" + (bRetVal ? "OK)." : "Failure)...");
                DebugView.Write(bRetVal ? DebugView.MsgTypes.Info : DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "ChequeDetailsFormTools" , "bSetVals_FieldsContent" , strDbg);
                return bRetVal;
            }
            catch (Exception exp11) {
                string strMsg = "Fatal Error..." + exp11.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "ChequeDetailsFormTools" , "bSetVals_FieldsContent" , strMsg);				
                return false;
            }
        }// END of *.bSetVals_FieldsContent





        /// <summary>
        /// Sets the Cheque Parameters (Money/Date) in the Form-Class.
        /// </summary>
        /// <param name="bPerformModeEnCheck">True - No Value is set in <see cref="bIsModeEn_FillMoneyDate_CB"/>Check if is By Config and HW is Ok; False - Use Function-Var: <see cref="m_Status_FillMoneyDate_CB_bModeEn"/>.</param>
        /// <returns>True on Success</returns>
        private static bool  bSetVals_MoneyDate_CB(bool bPerformModeEnCheck) {
            // Reads amount and date from the clipboard when the clipboard mode is on. The mode
            // comes either from a fresh bIsModeEn_FillMoneyDate_CB call or, with
            // bPerformModeEnCheck false, from the flag stored by an earlier check.
            bool bRetVal = true, bIsInnerActionDone = true, bIsCBDone = false, bInnerModeEn = true;
            string              strCBMoney, strCBDate, strDbg;
            DateTime			dtmDate     =   DateTime.Now;


            try {           
                strDbg = "Start(Check " + (bPerformModeEnCheck ? "ON" : "OFF") + ").";
                DebugView.Write(DebugView.MsgTypes.InfoEx,  DebugView.MsgSubTypes.None, "ChequeDetailsFormTools" , "bSetVals_MoneyDate_CB" , strDbg);



                // ***********************
                // ***********************
                // ***********************
                // ***********************
                if (bPerformModeEnCheck) {
                    // The return value is not needed here, because the check publishes its
                    // decision in m_Status_FillMoneyDate_CB_bModeEn, which is read below.
                    bIsModeEn_FillMoneyDate_CB();

                strDbg = "ModeEn-Check was done...";
                DebugView.Write(DebugView.MsgTypes.InfoEx,  DebugView.MsgSubTypes.None, "ChequeDetailsFormTools" , "bSetVals_MoneyDate_CB" , strDbg);
                }
                // ****************
                // ****************
                //


                // ****************
                // ****************
                lock (m_lockGenAccess) {
                    // Mode-off is logged at error level, but the method still returns true and
                    // leaves the form untouched.
                    bInnerModeEn = m_Status_FillMoneyDate_CB_bModeEn;
                } // EOF lock
                strDbg = "Mode(CB)-" + (bInnerModeEn ? "ON." : "OFF...");
                DebugView.Write(bInnerModeEn ? DebugView.MsgTypes.InfoEx : DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "ChequeDetailsFormTools" , "bSetVals_MoneyDate_CB" , strDbg);





                if (bInnerModeEn) {
                strCBMoney  = "";
                strCBDate   = "";



                // ***********************
                // ***********************
                // ***********************
                // ***********************
                lock (CB_MoneyDateH.sclsCBMoneyDateH.lockGenAccess) {
                    // The first attempt decodes whatever is already on the clipboard without
                    // sending Ctrl-C, under the clipboard helper's lock.
                    bIsInnerActionDone = CB_MoneyDateH.sclsCBMoneyDateH.Wrp_bGetCBAndDecodeMoneyDate(false /* Too fast at this time! */, false, ref strCBMoney, ref strCBDate);
                } // EOF lock
                // ***********************
                // ***********************
                //

                strDbg = "Clipboard Money/Date Decode (No Ctrl-C) " + (bIsInnerActionDone ? "OK - " : "Failure...") + "(CBMoney=\"" + strCBMoney + "\", CBDate=\"" + strCBDate + "\")";
                DebugView.Write(bIsInnerActionDone ? DebugView.MsgTypes.InfoEx : DebugView.MsgTypes.Error, DebugView.MsgSubTypes.Event, "ChequeDetailsFormTools" , "bSetVals_MoneyDate_CB" , strDbg);


                // ***********************
                // ***********************
                // ***********************
                // ***********************
                if (!bIsInnerActionDone) {
                    // The second attempt passes true, which the log text describes as decoding
                    // with Ctrl-C. It runs only when the first attempt failed.
                    bIsInnerActionDone = CB_MoneyDateH.sclsCBMoneyDateH.Wrp_bGetCBAndDecodeMoneyDate(true, false, ref strCBMoney, ref strCBDate);

                strDbg = "Clipboard Money/Date Decode (With Ctrl-C) " + (bIsInnerActionDone ? "OK - " : "Failure...") + "(CBMoney=\"" + strCBMoney + "\", CBDate=\"" + strCBDate + "\")";
                DebugView.Write(bIsInnerActionDone ? DebugView.MsgTypes.InfoEx : DebugView.MsgTypes.Error, DebugView.MsgSubTypes.Event, "ChequeDetailsFormTools" , "bSetVals_MoneyDate_CB" , strDbg);
                } // EOF IF NOT OK
                // ***********************
                // ***********************
                //
                bIsCBDone = bIsInnerActionDone;



                // *******************
                // *******************
                if (bIsInnerActionDone) {

                // The clipboard is emptied once its content has been decoded, so a later decode
                // for the next cheque cannot pick up the same text without a new copy.
                System.Windows.Forms.Clipboard.Clear();

                dtmDate = DateTime.Now;

                // The date must match dd/MM/yyyy exactly under the invariant culture: two-digit
                // day and month and a four-digit year separated by slashes. A single-digit day
                // without its leading zero fails.
                bIsInnerActionDone = DateTime.TryParseExact(strCBDate, "dd/MM/yyyy",
                    System.Globalization.CultureInfo.InvariantCulture,
                    System.Globalization.DateTimeStyles.None, out dtmDate);

                // After a failed parse, dtmDate holds DateTime.MinValue, which is what this log
                // line then shows.
                strDbg = "Date Conversion " + (bIsInnerActionDone ? "OK - " : "Failure...") + "\"" + strCBDate + "\" to " + dtmDate.ToString("dd/MM/yyyy") + ".";
                DebugView.Write(bIsInnerActionDone ? DebugView.MsgTypes.InfoEx : DebugView.MsgTypes.Info, DebugView.MsgSubTypes.None, "ChequeDetailsFormTools" , "bSetVals_MoneyDate_CB" , strDbg);


                // Only a parsed date clears the blank flag. On failure the form keeps the date and
                // blank flag set by bSetVals_FieldsContent.
                if (bIsInnerActionDone) {
                    frmChequeDetails.bPaymentDateInitBlank = false;
                    frmChequeDetails.dtmPaymentDate = dtmDate;
                } // EOF Set

                // The amount is taken whenever the clipboard decode succeeded, even if the date
                // failed to parse, and it is passed on as the decoded text.
                frmChequeDetails.strAmount      = strCBMoney;

                strDbg = "frmChequeDetails(CBMoneyDate[" + (bIsCBDone ? "Set" : "Skipped") + "]: ";
                strDbg+= "Money=\"" + frmChequeDetails.strAmount + "\", Date=\"" + frmChequeDetails.dtmPaymentDate.ToString("dd/MM/yyyy") + "\".";
                DebugView.Write(DebugView.MsgTypes.InfoEx,      DebugView.MsgSubTypes.None, "ChequeDetailsFormTools" , "bSetVals_MoneyDate_CB" , strDbg);
                } // EOF Done OK (Vars)
                // *******************
                // *******************
                } // EOF Clipboard Mode

                
                // *******************
                // *******************
                if (bInnerModeEn && bRetVal) {
                    lock (m_lockGenAccess) {
                        m_Status_FillMoneyDate_CB_bDone = bIsCBDone;
                    } // EOF lock
                } // EOF Fill Done

                strDbg = "End (" + (bRetVal ? "OK) - \"Done\"=" + bIsCBDone.ToString() + "." : "Failure)...");
                DebugView.Write(bRetVal ? DebugView.MsgTypes.Info : DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "ChequeDetailsFormTools" , "bSetVals_MoneyDate_CB" , strDbg);
                return bRetVal;
            }
            catch (Exception exp11) {
                string strMsg = "Fatal Error..." + exp11.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "ChequeDetailsFormTools" , "bSetVals_MoneyDate_CB" , strMsg);				
                return false;
            }
        }// END of *.bSetVals_MoneyDate_CB
        //
        //

        /// <summary>
        /// Sets the Cheque Parameters (Money/Date) in the Form-Class.
        /// </summary>
        /// <param name="bPerformModeEnCheck">True - No Value is set in <see cref="bIsModeEn_FillMoneyDate_PreChq"/>Check if is By Config and HW is Ok; False - Use Function-Var: <see cref="m_Status_FillMoneyDate_PreChq_bModeEn"/>.</param>
        /// <returns>True on Success</returns>
        private static bool  bSetVals_MoneyDate_PreChq(bool bPerformModeEnCheck) {
            // Fills amount and date from pre-cheque data when the current cheque follows one known
            // to PreCheque. The clipboard source takes priority over this one.
            bool bRetVal = true, bIsInnerActionDone = true, bIsPreChqDone = false;
            bool bInnerModeEn = true, bMode_CB_bModeEn = false, bMode_CB_bDone = false, bMode_PreChq_bModeEn = false;
            string strDbg;


            try {           
                strDbg = "Start(Check " + (bPerformModeEnCheck ? "ON" : "OFF") + ").";
                DebugView.Write(DebugView.MsgTypes.InfoEx,  DebugView.MsgSubTypes.None, "ChequeDetailsFormTools" , "bSetVals_MoneyDate_PreChq" , strDbg);



                // ***********************
                // ***********************
                // ***********************
                // ***********************
                if (bPerformModeEnCheck) {
                    // With the check on, the clipboard check runs too and resets the clipboard
                    // Done flag to false. The gate below then depends on the pre-cheque mode
                    // alone.
                    bIsModeEn_FillMoneyDate_CB();
                    bIsModeEn_FillMoneyDate_PreChq();

                strDbg = "ModeEn-Check was done...";
                DebugView.Write(DebugView.MsgTypes.InfoEx,  DebugView.MsgSubTypes.None, "ChequeDetailsFormTools" , "bSetVals_MoneyDate_PreChq" , strDbg);
                }
                // ****************
                // ****************
                //


                // ****************
                // ****************
                lock (m_lockGenAccess) {
                    bMode_CB_bModeEn      = m_Status_FillMoneyDate_CB_bModeEn;                    
                    bMode_CB_bDone        = m_Status_FillMoneyDate_CB_bDone;
                    bMode_PreChq_bModeEn  = m_Status_FillMoneyDate_PreChq_bModeEn;
                } // EOF lock
                // Gate: pre-cheque mode on and no clipboard content used. If clipboard Done is
                // true, the fill is off whatever the pre-cheque mode. If clipboard Done is false
                // and pre-cheque mode is on, the fill is on. The clipboard ModeEn value is only
                // logged.
                bInnerModeEn = (!bMode_CB_bDone && bMode_PreChq_bModeEn) ? true : false;
                strDbg = "Mode-Check " + (bInnerModeEn ? "ON - " : "OFF...");
                strDbg+= "(CB-Mode " + (bMode_CB_bModeEn ? "ON" : "OFF") + "[" + (bMode_CB_bDone ? "HasContent" : "Empty");
                strDbg+= "], PreChq[Only]-Mode " + (bMode_PreChq_bModeEn ? "ON" : "OFF") + ").";
                DebugView.Write(bInnerModeEn ? DebugView.MsgTypes.InfoEx : DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "ChequeDetailsFormTools" , "bSetVals_MoneyDate_PreChq" , strDbg);




                if (bInnerModeEn) {
                // *******************
                // *******************
                bIsInnerActionDone = PreCheque.ChqProps_bIsNext(frmChequeDetails.strBankNo, frmChequeDetails.strBranchNo, frmChequeDetails.strActionCode, frmChequeDetails.strAccount, frmChequeDetails.strChequeNo);
                // On a match the form takes PreCheque's next payment date and amount, and the date
                // is no longer blank. Without a match the form keeps the values from the earlier
                // steps.
                if (bIsInnerActionDone) {
                    frmChequeDetails.bPaymentDateInitBlank = false;
                    frmChequeDetails.dtmPaymentDate = PreCheque.dtmPaymentDate_Next;
                    frmChequeDetails.strAmount = PreCheque.strAmount;
                }
                bIsPreChqDone = bIsInnerActionDone;
                // *******************
                // *******************


                strDbg = "[Succesive-Cheque Test]: Current Cheque is " + (bIsInnerActionDone ? "Successive - " : "Independent...");
                strDbg = strDbg + "([BankNo]:\"" + frmChequeDetails.strBankNo;
                strDbg = strDbg + "\", [BranchNo]:\"" + frmChequeDetails.strBranchNo;
                strDbg = strDbg + "\", [OprCode]:\"" + frmChequeDetails.strActionCode;
                strDbg = strDbg + "\", [Account]:\"" + frmChequeDetails.strAccount;
                strDbg = strDbg + "\", [ChequeNo]:\"" + frmChequeDetails.strChequeNo;
                strDbg+= "\", [PayDate]:\"";
                // Formatting is guarded on its own, so a failure here only replaces the date in
                // the log with a placeholder.
                try { strDbg+= frmChequeDetails.dtmPaymentDate.ToString("dd/MM/yyyy"); } catch { strDbg+= "--/--/----"; }
                strDbg+= "\", [Amount]:\"" + frmChequeDetails.strAmount + "\").";
                DebugView.Write(bIsInnerActionDone ? DebugView.MsgTypes.InfoEx : DebugView.MsgTypes.Info, DebugView.MsgSubTypes.None, "ChequeDetailsFormTools" , "bSetVals_MoneyDate_PreChq" , strDbg);
                } // EOF PreCheque-Mode ON
                // ****************
                // ****************


                // *******************
                // *******************
                if (bInnerModeEn && bRetVal ) {
                    // Written only when the mode was on; otherwise the Done flag keeps the false
                    // set by the last mode check.
                    lock (m_lockGenAccess) {
                        m_Status_FillMoneyDate_PreChq_bDone = bIsPreChqDone;
                    } // EOF lock
                } // EOF Fill Done

                strDbg = "End (" + (bRetVal ? "OK) - \"Done\"=" + bIsPreChqDone.ToString() + "." : "Failure)...");
                DebugView.Write(bRetVal ? DebugView.MsgTypes.Info : DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "ChequeDetailsFormTools" , "bSetVals_MoneyDate_PreChq" , strDbg);
                return bRetVal;
            }
            catch (Exception exp11) {
                string strMsg = "Fatal Error..." + exp11.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "ChequeDetailsFormTools" , "bSetVals_MoneyDate_PreChq" , strMsg);				
                return false;
            }
        }// END of *.bSetVals_MoneyDate_PreChq
        //
        //
        //

        /// <summary>
        /// Sets the Cheque Parameters (Flags...) in the Form-Class.
        /// </summary>
        private static bool  bSetVals_Flags( uint dwDocNo ){
            // Derives the image and fill-cheque flags from the calling event, the CFL marker, the
            // scanner type and the active program. It then writes them, the doc-check type and
            // fixed dialog settings into the form.
            bool bRetVal = true;
            bool bRetVal_FRImgs_bIsFullSizeSnippet = false, bRetVal_FRImgs_bSwapped = false, bRetVal_CMFillChequeCmd_bActivate = false;
            bool bCfl_bIsCFL;
            PRIRENIX.VX.API.clsVXApi.BridgeThread  eCallingEvent         = VX.API.clsVXApi.BridgeThread.WMPAR_SORTER_DISCONNECTED;
            // Local defaults match the InitVars values and are overwritten by the snapshot below.
            int                 iFormTopMostMethode     = 1;
            ScannerTypes        eScannerType;
            //
            KbdPrgWinAppearTypes    eWndType;
            KbdPrgPrintTypes        ePrintType;
            DocCheckEnTypes         eDocCheck;
            string				    strDbg;


            try  {
                strDbg = "Start(DocNo=" + dwDocNo.ToString() + ").";
                DebugView.Write(DebugView.MsgTypes.InfoEx,  DebugView.MsgSubTypes.None, "ChequeDetailsFormTools" , "bSetVals_Flags" , strDbg);



                // ***********************
                // ***********************
                // ***********************
                // ***********************
                lock (m_lockGenAccess) {
                    // Calling context and program settings are copied under this class's lock, the
                    // scanner type under FileConfig's lock.
                    eCallingEvent         = m_eCallingEvent;
                    iFormTopMostMethode     = m_iFormTopMostMethode;
                    bCfl_bIsCFL             = m_CallingEvent_bIsCFL;

                    eWndType                = m_sActiveOprPrg.eWndType;
                    ePrintType              = m_sActiveOprPrg.ePrintType;
                    eDocCheck               = m_sActiveOprPrg.eDocCheck;
                } // EOF lock
                //
                lock (FileConfig.lockGenAccess) {
                    eScannerType            = FileConfig.cfg.val.General.eScannerType;
                } // EOF lock
                // ***********************
                // ***********************
                // ***********************
                // ***********************
                //

                strDbg = "Get Input-Vars: (Calling-Event = \"" + eCallingEvent.ToString() + "\"[" + (bCfl_bIsCFL ? "CFL" : "Regular") + "]), ";
                strDbg+= "(Form TopMost-Methode = " + iFormTopMostMethode.ToString() + "), ";
                strDbg+= "(ScannerType = \"" + eScannerType.ToString() + "\"), ";
                strDbg+= "([Prg]WndType = \"" + eWndType.ToString() + "\"), ";
                strDbg+= "([Prg]PrinterType = \"" + ePrintType.ToString() + "\"), ";
                strDbg+= "([Prg]DocCheckType = \"" + eDocCheck.ToString() + "\").";
                DebugView.Write(DebugView.MsgTypes.InfoEx,      DebugView.MsgSubTypes.None, "ChequeDetailsFormTools" , "bSetVals_Flags" , strDbg);


                switch (eCallingEvent) {
                // Set-item-output event: snippets, swapped images and the fill-cheque command are
                // all on, whatever the scanner or program.
                case VX.API.clsVXApi.BridgeThread.WMPAR_SORTER_SET_ITEM_OUTPUT:
                    bRetVal_FRImgs_bIsFullSizeSnippet = true;
                    bRetVal_FRImgs_bSwapped = true;
                    bRetVal_CMFillChequeCmd_bActivate = true;
                    break;
                // Document-completed event: real images, with the swap state read from the
                // document store for this document number.
                case VX.API.clsVXApi.BridgeThread.WMPAR_DOC_COMPLETED:
                    bool bIsSwapped_Inner = false;
                    // **********************************
                    if (bCfl_bIsCFL ||
                        !VX.Docs.DataHandler.sclsVXData_Docs.bGetDocImgsSwappedFlag(false, dwDocNo, ref bIsSwapped_Inner)) {
                        bIsSwapped_Inner = false;
                    }

                    bRetVal_FRImgs_bSwapped = bIsSwapped_Inner;
                    bRetVal_FRImgs_bIsFullSizeSnippet = false;

                    // The fill-cheque command needs all three: scanner Olivetti_I, print type
                    // ChequeOnVertical or ChequeOnHorizontal, and window type Cheque. For example,
                    // Olivetti_I with ChequeOnHorizontal but a non-Cheque window leaves it off.
                    if (eScannerType.ToString() == "Olivetti_I" &&
                        (ePrintType.ToString() == "ChequeOnVertical" || ePrintType.ToString() == "ChequeOnHorizontal") &&
                        eWndType.ToString() == "Cheque") {
                        bRetVal_CMFillChequeCmd_bActivate = true;
                    }
                    else {
                        bRetVal_CMFillChequeCmd_bActivate = false;
                    }
                    // *********************************
                    break;
                default:
                    // Any other event makes the method return false with all three flags off. The
                    // form values below are still written, so the form gets the off state.
                    bRetVal = false;
                    bRetVal_FRImgs_bIsFullSizeSnippet = false;
                    bRetVal_FRImgs_bSwapped = false;
                    bRetVal_CMFillChequeCmd_bActivate = false;
                    break;
                } // EOF switch


                strDbg = "FRImgs[" + (bRetVal_FRImgs_bIsFullSizeSnippet ? "Snippets" : "Real") + "]/[" + (bRetVal ? "OK" : "Failure...") + "]: ";
                strDbg+= "Swap " + (bRetVal_FRImgs_bSwapped ? "ON" : "OFF") + ", ";
                strDbg+= "FillChq-Mode " + (bRetVal_CMFillChequeCmd_bActivate ? "ON" : "OFF") + " - (";
                strDbg+= "(ScannerType = \"" + eScannerType.ToString() + "\"), ";
                strDbg+= "([Prg]WndType = \"" + eWndType.ToString() + "\"), ";
                strDbg+= "([Prg]PrinterType = \"" + ePrintType.ToString() + "\"), ";
                strDbg+= "([Prg]PrinterType = \"" + eDocCheck.ToString() + "\").";
                DebugView.Write(DebugView.MsgTypes.InfoEx,      DebugView.MsgSubTypes.None, "ChequeDetailsFormTools" , "bSetVals_Flags" , strDbg);




                // Backup for future perform (Form Close):

                // *******************
                // *******************
                frmChequeDetails.FRimgs_bIsFullSizeSnippet  = bRetVal_FRImgs_bIsFullSizeSnippet;
                frmChequeDetails.FRimgs_bSwapped            = bRetVal_FRImgs_bSwapped;
                frmChequeDetails.CMFillChequeCmd_bActivate  = bRetVal_CMFillChequeCmd_bActivate;

                // The doc-check type comes straight from the active program, with no event-based
                // choice.
                frmChequeDetails.eDocCheck                  = eDocCheck;
                frmChequeDetails.DlgOprMode_eFieldsDispTyp  = frmChequeDetails.DlgOprMode_FieldDispTypes.Full;
                frmChequeDetails.DlgOprMode_eFieldsEditEn   = true;
                frmChequeDetails.DlgOprMode_PreMsgBox_bEn   = false;
                // DlgOprMode_iFormTopMostMethode is set only here, from the INI value;
                // InitVars_Form does not reset it.
                frmChequeDetails.DlgOprMode_iFormTopMostMethode = iFormTopMostMethode;


                strDbg = "frmChequeDetails(Flags): ";
                strDbg+= "F/Rimg " + (frmChequeDetails.FRimgs_bIsFullSizeSnippet ? "Snippets" : "FinalImgs");
                strDbg+= ", F/Rimg " + (frmChequeDetails.FRimgs_bSwapped ? "Swapped" : "Original");
                strDbg+= ", FillChqMode " + (frmChequeDetails.CMFillChequeCmd_bActivate ? "ON" : "OFF");
                strDbg+= ", DocCheck-Type=" + frmChequeDetails.eDocCheck.ToString();
                strDbg+= ", DispFields-Type=" + frmChequeDetails.DlgOprMode_eFieldsDispTyp.ToString();
                strDbg+= ", Fields-Edit " + (frmChequeDetails.DlgOprMode_eFieldsEditEn ? "ON" : "OFF");
                strDbg+= ", PreMsgBox " + (frmChequeDetails.DlgOprMode_PreMsgBox_bEn ? "ON" : "OFF");
                strDbg+= ", TopMost-Mthd = " + frmChequeDetails.DlgOprMode_iFormTopMostMethode.ToString("N0") + ".";
                DebugView.Write(DebugView.MsgTypes.InfoEx,      DebugView.MsgSubTypes.None, "ChequeDetailsFormTools" , "bSetVals_Flags" , strDbg);
                // *******************
                // *******************



                strDbg = "End (" + (bRetVal ? "OK)." : "Failure)...");
                DebugView.Write(bRetVal ? DebugView.MsgTypes.Info : DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "ChequeDetailsFormTools" , "bSetVals_Flags" , strDbg);
                return bRetVal;
            }
            catch (Exception exp11)  {
                string strMsg = "Fatal Error..." + exp11.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "ChequeDetailsFormTools" , "bSetVals_Flags" , strMsg);				
                return false;
            }
        } // END of *.bSetVals_Flags



        #region Clear...
        // *******************
        // *******************
        // *******************
        // ************************

        /// <summary>
        /// Clears (Resets), also the Form-Class equivalents, Can be globally and/or locally referenced.
        /// </summary>
        /// <param name="bFull">Full (ALL) or Partial (Only Class Members) Init</param>
        public static void Clear(bool bFull ){
            // Public entry to InitVars. False clears per-cheque state and re-arms bSetVals while
            // keeping the INI settings and calling context; true also restores all defaults.
            try {
                string strDbg = "Start(" + (bFull ? "Full" : "Partial") + ").";
                DebugView.Write(DebugView.MsgTypes.InfoEx,  DebugView.MsgSubTypes.None, "ChequeDetailsFormTools" , "Clear" , strDbg);
                InitVars(bFull);
                strDbg = "End.";
                DebugView.Write(DebugView.MsgTypes.Info, DebugView.MsgSubTypes.None, "ChequeDetailsFormTools" , "Clear" , strDbg);
            }
            catch (Exception exp11) {
                string strMsg = "Fatal Error..." + exp11.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "ChequeDetailsFormTools" , "Clear" , strMsg);				
            }
        } // END of *.Clear
        // ************************
        // *******************
        // *******************
        // *******************
        #endregion Clear...





        #region Surface-All...
        // *******************
        // *******************
        // *******************
        // ***********************
        //      Surface-Func
        // ***********************

        /// <summary>
        /// Initializes the Class Data, to be called first, before bSetVals
        /// </summary>
        /// <param name="l_iFormTopMostMethode">Form TopMost Methode, from INI-File - MS Responder/API Modified Call (1)</param>
        /// <param name="l_iCBMoneyDateDecode">Money/Date Decode from Clipboard, from INI-File - ON/OFF = 0/1</param>
        /// <param name="l_iIsAccountOKTimeoutMs">INI "Account is OK Check Timeout" - number of mSec to wait till check is done - 2000</param>
        public static bool  bSetVals_Init_INI(int l_iFormTopMostMethode, int l_iCBMoneyDateDecode, int l_iIsAccountOKTimeoutMs) {
            // Must run before bSetVals. It performs a full reset, then stores the three INI values
            // without range checks; for example, an iCBMoneyDateDecode of 5 is kept but counts as
            // off.
            bool bRetVal = true;
            string strDbg;

            try {
                strDbg = "Start(iFormTopMostMethode=" + l_iFormTopMostMethode.ToString("N0");
                strDbg+= " , iCBMoneyDateDecode=" + l_iCBMoneyDateDecode.ToString();
                strDbg+= " , iIsAccountOKTimeoutMs=" + l_iIsAccountOKTimeoutMs.ToString("N0") + ").";
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "ChequeDetailsFormTools" , "bSetVals_Init_INI" , strDbg);

                bRetVal = true;

 
                // ********************************
                // ********************************
                // ********************************
                // ********************************
                InitVars(true);

                // The values are stored after the full reset, because InitVars(true) sets the
                // defaults 1, 0 and 2000. The reset also clears the one-shot Done flag and the
                // calling context, so the next bSetVals is not skipped.
                lock (m_lockGenAccess) {
                    m_iFormTopMostMethode = l_iFormTopMostMethode;
                    m_iCBMoneyDateDecode = l_iCBMoneyDateDecode;
                    m_iIsAccountOKTimeoutMs = l_iIsAccountOKTimeoutMs;
                } // EOF lock
                // ********************************
                // ********************************
                // ********************************
                // ********************************



                strDbg = "End (" + (bRetVal ? "OK)." : "Failure)...");
                DebugView.Write(bRetVal ? DebugView.MsgTypes.Info : DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "ChequeDetailsFormTools" , "bSetVals_Init_INI" , strDbg);
                return bRetVal;
            }
            catch (Exception exp11) {
                string strMsg = "Fatal Error..." + exp11.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "ChequeDetailsFormTools" , "bSetVals_Init_INI" , strMsg);				
                return false;
            }
        } // END of *.bSetVals_Init_INI
        //
        //

        /// <summary>
        /// Sets the Cheque Parameters in the Form-Class.
        /// </summary>
        public static bool  bSetVals(uint dwDocNo, bool l_CodelineType_bCMC7, KbdPrg l_sActiveOprPrg, VX.API.clsVXApi.BridgeThread l_eCallingEvent, bool l_CallingEvent_bIsCFL){
            // Runs the whole per-cheque setup at most once between resets. A repeated call logs
            // the skip and returns true without touching the form.
            bool        bRetVal = true, bIsInnerActionDone = false;
            string      strDbg;

            try  {
                strDbg = "Start(DocNo=" + dwDocNo.ToString();
                strDbg+= " , CodelineType=" + (l_CodelineType_bCMC7 ? "CMC7" : "OCR-Line");
                strDbg+= " , sActiveOprPrg=" + l_sActiveOprPrg.ToString();
                strDbg+= " , CallingEvent[" + (l_CallingEvent_bIsCFL ? "CFL" : "Regular") + "]=" + l_eCallingEvent.ToString() + ").";
                DebugView.Write(DebugView.MsgTypes.InfoEx,      DebugView.MsgSubTypes.None, "ChequeDetailsFormTools" , "bSetVals" , strDbg);

                bRetVal = true;



                // ************************
                // ************************
                lock (m_lockGenAccess) {
                    // The Done flag is read under the lock; it becomes true only at the end of a
                    // complete run below.
                    bIsInnerActionDone = m_Status_SetFormVals_bDone;
                } // EOF lock
                strDbg = "Action " + (bIsInnerActionDone ? "Already Done, Skipping..." : "Not-Yet Done.");
                DebugView.Write(bIsInnerActionDone ? DebugView.MsgTypes.Error : DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "ChequeDetailsFormTools" , "bSetVals" , strDbg);

                if (!bIsInnerActionDone) {
                // The partial reset keeps the INI values from bSetVals_Init_INI, but clears fill
                // flags, form field content and the form result left by the previous cheque.
                Clear(false);





                // *******************
                // *******************
                // Set Main Vars: From Function-Input Vars:
                // +++++++++++++++++++++++++++++++++++++++++++
                // +++++++++++++++++++++++++++++++++++++++++++
                lock (m_lockGenAccess) {
                    // Context must be stored before the mode checks and fill steps, which read it
                    // back from these fields and not from the parameters.
                    m_CodelineType_bCMC7 = l_CodelineType_bCMC7;
                    m_sActiveOprPrg     = l_sActiveOprPrg;
                    m_eCallingEvent     = l_eCallingEvent;
                    m_CallingEvent_bIsCFL = l_CallingEvent_bIsCFL;
                } // EOF lock
                //
                strDbg = "Class Opr-Props were Set.";
                DebugView.Write(DebugView.MsgTypes.InfoEx,      DebugView.MsgSubTypes.None, "ChequeDetailsFormTools" , "bSetVals" , strDbg);
                // +++++++++++++++++++++++++++++++++++++++++++
                // +++++++++++++++++++++++++++++++++++++++++++
                //
                //
                //
                //
                // *******************
                // *******************
                // *******************
                // *******************


                // *******************
                // *******************
                bIsInnerActionDone = bIsModeEn_FillMoneyDate_CB();
                
                // The clipboard decision just made, and the pre-cheque decision on the next call,
                // are both stored before any fill step, because the fill steps below are called
                // with bPerformModeEnCheck false and rely on them.
                strDbg = "Money/Date(Clipboard) Mode " + (bIsInnerActionDone ? "ON" : "OFF") + ".";
                DebugView.Write(DebugView.MsgTypes.InfoEx,      DebugView.MsgSubTypes.None, "ChequeDetailsFormTools" , "bSetVals" , strDbg);
                bIsInnerActionDone = bIsModeEn_FillMoneyDate_PreChq();

                strDbg = "Money/Date(PreCheque) Mode " + (bIsInnerActionDone ? "ON" : "OFF") + ".";
                DebugView.Write(DebugView.MsgTypes.InfoEx,      DebugView.MsgSubTypes.None, "ChequeDetailsFormTools" , "bSetVals" , strDbg);
                // *******************
                // *******************


                // *******************
                // *******************
                // +++++++++++++++++++++++++++++++++++++++++++
                bIsInnerActionDone = bSetVals_FieldsContent(dwDocNo);
                // bRetVal is the AND of the four steps. One failing step makes the result false,
                // but the later steps still run.
                bRetVal &= bIsInnerActionDone;
                strDbg = "Set Vals (Fields Content) " + (bIsInnerActionDone ? "OK." : "Failure...");
                DebugView.Write(bIsInnerActionDone ? DebugView.MsgTypes.InfoEx : DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "ChequeDetailsFormTools" , "bSetVals" , strDbg);
                
                // +++++++++++++++++++++++++++++++++++++++++++
                bIsInnerActionDone = bSetVals_MoneyDate_CB(false);
                bRetVal &= bIsInnerActionDone;
                strDbg = "Set Vals (Money/Date[Clipboard]) " + (bIsInnerActionDone ? "OK." : "Failure...");
                DebugView.Write(bIsInnerActionDone ? DebugView.MsgTypes.InfoEx : DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "ChequeDetailsFormTools" , "bSetVals" , strDbg);

                // +++++++++++++++++++++++++++++++++++++++++++
                bIsInnerActionDone = bSetVals_MoneyDate_PreChq(false);
                bRetVal &= bIsInnerActionDone;
                strDbg = "Set Vals (Money/Date[PreCheque]) " + (bIsInnerActionDone ? "OK." : "Failure...");
                DebugView.Write(bIsInnerActionDone ? DebugView.MsgTypes.InfoEx : DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "ChequeDetailsFormTools" , "bSetVals" , strDbg);

                // +++++++++++++++++++++++++++++++++++++++++++
                bIsInnerActionDone = bSetVals_Flags(dwDocNo);
                bRetVal &= bIsInnerActionDone;
                strDbg = "Set Vals (Flags) " + (bIsInnerActionDone ? "OK." : "Failure...");
                DebugView.Write(bIsInnerActionDone ? DebugView.MsgTypes.InfoEx : DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "ChequeDetailsFormTools" , "bSetVals" , strDbg);
                // *******************
                // *******************



                // ************************
                // ************************
                lock (m_lockGenAccess) {
                    // Marked done even when a step reported failure. Running the setup again for
                    // the same cheque needs Clear or bSetVals_Init_INI first.
                    m_Status_SetFormVals_bDone = true;
                } // EOF lock
                } // EOF NOT Already Done - All Process will NOT Be Repeated...

                strDbg = "End (" + (bRetVal ? "OK)." : "Failure)...");
                DebugView.Write(bRetVal ? DebugView.MsgTypes.Info : DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "ChequeDetailsFormTools" , "bSetVals" , strDbg);
                return bRetVal;
            }
            catch (Exception exp11)  {
                string strMsg = "Fatal Error..." + exp11.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "ChequeDetailsFormTools" , "bSetVals" , strMsg);				
                return false;
            }
        } // END of *.bSetVals
        //
        //

        /// <summary>
        /// Sets the Cheque Parameters in the Form-Class, including Init-Vars (from Config-File).
        /// </summary>
        public static bool  bSetVals(uint dwDocNo, int l_iFormTopMostMethode, int l_iCBMoneyDateDecode, int l_iIsAccountOKTimeoutMs, bool l_CodelineType_bCMC7, KbdPrg l_sActiveOprPrg, VX.API.clsVXApi.BridgeThread l_eCallingEvent, bool l_CallingEvent_bIsCFL){
            // Combined path: full INI init, then the per-cheque setup. Because the INI step's full
            // reset clears the Done flag, the inner bSetVals is not skipped by an earlier run.
            try {
                string      strDbg = "Start(DocNo=" + dwDocNo.ToString();
                strDbg+= " , [INI]iFormTopMostMethode=" + l_iFormTopMostMethode.ToString("N0");
                strDbg+= " , [INI]iCBMoneyDateDecode=" + l_iCBMoneyDateDecode.ToString();
                strDbg+= " , [INI]iIsAccountOKTimeoutMs=" + l_iIsAccountOKTimeoutMs.ToString("N0");
                strDbg+= " , CodelineType=" + (l_CodelineType_bCMC7 ? "CMC7" : "OCR-Line");
                strDbg+= " , sActiveOprPrg=" + l_sActiveOprPrg.ToString();
                strDbg+= " , CallingEvent[" + (l_CallingEvent_bIsCFL ? "CFL" : "Regular") + "]=" + l_eCallingEvent.ToString() + ").";
                DebugView.Write(DebugView.MsgTypes.InfoEx,      DebugView.MsgSubTypes.None, "ChequeDetailsFormTools" , "bSetVals(INI+CUR)" , strDbg);

                bool        bRetVal = true, bIsInnerActionDone;
                bIsInnerActionDone = bSetVals_Init_INI(l_iFormTopMostMethode, l_iCBMoneyDateDecode, l_iIsAccountOKTimeoutMs);
                // Both results are ANDed, and the second step runs even when the first reported
                // failure.
                bRetVal &= bIsInnerActionDone;
                strDbg = "SetVals(INI) " + (bIsInnerActionDone ? "OK." : "Failure...");
                DebugView.Write(bIsInnerActionDone ? DebugView.MsgTypes.InfoEx : DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "ChequeDetailsFormTools" , "bSetVals(INI+CUR)" , strDbg);

                bIsInnerActionDone = bSetVals(dwDocNo, l_CodelineType_bCMC7, l_sActiveOprPrg, l_eCallingEvent, l_CallingEvent_bIsCFL);
                bRetVal &= bIsInnerActionDone;
                strDbg = "SetVals(CUR) " + (bIsInnerActionDone ? "OK." : "Failure...");
                DebugView.Write(bIsInnerActionDone ? DebugView.MsgTypes.InfoEx : DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "ChequeDetailsFormTools" , "bSetVals(INI+CUR)" , strDbg);

                strDbg = "End (" + (bRetVal ? "OK)." : "Failure)...");
                DebugView.Write(bRetVal ? DebugView.MsgTypes.Info : DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "ChequeDetailsFormTools" , "bSetVals(INI+CUR)" , strDbg);
                return bRetVal;
            }
            catch (Exception exp11)  {
                string strMsg = "Fatal Error..." + exp11.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "ChequeDetailsFormTools" , "bSetVals(INI+CUR)" , strMsg);				
                return false;
            }
        } // END of *.bSetVals - Full Version with INI of Cfg/Logic
        //        
        //
        // ***********************
        //      EOF:Surface-Func
        // ***********************
        // *******************
        // *******************
        // *******************
        #endregion Surface-All...





        #region FormResult...
        // ****************************************************************
        // ****************************************************************
        // FormResult_bClear - OK
        // ****************************************************************
        public struct FormResultType {
            /// <summary>
            /// bValid tells whether eVal holds a result stored by FormResult_bSet; eVal alone
            /// cannot show this, since None is also the cleared value.
            /// </summary>
            public bool         bValid;
            public DialogResult eVal;

            /// <summary>
            /// Sets the not-valid, DialogResult.None state, the same state FormResult_bClear
            /// produces.
            /// </summary>
            public FormResultType(int x) {
                bValid = false;
                eVal   = DialogResult.None;
            }
            //
            //
            public override string ToString() {
                try {
                    // Gives text such as "[Valid]:OK" or "[Non-Valid]:None".
                    return ("[" + (bValid ? "" : "Non-") + "Valid]:" + this.eVal.ToString());
                }
                catch (Exception exp) {
                    string strMsg = "Fatal Error (Struct)..." + exp.Message;
                    DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "ChequeDetailsFormTools.FormResultType" , "ToString" , strMsg);
                    // On failure the error text itself is returned, so the caller still gets a
                    // string.
                    return strMsg;
                }
            }
        }// EOF struct
        //
        //



        // *******************
        // *******************
        // ---  Form.Result  ---
        // ..

        /// <summary>
        /// Clear Form.ResultType (\a Form-MsgBox DialogResult-Class) from All Threads...
        /// </summary>
        public static bool    FormResult_bClear() {
            try {
                string strDbg = "Start.";
                DebugView.Write(DebugView.MsgTypes.InfoEx,  DebugView.MsgSubTypes.None, "frmMain" , "FormResult_bClear" , strDbg);

                // The stored struct's fields are changed in place under the lock, which InitVars
                // already holds when it calls this method.
                lock (m_lockGenAccess) {
                    m_Status_sFormResult.bValid = false;
                    m_Status_sFormResult.eVal = DialogResult.None;
                }
                // *************************************
                //

                strDbg = "End.";
                DebugView.Write(DebugView.MsgTypes.Info, DebugView.MsgSubTypes.None, "frmMain" , "FormResult_bClear" , strDbg);
                return true;
            }
            catch (Exception exp11) {
                string strMsg = "Fatal Error..." + exp11.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "frmMain" , "FormResult_bClear" , strMsg);				
                return false;
            }
        }// EOF FormResult_bClear

        /// <summary>
        /// Set Form.ResultType (\a Form-MsgBox DialogResult-Class) of the Current Thread...
        /// </summary>
        public static bool    FormResult_bSet(DialogResult eVal) {
            try {
                string strDbg = "Start(" + eVal.ToString() + ").";
                DebugView.Write(DebugView.MsgTypes.InfoEx,  DebugView.MsgSubTypes.None, "frmMain" , "FormResult_bSet" , strDbg);

                // eVal and bValid are written together inside the lock, so FormResult_bGet, which
                // reads under the same lock, sees either the old state or both new values.
                lock (m_lockGenAccess) {
                    m_Status_sFormResult.eVal = eVal;
                    m_Status_sFormResult.bValid = true;
                }
                // *************************************
                //

                strDbg = "End (" + m_Status_sFormResult.ToString() + ").";
                DebugView.Write(DebugView.MsgTypes.Info, DebugView.MsgSubTypes.None, "frmMain" , "FormResult_bSet" , strDbg);
                return true;
            }
            catch (Exception exp11) {
                string strMsg = "Fatal Error..." + exp11.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "frmMain" , "FormResult_bSet" , strMsg);				
                return false;
            }
        }// EOF FormResult_bSet

        /// <summary>
        /// Get Form.ResultType (\a Form-MsgBox DialogResult-Class) of the Current Thread...
        /// </summary>
        public static bool    FormResult_bGet(ref DialogResult eVal) {
            try {
                string strDbg = "Start.";
                DebugView.Write(DebugView.MsgTypes.InfoEx,  DebugView.MsgSubTypes.None, "frmMain" , "FormResult_bGet" , strDbg);

                bool    bInnerVal;

                // *************************************
                lock (m_lockGenAccess) {
                    // An invalid result comes back as DialogResult.None with false. For example,
                    // after FormResult_bSet(DialogResult.OK) this returns true and OK, and after
                    // FormResult_bClear it returns false and None. The ref argument is overwritten
                    // in both cases.
                    bInnerVal   = m_Status_sFormResult.bValid;
                    eVal        = bInnerVal ? m_Status_sFormResult.eVal :  DialogResult.None;
                }
                //

                strDbg = "End(" + (bInnerVal ? "OK) - " : "Error)...") + "Val=\"" + eVal.ToString() + "\".";
                DebugView.Write(bInnerVal ? DebugView.MsgTypes.Info : DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "frmMain" , "FormResult_bGet" , strDbg);
                return bInnerVal;
            }
            catch (Exception exp11) {
                string strMsg = "Fatal Error..." + exp11.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "frmMain" , "FormResult_bGet" , strMsg);				
                return false;
            }
        }// EOF FormResult_bGet
        // ..
        // ---  EOF:Form.Result  ---
        // *******************
        // *******************
        #endregion FormResult...




    } // EOF Class
} // EOF ns
