/*
 * Turns the option-field settings text into combo-box items, fills the four option combo boxes
 * from it, highlights and focuses a single faulty input field, and handles the Enter key in the
 * payment-date box. A settings string is split on a separator, blank pieces are dropped and the
 * rest are trimmed. The result either fills a combo box or gives a single value, which is its
 * first item. The per-field settings m_eOptField1..4 decide whether each combo box is filled,
 * whether it can take focus, and which items it lists. When Enter validates the form, the counter
 * m_OptFields_iNofPassesToOptFieldsRegion decides whether focus moves into the option fields or
 * the OK button is clicked. Every step writes a trace line to DebugView, and exceptions are caught
 * and logged without being rethrown.
 */
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DebugViewer = PRIRENIX.Utils.DebugViewer;
using Sounds = PRIRENIX.Utils.Sounds;

namespace PRIRENIX
{
    public partial class frmChequeDetails : Form
    {
        /// <summary>
        /// Splits a settings string into a list of item texts in three passes: split, drop blank
        /// pieces, then trim. On success it returns 1 to 128 items. On blank input, on a count
        /// outside that range or on an exception it returns an empty array, never null.
        /// </summary>
        public static string[] CmbOpr_astrGetTextItems(string strTextItems)
        {
            try
            {
                bool bRetVal = true;
                string vstrDebugMsg = "";
                string[] astrTxtItems_Output = new string[] { };
                string[] astrTxtItems_Split = new string[] { };
                // The C# literal "\\n" is two characters, a backslash followed by n, so the text
                // is split on that two-character sequence and not on a real newline character.
                string[] astrSplit_Separators = { "\\n" };

                vstrDebugMsg = "Start (strTextItems=" + (string.IsNullOrEmpty(strTextItems) ? "Empty)..." : "\"" + strTextItems + "\").");
                DebugViewer.DebugView.Write(DebugViewer.DebugView.MsgTypes.InfoEx, DebugViewer.DebugView.MsgSubTypes.None, "frmChequeDetails", "CmbOpr_astrGetTextItems", vstrDebugMsg);

                if (string.IsNullOrWhiteSpace(strTextItems)) { bRetVal = false; }
                if (bRetVal == false)
                {
                    vstrDebugMsg = "Input-Vars Mismatch...";
                    DebugViewer.DebugView.Write(DebugViewer.DebugView.MsgTypes.Warning, DebugViewer.DebugView.MsgSubTypes.None, "frmChequeDetails", "CmbOpr_astrGetTextItems", vstrDebugMsg);
                }

                if (bRetVal == true)
                {//Split by "\n".
                    // RemoveEmptyEntries drops only zero-length pieces, such as those between two
                    // adjacent separators. Pieces made only of spaces survive until the next pass.
                    astrTxtItems_Split = strTextItems.Split(astrSplit_Separators, StringSplitOptions.RemoveEmptyEntries);
                    // The 128 limit is checked on the raw piece count, before blank pieces are
                    // removed. Input with 129 non-empty pieces therefore fails and gives an empty
                    // array, even if some of those pieces are blank.
                    if (astrTxtItems_Split == null || astrTxtItems_Split.Length == 0 || astrTxtItems_Split.Length > 128) { bRetVal = false; }
                    vstrDebugMsg = "string Splitted to ";
                    if (bRetVal == true)
                    {
                        vstrDebugMsg += "[" + astrTxtItems_Split.Length.ToString() + "]-Items: ";
                        foreach (string strItem in astrTxtItems_Split) { vstrDebugMsg += "\"" + strItem + "\","; }
                    }
                    else { vstrDebugMsg += "No-Items..."; }
                    DebugViewer.DebugView.Write((bRetVal == true) ? DebugViewer.DebugView.MsgTypes.Info : DebugViewer.DebugView.MsgTypes.Warning, DebugViewer.DebugView.MsgSubTypes.None, "frmChequeDetails", "CmbOpr_astrGetTextItems", vstrDebugMsg);
                }

                if (bRetVal == true)
                {//Separate whitespaces.
                    // Pieces made only of whitespace are removed here. If every piece was blank,
                    // the count becomes 0 and the method ends with an empty array.
                    astrTxtItems_Split = astrTxtItems_Split.Where(strItem => !string.IsNullOrWhiteSpace(strItem)).ToArray();
                    if (astrTxtItems_Split == null || astrTxtItems_Split.Length == 0 || astrTxtItems_Split.Length > 128) { bRetVal = false; }
                    vstrDebugMsg = "Array Concentrated to ";
                    if (bRetVal == true)
                    {
                        vstrDebugMsg += "[" + astrTxtItems_Split.Length.ToString() + "]-Items: ";
                        foreach (string strItem in astrTxtItems_Split) { vstrDebugMsg += "\"" + strItem + "\","; }
                    }
                    else { vstrDebugMsg += "No-Items..."; }
                    DebugViewer.DebugView.Write((bRetVal == true) ? DebugViewer.DebugView.MsgTypes.Info : DebugViewer.DebugView.MsgTypes.Warning, DebugViewer.DebugView.MsgSubTypes.None, "frmChequeDetails", "CmbOpr_astrGetTextItems", vstrDebugMsg);
                }

                if (bRetVal == true)
                {//Trim all elements.
                    // Trims each remaining item. Example: the text Cash\n  \n Check (with a
                    // literal backslash-n) splits to "Cash", "  " and " Check ". The blank piece
                    // is then dropped, and trimming gives "Cash" and "Check".
                    astrTxtItems_Split = astrTxtItems_Split.Select(strItem => strItem.Trim()).ToArray();
                    if (astrTxtItems_Split == null || astrTxtItems_Split.Length == 0 || astrTxtItems_Split.Length > 128) { bRetVal = false; }
                    vstrDebugMsg = "Array-Items were Trimmed (";
                    if (bRetVal == true)
                    {
                        vstrDebugMsg += "[" + astrTxtItems_Split.Length.ToString() + "]-Items: ";
                        foreach (string strItem in astrTxtItems_Split) { vstrDebugMsg += "\"" + strItem + "\","; }
                        vstrDebugMsg += ").";
                    }
                    else { vstrDebugMsg += "No-Items)..."; }
                    DebugViewer.DebugView.Write((bRetVal == true) ? DebugViewer.DebugView.MsgTypes.Info : DebugViewer.DebugView.MsgTypes.Warning, DebugViewer.DebugView.MsgSubTypes.None, "frmChequeDetails", "CmbOpr_astrGetTextItems", vstrDebugMsg);
                }

                // The output is assigned only when every pass succeeded. Otherwise it keeps the
                // empty array it started with, so callers can test Length instead of testing for
                // null.
                if (bRetVal == true) { astrTxtItems_Output = astrTxtItems_Split.ToArray(); }

                vstrDebugMsg = "End(";
                if (bRetVal == true)
                {
                    vstrDebugMsg += "OK) - [" + astrTxtItems_Output.Length.ToString() + "]-Items: ";
                    foreach (string strItem in astrTxtItems_Output) { vstrDebugMsg += "\"" + strItem + "\","; }
                }
                else { vstrDebugMsg += "No-Items)..."; }
                DebugViewer.DebugView.Write((bRetVal == true) ? DebugViewer.DebugView.MsgTypes.InfoEx : DebugViewer.DebugView.MsgTypes.Error, DebugViewer.DebugView.MsgSubTypes.None, "frmChequeDetails", "CmbOpr_astrGetTextItems", vstrDebugMsg);
                return astrTxtItems_Output;
            }
            catch (Exception ex)
            {
                string vstrDebugMsg = "Fatal Error..." + ex.Message;
                DebugViewer.DebugView.Write(DebugViewer.DebugView.MsgTypes.Error, DebugViewer.DebugView.MsgSubTypes.None, "frmChequeDetails", "CmbOpr_astrGetTextItems", vstrDebugMsg);
                // Any exception also gives an empty array, so callers cannot tell a failure from
                // blank input.
                return new string[] { };
            }
        }//public static string[] CmbOpr_astrGetTextItems(string strTextItems)

