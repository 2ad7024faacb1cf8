/*
 * Builds one keyboard command line through a dialog. The user picks one command from three lists
 * (pre-commands, key commands and field commands), sets its parameters in a shared panel of
 * controls, and clicks Add. Each Add turns the choice into a CmdUser record that carries a
 * readable line and an encoded line. Selecting a command runs Hide, SetData, SetView and Show on
 * the panel under a static lock. Add runs GetCmdType, GetParams, GetGUILine and GetKBDLine in that
 * order and stops at the first failure. The encoded lines of all records are joined into the
 * output box, and OK copies that box into strKbdLine for the caller.
 */
namespace WellaRia
{
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Text;
    using System.Windows.Forms;
    // ===========================================================================
    // ===========================================================================
    // ===========================================================================
    public class frmKbdLineGenerator : Form
    {
        #region Form Types

        /// <summary>
        /// Because the lock is static, every instance of the form shares this one object. It is
        /// taken only around the four panel steps in bDisplayCmdParams, so panel rebuilds started
        /// on different threads or instances run one after another rather than interleaving their
        /// hide and show calls.
        /// </summary>
        public static readonly object m_lockGenAccess = new object();

        // -----------------------------------------------------
        // -----------------------------------------------------
        // -----------------------------------------------------
        public enum KBDCmdTypes :  int
        {
            /// <summary>
            /// The value -1 marks "no command". It lies outside all three numbered groups, so
            /// bGetCmdType can tell an empty list selection from a real command, and both line
            /// builders reject a record that still holds it.
            /// </summary>
            None          = -1,
            //**
            // Keyboard Commands :
            //**
            // Pre Commands :
            P_DelayStart  =  0,
            /// <summary>
            /// Values are grouped by range: pre-commands from 0, key commands from 50, field
            /// commands from 100. The readable line prints the member name through Enum.ToString,
            /// so renaming a member changes the text shown for added commands. The numbers
            /// themselves are never written into the output.
            /// </summary>
            P_DelayChars  =  1,
            P_DateStruct  =  2,
            P_Text        =  3,
            P_CmdL_Inline =  4,
            /// <summary>
            /// This command carries three parameters: two length limits and a command text. Its
            /// encoded form is not built from a fixed pattern here; the text is handed to an
            /// external converter, whose output becomes the code.
            /// </summary>
            P_CmdCIPro_Inline  = 5,
            // Keys Commands :
            K_Arrows      = 50,
            K_Font        = 51,
            K_Delay       = 52,
            K_Enter       = 53,
            K_FuncKey     = 54,
            K_KeyPad      = 55,
            K_ScanCode    = 56,
            K_Tab         = 57,
            K_VKeyCode    = 58,
            K_ExtKey      = 59,
            K_Shift       = 60,
            K_Ctrl        = 61,
            K_Alt         = 62,
            K_Char        = 63,
            // Fields Commands :
            F_ChequeNo    = 100,
            /// <summary>
            /// Bank, branch, operation code, display-bank and date take no parameters. bGetParams
            /// returns zero values for them, and bGetKBDLine emits a fixed code for each, such as
            /// "C2:02" for this one.
            /// </summary>
            F_BankNo      = 101,
            F_BranchNo    = 102,
            F_OprCode     = 103,
            F_AccountNo   = 104,
            F_DispBankNo  = 105,
            F_Amount      = 106,
            F_Date        = 107,
            F_FileName    = 108,
            F_User        = 109,
            //**
        }
        // -----------------------------------------------------
        public enum ArrowTypes : byte 
        {
            /// <summary>
            /// Each arrow's numeric value equals the digit bGetKBDLine appends after "a": Right (0)
            /// gives "a0", Home (6) gives "a6" and PageDown (9) gives "a9". Inserting a member in
            /// the middle would shift the meaning of stored values but not the switch-based
            /// encoding.
            /// </summary>
            Right  = 0,
            Left   = 1,
            Up     = 2,
            Down   = 3,
            Insert = 4,
            Delete = 5,
            Home   = 6,
            End    = 7,
            PageUp = 8,
            PageDown = 9,
        }
        // -----------------------------------------------------
        public enum FontTypes : byte 
        {
            /// <summary>
            /// The encoded digit is one above the value. VK (0) is written as "c1", VK2SC (2) as
            /// "c3" and Unicode (4) as "c5". The mapping comes from the switch in bGetKBDLine, not
            /// from arithmetic on the value.
            /// </summary>
            VK       = 0,
            SC       = 1,
            VK2SC    = 2,
            VKandSC  = 3,
            Unicode  = 4,
        }
        // -----------------------------------------------------
        public enum KeyPadTypes : byte 
        {
            /// <summary>
            /// Digits 0-9 map to the same character after "k", for example Key_7 gives "k7". From
            /// NumLock (10) onward, a letter or symbol is written instead.
            /// </summary>
            Key_0    = 0,
            Key_1    = 1,
            Key_2    = 2,
            Key_3    = 3,
            Key_4    = 4,
            Key_5    = 5,
            Key_6    = 6,
            Key_7    = 7,
            Key_8    = 8,
            Key_9    = 9,
            /// <summary>
            /// NumLock is written as "kN", keypad Enter as "kE", and Div, Mult, Minus, Plus and Dot
            /// as their own symbols, for example "k/" and "k.".
            /// </summary>
            NumLock  = 10,
            Div      = 11,
            Mult     = 12,
            Minus    = 13,
            Plus     = 14,
            Enter    = 15,
            Dot      = 16,
        }
        // -----------------------------------------------------
        public enum FuncKeyTypes : byte 
        {
            /// <summary>
            /// F1 has value 0 but is written as "f1". The number emitted is always the value plus
            /// one, so F12 (11) becomes "f12".
            /// </summary>
            F1  = 0,
            F2  = 1,
            F3  = 2,
            F4  = 3,
            F5  = 4,
            F6  = 5,
            F7  = 6,
            F8  = 7,
            F9  = 8,
            /// <summary>
            /// F10 to F12 produce two-digit codes such as "f10". Each function-key code is
            /// therefore two or three characters long.
            /// </summary>
            F10 = 9,
            F11 = 10,
            F12 = 11,
        }
        // -----------------------------------------------------
        public enum KeyPressTypes : byte 
        {
            /// <summary>
            /// These are written as "d", "u" or "p" after the "s" or "v" prefix of the scan-code
            /// and virtual-key commands. For example, Up with scan code 0x2A gives "su2A".
            /// </summary>
            Down     = 0,
            Up       = 1,
            Press    = 2,
        }
        // -----------------------------------------------------
        // -----------------------------------------------------
        // -----------------------------------------------------
        public enum CondCmdTypes : byte
        {
            /// <summary>
            /// This chooses the suffix after a field's length code. Enter adds "&lt;E", Tab adds
            /// "&lt;T" and None adds nothing. The suffix is dropped entirely when the field's
            /// length limit is 0.
            /// </summary>
            None     = 0,
            Enter    = 1,
            Tab      = 2,
        }
        // -----------------------------------------------------
        public enum FileNameFieldsTypes : byte 
        {
            /// <summary>
            /// Written as "c5F" followed by the value plus one. Fimg1 gives "c5F1", Rimg1 (2) gives
            /// "c5F3" and Mimg (4) gives "c5F5".
            /// </summary>
            Fimg1 = 0,
            Fimg2 = 1,
            Rimg1 = 2,
            Rimg2 = 3,
            Mimg  = 4,
        }
        // -----------------------------------------------------
        public enum UserFieldsTypes : byte 
        {
            /// <summary>
            /// The value is written after "U" as one base-36 digit. Values 0-9 become the
            /// characters 0-9, and the string fields continue with letters, so UserLong1 gives "U0"
            /// and UserDbl5 gives "U9".
            /// </summary>
            UserLong1 = 0,
            UserLong2 = 1,
            UserLong3 = 2,
            UserLong4 = 3,
            UserLong5 = 4,
            UserDbl1 = 5,
            UserDbl2 = 6,
            UserDbl3 = 7,
            UserDbl4 = 8,
            UserDbl5 = 9,
            /// <summary>
            /// The string fields start at 10, so their digit is a letter. UserStr1 gives "UA" and
            /// UserStr8 (17) gives "UH". In the readable line they appear as S1 to S8.
            /// </summary>
            UserStr1 = 10,
            UserStr2 = 11,
            UserStr3 = 12,
            UserStr4 = 13,
            UserStr5 = 14,
            UserStr6 = 15,
            UserStr7 = 16,
            UserStr8 = 17,
        }
        #endregion


        #region Public structure

        // -----------------------------------------------------
        public struct CmdUser
        {
            // ---------------------------------
            KBDCmdTypes m_eCmd;
            /// <summary>
            /// This holds up to ten boxed parameters, in the index order bGetParams fills them. The
            /// array is a reference, so copies of the struct share the same slots, and a write
            /// through one copy is seen by all of them.
            /// </summary>
            object[] m_objParam;
            /// <summary>
            /// The modifier flags are copied from the Shift, Ctrl and Alt check boxes when Add is
            /// clicked. They become the " [SCA]" marker in the readable line and the "+", "^" or
            /// "%" prefix in the encoded line.
            /// </summary>
            bool m_bShift, m_bCtrl, m_bAlt;
            /// <summary>
            /// These hold the readable text and the encoded fragment for this command.
            /// btnCmdAdd_Click fills both only after the two line builders succeed. The encoded
            /// fragments of all records, joined in order, form the keyboard line.
            /// </summary>
            string m_strCmdGUI, m_strCmdKBD;
            // ---------------------------------
            public CmdUser(int x)
            {
                // The int argument is never read; it only gives the struct a constructor that runs
                // these initializers. default(CmdUser) leaves the array null, and then every
                // Get_objParam returns null and every Set_bParam returns false.
                m_eCmd = KBDCmdTypes.None;
                m_objParam = new object[10];
                m_bShift = false;
                m_bCtrl = false;
                m_bAlt = false;
                // "?" is the same placeholder as c_CmdGUI_strNone. It stays until btnCmdAdd_Click
                // stores the built readable line.
                m_strCmdGUI = "?";
                m_strCmdKBD = "";
            }
            // ---------------------------------
            public KBDCmdTypes eCmd
            {
                get { return m_eCmd; }
                set { m_eCmd = value; }
            }
            // ---------------------------------
            public bool bShift
            {
                get { return m_bShift; }
                set { m_bShift = value; }
            }
            // ---------------------------------
            public bool bCtrl
            {
                get { return m_bCtrl; }
                set { m_bCtrl = value; }
            }
            // ---------------------------------
            public bool bAlt
            {
                get { return m_bAlt; }
                set { m_bAlt = value; }
            }
            // ---------------------------------
            public string strCmdGUI
            {
                get { return m_strCmdGUI; }
                set { m_strCmdGUI = value; }
            }
            // ---------------------------------
            public string strCmdKBD
            {
                get { return m_strCmdKBD; }
                set { m_strCmdKBD = value; }
            }
            // ---------------------------------
            public object Get_objParam(int iIdx)
            {
                try
                {
                    // An index outside 0-9, or a null array, raises an exception that this catch
                    // turns into null. Callers then cast that null, for example with (int)oParam,
                    // which throws and ends their method with false through their own catch.
                    return m_objParam[iIdx];
                }
                catch
                {
                    // Returning null here means "no parameter" and "bad index" look the same to
                    // the caller.
                    return null;
                }
            }
            // ---------------------------------
            public bool Set_bParam(int iIdx, object objParam)
            {
                try
                {
                    // The write lands in the shared array, so it takes effect even when the method
                    // is called on a copy of the struct. An out-of-range index returns false
                    // instead of throwing; btnCmdAdd_Click ignores that result.
                    m_objParam[iIdx] = objParam;
                    return true;
                }
                catch
                {
                    return false;
                }
            }
            // ---------------------------------
            // ---------------------------------
            public override string ToString()
            {
                // Once strCmdGUI is filled this reads, for example, "K_Tab - K_Tab [---] - 2
                // Times...", because the stored readable line already begins with the member name.
                return m_eCmd.ToString() + " - " + m_strCmdGUI;
            }
            // ---------------------------------
        }
        // -----------------------------------------------------
        public struct CmdGUI_I
        {
            // ---------------------------------
            KBDCmdTypes m_eCmd;
            string m_strCmdGUI;
            // ---------------------------------
            public CmdGUI_I(KBDCmdTypes IN_eCmd, string IN_strCmdGUI)
            {
                // This pairs a command with its list text. bInitVars_LbxData binds the three
                // command lists to these items with ValueMember "eCmd", so a list's SelectedValue
                // is the boxed KBDCmdTypes that the selection handlers and bGetCmdType unbox.
                m_eCmd = IN_eCmd;
                m_strCmdGUI = IN_strCmdGUI;
            }
            // ---------------------------------
            public KBDCmdTypes eCmd
            {
                get { return m_eCmd; }
            }
            // ---------------------------------
            public string strCmdGUI
            {
                get { return m_strCmdGUI; }
            }
            // ---------------------------------
            public override string ToString()
            {
                // This gives text such as "K_Arrows - Arrows.", which is used wherever the item is
                // turned into a string without a display member.
                return m_eCmd.ToString() + " - " + m_strCmdGUI;
            }
            // ---------------------------------
        }
        // -----------------------------------------------------
        public struct CmdParamsGUI_I
        {
            // ---------------------------------
            object m_objCmdParam;
            string m_strCmdParamGUI;
            // ---------------------------------
            public CmdParamsGUI_I(object IN_objCmdParam, string IN_strCmdParamGUI)
            {
                // The parameter value is kept as an object, so the enum passed in (for example
                // ArrowTypes.Right) is boxed once here. That boxed value is what
                // lbxCmdParams.SelectedValue returns, and bGetParams unboxes it with a cast to the
                // matching enum type.
                m_objCmdParam = IN_objCmdParam;
                m_strCmdParamGUI = IN_strCmdParamGUI;
            }
            // ---------------------------------
            public object objCmdParam
            {
                get { return m_objCmdParam; }
            }
            // ---------------------------------
            public string strCmdParamGUI
            {
                get { return m_strCmdParamGUI; }
            }
            // ---------------------------------
            public override string ToString()
            {
                // For an arrow item this gives "Right - Right."; a null parameter would throw
                // here.
                return m_objCmdParam.ToString() + " - " + m_strCmdParamGUI;
            }
            // ---------------------------------
        }
        // -----------------------------------------------------
        public struct CmdParamGUI_Props1Item
        {
            // ---------------------------------
            public bool Enable;
            /// <summary>
            /// This is one layout slot. Enable decides both Enabled and Visible of the matching
            /// control in CmdParamsGUI_bShow, and the point and size are copied onto it as they
            /// stand.
            /// </summary>
            public System.Drawing.Point ptLocation;
            public System.Drawing.Size szSize;
            // ---------------------------------
            public CmdParamGUI_Props1Item(int x)
            {
                // Enable is false by default, so any control a layout does not set up ends up
                // hidden and disabled. The default spot (10,10) and size 120x20 are still applied
                // to such hidden controls by Show.
                Enable = false;
                ptLocation = new System.Drawing.Point(10, 10);
                szSize = new System.Drawing.Size(120, 20);
            }
            // ---------------------------------
        }
        // -----------------------------------------------------
        public struct CmdParamGUI_Props
        {
            // ---------------------------------
            public CmdParamGUI_Props1Item sCBX1, sCBX2;
            /// <summary>
            /// There is one slot per parameter control on the panel: two combos, two list boxes,
            /// the checked list, two numeric boxes, the text box and three labels, eleven in all.
            /// CmdParamsGUI_bShow copies each slot onto its control by name.
            /// </summary>
            public CmdParamGUI_Props1Item sLBX1, sLBX2, sCLBX1;
            public CmdParamGUI_Props1Item sNUD , sNUD2 , sTBX;
            public CmdParamGUI_Props1Item sLBL1, sLBL2, sLBL3;
            // ---------------------------------
            public CmdParamGUI_Props(int x)
            { 
                // Each slot is a separate struct value with its own defaults, so a layout can
                // change one slot's position without touching another. The argument x is passed on
                // and never read.
                sCBX1  = new CmdParamGUI_Props1Item(x);
                sCBX2  = new CmdParamGUI_Props1Item(x);
                sLBX1  = new CmdParamGUI_Props1Item(x);
                sLBX2  = new CmdParamGUI_Props1Item(x);
                sCLBX1 = new CmdParamGUI_Props1Item(x);
                sNUD   = new CmdParamGUI_Props1Item(x);
                sNUD2  = new CmdParamGUI_Props1Item(x);
                sTBX   = new CmdParamGUI_Props1Item(x);
                sLBL1  = new CmdParamGUI_Props1Item(x);
                sLBL2  = new CmdParamGUI_Props1Item(x);
                sLBL3  = new CmdParamGUI_Props1Item(x);
            }
            // ---------------------------------            
        }
        #endregion


        #region Public vars

        // ---------------------
        private readonly string[] c_CmdParamGUI_DateStruct =
        {
            "dd/MM/yyyy",
            "dd/MM/yy",
            "MM/dd/yyyy",
            "MM/dd/yy",
            "dd-MM-yyyy",
            "dd-MM-yy",
            "MM-dd-yyyy",
            "MM-dd-yy",
            "ddMMyyyy",
            "ddMMyy",
            "MMddyyyy",
            "MMddyy",
        };
        // ---------------------
        // ---------------------
        // KBD Commands
        // --------------------- Pre Commands
        private const string c_CmdGUI_strNone        = "?"; 
        /// <summary>
        /// These are the display texts paired with each command in bInitVars_LbxData. They appear
        /// only in the three command lists; the readable line of an added command uses the enum
        /// member name instead, so editing a text here does not change stored lines.
        /// </summary>
        private const string c_CmdGUI_strP_DelayStart   = "Delay Start.";
        private const string c_CmdGUI_strP_DelayChars   = "Delay between Chars.";
        private const string c_CmdGUI_strP_DateStruct   = "Date Struct.";
        private const string c_CmdGUI_strP_Text         = "Text.";
        private const string c_CmdGUI_strP_CmdL_Inline  = "Cmd-L Inline.";
        private const string c_CmdGUI_strP_CmdCIPro_Inline = "Cmd-CIPro Inline.";
        // --------------------- Keys Commands
        private const string c_CmdGUI_strK_Arrows    = "Arrows.";
        private const string c_CmdGUI_strK_Font      = "Font.";
        private const string c_CmdGUI_strK_Delay     = "Delay.";
        private const string c_CmdGUI_strK_Enter     = "Enter";
        private const string c_CmdGUI_strK_FuncKey   = "Func-Key.";
        private const string c_CmdGUI_strK_KeyPad    = "Key-Pad.";
        private const string c_CmdGUI_strK_ScanCode  = "Scan Code.";
        private const string c_CmdGUI_strK_Tab       = "Tab.";
        private const string c_CmdGUI_strK_VKeyCode  = "Virt-Key Code.";
        private const string c_CmdGUI_strK_ExtKey    = "Ext-Key.";
        // --------------------- Fields Commands
        private const string c_CmdGUI_strF_ChequeNo  = "Cheque No.";
        private const string c_CmdGUI_strF_BankNo    = "Bank No.";
        private const string c_CmdGUI_strF_BranchNo  = "Branch No.";
        private const string c_CmdGUI_strF_OprCode   = "Operation Code.";
        private const string c_CmdGUI_strF_AccountNo = "Account No.";
        private const string c_CmdGUI_strF_DispBankNo= "Display-Bank No.";
        private const string c_CmdGUI_strF_Amount    = "Amount.";
        private const string c_CmdGUI_strF_Date      = "Date.";
        private const string c_CmdGUI_strF_FileName   = "File Name.";
        private const string c_CmdGUI_strF_User       = "User.";
        // ---------------------
        // Keyboard Commands Params GUI names
        // --------------------- Keys Commands Params
        private const string c_CmdParamGUI_Arrows_Right = "Right.";
        /// <summary>
        /// These are the parameter texts shown in lbxCmdParams and the combos. The stored value is
        /// always the paired enum, so changing a text changes what the user sees but not the
        /// encoded output.
        /// </summary>
        private const string c_CmdParamGUI_Arrows_Left  = "Left.";
        private const string c_CmdParamGUI_Arrows_Up    = "Up.";
        private const string c_CmdParamGUI_Arrows_Down  = "Down.";
        private const string c_CmdParamGUI_Arrows_Insert= "Insert.";
        private const string c_CmdParamGUI_Arrows_Delete= "Delete.";
        private const string c_CmdParamGUI_Arrows_Home  = "Home.";
        /// <summary>
        /// "End." also serves as the closing message of several log entries, in the constructor, in
        /// Load and in the button and focus handlers. Editing this text changes those log lines as
        /// well.
        /// </summary>
        private const string c_CmdParamGUI_Arrows_End   = "End.";
        private const string c_CmdParamGUI_Arrows_PageUp = "PageUp.";
        private const string c_CmdParamGUI_Arrows_PageDown= "PageDown.";
        // -----------------
        private const string c_CmdParamGUI_Fonts_VK      = "Virtual Key.";
        private const string c_CmdParamGUI_Fonts_SC      = "Scan Code.";
        private const string c_CmdParamGUI_Fonts_VK2SC   = "VK to SC.";
        private const string c_CmdParamGUI_Fonts_VKandSC = "VK and SC.";
        private const string c_CmdParamGUI_Fonts_Unicode = "Unicode.";
        // -----------------
        private const string c_CmdParamGUI_KeyPad_Key_0  = "Key 0.";
        private const string c_CmdParamGUI_KeyPad_Key_1  = "Key 1.";
        private const string c_CmdParamGUI_KeyPad_Key_2  = "Key 2.";
        private const string c_CmdParamGUI_KeyPad_Key_3  = "Key 3.";
        private const string c_CmdParamGUI_KeyPad_Key_4  = "Key 4.";
        private const string c_CmdParamGUI_KeyPad_Key_5  = "Key 5.";
        private const string c_CmdParamGUI_KeyPad_Key_6  = "Key 6.";
        private const string c_CmdParamGUI_KeyPad_Key_7  = "Key 7.";
        private const string c_CmdParamGUI_KeyPad_Key_8  = "Key 8.";
        private const string c_CmdParamGUI_KeyPad_Key_9  = "Key 9.";
        private const string c_CmdParamGUI_KeyPad_NumLock = "NumLock.";
        private const string c_CmdParamGUI_KeyPad_Div  = "Div.";
        private const string c_CmdParamGUI_KeyPad_Mult  = "Mult.";
        private const string c_CmdParamGUI_KeyPad_Minus  = "Minus.";
        private const string c_CmdParamGUI_KeyPad_Plus  = "Plus.";
        private const string c_CmdParamGUI_KeyPad_Enter  = "Enter.";
        private const string c_CmdParamGUI_KeyPad_Dot  = "Dot.";
        // -----------------
        private const string c_CmdParamGUI_FuncKey_F01   = "F1.";
        private const string c_CmdParamGUI_FuncKey_F02   = "F2.";
        private const string c_CmdParamGUI_FuncKey_F03   = "F3.";
        private const string c_CmdParamGUI_FuncKey_F04   = "F4.";
        private const string c_CmdParamGUI_FuncKey_F05   = "F5.";
        private const string c_CmdParamGUI_FuncKey_F06   = "F6.";
        private const string c_CmdParamGUI_FuncKey_F07   = "F7.";
        private const string c_CmdParamGUI_FuncKey_F08   = "F8.";
        private const string c_CmdParamGUI_FuncKey_F09   = "F9.";
        private const string c_CmdParamGUI_FuncKey_F10   = "F10.";
        private const string c_CmdParamGUI_FuncKey_F11   = "F11.";
        private const string c_CmdParamGUI_FuncKey_F12   = "F12.";
        // -----------------
        private const string c_CmdParamGUI_KeyPress_Down  = "Key Down.";
        private const string c_CmdParamGUI_KeyPress_Up    = "Key Up.";
        private const string c_CmdParamGUI_KeyPress_Press = "Key Press.";
        // --------------------- Fields Commands Params
        private const string c_CmdParamGUI_CondCmd_None  = "None.";
        private const string c_CmdParamGUI_CondCmd_Enter = "Enter.";
        private const string c_CmdParamGUI_CondCmd_Tab   = "Tab.";
        // -----------------
        private const string c_CmdParamGUI_FileName_Fimg1 = "Fimg1.";
        private const string c_CmdParamGUI_FileName_Fimg2 = "Fimg2.";
        private const string c_CmdParamGUI_FileName_Rimg1 = "Rimg1.";
        private const string c_CmdParamGUI_FileName_Rimg2 = "Rimg2.";
        private const string c_CmdParamGUI_FileName_Mimg  = "Mimg.";
        // -----------------
        private const string c_CmdParamGUI_UserDefined_Long1  = "User(Lng) 1.";
        private const string c_CmdParamGUI_UserDefined_Long2  = "User(Lng) 2.";
        private const string c_CmdParamGUI_UserDefined_Long3  = "User(Lng) 3.";
        private const string c_CmdParamGUI_UserDefined_Long4  = "User(Lng) 4.";
        private const string c_CmdParamGUI_UserDefined_Long5  = "User(Lng) 5.";
        private const string c_CmdParamGUI_UserDefined_Double1  = "User(Dbl) 1.";
        private const string c_CmdParamGUI_UserDefined_Double2  = "User(Dbl) 2.";
        private const string c_CmdParamGUI_UserDefined_Double3  = "User(Dbl) 3.";
        private const string c_CmdParamGUI_UserDefined_Double4  = "User(Dbl) 4.";
        private const string c_CmdParamGUI_UserDefined_Double5  = "User(Dbl) 5.";
        private const string c_CmdParamGUI_UserDefined_String1  = "User(Str) 1.";
        private const string c_CmdParamGUI_UserDefined_String2  = "User(Str) 2.";
        private const string c_CmdParamGUI_UserDefined_String3  = "User(Str) 3.";
        private const string c_CmdParamGUI_UserDefined_String4  = "User(Str) 4.";
        private const string c_CmdParamGUI_UserDefined_String5  = "User(Str) 5.";
        private const string c_CmdParamGUI_UserDefined_String6  = "User(Str) 6.";
        private const string c_CmdParamGUI_UserDefined_String7  = "User(Str) 7.";
        private const string c_CmdParamGUI_UserDefined_String8  = "User(Str) 8.";
        // -----------------
        private const string c_CmdParamGUI_ExtKey        = "Ext-Key ON.";
        /// <summary>
        /// bGetParams finds the single checked-list option by this text with FindString, just as it
        /// finds the Ext-Key option by the text above. The lookup depends on these strings matching
        /// the first characters of the bound item's display text.
        /// </summary>
        private const string c_CmdParamGUI_LeadingZeros  = "Leading Zeros.";
        // ---------------------
        // ---------------------
        // ---------------------
        public ArrayList c_arrCmds_Pre    = new ArrayList();
        /// <summary>
        /// Each command list holds CmdGUI_I items and is the DataSource of the matching list box.
        /// All three are cleared and refilled in bInitVars_LbxData, so calling that method twice
        /// does not duplicate entries.
        /// </summary>
        public ArrayList c_arrCmds_Keys   = new ArrayList();
        public ArrayList c_arrCmds_Fields = new ArrayList();
        // ---------------------
        // Cmd Params...
        // ---------------------
        public ArrayList c_arrCmdParams_Arrows      = new ArrayList();
        /// <summary>
        /// These parameter lists of CmdParamsGUI_I items are bound by CmdParamsGUI_bSetData to
        /// lbxCmdParams, cmbCmdParams or clbxCmdParams. Several commands bind different lists to
        /// the same control in turn, so a control's contents always reflect the last selected
        /// command.
        /// </summary>
        public ArrayList c_arrCmdParams_Fonts       = new ArrayList();
        public ArrayList c_arrCmdParams_KeyPad      = new ArrayList();
        public ArrayList c_arrCmdParams_FuncKey     = new ArrayList();
        public ArrayList c_arrCmdParams_KeyPress    = new ArrayList();
        // ---------------------
        public ArrayList c_arrCmdParams_CondCmd     = new ArrayList();
        /// <summary>
        /// This list holds plain strings copied from c_CmdParamGUI_DateStruct, not CmdParamsGUI_I
        /// items, so code that expects objCmdParam must not be pointed at it.
        /// </summary>
        public ArrayList c_arrCmdParams_DateStruct     = new ArrayList();
        public ArrayList c_arrCmdParams_ChequeFields   = new ArrayList();
        public ArrayList c_arrCmdParams_FileNameFields = new ArrayList();
        public ArrayList c_arrCmdParams_UserDefFields  = new ArrayList();
        public ArrayList c_arrCmdParams_ExtKey      = new ArrayList();
        public ArrayList c_arrCmdParams_LeadingZeros = new ArrayList();
        // ---------------------
        public ArrayList m_arrCmdUser     = new ArrayList();
        // ---------------------
        // ---------------------
        // ---------------------
        private string m_strKbdLine = "";
        // ---------------------
        // ---------------------
        // ---------------------
        bool m_bListBoxEventsHandleEnable_Pre, m_bListBoxEventsHandleEnable_Keys, m_bListBoxEventsHandleEnable_Fields;
        // ---------------------
        // ---------------------
        // ---------------------
        #endregion


