/*
 * Keeps three counters in static fields: a running total, a number of envelopes and a number of
 * cheques in the current envelope. Callers clear, increment, decrement or read them by passing an
 * enum selector. Each public method logs a start message, changes or reads the fields the selector
 * picks, logs an end message whose severity follows the outcome, and returns true or false instead
 * of throwing. Clearing goes through the private setter with zero, while increment and decrement
 * change the fields directly. The All selector acts on all three fields for writes but is rejected
 * by the reader.
 */
using System;

namespace PRIRENIX.VX.Docs.DataHandler
{
    // VenusX
    /// <summary>
    /// Class grouping all counter handling/management
    /// (i.e. Total, Number-of-Envelopes, Number-of-Cheques-In-Current-Envelope, etc).
    /// </summary>
    public static class sclsVXData_Counters
    {
        /// <summary>
        /// Writes dwVal into the counter or counters picked by eType, and All writes the same value
        /// into all three fields. A selector outside the four enum members, such as
        /// (CountersTypes)7, reaches the default branch, returns false and leaves every field
        /// unchanged. In this class only bClear calls it, and always with 0.
        /// </summary>
        private static bool bSet(CountersTypes eType, UInt32 dwVal)
        {
            /// <summary>
            /// Internal function that sets a specific counter (depending of its eType) with a given value.
            /// Span across 3 counters of type: Total, NofEnvelopes, NofChequesInCurEnv.
            /// </summary>
            /// <param name="eType">To select counter type/s we want to set with value.</param>
            /// <param name="dwVal">Value to be set to the counter/s.</param>
            /// <returns>Boolean result.</returns>
            try
            {
                Boolean bret;

                // The start trace is written at InfoEx level before any field changes, so a
                // request appears in the log even when it later fails.
                String strDBGmsg = "Start (Type=" + eType.ToString() + " , Val=" + dwVal.ToString() + ").";
                Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.InfoEx,
                                                  Utils.DebugViewer.DebugView.MsgSubTypes.None,
                                                  "sclsVXData_Counters",
                                                  "bSet", strDBGmsg);

                // Success is assumed up front, and only the default branch of the switch turns it
                // to false.
                bret = true;
                switch (eType)
                {
                    // All fans out to every field: bSet(All, 0) zeroes the total, the envelope
                    // count and the cheque count together.
                    case CountersTypes.All:
                        m_Counter_dwTotal = dwVal;
                        m_Counter_dwNofEnvelopes = dwVal;
                        m_Counter_dwNofChequesInCurEnv = dwVal;
                        break;
                    case CountersTypes.Total:
                        m_Counter_dwTotal = dwVal;
                        break;
                    case CountersTypes.NofEnvelopes:
                        m_Counter_dwNofEnvelopes = dwVal;
                        break;
                    case CountersTypes.NofChequesInCurEnv:
                        m_Counter_dwNofChequesInCurEnv = dwVal;
                        break;
                    default:
                        bret = false;
                        break;
                }

                strDBGmsg = "End(OK=" + bret.ToString() + ").";
                // The end trace is Info when a known selector was handled and Error when the
                // selector fell to default; the other methods use the same rule.
                Utils.DebugViewer.DebugView.Write(bret == true ? Utils.DebugViewer.DebugView.MsgTypes.Info : Utils.DebugViewer.DebugView.MsgTypes.Error,
                                                  Utils.DebugViewer.DebugView.MsgSubTypes.None,
                                                  "sclsVXData_Counters",
                                                  "bSet", strDBGmsg);
                return bret;

            }
            catch (Exception exc) //Any unhandled exception
            {
                // Any exception, including one from the logging calls, is logged as Error and
                // reported as false rather than propagated, so a false result does not prove the
                // fields were left untouched.
                String strDBGmsg = "Fatal Error..." + exc.Message;
                Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.Error,
                                                  Utils.DebugViewer.DebugView.MsgSubTypes.None,
                                                  "sclsVXData_Counters",
                                                  "bSet", strDBGmsg);
                return false;
            }
        }

        /// <summary>
        /// Resets the selected counter or counters to zero by handing eType to bSet with the value
        /// 0. Both methods write their own start and end traces, so one clear produces two nested
        /// pairs of log lines. The result is bSet's, so an unknown selector yields false and
        /// changes nothing.
        /// </summary>
        public static Boolean bClear(CountersTypes eType)
        {
            /// <summary>
            /// Clear/Preset a specific counter given its type
            /// (i.e. Total, NofEnvelopes, NofChequesInCurEnv)
            /// </summary>
            /// <param name="eType">To select counter type/s we want to clear.</param>
            /// <returns>Boolean result.</returns>
            try
            {
                Boolean bret;

                String strDBGmsg = "Start (Type=" + eType.ToString() + ").";
                Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.InfoEx,
                                                    Utils.DebugViewer.DebugView.MsgSubTypes.None,
                                                    "sclsVXData_Counters",
                                                    "bClear", strDBGmsg);
                
                // Zero is the only value passed to the private setter in this class, and All
                // clears all three counters at once.
                bret = bSet(eType,0);
                strDBGmsg = "End (OK=" + bret.ToString() + ").";
                Utils.DebugViewer.DebugView.Write(bret == true ? Utils.DebugViewer.DebugView.MsgTypes.Info : Utils.DebugViewer.DebugView.MsgTypes.Error,
                                                    Utils.DebugViewer.DebugView.MsgSubTypes.None,
                                                    "sclsVXData_Counters",
                                                    "bClear", strDBGmsg);
                return bret;

            }
            catch (Exception exc) //Any unhandled exception
            {
                String strDBGmsg = "Fatal Error..." + exc.Message;
                Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.Error,
                                                    Utils.DebugViewer.DebugView.MsgSubTypes.None,
                                                    "sclsVXData_Counters",
                                                    "bClear", strDBGmsg);
                return false;
            }
        }

        /// <summary>
        /// Adds one to the counter or counters picked by eType. With All, counts of 4, 2 and 1
        /// become 5, 3 and 2 in one call. No upper limit is checked: at UInt32.MaxValue the ++
        /// wraps to 0 in C#'s default unchecked context. In a checked build it throws
        /// OverflowException instead, which the catch turns into false.
        /// </summary>
        public static Boolean bInc(CountersTypes eType)
        {
            /// <summary>
            /// Increases a specific counter given its type
            /// (i.e. Total, NofEnvelopes, NofChequesInCurEnv)
            /// </summary>
            /// <param name="eType">To select counter type we want to increment.</param>
            try
            {
                Boolean bret;

                String strDBGmsg = "Start (Type=" + eType.ToString() + ").";
                Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.InfoEx,
                                                    Utils.DebugViewer.DebugView.MsgSubTypes.None,
                                                    "sclsVXData_Counters",
                                                    "bInc", strDBGmsg);
                // Stays true for the four enum members and is set false only by the default
                // branch.
                bret = true;
                switch (eType)
                {
                    // All advances the total, the envelope count and the current envelope's cheque
                    // count together, each by exactly one.
                    case CountersTypes.All:
                        m_Counter_dwTotal++;
                        m_Counter_dwNofEnvelopes++;
                        m_Counter_dwNofChequesInCurEnv++;
                        break;
                    case CountersTypes.Total:
                        m_Counter_dwTotal++;
                        break;
                    case CountersTypes.NofEnvelopes:
                        m_Counter_dwNofEnvelopes++;
                        break;
                    case CountersTypes.NofChequesInCurEnv:
                        m_Counter_dwNofChequesInCurEnv++;
                        break;
                    default:
                        bret = false;
                        break;
                }
                strDBGmsg = "End (OK=" + bret.ToString() + ").";
                Utils.DebugViewer.DebugView.Write(bret == true ? Utils.DebugViewer.DebugView.MsgTypes.Info : Utils.DebugViewer.DebugView.MsgTypes.Error,
                                                    Utils.DebugViewer.DebugView.MsgSubTypes.None,
                                                    "sclsVXData_Counters",
                                                    "bInc", strDBGmsg);
                return bret;

            }
            catch (Exception exc) //Any unhandled exception
            {
                String strDBGmsg = "Fatal Error..." + exc.Message;
                Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.Error,
                                                    Utils.DebugViewer.DebugView.MsgSubTypes.None,
                                                    "sclsVXData_Counters",
                                                    "bInc", strDBGmsg);
                return false;
            }
        }

        /// <summary>
        /// Subtracts one from the counter or counters picked by eType but never goes below zero: 5
        /// becomes 4, and 0 stays 0. An unknown selector returns false with no field changed.
        /// </summary>
        public static Boolean bDec(CountersTypes eType)
        {
            /// <summary>
            /// Decrement a specific counter given its type (i.e. Total, NofEnvelopes, NofChequesInCurEnv).
            /// It checks limits in order not to have negative values.
            /// </summary>
            /// <param name="eType">To select counter type we want to decrement.</param>
            try
            {
                Boolean bret;

                String strDBGmsg = "Start (Type=" + eType.ToString() + ").";
                Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.InfoEx,
                                                    Utils.DebugViewer.DebugView.MsgSubTypes.None,
                                                    "sclsVXData_Counters",
                                                    "bDec", strDBGmsg);
                // As in the other methods, success is assumed until the default branch is reached.
                bret = true;

                switch (eType)
                {
                    // With All, each field is clamped separately, so counts of 3, 0 and 1 become
                    // 2, 0 and 0 rather than the whole call failing.
                    case CountersTypes.All:
                        // The test before subtracting matters because the fields are unsigned: 0 -
                        // 1 on a UInt32 would wrap to 4294967295 instead of becoming negative. The
                        // outer cast keeps the conditional's result typed as UInt32.
                        m_Counter_dwTotal = (UInt32)(m_Counter_dwTotal > 0 ? m_Counter_dwTotal - 1 : 0);
                        m_Counter_dwNofEnvelopes = (UInt32)(m_Counter_dwNofEnvelopes > 0 ? m_Counter_dwNofEnvelopes - 1 : 0);
                        m_Counter_dwNofChequesInCurEnv = (UInt32)(m_Counter_dwNofChequesInCurEnv > 0 ? m_Counter_dwNofChequesInCurEnv - 1 : 0);
                        break;
                    case CountersTypes.Total:
                        m_Counter_dwTotal = (UInt32)(m_Counter_dwTotal > 0 ? m_Counter_dwTotal - 1 : 0);
                        break;
                    case CountersTypes.NofEnvelopes:
                        m_Counter_dwNofEnvelopes = (UInt32)(m_Counter_dwNofEnvelopes > 0 ? m_Counter_dwNofEnvelopes - 1 : 0);
                        break;
                    case CountersTypes.NofChequesInCurEnv:
                        m_Counter_dwNofChequesInCurEnv = (UInt32)(m_Counter_dwNofChequesInCurEnv > 0 ? m_Counter_dwNofChequesInCurEnv - 1 : 0);
                        break;
                    default:
                        bret = false;
                        break;
                }
                strDBGmsg = "End (OK=" + bret.ToString() + ").";
                Utils.DebugViewer.DebugView.Write(bret == true ? Utils.DebugViewer.DebugView.MsgTypes.Info : Utils.DebugViewer.DebugView.MsgTypes.Error,
                                                    Utils.DebugViewer.DebugView.MsgSubTypes.None,
                                                    "sclsVXData_Counters",
                                                    "bDec", strDBGmsg);
                return bret;

            }
            catch (Exception exc) //Any unhandled exception
            {
                String strDBGmsg = "Fatal Error..." + exc.Message;
                Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.Error,
                                                  Utils.DebugViewer.DebugView.MsgSubTypes.None,
                                                  "sclsVXData_Counters",
                                                  "bDec", strDBGmsg);
                return false;
            }
        }

        /// <summary>
        /// Copies one counter into pdwVal. Unlike the write methods, All is not accepted here: it
        /// falls to the default branch, so the call returns false and pdwVal is left at 0.
        /// </summary>
        public static Boolean bGet(CountersTypes eType, ref UInt32 pdwVal)
        {
            /// <summary>
            /// Retrieves a specific counter given its type (i.e. Total, NofEnvelopes, NofChequesInCurEnv)
            /// </summary>
            /// <param name="eType">To select counter type we want to know count.</param>
            /// <param name="pdwVal">Receives the count value of the specific type.</param>
            /// <returns>Boolean result.</returns>
            try
            {
                Boolean bret;

                String strDBGmsg = "Start (Type=" + eType.ToString() + ").";
                Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.InfoEx,
                                                    Utils.DebugViewer.DebugView.MsgSubTypes.None,
                                                    "sclsVXData_Counters",
                                                    "bGet", strDBGmsg);
                bret = true;
                // pdwVal is zeroed before the switch, so whenever the selector is rejected the
                // caller gets 0 rather than whatever it passed in.
                pdwVal = 0;
                switch (eType)
                {
                    case CountersTypes.Total:
                        pdwVal = m_Counter_dwTotal;
                        break;
                    case CountersTypes.NofEnvelopes:
                        pdwVal = m_Counter_dwNofEnvelopes;
                        break;
                    case CountersTypes.NofChequesInCurEnv:
                        pdwVal = m_Counter_dwNofChequesInCurEnv;
                        break;
                    default:
                        bret = false;
                        break;
                }
                // The end trace includes the value read, which is 0 on a rejected selector, so a
                // log line alone shows what the caller received.
                strDBGmsg = "End (OK=" + bret.ToString() + " , Val=" + pdwVal.ToString() + ").";
                Utils.DebugViewer.DebugView.Write(bret == true ? Utils.DebugViewer.DebugView.MsgTypes.Info : Utils.DebugViewer.DebugView.MsgTypes.Error,
                                                    Utils.DebugViewer.DebugView.MsgSubTypes.None,
                                                    "sclsVXData_Counters",
                                                    "bGet", strDBGmsg);
                // Returning true means pdwVal now holds the current value of exactly one of the
                // three fields.
                return bret;
            }
            catch (Exception exc) //Any unhandled exception
            {
                String strDBGmsg = "Fatal Error..." + exc.Message;
                // If logging throws after pdwVal was assigned, the ref parameter keeps that value
                // even though the method returns false.
                Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.Error,
                                                    Utils.DebugViewer.DebugView.MsgSubTypes.None,
                                                    "sclsVXData_Counters",
                                                    "bGet", strDBGmsg);
                return false;
            }
        }

        /// <summary>
        /// The three counter fields are static, so every caller shares them for the life of the
        /// application domain. They start at zero and change only through bSet, bInc and bDec.
        /// </summary>
        private static UInt32 m_Counter_dwTotal = 0;
        /// <summary>
        /// This is the envelope count that NofEnvelopes selects. It moves independently of the
        /// total unless All is used.
        /// </summary>
        private static UInt32 m_Counter_dwNofEnvelopes = 0;
        /// <summary>
        /// This is the cheque count for the current envelope that NofChequesInCurEnv selects.
        /// Nothing here resets it when the envelope count changes, so that pairing is left to
        /// callers.
        /// </summary>
        private static UInt32 m_Counter_dwNofChequesInCurEnv = 0;
        public static readonly Object m_lockGenAccess = new object();
        /// <summary>
        /// The enum is stored as a byte: All is 0, and Total, NofEnvelopes and NofChequesInCurEnv
        /// follow as 1, 2 and 3. Any other byte cast to this type reaches the default branch of
        /// every switch and gives false.
        /// </summary>
        public enum CountersTypes : byte
        {
            All = 0x00,
            Total,
            NofEnvelopes,
            NofChequesInCurEnv
        }
    }
}