        /// <summary>
        /// Returns the first element of the array, trimmed. It returns an empty string when the
        /// array is null or empty, or when its first element is null or whitespace. Later elements
        /// are never read, even when the first one is blank.
        /// </summary>
        public static string CmbOpr_strGetText(string[] astrTextItems)
        {// Functionality: Gets the single text string of a 'single' set of items.
            try
            {
                bool bRetVal = true;
                string vstrDebugMsg = "";
                string strTextItem = "";
                string strTxt_Output = "";

                vstrDebugMsg = "Start (astrTextItems " + (((astrTextItems != null && astrTextItems.Length > 0) == true) ? "[" + astrTextItems.Length.ToString() + "]-Items)." : "Empty)...");
                DebugViewer.DebugView.Write(DebugViewer.DebugView.MsgTypes.InfoEx, DebugViewer.DebugView.MsgSubTypes.None, "frmChequeDetails", "CmbOpr_strGetText([])", vstrDebugMsg);

                if (astrTextItems == null || astrTextItems.Length == 0) { bRetVal = false; }
                if (bRetVal == false)
                {
                    vstrDebugMsg = "Input-Vars Mismatch...";
                    DebugViewer.DebugView.Write(DebugViewer.DebugView.MsgTypes.Warning, DebugViewer.DebugView.MsgSubTypes.None, "frmChequeDetails", "CmbOpr_strGetText([])", vstrDebugMsg);
                }

                if (bRetVal == true)
                {
                    // Only index 0 is used. This overload does not skip a blank first element and
                    // look further.
                    strTextItem = astrTextItems[0];
                    if (string.IsNullOrWhiteSpace(strTextItem)) { bRetVal = false; }
                    vstrDebugMsg = "Text-Item " + ((bRetVal == true) ? "is \"" + strTextItem + "\"." : "Empty...");
                    DebugViewer.DebugView.Write((bRetVal == true) ? DebugViewer.DebugView.MsgTypes.Info : DebugViewer.DebugView.MsgTypes.Warning, DebugViewer.DebugView.MsgSubTypes.None, "frmChequeDetails", "CmbOpr_strGetText([])", vstrDebugMsg);
                }

                if (bRetVal == true)
                {
                    // Trimming here lets callers pass raw, untrimmed arrays and still get a clean
                    // value.
                    strTxt_Output = strTextItem.Trim();//Get the first text item.
                }

                vstrDebugMsg = "End(" + ((bRetVal == true) ? "OK) - " : "Error)...") + "\"" + strTxt_Output + "\".";
                DebugViewer.DebugView.Write((bRetVal == true) ? DebugViewer.DebugView.MsgTypes.InfoEx : DebugViewer.DebugView.MsgTypes.Error, DebugViewer.DebugView.MsgSubTypes.None, "frmChequeDetails", "CmbOpr_strGetText([])", vstrDebugMsg);
                return strTxt_Output;
            }
            catch (Exception ex)
            {
                string vstrDebugMsg = "Fatal Error..." + ex.Message;
                DebugViewer.DebugView.Write(DebugViewer.DebugView.MsgTypes.Error, DebugViewer.DebugView.MsgSubTypes.None, "frmChequeDetails", "CmbOpr_strGetText([])", vstrDebugMsg);
                return "";
            }
        }//public static string CmbOpr_strGetText(string[] astrTextItems)

