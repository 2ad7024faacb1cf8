/*
 * Declares the managed side of the native GandS_CM.dll interface: integer constants for result
 * codes, device types, zero-based COM port indices and bit-packed option words, then the extern
 * entry points and the structs they fill. A caller builds an options word by ORing flags from
 * different mask groups and passes it as dwOptions. It then checks the returned Byte against the
 * RES_ values. Text goes out as ANSI strings and comes back through caller-supplied StringBuilder
 * buffers, with the buffer size passed alongside. Sequential structs keep field order and sizes in
 * step with what the native side reads and writes through ref parameters.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;

namespace CMPro.API
{
    /// <summary>
    /// Static holder only, so callers reach everything as nested members such as
    /// clsCMProApi.CMProConstants and clsCMProApi.CMProMethods.
    /// </summary>
    public static class clsCMProApi
    {
        /// <summary>
        /// The constants are plain ints, so each needs a cast to the Byte or UInt32 parameter it is
        /// passed to. Option flags come in groups, and each group has a _MASK covering its bits.
        /// Groups within one family do not overlap, so they combine with OR and are read back with
        /// AND. For example, READ_OPT_EJECT_REAR_BIN | READ_OPT_STAMP_AT_MID is 0x0002 | 0x0010 =
        /// 0x0012, and 0x0012 &amp; READ_OPT_EJECT_MASK gives back 0x0002.
        /// </summary>
        public class CMProConstants
        {
            /// <summary>
            /// These are generic outcome codes; the RES_ERROR_* and RES_READ_* values further down
            /// extend this numbering.
            /// </summary>
            public const int RES_OK = 0;
            public const int RES_ERROR = 1;

            /// <summary>
            /// Mask and ON value are equal, so translation is on exactly when (mode &amp; MASK) ==
            /// ON. For example, 0x03 &amp; 0x01 = 0x01 is on, and 0x02 &amp; 0x01 = 0 is off.
            /// </summary>
            public const int GSDLL_OPRMODE_TRANSLATION_MASK = 0x01;
            public const int GSDLL_OPRMODE_TRANSLATION_ON = 0x01;

            public const int CM_TYPE_UNKNOWN = 0;

            public const int CM_TYPE_MANUAL = 10;
            public const int CM_TYPE_AUTO = 11;
            public const int CM_TYPE_MANUAL_SMALL = 12;
            public const int CM_TYPE_CM2 = 13;
            public const int CM_TYPE_CMSCAN = 14;

            /// <summary>
            /// Port indices are zero-based, so COMn is n - 1: COM1 is 0 and COM12 is 11. Every
            /// value fits in a Byte, which the byComNo parameters take after a cast.
            /// </summary>
            public const int RS232_COM1 = 0;
            public const int RS232_COM2 = 1;
            public const int RS232_COM3 = 2;
            public const int RS232_COM4 = 3;
            public const int RS232_COM5 = 4;
            public const int RS232_COM6 = 5;
            public const int RS232_COM7 = 6;
            public const int RS232_COM8 = 7;
            public const int RS232_COM9 = 8;
            public const int RS232_COM10 = 9;
            public const int RS232_COM11 = 10;
            public const int RS232_COM12 = 11;
            public const int RS232_COM13 = 12;
            public const int RS232_COM14 = 13;
            public const int RS232_COM15 = 14;
            public const int RS232_COM16 = 15;
            public const int RS232_COM17 = 16;
            public const int RS232_COM18 = 17;
            public const int RS232_COM19 = 18;
            public const int RS232_COM20 = 19;
            public const int RS232_COM21 = 20;
            public const int RS232_COM22 = 21;
            public const int RS232_COM23 = 22;
            public const int RS232_COM24 = 23;
            public const int RS232_COM25 = 24;
            public const int RS232_COM26 = 25;
            public const int RS232_COM27 = 26;
            public const int RS232_COM28 = 27;
            public const int RS232_COM29 = 28;
            public const int RS232_COM30 = 29;
            public const int RS232_COM31 = 30;
            public const int RS232_COM32 = 31;
            public const int RS232_COM33 = 32;
            public const int RS232_COM34 = 33;
            public const int RS232_COM35 = 34;
            public const int RS232_COM36 = 35;
            public const int RS232_COM37 = 36;
            public const int RS232_COM38 = 37;
            public const int RS232_COM39 = 38;
            public const int RS232_COM40 = 39;

            /// <summary>
            /// The two special selectors sit at the top of the byte range, well clear of the 0 to
            /// 39 port indices.
            /// </summary>
            public const int RS232_COM_AUTO = 254;
            public const int RS232_COM_NONE = 255;

            public const int OCR_TYPE_B_EUROBANKING = 0;
            public const int OCR_TYPE_B_LIMITED_ALFA = 1;
            public const int OCR_TYPE_A_EUROBANKING = 2;
            public const int OCR_TYPE_E13B_OPTICALLY = 3;
            public const int OCR_TYPE_A_EUROBANKING_NUMS = 4;

            public const int OPENCH_OPT_FAST_MODE_ENABLE = 0x0001;
            public const int OPENCH_OPT_FAST_MODE_MASK = 0x0001;

            /// <summary>
            /// Eject mode lives in the low three bits. Zero means default, so an options word that
            /// leaves this field unset keeps the default eject.
            /// </summary>
            public const int READ_OPT_EJECT_DEFAULT = 0x0000;
            public const int READ_OPT_EJECT_FRONT_BIN = 0x0001;
            public const int READ_OPT_EJECT_REAR_BIN = 0x0002;
            public const int READ_OPT_EJECT_STAY_INSIDE = 0x0003;
            public const int READ_OPT_EJECT_MASK = 0x0007;

            /// <summary>
            /// Stamp position takes bits 3 and 4. The values 0x08, 0x10 and 0x18 are 1, 2 and 3
            /// shifted left by 3, so (options &amp; READ_OPT_STAMP_MASK) &gt;&gt; 3 recovers 0 to
            /// 3.
            /// </summary>
            public const int READ_OPT_STAMP_DEFAULT = 0x0000;
            public const int READ_OPT_STAMP_AT_LEFT = 0x0008;
            public const int READ_OPT_STAMP_AT_MID = 0x0010;
            public const int READ_OPT_STAMP_AT_RIGHT = 0x0018;
            public const int READ_OPT_STAMP_MASK = 0x0018;

            /// <summary>
            /// Bit 0x0040 is the same disable flag in the read, stamp and print option families.
            /// </summary>
            public const int READ_OPT_CM_ACCESS_DISABLE = 0x0040;
            public const int READ_OPT_CM_ACCESS_MASK = 0x0040;

            public const int READMAGCARD_OPT_TYPE_REGULAR = 0x0000;
            public const int READMAGCARD_OPT_TYPE_FROM_MEMORY = 0x0001;
            public const int READMAGCARD_OPT_TYPE_MASK = 0x0001;

            public const int STAMP_OPT_DOCPOS_DEFAULT = 0x0000;
            public const int STAMP_OPT_DOCPOS_INPUT_BIN = 0x0001;
            public const int STAMP_OPT_DOCPOS_IN_PATH_STAMP = 0x0002;
            public const int STAMP_OPT_DOCPOS_IN_PATH_SKIP = 0x0003;
            public const int STAMP_OPT_DOCPOS_MASK = 0x0007;

            public const int STAMP_OPT_POS_DEFAULT = 0x0000;
            public const int STAMP_OPT_POS_AT_LEFT = 0x0008;
            public const int STAMP_OPT_POS_AT_MID = 0x0010;
            public const int STAMP_OPT_POS_AT_RIGHT = 0x0018;
            public const int STAMP_OPT_POS_MASK = 0x0018;

            public const int STAMP_OPT_CM_ACCESS_DISABLE = 0x0040;
            public const int STAMP_OPT_CM_ACCESS_MASK = 0x0040;

            public const int STAMP_OPT_RETURN_IMMEDIATELY = 0x0080;
            public const int STAMP_OPT_RETURN_IMMEDIATELY_MASK = 0x0080;

            //These options are applicable only for stamping options that include front-rear
            //(for example STAMP_OPT_PREBNK2_IND_P03_FR and similar numbers).
            public const int STAMP_OPT_SIDE_F = 0x0000;
            /// <summary>
            /// Side uses bits 11 and 12, and front is zero, so front is also the default. No stamp
            /// value uses the full 0x1800, while the print family below gives it to
            /// PRINT_OPT_SIDE_FR_R.
            /// </summary>
            public const int STAMP_OPT_SIDE_R = 0x0800;
            public const int STAMP_OPT_SIDE_FR = 0x1000;
            public const int STAMP_OPT_SIDE_MASK = 0x1800;

            /// <summary>
            /// Same eject layout and values as the read options, so the low three bits mean the
            /// same in both families.
            /// </summary>
            public const int PRINT_OPT_EJECT_DEFAULT = 0x0000;
            public const int PRINT_OPT_EJECT_FRONT_BIN = 0x0001;
            public const int PRINT_OPT_EJECT_REAR_BIN = 0x0002;
            public const int PRINT_OPT_EJECT_STAY_INSIDE = 0x0003;
            public const int PRINT_OPT_EJECT_MASK = 0x0007;

            /// <summary>
            /// PRINT_OPT_PREP_STAMP (0x0008) and PRINT_OPT_PREP_STAMP2 (0x0100) are distinct bits
            /// with their own masks, so either can be set without touching the other.
            /// </summary>
            public const int PRINT_OPT_PREP_STAMP = 0x0008;
            public const int PRINT_OPT_PREP_STAMP_MASK = 0x0008;

            public const int PRINT_OPT_HEB_ADJUST_DISABLE = 0x0010;
            public const int PRINT_OPT_HEB_ADJUST_MASK = 0x0010;

            /// <summary>
            /// Bit 0x0020 also serves as FILLCHQ_OPT_PAYEE_ONLY_ENABLE below, so its meaning
            /// depends on which call the options word is built for.
            /// </summary>
            public const int PRINT_OPT_DIAGONAL_ENABLE = 0x0020;
            public const int PRINT_OPT_DIAGONAL_MASK = 0x0020;

            public const int FILLCHQ_OPT_PAYEE_ONLY_ENABLE = 0x0020;
            public const int FILLCHQ_OPT_PAYEE_ONLY_MASK = 0x0020;

            public const int PRINT_OPT_CM_ACCESS_DISABLE = 0x0040;
            public const int PRINT_OPT_CM_ACCESS_MASK = 0x0040;

            public const int PRINT_OPT_RETURN_IMMEDIATELY = 0x0080;
            public const int PRINT_OPT_RETURN_IMMEDIATELY_MASK = 0x0080;

            public const int PRINT_OPT_PREP_STAMP2 = 0x0100;
            public const int PRINT_OPT_PREP_STAMP2_MASK = 0x0100;

            /// <summary>
            /// First-line direction uses bits 9 and 10. Zero leaves the direction to the document
            /// position, 0x0200 forces forward and 0x0400 forces backward.
            /// </summary>
            public const int PRINT_OPT_1ST_LINE_DIR_BY_DOC_POS = 0x0000;
            public const int PRINT_OPT_1ST_LINE_DIR_FORCE_FWD = 0x0200;
            public const int PRINT_OPT_1ST_LINE_DIR_FORCE_BKWD = 0x0400;
            public const int PRINT_OPT_1ST_LINE_DIR_MASK = 0x0600;

            /// <summary>
            /// Side uses bits 11 and 12, the same bits as STAMP_OPT_SIDE_*, and all four
            /// combinations are defined here.
            /// </summary>
            public const int PRINT_OPT_SIDE_F = 0x0000;
            public const int PRINT_OPT_SIDE_R = 0x0800;
            public const int PRINT_OPT_SIDE_FR_F = 0x1000;
            public const int PRINT_OPT_SIDE_FR_R = 0x1800;
            public const int PRINT_OPT_SIDE_MASK = 0x1800;

            /// <summary>
            /// Slope uses bits 13 and 14, holding the values 0 to 3 shifted left by 13; for
            /// example, MID is 0x4000 &gt;&gt; 13 = 2. A full example: PRINT_OPT_EJECT_FRONT_BIN |
            /// PRINT_OPT_SIDE_R | PRINT_OPT_DIAGONAL_ENABLE | PRINT_OPT_DIAGONAL_SLOPE_MID = 0x0001
            /// | 0x0800 | 0x0020 | 0x4000 = 0x4821.
            /// </summary>
            public const int PRINT_OPT_DIAGONAL_SLOPE_DEF = 0x0000;
            public const int PRINT_OPT_DIAGONAL_SLOPE_MAX = 0x2000;
            public const int PRINT_OPT_DIAGONAL_SLOPE_MID = 0x4000;
            public const int PRINT_OPT_DIAGONAL_SLOPE_MIN = 0x6000;
            public const int PRINT_OPT_DIAGONAL_SLOPE_MASK = 0x6000;

            /// <summary>
            /// Bit 15 is the highest print option bit. The options word is passed as UInt32, so it
            /// fits with room to spare.
            /// </summary>
            public const int PRINT_OPT_NUMS_WITHOUT_DLMTR_EN = 0x8000;
            public const int PRINT_OPT_NUMS_WITHOUT_DLMTR_MASK = 0x8000;

            public const int RESET_OPT_RETURN_IMMEDIATELY = 0x0080;
            public const int RESET_OPT_RETURN_IMMEDIATELY_MASK = 0x0080;

            public const int BANKNOTE_TYPE_NIS = 0;

            public const int READER_NORMAL = 0;
            public const int READER_OCR_OLD = 1;

            /// <summary>
            /// Further error codes follow. The numbering jumps from 4 to 9, and RES_ERROR (1)
            /// remains the generic failure.
            /// </summary>
            public const int RES_ERROR_PC_COMM = 2;
            public const int RES_ERROR_SENDING = 3;
            public const int RES_ERROR_CM_NOT_RESPONDING = 4;
            public const int RES_ERROR_GENERAL = 9;
            public const int RES_ERROR_PARAMS = 10;
            public const int RES_ERROR_CMD_TOO_LONG = 11;
            public const int RES_ERROR_NO_PRINTER_HEAD = 12;

            /// <summary>
            /// This warning shares the value 10 with RES_ERROR_PARAMS, so the number alone cannot
            /// tell them apart without knowing which call returned it. For the same reason, one
            /// switch cannot list both as case labels.
            /// </summary>
            public const int RES_READ_WARNING_DOC_QM = 10;

            public const int RES_READ_ERROR_NO_ANSWER = 20;
            /// <summary>
            /// NO_CODELINE and DOC_JAM are both 21, so they cannot be told apart by value.
            /// </summary>
            public const int RES_READ_ERROR_NO_CODELINE = 21;
            public const int RES_READ_ERROR_DOC_JAM = 21;
            public const int RES_READ_ERROR_GENERAL = 22;
            public const int RES_READ_ERROR_CMD_FRAME = 23;
            public const int RES_READ_ERROR_ILLEGAL_CMD = 24;
            public const int RES_READ_ERROR_CM_BUSY = 25;
            public const int RES_READ_ERROR_CMD_WRONG_PARAMS = 26;
            public const int RES_READ_ERROR_TIMEOUT = 27;
            public const int RES_READ_ERROR_READ_MODULE = 28;

            /// <summary>
            /// Status codes group by high nibble: 0x00 is OK, 0x10 to 0x12 are warnings and 0x20 is
            /// an error. So code &amp; 0xF0 gives the class; for example, 0x11 &amp; 0xF0 = 0x10, a
            /// warning.
            /// </summary>
            public const int CM_PRINTER_GETSTAT_RES_OK = 0x00;
            public const int CM_PRINTER_GETSTAT_RES_WARNING_BAD_PIXELS = 0x10;
            public const int CM_PRINTER_GETSTAT_RES_WARNING_INK_LOW = 0x11;
            public const int CM_PRINTER_GETSTAT_RES_WARNING_INK_VERY_LOW = 0x12;
            public const int CM_PRINTER_GETSTAT_RES_ERROR = 0x20;

            /// <summary>
            /// Unlike the other access-disable flags, this one spans two bits, 0x0006, and its mask
            /// equals its value.
            /// </summary>
            public const int GETDEVTYP_OPT_CM_ACCESS_DISABLE = 0x0006;
            public const int GETDEVTYP_OPT_CM_ACCESS_MASK = 0x0006;

            public const int GETLASTPRINTCMD_OPT_SIDE_FRONT = 0x00;
            public const int GETLASTPRINTCMD_OPT_SIDE_REAR = 0x01;
            public const int GETLASTPRINTCMD_OPT_SIDE_MASK = 0x01;


        }

        /// <summary>
        /// Strings are marshaled as ANSI (LPStr). For output text, pass a StringBuilder whose
        /// Capacity is at least the length argument, because the marshaler sizes the native buffer
        /// from Capacity while the native side is told only the length value.
        /// </summary>
        public class CMProMethods
        {

            /// <summary>
            /// No CallingConvention is given here, so DllImport's default, Winapi, applies; every
            /// other import states StdCall.
            /// </summary>
            [DllImport("GandS_CM.dll")]
            public static extern int fnGandS_CM();


            [DllImport("GandS_CM.dll", CallingConvention = CallingConvention.StdCall)]
            public static extern void CM_GetDLLVersion([MarshalAs(UnmanagedType.LPStr)] StringBuilder psString, Byte byMaxLen);

            /// <summary>
            /// Port and reader arguments are Byte, so the int constants need casts; for example,
            /// (byte)CMProConstants.RS232_COM3 passes 2.
            /// </summary>
            [DllImport("GandS_CM.dll", CallingConvention = CallingConvention.StdCall)]
            public static extern Byte byCM_OpenConnection(Byte byComNo, Byte byReaderType);

            [DllImport("GandS_CM.dll", CallingConvention = CallingConvention.StdCall)]
            public static extern Byte byCM_OpenConnection1(UInt32 dwOptions, Byte byComNo, Byte byReaderType);

            /// <summary>
            /// The S variants take the port as a string instead of an index, and the 1 variants add
            /// a leading dwOptions word.
            /// </summary>
            [DllImport("GandS_CM.dll", CallingConvention = CallingConvention.StdCall)]
            public static extern Byte byCM_OpenConnectionS([MarshalAs(UnmanagedType.LPStr)] string psComNo, Byte byReaderType);

            [DllImport("GandS_CM.dll", CallingConvention = CallingConvention.StdCall)]
            public static extern Byte byCM_OpenConnectionS1(UInt32 dwOptions, [MarshalAs(UnmanagedType.LPStr)] string psComNo, Byte byReaderType);

            /// <summary>
            /// The port number is passed by ref, so the native side can write back the port it
            /// attached to. C# requires the variable to be assigned before the call.
            /// </summary>
            [DllImport("GandS_CM.dll", CallingConvention = CallingConvention.StdCall)]
            public static extern Byte byCM_OpenConnectionAuto(Byte byReaderType, ref Byte pbyAttachedCommNo);

            [DllImport("GandS_CM.dll", CallingConvention = CallingConvention.StdCall)]
            public static extern Byte byCM_CloseConnection();

            [DllImport("GandS_CM.dll", CallingConvention = CallingConvention.StdCall)]
            public static extern Byte byCM_IsPortOpen(ref CM_PORT_STATUS pstPortDetails);

            [DllImport("GandS_CM.dll", CallingConvention = CallingConvention.StdCall)]
            public static extern Byte byCM_GoReady();

            [DllImport("GandS_CM.dll", CallingConvention = CallingConvention.StdCall)]
            public static extern Byte byCM_Reset();

            [DllImport("GandS_CM.dll", CallingConvention = CallingConvention.StdCall)]
            public static extern Byte byCM_Reset1(UInt32 dwOptions);

            /// <summary>
            /// Options and timeout are UInt32 and the buffer length is UInt16. The code line comes
            /// back in psCodeLine, bounded by wMaxLength.
            /// </summary>
            [DllImport("GandS_CM.dll", CallingConvention = CallingConvention.StdCall)]
            public static extern Byte byCM_ReadMICR(UInt32 dwOptions, UInt32 dwTimeout, [MarshalAs(UnmanagedType.LPStr)] StringBuilder psCodeLine, UInt16 wMaxLength);

            [DllImport("GandS_CM.dll", CallingConvention = CallingConvention.StdCall)]
            public static extern Byte byCM_ReadOCR(UInt32 dwOptions, Byte byOCRType, UInt32 dwTimeout, [MarshalAs(UnmanagedType.LPStr)] StringBuilder psCodeLine, UInt16 wMaxLength);

            [DllImport("GandS_CM.dll", CallingConvention = CallingConvention.StdCall)]
            public static extern Byte byCM_ReadMagneticCard(UInt32 dwOptions, UInt32 dwTimeout, [MarshalAs(UnmanagedType.LPStr)] StringBuilder psCodeLine, UInt16 wMaxLength);

            [DllImport("GandS_CM.dll", CallingConvention = CallingConvention.StdCall)]
            public static extern Byte byCM_ReadBanknote(UInt32 dwOptions, Byte byNoteType, UInt32 dwTimeout, [MarshalAs(UnmanagedType.LPStr)] StringBuilder psCodeLine,
                                                        UInt16 wMaxLength);


            [DllImport("GandS_CM.dll", CallingConvention = CallingConvention.StdCall)]
            public static extern Byte byCM_ReadMultiCode(UInt32 dwOptions, Byte byNoteType, UInt32 dwTimeout, [MarshalAs(UnmanagedType.LPStr)] StringBuilder psCodeLine,
                                                        UInt16 wMaxLength);


            [DllImport("GandS_CM.dll", CallingConvention = CallingConvention.StdCall)]
            public static extern Byte byCM_RunDocForward(Byte bySteps);

            [DllImport("GandS_CM.dll", CallingConvention = CallingConvention.StdCall)]
            public static extern Byte byCM_RunDocBackward(Byte bySteps);

            /// <summary>
            /// No length argument comes with this output buffer, so the StringBuilder's Capacity is
            /// the only bound on the marshaled buffer.
            /// </summary>
            [DllImport("GandS_CM.dll", CallingConvention = CallingConvention.StdCall)]
            public static extern Byte byCM_GetDocLocation(Byte byOptions, [MarshalAs(UnmanagedType.LPStr)] StringBuilder psDocLocation);

            [DllImport("GandS_CM.dll", CallingConvention = CallingConvention.StdCall)]
            public static extern Byte byCM_Beep(Byte byNoOfBeeps);

            [DllImport("GandS_CM.dll", CallingConvention = CallingConvention.StdCall)]
            public static extern Byte byCM_GetDeviceVersion([MarshalAs(UnmanagedType.LPStr)] StringBuilder psVersion, UInt16 wMaxLength);

            [DllImport("GandS_CM.dll", CallingConvention = CallingConvention.StdCall)]
            public static extern Byte byCM_GetDeviceType();

            [DllImport("GandS_CM.dll", CallingConvention = CallingConvention.StdCall)]
            public static extern Byte byCM_GetDeviceType1(UInt32 dwOptions);

            [DllImport("GandS_CM.dll", CallingConvention = CallingConvention.StdCall)]
            public static extern Byte byCM_SetDeviceType(Byte byCMType);

            [DllImport("GandS_CM.dll", CallingConvention = CallingConvention.StdCall)]
            public static extern Byte byCM_SetDeviceTypeS([MarshalAs(UnmanagedType.LPStr)] string psCMVersion);

            /// <summary>
            /// The setter returns nothing, so there is no result code to check; dwCM_GetDllMode
            /// reads the mode back as a UInt32.
            /// </summary>
            [DllImport("GandS_CM.dll", CallingConvention = CallingConvention.StdCall)]
            public static extern void CM_SetDllMode(UInt32 dwMode);

            [DllImport("GandS_CM.dll", CallingConvention = CallingConvention.StdCall)]
            public static extern UInt32 dwCM_GetDllMode();

            [DllImport("GandS_CM.dll", CallingConvention = CallingConvention.StdCall)]
            public static extern Byte byCM_SetPermanentParams([MarshalAs(UnmanagedType.LPStr)] string psParams, UInt16 wLength);

            [DllImport("GandS_CM.dll", CallingConvention = CallingConvention.StdCall)]
            public static extern Byte byCM_GetPermanentParams([MarshalAs(UnmanagedType.LPStr)] StringBuilder psParams, UInt16 wMaxLength);

            [DllImport("GandS_CM.dll", CallingConvention = CallingConvention.StdCall)]
            public static extern Byte byCM_Print(UInt32 dwOptions, UInt32 dwTimeout, [MarshalAs(UnmanagedType.LPStr)] string psPrint);

            [DllImport("GandS_CM.dll", CallingConvention = CallingConvention.StdCall)]
            public static extern Byte byCM_Stamp(UInt32 dwOptions);

            /// <summary>
            /// The result is declared as IntPtr, so the runtime neither takes ownership of the
            /// native string nor frees it; read it with Marshal.PtrToStringAnsi. byCM_GetLastCmd1
            /// instead copies into a caller buffer capped by iMaxLen.
            /// </summary>
            [DllImport("GandS_CM.dll", CallingConvention = CallingConvention.StdCall)]
            public static extern IntPtr psCM_GetLastCmd();

            [DllImport("GandS_CM.dll", CallingConvention = CallingConvention.StdCall)]
            public static extern Byte byCM_GetLastCmd1([MarshalAs(UnmanagedType.LPStr)] StringBuilder psLastCMCmd, Int32 iMaxLen);

            [DllImport("GandS_CM.dll", CallingConvention = CallingConvention.StdCall)]
            public static extern Byte byCM_GetLastPrintCmd(UInt32 dwOptions, [MarshalAs(UnmanagedType.LPStr)] StringBuilder psLastPrintCmd, Int32 iMaxLen);

            /// <summary>
            /// The PrintStamp_Bank variants differ only in how many string fields follow the
            /// options and timeout: three, two, seven and two.
            /// </summary>
            [DllImport("GandS_CM.dll", CallingConvention = CallingConvention.StdCall)]
            public static extern Byte byCM_PrintStamp_Bank1(UInt32 dwOptions, UInt32 dwTimeout,
                                                            [MarshalAs(UnmanagedType.LPStr)] string psBankDesc,
                                                            [MarshalAs(UnmanagedType.LPStr)] string psBranchDesc,
                                                            [MarshalAs(UnmanagedType.LPStr)] string psBranchNo);

            [DllImport("GandS_CM.dll", CallingConvention = CallingConvention.StdCall)]
            public static extern Byte byCM_PrintStamp_Bank2(UInt32 dwOptions, UInt32 dwTimeout,
                                                            [MarshalAs(UnmanagedType.LPStr)] string psBankDesc,
                                                            [MarshalAs(UnmanagedType.LPStr)] string psBranchNo);

            [DllImport("GandS_CM.dll", CallingConvention = CallingConvention.StdCall)]
            public static extern Byte byCM_PrintStamp_Bank3(UInt32 dwOptions, UInt32 dwTimeout,
                                                            [MarshalAs(UnmanagedType.LPStr)] string psL1F1,
                                                            [MarshalAs(UnmanagedType.LPStr)] string psL1F2,
                                                            [MarshalAs(UnmanagedType.LPStr)] string psL1F3,
                                                            [MarshalAs(UnmanagedType.LPStr)] string psL1F4,
                                                            [MarshalAs(UnmanagedType.LPStr)] string psL2F1,
                                                            [MarshalAs(UnmanagedType.LPStr)] string psL2F2,
                                                            [MarshalAs(UnmanagedType.LPStr)] string psL2F3);

            [DllImport("GandS_CM.dll", CallingConvention = CallingConvention.StdCall)]
            public static extern Byte byCM_PrintStamp_Bank4(UInt32 dwOptions, UInt32 dwTimeout,
                                                            [MarshalAs(UnmanagedType.LPStr)] string psL1F1,
                                                            [MarshalAs(UnmanagedType.LPStr)] string psL1F2);

            [DllImport("GandS_CM.dll", CallingConvention = CallingConvention.StdCall)]
            public static extern Byte byCM_FillCheque1(UInt32 dwOptions, UInt32 dwTimeout,
                                                            [MarshalAs(UnmanagedType.LPStr)] string psName,
                                                            [MarshalAs(UnmanagedType.LPStr)] string psAmount,
                                                            [MarshalAs(UnmanagedType.LPStr)] string psDate);

            /// <summary>
            /// Day, month and year go in the same order and types as LastHeadReplacementDateType.
            /// </summary>
            [DllImport("GandS_CM.dll", CallingConvention = CallingConvention.StdCall)]
            public static extern Byte byCM_SetPrinterNewHead(Byte byDay, Byte byMonth, UInt16 wYear);

            /// <summary>
            /// Options here are a UInt16 rather than the UInt32 used elsewhere, and the status
            /// comes back through the ref struct.
            /// </summary>
            [DllImport("GandS_CM.dll", CallingConvention = CallingConvention.StdCall)]
            public static extern Byte byCM_GetPrinterStatus(UInt16 wOptions, ref CM_PRINTER_STATUS psPrnStat);

        }

        /// <summary>
        /// Sequential layout with byte fields only: 1 + 1 + 22 spare bytes make 24 bytes with no
        /// padding.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct CM_PORT_STATUS
        {
            public Byte byIsCommOpen;
            public Byte byCommNo;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 22, ArraySubType = UnmanagedType.I1)]
            public Byte[] pbySpare;
        }

        /// <summary>
        /// Two bytes then a UInt16 put wYear at offset 2, already aligned, for 4 bytes in all.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct LastHeadReplacementDateType
        {
            public Byte byDay;
            public Byte byMonth;
            public UInt16 wYear;
        }

        /// <summary>
        /// Offsets are byStatus 0, byInkLevel 1, byBadPixelsNo 2, byDummy1 3, wBadPixelsMap 4,
        /// LastHeadReplacementDate 6 to 9 and pbySpare 10 to 29, for 30 bytes total. Reordering
        /// fields would shift them against what the native side expects.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct CM_PRINTER_STATUS
        {
            public Byte byStatus;
            public Byte byInkLevel;
            public Byte byBadPixelsNo;
            public Byte byDummy1;
            public UInt16 wBadPixelsMap;
            public LastHeadReplacementDateType LastHeadReplacementDate;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 20, ArraySubType = UnmanagedType.I1)]
            public Byte[] pbySpare;
        }

    }


}
