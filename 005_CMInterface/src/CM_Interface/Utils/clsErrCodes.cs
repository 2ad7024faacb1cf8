/*
 * Maps the one-byte status codes defined here to readable descriptions. The codes are public
 * constants grouped by their high hex digit, and each code that has a lookup case has a private
 * static description string. Those strings start empty and get their texts only in Init, so
 * InitClassVars must run before GetErrCodeDescription; otherwise known codes come back as empty
 * strings. Any code without a case in the lookup, including every value above 255, returns the
 * fixed "No Matching Error Description!" text.
 */
using System;

using CM_Interface.Utils.DebugViewer;

namespace CM_Interface.Utils
{
    /// <summary>
    /// All members are static, so the descriptions are process-wide and a call to InitClassVars
    /// resets them for every caller.
    /// </summary>
    public class clsErrCodes
    {
        /// <summary>
        /// Public lock for callers that read or reinitialise the descriptions together;
        /// GetErrCodeDescription and Init do not take it themselves.
        /// </summary>
        public static readonly object m_lockGenErrCodesAccess = new object();

        /// <summary>
        /// 0x00 means success; its description is "OK" once the class has been initialised.
        /// </summary>
        public const byte c_strERR_CODE_OK = (byte)(0x00);

        /// <summary>
        /// The 0x1x codes cover general device state and MICR reading. GetErrCodeDescription has no
        /// case for 0x19 to 0x1E, so these return the unknown text.
        /// </summary>
        public const byte c_strERR_CODE_GENERAL_BUSY = (byte)(0x11);
        public const byte c_strERR_CODE_NO_MEDIA = (byte)(0x12);
        public const byte c_strERR_CODE_MICR_HEAD_PROB = (byte)(0x13);
        public const byte c_strERR_CODE_MICR_OPERATION = (byte)(0x19);
        public const byte c_strERR_CODE_MICR_READ = (byte)(0x1A);
        public const byte c_strERR_CODE_DOCUMENT_JAM = (byte)(0x1B);
        public const byte c_strERR_CODE_CANCELED = (byte)(0x1C);
        public const byte c_strERR_CODE_INCORRECT_SIZE = (byte)(0x1D);
        public const byte c_strERR_CODE_INTERRUPTED = (byte)(0x1E);
        /// <summary>
        /// 0x21–0x25 are interval-array packet problems, described in Init as missing, out of
        /// sequence, wrong type, packed over the limit, and empty.
        /// </summary>
        public const byte c_strERR_CODE_LONG_INTERVAL_ARR1 = (byte)(0x21);
        public const byte c_strERR_CODE_LONG_INTERVAL_ARR2 = (byte)(0x22);
        public const byte c_strERR_CODE_LONG_INTERVAL_ARR3 = (byte)(0x23);
        public const byte c_strERR_CODE_LONG_INTERVAL_ARR4 = (byte)(0x24);
        public const byte c_strERR_CODE_ARRAY_NOT_EXIST = (byte)(0x25);
        /// <summary>
        /// 0x31 reports that the OCR process failed.
        /// </summary>
        public const byte c_strERR_CODE_OCR_FAIL = (byte)(0x31);
        /// <summary>
        /// 0x41–0x48 are printer states. 0x41 is described as ready when not printing and no media
        /// when printing, and 0x46 means printing is in progress, so not every code in this group
        /// is an error.
        /// </summary>
        public const byte c_strERR_CODE_PRINT_NO_MEDIA = (byte)(0x41);
        public const byte c_strERR_CODE_PRINT_INTERRUPTED = (byte)(0x42);
        public const byte c_strERR_CODE_PRINTER_MODULE_NOT_READY = (byte)(0x43);
        public const byte c_strERR_CODE_PRINT_PORT_NOT_READY = (byte)(0x44);
        public const byte c_strERR_CODE_PRINT_JAM = (byte)(0x45);
        public const byte c_strERR_CODE_PRINTING = (byte)(0x46);
        public const byte c_strERR_CODE_PRINTING_SAFETY_TIMEOUT = (byte)(0x47);
        public const byte c_strERR_CODE_PRINT_FAIL = (byte)(0x48);
        /// <summary>
        /// 0x51–0x55 are the same five packet problems as 0x21–0x25, but for TIFF intervals;
        /// 0x56–0x59 cover image size and CIS checks.
        /// </summary>
        public const byte c_strERR_CODE_CIS_INTERVAL_ARR1 = (byte)(0x51);
        public const byte c_strERR_CODE_CIS_INTERVAL_ARR2 = (byte)(0x52);
        public const byte c_strERR_CODE_CIS_INTERVAL_ARR3 = (byte)(0x53);
        public const byte c_strERR_CODE_CIS_INTERVAL_ARR4 = (byte)(0x54);
        public const byte c_strERR_CODE_CIS_ARRAY_NOT_EXIST = (byte)(0x55);
        public const byte c_strERR_CODE_CIS_UNFIT_SIZE = (byte)(0x56);
        public const byte c_strERR_CODE_CIS_OVERLAPPED_SIDE = (byte)(0x57);
        public const byte c_strERR_CODE_CIS_INTERNAL_SEQ_PB = (byte)(0x58);
        public const byte c_strERR_CODE_CIS_INTERNAL_LOGIC_PB = (byte)(0x59);
        /// <summary>
        /// 0x61–0x65 repeat the five packet problems for scan intervals.
        /// </summary>
        public const byte c_strERR_CODE_SCAN_INTERVAL_ARR1 = (byte)(0x61);
        public const byte c_strERR_CODE_SCAN_INTERVAL_ARR2 = (byte)(0x62);
        public const byte c_strERR_CODE_SCAN_INTERVAL_ARR3 = (byte)(0x63);
        public const byte c_strERR_CODE_SCAN_INTERVAL_ARR4 = (byte)(0x64);
        public const byte c_strERR_CODE_SCAN_ARRAY_NOT_EXIST = (byte)(0x65);