        /// <summary>
        /// Gets a single value from a settings string by passing it through the splitting method
        /// and then the array overload. Because blank pieces are dropped first, the result is the
        /// first non-blank item. Example: "  \nA\nB" (with literal backslash-n separators) becomes
        /// "A", "B", and "A" is returned. On any failure it returns an empty string.
        /// </summary>
        public static string CmbOpr_strGetText(string strTextItems)
        {// Functionality: Gets the single text string from a text which might include delimiter to represent multiple items.
            try
            {
                bool bRetVal = true;
                string vstrDebugMsg = "";
                string strTxt_Output = "";
                string strTextItem = "";
                string[] astrTextItems = new string[] { };

                vstrDebugMsg = "Start (strTextItems=" + (string.IsNullOrEmpty(strTextItems) ? "Empty)..." : "\"" + strTextItems + "\").");
                DebugViewer.DebugView.Write(DebugViewer.DebugView.MsgTypes.InfoEx, DebugViewer.DebugView.MsgSubTypes.None, "frmChequeDetails", "CmbOpr_strGetText", vstrDebugMsg);

                if (string.IsNullOrWhiteSpace(strTextItems)) { bRetVal = false; }
                if (bRetVal == false)
                {
                    vstrDebugMsg = "Input-Vars Mismatch...";
                    DebugViewer.DebugView.Write(DebugViewer.DebugView.MsgTypes.Warning, DebugViewer.DebugView.MsgSubTypes.None, "frmChequeDetails", "CmbOpr_strGetText", vstrDebugMsg);
                }

                if (bRetVal == true)
                {//Split by "\n".
                    // Passing through the shared splitter applies the same separator, the 1..128
                    // limit and the blank filtering that the combo boxes get. A string that cannot
                    // be listed as items therefore also gives no single value.
                    astrTextItems = CmbOpr_astrGetTextItems(strTextItems);
                    if (astrTextItems == null || astrTextItems.Length == 0) { bRetVal = false; }
                    vstrDebugMsg = "string Splitted to ";
                    if (bRetVal == true)
                    {
                        vstrDebugMsg += "[" + astrTextItems.Length.ToString() + "]-Items: ";
                        foreach (string strItem in astrTextItems) { vstrDebugMsg += "\"" + strItem + "\","; }
                    }
                    else { vstrDebugMsg += "No-Items..."; }
                    DebugViewer.DebugView.Write((bRetVal == true) ? DebugViewer.DebugView.MsgTypes.Info : DebugViewer.DebugView.MsgTypes.Warning, DebugViewer.DebugView.MsgSubTypes.None, "frmChequeDetails", "CmbOpr_strGetText", vstrDebugMsg);
                }

                if (bRetVal == true)
                {
                    // Calls the array overload defined above. The array is already filtered and
                    // trimmed, so its first element is the first usable item.
                    strTextItem = CmbOpr_strGetText(astrTextItems);
                    if (string.IsNullOrWhiteSpace(strTextItem)) { bRetVal = false; }
                    vstrDebugMsg = "Text-Item " + ((bRetVal == true) ? "is \"" + strTextItem + "\"." : "Empty...");
                    DebugViewer.DebugView.Write((bRetVal == true) ? DebugViewer.DebugView.MsgTypes.Info : DebugViewer.DebugView.MsgTypes.Warning, DebugViewer.DebugView.MsgSubTypes.None, "frmChequeDetails", "CmbOpr_strGetText", vstrDebugMsg);
                }

                if (bRetVal == true)
                {
                    strTxt_Output = strTextItem.Trim();//Get the first text item.
                }

                vstrDebugMsg = "End(" + ((bRetVal == true) ? "OK) - " : "Error)...") + "\"" + strTxt_Output + "\".";
                DebugViewer.DebugView.Write((bRetVal == true) ? DebugViewer.DebugView.MsgTypes.InfoEx : DebugViewer.DebugView.MsgTypes.Error, DebugViewer.DebugView.MsgSubTypes.None, "frmChequeDetails", "CmbOpr_strGetText", vstrDebugMsg);
                return strTxt_Output;
            }
            catch (Exception ex)
            {
                string vstrDebugMsg = "Fatal Error..." + ex.Message;
                DebugViewer.DebugView.Write(DebugViewer.DebugView.MsgTypes.Error, DebugViewer.DebugView.MsgSubTypes.None, "frmChequeDetails", "CmbOpr_strGetText", vstrDebugMsg);
                return "";
            }
        }

