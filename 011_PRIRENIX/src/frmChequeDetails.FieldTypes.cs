/*
 * Holds the types, limits and static state that the other parts of frmChequeDetails share.
 * OptFieldTyp describes one optional field as three flags plus label, text and item text, and four
 * static instances hold the settings of the four optional fields. The enums name the entry fields,
 * the displayed images and the two field display modes, while the constants give minimum and
 * maximum sizes per field and the background colors for good and bad input. Every variable is
 * static, so its value is shared by all instances of the form and outlives any one of them within
 * the process. KbdCmdTyp, outside the form class, bundles the parts of one keyboard command.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace PRIRENIX
{
	// --------------------------------
	//  >> Dlg_ChequeDetails_Functions
	// --------------------------------
	public partial class frmChequeDetails : Form
	{
		/// <summary>
		/// OptFieldTyp is a value type, so copying one of m_eOptField1 to m_eOptField4 copies its
		/// flags and strings, and changes to the copy do not reach the static field.
		/// </summary>
		public struct OptFieldTyp
		{
			public bool   bEn;
			public bool   bReadOnly;
			public bool   bMandatory;
			public string strLabel;
			public string strText;
			public string strTextItems;

			/// <summary>
			/// The argument is not read. Calling this constructor gives every flag false and every
			/// string empty, whereas default(OptFieldTyp) would leave the strings null.
			/// </summary>
			public OptFieldTyp(int i)
			{
				bEn        = false;
				bReadOnly  = false;
				bMandatory = false;
				strLabel   = "";
				strText    = "";
				strTextItems    = "";
			}

			/// <summary>
			/// Builds a one-line summary. For example, enabled, read-only, non-mandatory with label
			/// A gives (Total-ON, Rd, Non-Mandatory, Label="A", Text="", TextItems="").
			/// </summary>
			public override string ToString()
			{
				try
				{
					return (
							"("                 +
							"Total-"            + (bEn        ? "ON" : "OFF") + ", " +
							(bReadOnly ? "Rd" : "RW") + ", " +
							(bMandatory ? "" : "Non-") + "Mandatory, " +
							"Label=\""          + strLabel       + "\", " +
							"Text=\""           + strText        + "\", "+
							"TextItems=\""      + strTextItems    + "\""  +
							")"
					);
				}
				catch
				{
					// Returned if building the string throws, so callers still get a non-null
					// string.
					return ("Fatal_Error...");
				}
			}
		}

		/// <summary>
		/// None is -1, so the named fields count up from Amount at 0, which puts Option1 through
		/// Option4 at 7 to 10.
		/// </summary>
		private enum FieldTypes
		{
			None = -1,
			Amount,
			Date,
			ChequeNo,
			BankNo,
			BranchNo,
			OprCode,
			AccountNo,
			Option1,
			Option2,
			Option3,
			Option4,
		}

		/// <summary>
		/// Same pattern: None is -1, and Fimg0 through Mimg take the values 0 to 4.
		/// </summary>
		private enum DispImgTypes
		{
			None = -1,
			Fimg0,
			Fimg1,
			Rimg0,
			Rimg1,
			Mimg,
		}

		public enum DlgOprMode_FieldDispTypes
		{
			Full,
			Partial,
		}

		// --------------------
		//	PRIVATE CONSTANTS
		// --------------------
		private static readonly Point   c_ImgScroll_sStartPos            = new Point(1000, 10);
		private static readonly int     c_ChequeDetails_Amount_iMinSize  = 1;
		private static readonly int     c_ChequeDetails_Amount_iMaxSize  = 15;
		/// <summary>
		/// Bank number, branch number and operation code have equal minimum and maximum sizes (2, 3
		/// and 2), so each admits a single length.
		/// </summary>
		private static readonly int     c_ChequeDetails_BankNo_iMinSize  = 2;
		private static readonly int     c_ChequeDetails_BankNo_iMaxSize  = 2;

        private static readonly int     c_ChequeDetails_BranchNo_iMinSize = 3;
		private static readonly int     c_ChequeDetails_BranchNo_iMaxSize = 3;

        private static readonly int     c_ChequeDetails_OprCode_iMinSize = 2;
		private static readonly int     c_ChequeDetails_OprCode_iMaxSize = 2;
		
        private static readonly int     c_ChequeDetails_AccountNo_iMinSize = 1;                                      
		private static readonly int     c_ChequeDetails_AccountNo_iMaxSize = 20;

        private static readonly int     c_ChequeDetails_ChequeNo_iMinSize = 1;
		private static readonly int     c_ChequeDetails_ChequeNo_iMaxSize = 20;

        private static readonly int     c_ChequeDetails_OptField_iMinSize = 1;
		private static readonly int     c_ChequeDetails_OptField_iMaxSize = 256;            
		
        private static readonly Color   c_FieldBkColor_OK                = SystemColors.Window;
		private static readonly Color   c_FieldBkColor_Error             = Color.LightSalmon;


		// ------------
		//	VARIABLES
		// ------------
        private static string                           m_strBankNo               = "";
		private static string                           m_strBranch               = "";
        private static string                           m_strActionCode           = "";
		private static string                           m_strAccount              = "";
		private static string                           m_strChequeNo             = "";
		private static string                           m_strAmount               = "";

		private static bool                             m_bPaymentDateInitBlank   = false;
		/// <summary>
		/// Set when the class's static fields are initialized, so it holds that moment's time
		/// rather than the time each form opens.
		/// </summary>
		private static DateTime                         m_dtmPaymentDate          = DateTime.Now;

		private static string                           m_strDBIdNum              = "";
		/// <summary>
		/// default gives the enum value 0.
		/// </summary>
		private static DalriNia.FileConfig.DocCheckEnTypes
                                                        m_eDocCheck               = default(DalriNia.FileConfig.DocCheckEnTypes);

		/// <summary>
		/// Each instance starts disabled, writable and non-mandatory, with empty strings, through
		/// the int constructor.
		/// </summary>
		private static           OptFieldTyp            m_eOptField1               = new OptFieldTyp(0);
		private static           OptFieldTyp            m_eOptField2               = new OptFieldTyp(0);
		private static           OptFieldTyp            m_eOptField3               = new OptFieldTyp(0);
		private static           OptFieldTyp            m_eOptField4               = new OptFieldTyp(0);

		private static           DlgOprMode_FieldDispTypes   
                                                        m_DlgOprMode_eFieldsDispTyp = DlgOprMode_FieldDispTypes.Full;
		private static           bool                   m_DlgOprMode_bFieldsEditEn = true;
		private static           bool                   m_DlgOprMode_PreMsgBox_bEn = false;
		private static           MessageBoxButtons      m_DlgOprMode_PreMsgBox_eButtons = MessageBoxButtons.OK;
		private static           string                 m_DlgOprMode_PreMsgBox_strCaption = "";
		private static           string                 m_DlgOprMode_PreMsgBox_strText    = "";
		private static           int                    m_DlgOprMode_iFormTopMostMethode = 1;

		private static Utils.Web.WebUtils.TransSafety
                                                        m_DlgStatus_eLastAccountLimitedTestResult = Utils.Web.WebUtils.TransSafety.NYet;

		private static bool                             m_CMFillChequeCmd_bActivate = false;
			
		/// <summary>
		/// Two seconds expressed in milliseconds.
		/// </summary>
		private static int                              m_IsAccountOK_iTimeoutMs = (int) (2 * 1000);
								
		private static bool                             m_FRimgs_bSwapped                       = false;
		private static bool                             m_FRimgs_bIsFullSizeSnippet             = false;
	}

	internal struct KbdCmdTyp
	{
		public bool          bValid;
		public KbdCmdTiming  eTiming;
		public Keys          eKey;
		public char          cKey;
		public int           iShift;
		public int           iCtrl;
		public int           iAlt;

		/// <summary>
		/// The argument is not read. A new command starts with bValid false, KeyUp timing,
		/// Keys.Capital, a space character, and -1 in each of the three modifier fields.
		/// </summary>
		public KbdCmdTyp(int i)
		{
			bValid     = false;
			eTiming    = KbdCmdTiming.KeyUp;
			eKey       = Keys.Capital;
			cKey       = ' ';
			iShift     = -1;
			iCtrl      = -1;
			iAlt       = -1;
		}
	}
}