        /// <summary>
        /// 0x71–0x7C are MICR read results by side and confidence, with and without VOID detection.
        /// 0x73 reports a high-confidence read, so these codes carry outcomes rather than only
        /// failures.
        /// </summary>
        public const byte c_strERR_CODE_MICR_NO_READ_BOTH_SIDES = (byte) (0x71);
        public const byte c_strERR_CODE_MICR_LOW_CONFID_BOTH_SIDES = (byte) (0x72);
        public const byte c_strERR_CODE_MICR_HIGH_CONFID_BOTH_SIDES = (byte) (0x73);
        public const byte c_strERR_CODE_MICR_NO_READ_NO_VOID_BOTH_SIDES = (byte) (0x74);
        public const byte c_strERR_CODE_MICR_LOW_CONFID_NO_VOID_BOTH_SIDES = (byte) (0x75);
        public const byte c_strERR_CODE_MICR_HIGH_CONFID_NO_VOID_BOTH_SIDES = (byte) (0x76);
        public const byte c_strERR_CODE_MICR_NO_READ_VOID_FRONT = (byte) (0x77);
        public const byte c_strERR_CODE_MICR_LOW_CONFID_VOID_FRONT = (byte) (0x78);
        public const byte c_strERR_CODE_MICR_HIGH_CONFID_VOID_FRONT = (byte) (0x79);
        public const byte c_strERR_CODE_MICR_NO_READ_VOID_REAR = (byte) (0x7A);
        public const byte c_strERR_CODE_MICR_LOW_CONFID_VOID_REAR = (byte) (0x7B);
        public const byte c_strERR_CODE_MICR_HIGH_CONFID_VOID_REAR = (byte) (0x7C);