        /// <summary>
        /// Fills one option combo box, chosen by its 1-based index from 1 to 4, with the items
        /// parsed from that field's settings text. It returns false only for an index out of range
        /// or an exception. A disabled field or a field with no parsable items still returns true
        /// and leaves its combo box empty.
        /// </summary>
        public bool CmbView_OptField_SetItems(int iFieldIdx)
        {// Functionality: Sets the OptField(x) ComboBox-Items.
            try
            {
                bool bRetVal = true;
                bool bRetOptFieldSkip = false;
                string vstrDebugMsg = "";
                int iItem_Nr = 0;
                int iOptField_ItemCount = 0;
                OptFieldTyp strucOptFieldSet = new OptFieldTyp(0);
                string[] astrOptField_Items = new string[] { };

                vstrDebugMsg = "Start(FieldIdx=" + iFieldIdx.ToString() + ").";
                DebugViewer.DebugView.Write(DebugViewer.DebugView.MsgTypes.InfoEx, DebugViewer.DebugView.MsgSubTypes.None, "frmChequeDetails", "CmbView_OptField_SetItems", vstrDebugMsg);

                // Indexes outside 1..4 are rejected before any control is touched, so no combo box
                // is cleared on bad input.
                if (iFieldIdx < 1 || iFieldIdx > 4) { bRetVal = false; }
                if (bRetVal == false)
                {
                    vstrDebugMsg = "Input-Vars Mismatch...";
                    DebugViewer.DebugView.Write(DebugViewer.DebugView.MsgTypes.Warning, DebugViewer.DebugView.MsgSubTypes.None, "frmChequeDetails", "CmbView_OptField_SetItems", vstrDebugMsg);
                }

                if (bRetVal == true)
                {
                    // The list is cleared before the settings are checked. A repeated call
                    // therefore never appends duplicates, and a field that turns out disabled or
                    // empty ends with no items.
                    switch (iFieldIdx)
                    {//Clear previous items.
                        case 1: { cmbOptField1.Items.Clear(); break; }
                        case 2: { cmbOptField2.Items.Clear(); break; }
                        case 3: { cmbOptField3.Items.Clear(); break; }
                        case 4: { cmbOptField4.Items.Clear(); break; }
                        default: break;
                    }
                }

                if (bRetVal == true)
                {//Load OptField info item.
                    switch (iFieldIdx)
                    {//Copy the static OptField(x) var to local var.
                        // Picks the settings for the chosen index. Its enable flag and its items
                        // text drive the rest of the method.
                        case 1: { strucOptFieldSet = m_eOptField1; break; }
                        case 2: { strucOptFieldSet = m_eOptField2; break; }
                        case 3: { strucOptFieldSet = m_eOptField3; break; }
                        case 4: { strucOptFieldSet = m_eOptField4; break; }
                        default: { bRetVal = false; break; }
                    }
                    vstrDebugMsg = "Loaded OptField(" + iFieldIdx.ToString() + ") var (TextItems=\"" + strucOptFieldSet.strTextItems + "\").";
                    DebugViewer.DebugView.Write((bRetVal == true) ? DebugViewer.DebugView.MsgTypes.Info : DebugViewer.DebugView.MsgTypes.Warning, DebugViewer.DebugView.MsgSubTypes.None, "frmChequeDetails", "CmbView_OptField_SetItems", vstrDebugMsg);
                }

                if (bRetVal == true)
                {//Check OptField enable.
                    // A disabled field only sets the skip flag. The remaining steps are bypassed,
                    // but bRetVal stays true, so the caller sees success.
                    if (strucOptFieldSet.bEn == false) { bRetOptFieldSkip = true; }
                    vstrDebugMsg = "ComboBox Items-Add Skipped (ComboBox(var) is disabled)...";
                    DebugViewer.DebugView.Write(DebugViewer.DebugView.MsgTypes.Warning, DebugViewer.DebugView.MsgSubTypes.None, "frmChequeDetails", "CmbView_OptField_SetItems", vstrDebugMsg);
                }

                if (bRetVal == true && bRetOptFieldSkip == false)
                {//Split OptField(x) Text Items to string array.
                    // The splitter returns an empty array rather than null on failure, so the item
                    // count becomes 0 and the add step logs that there is nothing to add.
                    astrOptField_Items = CmbOpr_astrGetTextItems(strucOptFieldSet.strTextItems);
                    iOptField_ItemCount = (astrOptField_Items != null) ? astrOptField_Items.Length : 0;
                    vstrDebugMsg = "Calculated " + ((iOptField_ItemCount > 0) ? iOptField_ItemCount.ToString() : "No") + " Items.";
                    DebugViewer.DebugView.Write((iOptField_ItemCount > 0) ? DebugViewer.DebugView.MsgTypes.Info : DebugViewer.DebugView.MsgTypes.Warning, DebugViewer.DebugView.MsgSubTypes.None, "frmChequeDetails", "CmbView_OptField_SetItems", vstrDebugMsg);
                }

                if (bRetVal == true && bRetOptFieldSkip == false)
                {//Add string array items to ComboBox items list.
                    if (iOptField_ItemCount > 0)
                    {
                        vstrDebugMsg = "Adding " + iOptField_ItemCount.ToString() + " Items to OptField(" + iFieldIdx.ToString() + ") - ";
                        iItem_Nr = 0;
                        // Items are added in the order they appear in the settings text, and equal
                        // texts are added again each time they appear. Each pass goes through the
                        // same index switch, so only the chosen combo box is filled.
                        foreach (string strItem in astrOptField_Items)
                        {
                            switch (iFieldIdx)
                            {//Load ComboBox list.
                                case 1: { cmbOptField1.Items.Add(strItem); break; }
                                case 2: { cmbOptField2.Items.Add(strItem); break; }
                                case 3: { cmbOptField3.Items.Add(strItem); break; }
                                case 4: { cmbOptField4.Items.Add(strItem); break; }
                                default: break;
                            }
                            vstrDebugMsg += "[" + iItem_Nr.ToString() + "]:\"" + strItem + "\", ";
                            ++iItem_Nr;
                        }
                        vstrDebugMsg += ".";
                    }
                    else { vstrDebugMsg = "No Items to add to ComboBox..."; }
                    DebugViewer.DebugView.Write(DebugViewer.DebugView.MsgTypes.InfoEx, DebugViewer.DebugView.MsgSubTypes.None, "frmChequeDetails", "CmbView_OptField_SetItems", vstrDebugMsg);
                }

                vstrDebugMsg = "End(" + ((bRetVal == true) ? "OK)." : "Error)..." + ((bRetOptFieldSkip == true) ? "[Skipped]..." : ""));
                DebugViewer.DebugView.Write((bRetVal == true && bRetOptFieldSkip == false) ? DebugViewer.DebugView.MsgTypes.InfoEx : DebugViewer.DebugView.MsgTypes.Error, DebugViewer.DebugView.MsgSubTypes.None, "frmChequeDetails", "CmbView_OptField_SetItems", vstrDebugMsg);
                // True means the index was valid and no exception occurred. It does not mean that
                // any items were added.
                return bRetVal;
            }
            catch (Exception ex)
            {
                string vstrDebugMsg = "Fatal Error..." + ex.Message;
                DebugViewer.DebugView.Write(DebugViewer.DebugView.MsgTypes.Error, DebugViewer.DebugView.MsgSubTypes.None, "frmChequeDetails", "CmbView_OptField_SetItems", vstrDebugMsg);
                return false;
            }
        }//public bool CmbView_OptField_SetItems(int iFieldIdx)

