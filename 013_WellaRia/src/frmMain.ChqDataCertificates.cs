/*
 * Moves cheque-field locations and bank certificates between the main form's controls and the
 * shared configuration in DalriNia.FileConfig. The cheque methods fill the cheque-field grid from
 * a fields object or read the grid back into one, using the grid's own parsing mode. In ByPos mode
 * each location is split into start and end cells and rejoined as "start:end"; any other mode uses
 * a single column. The certificate methods copy the Discount and BLL controls into
 * m_sCertificatesToEdit, and find, add or delete entries in cfg.val.Certificates.CrtItems by
 * trimmed, case-insensitive bank name. Every method logs its start and end through DebugView and
 * catches its own exceptions.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Reflection;

using WellaRia.Utils;
using WellaRia.Utils.DebugViewer;

namespace WellaRia
{
  public partial class frmMain : Form
  {
    // dgvINFiles_ChqFields is declared with the other controls in frmMain.cs.
    /// <summary>
    /// Fills rows 0..6 of the cheque-field grid in a fixed order: cheque no, bank, branch, opcode,
    /// account, sum, date. The grid must already hold at least seven rows. When bEnable is false,
    /// every location cell is blanked instead of filled. Returns false if the parsing mode can't be
    /// read from the grid.
    /// </summary>
    private bool DgvChqFlds_Data_bSetView(bool bEnable, DalriNia.FileConfig.IOFiles_INFile_ChequeFields sChqFields)
    {
      try
      {
        const string c = "frmMain", m = "DgvChqFlds_Data_bSetView";
        string str = "Start(";
        str += (bEnable ? "Enabled" : "Disabled");
        str += ") - [" + sChqFields.ToString() + "].";
        DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, c, m, str);

        bool bRes = true;
        string strVal = "", strPosStart = "", strPosEnd = "";
        DalriNia.FileConfig.IOFiles_ParsingMode eParseMode = DalriNia.FileConfig.IOFiles_ParsingMode.ByPos;

        // The parsing mode comes from the grid itself, not from sChqFields, so the grid must be
        // switched to the wanted mode before this is called; it picks which columns below are
        // written.
        bRes = DgvChqFlds_bGetParsingModeFromDgv(ref eParseMode);
        if (!bRes)
        {
          str = "Unknown Parsing-Mode...";
          DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, c, m, str);
        }

        if (bRes)
        {
          // In ByPos mode each stored value is split into start and end positions.
          // DgvChqFlds_Data_bSplit is still called when bEnable is false, but its output is then
          // ignored and the cells get "".
          if (eParseMode == DalriNia.FileConfig.IOFiles_ParsingMode.ByPos)
          {
            strVal = sChqFields.strChequeNo;
            // Each split result overwrites bRes, so in ByPos mode the value logged and returned at
            // the end is the result of the last split, the date row, and not a combination of all
            // seven.
            bRes = DgvChqFlds_Data_bSplit(strVal, ref strPosStart, ref strPosEnd);
            dgvINFiles_ChqFields.Rows[0].Cells["dgvcLocation_PosStart"].Value = (bRes & bEnable ? strPosStart : "");
            dgvINFiles_ChqFields.Rows[0].Cells["dgvcLocation_PosEnd"].Value = (bRes & bEnable ? strPosEnd : "");

            strVal = sChqFields.strBankNo;
            bRes = DgvChqFlds_Data_bSplit(strVal, ref strPosStart, ref strPosEnd);
            dgvINFiles_ChqFields.Rows[1].Cells["dgvcLocation_PosStart"].Value = (bRes & bEnable ? strPosStart : "");
            dgvINFiles_ChqFields.Rows[1].Cells["dgvcLocation_PosEnd"].Value = (bRes & bEnable ? strPosEnd : "");

            strVal = sChqFields.strBranchNo;
            bRes = DgvChqFlds_Data_bSplit(strVal, ref strPosStart, ref strPosEnd);
            dgvINFiles_ChqFields.Rows[2].Cells["dgvcLocation_PosStart"].Value = (bRes & bEnable ? strPosStart : "");
            dgvINFiles_ChqFields.Rows[2].Cells["dgvcLocation_PosEnd"].Value = (bRes & bEnable ? strPosEnd : "");

            strVal = sChqFields.strOpcode;
            bRes = DgvChqFlds_Data_bSplit(strVal, ref strPosStart, ref strPosEnd);
            dgvINFiles_ChqFields.Rows[3].Cells["dgvcLocation_PosStart"].Value = (bRes & bEnable ? strPosStart : "");
            dgvINFiles_ChqFields.Rows[3].Cells["dgvcLocation_PosEnd"].Value = (bRes & bEnable ? strPosEnd : "");

            strVal = sChqFields.strAccount;
            bRes = DgvChqFlds_Data_bSplit(strVal, ref strPosStart, ref strPosEnd);
            dgvINFiles_ChqFields.Rows[4].Cells["dgvcLocation_PosStart"].Value = (bRes & bEnable ? strPosStart : "");
            dgvINFiles_ChqFields.Rows[4].Cells["dgvcLocation_PosEnd"].Value = (bRes & bEnable ? strPosEnd : "");

            strVal = sChqFields.strSum;
            bRes = DgvChqFlds_Data_bSplit(strVal, ref strPosStart, ref strPosEnd);
            dgvINFiles_ChqFields.Rows[5].Cells["dgvcLocation_PosStart"].Value = (bRes & bEnable ? strPosStart : "");
            dgvINFiles_ChqFields.Rows[5].Cells["dgvcLocation_PosEnd"].Value = (bRes & bEnable ? strPosEnd : "");

            strVal = sChqFields.strDate;
            bRes = DgvChqFlds_Data_bSplit(strVal, ref strPosStart, ref strPosEnd);
            dgvINFiles_ChqFields.Rows[6].Cells["dgvcLocation_PosStart"].Value = (bRes & bEnable ? strPosStart : "");
            dgvINFiles_ChqFields.Rows[6].Cells["dgvcLocation_PosEnd"].Value = (bRes & bEnable ? strPosEnd : "");
          }
          else
          {
            // In the other parsing mode only the dgvcLocation_Col cells are written; the PosStart
            // and PosEnd cells keep whatever they held before.
            dgvINFiles_ChqFields.Rows[0].Cells["dgvcLocation_Col"].Value = (bEnable ? sChqFields.strChequeNo : "");
            dgvINFiles_ChqFields.Rows[1].Cells["dgvcLocation_Col"].Value = (bEnable ? sChqFields.strBankNo : "");
            dgvINFiles_ChqFields.Rows[2].Cells["dgvcLocation_Col"].Value = (bEnable ? sChqFields.strBranchNo : "");
            dgvINFiles_ChqFields.Rows[3].Cells["dgvcLocation_Col"].Value = (bEnable ? sChqFields.strOpcode : "");
            dgvINFiles_ChqFields.Rows[4].Cells["dgvcLocation_Col"].Value = (bEnable ? sChqFields.strAccount : "");
            dgvINFiles_ChqFields.Rows[5].Cells["dgvcLocation_Col"].Value = (bEnable ? sChqFields.strSum : "");
            dgvINFiles_ChqFields.Rows[6].Cells["dgvcLocation_Col"].Value = (bEnable ? sChqFields.strDate : "");
          }
        }

        str = "End(";
        str += (bRes ? "OK) - \"" + eParseMode.ToString() + "\"." : "Error)...");
        DebugView.Write((bRes ? DebugView.MsgTypes.InfoEx : DebugView.MsgTypes.Warning), DebugView.MsgSubTypes.None, c, m, str);

        // Reaches here only without an exception; a thrown exception, such as a grid with fewer
        // than seven rows or a missing column name, goes to the catch and yields false.
        return bRes;
      }
      catch (Exception eX)
      {
        string msg = "Fatal Error..." + eX.Message;
        DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "frmMain", "DgvChqFlds_Data_bSetView", msg);
        return false;
      }
    }

    /// <summary>
    /// Joins a start and an end position into one "start:end" string after trimming both sides; for
    /// example " 3 " and "10" give "3:10". Returns "" when either input is null, empty or
    /// whitespace, and also on any exception.
    /// </summary>
    private string DgvChqFlds_Data_strMerge(string strPosStart, string strPosEnd)
    {
      try
      {
        const string c = "frmMain", m = "DgvChqFlds_Data_strMerge";
        string str;
        str = "Start(PosStart=\"" + strPosStart + "\" , PosEnd=\"" + strPosEnd + "\").";
        DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, c, m, str);

        bool bRes = true;
        char cSep = ':';
        string strVal = "", strPosStart_Out = "", strPosEnd_Out = "";

        // IsNullOrWhiteSpace also accepts null, so empty grid cells passed in from
        // DgvChqFlds_Data_bGetFromView never reach Trim and fall into the "" result.
        if (string.IsNullOrWhiteSpace(strPosStart)) { bRes = false; }
        else if (string.IsNullOrWhiteSpace(strPosEnd)) { bRes = false; }
        if (!bRes) 
        {
          str = "Input-Params Mismatch...";
          DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, c, m, str);
        }

        if (bRes)
        {
          strPosStart_Out = strPosStart.Trim();
          strPosEnd_Out = strPosEnd.Trim();
          strVal = strPosStart_Out + cSep.ToString() + strPosEnd_Out;
        }

        str = "End(";
        // Both the success and the failure log end with a quoted value, so an empty result shows
        // as "" in the log.
        str += (bRes ? "OK) - \"" + strVal + "\"." : "Error)...\"\"");
        DebugView.Write((bRes ? DebugView.MsgTypes.InfoEx : DebugView.MsgTypes.Warning), DebugView.MsgSubTypes.None, c, m, str);  
        return strVal;
      }
      catch (Exception eX)
      {
        string msg = "Fatal Error..." + eX.Message;
        DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "frmMain", "DgvChqFlds_Data_strMerge", msg);
        return "";
      }
    }

    /// <summary>
    /// The reverse of DgvChqFlds_Data_bSetView: reads rows 0..6 of the grid, in the same order,
    /// into the caller's sChqFields. Because the parameter is passed by ref, each assignment
    /// reaches the caller at once, so an exception partway through leaves the earlier fields
    /// updated and the later ones unchanged.
    /// </summary>
    private bool DgvChqFlds_Data_bGetFromView(ref DalriNia.FileConfig.IOFiles_INFile_ChequeFields sChqFields)
    {
      try
      {
        const string c = "frmMain", m = "DgvChqFlds_Data_bSetView";
        string str = "Start(" + sChqFields.ToString() + ").";
        DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, c, m, str);

        bool bRes = true;
        object objVal;
        string strVal = "", strPosStart_Out = "", strPosEnd_Out = "";
        DalriNia.FileConfig.IOFiles_ParsingMode eParseMode = DalriNia.FileConfig.IOFiles_ParsingMode.ByPos;

        bRes = DgvChqFlds_bGetParsingModeFromDgv(ref eParseMode);
        if (!bRes)
        {
          str = "Unknown Parsing-Mode...";
          DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, c, m, str);
        }

        if (bRes)
        {
          if (eParseMode == DalriNia.FileConfig.IOFiles_ParsingMode.ByPos)
          {
            // The explicit string cast turns a null cell into a null string, which the merge then
            // treats as blank; a cell holding a non-string value throws and ends the method
            // through the catch.
            strPosStart_Out = (string)(dgvINFiles_ChqFields.Rows[0].Cells["dgvcLocation_PosStart"].Value);
            strPosEnd_Out = (string)(dgvINFiles_ChqFields.Rows[0].Cells["dgvcLocation_PosEnd"].Value);
            // If either position is blank the merge returns "", so a row with only a start or only
            // an end is stored as an empty field rather than a half value.
            strVal = DgvChqFlds_Data_strMerge(strPosStart_Out, strPosEnd_Out);
            sChqFields.strChequeNo = strVal;

            strPosStart_Out = (string)(dgvINFiles_ChqFields.Rows[1].Cells["dgvcLocation_PosStart"].Value);
            strPosEnd_Out = (string)(dgvINFiles_ChqFields.Rows[1].Cells["dgvcLocation_PosEnd"].Value);
            strVal = DgvChqFlds_Data_strMerge(strPosStart_Out, strPosEnd_Out);
            sChqFields.strBankNo = strVal;

            strPosStart_Out = (string)(dgvINFiles_ChqFields.Rows[2].Cells["dgvcLocation_PosStart"].Value);
            strPosEnd_Out = (string)(dgvINFiles_ChqFields.Rows[2].Cells["dgvcLocation_PosEnd"].Value);
            strVal = DgvChqFlds_Data_strMerge(strPosStart_Out, strPosEnd_Out);
            sChqFields.strBranchNo = strVal;

            strPosStart_Out = (string)(dgvINFiles_ChqFields.Rows[3].Cells["dgvcLocation_PosStart"].Value);
            strPosEnd_Out = (string)(dgvINFiles_ChqFields.Rows[3].Cells["dgvcLocation_PosEnd"].Value);
            strVal = DgvChqFlds_Data_strMerge(strPosStart_Out, strPosEnd_Out);
            sChqFields.strOpcode = strVal;

            strPosStart_Out = (string)(dgvINFiles_ChqFields.Rows[4].Cells["dgvcLocation_PosStart"].Value);
            strPosEnd_Out = (string)(dgvINFiles_ChqFields.Rows[4].Cells["dgvcLocation_PosEnd"].Value);
            strVal = DgvChqFlds_Data_strMerge(strPosStart_Out, strPosEnd_Out);
            sChqFields.strAccount = strVal;

            strPosStart_Out = (string)(dgvINFiles_ChqFields.Rows[5].Cells["dgvcLocation_PosStart"].Value);
            strPosEnd_Out = (string)(dgvINFiles_ChqFields.Rows[5].Cells["dgvcLocation_PosEnd"].Value);
            strVal = DgvChqFlds_Data_strMerge(strPosStart_Out, strPosEnd_Out);
            sChqFields.strSum = strVal;

            strPosStart_Out = (string)(dgvINFiles_ChqFields.Rows[6].Cells["dgvcLocation_PosStart"].Value);
            strPosEnd_Out = (string)(dgvINFiles_ChqFields.Rows[6].Cells["dgvcLocation_PosEnd"].Value);
            strVal = DgvChqFlds_Data_strMerge(strPosStart_Out, strPosEnd_Out);
            sChqFields.strDate = strVal;
          }
          else
          {
            // Null cells become "" here. Unlike the ByPos branch, the text is stored as it stands,
            // with no trimming.
            objVal = dgvINFiles_ChqFields.Rows[0].Cells["dgvcLocation_Col"].Value;
            sChqFields.strChequeNo = (objVal == null ? "" : (string)objVal);

            objVal = dgvINFiles_ChqFields.Rows[1].Cells["dgvcLocation_Col"].Value;
            sChqFields.strBankNo = (objVal == null ? "" : (string)objVal);

            objVal = dgvINFiles_ChqFields.Rows[2].Cells["dgvcLocation_Col"].Value;
            sChqFields.strBranchNo = (objVal == null ? "" : (string)objVal);

            objVal = dgvINFiles_ChqFields.Rows[3].Cells["dgvcLocation_Col"].Value;
            sChqFields.strOpcode = (objVal == null ? "" : (string)objVal);

            objVal = dgvINFiles_ChqFields.Rows[4].Cells["dgvcLocation_Col"].Value;
            sChqFields.strAccount = (objVal == null ? "" : (string)objVal);

            objVal = dgvINFiles_ChqFields.Rows[5].Cells["dgvcLocation_Col"].Value;
            sChqFields.strSum = (objVal == null ? "" : (string)objVal);

            objVal = dgvINFiles_ChqFields.Rows[6].Cells["dgvcLocation_Col"].Value;
            sChqFields.strDate = (objVal == null ? "" : (string)objVal);
          }
        }

        str = "End(";
        str += (bRes ? "OK) - \"" + eParseMode.ToString() + "\"." : "Error)...");
        DebugView.Write((bRes ? DebugView.MsgTypes.InfoEx : DebugView.MsgTypes.Warning), DebugView.MsgSubTypes.None, "frmMain", "DgvChqFlds_Data_bSetView", str);

        return bRes;
      }
      catch (Exception eX)
      {
        string msg = "Fatal Error..." + eX.Message;
        DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "frmMain", "DgvChqFlds_Data_bSetView", msg);
        return false;
      }
    }




    // The certificate names, controls and m_sCertificatesToEdit are declared in frmMain.cs and frmMain.ChqFieldsGrid.cs.

    private bool Certificate_Screen_bGetVals()
    {
      // Copies the Discount and BLL certificate controls into m_sCertificatesToEdit, replacing
      // both entries on every call. Bank names come from the c_Certificate_strBankName_* values.
      // Paths and passwords come from the text boxes, trimmed, with whitespace-only input stored
      // as "". Returns false if an enabled certificate has an empty bank name.
      try
      {
        const string c = "frmMain", m = "Certificate_Screen_bGetVals";
        string str = "Start.";
        DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, c, m, str);
        
        bool bRes = true;
        string strVal;
        // Both items start from the (0) constructor, so any member not set below keeps whatever
        // value that constructor gives it.
        CertificateSingleToEdit sCrtDiscount = new CertificateSingleToEdit(0);
        CertificateSingleToEdit sCrtBLL = new CertificateSingleToEdit(0);

        //Discount:
        sCrtDiscount.bEnable = cbxCertificate_Discount_En.Checked;

        strVal = c_Certificate_strBankName_Discount;
        sCrtDiscount.sCrtItem.strBankName = (string.IsNullOrWhiteSpace(strVal) ? "" : strVal.Trim());

        strVal = tbxCertificate_Discount_Path.Text;
        sCrtDiscount.sCrtItem.strCrtPath = (string.IsNullOrWhiteSpace(strVal) ? "" : strVal.Trim());

        strVal = tbxCertificate_Discount_Password.Text;
        sCrtDiscount.sCrtItem.strCrtPassword = (string.IsNullOrWhiteSpace(strVal) ? "" : strVal.Trim());

        str = "Certificate(Discount)=" + sCrtDiscount.ToString();
        DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, c, m, str);

        // An enabled certificate with no bank name could not be matched by name in the
        // configuration list, so it is switched off here. The BLL check still runs, and both items
        // are still stored below.
        if (sCrtDiscount.bEnable & string.IsNullOrWhiteSpace(sCrtDiscount.sCrtItem.strBankName))
        {
          bRes = false;
          sCrtDiscount.bEnable = false;
          str = "Certificate(Discount): Empty Bank-Name...Certificate is being disabled...";
          DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, c, m, str);
        }

        //BLL:
        sCrtBLL.bEnable = cbxCertificate_BLL_En.Checked;

        strVal = c_Certificate_strBankName_BLL;
        sCrtBLL.sCrtItem.strBankName = (string.IsNullOrWhiteSpace(strVal) ? "" : strVal.Trim());

        strVal = tbxCertificate_BLL_Path.Text;
        sCrtBLL.sCrtItem.strCrtPath = (string.IsNullOrWhiteSpace(strVal) ? "" : strVal.Trim());

        strVal = tbxCertificate_BLL_Password.Text;
        sCrtBLL.sCrtItem.strCrtPassword = (string.IsNullOrWhiteSpace(strVal) ? "" : strVal.Trim());

        str = "Certificate(BLL)=" + sCrtBLL.ToString();
        DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, c, m, str);

        if (sCrtBLL.bEnable & string.IsNullOrWhiteSpace(sCrtBLL.sCrtItem.strBankName))
        {
          bRes = false;
          sCrtBLL.bEnable = false;
          str = "Certificate(BLL): Empty Bank-Name...Certificate is being disabled...";
          DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, c, m, str);
        }

        // Both items are written back even when bRes is false, so callers see the entries with
        // enable forced off rather than the previous values.
        m_sCertificatesToEdit.sDiscount = sCrtDiscount;
        m_sCertificatesToEdit.sBLL = sCrtBLL;

        str = "End(" + (bRes ? "OK) - " : "Failure)...") + m_sCertificatesToEdit.ToString() + ".";
        DebugView.Write((bRes ? DebugView.MsgTypes.InfoEx : DebugView.MsgTypes.Warning), DebugView.MsgSubTypes.None, c, m, str);

        return bRes;
      }
      catch (Exception eXcp)
      {
        string str = "Fatal error..." + eXcp.Message;
        DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "frmMain", "Certificate_Screen_bGetVals", str);
        return false;
      }
    }


    /// <summary>
    /// Looks up the first configuration certificate whose bank name matches strBankName after both
    /// are trimmed and lower-cased, so " BankA" matches "banka ". Returns its index in CrtItems and
    /// puts a copy of it in sCrtItem. On no match or empty input it returns -1, and sCrtItem holds
    /// a (0)-constructed item. The add and delete methods use this lookup.
    /// </summary>
    private int Certificate_Config_iItemGet(string strBankName, ref DalriNia.FileConfig.CertificateSingle sCrtItem)
    {
      try
      {
        const string c = "frmMain", m = "Certificate_Config_iItemGet";
        string str = "Start (BankName=" + (string.IsNullOrWhiteSpace(strBankName) ? "NULL-or-Empty" : "\"" + strBankName + "\"") + ").";
        DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, c, m, str);

        bool bRes = true;
        bool bMatch = false;
        string strBankName_In = strBankName;
        int iPos = 0;
        // sCrtItem is reset before anything else, so the caller never gets back the value it
        // passed in, even when the search fails early.
        sCrtItem = new DalriNia.FileConfig.CertificateSingle(0);
        DalriNia.FileConfig.CertificateSingle sScIn = new DalriNia.FileConfig.CertificateSingle(0);
        string strVal = "";
        int iPosMatch = -1;

        if (string.IsNullOrWhiteSpace(strBankName_In))
        {
          bRes = false;
          str = "Input Params Mismatch(Empty Bank-Name)...";
          DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, c, m, str);
        }

        if (bRes)
        {
          // ToLower uses the current culture, so matching follows that culture's casing rules.
          strBankName_In = strBankName_In.Trim().ToLower();
          foreach (DalriNia.FileConfig.CertificateSingle sCrt in DalriNia.FileConfig.cfg.val.Certificates.CrtItems)
          {
            strVal = sCrt.strBankName;
            if (!string.IsNullOrWhiteSpace(strVal))
            {
              strVal = strVal.Trim().ToLower();
              // Entries with blank bank names are skipped without logging. iPos still advances for
              // them, so the result is the real list index: for names "BankA", "  ", "bankb" and
              // the search "BankB", positions 0 and 1 fail and 2 is returned.
              if (strVal == strBankName_In) { bMatch = true; iPosMatch = iPos; sScIn = sCrt; }
              str = "Check Certificate[Pos=" + iPos.ToString() + "]:\"" + strVal.ToString() + "\" - " + (bMatch ? "Match [Pos=" + iPosMatch.ToString() + "]." : "Mismatch...");
              DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, c, m, str);
            }
            // Stopping at the first match means that with duplicate names only the earliest one is
            // ever found, updated or deleted.
            if (bMatch) { break; }
            iPos += 1;
          }
        }

        // sScIn is still the default item when nothing matched, which is what the caller receives
        // in that case.
        sCrtItem = sScIn;
        str = "End(Crt[" + iPosMatch.ToString() + "] - " + (iPosMatch >= 0 ? "Found - " + sScIn.ToString() : "Missing...") + ").";
        DebugView.Write((bMatch ? DebugView.MsgTypes.InfoEx : DebugView.MsgTypes.Warning), DebugView.MsgSubTypes.None, c, m, str);
        return iPosMatch;
      }
      catch (Exception eXcp)
      {
        string str = "Fatal error..." + eXcp.Message;
        DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "frmMain", "Certificate_Config_iItemGet", str);
        return -1;
      }
    }

    /// <summary>
    /// Inserts sCrtItem into the configuration list, or replaces an entry with the same bank name
    /// when bOvrEn is true. Returns false for an empty bank name, for an existing name with
    /// overwrite off, or on any exception.
    /// </summary>
    private bool Certificate_Config_bItemAdd(DalriNia.FileConfig.CertificateSingle sCrtItem, bool bOvrEn)
    {
      try
      {
        const string c = "frmMain", m = "Certificate_Config_bItemAdd";
        string str = "Start (Certificate=[" + sCrtItem.ToString() + "] , Overwrite " + (bOvrEn ? "ON" : "OFF") + ").";
        DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, c, m, str);

        bool bRes = true;
        bool bCrtExist = false;
        int iPosCrt = -1;
        string strVal = "";
        DalriNia.FileConfig.CertificateSingle sCrt_Curr = new DalriNia.FileConfig.CertificateSingle(0);

        // The name is checked for blankness but is not trimmed or lower-cased; the stored item
        // keeps its own spelling even though the lookup ignores spacing and case.
        strVal = sCrtItem.strBankName;
        if (string.IsNullOrWhiteSpace(strVal))
        {
          bRes = false;
          str = "Input Params Mismatch(Empty Bank-Name)...";
          DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, c, m, str);
        }

        if (bRes)
        {
          // The lookup's copy, sCrt_Curr, is used only for logging; the position alone decides
          // where the write goes.
          iPosCrt = Certificate_Config_iItemGet(strVal, ref sCrt_Curr);
          bCrtExist = (iPosCrt >= 0 ? true : false);
          str = "Certificate \"" + strVal + "\" " + (bCrtExist ? "Exist - [Pos=" + iPosCrt.ToString() + "]-" + sCrt_Curr.ToString() : "Missing..") + ".";
          DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, c, m, str);

          // With an existing entry and overwrite off, the list is left unchanged and the method
          // returns false.
          if (bCrtExist && !bOvrEn) { bRes = false; str = "Overwrite is Forbiden..."; DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, c, m, str); }
        }

        if (bRes)
        {
          // Replacing by index keeps the entry's place in the list. For example, a match at
          // position 2 with overwrite on sets CrtItems[2] to the new item, and a missing name is
          // appended at the end.
          if (bCrtExist) { DalriNia.FileConfig.cfg.val.Certificates.CrtItems[iPosCrt] = sCrtItem; }
          else { DalriNia.FileConfig.cfg.val.Certificates.CrtItems.Add(sCrtItem); }
          str = "Certificate \"" + strVal + "\" " + (bCrtExist ? "Updated [Pos=" + iPosCrt.ToString() + "]" : "Added") + ".";
          DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, c, m, str);
        }

        // The list is changed in memory only; nothing here saves the configuration.
        str = "End(" + (bRes ? "OK)." : "Error)...");
        DebugView.Write((bRes ? DebugView.MsgTypes.InfoEx : DebugView.MsgTypes.Warning), DebugView.MsgSubTypes.None, c, m, str);
        return bRes;
      }
      catch (Exception eXcp)
      {
        string str = "Fatal error..." + eXcp.Message;
        DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "frmMain", "Certificate_Config_bItemAdd", str);
        return false;
      }
    }

    /// <summary>
    /// Removes the configuration certificate whose bank name matches strBankName under the same
    /// trimmed, case-insensitive rule as the lookup. A blank name returns false. A name that is not
    /// found returns true and leaves the list as it was.
    /// </summary>
    private bool Certificate_Config_bItemDel(string strBankName)
    {
      try
      {
        const string c = "frmMain", m = "Certificate_Config_bItemDel";
        string str = "Start (BankName=" + (string.IsNullOrWhiteSpace(strBankName) ? "NULL-or-Empty" : "\"" + strBankName + "\"") + ").";
        DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, c, m, str);

        bool bRes = true;
        bool bCrtExist = false;
        int iPosCrt = -1;
        DebugView.MsgTypes eMsgType = DebugView.MsgTypes.InfoEx;
        DalriNia.FileConfig.CertificateSingle sCrt_Curr = new DalriNia.FileConfig.CertificateSingle(0);

        if (string.IsNullOrWhiteSpace(strBankName))
        {
          bRes = false;
          str = "Input Params Mismatch(Empty Bank-Name)...";
          DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, c, m, str);
        }

        if (bRes)
        {
          iPosCrt = Certificate_Config_iItemGet(strBankName, ref sCrt_Curr);
          bCrtExist = (iPosCrt >= 0 ? true : false);
          str = "Certificate \"" + strBankName + "\" " + (bCrtExist ? "Exist - [Pos=" + iPosCrt.ToString() + "]-" + sCrt_Curr.ToString() : "Missing..") + ".";
          DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, c, m, str);
        }

        // The non-short-circuit & is harmless here, since both operands are plain bool variables.
        if (bRes & bCrtExist)
        {
          try
          {
            // Removal goes by value, using the copy the lookup returned, not the index iPosCrt. It
            // therefore removes whichever element Remove treats as equal to that copy first.
            DalriNia.FileConfig.cfg.val.Certificates.CrtItems.Remove(sCrt_Curr);
            str = "Certificate [" + iPosCrt.ToString() + "]-\"" + strBankName + "\" was Deleted - (" + sCrt_Curr.ToString() + ").";
            eMsgType = DebugView.MsgTypes.InfoEx;
          }
          catch (Exception eXrm) 
          {
            // A throw from Remove is caught here and turned into a warning and a false result. The
            // outer catch would instead log a fatal error.
            bRes = false;
            str = "Certificate-Remove Error..." + eXrm.Message;
            eMsgType = DebugView.MsgTypes.Warning;
          }
          DebugView.Write(eMsgType, DebugView.MsgSubTypes.None, c, m, str);
          
        }

        str = "End(" + (bRes ? "OK)." : "Error)...");
        eMsgType = (bRes ? DebugView.MsgTypes.InfoEx : DebugView.MsgTypes.Warning);
        DebugView.Write(eMsgType, DebugView.MsgSubTypes.None, c, m, str);
        // True means the name was valid and either removed or already absent; callers cannot tell
        // these two cases apart from the result alone.
        return bRes;
      }
      catch (Exception eXcp)
      {
        string str = "Fatal error..." + eXcp.Message;
        DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "frmMain", "Certificate_Config_bItemDel", str);
        return false;
      }
    }
  }

}