        /// <summary>
        /// 0x81 and 0x82 are card-operation results: a generic failure and an expired card.
        /// </summary>
        public const byte c_strERR_CODE_OPERATION_FAILED = (byte) (0x81);
        public const byte c_strERR_CODE_CARD_EXPIRED = (byte)(0x82);

        /// <summary>
        /// 0xF1 and 0xF2, at the top of the byte range, are communication and general failures.
        /// </summary>
        public const byte c_strERR_CODE_COMM_FAIL = (byte)(0xF1);
        public const byte c_strERR_CODE_GENERAL_FAIL = (byte)(0xF2);


        /// <summary>
        /// Returned for any code that has no case in GetErrCodeDescription. It is set here and
        /// again in Init, so it is valid even before initialisation.
        /// </summary>
        private static string m_strErrDescription_Unknown = "No Matching Error Description!";

        /// <summary>
        /// One description per code, named by the code's hex value; each stays empty until Init
        /// assigns its text.
        /// </summary>
        private static string m_strErrDescription_00 = "";
        private static string m_strErrDescription_11 = "";
        private static string m_strErrDescription_12 = "";
        private static string m_strErrDescription_13 = "";
        private static string m_strErrDescription_21 = "";
        private static string m_strErrDescription_22 = "";
        private static string m_strErrDescription_23 = "";
        private static string m_strErrDescription_24 = "";
        private static string m_strErrDescription_25 = "";
        private static string m_strErrDescription_31 = "";
        private static string m_strErrDescription_41 = "";
        private static string m_strErrDescription_42 = "";
        private static string m_strErrDescription_43 = "";
        private static string m_strErrDescription_44 = "";
        private static string m_strErrDescription_45 = "";
        private static string m_strErrDescription_46 = "";
        private static string m_strErrDescription_47 = "";
        private static string m_strErrDescription_48 = "";
        private static string m_strErrDescription_51 = "";
        private static string m_strErrDescription_52 = "";
        private static string m_strErrDescription_53 = "";
        private static string m_strErrDescription_54 = "";
        private static string m_strErrDescription_55 = "";
        private static string m_strErrDescription_56 = "";
        private static string m_strErrDescription_57 = "";
        private static string m_strErrDescription_58 = "";
        private static string m_strErrDescription_59 = "";
        private static string m_strErrDescription_61 = "";
        private static string m_strErrDescription_62 = "";
        private static string m_strErrDescription_63 = "";
        private static string m_strErrDescription_64 = "";
        private static string m_strErrDescription_65 = "";

        private static string m_strErrDescription_71 = "";
        private static string m_strErrDescription_72 = "";
        private static string m_strErrDescription_73 = "";
        private static string m_strErrDescription_74 = "";
        private static string m_strErrDescription_75 = "";
        private static string m_strErrDescription_76 = "";
        private static string m_strErrDescription_77 = "";
        private static string m_strErrDescription_78 = "";
        private static string m_strErrDescription_79 = "";
        private static string m_strErrDescription_7A = "";
        private static string m_strErrDescription_7B = "";
        private static string m_strErrDescription_7C = "";

        private static string m_strErrDescription_81 = "";
        private static string m_strErrDescription_82 = "";
        private static string m_strErrDescription_F1 = "";
        private static string m_strErrDescription_F2 = "";