        /// <summary>
        /// Refills all four option combo boxes from their current settings and returns true only if
        /// all four calls returned true.
        /// </summary>
        public bool CmbView_OptFields_SetItems()
        {// Functionality: Sets all OptField ComboBox-Items
            try
            {
                bool bRetVal = true;
                bool bRet_OptField1 = true;
                bool bRet_OptField2 = true;
                bool bRet_OptField3 = true;
                bool bRet_OptField4 = true;
                string vstrDebugMsg = "Start.";
                DebugViewer.DebugView.Write(DebugViewer.DebugView.MsgTypes.InfoEx, DebugViewer.DebugView.MsgSubTypes.None, "frmChequeDetails", "CmbView_OptFields_SetItems", vstrDebugMsg);

                // Each result is stored in its own variable before they are combined. All four
                // fields are therefore processed even if an earlier one fails, and the log can
                // report the result of each field.
                bRet_OptField1 = CmbView_OptField_SetItems(1);
                bRet_OptField2 = CmbView_OptField_SetItems(2);
                bRet_OptField3 = CmbView_OptField_SetItems(3);
                bRet_OptField4 = CmbView_OptField_SetItems(4);
                bRetVal = bRet_OptField1 && bRet_OptField2 && bRet_OptField3 && bRet_OptField4;

                vstrDebugMsg = "Option-Fields ComboBox-Items " + ((bRetVal == true) ? "Were Loaded OK." : "Loading Mismatch...[1]:" + ((bRet_OptField1 == true) ? "OK" : "Error") + ",[2]:" + ((bRet_OptField2 == true) ? "OK" : "Error") + ",[3]:" + ((bRet_OptField3 == true) ? "OK" : "Error") + ",[4]:" + ((bRet_OptField4 == true) ? "OK" : "Error") + "...");
                DebugViewer.DebugView.Write((bRetVal == true) ? DebugViewer.DebugView.MsgTypes.Info : DebugViewer.DebugView.MsgTypes.Warning, DebugViewer.DebugView.MsgSubTypes.None, "frmChequeDetails", "CmbView_OptFields_SetItems", vstrDebugMsg);

                vstrDebugMsg = "End(" + ((bRetVal == true) ? "OK)." : "Error)...");
                DebugViewer.DebugView.Write((bRetVal == true) ? DebugViewer.DebugView.MsgTypes.InfoEx : DebugViewer.DebugView.MsgTypes.Error, DebugViewer.DebugView.MsgSubTypes.None, "frmChequeDetails", "CmbView_OptFields_SetItems", vstrDebugMsg);
                return bRetVal;
            }
            catch (Exception ex)
            {
                string vstrDebugMsg = "Fatal Error..." + ex.Message;
                DebugViewer.DebugView.Write(DebugViewer.DebugView.MsgTypes.Error, DebugViewer.DebugView.MsgSubTypes.None, "frmChequeDetails", "CmbView_OptFields_SetItems", vstrDebugMsg);
                return false;
            }
        }