        #region public var access function

        // -----
        // -----
        public string strKbdLine
        {
            // The result is empty after construction and is set from the output box in
            // btnOK_Click. If the dialog is cancelled, the caller reads whatever was last
            // assigned, normally the empty string, unless it set a value through this property
            // itself.
            set { m_strKbdLine = value; }
            get { return m_strKbdLine; }
        }
        // -----
        #endregion
        // ---------------------
        public frmKbdLineGenerator()
        {
            // Every step is wrapped so that a failure during setup is logged and the form is still
            // created, rather than the exception reaching the code that opens the dialog.
            try
            {
                string strFuncMsg = "Start.";
                WellaRia.Utils.DebugViewer.DebugView.Write(
                    WellaRia.Utils.DebugViewer.DebugView.MsgTypes.InfoEx,
                    WellaRia.Utils.DebugViewer.DebugView.MsgSubTypes.None,
                    "frmKbdLineGenerator",
                    "frmKbdLineGenerator",
                    strFuncMsg);
                // InitializeComponent must run first, because bInitVars_LbxData binds data to the
                // list boxes it creates and would fail on controls that do not exist yet.
                InitializeComponent();
                // The return value is not checked. On failure the lists stay partly filled and the
                // only trace is the log entry written by bInitVars_LbxData.
                bInitVars_LbxData();
                m_strKbdLine = "";
                // The closing log text is the Arrows_End constant, "End.", which the other
                // handlers reuse the same way.
                strFuncMsg = c_CmdParamGUI_Arrows_End;
                WellaRia.Utils.DebugViewer.DebugView.Write(
                    WellaRia.Utils.DebugViewer.DebugView.MsgTypes.Info,
                    WellaRia.Utils.DebugViewer.DebugView.MsgSubTypes.None,
                    "frmKbdLineGenerator",
                    "frmKbdLineGenerator",
                    strFuncMsg);

            }
            catch (System.Exception exc)
            {

                // A failure here is logged, not rethrown, so the dialog can still be shown,
                // possibly with empty or partial lists.
                string strFuncMsg = "Fatal Error..." + exc.Message;

                WellaRia.Utils.DebugViewer.DebugView.Write(
                    WellaRia.Utils.DebugViewer.DebugView.MsgTypes.Error,
                    WellaRia.Utils.DebugViewer.DebugView.MsgSubTypes.None,
                    "frmKbdLineGenerator",
                    "frmKbdLineGenerator",
                    strFuncMsg);
            }
        }
        // ---------------------
        // ---------------------
        // ---------------------
        // ---------------------
        private bool bInitVars_LbxData()
        {
            try
            {
                // ---------------------
                bool bRet;
                // These struct locals are reused for every entry. ArrayList.Add boxes a copy of
                // the value, so overwriting the local for the next entry leaves the earlier
                // entries unchanged.
                CmdGUI_I sCmdGUI_I = default(CmdGUI_I);
                CmdParamsGUI_I sCmdParamsGUI_I = default(CmdParamsGUI_I);
                // ---------------------
                string strFuncMsg = "Start.";
                WellaRia.Utils.DebugViewer.DebugView.Write(
                    WellaRia.Utils.DebugViewer.DebugView.MsgTypes.InfoEx,
                    WellaRia.Utils.DebugViewer.DebugView.MsgSubTypes.Event,
                    "frmKbdLineGenerator",
                    "bInitVars_LbxData",
                    strFuncMsg);
                // ---------------------
                bRet = true;
                // With all three gates closed, the SelectedValueChanged events raised below by
                // assigning DataSource are ignored. Only focusing a list, through its Enter
                // handler, opens its gate.
                m_bListBoxEventsHandleEnable_Pre = false;
                m_bListBoxEventsHandleEnable_Keys = false;
                m_bListBoxEventsHandleEnable_Fields = false;
                // ---------------------
                // ---------------------
                // CMD Search Lists...
                // ---------------------
                c_arrCmds_Pre.Clear();
                // The order of the Add calls is the order shown in the list. The Load handler
                // selects index 0 of this list, so P_DelayStart is the command shown first.
                sCmdGUI_I = new CmdGUI_I(KBDCmdTypes.P_DelayStart, c_CmdGUI_strP_DelayStart);
                c_arrCmds_Pre.Add(sCmdGUI_I);
                sCmdGUI_I = new CmdGUI_I(KBDCmdTypes.P_DelayChars, c_CmdGUI_strP_DelayChars);
                c_arrCmds_Pre.Add(sCmdGUI_I);
                sCmdGUI_I = new CmdGUI_I(KBDCmdTypes.P_DateStruct, c_CmdGUI_strP_DateStruct);
                c_arrCmds_Pre.Add(sCmdGUI_I);
                sCmdGUI_I = new CmdGUI_I(KBDCmdTypes.P_Text, c_CmdGUI_strP_Text);
                c_arrCmds_Pre.Add(sCmdGUI_I);
                sCmdGUI_I = new CmdGUI_I(KBDCmdTypes.P_CmdL_Inline, c_CmdGUI_strP_CmdL_Inline);
                c_arrCmds_Pre.Add(sCmdGUI_I);
                sCmdGUI_I = new CmdGUI_I(KBDCmdTypes.P_CmdCIPro_Inline, c_CmdGUI_strP_CmdCIPro_Inline);
                c_arrCmds_Pre.Add(sCmdGUI_I);
                // ---------------------
                c_arrCmds_Keys.Clear();
                // The ten key commands are added in this order. Their list positions, not their
                // enum values, decide where each appears.
                sCmdGUI_I = new CmdGUI_I(KBDCmdTypes.K_Arrows, c_CmdGUI_strK_Arrows);
                c_arrCmds_Keys.Add(sCmdGUI_I);
                sCmdGUI_I = new CmdGUI_I(KBDCmdTypes.K_Font, c_CmdGUI_strK_Font);
                c_arrCmds_Keys.Add(sCmdGUI_I);
                sCmdGUI_I = new CmdGUI_I(KBDCmdTypes.K_Delay, c_CmdGUI_strK_Delay);
                c_arrCmds_Keys.Add(sCmdGUI_I);
                sCmdGUI_I = new CmdGUI_I(KBDCmdTypes.K_Enter, c_CmdGUI_strK_Enter);
                c_arrCmds_Keys.Add(sCmdGUI_I);
                sCmdGUI_I = new CmdGUI_I(KBDCmdTypes.K_FuncKey, c_CmdGUI_strK_FuncKey);
                c_arrCmds_Keys.Add(sCmdGUI_I);
                sCmdGUI_I = new CmdGUI_I(KBDCmdTypes.K_KeyPad, c_CmdGUI_strK_KeyPad);
                c_arrCmds_Keys.Add(sCmdGUI_I);
                sCmdGUI_I = new CmdGUI_I(KBDCmdTypes.K_ScanCode, c_CmdGUI_strK_ScanCode);
                c_arrCmds_Keys.Add(sCmdGUI_I);
                sCmdGUI_I = new CmdGUI_I(KBDCmdTypes.K_Tab, c_CmdGUI_strK_Tab);
                c_arrCmds_Keys.Add(sCmdGUI_I);
                sCmdGUI_I = new CmdGUI_I(KBDCmdTypes.K_VKeyCode, c_CmdGUI_strK_VKeyCode);
                c_arrCmds_Keys.Add(sCmdGUI_I);
                sCmdGUI_I = new CmdGUI_I(KBDCmdTypes.K_ExtKey, c_CmdGUI_strK_ExtKey);
                c_arrCmds_Keys.Add(sCmdGUI_I);
                // ---------------------
                c_arrCmds_Fields.Clear();
                // The ten field commands are added here. Five of them (bank, branch, operation
                // code, display-bank and date) have no parameter controls, so selecting one
                // empties the panel.
                sCmdGUI_I = new CmdGUI_I(KBDCmdTypes.F_ChequeNo, c_CmdGUI_strF_ChequeNo);
                c_arrCmds_Fields.Add(sCmdGUI_I);
                sCmdGUI_I = new CmdGUI_I(KBDCmdTypes.F_BankNo, c_CmdGUI_strF_BankNo);
                c_arrCmds_Fields.Add(sCmdGUI_I);
                sCmdGUI_I = new CmdGUI_I(KBDCmdTypes.F_BranchNo, c_CmdGUI_strF_BranchNo);
                c_arrCmds_Fields.Add(sCmdGUI_I);
                sCmdGUI_I = new CmdGUI_I(KBDCmdTypes.F_OprCode, c_CmdGUI_strF_OprCode);
                c_arrCmds_Fields.Add(sCmdGUI_I);
                sCmdGUI_I = new CmdGUI_I(KBDCmdTypes.F_AccountNo, c_CmdGUI_strF_AccountNo);
                c_arrCmds_Fields.Add(sCmdGUI_I);
                sCmdGUI_I = new CmdGUI_I(KBDCmdTypes.F_DispBankNo, c_CmdGUI_strF_DispBankNo);
                c_arrCmds_Fields.Add(sCmdGUI_I);
                sCmdGUI_I = new CmdGUI_I(KBDCmdTypes.F_Amount, c_CmdGUI_strF_Amount);
                c_arrCmds_Fields.Add(sCmdGUI_I);
                sCmdGUI_I = new CmdGUI_I(KBDCmdTypes.F_Date, c_CmdGUI_strF_Date);
                c_arrCmds_Fields.Add(sCmdGUI_I);
                sCmdGUI_I = new CmdGUI_I(KBDCmdTypes.F_FileName, c_CmdGUI_strF_FileName);
                c_arrCmds_Fields.Add(sCmdGUI_I);
                sCmdGUI_I = new CmdGUI_I(KBDCmdTypes.F_User, c_CmdGUI_strF_User);
                c_arrCmds_Fields.Add(sCmdGUI_I);
                // ---------------------
                // ---------------------
                // Cmd Params Search Lists...
                // --------------------- Keys Cmds Params
                c_arrCmdParams_Arrows.Clear();
                // Each parameter value is passed to CmdParamsGUI_I as an enum boxed into object.
                // That boxed enum is exactly what SelectedValue later returns for the list bound
                // to these items.
                sCmdParamsGUI_I = new CmdParamsGUI_I(ArrowTypes.Right, c_CmdParamGUI_Arrows_Right);
                c_arrCmdParams_Arrows.Add(sCmdParamsGUI_I);
                sCmdParamsGUI_I = new CmdParamsGUI_I(ArrowTypes.Left, c_CmdParamGUI_Arrows_Left);
                c_arrCmdParams_Arrows.Add(sCmdParamsGUI_I);
                sCmdParamsGUI_I = new CmdParamsGUI_I(ArrowTypes.Up, c_CmdParamGUI_Arrows_Up);
                c_arrCmdParams_Arrows.Add(sCmdParamsGUI_I);
                sCmdParamsGUI_I = new CmdParamsGUI_I(ArrowTypes.Down, c_CmdParamGUI_Arrows_Down);
                c_arrCmdParams_Arrows.Add(sCmdParamsGUI_I);
                sCmdParamsGUI_I = new CmdParamsGUI_I(ArrowTypes.Insert, c_CmdParamGUI_Arrows_Insert);
                c_arrCmdParams_Arrows.Add(sCmdParamsGUI_I);
                sCmdParamsGUI_I = new CmdParamsGUI_I(ArrowTypes.Delete, c_CmdParamGUI_Arrows_Delete);
                c_arrCmdParams_Arrows.Add(sCmdParamsGUI_I);
                sCmdParamsGUI_I = new CmdParamsGUI_I(ArrowTypes.Home, c_CmdParamGUI_Arrows_Home);
                c_arrCmdParams_Arrows.Add(sCmdParamsGUI_I);
                sCmdParamsGUI_I = new CmdParamsGUI_I(ArrowTypes.End, c_CmdParamGUI_Arrows_End);
                c_arrCmdParams_Arrows.Add(sCmdParamsGUI_I);
                sCmdParamsGUI_I = new CmdParamsGUI_I(ArrowTypes.PageUp, c_CmdParamGUI_Arrows_PageUp);
                c_arrCmdParams_Arrows.Add(sCmdParamsGUI_I);
                sCmdParamsGUI_I = new CmdParamsGUI_I(ArrowTypes.PageDown, c_CmdParamGUI_Arrows_PageDown);
                c_arrCmdParams_Arrows.Add(sCmdParamsGUI_I);
                // --------------------- 
                c_arrCmdParams_Fonts.Clear();
                sCmdParamsGUI_I = new CmdParamsGUI_I(FontTypes.VK, c_CmdParamGUI_Fonts_VK);
                c_arrCmdParams_Fonts.Add(sCmdParamsGUI_I);
                sCmdParamsGUI_I = new CmdParamsGUI_I(FontTypes.SC, c_CmdParamGUI_Fonts_SC);
                c_arrCmdParams_Fonts.Add(sCmdParamsGUI_I);
                sCmdParamsGUI_I = new CmdParamsGUI_I(FontTypes.VK2SC, c_CmdParamGUI_Fonts_VK2SC);
                c_arrCmdParams_Fonts.Add(sCmdParamsGUI_I);
                sCmdParamsGUI_I = new CmdParamsGUI_I(FontTypes.VKandSC, c_CmdParamGUI_Fonts_VKandSC);
                c_arrCmdParams_Fonts.Add(sCmdParamsGUI_I);
                sCmdParamsGUI_I = new CmdParamsGUI_I(FontTypes.Unicode, c_CmdParamGUI_Fonts_Unicode);
                c_arrCmdParams_Fonts.Add(sCmdParamsGUI_I);
                // --------------------- 
                c_arrCmdParams_KeyPad.Clear();
                sCmdParamsGUI_I = new CmdParamsGUI_I(KeyPadTypes.Key_0, c_CmdParamGUI_KeyPad_Key_0);
                c_arrCmdParams_KeyPad.Add(sCmdParamsGUI_I);
                sCmdParamsGUI_I = new CmdParamsGUI_I(KeyPadTypes.Key_1, c_CmdParamGUI_KeyPad_Key_1);
                c_arrCmdParams_KeyPad.Add(sCmdParamsGUI_I);
                sCmdParamsGUI_I = new CmdParamsGUI_I(KeyPadTypes.Key_2, c_CmdParamGUI_KeyPad_Key_2);
                c_arrCmdParams_KeyPad.Add(sCmdParamsGUI_I);
                sCmdParamsGUI_I = new CmdParamsGUI_I(KeyPadTypes.Key_3, c_CmdParamGUI_KeyPad_Key_3);
                c_arrCmdParams_KeyPad.Add(sCmdParamsGUI_I);
                sCmdParamsGUI_I = new CmdParamsGUI_I(KeyPadTypes.Key_4, c_CmdParamGUI_KeyPad_Key_4);
                c_arrCmdParams_KeyPad.Add(sCmdParamsGUI_I);
                sCmdParamsGUI_I = new CmdParamsGUI_I(KeyPadTypes.Key_5, c_CmdParamGUI_KeyPad_Key_5);
                c_arrCmdParams_KeyPad.Add(sCmdParamsGUI_I);
                sCmdParamsGUI_I = new CmdParamsGUI_I(KeyPadTypes.Key_6, c_CmdParamGUI_KeyPad_Key_6);
                c_arrCmdParams_KeyPad.Add(sCmdParamsGUI_I);
                sCmdParamsGUI_I = new CmdParamsGUI_I(KeyPadTypes.Key_7, c_CmdParamGUI_KeyPad_Key_7);
                c_arrCmdParams_KeyPad.Add(sCmdParamsGUI_I);
                sCmdParamsGUI_I = new CmdParamsGUI_I(KeyPadTypes.Key_8, c_CmdParamGUI_KeyPad_Key_8);
                c_arrCmdParams_KeyPad.Add(sCmdParamsGUI_I);
                sCmdParamsGUI_I = new CmdParamsGUI_I(KeyPadTypes.Key_9, c_CmdParamGUI_KeyPad_Key_9);
                c_arrCmdParams_KeyPad.Add(sCmdParamsGUI_I);
                sCmdParamsGUI_I = new CmdParamsGUI_I(KeyPadTypes.NumLock, c_CmdParamGUI_KeyPad_NumLock);
                c_arrCmdParams_KeyPad.Add(sCmdParamsGUI_I);
                sCmdParamsGUI_I = new CmdParamsGUI_I(KeyPadTypes.Div, c_CmdParamGUI_KeyPad_Div);
                c_arrCmdParams_KeyPad.Add(sCmdParamsGUI_I);
                sCmdParamsGUI_I = new CmdParamsGUI_I(KeyPadTypes.Mult, c_CmdParamGUI_KeyPad_Mult);
                c_arrCmdParams_KeyPad.Add(sCmdParamsGUI_I);
                sCmdParamsGUI_I = new CmdParamsGUI_I(KeyPadTypes.Minus, c_CmdParamGUI_KeyPad_Minus);
                c_arrCmdParams_KeyPad.Add(sCmdParamsGUI_I);
                sCmdParamsGUI_I = new CmdParamsGUI_I(KeyPadTypes.Plus, c_CmdParamGUI_KeyPad_Plus);
                c_arrCmdParams_KeyPad.Add(sCmdParamsGUI_I);
                sCmdParamsGUI_I = new CmdParamsGUI_I(KeyPadTypes.Enter, c_CmdParamGUI_KeyPad_Enter);
                c_arrCmdParams_KeyPad.Add(sCmdParamsGUI_I);
                sCmdParamsGUI_I = new CmdParamsGUI_I(KeyPadTypes.Dot, c_CmdParamGUI_KeyPad_Dot);
                c_arrCmdParams_KeyPad.Add(sCmdParamsGUI_I);
                // --------------------- 
                c_arrCmdParams_FuncKey.Clear();
                sCmdParamsGUI_I = new CmdParamsGUI_I(FuncKeyTypes.F1, c_CmdParamGUI_FuncKey_F01);
                c_arrCmdParams_FuncKey.Add(sCmdParamsGUI_I);
                sCmdParamsGUI_I = new CmdParamsGUI_I(FuncKeyTypes.F2, c_CmdParamGUI_FuncKey_F02);
                c_arrCmdParams_FuncKey.Add(sCmdParamsGUI_I);
                sCmdParamsGUI_I = new CmdParamsGUI_I(FuncKeyTypes.F3, c_CmdParamGUI_FuncKey_F03);
                c_arrCmdParams_FuncKey.Add(sCmdParamsGUI_I);
                sCmdParamsGUI_I = new CmdParamsGUI_I(FuncKeyTypes.F4, c_CmdParamGUI_FuncKey_F04);
                c_arrCmdParams_FuncKey.Add(sCmdParamsGUI_I);
                sCmdParamsGUI_I = new CmdParamsGUI_I(FuncKeyTypes.F5, c_CmdParamGUI_FuncKey_F05);
                c_arrCmdParams_FuncKey.Add(sCmdParamsGUI_I);
                sCmdParamsGUI_I = new CmdParamsGUI_I(FuncKeyTypes.F6, c_CmdParamGUI_FuncKey_F06);
                c_arrCmdParams_FuncKey.Add(sCmdParamsGUI_I);
                sCmdParamsGUI_I = new CmdParamsGUI_I(FuncKeyTypes.F7, c_CmdParamGUI_FuncKey_F07);
                c_arrCmdParams_FuncKey.Add(sCmdParamsGUI_I);
                sCmdParamsGUI_I = new CmdParamsGUI_I(FuncKeyTypes.F8, c_CmdParamGUI_FuncKey_F08);
                c_arrCmdParams_FuncKey.Add(sCmdParamsGUI_I);
                sCmdParamsGUI_I = new CmdParamsGUI_I(FuncKeyTypes.F9, c_CmdParamGUI_FuncKey_F09);
                c_arrCmdParams_FuncKey.Add(sCmdParamsGUI_I);
                sCmdParamsGUI_I = new CmdParamsGUI_I(FuncKeyTypes.F10, c_CmdParamGUI_FuncKey_F10);
                c_arrCmdParams_FuncKey.Add(sCmdParamsGUI_I);
                sCmdParamsGUI_I = new CmdParamsGUI_I(FuncKeyTypes.F11, c_CmdParamGUI_FuncKey_F11);
                c_arrCmdParams_FuncKey.Add(sCmdParamsGUI_I);
                sCmdParamsGUI_I = new CmdParamsGUI_I(FuncKeyTypes.F12, c_CmdParamGUI_FuncKey_F12);
                c_arrCmdParams_FuncKey.Add(sCmdParamsGUI_I);
                // --------------------- 
                c_arrCmdParams_KeyPress.Clear();
                sCmdParamsGUI_I = new CmdParamsGUI_I(KeyPressTypes.Down, c_CmdParamGUI_KeyPress_Down);
                c_arrCmdParams_KeyPress.Add(sCmdParamsGUI_I);
                sCmdParamsGUI_I = new CmdParamsGUI_I(KeyPressTypes.Up, c_CmdParamGUI_KeyPress_Up);
                c_arrCmdParams_KeyPress.Add(sCmdParamsGUI_I);
                sCmdParamsGUI_I = new CmdParamsGUI_I(KeyPressTypes.Press, c_CmdParamGUI_KeyPress_Press);
                c_arrCmdParams_KeyPress.Add(sCmdParamsGUI_I);
                // ---------------------
                // ---------------------
                // --------------------- Fields Cmds Params
                c_arrCmdParams_CondCmd.Clear();
                sCmdParamsGUI_I = new CmdParamsGUI_I(CondCmdTypes.None, c_CmdParamGUI_CondCmd_None);
                c_arrCmdParams_CondCmd.Add(sCmdParamsGUI_I);
                sCmdParamsGUI_I = new CmdParamsGUI_I(CondCmdTypes.Enter, c_CmdParamGUI_CondCmd_Enter);
                c_arrCmdParams_CondCmd.Add(sCmdParamsGUI_I);
                sCmdParamsGUI_I = new CmdParamsGUI_I(CondCmdTypes.Tab, c_CmdParamGUI_CondCmd_Tab);
                c_arrCmdParams_CondCmd.Add(sCmdParamsGUI_I);
                // --------------------- 
                // -----------------
                c_arrCmdParams_FileNameFields.Clear();
                sCmdParamsGUI_I = new CmdParamsGUI_I(FileNameFieldsTypes.Fimg1, c_CmdParamGUI_FileName_Fimg1);
                c_arrCmdParams_FileNameFields.Add(sCmdParamsGUI_I);
                sCmdParamsGUI_I = new CmdParamsGUI_I(FileNameFieldsTypes.Fimg2, c_CmdParamGUI_FileName_Fimg2);
                c_arrCmdParams_FileNameFields.Add(sCmdParamsGUI_I);
                sCmdParamsGUI_I = new CmdParamsGUI_I(FileNameFieldsTypes.Rimg1, c_CmdParamGUI_FileName_Rimg1);
                c_arrCmdParams_FileNameFields.Add(sCmdParamsGUI_I);
                sCmdParamsGUI_I = new CmdParamsGUI_I(FileNameFieldsTypes.Rimg2, c_CmdParamGUI_FileName_Rimg2);
                c_arrCmdParams_FileNameFields.Add(sCmdParamsGUI_I);
                sCmdParamsGUI_I = new CmdParamsGUI_I(FileNameFieldsTypes.Mimg, c_CmdParamGUI_FileName_Mimg);
                c_arrCmdParams_FileNameFields.Add(sCmdParamsGUI_I);
                // -----------------
                c_arrCmdParams_UserDefFields.Clear();
                sCmdParamsGUI_I = new CmdParamsGUI_I(UserFieldsTypes.UserLong1, c_CmdParamGUI_UserDefined_Long1);
                c_arrCmdParams_UserDefFields.Add(sCmdParamsGUI_I);
                sCmdParamsGUI_I = new CmdParamsGUI_I(UserFieldsTypes.UserLong2, c_CmdParamGUI_UserDefined_Long2);
                c_arrCmdParams_UserDefFields.Add(sCmdParamsGUI_I);
                sCmdParamsGUI_I = new CmdParamsGUI_I(UserFieldsTypes.UserLong3, c_CmdParamGUI_UserDefined_Long3);
                c_arrCmdParams_UserDefFields.Add(sCmdParamsGUI_I);
                sCmdParamsGUI_I = new CmdParamsGUI_I(UserFieldsTypes.UserLong4, c_CmdParamGUI_UserDefined_Long4);
                c_arrCmdParams_UserDefFields.Add(sCmdParamsGUI_I);
                sCmdParamsGUI_I = new CmdParamsGUI_I(UserFieldsTypes.UserLong5, c_CmdParamGUI_UserDefined_Long5);
                c_arrCmdParams_UserDefFields.Add(sCmdParamsGUI_I);
                sCmdParamsGUI_I = new CmdParamsGUI_I(UserFieldsTypes.UserDbl1, c_CmdParamGUI_UserDefined_Double1);
                c_arrCmdParams_UserDefFields.Add(sCmdParamsGUI_I);
                sCmdParamsGUI_I = new CmdParamsGUI_I(UserFieldsTypes.UserDbl2, c_CmdParamGUI_UserDefined_Double2);
                c_arrCmdParams_UserDefFields.Add(sCmdParamsGUI_I);
                sCmdParamsGUI_I = new CmdParamsGUI_I(UserFieldsTypes.UserDbl3, c_CmdParamGUI_UserDefined_Double3);
                c_arrCmdParams_UserDefFields.Add(sCmdParamsGUI_I);
                sCmdParamsGUI_I = new CmdParamsGUI_I(UserFieldsTypes.UserDbl4, c_CmdParamGUI_UserDefined_Double4);
                c_arrCmdParams_UserDefFields.Add(sCmdParamsGUI_I);
                sCmdParamsGUI_I = new CmdParamsGUI_I(UserFieldsTypes.UserDbl5, c_CmdParamGUI_UserDefined_Double5);
                c_arrCmdParams_UserDefFields.Add(sCmdParamsGUI_I);
                sCmdParamsGUI_I = new CmdParamsGUI_I(UserFieldsTypes.UserStr1, c_CmdParamGUI_UserDefined_String1);
                c_arrCmdParams_UserDefFields.Add(sCmdParamsGUI_I);
                sCmdParamsGUI_I = new CmdParamsGUI_I(UserFieldsTypes.UserStr2, c_CmdParamGUI_UserDefined_String2);
                c_arrCmdParams_UserDefFields.Add(sCmdParamsGUI_I);
                sCmdParamsGUI_I = new CmdParamsGUI_I(UserFieldsTypes.UserStr3, c_CmdParamGUI_UserDefined_String3);
                c_arrCmdParams_UserDefFields.Add(sCmdParamsGUI_I);
                sCmdParamsGUI_I = new CmdParamsGUI_I(UserFieldsTypes.UserStr4, c_CmdParamGUI_UserDefined_String4);
                c_arrCmdParams_UserDefFields.Add(sCmdParamsGUI_I);
                sCmdParamsGUI_I = new CmdParamsGUI_I(UserFieldsTypes.UserStr5, c_CmdParamGUI_UserDefined_String5);
                c_arrCmdParams_UserDefFields.Add(sCmdParamsGUI_I);
                sCmdParamsGUI_I = new CmdParamsGUI_I(UserFieldsTypes.UserStr6, c_CmdParamGUI_UserDefined_String6);
                c_arrCmdParams_UserDefFields.Add(sCmdParamsGUI_I);
                sCmdParamsGUI_I = new CmdParamsGUI_I(UserFieldsTypes.UserStr7, c_CmdParamGUI_UserDefined_String7);
                c_arrCmdParams_UserDefFields.Add(sCmdParamsGUI_I);
                sCmdParamsGUI_I = new CmdParamsGUI_I(UserFieldsTypes.UserStr8, c_CmdParamGUI_UserDefined_String8);
                c_arrCmdParams_UserDefFields.Add(sCmdParamsGUI_I);
                // ---------------------
                // ---------------------
                c_arrCmdParams_ExtKey.Clear();
                // Ext-Key and Leading Zeros are one-item checked lists. The stored value 0 is not
                // read anywhere in this form; bGetParams only asks whether the single item is
                // checked.
                sCmdParamsGUI_I = new CmdParamsGUI_I(0, c_CmdParamGUI_ExtKey);
                c_arrCmdParams_ExtKey.Add(sCmdParamsGUI_I);
                // ---------------------
                c_arrCmdParams_LeadingZeros.Clear();
                sCmdParamsGUI_I = new CmdParamsGUI_I(0, c_CmdParamGUI_LeadingZeros);
                c_arrCmdParams_LeadingZeros.Add(sCmdParamsGUI_I);
                // ---------------------
                c_arrCmdParams_DateStruct.Clear();
                // The format strings are copied as they are, so the date combo shows and stores
                // the .NET custom date format itself, for example "ddMMyy".
                foreach (string strUserStrType in c_CmdParamGUI_DateStruct)
                    c_arrCmdParams_DateStruct.Add(strUserStrType);
                // ---------------------
                // ---------------------
                lbxCmds_Pre.DataSource = null;
                lbxCmds_Pre.Items.Clear();
                lbxCmds_Pre.DataSource = c_arrCmds_Pre;
                // With these members, the list shows strCmdGUI, and SelectedValue becomes the eCmd
                // property of the chosen CmdGUI_I, which bGetCmdType unboxes into KBDCmdTypes.
                lbxCmds_Pre.DisplayMember = "strCmdGUI";
                lbxCmds_Pre.ValueMember = "eCmd";
                // Binding selects the first item. Clearing that selection leaves no command chosen
                // until the user or the Load handler picks one, so bGetCmdType does not see three
                // selections at once.
                lbxCmds_Pre.ClearSelected();
                // ---------------------
                lbxCmds_Keys.DataSource = null;
                lbxCmds_Keys.Items.Clear();
                lbxCmds_Keys.DataSource = c_arrCmds_Keys;
                lbxCmds_Keys.DisplayMember = "strCmdGUI";
                lbxCmds_Keys.ValueMember = "eCmd";
                lbxCmds_Keys.ClearSelected();
                // ---------------------
                lbxCmds_Fields.DataSource = null;
                lbxCmds_Fields.Items.Clear();
                lbxCmds_Fields.DataSource = c_arrCmds_Fields;
                lbxCmds_Fields.DisplayMember = "strCmdGUI";
                lbxCmds_Fields.ValueMember = "eCmd";
                lbxCmds_Fields.ClearSelected();
                // ---------------------
                lbxCmds_User.DataSource = null;
                lbxCmds_User.Items.Clear();
                // The selected-commands list is bound to m_arrCmdUser, the same ArrayList that
                // btnCmdAdd_Click appends to and rebinds after each addition.
                lbxCmds_User.DataSource = m_arrCmdUser;
                lbxCmds_User.DisplayMember = "strGUI";
                lbxCmds_User.ValueMember = "eKbdCmd";
                lbxCmds_User.ClearSelected();
                // ---------------------
                // ---------------------
                strFuncMsg = "End(OK=" + bRet.ToString() + ").";
                WellaRia.Utils.DebugViewer.DebugView.Write(
                    WellaRia.Utils.DebugViewer.DebugView.MsgTypes.Info,
                    WellaRia.Utils.DebugViewer.DebugView.MsgSubTypes.Event,
                    "frmKbdLineGenerator",
                    "bInitVars_LbxData",
                    strFuncMsg);
                // ---------------------
                return bRet;
            }
            catch (System.Exception exc)
            {
                // Any exception stops the remaining bindings and returns false. The constructor
                // does not look at that value, so a partial setup is only visible in the log.
                string strFuncMsg = "Fatal Error..." + exc.Message;

                WellaRia.Utils.DebugViewer.DebugView.Write(
                    WellaRia.Utils.DebugViewer.DebugView.MsgTypes.Error,
                    WellaRia.Utils.DebugViewer.DebugView.MsgSubTypes.Event,
                    "frmKbdLineGenerator",
                    "bInitVars_LbxData",
                    strFuncMsg);
                return false;
            }
        }
        // ---------------------
        // ---------------------
        // ---------------------
        // ---------------------
        public bool bDisplayCmdParams(KBDCmdTypes eCmd)
        {
            try
            {
                // ---------------------
                bool bRet;
                string strFuncMsg;
                // The panel state starts with every slot disabled. CmdParamsGUI_bSetView replaces
                // it through ref; if that step throws, these all-disabled defaults reach Show, and
                // the panel stays empty.
                CmdParamGUI_Props sCmdParamGUI_Props = new CmdParamGUI_Props(0);
                // ---------------------
                strFuncMsg = "Start(Cmd=" + eCmd.ToString() + ").";
                WellaRia.Utils.DebugViewer.DebugView.Write(
                    WellaRia.Utils.DebugViewer.DebugView.MsgTypes.InfoEx,
                    WellaRia.Utils.DebugViewer.DebugView.MsgSubTypes.None,
                    "frmKbdLineGenerator",
                    "bDisplayCmdParams",
                    strFuncMsg);
                // ---------------------
                bRet = true;
                // ---------------------
                lock (m_lockGenAccess)
                {
                    // ---------------------
                    bRet = CmdParamsGUI_bHide();
                    // The compound &= always evaluates its right side, unlike &&, so each later
                    // step still runs after an earlier one fails. The combined result is true only
                    // if all four steps succeed.
                    bRet &= CmdParamsGUI_bSetData(eCmd);
                    // For commands with no parameters, such as F_BankNo or F_Date, SetView reports
                    // false and leaves all slots disabled. The panel then ends up empty and this
                    // method returns false, which the selection handlers ignore.
                    bRet &= CmdParamsGUI_bSetView(eCmd, ref sCmdParamGUI_Props);
                    // Show runs last, so data and labels are already in place on hidden controls
                    // before they become visible with their new positions.
                    bRet &= CmdParamsGUI_bShow(sCmdParamGUI_Props);
                    // ---------------------
                }
                // ---------------------
                strFuncMsg = "End(OK=" + bRet.ToString() + ").";
                WellaRia.Utils.DebugViewer.DebugView.Write(
                    WellaRia.Utils.DebugViewer.DebugView.MsgTypes.Info,
                    WellaRia.Utils.DebugViewer.DebugView.MsgSubTypes.None,
                    "frmKbdLineGenerator",
                    "bDisplayCmdParams",
                    strFuncMsg);
                // ---------------------
                return bRet;
                // ---------------------
            }
            catch (System.Exception exc)
            {

                // An exception inside the lock releases it on the way out, because lock expands to
                // try/finally. The panel may then be left hidden by the earlier Hide step.
                string strFuncMsg = "Fatal Error..." + exc.Message;

                WellaRia.Utils.DebugViewer.DebugView.Write(
                    WellaRia.Utils.DebugViewer.DebugView.MsgTypes.Error,
                    WellaRia.Utils.DebugViewer.DebugView.MsgSubTypes.None,
                    "frmKbdLineGenerator",
                    "bDisplayCmdParams",
                    strFuncMsg);
                return false;
            }
        }
        // ---------------------
        // ---------------------
        // ---------------------
        public bool CmdParamsGUI_bSetData(KBDCmdTypes eCmd)
        {
            try
            {
                // ---------------------
                bool bRet;
                string strFuncMsg = "Start(Cmd=" + eCmd.ToString() + ").";
                // ---------------------
                WellaRia.Utils.DebugViewer.DebugView.Write(
                    WellaRia.Utils.DebugViewer.DebugView.MsgTypes.InfoEx,
                    WellaRia.Utils.DebugViewer.DebugView.MsgSubTypes.None,
                    "frmKbdLineGenerator",
                    "CmdParamsGUI_bSetData",
                    strFuncMsg);
                // ---------------------
                bRet = true;
                // ---------------------
                switch (eCmd)
                {
                    // Delay Start and Delay share a 0-5000 ms range with a default of 100. Each
                    // NumericUpDown range is set before Value, because a Value outside
                    // Minimum..Maximum throws ArgumentOutOfRangeException.
                    case KBDCmdTypes.P_DelayStart:
                    case KBDCmdTypes.K_Delay:
                        lblCmdParams.Text = "השהיה במילישניות (0-5000):";
                        // Hexadecimal is reset here because the scan-code case turns it on, and
                        // the control keeps that setting from one command to the next.
                        nudCmdParams.Hexadecimal = false;
                        nudCmdParams.Minimum = 0;
                        nudCmdParams.Maximum = 5000;
                        nudCmdParams.Value = 100;
                        nudCmdParams.Increment = 10;
                        break;
                    // The delay between characters uses the same range but defaults to 10 ms,
                    // which is encoded as "{c=1}".
                    case KBDCmdTypes.P_DelayChars:
                        lblCmdParams.Text = "השהיה במילישניות (0-5000):";
                        nudCmdParams.Hexadecimal = false;
                        nudCmdParams.Minimum = 0;
                        nudCmdParams.Maximum = 5000;
                        nudCmdParams.Value = 10;
                        nudCmdParams.Increment = 10;
                        break;
                    case KBDCmdTypes.P_DateStruct:
                        lblCmdParams.Text = "מבנה שדה תאריך:";
                        // Unbinding before Items.Clear matters here, because the same combo may
                        // still be bound to the file-name or user-field list from an earlier
                        // selection.
                        cmbCmdParams.DataSource = null;
                        cmbCmdParams.Items.Clear();
                        // The date list holds plain strings. bGetParams reads the combo's Text,
                        // not its SelectedValue, so what the combo shows, or what was typed into
                        // it, is what is stored.
                        cmbCmdParams.DataSource = c_arrCmdParams_DateStruct;
                        cmbCmdParams.DisplayMember = "String";
                        cmbCmdParams.ValueMember = "String";
                        break;
                    case KBDCmdTypes.P_Text:
                    // Text and Cmd-L share the text box, and it is emptied on each selection so
                    // text from a previous command is not carried into a new one.
                    case KBDCmdTypes.P_CmdL_Inline:
                        lblCmdParams.Text = "שורת הקלדה:";
                        tbxCmdParams.Text = "";
                        break;
                    case KBDCmdTypes.P_CmdCIPro_Inline:
                        // CIPro uses both numeric boxes (range 0-35, default 10), a third label
                        // and the text box. Add later stores them as parameters 0, 1 and 2, in
                        // that order.
                        lblCmdParams.Text = "מספר שיק - הגבלת גודל (0=ללא):";
                        nudCmdParams.Hexadecimal = false;
                        nudCmdParams.Minimum = 0;
                        nudCmdParams.Maximum = 35;
                        nudCmdParams.Value = 10;
                        nudCmdParams.Increment = 1;
                        lblCmdParams2.Text = "מספר חשבון - הגבלת גודל (0=ללא):";
                        nudCmdParams2.Hexadecimal = false;
                        nudCmdParams2.Minimum = 0;
                        nudCmdParams2.Maximum = 35;
                        nudCmdParams2.Value = 10;
                        nudCmdParams2.Increment = 1;
                        lblCmdParams3.Text = "פקודת CIPRO:";
                        tbxCmdParams.Text = "";
                        break;
                    case KBDCmdTypes.K_Arrows:
                        lblCmdParams.Text = "סוג מקש כיוון:";
                        lbxCmdParams.DataSource = null;
                        lbxCmdParams.Items.Clear();
                        // The list is rebound and its first entry selected, so bGetParams finds a
                        // SelectedValue to unbox even if the user changes nothing; for arrows that
                        // default is Right.
                        lbxCmdParams.DataSource = c_arrCmdParams_Arrows;
                        lbxCmdParams.DisplayMember = "strCmdParamGUI";
                        lbxCmdParams.ValueMember = "objCmdParam";
                        // Setting SelectedIndex directly, rather than clearing the selection, is
                        // what makes Right the default when Add is pressed straight away.
                        lbxCmdParams.SelectedIndex = 0;
                        break;
                    case KBDCmdTypes.K_Font:
                        lblCmdParams.Text = "סוג גופן:";
                        lbxCmdParams.DataSource = null;
                        lbxCmdParams.Items.Clear();
                        lbxCmdParams.DataSource = c_arrCmdParams_Fonts;
                        lbxCmdParams.DisplayMember = "strCmdParamGUI";
                        lbxCmdParams.ValueMember = "objCmdParam";
                        lbxCmdParams.SelectedIndex = 0;
                        break;
                    case KBDCmdTypes.K_Enter:
                    case KBDCmdTypes.K_Tab:
                        // Enter and Tab take a press count from 1 to 9. bGetKBDLine writes no
                        // digit for 1 and the digit itself for 2-9, so the default of 1 gives a
                        // bare "e" or "t".
                        lblCmdParams.Text = "מספר לחיצות (1-9):";
                        nudCmdParams.Hexadecimal = false;
                        nudCmdParams.Minimum = 1;
                        nudCmdParams.Maximum = 9;
                        nudCmdParams.Value = 1;
                        nudCmdParams.Increment = 1;
                        break;
                    case KBDCmdTypes.K_KeyPad:
                        lblCmdParams.Text = "סוג מקש:";
                        lbxCmdParams.DataSource = null;
                        lbxCmdParams.Items.Clear();
                        lbxCmdParams.DataSource = c_arrCmdParams_KeyPad;
                        lbxCmdParams.DisplayMember = "strCmdParamGUI";
                        lbxCmdParams.ValueMember = "objCmdParam";
                        lbxCmdParams.SelectedIndex = 0;
                        break;
                    case KBDCmdTypes.K_FuncKey:
                        lblCmdParams.Text = "סוג מקש:";
                        lbxCmdParams.DataSource = null;
                        lbxCmdParams.Items.Clear();
                        lbxCmdParams.DataSource = c_arrCmdParams_FuncKey;
                        lbxCmdParams.DisplayMember = "strCmdParamGUI";
                        lbxCmdParams.ValueMember = "objCmdParam";
                        lbxCmdParams.SelectedIndex = 0;
                        break;
                    case KBDCmdTypes.K_ScanCode:
                    case KBDCmdTypes.K_VKeyCode:
                        lblCmdParams.Text = "קוד לחיצה (HEX):";
                        // Scan and virtual-key codes are byte values shown in hex, from 0 to FF.
                        // The press-type list below uses lblCmdParams2 as its label, because
                        // lblCmdParams labels the code box.
                        nudCmdParams.Hexadecimal = true;
                        nudCmdParams.Minimum = 0;
                        nudCmdParams.Maximum = 255;
                        nudCmdParams.Value = 0;
                        nudCmdParams.Increment = 1;
                        // The press-type list defaults to Down, the first item, so a plain Add
                        // produces "sd00" or "vd00" for code 0.
                        lblCmdParams2.Text = "סוג לחיצה:";
                        lbxCmdParams.DataSource = null;
                        lbxCmdParams.Items.Clear();
                        lbxCmdParams.DataSource = c_arrCmdParams_KeyPress;
                        lbxCmdParams.DisplayMember = "strCmdParamGUI";
                        lbxCmdParams.ValueMember = "objCmdParam";
                        lbxCmdParams.SelectedIndex = 0;
                        break;
                    case KBDCmdTypes.K_ExtKey:
                        // ClearSelected removes only the selection, not the check mark; whether
                        // the option is checked is what bGetParams reads as the Ext-Key flag.
                        lblCmdParams.Text = "בחר אפשרויות:";
                        clbxCmdParams.DataSource = null;
                        clbxCmdParams.Items.Clear();
                        clbxCmdParams.DataSource = c_arrCmdParams_ExtKey;
                        clbxCmdParams.DisplayMember = "strCmdParamGUI";
                        clbxCmdParams.ValueMember = "objCmdParam";
                        clbxCmdParams.ClearSelected();
                        break;
                    // ---------------
                    case KBDCmdTypes.F_ChequeNo:
                    case KBDCmdTypes.F_AccountNo:
                    case KBDCmdTypes.F_Amount:
                        // Cheque, account and amount share a length limit from 0 to 35 (0 means
                        // none), a Leading Zeros option and an Enter/Tab/None condition. These
                        // become parameters 0, 1 and 2.
                        lblCmdParams.Text = "הגבלת גודל (0=ללא):";
                        nudCmdParams.Hexadecimal = false;
                        nudCmdParams.Minimum = 0;
                        nudCmdParams.Maximum = 35;
                        nudCmdParams.Value = 0;
                        nudCmdParams.Increment = 1;
                        // ...................................
                        clbxCmdParams.DataSource = null;
                        clbxCmdParams.Items.Clear();
                        clbxCmdParams.DataSource = c_arrCmdParams_LeadingZeros;
                        clbxCmdParams.DisplayMember = "strCmdParamGUI";
                        clbxCmdParams.ValueMember = "objCmdParam";
                        clbxCmdParams.ClearSelected();
                        // ...................................
                        lblCmdParams2.Text = "תנאי:";
                        lbxCmdParams.DataSource = null;
                        lbxCmdParams.Items.Clear();
                        lbxCmdParams.DataSource = c_arrCmdParams_CondCmd;
                        lbxCmdParams.DisplayMember = "strCmdParamGUI";
                        lbxCmdParams.ValueMember = "objCmdParam";
                        lbxCmdParams.SelectedIndex = 0;
                        break;
                    case KBDCmdTypes.F_FileName:
                        lblCmdParams.Text = "בחר שדה שם-קובץ:";
                        cmbCmdParams.DataSource = null;
                        cmbCmdParams.Items.Clear();
                        cmbCmdParams.DataSource = c_arrCmdParams_FileNameFields;
                        cmbCmdParams.DisplayMember = "strCmdParamGUI";
                        cmbCmdParams.ValueMember = "objCmdParam";
                        // Here cmbCmdParams holds CmdParamsGUI_I items, so its SelectedValue is a
                        // boxed FileNameFieldsTypes. The date case binds the same combo to plain
                        // strings instead.
                        cmbCmdParams.SelectedIndex = 0;
                        break;
                    case KBDCmdTypes.F_User:
                        lblCmdParams.Text = "בחר שדה משתמש:";
                        cmbCmdParams.DataSource = null;
                        cmbCmdParams.Items.Clear();
                        cmbCmdParams.DataSource = c_arrCmdParams_UserDefFields;
                        cmbCmdParams.DisplayMember = "strCmdParamGUI";
                        cmbCmdParams.ValueMember = "objCmdParam";
                        cmbCmdParams.SelectedIndex = 0;
                        // ...................................
                        lblCmdParams2.Text = "הגבלת גודל (0=ללא):";
                        nudCmdParams.Hexadecimal = false;
                        nudCmdParams.Minimum = 0;
                        nudCmdParams.Maximum = 35;
                        nudCmdParams.Value = 0;
                        nudCmdParams.Increment = 1;
                        // ...................................
                        clbxCmdParams.DataSource = null;
                        clbxCmdParams.Items.Clear();
                        clbxCmdParams.DataSource = c_arrCmdParams_LeadingZeros;
                        clbxCmdParams.DisplayMember = "strCmdParamGUI";
                        clbxCmdParams.ValueMember = "objCmdParam";
                        clbxCmdParams.ClearSelected();
                        // ...................................
                        lblCmdParams3.Text = "תנאי:";
                        lbxCmdParams.DataSource = null;
                        lbxCmdParams.Items.Clear();
                        lbxCmdParams.DataSource = c_arrCmdParams_CondCmd;
                        lbxCmdParams.DisplayMember = "strCmdParamGUI";
                        lbxCmdParams.ValueMember = "objCmdParam";
                        lbxCmdParams.SelectedIndex = 0;
                        break;
                    default:
                        // ---------------
                        lbxCmdParams.DataSource = null;
                        lbxCmdParams.Items.Clear();
                        lbxCmdParams.ClearSelected();
                        break;
                }
                // ---------------------
                strFuncMsg = "End(OK=" + bRet.ToString() + ").";
                WellaRia.Utils.DebugViewer.DebugView.Write(
                    WellaRia.Utils.DebugViewer.DebugView.MsgTypes.Info,
                    WellaRia.Utils.DebugViewer.DebugView.MsgSubTypes.None,
                    "frmKbdLineGenerator",
                    "CmdParamsGUI_bSetData",
                    strFuncMsg);
                // ---------------------
                return bRet;
                // ---------------------
            }
            catch (System.Exception exc)
            {

                string strFuncMsg = "Fatal Error..." + exc.Message;

                WellaRia.Utils.DebugViewer.DebugView.Write(
                    WellaRia.Utils.DebugViewer.DebugView.MsgTypes.Error,
                    WellaRia.Utils.DebugViewer.DebugView.MsgSubTypes.None,
                    "frmKbdLineGenerator",
                    "CmdParamsGUI_bSetData",
                    strFuncMsg);
                // Returning false here still lets bDisplayCmdParams run the layout and show steps,
                // since it combines results with &=.
                return false;
            }
        }
        // ---------------------
        // ---------------------
        // ---------------------
        public bool CmdParamsGUI_bSetView(KBDCmdTypes eCmd, ref CmdParamGUI_Props sCmdParamsGUI_Props)
        {
            try
            {
                // ---------------------
                bool bRet;
                string strFuncMsg;
                // The layout is built locally and copied to the ref argument only at the end, so a
                // failure partway through leaves the caller's struct untouched.
                CmdParamGUI_Props sCmdParamGUI_Props = new CmdParamGUI_Props(0);
                int iPosY, iPosX, iSizeX, iPosYY;
                // ---------------------
                strFuncMsg = "Start(Cmd=" + eCmd.ToString() + ").";
                WellaRia.Utils.DebugViewer.DebugView.Write(
                    WellaRia.Utils.DebugViewer.DebugView.MsgTypes.InfoEx,
                    WellaRia.Utils.DebugViewer.DebugView.MsgSubTypes.None,
                    "frmKbdLineGenerator",
                    "CmdParamsGUI_bSetView",
                    strFuncMsg);
                // ---------------------
                bRet = true;
                // ---------------------
                // ---------------------
                iPosY = 20;
                // Controls stack downward from y=20 inside the group box, with a 10-pixel margin
                // on each side.
                iPosX = 10;
                // The width follows the group box's current width: with the designer's 122-pixel
                // box, each control is 122 - 2*10 = 102 pixels wide.
                iSizeX = gbxCmdProps2.Size.Width - (2 * iPosX);
                // ---------------------
                // ---------------------
                switch (eCmd)
                {
                    case KBDCmdTypes.P_DelayStart:
                    case KBDCmdTypes.P_DelayChars:
                    case KBDCmdTypes.K_Delay:
                    case KBDCmdTypes.K_Enter:
                    case KBDCmdTypes.K_Tab:
                        // -----
                        iPosYY = 30;
                        // Each row places a slot at the running y, takes its height from iPosYY
                        // and enables it. iPosY then moves down by that height, so rows touch but
                        // never overlap; here the label sits at y=20 and the numeric box at y=50.
                        sCmdParamGUI_Props.sLBL1.ptLocation.X = iPosX;
                        sCmdParamGUI_Props.sLBL1.ptLocation.Y = iPosY;
                        sCmdParamGUI_Props.sLBL1.szSize.Width = iSizeX;
                        sCmdParamGUI_Props.sLBL1.szSize.Height = iPosYY;
                        sCmdParamGUI_Props.sLBL1.Enable = true;
                        // This advance is what moves the next row down. A row added without it
                        // would be drawn on top of the previous one.
                        iPosY += iPosYY;
                        // -----
                        iPosYY = 30;
                        sCmdParamGUI_Props.sNUD.ptLocation.X = iPosX;
                        sCmdParamGUI_Props.sNUD.ptLocation.Y = iPosY;
                        sCmdParamGUI_Props.sNUD.szSize.Width = iSizeX;
                        sCmdParamGUI_Props.sNUD.szSize.Height = iPosYY;
                        sCmdParamGUI_Props.sNUD.Enable = true;
                        break;
                    case KBDCmdTypes.P_DateStruct:
                        // -----
                        iPosYY = 30;
                        sCmdParamGUI_Props.sLBL1.ptLocation.X = iPosX;
                        sCmdParamGUI_Props.sLBL1.ptLocation.Y = iPosY;
                        sCmdParamGUI_Props.sLBL1.szSize.Width = iSizeX;
                        sCmdParamGUI_Props.sLBL1.szSize.Height = iPosYY;
                        sCmdParamGUI_Props.sLBL1.Enable = true;
                        iPosY += iPosYY;
                        // -----
                        iPosYY = 30;
                        sCmdParamGUI_Props.sCBX1.ptLocation.X = iPosX;
                        sCmdParamGUI_Props.sCBX1.ptLocation.Y = iPosY;
                        sCmdParamGUI_Props.sCBX1.szSize.Width = iSizeX;
                        sCmdParamGUI_Props.sCBX1.szSize.Height = iPosYY;
                        sCmdParamGUI_Props.sCBX1.Enable = true;
                        break;
                    case KBDCmdTypes.P_Text:
                    case KBDCmdTypes.P_CmdL_Inline:
                        // -----
                        iPosYY = 30;
                        sCmdParamGUI_Props.sLBL1.ptLocation.X = iPosX;
                        sCmdParamGUI_Props.sLBL1.ptLocation.Y = iPosY;
                        sCmdParamGUI_Props.sLBL1.szSize.Width = iSizeX;
                        sCmdParamGUI_Props.sLBL1.szSize.Height = iPosYY;
                        sCmdParamGUI_Props.sLBL1.Enable = true;
                        iPosY += iPosYY;
                        // -----
                        iPosYY = 30;
                        sCmdParamGUI_Props.sTBX.ptLocation.X = iPosX;
                        sCmdParamGUI_Props.sTBX.ptLocation.Y = iPosY;
                        sCmdParamGUI_Props.sTBX.szSize.Width = iSizeX;
                        sCmdParamGUI_Props.sTBX.szSize.Height = iPosYY;
                        sCmdParamGUI_Props.sTBX.Enable = true;
                        break;
                    // CIPro has six rows of 30 pixels: label at 20, cheque length at 50, label at
                    // 80, account length at 110, label at 140 and text box at 170. The last row
                    // ends at y=200, inside the 308-pixel box.
                    case KBDCmdTypes.P_CmdCIPro_Inline:
                        // -----
                        iPosYY = 30;
                        sCmdParamGUI_Props.sLBL1.ptLocation.X = iPosX;
                        sCmdParamGUI_Props.sLBL1.ptLocation.Y = iPosY;
                        sCmdParamGUI_Props.sLBL1.szSize.Width = iSizeX;
                        sCmdParamGUI_Props.sLBL1.szSize.Height = iPosYY;
                        sCmdParamGUI_Props.sLBL1.Enable = true;
                        iPosY += iPosYY;
                        // -----
                        iPosYY = 30;
                        sCmdParamGUI_Props.sNUD.ptLocation.X = iPosX;
                        sCmdParamGUI_Props.sNUD.ptLocation.Y = iPosY;
                        sCmdParamGUI_Props.sNUD.szSize.Width = iSizeX;
                        sCmdParamGUI_Props.sNUD.szSize.Height = iPosYY;
                        sCmdParamGUI_Props.sNUD.Enable = true;
                        iPosY += iPosYY;
                        // -----
                        iPosYY = 30;
                        sCmdParamGUI_Props.sLBL2.ptLocation.X = iPosX;
                        sCmdParamGUI_Props.sLBL2.ptLocation.Y = iPosY;
                        sCmdParamGUI_Props.sLBL2.szSize.Width = iSizeX;
                        sCmdParamGUI_Props.sLBL2.szSize.Height = iPosYY;
                        sCmdParamGUI_Props.sLBL2.Enable = true;
                        iPosY += iPosYY;
                        // -----
                        iPosYY = 30;
                        sCmdParamGUI_Props.sNUD2.ptLocation.X = iPosX;
                        sCmdParamGUI_Props.sNUD2.ptLocation.Y = iPosY;
                        sCmdParamGUI_Props.sNUD2.szSize.Width = iSizeX;
                        sCmdParamGUI_Props.sNUD2.szSize.Height = iPosYY;
                        sCmdParamGUI_Props.sNUD2.Enable = true;
                        iPosY += iPosYY;
                        // -----
                        iPosYY = 30;
                        sCmdParamGUI_Props.sLBL3.ptLocation.X = iPosX;
                        sCmdParamGUI_Props.sLBL3.ptLocation.Y = iPosY;
                        sCmdParamGUI_Props.sLBL3.szSize.Width = iSizeX;
                        sCmdParamGUI_Props.sLBL3.szSize.Height = iPosYY;
                        sCmdParamGUI_Props.sLBL3.Enable = true;
                        iPosY += iPosYY;
                        // -----
                        iPosYY = 30;
                        sCmdParamGUI_Props.sTBX.ptLocation.X = iPosX;
                        sCmdParamGUI_Props.sTBX.ptLocation.Y = iPosY;
                        sCmdParamGUI_Props.sTBX.szSize.Width = iSizeX;
                        sCmdParamGUI_Props.sTBX.szSize.Height = iPosYY;
                        sCmdParamGUI_Props.sTBX.Enable = true;
                        break;
                    case KBDCmdTypes.K_Arrows:
                        // -----
                        iPosYY = 30;
                        sCmdParamGUI_Props.sLBL1.ptLocation.X = iPosX;
                        sCmdParamGUI_Props.sLBL1.ptLocation.Y = iPosY;
                        sCmdParamGUI_Props.sLBL1.szSize.Width = iSizeX;
                        sCmdParamGUI_Props.sLBL1.szSize.Height = iPosYY;
                        sCmdParamGUI_Props.sLBL1.Enable = true;
                        iPosY += iPosYY;
                        // -----
                        iPosYY = 140;
                        // List heights follow the number of options. They are 140 for ten arrows,
                        // 80 for five fonts, 230 for seventeen keypad keys, 160 for twelve
                        // function keys, and 50 for three press types or conditions.
                        sCmdParamGUI_Props.sLBX1.ptLocation.X = iPosX;
                        sCmdParamGUI_Props.sLBX1.ptLocation.Y = iPosY;
                        sCmdParamGUI_Props.sLBX1.szSize.Width = iSizeX;
                        sCmdParamGUI_Props.sLBX1.szSize.Height = iPosYY;
                        sCmdParamGUI_Props.sLBX1.Enable = true;
                        break;
                    case KBDCmdTypes.K_Font:
                        // -----
                        iPosYY = 30;
                        sCmdParamGUI_Props.sLBL1.ptLocation.X = iPosX;
                        sCmdParamGUI_Props.sLBL1.ptLocation.Y = iPosY;
                        sCmdParamGUI_Props.sLBL1.szSize.Width = iSizeX;
                        sCmdParamGUI_Props.sLBL1.szSize.Height = iPosYY;
                        sCmdParamGUI_Props.sLBL1.Enable = true;
                        iPosY += iPosYY;
                        // -----
                        iPosYY = 80;
                        sCmdParamGUI_Props.sLBX1.ptLocation.X = iPosX;
                        sCmdParamGUI_Props.sLBX1.ptLocation.Y = iPosY;
                        sCmdParamGUI_Props.sLBX1.szSize.Width = iSizeX;
                        sCmdParamGUI_Props.sLBX1.szSize.Height = iPosYY;
                        sCmdParamGUI_Props.sLBX1.Enable = true;
                        break;
                    case KBDCmdTypes.K_KeyPad:
                        // -----
                        iPosYY = 30;
                        sCmdParamGUI_Props.sLBL1.ptLocation.X = iPosX;
                        sCmdParamGUI_Props.sLBL1.ptLocation.Y = iPosY;
                        sCmdParamGUI_Props.sLBL1.szSize.Width = iSizeX;
                        sCmdParamGUI_Props.sLBL1.szSize.Height = iPosYY;
                        sCmdParamGUI_Props.sLBL1.Enable = true;
                        iPosY += iPosYY;
                        // -----
                        iPosYY = 230;
                        // The keypad list starts at y=50 and ends at y=280, the tallest list on
                        // the panel, still inside the 308-pixel group box.
                        sCmdParamGUI_Props.sLBX1.ptLocation.X = iPosX;
                        sCmdParamGUI_Props.sLBX1.ptLocation.Y = iPosY;
                        sCmdParamGUI_Props.sLBX1.szSize.Width = iSizeX;
                        sCmdParamGUI_Props.sLBX1.szSize.Height = iPosYY;
                        sCmdParamGUI_Props.sLBX1.Enable = true;
                        break;
                    case KBDCmdTypes.K_FuncKey:
                        // -----
                        iPosYY = 30;
                        sCmdParamGUI_Props.sLBL1.ptLocation.X = iPosX;
                        sCmdParamGUI_Props.sLBL1.ptLocation.Y = iPosY;
                        sCmdParamGUI_Props.sLBL1.szSize.Width = iSizeX;
                        sCmdParamGUI_Props.sLBL1.szSize.Height = iPosYY;
                        sCmdParamGUI_Props.sLBL1.Enable = true;
                        iPosY += iPosYY;
                        // -----
                        iPosYY = 160;
                        sCmdParamGUI_Props.sLBX1.ptLocation.X = iPosX;
                        sCmdParamGUI_Props.sLBX1.ptLocation.Y = iPosY;
                        sCmdParamGUI_Props.sLBX1.szSize.Width = iSizeX;
                        sCmdParamGUI_Props.sLBX1.szSize.Height = iPosYY;
                        sCmdParamGUI_Props.sLBX1.Enable = true;
                        break;
                    case KBDCmdTypes.K_ScanCode:
                    case KBDCmdTypes.K_VKeyCode:
                        // -----
                        iPosYY = 30;
                        sCmdParamGUI_Props.sLBL1.ptLocation.X = iPosX;
                        sCmdParamGUI_Props.sLBL1.ptLocation.Y = iPosY;
                        sCmdParamGUI_Props.sLBL1.szSize.Width = iSizeX;
                        sCmdParamGUI_Props.sLBL1.szSize.Height = iPosYY;
                        sCmdParamGUI_Props.sLBL1.Enable = true;
                        iPosY += iPosYY;
                        // -----
                        iPosYY = 30;
                        sCmdParamGUI_Props.sNUD.ptLocation.X = iPosX;
                        sCmdParamGUI_Props.sNUD.ptLocation.Y = iPosY;
                        sCmdParamGUI_Props.sNUD.szSize.Width = iSizeX;
                        sCmdParamGUI_Props.sNUD.szSize.Height = iPosYY;
                        sCmdParamGUI_Props.sNUD.Enable = true;
                        iPosY += iPosYY;
                        // -----
                        iPosYY = 30;
                        sCmdParamGUI_Props.sLBL2.ptLocation.X = iPosX;
                        sCmdParamGUI_Props.sLBL2.ptLocation.Y = iPosY;
                        sCmdParamGUI_Props.sLBL2.szSize.Width = iSizeX;
                        sCmdParamGUI_Props.sLBL2.szSize.Height = iPosYY;
                        sCmdParamGUI_Props.sLBL2.Enable = true;
                        iPosY += iPosYY;
                        // -----
                        iPosYY = 50;
                        sCmdParamGUI_Props.sLBX1.ptLocation.X = iPosX;
                        sCmdParamGUI_Props.sLBX1.ptLocation.Y = iPosY;
                        sCmdParamGUI_Props.sLBX1.szSize.Width = iSizeX;
                        sCmdParamGUI_Props.sLBX1.szSize.Height = iPosYY;
                        sCmdParamGUI_Props.sLBX1.Enable = true;
                        break;
                    case KBDCmdTypes.K_ExtKey:
                        // -----
                        iPosYY = 30;
                        sCmdParamGUI_Props.sLBL1.ptLocation.X = iPosX;
                        sCmdParamGUI_Props.sLBL1.ptLocation.Y = iPosY;
                        sCmdParamGUI_Props.sLBL1.szSize.Width = iSizeX;
                        sCmdParamGUI_Props.sLBL1.szSize.Height = iPosYY;
                        sCmdParamGUI_Props.sLBL1.Enable = true;
                        iPosY += iPosYY;
                        // -----
                        iPosYY = 30;
                        // The checked list holds a single option, so one 30-pixel row is enough to
                        // show it.
                        sCmdParamGUI_Props.sCLBX1.ptLocation.X = iPosX;
                        sCmdParamGUI_Props.sCLBX1.ptLocation.Y = iPosY;
                        sCmdParamGUI_Props.sCLBX1.szSize.Width = iSizeX;
                        sCmdParamGUI_Props.sCLBX1.szSize.Height = iPosYY;
                        sCmdParamGUI_Props.sCLBX1.Enable = true;
                        break;
                    // ---------------
                    case KBDCmdTypes.F_ChequeNo:
                    // Cheque, account and amount use these rows: label at 20, length at 50,
                    // Leading Zeros at 80, condition label at 110 and condition list from 140 to
                    // 190.
                    case KBDCmdTypes.F_AccountNo:
                    case KBDCmdTypes.F_Amount:
                        // -----
                        iPosYY = 30;
                        sCmdParamGUI_Props.sLBL1.ptLocation.X = iPosX;
                        sCmdParamGUI_Props.sLBL1.ptLocation.Y = iPosY;
                        sCmdParamGUI_Props.sLBL1.szSize.Width = iSizeX;
                        sCmdParamGUI_Props.sLBL1.szSize.Height = iPosYY;
                        sCmdParamGUI_Props.sLBL1.Enable = true;
                        iPosY += iPosYY;
                        // -----
                        iPosYY = 30;
                        sCmdParamGUI_Props.sNUD.ptLocation.X = iPosX;
                        sCmdParamGUI_Props.sNUD.ptLocation.Y = iPosY;
                        sCmdParamGUI_Props.sNUD.szSize.Width = iSizeX;
                        sCmdParamGUI_Props.sNUD.szSize.Height = iPosYY;
                        sCmdParamGUI_Props.sNUD.Enable = true;
                        iPosY += iPosYY;
                        // -----
                        iPosYY = 30;
                        sCmdParamGUI_Props.sCLBX1.ptLocation.X = iPosX;
                        sCmdParamGUI_Props.sCLBX1.ptLocation.Y = iPosY;
                        sCmdParamGUI_Props.sCLBX1.szSize.Width = iSizeX;
                        sCmdParamGUI_Props.sCLBX1.szSize.Height = iPosYY;
                        sCmdParamGUI_Props.sCLBX1.Enable = true;
                        iPosY += iPosYY;
                        // -----
                        iPosYY = 30;
                        sCmdParamGUI_Props.sLBL2.ptLocation.X = iPosX;
                        sCmdParamGUI_Props.sLBL2.ptLocation.Y = iPosY;
                        sCmdParamGUI_Props.sLBL2.szSize.Width = iSizeX;
                        sCmdParamGUI_Props.sLBL2.szSize.Height = iPosYY;
                        sCmdParamGUI_Props.sLBL2.Enable = true;
                        iPosY += iPosYY;
                        // -----
                        iPosYY = 50;
                        sCmdParamGUI_Props.sLBX1.ptLocation.X = iPosX;
                        sCmdParamGUI_Props.sLBX1.ptLocation.Y = iPosY;
                        sCmdParamGUI_Props.sLBX1.szSize.Width = iSizeX;
                        sCmdParamGUI_Props.sLBX1.szSize.Height = iPosYY;
                        sCmdParamGUI_Props.sLBX1.Enable = true;
                        break;
                    case KBDCmdTypes.F_FileName:
                        // -----
                        iPosYY = 30;
                        sCmdParamGUI_Props.sLBL1.ptLocation.X = iPosX;
                        sCmdParamGUI_Props.sLBL1.ptLocation.Y = iPosY;
                        sCmdParamGUI_Props.sLBL1.szSize.Width = iSizeX;
                        sCmdParamGUI_Props.sLBL1.szSize.Height = iPosYY;
                        sCmdParamGUI_Props.sLBL1.Enable = true;
                        iPosY += iPosYY;
                        // -----
                        iPosYY = 30;
                        sCmdParamGUI_Props.sCBX1.ptLocation.X = iPosX;
                        sCmdParamGUI_Props.sCBX1.ptLocation.Y = iPosY;
                        sCmdParamGUI_Props.sCBX1.szSize.Width = iSizeX;
                        sCmdParamGUI_Props.sCBX1.szSize.Height = iPosYY;
                        sCmdParamGUI_Props.sCBX1.Enable = true;
                        break;
                    // User fields need seven rows: label 20, field combo 50, label 80, length 110,
                    // Leading Zeros 140, label 170 and condition list 200-250. This is the longest
                    // layout.
                    case KBDCmdTypes.F_User:
                        // -----
                        iPosYY = 30;
                        sCmdParamGUI_Props.sLBL1.ptLocation.X = iPosX;
                        sCmdParamGUI_Props.sLBL1.ptLocation.Y = iPosY;
                        sCmdParamGUI_Props.sLBL1.szSize.Width = iSizeX;
                        sCmdParamGUI_Props.sLBL1.szSize.Height = iPosYY;
                        sCmdParamGUI_Props.sLBL1.Enable = true;
                        iPosY += iPosYY;
                        // -----
                        iPosYY = 30;
                        sCmdParamGUI_Props.sCBX1.ptLocation.X = iPosX;
                        sCmdParamGUI_Props.sCBX1.ptLocation.Y = iPosY;
                        sCmdParamGUI_Props.sCBX1.szSize.Width = iSizeX;
                        sCmdParamGUI_Props.sCBX1.szSize.Height = iPosYY;
                        sCmdParamGUI_Props.sCBX1.Enable = true;
                        iPosY += iPosYY;
                        // -----
                        iPosYY = 30;
                        sCmdParamGUI_Props.sLBL2.ptLocation.X = iPosX;
                        sCmdParamGUI_Props.sLBL2.ptLocation.Y = iPosY;
                        sCmdParamGUI_Props.sLBL2.szSize.Width = iSizeX;
                        sCmdParamGUI_Props.sLBL2.szSize.Height = iPosYY;
                        sCmdParamGUI_Props.sLBL2.Enable = true;
                        iPosY += iPosYY;
                        // -----
                        iPosYY = 30;
                        sCmdParamGUI_Props.sNUD.ptLocation.X = iPosX;
                        sCmdParamGUI_Props.sNUD.ptLocation.Y = iPosY;
                        sCmdParamGUI_Props.sNUD.szSize.Width = iSizeX;
                        sCmdParamGUI_Props.sNUD.szSize.Height = iPosYY;
                        sCmdParamGUI_Props.sNUD.Enable = true;
                        iPosY += iPosYY;
                        // -----
                        iPosYY = 30;
                        sCmdParamGUI_Props.sCLBX1.ptLocation.X = iPosX;
                        sCmdParamGUI_Props.sCLBX1.ptLocation.Y = iPosY;
                        sCmdParamGUI_Props.sCLBX1.szSize.Width = iSizeX;
                        sCmdParamGUI_Props.sCLBX1.szSize.Height = iPosYY;
                        sCmdParamGUI_Props.sCLBX1.Enable = true;
                        iPosY += iPosYY;
                        // -----
                        iPosYY = 30;
                        sCmdParamGUI_Props.sLBL3.ptLocation.X = iPosX;
                        sCmdParamGUI_Props.sLBL3.ptLocation.Y = iPosY;
                        sCmdParamGUI_Props.sLBL3.szSize.Width = iSizeX;
                        sCmdParamGUI_Props.sLBL3.szSize.Height = iPosYY;
                        sCmdParamGUI_Props.sLBL3.Enable = true;
                        iPosY += iPosYY;
                        // -----
                        iPosYY = 50;
                        sCmdParamGUI_Props.sLBX1.ptLocation.X = iPosX;
                        sCmdParamGUI_Props.sLBX1.ptLocation.Y = iPosY;
                        sCmdParamGUI_Props.sLBX1.szSize.Width = iSizeX;
                        sCmdParamGUI_Props.sLBX1.szSize.Height = iPosYY;
                        sCmdParamGUI_Props.sLBX1.Enable = true;
                        break;
                    // Commands without parameters land here. bRet false only signals that the
                    // panel is empty; the all-disabled struct is still copied out below, so Show
                    // hides every control.
                    default:
                        // ---------------
                        bRet = false;
                        // ---------------
                        strFuncMsg = "Unhandled Cmd...";
                        WellaRia.Utils.DebugViewer.DebugView.Write(
                            WellaRia.Utils.DebugViewer.DebugView.MsgTypes.Warning,
                            WellaRia.Utils.DebugViewer.DebugView.MsgSubTypes.None,
                            "frmKbdLineGenerator",
                            "CmdParamsGUI_bSetView",
                            strFuncMsg);
                        break;
                }
                // ---------------------
                sCmdParamsGUI_Props = sCmdParamGUI_Props;
                // ---------------------
                strFuncMsg = "End(OK=" + bRet.ToString() + ").";
                // The ref argument has been overwritten on every path that reaches this log line,
                // including the default case.
                WellaRia.Utils.DebugViewer.DebugView.Write(
                    WellaRia.Utils.DebugViewer.DebugView.MsgTypes.Info,
                    WellaRia.Utils.DebugViewer.DebugView.MsgSubTypes.None,
                    "frmKbdLineGenerator",
                    "CmdParamsGUI_bSetView",
                    strFuncMsg);
                // ---------------------
                return bRet;
                // ---------------------
            }
            catch (System.Exception exc)
            {

                // An exception skips the copy to the ref argument, so Show receives whatever the
                // caller passed in, which bDisplayCmdParams creates with every slot disabled.
                string strFuncMsg = "Fatal Error..." + exc.Message;

                WellaRia.Utils.DebugViewer.DebugView.Write(
                    WellaRia.Utils.DebugViewer.DebugView.MsgTypes.Error,
                    WellaRia.Utils.DebugViewer.DebugView.MsgSubTypes.None,
                    "frmKbdLineGenerator",
                    "CmdParamsGUI_bSetView",
                    strFuncMsg);
                return false;
            }
        }
        // ---------------------
        // ---------------------
        // ---------------------
        public bool CmdParamsGUI_bHide()
        {
            try
            {
                // ---------------------
                bool bRet;
                string strFuncMsg;
                // ---------------------
                strFuncMsg = "Start.";
                WellaRia.Utils.DebugViewer.DebugView.Write(
                    WellaRia.Utils.DebugViewer.DebugView.MsgTypes.InfoEx,
                    WellaRia.Utils.DebugViewer.DebugView.MsgSubTypes.None,
                    "frmKbdLineGenerator",
                    "CmdParamsGUI_bHide",
                    strFuncMsg);
                // ---------------------
                bRet = true;
                // ---------------------
                lblCmdParams.Visible = false;
                // Every parameter control is made invisible first. Show then turns on only the
                // slots marked enabled, so nothing from the previous command stays on screen.
                lblCmdParams2.Visible = false;
                lblCmdParams3.Visible = false;
                cmbCmdParams.Visible = false;
                cmbCmdParams2.Visible = false;
                lbxCmdParams.Visible = false;
                lbxCmdParams2.Visible = false;
                clbxCmdParams.Visible = false;
                nudCmdParams.Visible = false;
                nudCmdParams2.Visible = false;
                tbxCmdParams.Visible = false;
                // Enabled is reset as well as Visible, because Show sets both from the same flag.
                // A control hidden here therefore comes back fully usable when a later command
                // enables it again.
                lblCmdParams.Enabled = false;
                lblCmdParams2.Enabled = false;
                lblCmdParams3.Enabled = false;
                cmbCmdParams.Enabled = false;
                cmbCmdParams2.Enabled = false;
                lbxCmdParams.Enabled = false;
                lbxCmdParams2.Enabled = false;
                clbxCmdParams.Enabled = false;
                nudCmdParams.Enabled = false;
                nudCmdParams2.Enabled = false;
                tbxCmdParams.Enabled = false;
                // Refresh repaints the group box at once, so the emptied panel is drawn before
                // SetData rebinds the controls.
                gbxCmdProps2.Refresh();
                // ---------------------
                strFuncMsg = "End(OK=" + bRet.ToString() + ").";
                WellaRia.Utils.DebugViewer.DebugView.Write(
                    WellaRia.Utils.DebugViewer.DebugView.MsgTypes.Info,
                    WellaRia.Utils.DebugViewer.DebugView.MsgSubTypes.None,
                    "frmKbdLineGenerator",
                    "CmdParamsGUI_bHide",
                    strFuncMsg);
                // ---------------------
                return bRet;
                // ---------------------
            }
            catch (System.Exception exc)
            {

                string strFuncMsg = "Fatal Error..." + exc.Message;

                WellaRia.Utils.DebugViewer.DebugView.Write(
                    WellaRia.Utils.DebugViewer.DebugView.MsgTypes.Error,
                    WellaRia.Utils.DebugViewer.DebugView.MsgSubTypes.None,
                    "frmKbdLineGenerator",
                    "CmdParamsGUI_bHide",
                    strFuncMsg);
                return false;
            }
        }
        // ---------------------
        // ---------------------
        // ---------------------
        public bool CmdParamsGUI_bShow(CmdParamGUI_Props sCmdParamsGUI_Props)
        {
            try
            {
                // ---------------------
                bool bRet;
                string strFuncMsg;
                // ---------------------
                strFuncMsg = "Start.";
                WellaRia.Utils.DebugViewer.DebugView.Write(
                    WellaRia.Utils.DebugViewer.DebugView.MsgTypes.InfoEx,
                    WellaRia.Utils.DebugViewer.DebugView.MsgSubTypes.None,
                    "frmKbdLineGenerator",
                    "CmdParamsGUI_bShow",
                    strFuncMsg);
                // ---------------------
                bRet = true;
                // ---------------------
                lblCmdParams.Location = sCmdParamsGUI_Props.sLBL1.ptLocation;
                // Point and Size are structs, so each control receives its own copy of the slot's
                // values. Slots that are disabled still move and resize their hidden controls.
                lblCmdParams.Size = sCmdParamsGUI_Props.sLBL1.szSize;
                lblCmdParams2.Location = sCmdParamsGUI_Props.sLBL2.ptLocation;
                lblCmdParams2.Size = sCmdParamsGUI_Props.sLBL2.szSize;
                lblCmdParams3.Location = sCmdParamsGUI_Props.sLBL3.ptLocation;
                lblCmdParams3.Size = sCmdParamsGUI_Props.sLBL3.szSize;
                cmbCmdParams.Location = sCmdParamsGUI_Props.sCBX1.ptLocation;
                cmbCmdParams.Size = sCmdParamsGUI_Props.sCBX1.szSize;
                cmbCmdParams2.Location = sCmdParamsGUI_Props.sCBX2.ptLocation;
                cmbCmdParams2.Size = sCmdParamsGUI_Props.sCBX2.szSize;
                lbxCmdParams.Location = sCmdParamsGUI_Props.sLBX1.ptLocation;
                lbxCmdParams.Size = sCmdParamsGUI_Props.sLBX1.szSize;
                lbxCmdParams2.Location = sCmdParamsGUI_Props.sLBX2.ptLocation;
                lbxCmdParams2.Size = sCmdParamsGUI_Props.sLBX2.szSize;
                clbxCmdParams.Location = sCmdParamsGUI_Props.sCLBX1.ptLocation;
                clbxCmdParams.Size = sCmdParamsGUI_Props.sCLBX1.szSize;
                nudCmdParams.Location = sCmdParamsGUI_Props.sNUD.ptLocation;
                nudCmdParams.Size = sCmdParamsGUI_Props.sNUD.szSize;
                nudCmdParams2.Location = sCmdParamsGUI_Props.sNUD2.ptLocation;
                nudCmdParams2.Size = sCmdParamsGUI_Props.sNUD2.szSize;
                tbxCmdParams.Location = sCmdParamsGUI_Props.sTBX.ptLocation;
                tbxCmdParams.Size = sCmdParamsGUI_Props.sTBX.szSize;
                // Enabled and Visible both follow the slot's Enable flag, so each control is
                // either shown and usable or hidden and disabled, never half of each.
                lblCmdParams.Enabled = sCmdParamsGUI_Props.sLBL1.Enable;
                lblCmdParams2.Enabled = sCmdParamsGUI_Props.sLBL2.Enable;
                lblCmdParams3.Enabled = sCmdParamsGUI_Props.sLBL3.Enable;
                cmbCmdParams.Enabled = sCmdParamsGUI_Props.sCBX1.Enable;
                cmbCmdParams2.Enabled = sCmdParamsGUI_Props.sCBX2.Enable;
                lbxCmdParams.Enabled = sCmdParamsGUI_Props.sLBX1.Enable;
                lbxCmdParams2.Enabled = sCmdParamsGUI_Props.sLBX2.Enable;
                clbxCmdParams.Enabled = sCmdParamsGUI_Props.sCLBX1.Enable;
                nudCmdParams.Enabled = sCmdParamsGUI_Props.sNUD.Enable;
                nudCmdParams2.Enabled = sCmdParamsGUI_Props.sNUD2.Enable;
                tbxCmdParams.Enabled = sCmdParamsGUI_Props.sTBX.Enable;
                // Visibility is applied after position and size, so a control appears already in
                // its new place.
                lblCmdParams.Visible = sCmdParamsGUI_Props.sLBL1.Enable;
                lblCmdParams2.Visible = sCmdParamsGUI_Props.sLBL2.Enable;
                lblCmdParams3.Visible = sCmdParamsGUI_Props.sLBL3.Enable;
                cmbCmdParams.Visible = sCmdParamsGUI_Props.sCBX1.Enable;
                cmbCmdParams2.Visible = sCmdParamsGUI_Props.sCBX2.Enable;
                lbxCmdParams.Visible = sCmdParamsGUI_Props.sLBX1.Enable;
                lbxCmdParams2.Visible = sCmdParamsGUI_Props.sLBX2.Enable;
                clbxCmdParams.Visible = sCmdParamsGUI_Props.sCLBX1.Enable;
                nudCmdParams.Visible = sCmdParamsGUI_Props.sNUD.Enable;
                nudCmdParams2.Visible = sCmdParamsGUI_Props.sNUD2.Enable;
                tbxCmdParams.Visible = sCmdParamsGUI_Props.sTBX.Enable;
                // The final repaint shows the new arrangement without waiting for the message
                // loop.
                gbxCmdProps2.Refresh();
                // ---------------------
                strFuncMsg = "End(OK=" + bRet.ToString() + ").";
                WellaRia.Utils.DebugViewer.DebugView.Write(
                    WellaRia.Utils.DebugViewer.DebugView.MsgTypes.Info,
                    WellaRia.Utils.DebugViewer.DebugView.MsgSubTypes.None,
                    "frmKbdLineGenerator",
                    "CmdParamsGUI_bShow",
                    strFuncMsg);
                // ---------------------
                return bRet;
                // ---------------------
            }
            catch (System.Exception exc)
            {

                string strFuncMsg = "Fatal Error..." + exc.Message;

                WellaRia.Utils.DebugViewer.DebugView.Write(
                    WellaRia.Utils.DebugViewer.DebugView.MsgTypes.Error,
                    WellaRia.Utils.DebugViewer.DebugView.MsgSubTypes.None,
                    "frmKbdLineGenerator",
                    "CmdParamsGUI_bShow",
                    strFuncMsg);
                return false;
            }
        }


