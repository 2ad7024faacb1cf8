/*
 * Handles the Enter key in the amount box of the cheque details form. It first adjusts the amount,
 * then checks the payment date and, only if the date is valid, the other required fields. On
 * success it logs, plays a success sound and moves focus to an optional field or the payment date
 * box. On failure it marks the offending field, logs which check failed and plays a warning sound.
 * The form's Dispose override releases the designer components.
 */
using System;
using System.Windows.Forms;
using PRIRENIX.Utils.DebugViewer;
using PRIRENIX.Utils.Sounds;

namespace PRIRENIX{
    public partial class frmChequeDetails : Form{

        #region sendKeys routines
        // Making use of the remote enter & backspace keys has to be done via sendKeys
        private void tbxAmount_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e){
            try{
                // Only Return is acted on; every other key leaves the handler without doing
                // anything.
                if(e.KeyCode == Keys.Return){

                    Boolean bConvOK = true;
                    Boolean bFormatOK = true;
                    Boolean bDateOK = true;
                    Boolean bOthersOK = true;
                    DateTime currentDate = DateTime.Now;
                    string Msg;
                    PRIRENIX.frmChequeDetails.FieldTypes eFieldMissing = PRIRENIX.frmChequeDetails.FieldTypes.None;


                    // The amount is adjusted before any check, so it stays adjusted even when
                    // validation fails.
                    adjustAmount();

                    bConvOK = dateTimeInputHandler.dateIsValid();

                    if (!bConvOK)
                    {
                        bDateOK = false;
                    }


                    if (bConvOK)
                    {
                        // A result other than None names the field that is missing, and that field
                        // is marked as the error below.
                        eFieldMissing = eAreAllFieldsOK(false, false);
                        if (eFieldMissing != PRIRENIX.frmChequeDetails.FieldTypes.None)
                        {
                            bConvOK = false;
                            bOthersOK = false;
                        }
                    }

                   

                    if (bConvOK)
                    {
                        Msg = "Field OK: Date is \"" + mtbxPaymentDate.Text + "\".";
                        DebugView.Write(DebugView.MsgTypes.Info, DebugView.MsgSubTypes.Event, "frmChequeDetails", "mtbxPaymentDate_KeyPress", Msg);
                        Sounds.bSound(Sounds.SoundTypes.Success);
                        // The optional fields are offered only while some are still empty, the
                        // first one is enabled, and the pass counter is still at zero or below.
                        // For example, a counter of 0 becomes 1 here, so the next successful Enter
                        // skips this branch and goes to the date box.
                        if (!bAreAllOptFieldsFull() && m_eOptField1.bEn && m_OptFields_iNofPassesToOptFieldsRegion <= 0)
                        {
                            m_OptFields_iNofPassesToOptFieldsRegion++;
                            // Fields are tried in order from 1 to 4, and the first one that is
                            // enabled and not read-only takes focus. If none qualifies, focus goes
                            // to the date box.
                            if (m_eOptField1.bEn && !m_eOptField1.bReadOnly)
                            {
                                cmbOptField1.Focus();
                            }
                            else if (m_eOptField2.bEn && !m_eOptField2.bReadOnly)
                            {
                                cmbOptField2.Focus();
                            }
                            else if (m_eOptField3.bEn && !m_eOptField3.bReadOnly)
                            {
                                cmbOptField3.Focus();
                            }
                            else if (m_eOptField4.bEn && !m_eOptField4.bReadOnly)
                            {
                                cmbOptField4.Focus();
                            }
                            else
                            {
                                mtbxPaymentDate.Focus();
                            }
                        }
                        else
                        {
                            mtbxPaymentDate.Focus();
                        }
                    }
                    else
                    {
                        // An invalid date takes precedence; otherwise the missing field reported
                        // by eAreAllFieldsOK is marked.
                        if(!bFormatOK || !bDateOK){
                            SetFieldError(PRIRENIX.frmChequeDetails.FieldTypes.Date);
                        }else{
                            SetFieldError(eFieldMissing);
                        }
                        Msg = "Field Error: Date is \"" + mtbxPaymentDate.Text + "\"... ";
                        // Each check adds its own OK/ERR tag, so the log shows which stage failed.
                        Msg += bFormatOK == true ? "[Convert OK], " : "[Convert ERR], ";
                        Msg += bDateOK == true ? "[Current OK], " : "[Current ERR], ";
                        Msg += bOthersOK == true ? "[Others OK]." : "[Others ERR].";
                        DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.Event, "frmChequeDetails", "mtbxPaymentDate_KeyPress", Msg);
                        Sounds.bSound(Sounds.SoundTypes.Warning);
                    }
                }
            }
            catch (Exception exc){
                // Exceptions are logged and swallowed, so a failure never propagates out of the
                // key event.
                string Msg;
                Msg = "Fatal Error..." + exc.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.Event, "frmChequeDetails", "mtbxPaymentDate_KeyPress", Msg);
            }
        }
        #endregion

        protected override void Dispose(bool disposing){
            // Components are disposed only on an explicit dispose call, before the base Form
            // cleans up.
            if(disposing && components != null){
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