        /// <summary> Sets the error motifs on the GUI </summary>
        private void SetFieldError(FieldTypes eFieldType)
        {
            try
            {
                string strMsg = "Setting Field error (" + eFieldType.ToString() + ")...";
                DebugViewer.DebugView.Write(DebugViewer.DebugView.MsgTypes.Warning, DebugViewer.DebugView.MsgSubTypes.None, "frmChequeDetails", "SetFieldError", strMsg);

                // Every background starts as the OK color, so a call clears the highlight left by
                // an earlier error. At most one field ends up marked.
                Color bkAmount = c_FieldBkColor_OK;
                Color bkDate = c_FieldBkColor_OK;
                Color bkChequeNo = c_FieldBkColor_OK;
                Color bkBankNo = c_FieldBkColor_OK;
                Color bkBranchNo = c_FieldBkColor_OK;
                Color bkOpCode = c_FieldBkColor_OK;
                Color bkAccountNo = c_FieldBkColor_OK;
                Color bkOption1 = c_FieldBkColor_OK;
                Color bkOption2 = c_FieldBkColor_OK;
                Color bkOption3 = c_FieldBkColor_OK;
                Color bkOption4 = c_FieldBkColor_OK;

                // Only the chosen field gets the error color and focus. FieldTypes.None, or any
                // value not listed, falls to default and simply resets every listed background
                // with no change of focus.
                switch (eFieldType)
                {
                    // Select with the text length as the start and 0 as the length puts the caret
                    // after the last character without selecting text, so the user can go on
                    // typing at the end.
                    case FieldTypes.Amount: { bkAmount = c_FieldBkColor_Error; tbxAmount.Focus(); tbxAmount.Select(tbxAmount.Text.Length, 0); break; }
                    // The date box also calls SelectAllField after placing the caret. Its whole
                    // text ends selected, so the next keystroke replaces the date.
                    case FieldTypes.Date: { bkDate = c_FieldBkColor_Error; mtbxPaymentDate.Focus(); mtbxPaymentDate.Select(mtbxPaymentDate.Text.Length, 0); SelectAllField(FieldTypes.Date); break; }
                    case FieldTypes.ChequeNo: { bkChequeNo = c_FieldBkColor_Error; tbxChequeNo.Focus(); tbxChequeNo.Select(tbxChequeNo.Text.Length, 0); break; }
                    case FieldTypes.BankNo: { bkBankNo = c_FieldBkColor_Error; tbxBankNo.Focus(); tbxBankNo.Select(tbxBankNo.Text.Length, 0); break; }
                    case FieldTypes.BranchNo: { bkBranchNo = c_FieldBkColor_Error; tbxBranchNo.Focus(); tbxBranchNo.Select(tbxBranchNo.Text.Length, 0); break; }
                    case FieldTypes.OprCode: { bkOpCode = c_FieldBkColor_Error; tbxActionCode.Focus(); tbxActionCode.Select(tbxActionCode.Text.Length, 0); break; }
                    case FieldTypes.AccountNo: { bkAccountNo = c_FieldBkColor_Error; tbxAccount.Focus(); tbxAccount.Select(tbxAccount.Text.Length, 0); break; }
                    case FieldTypes.Option1: { bkOption1 = c_FieldBkColor_Error; cmbOptField1.Focus(); cmbOptField1.Select(cmbOptField1.Text.Length, 0); break; }
                    case FieldTypes.Option2: { bkOption2 = c_FieldBkColor_Error; cmbOptField2.Focus(); cmbOptField2.Select(cmbOptField2.Text.Length, 0); break; }
                    case FieldTypes.Option3: { bkOption3 = c_FieldBkColor_Error; cmbOptField3.Focus(); cmbOptField3.Select(cmbOptField3.Text.Length, 0); break; }
                    case FieldTypes.Option4: { bkOption4 = c_FieldBkColor_Error; cmbOptField4.Focus(); cmbOptField4.Select(cmbOptField4.Text.Length, 0); break; }
                    default: break;
                }
                // All listed controls are written on every call. This is how the highlight of an
                // earlier error is removed when a different field, or none, is now at fault.
                tbxAmount.BackColor = bkAmount;
                tbxChequeNo.BackColor = bkChequeNo;
                tbxBankNo.BackColor = bkBankNo;
                tbxBranchNo.BackColor = bkBranchNo;
                tbxActionCode.BackColor = bkOpCode;
                tbxAccount.BackColor = bkAccountNo;
                cmbOptField1.BackColor = bkOption1;
                cmbOptField2.BackColor = bkOption2;
                cmbOptField3.BackColor = bkOption3;
                cmbOptField4.BackColor = bkOption4;

            }//try
            catch (Exception ex)
            {
                string strMsg = "Fatal Error..." + ex.Message;
                DebugViewer.DebugView.Write(DebugViewer.DebugView.MsgTypes.Error, DebugViewer.DebugView.MsgSubTypes.None, "frmChequeDetails", "SetFieldError", strMsg);
            }
        }//private void SetFieldError(FieldTypes eFieldType)