        // ---------------------
        // ---------------------
        // ---------------------
        public bool CmdUser_bGetCmdType(ref KBDCmdTypes eCmd)
        {
            try
            {
                // ---------------------
                bool bRet, bCmdPre, bCmdKey, bCmdFld;
                string strFuncMsg;
                // Each list's result starts as None and keeps that value unless the list has a
                // selection, so an empty list counts as "no command".
                KBDCmdTypes eCmdPre = KBDCmdTypes.None;
                KBDCmdTypes eCmdKey = KBDCmdTypes.None;
                KBDCmdTypes eCmdFld = KBDCmdTypes.None;
                KBDCmdTypes eCmdOut = KBDCmdTypes.None;
                // The message type starts as Info and is switched to Warning on failure, so the
                // closing log entry shows whether a command was found.
                WellaRia.Utils.DebugViewer.DebugView.MsgTypes eMsgType = WellaRia.Utils.DebugViewer.DebugView.MsgTypes.Info;
                // ---------------------
                strFuncMsg = "Start.";
                WellaRia.Utils.DebugViewer.DebugView.Write(
                    WellaRia.Utils.DebugViewer.DebugView.MsgTypes.InfoEx,
                    WellaRia.Utils.DebugViewer.DebugView.MsgSubTypes.None,
                    "frmKbdLineGenerator",
                    "CmdUser_bGetCmdType",
                    strFuncMsg);
                // ---------------------
                bRet = true;
                // bRet starts true and is turned false only in the final else, when the three
                // lists do not give exactly one command.
                eMsgType = WellaRia.Utils.DebugViewer.DebugView.MsgTypes.Info;
                // The do ... while(false) loop runs once. Each break jumps past the final else, so
                // the command chosen in that branch is kept.
                do
                {
                    // ---------------------
                    // ---------------------
                    try
                    {
                        // SelectedValue is the boxed eCmd of the chosen CmdGUI_I. A failed unbox
                        // is caught and treated as "no selection" for that list.
                        if (lbxCmds_Pre.SelectedValue != null && lbxCmds_Pre.SelectedIndex >= 0)
                            eCmdPre = (KBDCmdTypes)lbxCmds_Pre.SelectedValue;
                    }
                    catch
                    {
                        eCmdPre = KBDCmdTypes.None;
                    }
                    // ---------------------
                    try
                    {
                        // The Keys list is read the same way, independently of the Pre list, so
                        // two selections at once are detected below rather than one silently
                        // winning.
                        if (lbxCmds_Keys.SelectedValue != null && lbxCmds_Keys.SelectedIndex >= 0)
                            eCmdKey = (KBDCmdTypes)lbxCmds_Keys.SelectedValue;
                    }
                    catch
                    {
                        eCmdKey = KBDCmdTypes.None;
                    }
                    // ---------------------
                    try
                    {
                        if (lbxCmds_Fields.SelectedValue != null && lbxCmds_Fields.SelectedIndex >= 0)
                            eCmdFld = (KBDCmdTypes)lbxCmds_Fields.SelectedValue;
                    }
                    catch
                    {
                        eCmdFld = KBDCmdTypes.None;
                    }
                    // ---------------------
                    bCmdPre = (eCmdPre != KBDCmdTypes.None) ? true : false;
                    // A list counts as selected only when its value is not None; None never
                    // appears as an item, so this is true exactly when the list has a selection.
                    bCmdKey = (eCmdKey != KBDCmdTypes.None) ? true : false;
                    bCmdFld = (eCmdFld != KBDCmdTypes.None) ? true : false;
                    // ---------------------
                    // ---------------------
                    if (bCmdPre && (!bCmdKey) && (!bCmdFld))
                    {
                        // Exactly one of the three lists must hold a selection. None, or more than
                        // one, ends in the else branch and a false result. The selection handlers
                        // clear the other two lists, so normally only one is set.
                        eCmdOut = eCmdPre;
                        // ---------------------
                        break;
                    }
                    else if ((!bCmdPre) && bCmdKey && (!bCmdFld))
                    {
                        eCmdOut = eCmdKey;
                        // ---------------------
                        break;
                    }
                    else if ((!bCmdPre) && (!bCmdKey) && bCmdFld)
                    {
                        eCmdOut = eCmdFld;
                        // ---------------------
                        break;
                    }
                    else
                        // ---------------
                        bRet = false;

                } while (false);

                // ---------------------
                if (bRet)
                {
                    // eCmd is written on both normal paths, and set to None on failure, so the
                    // caller does not keep a value from an earlier call.
                    eCmd = eCmdOut;
                    strFuncMsg = "End(OK - " + eCmdOut.ToString() + ").";
                    eMsgType = WellaRia.Utils.DebugViewer.DebugView.MsgTypes.Info;
                }
                else
                {
                    // None here matches the guard in the line builders, which reject a record
                    // whose command is None.
                    eCmd = KBDCmdTypes.None;
                    strFuncMsg = "End(Error).";
                    eMsgType = WellaRia.Utils.DebugViewer.DebugView.MsgTypes.Warning;
                }

                WellaRia.Utils.DebugViewer.DebugView.Write(
                   eMsgType,
                   WellaRia.Utils.DebugViewer.DebugView.MsgSubTypes.None,
                   "frmKbdLineGenerator",
                   "CmdUser_bGetCmdType",
                   strFuncMsg);

                return bRet;
                // ---------------------
            }
            catch (System.Exception exc)
            {

                // On an exception eCmd keeps the value passed in. btnCmdAdd_Click sets it to None
                // just before calling, so the record is not built.
                string strFuncMsg = "Fatal Error..." + exc.Message;

                WellaRia.Utils.DebugViewer.DebugView.Write(
                   WellaRia.Utils.DebugViewer.DebugView.MsgTypes.Error,
                   WellaRia.Utils.DebugViewer.DebugView.MsgSubTypes.None,
                   "frmKbdLineGenerator",
                   "CmdUser_bGetCmdType",
                   strFuncMsg);
                return false;
            }
        }
        // ---------------------
        // ---------------------
        // ---------------------
        public bool CmdUser_bGetParams(KBDCmdTypes eCmd, ref object[] oarrParams, ref int iSize)
        {
            try
            {
                // ---------------------
                bool bRet;
                int ii, iSize0;
                // This scratch array holds the values. They reach the caller's array only after
                // every check passes, so a failure leaves oarrParams unchanged.
                object[] oarrParams0 = new object[10];
                WellaRia.Utils.DebugViewer.DebugView.MsgTypes eMsgType;
                string strFuncMsg;
                // ---------------------
                strFuncMsg = "Start(Cmd=" + eCmd.ToString() + ").";
                WellaRia.Utils.DebugViewer.DebugView.Write(
                   WellaRia.Utils.DebugViewer.DebugView.MsgTypes.InfoEx,
                   WellaRia.Utils.DebugViewer.DebugView.MsgSubTypes.None,
                   "frmKbdLineGenerator",
                   "CmdUser_bGetParams",
                   strFuncMsg);
                // ---------------------
                bRet = true;
                iSize0 = 0;
                // iSize is zeroed at once, so the caller sees 0 parameters after any failure,
                // including an exception thrown later in this method.
                iSize = 0;
                eMsgType = WellaRia.Utils.DebugViewer.DebugView.MsgTypes.Info;
                // ---------------------
                if (oarrParams == null || oarrParams.Length == 0)
                    bRet = false;
                // ---------------------
                if (!bRet)
                {
                    // A null or zero-length container is rejected before any control is read.
                    // iSize stays 0 and nothing is written.
                    strFuncMsg = "Input Params mismatch.";
                    WellaRia.Utils.DebugViewer.DebugView.Write(
                        WellaRia.Utils.DebugViewer.DebugView.MsgTypes.Warning,
                        WellaRia.Utils.DebugViewer.DebugView.MsgSubTypes.None,
                        "frmKbdLineGenerator",
                        "CmdUser_bGetParams",
                        strFuncMsg);
                }
                // ---------------------
                if (bRet)
                {
                    // Commands with no case here, such as F_BankNo or F_Date, leave iSize0 at 0
                    // and succeed with no parameters, which is what their fixed codes need.
                    switch (eCmd)
                    {
                        case KBDCmdTypes.P_DelayStart:
                        case KBDCmdTypes.P_DelayChars:
                        case KBDCmdTypes.K_Delay:
                        case KBDCmdTypes.K_Enter:
                        case KBDCmdTypes.K_Tab:
                            // ---------------------
                            oarrParams0[0] = (int)nudCmdParams.Value;
                            // ---------------------
                            iSize0 = 1;
                            break;
                        case KBDCmdTypes.P_DateStruct:
                            // Text is read rather than SelectedValue, so a format typed into the
                            // editable combo box is taken as it stands and later written inside
                            // "{t=...}".
                            oarrParams0[0] = cmbCmdParams.Text;
                            // ---------------------
                            iSize0 = 1;
                            break;
                        case KBDCmdTypes.P_Text:
                        case KBDCmdTypes.P_CmdL_Inline:
                            // The text is stored exactly as typed, with no trimming; an empty box
                            // gives an empty string, which is encoded as {""}.
                            oarrParams0[0] = tbxCmdParams.Text;
                            // ---------------------
                            iSize0 = 1;
                            break;
                        case KBDCmdTypes.P_CmdCIPro_Inline:
                            // The values are stored as int (cheque length), int (account length)
                            // and string (CIPro text). bGetKBDLine reads them back by these
                            // indexes to set the parser's lengths and convert the text.
                            oarrParams0[0] = (int)nudCmdParams.Value;
                            oarrParams0[1] = (int)nudCmdParams2.Value;
                            oarrParams0[2] = tbxCmdParams.Text;
                            // ---------------------
                            iSize0 = 3;
                            break;
                        // ---------------------
                        // ---------------------
                        // ---------------------
                        case KBDCmdTypes.K_Arrows:
                            // The list's SelectedValue is the boxed ArrowTypes, and the cast
                            // unboxes it. A null SelectedValue would throw here and end the method
                            // with false.
                            oarrParams0[0] = (ArrowTypes)lbxCmdParams.SelectedValue;
                            // ---------------------
                            iSize0 = 1;
                            break;
                        case KBDCmdTypes.K_Font:
                            oarrParams0[0] = (FontTypes)lbxCmdParams.SelectedValue;
                            // ---------------------
                            iSize0 = 1;
                            break;
                        case KBDCmdTypes.K_KeyPad:
                            oarrParams0[0] = (KeyPadTypes)lbxCmdParams.SelectedValue;
                            // ---------------------
                            iSize0 = 1;
                            break;
                        case KBDCmdTypes.K_FuncKey:
                            oarrParams0[0] = (FuncKeyTypes)lbxCmdParams.SelectedValue;
                            // ---------------------
                            iSize0 = 1;
                            break;
                        case KBDCmdTypes.K_ScanCode:
                        case KBDCmdTypes.K_VKeyCode:
                            // The press type is parameter 0 and the code is parameter 1, the
                            // reverse of the panel's top-to-bottom order. Both line builders read
                            // them by these indexes.
                            oarrParams0[0] = (KeyPressTypes)lbxCmdParams.SelectedValue;
                            oarrParams0[1] = (int)nudCmdParams.Value;
                            // ---------------------
                            iSize0 = 2;
                            break;
                        case KBDCmdTypes.K_ExtKey:
                            // FindString returns the index of the first item whose text begins
                            // with the Ext-Key label. With one item that index is 0; -1 would make
                            // GetItemCheckState throw.
                            ii = clbxCmdParams.FindString(c_CmdParamGUI_ExtKey);
                            oarrParams0[0] = (CheckState.Checked == clbxCmdParams.GetItemCheckState(ii));
                            // ---------------------
                            iSize0 = 1;
                            break;
                        // ---------------
                        case KBDCmdTypes.F_ChequeNo:
                        case KBDCmdTypes.F_AccountNo:
                        case KBDCmdTypes.F_Amount:
                            // ----------
                            ii = clbxCmdParams.FindString(c_CmdParamGUI_LeadingZeros);
                            // The parameters are: 0, the length (0-35) as int; 1, Leading Zeros as
                            // bool; 2, the condition as CondCmdTypes.
                            oarrParams0[0] = (int)nudCmdParams.Value;
                            oarrParams0[1] = (CheckState.Checked == clbxCmdParams.GetItemCheckState(ii));
                            oarrParams0[2] = (CondCmdTypes)(lbxCmdParams.SelectedValue);
                            // ---------------------
                            iSize0 = 3;
                            break;
                        case KBDCmdTypes.F_FileName:
                            oarrParams0[0] = (FileNameFieldsTypes)cmbCmdParams.SelectedValue;
                            // ---------------------
                            iSize0 = 1;
                            break;
                        case KBDCmdTypes.F_User:
                            // ----------
                            ii = clbxCmdParams.FindString(c_CmdParamGUI_LeadingZeros);
                            // User fields shift the same three values up by one, after the field
                            // choice at index 0, which gives four parameters.
                            oarrParams0[0] = (UserFieldsTypes)cmbCmdParams.SelectedValue;
                            oarrParams0[1] = (int)nudCmdParams.Value;
                            oarrParams0[2] = (CheckState.Checked == clbxCmdParams.GetItemCheckState(ii));
                            oarrParams0[3] = (CondCmdTypes)lbxCmdParams.SelectedValue;
                            // ---------------------
                            iSize0 = 4;
                            break;
                    }

                    // ---------------------
                    if (iSize0 > oarrParams.Length)
                    {
                        // A caller's array shorter than the parameter count causes a failure
                        // rather than truncation. btnCmdAdd_Click passes ten slots, more than the
                        // largest count of four.
                        bRet = false;
                        strFuncMsg = "Answer length (" + iSize.ToString() + ") larger than container (" + oarrParams.Length.ToString() + ").";
                        WellaRia.Utils.DebugViewer.DebugView.Write(
                            WellaRia.Utils.DebugViewer.DebugView.MsgTypes.Warning,
                            WellaRia.Utils.DebugViewer.DebugView.MsgSubTypes.None,
                            "frmKbdLineGenerator",
                            "CmdUser_bGetParams",
                            strFuncMsg);
                    }
                    // ---------------------
                }
                // ---------------------
                if (bRet)
                {
                    // Only the first iSize0 slots are written. Later slots of the caller's array
                    // keep whatever they held before.
                    for (ii = 0; ii < iSize0; ii++)
                    {
                        oarrParams[ii] = oarrParams0[ii];
                    }

                    // iSize is set only on success, so it always matches the number of slots just
                    // copied.
                    iSize = iSize0;
                    strFuncMsg = "End(OK - " + iSize.ToString() + " Params).";
                    eMsgType = WellaRia.Utils.DebugViewer.DebugView.MsgTypes.Info;
                }
                else
                {
                    strFuncMsg = "End(Error).";
                    eMsgType = WellaRia.Utils.DebugViewer.DebugView.MsgTypes.Warning;
                }
                // ---------------------
                WellaRia.Utils.DebugViewer.DebugView.Write(
                   eMsgType,
                   WellaRia.Utils.DebugViewer.DebugView.MsgSubTypes.None,
                   "frmKbdLineGenerator",
                   "CmdUser_bGetParams",
                   strFuncMsg);

                return bRet;
                // ---------------------
            }
            catch (System.Exception exc)
            {

                // The caller's array may be untouched or partly stale here, but iSize was already
                // zeroed, so btnCmdAdd_Click copies nothing.
                string strFuncMsg = "Fatal Error..." + exc.Message;

                WellaRia.Utils.DebugViewer.DebugView.Write(
                   WellaRia.Utils.DebugViewer.DebugView.MsgTypes.Error,
                   WellaRia.Utils.DebugViewer.DebugView.MsgSubTypes.None,
                   "frmKbdLineGenerator",
                   "CmdUser_bGetParams",
                   strFuncMsg);
                return false;
            }
        }
        // ---------------------
        // ---------------------
        // ---------------------
        public bool CmdUser_bGetGUILine(CmdUser sCmdUser, StringBuilder strbCmdGUI)
        {
            try
            {
                // ---------------------
                bool bRet;
                object oParam;
                string strFuncMsg, strCmdGUI, strParam, strMsg;
                WellaRia.Utils.DebugViewer.DebugView.MsgTypes eMsgType;
                // ---------------------
                strFuncMsg = "Start(Cmd=" + sCmdUser.eCmd.ToString() + ").";
                WellaRia.Utils.DebugViewer.DebugView.Write(
                   WellaRia.Utils.DebugViewer.DebugView.MsgTypes.InfoEx,
                   WellaRia.Utils.DebugViewer.DebugView.MsgSubTypes.None,
                   "frmKbdLineGenerator",
                   "CmdUser_bSetGUILine",
                   strFuncMsg);
                // ---------------------
                bRet = true;
                eMsgType = WellaRia.Utils.DebugViewer.DebugView.MsgTypes.Info;
                strMsg = "";
                strCmdGUI = "";
                // ---------------------
                if (strbCmdGUI != null)
                    strbCmdGUI.Remove(0, strbCmdGUI.Length);
                // ---------------------
                if (sCmdUser.eCmd == KBDCmdTypes.None)
                    bRet = false;

                // The builder is emptied before validation, so even a rejected call leaves it
                // blank. A null builder or a None command makes the method return false without
                // writing text.
                if (strbCmdGUI == null)
                    bRet = false;

                // ---------------------
                if (!bRet)
                {
                    strFuncMsg = "Input Params mismatch.";
                    WellaRia.Utils.DebugViewer.DebugView.Write(
                        WellaRia.Utils.DebugViewer.DebugView.MsgTypes.Warning,
                        WellaRia.Utils.DebugViewer.DebugView.MsgSubTypes.None,
                        "frmKbdLineGenerator",
                        "CmdUser_bSetGUILine",
                        strFuncMsg);
                }
                // ---------------------
                if (bRet)
                {
                    // -----
                    strMsg = " [";
                    // The modifier marker is three characters in S, C, A order, with '-' for a key
                    // that is not held. Shift plus Alt gives " [S-A]", and no modifiers gives "
                    // [---]".
                    strMsg += (sCmdUser.bShift) ? "S" : "-";
                    strMsg += (sCmdUser.bCtrl) ? "C" : "-";
                    strMsg += (sCmdUser.bAlt) ? "A" : "-";
                    strMsg += "]";
                    // -----
                    switch (sCmdUser.eCmd)
                    {
                        // ---------------
                        case KBDCmdTypes.P_DelayStart:
                        case KBDCmdTypes.P_DelayChars:
                        case KBDCmdTypes.K_Delay:
                            // Every line starts with the enum member name and the marker. A 250 ms
                            // delay, for example, reads "K_Delay [---] - 250mSec.".
                            strCmdGUI = sCmdUser.eCmd.ToString() + strMsg + " - ";
                            oParam = sCmdUser.Get_objParam(0);
                            strParam = ((int)oParam).ToString();
                            strCmdGUI += strParam + "mSec.";
                            break;
                        case KBDCmdTypes.K_Enter:
                        case KBDCmdTypes.K_Tab:
                            strCmdGUI = sCmdUser.eCmd.ToString() + strMsg + " - ";
                            oParam = sCmdUser.Get_objParam(0);
                            strParam = ((int)oParam).ToString();
                            // A count of 1 reads "1 Time...", and any other count, such as 3,
                            // reads "3 Times...".
                            strParam += ((int)oParam == 1) ? " Time..." : " Times...";
                            strCmdGUI += strParam;
                            break;
                        // ---------------
                        case KBDCmdTypes.P_DateStruct:
                            strCmdGUI = sCmdUser.eCmd.ToString() + strMsg + " - ";
                            oParam = sCmdUser.Get_objParam(0);
                            // The date format is shown as stored, for example "P_DateStruct [---]
                            // - dd/MM/yy.".
                            strParam = (string)oParam;
                            strCmdGUI += strParam + ".";
                            break;
                        case KBDCmdTypes.P_Text:
                        case KBDCmdTypes.P_CmdL_Inline:
                            strCmdGUI = sCmdUser.eCmd.ToString() + strMsg + " - ";
                            oParam = sCmdUser.Get_objParam(0);
                            strParam = (string)oParam;
                            strCmdGUI += strParam + ".";
                            break;
                        case KBDCmdTypes.P_CmdCIPro_Inline:
                            strCmdGUI = sCmdUser.eCmd.ToString() + strMsg + " - ";
                            // Only the CIPro text (parameter 2) is shown. The two length limits do
                            // not appear in this line.
                            oParam = sCmdUser.Get_objParam(2);
                            strParam = (string)oParam;
                            strCmdGUI += strParam + ".";
                            break;
                        // ---------------
                        case KBDCmdTypes.K_Arrows:
                            strCmdGUI = sCmdUser.eCmd.ToString() + strMsg + " - ";
                            oParam = sCmdUser.Get_objParam(0);
                            // Enum names are printed as they stand, so ArrowTypes.PageUp shows as
                            // "PageUp.".
                            strParam = ((ArrowTypes)oParam).ToString();
                            strCmdGUI += strParam + ".";
                            break;
                        case KBDCmdTypes.K_Font:
                            strCmdGUI = sCmdUser.eCmd.ToString() + strMsg + " - ";
                            oParam = sCmdUser.Get_objParam(0);
                            strParam = ((FontTypes)oParam).ToString();
                            strCmdGUI += strParam + ".";
                            break;
                        case KBDCmdTypes.K_KeyPad:
                            strCmdGUI = sCmdUser.eCmd.ToString() + strMsg + " - ";
                            oParam = sCmdUser.Get_objParam(0);
                            strParam = ((KeyPadTypes)oParam).ToString();
                            strCmdGUI += strParam + ".";
                            break;
                        case KBDCmdTypes.K_FuncKey:
                            strCmdGUI = sCmdUser.eCmd.ToString() + strMsg + " - ";
                            oParam = sCmdUser.Get_objParam(0);
                            strParam = ((FuncKeyTypes)oParam).ToString();
                            strCmdGUI += strParam + ".";
                            break;
                        case KBDCmdTypes.K_ScanCode:
                            strCmdGUI = sCmdUser.eCmd.ToString() + strMsg + " - ";
                            oParam = sCmdUser.Get_objParam(1);
                            // Format "X" prints the code in hex without padding, so 0x0D shows as
                            // "D (Press)."; the encoded line pads it to two digits instead.
                            strParam = ((int)oParam).ToString("X");
                            strCmdGUI += strParam + " (";
                            oParam = sCmdUser.Get_objParam(0);
                            strParam = ((KeyPressTypes)oParam).ToString();
                            strCmdGUI += strParam + ").";
                            break;
                        case KBDCmdTypes.K_VKeyCode:
                            strCmdGUI = sCmdUser.eCmd.ToString() + strMsg + " - ";
                            oParam = sCmdUser.Get_objParam(1);
                            strParam = ((int)oParam).ToString("X");
                            strCmdGUI += strParam + " (";
                            oParam = sCmdUser.Get_objParam(0);
                            strParam = ((KeyPressTypes)oParam).ToString();
                            strCmdGUI += strParam + ").";
                            break;
                        case KBDCmdTypes.K_ExtKey:
                            strCmdGUI = sCmdUser.eCmd.ToString() + strMsg + " - ";
                            oParam = sCmdUser.Get_objParam(0);
                            // The flag prints as "ON." or "OFF.". A missing parameter would fail
                            // the unboxing and end the method with false.
                            strParam = ((bool)oParam) ? "ON." : "OFF.";
                            strCmdGUI += strParam;
                            break;
                        // ---------------
                        case KBDCmdTypes.F_ChequeNo:
                        case KBDCmdTypes.F_AccountNo:
                        case KBDCmdTypes.F_Amount:
                            strCmdGUI = sCmdUser.eCmd.ToString() + strMsg + " - ";
                            // Cheque, account and amount lines show the length, the zeros flag and
                            // the condition. Length 12 with zeros and Enter gives "12, FZ, Enter";
                            // length 0 without zeros and no condition gives "NoLen, NZ, None".
                            oParam = (int)sCmdUser.Get_objParam(0);
                            strParam = ((int)oParam > 0) ? ((int)oParam).ToString() : "NoLen";
                            strCmdGUI += strParam + ", ";
                            oParam = (bool)sCmdUser.Get_objParam(1);
                            strParam = ((bool)oParam) ? "FZ" : "NZ";
                            strCmdGUI += strParam + ", ";
                            oParam = (CondCmdTypes)sCmdUser.Get_objParam(2);
                            strParam = ((CondCmdTypes)oParam).ToString();
                            strCmdGUI += strParam;
                            break;
                        case KBDCmdTypes.F_FileName:
                            strCmdGUI = sCmdUser.eCmd.ToString() + strMsg + " - ";
                            oParam = sCmdUser.Get_objParam(0);
                            strParam = ((FileNameFieldsTypes)oParam).ToString();
                            strCmdGUI += strParam + ".";
                            break;
                        case KBDCmdTypes.F_User:
                            strCmdGUI = sCmdUser.eCmd.ToString() + strMsg + " - ";
                            oParam = sCmdUser.Get_objParam(0);
                            // User fields print a two-character tag: L1-L5 for longs, D1-D5 for
                            // doubles and S1-S8 for strings. Any other value prints "--".
                            switch ((UserFieldsTypes)oParam)
                            {
                                case UserFieldsTypes.UserLong1:
                                    strParam = "L1";
                                    break;
                                case UserFieldsTypes.UserLong2:
                                    strParam = "L2";
                                    break;
                                case UserFieldsTypes.UserLong3:
                                    strParam = "L3";
                                    break;
                                case UserFieldsTypes.UserLong4:
                                    strParam = "L4";
                                    break;
                                case UserFieldsTypes.UserLong5:
                                    strParam = "L5";
                                    break;
                                case UserFieldsTypes.UserDbl1:
                                    strParam = "D1";
                                    break;
                                case UserFieldsTypes.UserDbl2:
                                    strParam = "D2";
                                    break;
                                case UserFieldsTypes.UserDbl3:
                                    strParam = "D3";
                                    break;
                                case UserFieldsTypes.UserDbl4:
                                    strParam = "D4";
                                    break;
                                case UserFieldsTypes.UserDbl5:
                                    strParam = "D5";
                                    break;
                                case UserFieldsTypes.UserStr1:
                                    strParam = "S1";
                                    break;
                                case UserFieldsTypes.UserStr2:
                                    strParam = "S2";
                                    break;
                                case UserFieldsTypes.UserStr3:
                                    strParam = "S3";
                                    break;
                                case UserFieldsTypes.UserStr4:
                                    strParam = "S4";
                                    break;
                                case UserFieldsTypes.UserStr5:
                                    strParam = "S5";
                                    break;
                                case UserFieldsTypes.UserStr6:
                                    strParam = "S6";
                                    break;
                                case UserFieldsTypes.UserStr7:
                                    strParam = "S7";
                                    break;
                                case UserFieldsTypes.UserStr8:
                                    strParam = "S8";
                                    break;
                                default:
                                    strParam = "--";
                                    break;
                            }
                            strCmdGUI += strParam + ", ";
                            // Then comes the same length, zeros and condition triple as for the
                            // cheque fields, read from indexes 1-3. UserStr3 with length 8 and Tab
                            // gives "S3, 8, NZ, Tab".
                            oParam = (int)sCmdUser.Get_objParam(1);
                            strParam = ((int)oParam > 0) ? ((int)oParam).ToString() : "NoLen";
                            strCmdGUI += strParam + ", ";
                            oParam = (bool)sCmdUser.Get_objParam(2);
                            strParam = ((bool)oParam) ? "FZ" : "NZ";
                            strCmdGUI += strParam + ", ";
                            oParam = (CondCmdTypes)sCmdUser.Get_objParam(3);
                            strParam = ((CondCmdTypes)oParam).ToString();
                            strCmdGUI += strParam;
                            break;
                        // ---------------
                        default:
                            // ---------------
                            strCmdGUI = sCmdUser.eCmd.ToString() + strMsg + " - No Params.";
                            // ---------------
                            break;
                    }
                }
                // ---------------------
                if (bRet)
                {
                    // Text is appended only on success, to the builder that was emptied on entry.
                    strbCmdGUI.Append(strCmdGUI);
                    strFuncMsg = "End(OK)..." + strCmdGUI;
                    eMsgType = WellaRia.Utils.DebugViewer.DebugView.MsgTypes.Info;
                }
                else
                {
                    strFuncMsg = "End(Error).";
                    eMsgType = WellaRia.Utils.DebugViewer.DebugView.MsgTypes.Warning;
                }
                // ---------------------
                WellaRia.Utils.DebugViewer.DebugView.Write(
                    eMsgType,
                    WellaRia.Utils.DebugViewer.DebugView.MsgSubTypes.None,
                    "frmKbdLineGenerator",
                    "CmdUser_bSetGUILine",
                    strFuncMsg);
                // ---------------------
                return bRet;
                // ---------------------
            }
            catch (System.Exception exc)
            {

                // Exceptions, such as a missing parameter unboxed from null, are logged and give
                // false. The builder has already been emptied by then if it was not null.
                string strFuncMsg = "Fatal Error..." + exc.Message;

                WellaRia.Utils.DebugViewer.DebugView.Write(
                    WellaRia.Utils.DebugViewer.DebugView.MsgTypes.Error,
                    WellaRia.Utils.DebugViewer.DebugView.MsgSubTypes.None,
                    "frmKbdLineGenerator",
                    "CmdUser_bSetGUILine",
                    strFuncMsg);
                return false;
            }
        }
        // ---------------------
        // ---------------------
        // ---------------------
        public bool CmdUser_bGetKBDLine(CmdUser sCmdUser, StringBuilder strbCmdKBD)
        {
            try
            {
                // ---------------------
                // ---------------------
                bool bRet, bOk, bLeadZeros;
                int iEsc, iEsc0;
                object oParam;
                string strFuncMsg, strCmdKBD, strParam, strMsg;
                WellaRia.Utils.DebugViewer.DebugView.MsgTypes eMsgType;
                // ---
                StringBuilder strbKey = new StringBuilder();
                // ---------------------
                strFuncMsg = "Start(Cmd=" + sCmdUser.eCmd.ToString() + ").";
                WellaRia.Utils.DebugViewer.DebugView.Write(
                   WellaRia.Utils.DebugViewer.DebugView.MsgTypes.InfoEx,
                   WellaRia.Utils.DebugViewer.DebugView.MsgSubTypes.None,
                   "frmKbdLineGenerator",
                   "CmdUser_bGetKBDLine",
                   strFuncMsg);
                // ---------------------
                bRet = true;
                eMsgType = WellaRia.Utils.DebugViewer.DebugView.MsgTypes.Info;
                strMsg = "";
                strCmdKBD = "";
                // ---------------------
                if (strbCmdKBD != null)
                    strbCmdKBD.Remove(0, strbCmdKBD.Length);
                // ---------------------
                if (sCmdUser.eCmd == KBDCmdTypes.None)
                    bRet = false;

                // As in the readable-line builder, the output builder is cleared before the
                // checks, and a null builder or None command returns false.
                if (strbCmdKBD == null)
                    bRet = false;

                // ---------------------
                if (!bRet)
                {
                    strFuncMsg = "Input Params mismatch.";
                    WellaRia.Utils.DebugViewer.DebugView.Write(
                        WellaRia.Utils.DebugViewer.DebugView.MsgTypes.Warning,
                        WellaRia.Utils.DebugViewer.DebugView.MsgSubTypes.None,
                        "frmKbdLineGenerator",
                        "CmdUser_bGetKBDLine",
                        strFuncMsg);
                }
                // ---------------------
                if (bRet)
                {
                    // -----
                    strMsg = "";
                    // The modifier prefix is built in a fixed Alt, Ctrl, Shift order, so Ctrl plus
                    // Shift gives "^+". The delay, date-format, Cmd-L and CIPro codes, and every
                    // field code except file name, ignore it.
                    if (sCmdUser.bAlt)
                        strMsg += "%";
                    if (sCmdUser.bCtrl)
                        strMsg += "^";
                    if (sCmdUser.bShift)
                        strMsg += "+";
                    // -----
                    switch (sCmdUser.eCmd)
                    {
                        // ---------------
                        case KBDCmdTypes.P_DelayStart:
                            oParam = sCmdUser.Get_objParam(0);
                            // Delays are stored in milliseconds and written in tens of
                            // milliseconds using integer division. 100 gives "{s=10}", 15 gives
                            // "{s=1}", and any value under 10 gives "{s=0}".
                            oParam = ((int)oParam) / 10;
                            strParam = ((int)oParam).ToString();
                            strCmdKBD = "{s=" + strParam + "}";
                            break;
                        case KBDCmdTypes.P_DelayChars:
                            oParam = sCmdUser.Get_objParam(0);
                            oParam = ((int)oParam) / 10;
                            strParam = ((int)oParam).ToString();
                            // The character delay uses the same scale: the default 10 ms is
                            // written as "{c=1}".
                            strCmdKBD = "{c=" + strParam + "}";
                            break;
                        case KBDCmdTypes.P_DateStruct:
                            oParam = sCmdUser.Get_objParam(0);
                            strParam = (string)oParam;
                            // The date format is written inside braces as stored, for example
                            // "{t=dd/MM/yyyy}".
                            strCmdKBD = "{t=" + strParam + "}";
                            break;
                        case KBDCmdTypes.P_Text:
                            oParam = sCmdUser.Get_objParam(0);
                            strParam = (string)oParam;
                            // Text is quoted inside braces with the modifier prefix placed
                            // directly in front of it, not through CmdUser_strAdjustSCA. Shift
                            // with the text abc gives +{"abc"}.
                            strCmdKBD = strMsg + "{\"" + strParam + "\"}";
                            break;
                        case KBDCmdTypes.P_CmdL_Inline:
                            oParam = sCmdUser.Get_objParam(0);
                            strParam = (string)oParam;
                            // The Cmd-L text is written inside quotes within square brackets
                            // within braces, as {["text"]}, and modifiers are not added.
                            strCmdKBD = "{[\"" + strParam + "\"]}";
                            break;
                        case KBDCmdTypes.P_CmdCIPro_Inline:
                            oParam = sCmdUser.Get_objParam(0);
                            // The two length limits reach the converter through assignments to
                            // static fields of Parser_LangCIPro, not as arguments. They therefore
                            // stay set after this call until the next CIPro command overwrites
                            // them.
                            ZalnoNex.Parser_LangCIPro.FieldLen_iChequeNo = (int)oParam;
                            oParam = sCmdUser.Get_objParam(1);
                            ZalnoNex.Parser_LangCIPro.FieldLen_iAccountNo = (int)oParam;
                            oParam = sCmdUser.Get_objParam(2);
                            strParam = (string)oParam;
                            // ---------------------
                            strbKey = new StringBuilder();
                            // The converter writes its output into strbKey and reports success. A
                            // fresh builder is made so no text from an earlier use is mixed in.
                            bOk = ZalnoNex.Parser_LangCIPro.bConvertCIPro2HCmds(strParam, strbKey);
                            // ---------------------
                            if (!bOk)
                            {
                                string smsg;
                                // ---------------------
                                if (strbKey != null && strbKey.Length > 0)
                                {
                                    // A failed conversion that still produced text is accepted:
                                    // bOk turns true and a message box is shown. With no text, a
                                    // different message is shown and the command is rejected.
                                    smsg = "פיענוח חלקי, אנא בדוק תוצאה...";
                                    bOk = true;
                                }
                                else
                                    smsg = "שגיאת פיענוח...";
                                // ---------------------
                                System.Windows.Forms.MessageBox.Show(smsg, "\"WellaRia\" Message...",
                                                                    System.Windows.Forms.MessageBoxButtons.OK,
                                                                    System.Windows.Forms.MessageBoxIcon.Error,
                                                                    System.Windows.Forms.MessageBoxDefaultButton.Button1,
                                                                    System.Windows.Forms.MessageBoxOptions.RightAlign |
                                                                    System.Windows.Forms.MessageBoxOptions.RtlReading);
                            }
                            // ---------------------
                            bRet = (!bOk || strbKey == null) ? false : true;
                            // ---------------------
                            strCmdKBD = (bRet) ? strbKey.ToString() : "";
                            // ---------------------
                            break;
                        // ---------------
                        case KBDCmdTypes.K_Delay:
                            oParam = sCmdUser.Get_objParam(0);
                            // The key delay is written as "d" plus tens of milliseconds: 250 gives
                            // "d25", 5 gives "d0".
                            oParam = ((int)oParam) / 10;
                            strParam = ((int)oParam).ToString();
                            strCmdKBD = "d" + strParam;
                            break;
                        case KBDCmdTypes.K_Enter:
                            oParam = sCmdUser.Get_objParam(0);
                            // A count of 1 writes no digit ("e"), and 2-9 write the digit ("e3").
                            // Any other value also writes no digit.
                            strParam = ((int)oParam >= 2 && (int)oParam <= 9) ? ((int)oParam).ToString() : "";
                            strCmdKBD = "e" + strParam;
                            // With a modifier prefix, longer codes are grouped: Ctrl with "e3"
                            // gives "^(e3)", while Ctrl with "e" gives "^e".
                            strCmdKBD = CmdUser_strAdjustSCA(strMsg, strCmdKBD);
                            break;
                        case KBDCmdTypes.K_Tab:
                            oParam = sCmdUser.Get_objParam(0);
                            strParam = ((int)oParam >= 2 && (int)oParam <= 9) ? ((int)oParam).ToString() : "";
                            strCmdKBD = "t" + strParam;
                            strCmdKBD = CmdUser_strAdjustSCA(strMsg, strCmdKBD);
                            break;
                        // ---------------
                        case KBDCmdTypes.K_Arrows:
                            // The code starts with "a"; the direction digit is appended only if
                            // the value is recognised.
                            strCmdKBD = "a";
                            strParam = "";
                            oParam = sCmdUser.Get_objParam(0);
                            // Each case writes the enum value as a digit. The default only catches
                            // values outside the enum, which fail the command.
                            switch ((ArrowTypes)oParam)
                            {
                                case ArrowTypes.Right:
                                    strParam = "0";
                                    break;
                                case ArrowTypes.Left:
                                    strParam = "1";
                                    break;
                                case ArrowTypes.Up:
                                    strParam = "2";
                                    break;
                                case ArrowTypes.Down:
                                    strParam = "3";
                                    break;
                                case ArrowTypes.Insert:
                                    strParam = "4";
                                    break;
                                case ArrowTypes.Delete:
                                    strParam = "5";
                                    break;
                                case ArrowTypes.Home:
                                    strParam = "6";
                                    break;
                                case ArrowTypes.End:
                                    strParam = "7";
                                    break;
                                case ArrowTypes.PageUp:
                                    strParam = "8";
                                    break;
                                case ArrowTypes.PageDown:
                                    strParam = "9";
                                    break;
                                default:
                                    bRet = false;
                                    break;
                            }
                            // The digit is appended and the modifiers applied only when the value
                            // was recognised. On failure the method returns false and nothing is
                            // appended to the output builder.
                            if (bRet)
                                strCmdKBD += strParam;
                            if (!bRet)
                            { /* NO OP */ }
                            else
                                strCmdKBD = CmdUser_strAdjustSCA(strMsg, strCmdKBD);
                            break;
                        case KBDCmdTypes.K_Font:
                            // A font code is "c" plus one digit, always two characters, so any
                            // modifier wraps it, for example "^(c2)".
                            strCmdKBD = "c";
                            strParam = "";
                            oParam = sCmdUser.Get_objParam(0);
                            switch ((FontTypes)oParam)
                            {
                                case FontTypes.VK:
                                    strParam = "1";
                                    break;
                                case FontTypes.SC:
                                    strParam = "2";
                                    break;
                                case FontTypes.VK2SC:
                                    strParam = "3";
                                    break;
                                case FontTypes.VKandSC:
                                    strParam = "4";
                                    break;
                                case FontTypes.Unicode:
                                    strParam = "5";
                                    break;
                                default:
                                    bRet = false;
                                    break;
                            }
                            if (bRet)
                                strCmdKBD += strParam;
                            if (!bRet)
                            { /* NO OP */ }
                            else
                                strCmdKBD = CmdUser_strAdjustSCA(strMsg, strCmdKBD);
                            break;
                        case KBDCmdTypes.K_KeyPad:
                            // A keypad code is "k" plus one character, for example "k+" or "kN",
                            // so any modifier wraps it, as in "+(k5)".
                            strCmdKBD = "k";
                            strParam = "";
                            oParam = sCmdUser.Get_objParam(0);
                            switch ((KeyPadTypes)oParam)
                            {
                                case KeyPadTypes.Key_0:
                                    strParam = "0";
                                    break;
                                case KeyPadTypes.Key_1:
                                    strParam = "1";
                                    break;
                                case KeyPadTypes.Key_2:
                                    strParam = "2";
                                    break;
                                case KeyPadTypes.Key_3:
                                    strParam = "3";
                                    break;
                                case KeyPadTypes.Key_4:
                                    strParam = "4";
                                    break;
                                case KeyPadTypes.Key_5:
                                    strParam = "5";
                                    break;
                                case KeyPadTypes.Key_6:
                                    strParam = "6";
                                    break;
                                case KeyPadTypes.Key_7:
                                    strParam = "7";
                                    break;
                                case KeyPadTypes.Key_8:
                                    strParam = "8";
                                    break;
                                case KeyPadTypes.Key_9:
                                    strParam = "9";
                                    break;
                                case KeyPadTypes.NumLock:
                                    strParam = "N";
                                    break;
                                case KeyPadTypes.Div:
                                    strParam = "/";
                                    break;
                                case KeyPadTypes.Mult:
                                    strParam = "*";
                                    break;
                                case KeyPadTypes.Minus:
                                    strParam = "-";
                                    break;
                                case KeyPadTypes.Plus:
                                    strParam = "+";
                                    break;
                                case KeyPadTypes.Enter:
                                    strParam = "E";
                                    break;
                                case KeyPadTypes.Dot:
                                    strParam = ".";
                                    break;
                                default:
                                    bRet = false;
                                    break;
                            }
                            if (bRet)
                                strCmdKBD += strParam;
                            if (!bRet)
                            { /* NO OP */ }
                            else
                                strCmdKBD = CmdUser_strAdjustSCA(strMsg, strCmdKBD);
                            break;
                        case KBDCmdTypes.K_FuncKey:
                            // Every function-key code has at least two characters, so any modifier
                            // wraps it in parentheses: Alt with F1 gives "%(f1)".
                            strCmdKBD = "f";
                            strParam = "";
                            oParam = sCmdUser.Get_objParam(0);
                            switch ((FuncKeyTypes)oParam)
                            {
                                case FuncKeyTypes.F1:
                                    strParam = "1";
                                    break;
                                case FuncKeyTypes.F2:
                                    strParam = "2";
                                    break;
                                case FuncKeyTypes.F3:
                                    strParam = "3";
                                    break;
                                case FuncKeyTypes.F4:
                                    strParam = "4";
                                    break;
                                case FuncKeyTypes.F5:
                                    strParam = "5";
                                    break;
                                case FuncKeyTypes.F6:
                                    strParam = "6";
                                    break;
                                case FuncKeyTypes.F7:
                                    strParam = "7";
                                    break;
                                case FuncKeyTypes.F8:
                                    strParam = "8";
                                    break;
                                case FuncKeyTypes.F9:
                                    strParam = "9";
                                    break;
                                // F10 to F12 add two digits, so F10 gives "f10".
                                case FuncKeyTypes.F10:
                                    strParam = "10";
                                    break;
                                case FuncKeyTypes.F11:
                                    strParam = "11";
                                    break;
                                case FuncKeyTypes.F12:
                                    strParam = "12";
                                    break;
                                default:
                                    bRet = false;
                                    break;
                            }
                            if (bRet)
                                strCmdKBD += strParam;
                            if (!bRet)
                            { /* NO OP */ }
                            else
                                strCmdKBD = CmdUser_strAdjustSCA(strMsg, strCmdKBD);
                            break;
                        case KBDCmdTypes.K_ScanCode:
                        case KBDCmdTypes.K_VKeyCode:
                            // Scan codes start with "s" and virtual-key codes with "v". Then come
                            // the press letter and the code as two uppercase hex digits: Down with
                            // 0x1C gives "sd1C".
                            strCmdKBD = (sCmdUser.eCmd == KBDCmdTypes.K_ScanCode) ? "s" : "v";
                            strParam = "";
                            oParam = sCmdUser.Get_objParam(0);
                            switch ((KeyPressTypes)oParam)
                            {
                                case KeyPressTypes.Down:
                                    strParam = "d";
                                    break;
                                case KeyPressTypes.Up:
                                    strParam = "u";
                                    break;
                                case KeyPressTypes.Press:
                                    strParam = "p";
                                    break;
                                default:
                                    bRet = false;
                                    break;
                            }
                            if (bRet)
                                strCmdKBD += strParam;
                            if (bRet)
                            {
                                oParam = sCmdUser.Get_objParam(1);
                                // X2 pads the code to two digits, so code 5 becomes "05". The
                                // numeric box limits codes to 0-FF, so two digits are always
                                // enough.
                                strParam = ((int)oParam).ToString("X2");
                                strCmdKBD += strParam;
                            }
                            if (!bRet)
                            { /* NO OP */ }
                            else
                                strCmdKBD = CmdUser_strAdjustSCA(strMsg, strCmdKBD);
                            break;
                        case KBDCmdTypes.K_ExtKey:
                            oParam = sCmdUser.Get_objParam(0);
                            // The flag becomes "x1" or "x0". Both are two characters, so a
                            // modifier always wraps them, as in "^(x1)".
                            strCmdKBD = ((bool)oParam) ? "x1" : "x0";
                            if (!bRet)
                            { /* NO OP */ }
                            else
                                strCmdKBD = CmdUser_strAdjustSCA(strMsg, strCmdKBD);
                            break;
                        // ---------------
                        case KBDCmdTypes.F_BankNo:
                            // These are fixed codes. The fields take no parameters and ignore the
                            // modifiers.
                            strCmdKBD = "C2:02";
                            break;
                        case KBDCmdTypes.F_BranchNo:
                            strCmdKBD = "C3:03";
                            break;
                        case KBDCmdTypes.F_OprCode:
                            strCmdKBD = "C4:02";
                            break;
                        case KBDCmdTypes.F_DispBankNo:
                            strCmdKBD = "C6:02";
                            break;
                        case KBDCmdTypes.F_ChequeNo:
                        case KBDCmdTypes.F_AccountNo:
                        case KBDCmdTypes.F_Amount:
                            // ------------------------
                            CondCmdTypes eCondCmd = CondCmdTypes.None;
                            iEsc = iEsc0 = 0;
                            bOk = bLeadZeros = false;

                            oParam = sCmdUser.Get_objParam(0);
                            iEsc0 = (int)oParam;
                            oParam = sCmdUser.Get_objParam(1);
                            bLeadZeros = (bool)oParam;
                            oParam = sCmdUser.Get_objParam(2);
                            eCondCmd = (CondCmdTypes)oParam;

                            // Amount gets a "c5" lead-in before "C", the same two characters the
                            // Font command writes for Unicode. A field digit follows: cheque 1,
                            // account 5, amount 7, giving "C1" or "c5C7".
                            strCmdKBD = (sCmdUser.eCmd == KBDCmdTypes.F_Amount) ? "c5C" : "C";
                            switch (sCmdUser.eCmd)
                            {
                                case KBDCmdTypes.F_ChequeNo:
                                    strCmdKBD += "1";
                                    break;
                                case KBDCmdTypes.F_AccountNo:
                                    strCmdKBD += "5";
                                    break;
                                case KBDCmdTypes.F_Amount:
                                    strCmdKBD += "7";
                                    break;
                                default:
                                    bRet = false;
                                    break;
                            }

                            if (bRet)
                            {
                                // Length 0 means no limit: bOk stays false and no suffix is
                                // written, so the zeros flag and the condition are dropped as
                                // well. A length above 36 fails the command.
                                bOk = false;
                                if (iEsc0 > 0)
                                {
                                    if (iEsc0 <= 36)
                                        bOk = true;
                                    else
                                        bRet = false;
                                }
                            }

                            // ---
                            if (!(bRet && bOk))
                            { /* NO OP */ }
                            else
                            {
                                // The suffix is ":0" with leading zeros or ":-" without. The
                                // length follows as one base-36 digit, then the optional
                                // condition.
                                strCmdKBD += (bLeadZeros) ? ":0" : ":-";
                                // Values 1-9 add 48 to reach '1'-'9', and 10 or more add 55 to
                                // reach 'A' onward. Length 12 gives 67, 'C', so a cheque with
                                // zeros, length 12 and Enter becomes "C1:0C<E".
                                iEsc = (iEsc0 < 10) ? iEsc0 + 48 : iEsc0 + 55;
                                strCmdKBD += ((char)iEsc).ToString();
                                // ---
                                if (eCondCmd == CondCmdTypes.Enter)
                                    strCmdKBD += "<E";
                                else if (eCondCmd == CondCmdTypes.Tab)
                                    strCmdKBD += "<T";
                            }

                            break;
                        case KBDCmdTypes.F_Date:
                            // The date field is the fixed code "D1" and takes no parameters or
                            // modifiers.
                            strCmdKBD = "D1";
                            break;
                        case KBDCmdTypes.F_FileName:
                            // The file-name code is "c5F" plus one digit. It is longer than one
                            // character, so a modifier wraps it, as in "^(c5F2)".
                            strCmdKBD = "c5F";
                            strParam = "";
                            oParam = sCmdUser.Get_objParam(0);
                            switch ((FileNameFieldsTypes)oParam)
                            {
                                case FileNameFieldsTypes.Fimg1:
                                    strParam = "1";
                                    break;
                                case FileNameFieldsTypes.Fimg2:
                                    strParam = "2";
                                    break;
                                case FileNameFieldsTypes.Rimg1:
                                    strParam = "3";
                                    break;
                                case FileNameFieldsTypes.Rimg2:
                                    strParam = "4";
                                    break;
                                case FileNameFieldsTypes.Mimg:
                                    strParam = "5";
                                    break;
                                default:
                                    bRet = false;
                                    break;
                            }
                            if (bRet)
                                strCmdKBD += strParam;
                            if (!bRet)
                            { /* NO OP */ }
                            else
                                strCmdKBD = CmdUser_strAdjustSCA(strMsg, strCmdKBD);
                            break;
                        case KBDCmdTypes.F_User:
                            // ------------------------
                            UserFieldsTypes eUserCmd = UserFieldsTypes.UserLong1;
                            // eCondCmd is the variable declared in the cheque case. All cases
                            // share one switch scope, so it is reassigned here rather than
                            // declared again.
                            eCondCmd = CondCmdTypes.None;
                            iEsc = iEsc0 = 0;
                            bOk = bLeadZeros = false;
                            strParam = "";

                            oParam = sCmdUser.Get_objParam(0);
                            eUserCmd = (UserFieldsTypes)oParam;
                            oParam = sCmdUser.Get_objParam(1);
                            iEsc0 = (int)oParam;
                            oParam = sCmdUser.Get_objParam(2);
                            bLeadZeros = (bool)oParam;
                            oParam = sCmdUser.Get_objParam(3);
                            eCondCmd = (CondCmdTypes)oParam;

                            // User codes start with "U" and one base-36 digit for the field, for
                            // example UserStr3 gives "UC". The length suffix follows as for the
                            // cheque fields.
                            strCmdKBD = "U";
                            switch (eUserCmd)
                            {
                                case UserFieldsTypes.UserLong1:
                                    strParam = "0";
                                    break;
                                case UserFieldsTypes.UserLong2:
                                    strParam = "1";
                                    break;
                                case UserFieldsTypes.UserLong3:
                                    strParam = "2";
                                    break;
                                case UserFieldsTypes.UserLong4:
                                    strParam = "3";
                                    break;
                                case UserFieldsTypes.UserLong5:
                                    strParam = "4";
                                    break;
                                case UserFieldsTypes.UserDbl1:
                                    strParam = "5";
                                    break;
                                case UserFieldsTypes.UserDbl2:
                                    strParam = "6";
                                    break;
                                case UserFieldsTypes.UserDbl3:
                                    strParam = "7";
                                    break;
                                case UserFieldsTypes.UserDbl4:
                                    strParam = "8";
                                    break;
                                case UserFieldsTypes.UserDbl5:
                                    strParam = "9";
                                    break;
                                case UserFieldsTypes.UserStr1:
                                    strParam = "A";
                                    break;
                                case UserFieldsTypes.UserStr2:
                                    strParam = "B";
                                    break;
                                case UserFieldsTypes.UserStr3:
                                    strParam = "C";
                                    break;
                                case UserFieldsTypes.UserStr4:
                                    strParam = "D";
                                    break;
                                case UserFieldsTypes.UserStr5:
                                    strParam = "E";
                                    break;
                                case UserFieldsTypes.UserStr6:
                                    strParam = "F";
                                    break;
                                case UserFieldsTypes.UserStr7:
                                    strParam = "G";
                                    break;
                                case UserFieldsTypes.UserStr8:
                                    strParam = "H";
                                    break;
                                default:
                                    bRet = false;
                                    break;
                            }
                            if (bRet)
                                strCmdKBD += strParam;

                            // ---

                            if (bRet)
                            {
                                // Same rule as the cheque fields: length 0 adds nothing, 1-36 adds
                                // a suffix, and a larger value fails.
                                bOk = false;
                                if (iEsc0 > 0)
                                {
                                    if (iEsc0 <= 36)
                                        bOk = true;
                                    else
                                        bRet = false;
                                }
                            }

                            // ---
                            if (!(bRet && bOk))
                            { /* NO OP */ }
                            else
                            {
                                // For example, UserStr3 with length 8, no zeros and Tab becomes
                                // "UC:-8<T".
                                strCmdKBD += (bLeadZeros) ? ":0" : ":-";
                                iEsc = (iEsc0 < 10) ? iEsc0 + 48 : iEsc0 + 55;
                                strCmdKBD += ((char)iEsc).ToString();
                                // ---
                                if (eCondCmd == CondCmdTypes.Enter)
                                    strCmdKBD += "<E";
                                else if (eCondCmd == CondCmdTypes.Tab)
                                    strCmdKBD += "<T";
                            }
                            break;
                        // ---------------
                        default:
                            // ---------------
                            strCmdKBD = sCmdUser.eCmd.ToString() + strMsg + " - No Params.";
                            // ---------------
                            break;
                    }
                }

                // ---------------------
                if (bRet)
                {
                    // Text is appended only on success. btnCmdAdd_Click then stores it as the
                    // record's strCmdKBD.
                    strbCmdKBD.Append(strCmdKBD);
                    strFuncMsg = "End(OK)..." + strCmdKBD;
                    eMsgType = WellaRia.Utils.DebugViewer.DebugView.MsgTypes.Info;
                }
                else
                {
                    // On failure the builder stays empty, and btnCmdAdd_Click does not add the
                    // record.
                    strFuncMsg = "End(Error).";
                    eMsgType = WellaRia.Utils.DebugViewer.DebugView.MsgTypes.Warning;
                }
                // ---------------------
                WellaRia.Utils.DebugViewer.DebugView.Write(
                    eMsgType,
                    WellaRia.Utils.DebugViewer.DebugView.MsgSubTypes.None,
                    "frmKbdLineGenerator",
                    "CmdUser_bGetKBDLine",
                    strFuncMsg);
                // ---------------------
                return bRet;
                // ---------------------
            }
            catch (System.Exception exc)
            {

                // An exception, such as a missing parameter unboxed from null, is logged and gives
                // false, so the command is not added.
                string strFuncMsg = "Fatal Error..." + exc.Message;

                WellaRia.Utils.DebugViewer.DebugView.Write(
                    WellaRia.Utils.DebugViewer.DebugView.MsgTypes.Error,
                    WellaRia.Utils.DebugViewer.DebugView.MsgSubTypes.None,
                    "frmKbdLineGenerator",
                    "CmdUser_bGetKBDLine",
                    strFuncMsg);
                return false;
            }
        }
        // ---------------------
        // ---------------------
        // ---------------------
        public string CmdUser_strAdjustSCA(string strSCA, string strCmdKBD)
        {
            // The command comes back unchanged when strSCA is empty; otherwise the prefix is
            // placed before it, grouped when needed.
            try
            {
                // ---------------------
                string strRet;
                string strFuncMsg;
                // ---------------------
                strFuncMsg = "Start.";
                WellaRia.Utils.DebugViewer.DebugView.Write(
                    WellaRia.Utils.DebugViewer.DebugView.MsgTypes.InfoEx,
                    WellaRia.Utils.DebugViewer.DebugView.MsgSubTypes.None,
                    "frmKbdLineGenerator",
                    "CmdUser_strAdjustSCA",
                    strFuncMsg);
                // ---------------------
                strRet = strCmdKBD;
                // ---------------------
                if (strSCA.Length > 0)
                {
                    // Single-character codes take the prefix directly, as in "+e". Longer ones are
                    // wrapped so the prefix covers the whole code, as in "+(a3)".
                    if (strCmdKBD.Length > 1)
                        strRet = strSCA + "(" + strCmdKBD + ")";
                    else
                        strRet = strSCA + strCmdKBD;
                }
                // ---------------------
                WellaRia.Utils.DebugViewer.DebugView.Write(
                    WellaRia.Utils.DebugViewer.DebugView.MsgTypes.Info,
                    WellaRia.Utils.DebugViewer.DebugView.MsgSubTypes.None,
                    "frmKbdLineGenerator",
                    "CmdUser_strAdjustSCA",
                    strFuncMsg);
                // ---------------------
                return strRet;
                // ---------------------
            }
            catch (System.Exception exc)
            {
                string strFuncMsg = "Fatal Error..." + exc.Message;

                WellaRia.Utils.DebugViewer.DebugView.Write(
                    WellaRia.Utils.DebugViewer.DebugView.MsgTypes.Error,
                    WellaRia.Utils.DebugViewer.DebugView.MsgSubTypes.None,
                    "frmKbdLineGenerator",
                    "CmdUser_strAdjustSCA",
                    strFuncMsg);
                // A null argument lands here and returns an empty string, which the calling case
                // then uses as its whole code.
                return "";
            }
        }
        // ---------------------
        // ---------------------
        // ---------------------
        private void frmKbdLineGenerator_Load(object sender, System.EventArgs e)
        {
            try
            {
                string strFuncMsg = "Start.";
                WellaRia.Utils.DebugViewer.DebugView.Write(
                   WellaRia.Utils.DebugViewer.DebugView.MsgTypes.InfoEx,
                   WellaRia.Utils.DebugViewer.DebugView.MsgSubTypes.Event,
                   "frmKbdLineGenerator",
                   "frmKbdLineGenerator_Load",
                   strFuncMsg);
                // ---------------------
                CmdParamsGUI_bHide();
                // The panel starts hidden and the Pre list unselected, so nothing is shown until a
                // command is picked.
                lbxCmds_Pre.ClearSelected();
                // ---
                lbxCmds_Pre.Select();
                // This selection is acted on only if the Pre gate is open, which the list's Enter
                // handler does when the Select call above gives it focus. It then shows the
                // parameters of P_DelayStart.
                lbxCmds_Pre.SelectedIndex = 0;
                // ---
                strFuncMsg = c_CmdParamGUI_Arrows_End;
                WellaRia.Utils.DebugViewer.DebugView.Write(
                   WellaRia.Utils.DebugViewer.DebugView.MsgTypes.Info,
                   WellaRia.Utils.DebugViewer.DebugView.MsgSubTypes.Event,
                   "frmKbdLineGenerator",
                   "frmKbdLineGenerator_Load",
                   strFuncMsg);
                // ---------------------
            }
            catch (System.Exception exc)
            {

                string strFuncMsg = "Fatal Error..." + exc.Message;

                WellaRia.Utils.DebugViewer.DebugView.Write(
                   WellaRia.Utils.DebugViewer.DebugView.MsgTypes.Error,
                   WellaRia.Utils.DebugViewer.DebugView.MsgSubTypes.Event,
                   "frmKbdLineGenerator",
                   "frmKbdLineGenerator_Load",
                   strFuncMsg);
            }
        }
        // ---------------------
        // ---------------------
        // ---------------------
        private void btnOK_Click(object sender, System.EventArgs e)
        {
            // The button's DialogResult is OK, so the form closes after this handler. The output
            // box is copied as it stands, including any edits typed into it by hand.
            try
            {
                // ---------------------
                string strFuncMsg = "Start.";
                WellaRia.Utils.DebugViewer.DebugView.Write(
                  WellaRia.Utils.DebugViewer.DebugView.MsgTypes.InfoEx,
                  WellaRia.Utils.DebugViewer.DebugView.MsgSubTypes.Event,
                  "frmKbdLineGenerator",
                  "btnOK_Click",
                  strFuncMsg);
                // ---------------------
                m_strKbdLine = tbxKbdLine.Text;
                // ---------------------
                strFuncMsg = c_CmdParamGUI_Arrows_End;
                WellaRia.Utils.DebugViewer.DebugView.Write(
                   WellaRia.Utils.DebugViewer.DebugView.MsgTypes.Info,
                   WellaRia.Utils.DebugViewer.DebugView.MsgSubTypes.Event,
                   "frmKbdLineGenerator",
                   "btnOK_Click",
                   strFuncMsg);
                // ---------------------
            }
            catch (System.Exception exc)
            {

                string strFuncMsg = "Fatal Error..." + exc.Message;

                WellaRia.Utils.DebugViewer.DebugView.Write(
                   WellaRia.Utils.DebugViewer.DebugView.MsgTypes.Error,
                   WellaRia.Utils.DebugViewer.DebugView.MsgSubTypes.Event,
                   "frmKbdLineGenerator",
                   "btnOK_Click",
                   strFuncMsg);
            }
        }
        // ---------------------
        // ---------------------
        // ---------------------
        private void btnFormClear_Click(object sender, System.EventArgs e)
        {
            try
            {
                // ---------------------
                string strFuncMsg = "Start.";
                WellaRia.Utils.DebugViewer.DebugView.Write(
                  WellaRia.Utils.DebugViewer.DebugView.MsgTypes.InfoEx,
                  WellaRia.Utils.DebugViewer.DebugView.MsgSubTypes.Event,
                  "frmKbdLineGenerator",
                  "btnFormClear_Click",
                  strFuncMsg);
                // ---------------------
                m_arrCmdUser = new ArrayList();

                // A new list replaces the old one rather than clearing it, so any outside
                // reference to the previous m_arrCmdUser still holds the old commands. The list
                // box is rebound to the new, empty list.
                lbxCmds_User.DataSource = null;
                lbxCmds_User.DataSource = m_arrCmdUser;
                
                // This clears the output box but not m_strKbdLine, so the caller's result changes
                // only when OK is pressed.
                tbxKbdLine.Text = "";
                // ---------------------
                strFuncMsg = c_CmdParamGUI_Arrows_End;
                WellaRia.Utils.DebugViewer.DebugView.Write(
                   WellaRia.Utils.DebugViewer.DebugView.MsgTypes.Info,
                   WellaRia.Utils.DebugViewer.DebugView.MsgSubTypes.Event,
                   "frmKbdLineGenerator",
                   "btnFormClear_Click",
                   strFuncMsg);
                // ---------------------
            }
            catch (System.Exception exc)
            {

                string strFuncMsg = "Fatal Error..." + exc.Message;

                WellaRia.Utils.DebugViewer.DebugView.Write(
                   WellaRia.Utils.DebugViewer.DebugView.MsgTypes.Error,
                   WellaRia.Utils.DebugViewer.DebugView.MsgSubTypes.Event,
                   "frmKbdLineGenerator",
                   "btnFormClear_Click",
                   strFuncMsg);
            }
        }
        // ---------------------
        // ---------------------
        // ---------------------
        // ---------------------
        private void btnCmdAdd_Click(object sender, System.EventArgs e)
        {
            try
            {
                // ---------------------
                bool bRet;
                int ii, iSize;
                // Ten slots match CmdUser's parameter array and are more than the four parameters
                // the largest command needs.
                object[] arrParams0 = new object[10];
                // One builder is reused: it receives the readable line and then, after being
                // cleared, the encoded line.
                StringBuilder strbGUILine = new StringBuilder(1024);
                KBDCmdTypes eCmd = KBDCmdTypes.P_DelayStart;
                CmdUser sCmdUser;
                // ---
                string strFuncMsg = "Start.";
                WellaRia.Utils.DebugViewer.DebugView.Write(
                  WellaRia.Utils.DebugViewer.DebugView.MsgTypes.InfoEx,
                  WellaRia.Utils.DebugViewer.DebugView.MsgSubTypes.Event,
                  "frmKbdLineGenerator",
                  "btnCmdAdd_Click",
                  strFuncMsg);
                // ---------------------
                bRet = true;
                // Each click creates a fresh record with its own parameter array, so records
                // already in the list are not affected by this one.
                sCmdUser = new CmdUser(0);
                // ---------------------
                eCmd = KBDCmdTypes.None;
                // Each later step runs only if the previous one succeeded. A failure anywhere adds
                // nothing, and the only feedback is the log; the success sound plays only when the
                // record is added.
                bRet = CmdUser_bGetCmdType(ref eCmd);
                if (bRet)
                {
                    sCmdUser.eCmd = eCmd;
                    // The modifier flags are taken from the check boxes at the moment of the
                    // click; they are not cleared afterwards, so they carry over to the next
                    // command.
                    sCmdUser.bShift = cbxCmds_Shift.Checked;
                    sCmdUser.bCtrl = cbxCmds_Ctrl.Checked;
                    sCmdUser.bAlt = cbxCmds_Alt.Checked;
                }
                // ---------------------
                if (bRet)
                {
                    iSize = 0;
                    // iSize is the number of parameters actually read. Only those slots are copied
                    // into the record, at the same indexes the line builders read.
                    bRet = CmdUser_bGetParams(eCmd, ref arrParams0, ref iSize);
                    for (ii = 0; ii < iSize; ii++)
                    {
                        // Set_bParam writes into the local record's array; its result is not
                        // checked.
                        sCmdUser.Set_bParam(ii, arrParams0[ii]);
                    }
                }
                // ---------------------
                if (bRet)
                {
                    // The builder is emptied before each use. CmdUser_bGetGUILine also clears it
                    // on entry.
                    strbGUILine = strbGUILine.Remove(0, strbGUILine.Length);
                    bRet = CmdUser_bGetGUILine(sCmdUser, strbGUILine);

                    if (bRet)
                        sCmdUser.strCmdGUI = strbGUILine.ToString();
                }
                // ---------------------
                if (bRet)
                {
                    strbGUILine = strbGUILine.Remove(0, strbGUILine.Length);
                    // The encoded line is built from the same record, so it uses the parameters
                    // and modifiers just stored.
                    bRet = CmdUser_bGetKBDLine(sCmdUser, strbGUILine);

                    if (bRet)
                        sCmdUser.strCmdKBD = strbGUILine.ToString();
                }
                // ---------------------
                if (bRet)
                {
                    // Adding boxes a copy of the struct, so the record in the list no longer
                    // changes with the local variable.
                    m_arrCmdUser.Add(sCmdUser);

                    string strKbd = "";
                    // The whole keyboard line is rebuilt from every stored record in order, so
                    // text typed into the output box by hand is replaced on each Add.
                    foreach (CmdUser sCU in m_arrCmdUser)
                        strKbd += sCU.strCmdKBD;

                    // Refresh repaints the box immediately, before the list is rebound.
                    tbxKbdLine.Text = strKbd;
                    tbxKbdLine.Refresh();

                    // ---
                    lbxCmds_User.DataSource = null;
                    // The list must be unbound before Items.Clear can run. Rebinding to the same
                    // ArrayList is how the list box picks up the new record.
                    lbxCmds_User.Items.Clear();
                    lbxCmds_User.DataSource = m_arrCmdUser;
                    lbxCmds_User.DisplayMember = "strCmdGui";
                    lbxCmds_User.ValueMember = "eCmd";
                    // Selecting the new last item and then clearing the selection leaves the
                    // rebuilt list with no selection.
                    lbxCmds_User.SelectedIndex = lbxCmds_User.Items.Count - 1;
                    lbxCmds_User.ClearSelected();

                    // ----------
                    WellaRia.Utils.Sounds.Sounds.bSound(
                      WellaRia.Utils.Sounds.Sounds.SoundTypes.Success_high);
                }
                // ---------------------
                strFuncMsg = c_CmdParamGUI_Arrows_End;
                WellaRia.Utils.DebugViewer.DebugView.Write(
                   WellaRia.Utils.DebugViewer.DebugView.MsgTypes.Info,
                   WellaRia.Utils.DebugViewer.DebugView.MsgSubTypes.Event,
                   "frmKbdLineGenerator",
                   "btnCmdAdd_Click",
                   strFuncMsg);
                // ---------------------
            }
            catch (System.Exception exc)
            {

                // Any exception stops the sequence. A record already added stays in the list even
                // if the later display steps fail.
                string strFuncMsg = "Fatal Error..." + exc.Message;

                WellaRia.Utils.DebugViewer.DebugView.Write(
                  WellaRia.Utils.DebugViewer.DebugView.MsgTypes.Error,
                  WellaRia.Utils.DebugViewer.DebugView.MsgSubTypes.Event,
                  "frmKbdLineGenerator",
                  "btnCmdAdd_Click",
                  strFuncMsg);
            }
        }
        // ---------------------
        // ---------------------
        // ---------------------
        // ---------------------
        private static void ClearSelected(ListBox lbx)
        {
            // Clearing a bound list box sets its data position to -1, which the binding turns into
            // the first item. .NET keeps the selection cleared; Mono selects that item again,
            // unless the position is already there. Passing through the first item keeps the
            // list cleared on both. The list's own handler ignores the change: it has no focus.
            lbx.SelectedIndex = 0;
            lbx.ClearSelected();
        }
        // ---------------------
        private void lbxCmds_Pre_SelectedValueChanged(object sender, System.EventArgs e)
        {
            try
            {
                // ---------------------
                bool bRet;
                KBDCmdTypes eCmd;
                string strFuncMsg;
                // ---
                strFuncMsg = "Start.";
                WellaRia.Utils.DebugViewer.DebugView.Write(
                    WellaRia.Utils.DebugViewer.DebugView.MsgTypes.InfoEx,
                    WellaRia.Utils.DebugViewer.DebugView.MsgSubTypes.Event,
                    "frmKbdLineGenerator",
                    "lbxCmds_Pre_SelectedValueChanged",
                    strFuncMsg);
                // ---------------------
                eCmd = KBDCmdTypes.None;
                // ---------------------
                bRet = m_bListBoxEventsHandleEnable_Pre;
                // ---------------------
                if (bRet)
                {
                    // The gate above is open only while this list has focus: Enter sets it and
                    // Leave resets it. Changes made by code, such as rebinding or another list's
                    // handler clearing this one, stop there.
                    if (lbxCmds_Pre.SelectedValue == null || lbxCmds_Pre.SelectedIndex < 0)
                        bRet = false;
                    // ---------------------
                    if (bRet)
                    {
                        try
                        {
                            // This unboxes the CmdGUI_I's eCmd. A failed cast leaves eCmd as None
                            // and skips the rest.
                            eCmd = (KBDCmdTypes)lbxCmds_Pre.SelectedValue;
                        }
                        catch
                        {
                            bRet = false;
                        }
                    }

                    // ---------------------
                    if (bRet)
                    {
                        // The other two lists are cleared so bGetCmdType later finds exactly one
                        // selection. Their own handlers ignore this change because those lists do
                        // not have focus.
                        ClearSelected(lbxCmds_Keys);
                        ClearSelected(lbxCmds_Fields);
                        // ---------------------
                        bDisplayCmdParams(eCmd);
                    }

                    // ---------------------
                }
                // ---------------------
                strFuncMsg = "End(OK=" + bRet.ToString() + ").";
                WellaRia.Utils.DebugViewer.DebugView.Write(
                    WellaRia.Utils.DebugViewer.DebugView.MsgTypes.Info,
                    WellaRia.Utils.DebugViewer.DebugView.MsgSubTypes.Event,
                    "frmKbdLineGenerator",
                    "lbxCmds_Pre_SelectedValueChanged",
                    strFuncMsg);
                // ---------------------
            }
            catch (System.Exception exc)
            {
                string strFuncMsg = "Fatal Error..." + exc.Message;

                WellaRia.Utils.DebugViewer.DebugView.Write(
                    WellaRia.Utils.DebugViewer.DebugView.MsgTypes.Error,
                    WellaRia.Utils.DebugViewer.DebugView.MsgSubTypes.Event,
                    "frmKbdLineGenerator",
                    "lbxCmds_Pre_SelectedValueChanged",
                    strFuncMsg);
            }
        }
        // ---------------------
        // ---------------------
        // ---------------------
        private void lbxCmds_Keys_SelectedValueChanged(object sender, System.EventArgs e)
        {
            try
            {
                // ---------------------
                bool bRet;
                KBDCmdTypes eCmd;
                string strFuncMsg;
                // ---
                strFuncMsg = "Start.";
                WellaRia.Utils.DebugViewer.DebugView.Write(
                    WellaRia.Utils.DebugViewer.DebugView.MsgTypes.InfoEx,
                    WellaRia.Utils.DebugViewer.DebugView.MsgSubTypes.Event,
                    "frmKbdLineGenerator",
                    "lbxCmds_Keys_SelectedValueChanged",
                    strFuncMsg);
                // ---------------------
                eCmd = KBDCmdTypes.None;
                // ---------------------
                bRet = m_bListBoxEventsHandleEnable_Keys;
                // ---------------------
                if (bRet)
                {
                    // Same gate as the Pre list: a value change counts only while the Keys list
                    // has focus and holds a real selection.
                    if (lbxCmds_Keys.SelectedValue == null || lbxCmds_Keys.SelectedIndex < 0)
                        bRet = false;
                    // ---------------------
                    if (bRet)
                    {
                        try
                        {
                            // SelectedValue is the boxed eCmd of a CmdGUI_I from c_arrCmds_Keys.
                            eCmd = (KBDCmdTypes)lbxCmds_Keys.SelectedValue;
                        }
                        catch
                        {
                            bRet = false;
                        }
                    }

                    // ---------------------
                    if (bRet)
                    {
                        // Clearing Pre and Fields keeps the rule that exactly one list holds the
                        // chosen command.
                        ClearSelected(lbxCmds_Pre);
                        ClearSelected(lbxCmds_Fields);
                        // ---------------------
                        bDisplayCmdParams(eCmd);
                    }

                    // ---------------------
                }
                // ---------------------
                strFuncMsg = "End(OK=" + bRet.ToString() + ").";
                WellaRia.Utils.DebugViewer.DebugView.Write(
                    WellaRia.Utils.DebugViewer.DebugView.MsgTypes.Info,
                    WellaRia.Utils.DebugViewer.DebugView.MsgSubTypes.Event,
                    "frmKbdLineGenerator",
                    "lbxCmds_Keys_SelectedValueChanged",
                    strFuncMsg);
                // ---------------------
            }
            catch (System.Exception exc)
            {

                string strFuncMsg = "Fatal Error..." + exc.Message;

                WellaRia.Utils.DebugViewer.DebugView.Write(
                    WellaRia.Utils.DebugViewer.DebugView.MsgTypes.Error,
                    WellaRia.Utils.DebugViewer.DebugView.MsgSubTypes.Event,
                    "frmKbdLineGenerator",
                    "lbxCmds_Keys_SelectedValueChanged",
                    strFuncMsg);
            }
        }
        // ---------------------
        // ---------------------
        // ---------------------
        private void lbxCmds_Fields_SelectedValueChanged(object sender, System.EventArgs e)
        {
            try
            {
                // ---------------------
                bool bRet;
                KBDCmdTypes eCmd;
                string strFuncMsg;
                // ---
                strFuncMsg = "Start.";
                WellaRia.Utils.DebugViewer.DebugView.Write(
                    WellaRia.Utils.DebugViewer.DebugView.MsgTypes.InfoEx,
                    WellaRia.Utils.DebugViewer.DebugView.MsgSubTypes.Event,
                    "frmKbdLineGenerator",
                    "lbxCmds_Fields_SelectedValueChanged",
                    strFuncMsg);
                // ---------------------
                eCmd = KBDCmdTypes.None;
                // ---------------------
                bRet = m_bListBoxEventsHandleEnable_Fields;
                // ---------------------
                if (bRet)
                {
                    // The Fields gate works the same way. Field commands without parameters still
                    // reach bDisplayCmdParams, which then empties the panel.
                    if (lbxCmds_Fields.SelectedValue == null || lbxCmds_Fields.SelectedIndex < 0)
                        bRet = false;
                    // ---------------------
                    if (bRet)
                    {
                        try
                        {
                            // The unbox fails only if the list is bound to something other than
                            // CmdGUI_I items; that case is treated as no selection.
                            eCmd = (KBDCmdTypes)lbxCmds_Fields.SelectedValue;
                        }
                        catch
                        {
                            bRet = false;
                        }
                    }

                    // ---------------------
                    if (bRet)
                    {
                        // Clearing Pre and Keys before showing parameters means Add later reads
                        // only this list's command.
                        ClearSelected(lbxCmds_Pre);
                        ClearSelected(lbxCmds_Keys);
                        // ---------------------
                        bDisplayCmdParams(eCmd);
                    }

                    // ---------------------
                }
                // ---------------------
                strFuncMsg = "End(OK=" + bRet.ToString() + ").";
                WellaRia.Utils.DebugViewer.DebugView.Write(
                    WellaRia.Utils.DebugViewer.DebugView.MsgTypes.Info,
                    WellaRia.Utils.DebugViewer.DebugView.MsgSubTypes.Event,
                    "frmKbdLineGenerator",
                    "lbxCmds_Fields_SelectedValueChanged",
                    strFuncMsg);
                // ---------------------
            }
            catch (System.Exception exc)
            {

                string strFuncMsg = "Fatal Error..." + exc.Message;

                WellaRia.Utils.DebugViewer.DebugView.Write(
                    WellaRia.Utils.DebugViewer.DebugView.MsgTypes.Error,
                    WellaRia.Utils.DebugViewer.DebugView.MsgSubTypes.Event,
                    "frmKbdLineGenerator",
                    "lbxCmds_Fields_SelectedValueChanged",
                    strFuncMsg);
            }
        }
        // ---------------------
        // ---------------------
        // ---------------------
        private void lbxCmds_Pre_Enter(object sender, System.EventArgs e)
        {
            // This opens the Pre list's gate whenever the list gains focus, by mouse, by the Tab
            // key or through Select().
            try
            {
                string strFuncMsg = "Start.";
                WellaRia.Utils.DebugViewer.DebugView.Write(
                  WellaRia.Utils.DebugViewer.DebugView.MsgTypes.InfoEx,
                  WellaRia.Utils.DebugViewer.DebugView.MsgSubTypes.Event,
                  "frmKbdLineGenerator",
                  "lbxCmds_Pre_Enter",
                  strFuncMsg);
                // ---------------------
                m_bListBoxEventsHandleEnable_Pre = true;
                // ---------------------
                strFuncMsg = c_CmdParamGUI_Arrows_End;
                WellaRia.Utils.DebugViewer.DebugView.Write(
                   WellaRia.Utils.DebugViewer.DebugView.MsgTypes.Info,
                   WellaRia.Utils.DebugViewer.DebugView.MsgSubTypes.Event,
                   "frmKbdLineGenerator",
                   "lbxCmds_Pre_Enter",
                   strFuncMsg);
                // ---------------------
            }
            catch (System.Exception exc)
            {

                string strFuncMsg = "Fatal Error..." + exc.Message;

                WellaRia.Utils.DebugViewer.DebugView.Write(
                  WellaRia.Utils.DebugViewer.DebugView.MsgTypes.Error,
                  WellaRia.Utils.DebugViewer.DebugView.MsgSubTypes.Event,
                  "frmKbdLineGenerator",
                  "lbxCmds_Pre_Enter",
                  strFuncMsg);
            }
        }
        // ---------------------
        // ---------------------
        // ---------------------
        private void lbxCmds_Pre_Leave(object sender, System.EventArgs e)
        {
            // This closes the gate when focus moves away. WinForms raises Leave on the old control
            // before Enter on the new one, so at most one gate is open at a time.
            try
            {
                string strFuncMsg = "Start.";
                WellaRia.Utils.DebugViewer.DebugView.Write(
                  WellaRia.Utils.DebugViewer.DebugView.MsgTypes.InfoEx,
                  WellaRia.Utils.DebugViewer.DebugView.MsgSubTypes.Event,
                  "frmKbdLineGenerator",
                  "lbxCmds_Pre_Leave",
                  strFuncMsg);
                // ---------------------
                m_bListBoxEventsHandleEnable_Pre = false;
                // ---------------------
                strFuncMsg = c_CmdParamGUI_Arrows_End;
                WellaRia.Utils.DebugViewer.DebugView.Write(
                   WellaRia.Utils.DebugViewer.DebugView.MsgTypes.Info,
                   WellaRia.Utils.DebugViewer.DebugView.MsgSubTypes.Event,
                   "frmKbdLineGenerator",
                   "lbxCmds_Pre_Leave",
                   strFuncMsg);
                // ---------------------
            }
            catch (System.Exception exc)
            {

                string strFuncMsg = "Fatal Error..." + exc.Message;

                WellaRia.Utils.DebugViewer.DebugView.Write(
                  WellaRia.Utils.DebugViewer.DebugView.MsgTypes.Error,
                  WellaRia.Utils.DebugViewer.DebugView.MsgSubTypes.Event,
                  "frmKbdLineGenerator",
                  "lbxCmds_Pre_Leave",
                  strFuncMsg);
            }
        }
        // ---------------------
        // ---------------------
        // ---------------------
        private void lbxCmds_Keys_Enter(object sender, System.EventArgs e)
        {
            // Focus on the Keys list allows its selection handler to act until focus leaves.
            try
            {
                string strFuncMsg = "Start.";
                WellaRia.Utils.DebugViewer.DebugView.Write(
                  WellaRia.Utils.DebugViewer.DebugView.MsgTypes.InfoEx,
                  WellaRia.Utils.DebugViewer.DebugView.MsgSubTypes.Event,
                  "frmKbdLineGenerator",
                  "lbxCmds_Keys_Enter",
                  strFuncMsg);
                // ---------------------
                m_bListBoxEventsHandleEnable_Keys = true;
                // ---------------------
                strFuncMsg = c_CmdParamGUI_Arrows_End;
                WellaRia.Utils.DebugViewer.DebugView.Write(
                   WellaRia.Utils.DebugViewer.DebugView.MsgTypes.Info,
                   WellaRia.Utils.DebugViewer.DebugView.MsgSubTypes.Event,
                   "frmKbdLineGenerator",
                   "lbxCmds_Keys_Enter",
                   strFuncMsg);
                // ---------------------
            }
            catch (System.Exception exc)
            {

                string strFuncMsg = "Fatal Error..." + exc.Message;

                WellaRia.Utils.DebugViewer.DebugView.Write(
                  WellaRia.Utils.DebugViewer.DebugView.MsgTypes.Error,
                  WellaRia.Utils.DebugViewer.DebugView.MsgSubTypes.Event,
                  "frmKbdLineGenerator",
                  "lbxCmds_Keys_Enter",
                  strFuncMsg);
            }
        }
        // ---------------------
        // ---------------------
        // ---------------------
        private void lbxCmds_Keys_Leave(object sender, System.EventArgs e)
        {
            // Once focus leaves the Keys list, selections made in it by code, such as clearing,
            // are ignored.
            try
            {
                string strFuncMsg = "Start.";
                WellaRia.Utils.DebugViewer.DebugView.Write(
                  WellaRia.Utils.DebugViewer.DebugView.MsgTypes.InfoEx,
                  WellaRia.Utils.DebugViewer.DebugView.MsgSubTypes.Event,
                  "frmKbdLineGenerator",
                  "lbxCmds_Keys_Leave",
                  strFuncMsg);
                // ---------------------
                m_bListBoxEventsHandleEnable_Keys = false;
                // ---------------------
                strFuncMsg = c_CmdParamGUI_Arrows_End;
                WellaRia.Utils.DebugViewer.DebugView.Write(
                   WellaRia.Utils.DebugViewer.DebugView.MsgTypes.Info,
                   WellaRia.Utils.DebugViewer.DebugView.MsgSubTypes.Event,
                   "frmKbdLineGenerator",
                   "lbxCmds_Keys_Leave",
                   strFuncMsg);
                // ---------------------
            }
            catch (System.Exception exc)
            {

                string strFuncMsg = "Fatal Error..." + exc.Message;

                WellaRia.Utils.DebugViewer.DebugView.Write(
                  WellaRia.Utils.DebugViewer.DebugView.MsgTypes.Error,
                  WellaRia.Utils.DebugViewer.DebugView.MsgSubTypes.Event,
                  "frmKbdLineGenerator",
                  "lbxCmds_Keys_Leave",
                  strFuncMsg);
            }
        }
        // ---------------------
        // ---------------------
        // ---------------------
        private void lbxCmds_Fields_Enter(object sender, System.EventArgs e)
        {
            // Focus on the Fields list allows its selection handler to act.
            try
            {
                string strFuncMsg = "Start.";
                WellaRia.Utils.DebugViewer.DebugView.Write(
                  WellaRia.Utils.DebugViewer.DebugView.MsgTypes.InfoEx,
                  WellaRia.Utils.DebugViewer.DebugView.MsgSubTypes.Event,
                  "frmKbdLineGenerator",
                  "lbxCmds_Fields_Enter",
                  strFuncMsg);
                // ---------------------
                m_bListBoxEventsHandleEnable_Fields = true;
                // ---------------------
                strFuncMsg = c_CmdParamGUI_Arrows_End;
                WellaRia.Utils.DebugViewer.DebugView.Write(
                   WellaRia.Utils.DebugViewer.DebugView.MsgTypes.Info,
                   WellaRia.Utils.DebugViewer.DebugView.MsgSubTypes.Event,
                   "frmKbdLineGenerator",
                   "lbxCmds_Fields_Enter",
                   strFuncMsg);
                // ---------------------
            }
            catch (System.Exception exc)
            {

                string strFuncMsg = "Fatal Error..." + exc.Message;

                WellaRia.Utils.DebugViewer.DebugView.Write(
                  WellaRia.Utils.DebugViewer.DebugView.MsgTypes.Error,
                  WellaRia.Utils.DebugViewer.DebugView.MsgSubTypes.Event,
                  "frmKbdLineGenerator",
                  "lbxCmds_Fields_Enter",
                  strFuncMsg);
            }
        }
        // ---------------------
        // ---------------------
        // ---------------------
        private void lbxCmds_Fields_Leave(object sender, System.EventArgs e)
        {
            // Once focus leaves the Fields list, its selection changes no longer update the
            // parameter panel.
            try
            {
                string strFuncMsg = "Start.";
                WellaRia.Utils.DebugViewer.DebugView.Write(
                  WellaRia.Utils.DebugViewer.DebugView.MsgTypes.InfoEx,
                  WellaRia.Utils.DebugViewer.DebugView.MsgSubTypes.Event,
                  "frmKbdLineGenerator",
                  "lbxCmds_Fields_Leave",
                  strFuncMsg);
                // ---------------------
                m_bListBoxEventsHandleEnable_Fields = false;
                // ---------------------
                strFuncMsg = c_CmdParamGUI_Arrows_End;
                WellaRia.Utils.DebugViewer.DebugView.Write(
                   WellaRia.Utils.DebugViewer.DebugView.MsgTypes.Info,
                   WellaRia.Utils.DebugViewer.DebugView.MsgSubTypes.Event,
                   "frmKbdLineGenerator",
                   "lbxCmds_Fields_Leave",
                   strFuncMsg);
                // ---------------------
            }
            catch (System.Exception exc)
            {

                string strFuncMsg = "Fatal Error..." + exc.Message;

                WellaRia.Utils.DebugViewer.DebugView.Write(
                  WellaRia.Utils.DebugViewer.DebugView.MsgTypes.Error,
                  WellaRia.Utils.DebugViewer.DebugView.MsgSubTypes.Event,
                  "frmKbdLineGenerator",
                  "lbxCmds_Fields_Leave",
                  strFuncMsg);
            }
        }
        // ---------------------
        #region Component Designer generated code
        // -----------------------------------------------------
        // -----------------------------------------------------
        // -----------------------------------------------------
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
          // components is not assigned in InitializeComponent, so it stays null here and only the
          // base class disposes the controls.
          if (disposing && (components != null))
          {
            components.Dispose();
          }
          // The base call disposes the form's child controls, including every bound list box.
          base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmKbdLineGenerator));
            this.stsMain = new System.Windows.Forms.StatusStrip();
            this.stsMain_lblStatus = new System.Windows.Forms.ToolStripStatusLabel();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.tbxKbdLine = new System.Windows.Forms.TextBox();
            this.lbxCmds_Pre = new System.Windows.Forms.ListBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.lbxCmds_Keys = new System.Windows.Forms.ListBox();
            this.label3 = new System.Windows.Forms.Label();
            this.lbxCmds_Fields = new System.Windows.Forms.ListBox();
            this.lbxCmds_User = new System.Windows.Forms.ListBox();
            this.cbxCmds_Alt = new System.Windows.Forms.CheckBox();
            this.cbxCmds_Ctrl = new System.Windows.Forms.CheckBox();
            this.cbxCmds_Shift = new System.Windows.Forms.CheckBox();
            this.lblCmdParams = new System.Windows.Forms.Label();
            this.tbxCmdParams = new System.Windows.Forms.TextBox();
            this.gbxCmdProps2 = new System.Windows.Forms.GroupBox();
            this.lblCmdParams3 = new System.Windows.Forms.Label();
            this.lblCmdParams2 = new System.Windows.Forms.Label();
            this.nudCmdParams = new System.Windows.Forms.NumericUpDown();
            this.lbxCmdParams2 = new System.Windows.Forms.ListBox();
            this.cmbCmdParams2 = new System.Windows.Forms.ComboBox();
            this.cmbCmdParams = new System.Windows.Forms.ComboBox();
            this.lbxCmdParams = new System.Windows.Forms.ListBox();
            this.clbxCmdParams = new System.Windows.Forms.CheckedListBox();
            this.btnCmdAdd = new System.Windows.Forms.Button();
            this.btnFormClear = new System.Windows.Forms.Button();
            this.gbxCmdsInput = new System.Windows.Forms.GroupBox();
            this.gbxCmdsUser = new System.Windows.Forms.GroupBox();
            this.gbxCmdsActions = new System.Windows.Forms.GroupBox();
            this.nudCmdParams2 = new System.Windows.Forms.NumericUpDown();
            this.stsMain.SuspendLayout();
            this.gbxCmdProps2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudCmdParams)).BeginInit();
            this.gbxCmdsInput.SuspendLayout();
            this.gbxCmdsUser.SuspendLayout();
            this.gbxCmdsActions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudCmdParams2)).BeginInit();
            this.SuspendLayout();
            // 
            // stsMain
            // 
            this.stsMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.stsMain_lblStatus});
            this.stsMain.Location = new System.Drawing.Point(0, 477);
            this.stsMain.Name = "stsMain";
            this.stsMain.Padding = new System.Windows.Forms.Padding(16, 0, 2, 0);
            this.stsMain.Size = new System.Drawing.Size(744, 22);
            this.stsMain.TabIndex = 6;
            this.stsMain.Text = "stsMain";
            // 
            // stsMain_lblStatus
            // 
            this.stsMain_lblStatus.Name = "stsMain_lblStatus";
            this.stsMain_lblStatus.Size = new System.Drawing.Size(13, 17);
            this.stsMain_lblStatus.Text = "  ";
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(18, 381);
            this.btnOK.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(74, 40);
            this.btnOK.TabIndex = 5;
            this.btnOK.Text = "אשר";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(18, 427);
            this.btnCancel.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(74, 40);
            this.btnCancel.TabIndex = 6;
            this.btnCancel.Text = "בטל";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // tbxKbdLine
            // 
            this.tbxKbdLine.Location = new System.Drawing.Point(98, 380);
            this.tbxKbdLine.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.tbxKbdLine.Multiline = true;
            this.tbxKbdLine.Name = "tbxKbdLine";
            this.tbxKbdLine.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.tbxKbdLine.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.tbxKbdLine.Size = new System.Drawing.Size(641, 88);
            this.tbxKbdLine.TabIndex = 4;
            // 
            // lbxCmds_Pre
            // 
            this.lbxCmds_Pre.Font = new System.Drawing.Font("Microsoft Sans Serif", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(177)));
            this.lbxCmds_Pre.FormattingEnabled = true;
            this.lbxCmds_Pre.ItemHeight = 18;
            this.lbxCmds_Pre.Location = new System.Drawing.Point(253, 48);
            this.lbxCmds_Pre.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.lbxCmds_Pre.Name = "lbxCmds_Pre";
            this.lbxCmds_Pre.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lbxCmds_Pre.Size = new System.Drawing.Size(139, 220);
            this.lbxCmds_Pre.TabIndex = 0;
            this.lbxCmds_Pre.SelectedValueChanged += new System.EventHandler(this.lbxCmds_Pre_SelectedValueChanged);
            this.lbxCmds_Pre.Enter += new System.EventHandler(this.lbxCmds_Pre_Enter);
            this.lbxCmds_Pre.Leave += new System.EventHandler(this.lbxCmds_Pre_Leave);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(272, 32);
            this.label1.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(123, 13);
            this.label1.TabIndex = 13;
            this.label1.Text = "קדם פקודות ומיוחדים:";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(207, 32);
            this.label2.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(45, 13);
            this.label2.TabIndex = 15;
            this.label2.Text = "מקשים:";
            // 
            // lbxCmds_Keys
            // 
            this.lbxCmds_Keys.Font = new System.Drawing.Font("Microsoft Sans Serif", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(177)));
            this.lbxCmds_Keys.FormattingEnabled = true;
            this.lbxCmds_Keys.ItemHeight = 18;
            this.lbxCmds_Keys.Location = new System.Drawing.Point(129, 48);
            this.lbxCmds_Keys.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.lbxCmds_Keys.Name = "lbxCmds_Keys";
            this.lbxCmds_Keys.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lbxCmds_Keys.Size = new System.Drawing.Size(120, 220);
            this.lbxCmds_Keys.TabIndex = 1;
            this.lbxCmds_Keys.SelectedValueChanged += new System.EventHandler(this.lbxCmds_Keys_SelectedValueChanged);
            this.lbxCmds_Keys.Enter += new System.EventHandler(this.lbxCmds_Keys_Enter);
            this.lbxCmds_Keys.Leave += new System.EventHandler(this.lbxCmds_Keys_Leave);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(90, 32);
            this.label3.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(38, 13);
            this.label3.TabIndex = 17;
            this.label3.Text = "שדות:";
            // 
            // lbxCmds_Fields
            // 
            this.lbxCmds_Fields.Font = new System.Drawing.Font("Microsoft Sans Serif", 15F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(177)));
            this.lbxCmds_Fields.FormattingEnabled = true;
            this.lbxCmds_Fields.ItemHeight = 18;
            this.lbxCmds_Fields.Location = new System.Drawing.Point(5, 48);
            this.lbxCmds_Fields.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.lbxCmds_Fields.Name = "lbxCmds_Fields";
            this.lbxCmds_Fields.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lbxCmds_Fields.Size = new System.Drawing.Size(120, 220);
            this.lbxCmds_Fields.TabIndex = 2;
            this.lbxCmds_Fields.SelectedValueChanged += new System.EventHandler(this.lbxCmds_Fields_SelectedValueChanged);
            this.lbxCmds_Fields.Enter += new System.EventHandler(this.lbxCmds_Fields_Enter);
            this.lbxCmds_Fields.Leave += new System.EventHandler(this.lbxCmds_Fields_Leave);
            // 
            // lbxCmds_User
            // 
            this.lbxCmds_User.FormattingEnabled = true;
            this.lbxCmds_User.HorizontalScrollbar = true;
            this.lbxCmds_User.Location = new System.Drawing.Point(5, 19);
            this.lbxCmds_User.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.lbxCmds_User.Name = "lbxCmds_User";
            this.lbxCmds_User.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lbxCmds_User.Size = new System.Drawing.Size(200, 277);
            this.lbxCmds_User.TabIndex = 0;
            // 
            // cbxCmds_Alt
            // 
            this.cbxCmds_Alt.AutoSize = true;
            this.cbxCmds_Alt.Location = new System.Drawing.Point(253, 274);
            this.cbxCmds_Alt.Name = "cbxCmds_Alt";
            this.cbxCmds_Alt.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.cbxCmds_Alt.Size = new System.Drawing.Size(46, 17);
            this.cbxCmds_Alt.TabIndex = 5;
            this.cbxCmds_Alt.Text = "ALT";
            this.cbxCmds_Alt.UseVisualStyleBackColor = true;
            // 
            // cbxCmds_Ctrl
            // 
            this.cbxCmds_Ctrl.AutoSize = true;
            this.cbxCmds_Ctrl.Location = new System.Drawing.Point(129, 273);
            this.cbxCmds_Ctrl.Name = "cbxCmds_Ctrl";
            this.cbxCmds_Ctrl.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.cbxCmds_Ctrl.Size = new System.Drawing.Size(54, 17);
            this.cbxCmds_Ctrl.TabIndex = 4;
            this.cbxCmds_Ctrl.Text = "CTRL";
            this.cbxCmds_Ctrl.UseVisualStyleBackColor = true;
            // 
            // cbxCmds_Shift
            // 
            this.cbxCmds_Shift.AutoSize = true;
            this.cbxCmds_Shift.Location = new System.Drawing.Point(6, 274);
            this.cbxCmds_Shift.Name = "cbxCmds_Shift";
            this.cbxCmds_Shift.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.cbxCmds_Shift.Size = new System.Drawing.Size(57, 17);
            this.cbxCmds_Shift.TabIndex = 3;
            this.cbxCmds_Shift.Text = "SHIFT";
            this.cbxCmds_Shift.UseVisualStyleBackColor = true;
            // 
            // lblCmdParams
            // 
            this.lblCmdParams.Location = new System.Drawing.Point(6, 56);
            this.lblCmdParams.Name = "lblCmdParams";
            this.lblCmdParams.Size = new System.Drawing.Size(110, 20);
            this.lblCmdParams.TabIndex = 4;
            this.lblCmdParams.Text = "שורת טקסט:";
            this.lblCmdParams.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbxCmdParams
            // 
            this.tbxCmdParams.Location = new System.Drawing.Point(6, 281);
            this.tbxCmdParams.Name = "tbxCmdParams";
            this.tbxCmdParams.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.tbxCmdParams.Size = new System.Drawing.Size(110, 20);
            this.tbxCmdParams.TabIndex = 6;
            // 
            // gbxCmdProps2
            // 
            this.gbxCmdProps2.Controls.Add(this.nudCmdParams2);
            this.gbxCmdProps2.Controls.Add(this.lblCmdParams3);
            this.gbxCmdProps2.Controls.Add(this.lblCmdParams2);
            this.gbxCmdProps2.Controls.Add(this.lblCmdParams);
            this.gbxCmdProps2.Controls.Add(this.tbxCmdParams);
            this.gbxCmdProps2.Controls.Add(this.nudCmdParams);
            this.gbxCmdProps2.Controls.Add(this.lbxCmdParams2);
            this.gbxCmdProps2.Controls.Add(this.cmbCmdParams2);
            this.gbxCmdProps2.Controls.Add(this.cmbCmdParams);
            this.gbxCmdProps2.Controls.Add(this.lbxCmdParams);
            this.gbxCmdProps2.Controls.Add(this.clbxCmdParams);
            this.gbxCmdProps2.Location = new System.Drawing.Point(406, 7);
            this.gbxCmdProps2.Name = "gbxCmdProps2";
            this.gbxCmdProps2.Size = new System.Drawing.Size(122, 308);
            this.gbxCmdProps2.TabIndex = 1;
            this.gbxCmdProps2.TabStop = false;
            this.gbxCmdProps2.Text = "מאפייני פקודות";
            // 
            // lblCmdParams3
            // 
            this.lblCmdParams3.Location = new System.Drawing.Point(6, 16);
            this.lblCmdParams3.Name = "lblCmdParams3";
            this.lblCmdParams3.Size = new System.Drawing.Size(110, 20);
            this.lblCmdParams3.TabIndex = 25;
            this.lblCmdParams3.Text = "שורת טקסט:";
            this.lblCmdParams3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblCmdParams2
            // 
            this.lblCmdParams2.Location = new System.Drawing.Point(6, 36);
            this.lblCmdParams2.Name = "lblCmdParams2";
            this.lblCmdParams2.Size = new System.Drawing.Size(110, 20);
            this.lblCmdParams2.TabIndex = 24;
            this.lblCmdParams2.Text = "שורת טקסט:";
            this.lblCmdParams2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // nudCmdParams
            // 
            this.nudCmdParams.Hexadecimal = true;
            this.nudCmdParams.Location = new System.Drawing.Point(6, 79);
            this.nudCmdParams.Name = "nudCmdParams";
            this.nudCmdParams.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.nudCmdParams.Size = new System.Drawing.Size(110, 20);
            this.nudCmdParams.TabIndex = 0;
            // 
            // lbxCmdParams2
            // 
            this.lbxCmdParams2.FormattingEnabled = true;
            this.lbxCmdParams2.Location = new System.Drawing.Point(6, 220);
            this.lbxCmdParams2.Name = "lbxCmdParams2";
            this.lbxCmdParams2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lbxCmdParams2.Size = new System.Drawing.Size(110, 30);
            this.lbxCmdParams2.TabIndex = 5;
            // 
            // cmbCmdParams2
            // 
            this.cmbCmdParams2.FormattingEnabled = true;
            this.cmbCmdParams2.Location = new System.Drawing.Point(6, 157);
            this.cmbCmdParams2.Name = "cmbCmdParams2";
            this.cmbCmdParams2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.cmbCmdParams2.Size = new System.Drawing.Size(110, 21);
            this.cmbCmdParams2.TabIndex = 2;
            // 
            // cmbCmdParams
            // 
            this.cmbCmdParams.FormattingEnabled = true;
            this.cmbCmdParams.Location = new System.Drawing.Point(6, 130);
            this.cmbCmdParams.Name = "cmbCmdParams";
            this.cmbCmdParams.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.cmbCmdParams.Size = new System.Drawing.Size(110, 21);
            this.cmbCmdParams.TabIndex = 1;
            // 
            // lbxCmdParams
            // 
            this.lbxCmdParams.FormattingEnabled = true;
            this.lbxCmdParams.Location = new System.Drawing.Point(6, 184);
            this.lbxCmdParams.Name = "lbxCmdParams";
            this.lbxCmdParams.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lbxCmdParams.Size = new System.Drawing.Size(110, 30);
            this.lbxCmdParams.TabIndex = 4;
            // 
            // clbxCmdParams
            // 
            this.clbxCmdParams.CheckOnClick = true;
            this.clbxCmdParams.FormattingEnabled = true;
            this.clbxCmdParams.Location = new System.Drawing.Point(6, 256);
            this.clbxCmdParams.Name = "clbxCmdParams";
            this.clbxCmdParams.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.clbxCmdParams.Size = new System.Drawing.Size(110, 19);
            this.clbxCmdParams.TabIndex = 3;
            // 
            // btnCmdAdd
            // 
            this.btnCmdAdd.Location = new System.Drawing.Point(6, 14);
            this.btnCmdAdd.Name = "btnCmdAdd";
            this.btnCmdAdd.Size = new System.Drawing.Size(108, 32);
            this.btnCmdAdd.TabIndex = 1;
            this.btnCmdAdd.Text = "הוסף פקודה";
            this.btnCmdAdd.UseVisualStyleBackColor = true;
            this.btnCmdAdd.Click += new System.EventHandler(this.btnCmdAdd_Click);
            // 
            // btnFormClear
            // 
            this.btnFormClear.Location = new System.Drawing.Point(120, 19);
            this.btnFormClear.Name = "btnFormClear";
            this.btnFormClear.Size = new System.Drawing.Size(71, 23);
            this.btnFormClear.TabIndex = 0;
            this.btnFormClear.Text = "נקה טופס";
            this.btnFormClear.UseVisualStyleBackColor = true;
            this.btnFormClear.Click += new System.EventHandler(this.btnFormClear_Click);
            // 
            // gbxCmdsInput
            // 
            this.gbxCmdsInput.Controls.Add(this.cbxCmds_Alt);
            this.gbxCmdsInput.Controls.Add(this.lbxCmds_Fields);
            this.gbxCmdsInput.Controls.Add(this.cbxCmds_Ctrl);
            this.gbxCmdsInput.Controls.Add(this.lbxCmds_Keys);
            this.gbxCmdsInput.Controls.Add(this.cbxCmds_Shift);
            this.gbxCmdsInput.Controls.Add(this.lbxCmds_Pre);
            this.gbxCmdsInput.Controls.Add(this.label1);
            this.gbxCmdsInput.Controls.Add(this.label2);
            this.gbxCmdsInput.Controls.Add(this.label3);
            this.gbxCmdsInput.Location = new System.Drawing.Point(0, 7);
            this.gbxCmdsInput.Name = "gbxCmdsInput";
            this.gbxCmdsInput.Size = new System.Drawing.Size(400, 308);
            this.gbxCmdsInput.TabIndex = 0;
            this.gbxCmdsInput.TabStop = false;
            this.gbxCmdsInput.Text = "מילון פקודות";
            // 
            // gbxCmdsUser
            // 
            this.gbxCmdsUser.Controls.Add(this.lbxCmds_User);
            this.gbxCmdsUser.Location = new System.Drawing.Point(534, 7);
            this.gbxCmdsUser.Name = "gbxCmdsUser";
            this.gbxCmdsUser.Size = new System.Drawing.Size(210, 308);
            this.gbxCmdsUser.TabIndex = 2;
            this.gbxCmdsUser.TabStop = false;
            this.gbxCmdsUser.Text = "פקודות שנבחרו";
            // 
            // gbxCmdsActions
            // 
            this.gbxCmdsActions.Controls.Add(this.btnFormClear);
            this.gbxCmdsActions.Controls.Add(this.btnCmdAdd);
            this.gbxCmdsActions.Location = new System.Drawing.Point(0, 321);
            this.gbxCmdsActions.Name = "gbxCmdsActions";
            this.gbxCmdsActions.Size = new System.Drawing.Size(203, 53);
            this.gbxCmdsActions.TabIndex = 3;
            this.gbxCmdsActions.TabStop = false;
            this.gbxCmdsActions.Text = "פעולות";
            // 
            // nudCmdParams2
            // 
            this.nudCmdParams2.Hexadecimal = true;
            this.nudCmdParams2.Location = new System.Drawing.Point(6, 104);
            this.nudCmdParams2.Name = "nudCmdParams2";
            this.nudCmdParams2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.nudCmdParams2.Size = new System.Drawing.Size(110, 20);
            this.nudCmdParams2.TabIndex = 26;
            // 
            // frmKbdLineGenerator
            // 
            this.AcceptButton = this.btnCmdAdd;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(744, 499);
            this.Controls.Add(this.gbxCmdsActions);
            this.Controls.Add(this.gbxCmdsUser);
            this.Controls.Add(this.gbxCmdsInput);
            this.Controls.Add(this.gbxCmdProps2);
            this.Controls.Add(this.tbxKbdLine);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.stsMain);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(177)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.MinimizeBox = false;
            this.Name = "frmKbdLineGenerator";
            this.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.RightToLeftLayout = true;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "טופס ייצור שורת הקלדה";
            this.Load += new System.EventHandler(this.frmKbdLineGenerator_Load);
            this.stsMain.ResumeLayout(false);
            this.stsMain.PerformLayout();
            this.gbxCmdProps2.ResumeLayout(false);
            this.gbxCmdProps2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudCmdParams)).EndInit();
            this.gbxCmdsInput.ResumeLayout(false);
            this.gbxCmdsInput.PerformLayout();
            this.gbxCmdsUser.ResumeLayout(false);
            this.gbxCmdsActions.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.nudCmdParams2)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
        #endregion

        // -----------------------------------------------------
        // -----------------------------------------------------
        // -----------------------------------------------------
        // Form Members...
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// The status strip holds a label whose text is set only by the designer.
        /// </summary>
        private System.Windows.Forms.StatusStrip stsMain;
        private System.Windows.Forms.ToolStripStatusLabel stsMain_lblStatus;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        /// <summary>
        /// This is the output box: btnCmdAdd_Click rewrites it from the command list, and
        /// btnOK_Click copies it into m_strKbdLine.
        /// </summary>
        private System.Windows.Forms.TextBox tbxKbdLine;
        /// <summary>
        /// The three command lists each have Enter and Leave handlers that gate their
        /// SelectedValueChanged handler.
        /// </summary>
        private System.Windows.Forms.ListBox lbxCmds_Pre;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ListBox lbxCmds_Keys;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ListBox lbxCmds_Fields;
        /// <summary>
        /// This list shows the added CmdUser records and is bound to m_arrCmdUser.
        /// </summary>
        private System.Windows.Forms.ListBox lbxCmds_User;
        /// <summary>
        /// The group box's width sets the width of every parameter control in
        /// CmdParamsGUI_bSetView, and its children are moved and resized there.
        /// </summary>
        private System.Windows.Forms.GroupBox gbxCmdProps2;
        /// <summary>
        /// This button is also the form's AcceptButton, so pressing Enter adds the current command.
        /// </summary>
        private System.Windows.Forms.Button btnCmdAdd;
        /// <summary>
        /// The modifier check boxes are read by btnCmdAdd_Click into bAlt, bCtrl and bShift.
        /// </summary>
        private System.Windows.Forms.CheckBox cbxCmds_Alt;
        private System.Windows.Forms.CheckBox cbxCmds_Ctrl;
        private System.Windows.Forms.CheckBox cbxCmds_Shift;
        /// <summary>
        /// The checked list holds one option per command (Ext-Key or Leading Zeros). CheckOnClick
        /// is set, so a single click toggles it.
        /// </summary>
        private System.Windows.Forms.CheckedListBox clbxCmdParams;
        /// <summary>
        /// This shared combo holds date formats, file-name fields or user fields, depending on the
        /// command.
        /// </summary>
        private System.Windows.Forms.ComboBox cmbCmdParams;
        /// <summary>
        /// This shared list holds arrows, fonts, keypad keys, function keys, press types or
        /// conditions, depending on the command.
        /// </summary>
        private System.Windows.Forms.ListBox lbxCmdParams;
        private System.Windows.Forms.ComboBox cmbCmdParams2;
        /// <summary>
        /// This text box serves the Text, Cmd-L and CIPro commands and is emptied whenever one of
        /// them is selected.
        /// </summary>
        private System.Windows.Forms.TextBox tbxCmdParams;
        private System.Windows.Forms.ListBox lbxCmdParams2;
        private System.Windows.Forms.Label lblCmdParams;
        /// <summary>
        /// The designer starts this box in hex; CmdParamsGUI_bSetData sets Hexadecimal for every
        /// command that shows it.
        /// </summary>
        private System.Windows.Forms.NumericUpDown nudCmdParams;
        /// <summary>
        /// The second numeric box is used only for CIPro's account-number length.
        /// </summary>
        private System.Windows.Forms.NumericUpDown nudCmdParams2;
        private System.Windows.Forms.Button btnFormClear;
        private System.Windows.Forms.Label lblCmdParams3;
        /// <summary>
        /// The second and third labels caption later rows, such as the condition list or the CIPro
        /// text.
        /// </summary>
        private System.Windows.Forms.Label lblCmdParams2;
        private System.Windows.Forms.GroupBox gbxCmdsInput;
        private System.Windows.Forms.GroupBox gbxCmdsUser;
        private System.Windows.Forms.GroupBox gbxCmdsActions;
        // ---------------------
    }
}