        /// <summary>
        /// Call once at start-up, before any lookup. It runs Init, which fills every description,
        /// and calling it again just resets them to the same texts.
        /// </summary>
        public static void InitClassVars()
        {
            try
            {
                string strMsg = "Start.";
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.Call, "clsErrCodes", "InitClassVars()", strMsg);

                Init();

                strMsg = "End.";
                DebugView.Write(DebugView.MsgTypes.Info, DebugView.MsgSubTypes.Call, "clsErrCodes", "InitClassVars()", strMsg);
            }
            catch (Exception exc)
            {
                string strMsg = "Fatal Error..." + exc.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.Call, "clsErrCodes", "InitClassVars()", strMsg);
            }
        }


        /// <summary>
        /// Fills the descriptions in two passes: first every description is blanked, then each one
        /// gets its text. An exception part way through is only logged, and descriptions not yet
        /// reached keep what the blanking pass set.
        /// </summary>
        private static void Init()
        {
            try
            {
                m_strErrDescription_Unknown = "No Matching Error Description!";

                // Blanking pass: sets each description to empty before the texts are assigned
                // below.
                m_strErrDescription_00 = "";
                m_strErrDescription_11 = "";
                m_strErrDescription_12 = "";
                m_strErrDescription_13 = "";
                m_strErrDescription_21 = "";
                m_strErrDescription_22 = "";
                m_strErrDescription_23 = "";
                m_strErrDescription_24 = "";
                m_strErrDescription_25 = "";
                m_strErrDescription_31 = "";
                m_strErrDescription_41 = "";
                m_strErrDescription_42 = "";
                m_strErrDescription_43 = "";
                m_strErrDescription_44 = "";
                m_strErrDescription_45 = "";
                m_strErrDescription_46 = "";
                m_strErrDescription_47 = "";
                m_strErrDescription_48 = "";
                m_strErrDescription_51 = "";
                m_strErrDescription_52 = "";
                m_strErrDescription_53 = "";
                m_strErrDescription_54 = "";
                m_strErrDescription_55 = "";
                m_strErrDescription_56 = "";
                m_strErrDescription_57 = "";
                m_strErrDescription_58 = "";
                m_strErrDescription_59 = "";
                m_strErrDescription_61 = "";
                m_strErrDescription_62 = "";
                m_strErrDescription_63 = "";
                m_strErrDescription_64 = "";
                m_strErrDescription_65 = "";
                m_strErrDescription_71 = "";
                m_strErrDescription_72 = "";
                m_strErrDescription_73 = "";
                m_strErrDescription_74 = "";
                m_strErrDescription_75 = "";
                m_strErrDescription_76 = "";
                m_strErrDescription_77 = "";
                m_strErrDescription_78 = "";
                m_strErrDescription_79 = "";
                m_strErrDescription_7A = "";
                m_strErrDescription_7B = "";
                m_strErrDescription_7C = "";
                m_strErrDescription_81 = "";
                m_strErrDescription_F1 = "";
                m_strErrDescription_F2 = "";
                m_strErrDescription_F1 = "";
                m_strErrDescription_F2 = "";


                // Text pass: the unknown text is set again and each code gets its description;
                // these are the strings GetErrCodeDescription returns.
                m_strErrDescription_Unknown = "No Matching Error Description!";
                m_strErrDescription_00 = "OK";
                // 0x11 is marked as not always an error: a new Accept or Init call can see it
                // while a previous operation is still running.
                m_strErrDescription_11 = "General Busy (Not Always Error - Accept(Init) may be called while previous operation not ended)";
                m_strErrDescription_12 = "No Media";
                m_strErrDescription_13 = "MICR Head Problem";
                m_strErrDescription_21 = "Intervals Array Packet Missing";
                m_strErrDescription_22 = "Intervals Array Packet Sequence Problem";
                m_strErrDescription_23 = "Intervals Array Packet Type Mismatch";
                m_strErrDescription_24 = "Intervals Array Packets Packed Over Limit";
                m_strErrDescription_25 = "Intervals Array Empty / Sleeping";
                m_strErrDescription_31 = "OCR Process Failed";
                m_strErrDescription_41 = "Printer Ready (NP) / No Media (P)";
                m_strErrDescription_42 = "Printer Interrupted (case File not sent yet)";
                m_strErrDescription_43 = "Printing Head Not Ready in the first place";
                m_strErrDescription_44 = "Port Not Ready in the first place";
                m_strErrDescription_45 = "Printer Jam (may be happened while printing)";
                m_strErrDescription_46 = "Printing";
                m_strErrDescription_47 = "Printer Safety-Timer Expired";
                m_strErrDescription_48 = "Printing Failed";
                m_strErrDescription_51 = "Tiffs Intervals Array Packet Missing";
                m_strErrDescription_52 = "Tiffs Intervals Array Packet Sequence Problem";
                m_strErrDescription_53 = "Tiffs Intervals Array Packet Type Mismatch";
                m_strErrDescription_54 = "Tiffs Intervals Array Packets Packed Over Limit";
                m_strErrDescription_55 = "Tiffs Intervals Array Empty / Sleeping";
                m_strErrDescription_56 = "Tiffs Intervals Array Bad Size (> than Jpg Images Maximum Size)";
                m_strErrDescription_57 = "Document Not Full CIS Testing is done (not enough samples)";
                m_strErrDescription_58 = "Document Faulty (Zero size?)";
                m_strErrDescription_59 = "CIS Faulty (may be hardware damage)";
                m_strErrDescription_61 = "Scan Intervals Array Packet Missing";
                m_strErrDescription_62 = "Scan Intervals Array Packet Sequence Problem";
                m_strErrDescription_63 = "Scan Intervals Array Packet Type Mismatch";
                m_strErrDescription_64 = "Scan Intervals Array Packets Packed Over Limit";
                m_strErrDescription_65 = "Scan Intervals Array Empty / Sleeping";
                m_strErrDescription_71 = "MICR - No Read at Both Sides";
                m_strErrDescription_72 = "MICR - Low Confidence at Both Sides";
                m_strErrDescription_73 = "MICR - High Confidence at Both Sides";
                m_strErrDescription_74 = "MICR - No Read at Both Sides – VOID Not Detected";
                m_strErrDescription_75 = "MICR - Low Confidence at Both Sides – VOID Not Detected";
                m_strErrDescription_76 = "MICR - High Confidence at Both Sides – VOID Not Detected";
                m_strErrDescription_77 = "MICR - No Read at Front Side. VOID Detected at Front Side";
                m_strErrDescription_78 = "MICR - Low Confidence at Front Side. VOID Detected at Front Side";
                m_strErrDescription_79 = "MICR - High Confidence at Front Side. VOID Detected at Front Side";
                m_strErrDescription_7A = "MICR - No Read at Rear Side. VOID Detected at Rear Side";
                m_strErrDescription_7B = "MICR - Low Confidence at Rear Side. VOID Detected at Rear Side";
                m_strErrDescription_7C = "MICR - High Confidence at Rear Side. VOID Detected at Rear Side";
                m_strErrDescription_81 = "Card Operations Failed (Generic)";
                m_strErrDescription_82 = "Card Expired";
                m_strErrDescription_F1 = "Communication / Bus General Failure";
                m_strErrDescription_F2 = "General Failure";
                m_strErrDescription_F1 = "Communication / Bus General Failure";
                m_strErrDescription_F2 = "General Failure";
            }
            catch (Exception exc)
            {
                string strMsg = "Fatal Error..." + exc.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.Call, "clsErrCodes", "Init()", strMsg);
            }
        }

        /// <summary>
        /// Returns the description for dwErrCode. The byte constants widen to uint in the case
        /// labels, so values 0–255 are compared directly and anything larger falls through to the
        /// unknown text. For example, 0x45 returns the jam description, while 0x19 or 0x300 returns
        /// the unknown text.
        /// </summary>
        public static string GetErrCodeDescription (uint dwErrCode)
        {
            // Starting from the unknown text means any unmatched code, or an exception inside the
            // switch, still returns a usable string.
            string strRetDesc = m_strErrDescription_Unknown;

            try
            {
                switch (dwErrCode)
                {
                    // Each case returns the field whose suffix is the code's hex value. Adding a
                    // code needs four things: a constant, a field, a text in Init and a case here.
                    case c_strERR_CODE_OK:
                        strRetDesc = m_strErrDescription_00;
                        break;
                    case c_strERR_CODE_GENERAL_BUSY:
                        strRetDesc = m_strErrDescription_11;
                        break;
                    case c_strERR_CODE_NO_MEDIA:
                        strRetDesc = m_strErrDescription_12;
                        break;
                    case c_strERR_CODE_MICR_HEAD_PROB:
                        strRetDesc = m_strErrDescription_13;
                        break;
                    // Interval-array packet codes 0x21–0x24 map to descriptions 21–24, and 0x25
                    // (array missing or empty) maps to 25.
                    case c_strERR_CODE_LONG_INTERVAL_ARR1:
                        strRetDesc = m_strErrDescription_21;
                        break;
                    case c_strERR_CODE_LONG_INTERVAL_ARR2:
                        strRetDesc = m_strErrDescription_22;
                        break;
                    case c_strERR_CODE_LONG_INTERVAL_ARR3:
                        strRetDesc = m_strErrDescription_23;
                        break;
                    case c_strERR_CODE_LONG_INTERVAL_ARR4:
                        strRetDesc = m_strErrDescription_24;
                        break;
                    case c_strERR_CODE_ARRAY_NOT_EXIST:
                        strRetDesc = m_strErrDescription_25;
                        break;
                    case c_strERR_CODE_OCR_FAIL:
                        strRetDesc = m_strErrDescription_31;
                        break;
                    // Print group: each printer code maps one-to-one to descriptions 41–48.
                    case c_strERR_CODE_PRINT_NO_MEDIA:
                        strRetDesc = m_strErrDescription_41;
                        break;
                    case c_strERR_CODE_PRINT_INTERRUPTED:
                        strRetDesc = m_strErrDescription_42;
                        break;
                    case c_strERR_CODE_PRINTER_MODULE_NOT_READY:
                        strRetDesc = m_strErrDescription_43;
                        break;
                    case c_strERR_CODE_PRINT_PORT_NOT_READY:
                        strRetDesc = m_strErrDescription_44;
                        break;
                    case c_strERR_CODE_PRINT_JAM:
                        strRetDesc = m_strErrDescription_45;
                        break;
                    case c_strERR_CODE_PRINTING:
                        strRetDesc = m_strErrDescription_46;
                        break;
                    case c_strERR_CODE_PRINTING_SAFETY_TIMEOUT:
                        strRetDesc = m_strErrDescription_47;
                        break;
                    case c_strERR_CODE_PRINT_FAIL:
                        strRetDesc = m_strErrDescription_48;
                        break;
                    // CIS group 0x51–0x59. The constants for 0x57 to 0x59 are named
                    // overlapped-side and internal sequence and logic problems, and their texts
                    // describe incomplete CIS testing, a faulty document and faulty CIS hardware.
                    case c_strERR_CODE_CIS_INTERVAL_ARR1:
                        strRetDesc = m_strErrDescription_51;
                        break;
                    case c_strERR_CODE_CIS_INTERVAL_ARR2:
                        strRetDesc = m_strErrDescription_52;
                        break;
                    case c_strERR_CODE_CIS_INTERVAL_ARR3:
                        strRetDesc = m_strErrDescription_53;
                        break;
                    case c_strERR_CODE_CIS_INTERVAL_ARR4:
                        strRetDesc = m_strErrDescription_54;
                        break;
                    case c_strERR_CODE_CIS_ARRAY_NOT_EXIST:
                        strRetDesc = m_strErrDescription_55;
                        break;
                    case c_strERR_CODE_CIS_UNFIT_SIZE:
                        strRetDesc = m_strErrDescription_56;
                        break;
                    case c_strERR_CODE_CIS_OVERLAPPED_SIDE:
                        strRetDesc = m_strErrDescription_57;
                        break;
                    case c_strERR_CODE_CIS_INTERNAL_SEQ_PB:
                        strRetDesc = m_strErrDescription_58;
                        break;
                    case c_strERR_CODE_CIS_INTERNAL_LOGIC_PB:
                        strRetDesc = m_strErrDescription_59;
                        break;
                    case c_strERR_CODE_SCAN_INTERVAL_ARR1:
                        strRetDesc = m_strErrDescription_61;
                        break;
                    case c_strERR_CODE_SCAN_INTERVAL_ARR2:
                        strRetDesc = m_strErrDescription_62;
                        break;
                    case c_strERR_CODE_SCAN_INTERVAL_ARR3:
                        strRetDesc = m_strErrDescription_63;
                        break;
                    case c_strERR_CODE_SCAN_INTERVAL_ARR4:
                        strRetDesc = m_strErrDescription_64;
                        break;
                    case c_strERR_CODE_SCAN_ARRAY_NOT_EXIST:
                        strRetDesc = m_strErrDescription_65;
                        break;
                    // MICR side and confidence results 0x71 to 0x7C, including the letter-suffixed
                    // fields 7A–7C.
                    case c_strERR_CODE_MICR_NO_READ_BOTH_SIDES:
                        strRetDesc = m_strErrDescription_71;
                        break;
                    case c_strERR_CODE_MICR_LOW_CONFID_BOTH_SIDES:
                        strRetDesc = m_strErrDescription_72;
                        break;
                    case c_strERR_CODE_MICR_HIGH_CONFID_BOTH_SIDES:
                        strRetDesc = m_strErrDescription_73;
                        break;
                    case c_strERR_CODE_MICR_NO_READ_NO_VOID_BOTH_SIDES:
                        strRetDesc = m_strErrDescription_74;
                        break;
                    case c_strERR_CODE_MICR_LOW_CONFID_NO_VOID_BOTH_SIDES:
                        strRetDesc = m_strErrDescription_75;
                        break;
                    case c_strERR_CODE_MICR_HIGH_CONFID_NO_VOID_BOTH_SIDES:
                        strRetDesc = m_strErrDescription_76;
                        break;
                    case c_strERR_CODE_MICR_NO_READ_VOID_FRONT:
                        strRetDesc = m_strErrDescription_77;
                        break;
                    case c_strERR_CODE_MICR_LOW_CONFID_VOID_FRONT:
                        strRetDesc = m_strErrDescription_78;
                        break;
                    case c_strERR_CODE_MICR_HIGH_CONFID_VOID_FRONT:
                        strRetDesc = m_strErrDescription_79;
                        break;
                    case c_strERR_CODE_MICR_NO_READ_VOID_REAR:
                        strRetDesc = m_strErrDescription_7A;
                        break;
                    case c_strERR_CODE_MICR_LOW_CONFID_VOID_REAR:
                        strRetDesc = m_strErrDescription_7B;
                        break;
                    case c_strERR_CODE_MICR_HIGH_CONFID_VOID_REAR:
                        strRetDesc = m_strErrDescription_7C;
                        break;
                    // Card codes 0x81 and 0x82.
                    case c_strERR_CODE_OPERATION_FAILED:
                        strRetDesc = m_strErrDescription_81;
                        break;
                    case c_strERR_CODE_CARD_EXPIRED:
                        strRetDesc = m_strErrDescription_82;
                        break;
                    // Communication and general failure codes at the top of the byte range.
                    case c_strERR_CODE_COMM_FAIL:
                        strRetDesc = m_strErrDescription_F1;
                        break;
                    case c_strERR_CODE_GENERAL_FAIL:
                        strRetDesc = m_strErrDescription_F2;
                        break;
                }
            }
            catch (Exception exc)
            {
                // An exception is only logged; the caller still gets strRetDesc, which holds the
                // unknown text or the match found before the failure.
                string strMsg = "Fatal Error..." + exc.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.Call, "clsErrCodes", "GetErrCodeDescription()", strMsg);
            }

            return strRetDesc;
        }

    }
}