        /// <summary> Selects the given field, if pos in field: start any other pos in the field to delete has no effect! </summary>
        private void SelectAllField(FieldTypes eFieldType)
        {
            try
            {
                string strMsg = "Start Field selection (" + eFieldType.ToString() + ")...";
                DebugViewer.DebugView.Write(DebugViewer.DebugView.MsgTypes.InfoEx, DebugViewer.DebugView.MsgSubTypes.None, "frmChequeDetails", "SelectAllField", strMsg);

                // Selects the full text of the given field. For all fields except the date box,
                // focus is not changed here, so the selection shows only once that control has
                // focus.
                switch (eFieldType)
                {//Select whole text.
                    case FieldTypes.Amount: { tbxAmount.SelectionStart = 0; tbxAmount.SelectionLength = tbxAmount.TextLength; break; }
                    // The masked date box is focused first and then uses SelectAll, which selects
                    // its whole text.
                    case FieldTypes.Date: { mtbxPaymentDate.Focus(); mtbxPaymentDate.SelectAll(); break; }
                    case FieldTypes.ChequeNo: { tbxChequeNo.SelectionStart = 0; tbxChequeNo.SelectionLength = tbxChequeNo.TextLength; break; }
                    case FieldTypes.BankNo: { tbxBankNo.SelectionStart = 0; tbxBankNo.SelectionLength = tbxBankNo.TextLength; break; }
                    case FieldTypes.BranchNo: { tbxBranchNo.SelectionStart = 0; tbxBranchNo.SelectionLength = tbxBranchNo.TextLength; break; }
                    case FieldTypes.OprCode: { tbxActionCode.SelectionStart = 0; tbxActionCode.SelectionLength = tbxActionCode.TextLength; break; }
                    case FieldTypes.AccountNo: { tbxAccount.SelectionStart = 0; tbxAccount.SelectionLength = tbxAccount.TextLength; break; }
                    // Combo boxes use Text.Length because they have no TextLength property.
                    // Selecting on a combo box that has no text selects nothing.
                    case FieldTypes.Option1: { cmbOptField1.SelectionStart = 0; cmbOptField1.SelectionLength = cmbOptField1.Text.Length; break; }
                    case FieldTypes.Option2: { cmbOptField2.SelectionStart = 0; cmbOptField2.SelectionLength = cmbOptField2.Text.Length; break; }
                    case FieldTypes.Option3: { cmbOptField3.SelectionStart = 0; cmbOptField3.SelectionLength = cmbOptField3.Text.Length; break; }
                    case FieldTypes.Option4: { cmbOptField4.SelectionStart = 0; cmbOptField4.SelectionLength = cmbOptField4.Text.Length; break; }
                    default: break;
                }
                strMsg = "End.";
                DebugViewer.DebugView.Write(DebugViewer.DebugView.MsgTypes.Info, DebugViewer.DebugView.MsgSubTypes.None, "frmChequeDetails", "SelectAllField", strMsg);
            }//try
            catch (Exception ex)
            {
                string strMsg = "Fatal Error..." + ex.Message;
                DebugViewer.DebugView.Write(DebugViewer.DebugView.MsgTypes.Error, DebugViewer.DebugView.MsgSubTypes.None, "frmChequeDetails", "SelectAllField", strMsg);
            }
        }//private void SelectAllField(FieldTypes eFieldType)

        /// <summary>
        /// Handles key release in the payment-date box. Only Enter is acted on: it validates the
        /// date and then the other fields. On success it either moves focus into the option fields
        /// or clicks OK. On failure it highlights the field at fault.
        /// </summary>
        private void mtbxPaymentDate_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                // KeyUp is used, so the check runs once the Enter key is released. Every other key
                // passes through without any action.
                if (e.KeyCode == Keys.Return)
                {
                    Boolean bRetVal = true;
                    Boolean bRetDate = true;
                    Boolean bRetCurrent = true;
                    Boolean bRet_OtherFields = true;
                    string strMsg;
                    FieldTypes eFirstErrField = FieldTypes.None;

                    // The date is checked first. If it is invalid, the other fields are not
                    // checked at all, and the error branch marks the date.
                    bRetVal = dateTimeInputHandler.dateIsValid();
                    if (!bRetVal) { bRetCurrent = false; }

                    if (bRetVal)
                    {
                        // eAreAllFieldsOK reports the first field that fails, or FieldTypes.None
                        // when all pass. The field it returns is the one highlighted below.
                        eFirstErrField = eAreAllFieldsOK(false, false);
                        if (eFirstErrField != FieldTypes.None) { bRetVal = false; bRet_OtherFields = false; }
                    }

                    // Is All OK?
                    if (bRetVal == true)
                    {
                        strMsg = "Field OK: Date is \"" + mtbxPaymentDate.Text + "\".";
                        DebugViewer.DebugView.Write(DebugViewer.DebugView.MsgTypes.Info, DebugViewer.DebugView.MsgSubTypes.Event, "frmChequeDetails", "mtbxPaymentDate_KeyPress", strMsg);

                        Sounds.Sounds.bSound(Sounds.Sounds.SoundTypes.Success);
                        // Focus jumps to the option fields only when all of these hold: not all
                        // option fields are filled, option field 1 is enabled, and the pass
                        // counter is still 0 or below. If any fails, Enter submits through the OK
                        // button.
                        if (!bAreAllOptFieldsFull() && m_eOptField1.bEn && m_OptFields_iNofPassesToOptFieldsRegion <= 0) // Is there optional fields
                        {//Go to the first optional field.
                            // Incrementing the counter makes the next successful Enter click OK
                            // instead of jumping back into the option fields. This holds for as
                            // long as the counter stays above zero.
                            m_OptFields_iNofPassesToOptFieldsRegion++; // Dont't go back to optional fields

                            // Focus goes to the first option field that is both enabled and
                            // writable. If none qualifies, focus returns to the date box.
                            if (m_eOptField1.bEn == true && m_eOptField1.bReadOnly == false) { cmbOptField1.Focus(); }
                            else if (m_eOptField2.bEn == true && m_eOptField2.bReadOnly == false) { cmbOptField2.Focus(); }
                            else if (m_eOptField3.bEn == true && m_eOptField3.bReadOnly == false) { cmbOptField3.Focus(); }
                            else if (m_eOptField4.bEn == true && m_eOptField4.bReadOnly == false) { cmbOptField4.Focus(); }
                            else { mtbxPaymentDate.Focus(); }
                        }
                        else
                        {
                            // PerformClick runs the OK button's Click handling, so pressing Enter
                            // in the date box submits the form the same way a mouse click does.
                            btnOK.PerformClick(); // For key only
                        }
                    }
                    else
                    {
                        // An invalid date always highlights the date box. Otherwise the first
                        // failing field from eAreAllFieldsOK is highlighted and focused.
                        if (!bRetDate || !bRetCurrent) { SetFieldError(FieldTypes.Date); }
                        else { SetFieldError(eFirstErrField); }
                        strMsg = "Field Error: Date is \"" + mtbxPaymentDate.Text + "\"... ";
                        strMsg += (bRetDate) ? "[Convert OK], " : "[Convert ERR], ";
                        strMsg += (bRetCurrent) ? "[Current OK], " : "[Current ERR], ";
                        strMsg += (bRet_OtherFields) ? "[Others OK]." : "[Others ERR].";
                        DebugViewer.DebugView.Write(DebugViewer.DebugView.MsgTypes.Error, DebugViewer.DebugView.MsgSubTypes.Event, "frmChequeDetails", "mtbxPaymentDate_KeyPress", strMsg);
                        // A warning sound is played on every failed Enter, alongside the log
                        // entry, while the success path plays the success sound.
                        Sounds.Sounds.bSound(Sounds.Sounds.SoundTypes.Warning);
                    }
                }

            }//try
            catch (Exception ex)
            {
                // Exceptions in the handler are only logged. The key press is then ignored, and no
                // error color or sound is applied.
                string strMsg = "Fatal Error..." + ex.Message;
                DebugViewer.DebugView.Write(DebugViewer.DebugView.MsgTypes.Error, DebugViewer.DebugView.MsgSubTypes.Event, "frmChequeDetails", "mtbxPaymentDate_KeyPress", strMsg);
            }
        }
    }
}
