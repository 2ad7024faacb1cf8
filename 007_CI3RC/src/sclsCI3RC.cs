/*
 * Loads licence data from a remote server or a local file, turns the raw JSON fields into flags
 * kept in shared static state, and sends the application's config XML to the server.
 * RC_GSLicense_eLoad resets the state with InitVars_RC, builds the request through
 * sclsCI3RC_WebUtils, downloads the answer and hands it to RC_GSLicense_eLoadFromString. That
 * method parses the JSON into RC_GSLicense_InfoRaw, converts it with toRC_GSLicense_Info, and
 * stores both structs under m_lock_objGenAccess. The conversion can open a user-details dialog and
 * POST the answers before it calls ZalleRoAPI.initApi. Every step reports an RCTransResult, whose
 * numeric bands (OK/NYet, warnings, errors) decide whether later steps run, and mergeRCTransResult
 * combines them. RC_GSAppInfo_eSend follows the same build, send, parse and convert chain for the
 * config-XML upload.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Threading;
using System.Diagnostics;
using System.Net;
using System.IO;

using CI3RC.Utils.Web;
using CI3RC.Utils.CompInfo;
using CI3RC.Utils.DebugViewer;
using System.Reflection;
using ZalleRo;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using NLog;
using sclsCI3RC_DebugView = CI3RC.Utils.DebugViewer.DebugView;


namespace CI3RC
{
	//----------------------------------------------------------------------
	//------------  "sclsCI3RC" Managed-DLL - Static Class Defn. -----------
	//----------------------------------------------------------------------
	public static class sclsCI3RC
	{
#region " Local enums..."
		//----------------------------
		//-------- Operation Modes
		//----------------------------
		public enum DLLOprModes : uint
		{
			/// <summary>
			/// InitVars puts the mode back to Regular; the eDLLOprMode property is the only place
			/// that changes it.
			/// </summary>
			Regular		  = 0,		// do Regular work...
			Simulation	  = 1,		// simulated answers for calling application....
		}

		//-------------------------------------
		//------------ RC-Trans-Results
		//-------------------------------------
		public enum RCTransResult : int
		{
			/// <summary>
			/// NYet is the starting value of every result variable. Each load and send routine
			/// turns any value below Wrn_Start (OK or NYet) into OK when it finishes.
			/// </summary>
			OK								= 0,

			NYet							= 1,

			/// <summary>
			/// Warnings run from 4096 to 4098 and errors from 8192 to 8208. The code tests these
			/// bands numerically (for example "eRC &lt; Err_Start" means no error so far), so a new
			/// code must sit inside its band, and Wrn_End or Err_End must move to cover it.
			/// </summary>
			Wrn_Start						= 4096,
			Wrn_General						= Wrn_Start + 1,
			Wrn_DefaultValsUsed				= Wrn_Start + 2,
			/// <summary>
			/// Wrn_End has the same value as Wrn_DefaultValsUsed (4098), so the "&lt;= Wrn_End"
			/// tests include that code.
			/// </summary>
			Wrn_End							= Wrn_DefaultValsUsed,

			/// <summary>
			/// Err_Start itself (8192) already counts as an error in every "&gt;= Err_Start" test.
			/// </summary>
			Err_Start						= 8192,
			Err_General						= Err_Start + 1,
			Err_Params						= Err_Start + 2,
			Err_Params_FileCfg				= Err_Start + 3,
			Err_Params_FileCfg_Missing		= Err_Start + 4,
			Err_Params_FileCfg_Empty		= Err_Start + 5,
			Err_Timeout						= Err_Start + 6,
			Err_FunctionFailure				= Err_Start + 7,

			/// <summary>
			/// These codes are set when a built URI or request body is blank, when an answer is
			/// empty, when a file read throws (AnswerMismatch), when a send reply is not "success"
			/// (StatusFailure), and when a reply has no status at all (ServerAccess).
			/// </summary>
			Err_WEB_UriMismatch				= Err_Start + 8,
			Err_WEB_UriMismatch_Content		= Err_Start + 9,
			Err_WEB_AnswerEmpty				= Err_Start + 10,
			Err_WEB_AnswerMismatch			= Err_Start + 11,
			Err_WEB_StatusFailure			= Err_Start + 12,
			Err_WEB_ServerAccess			= Err_Start + 13,
			Err_WEB_FunctionFailure			= Err_Start + 14,

			Err_XML_Structure				= Err_Start + 15,

			Err_JSON_Structure				= Err_Start + 16,

			/// <summary>
			/// Err_End is Err_JSON_Structure (8208), the top of the error band used by the
			/// log-level checks.
			/// </summary>
			Err_End							= Err_JSON_Structure
		}
#endregion

#region " Local structures..."
		//--------------------------------------------------------
		//----------------- OBVIDEX License Structures ---------------
		//--------------------------------------------------------
		public struct RC_GSLicense_ReqProps
		{
			/// <summary>
			/// The version string has the form "V", a two-digit major, "p", then a four-digit
			/// minor, as built by strGetVersion_App. "V00p0000" is the fallback.
			/// </summary>
			public string strVersion_App;
			public string strSerialNo_Computer;
			public string strSerialNo_Device;

			/// <summary>
			/// The int argument is ignored. Calling new X(0) gives empty strings, whereas
			/// default(X) would leave the string fields null.
			/// </summary>
			public RC_GSLicense_ReqProps( int x ) 
			{ 	
				strVersion_App = "V00p0000";
				strSerialNo_Computer = "";
				strSerialNo_Device = "";
			}
			
			/// <summary>
			/// The try/catch makes the log text builder return a message instead of throwing.
			/// </summary>
			public override string ToString()
			{
				try
				{	return
					(	"VerApp=\"" + strVersion_App +
						"\", SNCmp=\"" + strSerialNo_Computer +
						"\", SNDev=\"" + strSerialNo_Device +
						"\"." );
				}
				catch ( System.Exception e )
				{ 	return ( "Struct RCReq ToString() Fatal Error..." + e.Message ); }
			}
		}

		/// <summary>
		/// Raw licence fields, filled from the server or file JSON by
		/// sclsCI3RC_WebUtils.JSON_bGetObject in RC_GSLicense_eLoadFromString.
		/// </summary>
		public struct RC_GSLicense_InfoRaw
		{
			public string id;
			public string hw_serial_number;
			public string sw_serial_number;
			public string expiration_date;
			public int authorized;
			public int support;
			public int updates;
			public string ip;
			public int outdated;
			public string version;
			public int days;
			public int allbanks;
			public string banks;
			public string promolink;
			public int tracking;
			public int dandb;
			public string email;
			public string phone;
			public string vat;
			public string client_name;

			/// <summary>
			/// Several ints start at -10. toRC_GSLicense_Info tests authorized and allbanks with
			/// "&gt; 0", so a field still holding -10 counts as not authorized and not all banks.
			/// </summary>
			public RC_GSLicense_InfoRaw( int x ) 
			{ 	
				id									= "";
				hw_serial_number					= "";
				sw_serial_number					= "";
				expiration_date						= "";
				authorized							= -10;
				support								= 0;
				updates								= -10;
				ip									= "";
				outdated							= -10;
				version								= "";
				days								= -10;
				allbanks							= -10;
				banks								= "";
				promolink							= "";
				tracking							= 0;
				dandb								= 0;
				email								= String.Empty;
				phone								= String.Empty;
				vat									= String.Empty;
				client_name							= String.Empty;
			}
			
			/// <summary>
			/// Builds a single log line with every raw field. Any exception becomes an error text
			/// instead of propagating into the caller's logging.
			/// </summary>
			public override string ToString()
			{
				try
				{	return
					(
					 	"ID=\"" + id +
					 	"\", SNHW=\"" + hw_serial_number +
					 	"\", SNSW=\"" + sw_serial_number +
						"\", Exp=\"" + expiration_date +
						"\", Auth=\"" + authorized.ToString() +
						string.Format( ", \"Support\" ={0}", support ) +
						"\", Updt=\"" + updates.ToString() +
						"\", IP=\"" + ip +
						"\", OutDt=\"" + outdated.ToString() +
						"\", Ver=\"" + version +
						"\", Days=\"" + days.ToString() +
						"\", ALBnks=\"" + allbanks.ToString() +
						"\", Bnks=\"" + banks + "\"." +
						"\", Promolink=\"" + promolink +
						"\", Tracking=\"" + tracking +
						"\", Dandb=\"" + dandb +
						"\", email=\"" + email +
						"\", phone=\"" + phone +
						"\", vat=\"" + vat +
						"\", name=\"" + client_name );
				}
				catch ( System.Exception e )
				{ 	return ( "Struct LcnsRaw ToString() Fatal Error..." + e.Message ); }
			}
		}

		/// <summary>
		/// Converted licence view made by toRC_GSLicense_Info. It is kept in m_RC_GSLicence_sInfo,
		/// and RC_GSLicense_eLoad returns its promolink and bAppUpdateEn.
		/// </summary>
		public struct RC_GSLicense_Info
		{
			public bool bGSLinkValid;
			public string strVersion_App;
			public string strSerialNo_Computer;
			public string strSerialNo_Device;
			public bool bTotalEn;
			public bool bAppUpdateEn;
			public int iAccountCheckDays;
			public string strPermittedBanks;
			public string promolink;
			public int tracking;
			public int dandb;
			public string email;
			public string phone;
			public string vat;
			public string client_name;

			/// <summary>
			/// Defaults leave both feature flags on and strPermittedBanks at "-1", the same value
			/// the conversion uses for allbanks &gt; 0. bGSLinkValid stays false until a conversion
			/// succeeds.
			/// </summary>
			public RC_GSLicense_Info( int x ) 
			{
				bGSLinkValid			= false;
				strVersion_App			= "";
				strSerialNo_Computer	= "";
				strSerialNo_Device		= "";
				bTotalEn				= true;
				bAppUpdateEn			= true;
				iAccountCheckDays		= 0;
				strPermittedBanks		= "-1";
				promolink 				= "";
				tracking 				= 0;
				dandb 					= 0;
				email					= string.Empty;
				phone					= string.Empty;
				vat					    = string.Empty;
				client_name			    = string.Empty;
			}
			
			/// <summary>
			/// Log text only. The try/catch keeps a failing concatenation from escaping into the
			/// caller.
			/// </summary>
			public override string ToString()
			{
				try {
					return
						(
							"GSLink=\"" + bGSLinkValid.ToString() +
							"\", VerApp=\"" + strVersion_App +
							"\", SNSW=\"" + strSerialNo_Computer +
							"\", SNDev=\"" + strSerialNo_Device +
							"\", TotalEn=\"" + bTotalEn.ToString() +
							"\", UpdtEn=\"" + bAppUpdateEn.ToString() +
							"\", Days=\"" + iAccountCheckDays.ToString() +
							"\", PrmtBanks=\"" + strPermittedBanks + "\"." +
							"\", Promolink=\"" + promolink +
							"\", Tracking=\"" + tracking +
							"\", D&BTracking=\"" + dandb +
							"\", email=\"" + email +
							"\", phone=\"" + phone +
							"\", vat=\"" + vat +
							"\", name=\"" + client_name
						);
				}
				catch (System.Exception e) { 	
					return ("Struct Lcns ToString() Fatal Error..." + e.Message); }
			}
		}
        //==================================
        //==== CI3-AppInfo sending SECTION
        //==================================
        //--------------
        //-- REQ-Struct
        //--------------
        public struct RC_CI3AppInfo_Send_ReqProps
        {
            /// <summary>
            /// Request data for RC_GSAppInfo_eSend. AppInfo_CfgXML_strContent is the XML body sent
            /// to the server, and the serials go into the URI.
            /// </summary>
            public string strSerialNo_Computer;
            public string strSerialNo_Device;
            public string AppInfo_CfgXML_strContent;

            public RC_CI3AppInfo_Send_ReqProps( int x ) 
			{ 	
				strSerialNo_Computer				= "";
				strSerialNo_Device					= "";
                AppInfo_CfgXML_strContent			= "";
			}
			
			/// <summary>
			/// Logs only the XML length, not its content, so log lines stay short for large
			/// configs.
			/// </summary>
			public override string ToString()
			{
				try
				{	return
					(
						"SNCmp=\"" + strSerialNo_Computer +
						"\", SNDev=\"" + strSerialNo_Device +
                        "\", CfgXML(Len)=" + ((!String.IsNullOrEmpty(AppInfo_CfgXML_strContent)) ? AppInfo_CfgXML_strContent.Length.ToString() : "0") +
                        "." 
					);
				}
				catch ( System.Exception e )
                { 	return ( "Struct \"RC_CI3AppInfo_Send_ReqProps\" ToString() Fatal Error..." + e.Message ); }
			}
		}

        /// <summary>
        /// Carries the same three fields as RC_CI3AppInfo_Send_ReqProps, with the same empty
        /// defaults.
        /// </summary>
        public struct RC_CI3AppInfo_Send_ReqRaw
        {
            public string strSerialNo_Computer;
            public string strSerialNo_Device;
            public string AppInfo_CfgXML_strContent;

            public RC_CI3AppInfo_Send_ReqRaw( int x ) 
			{ 	
				strSerialNo_Computer				= "";
				strSerialNo_Device					= "";
                AppInfo_CfgXML_strContent			= "";
			}

            public override string ToString()
			{
				try
				{	return
					(	"SNSW=\"" + strSerialNo_Computer +
						"\", SNDev=\"" + strSerialNo_Device +
                        "\", CfgXML(Len)=" + ((!String.IsNullOrEmpty(AppInfo_CfgXML_strContent)) ? AppInfo_CfgXML_strContent.Length.ToString() : "0") +
                        "."
					);
				}
				catch ( System.Exception e )
                { 	return ( "Struct \"RC_CI3AppInfo_Send_ReqRaw\" ToString() Fatal Error..." + e.Message ); }
			}



        }
        //-------------------------------------
		//---------------- ANSWER-Struct
		//-------------------------------------
		public struct RC_CI3AppInfo_Send_AnswerRaw
		{
            /// <summary>
            /// JSON reply of the AppInfo send, filled by JSON_bGetObject in RC_GSAppInfo_eSend.
            /// Only status decides the outcome in toRC_CI3AppInfo_Send_Answer; message is copied
            /// into strStatusDesc.
            /// </summary>
            public string sw;
            public string hw;
            public string status;
            public string message;

            public RC_CI3AppInfo_Send_AnswerRaw( int x ) 
			{ 	
                sw					                = "";
                hw					                = "";
                status					            = "";
                message					            = "";
			}
			
			public override string ToString()
			{
				try
				{	return
					(	"SNComp=\"" + sw +
						"\", SNDev=\"" + hw +
						"\", Stat=\"" + status +
						"\", Msg=\"" + message +
					 	"\"." );
				}
				catch ( System.Exception e )
                { 	return ( "Struct \"RC_CI3AppInfo_Send_AnswerRaw\" ToString() Fatal Error..." + e.Message ); }
			}
		}

        /// <summary>
        /// Converted send reply. bGSLinkValid is true whenever the status is non-blank, and bResOK
        /// is true only for a status of "success" (case-insensitive, trimmed).
        /// </summary>
        public struct RC_CI3AppInfo_Send_Answer
        {
            public bool bGSLinkValid;
            public string strSerialNo_Computer;
            public string strSerialNo_Device;
            public string strStatus;
            public string strStatusDesc;
            public bool bResOK;

            public RC_CI3AppInfo_Send_Answer( int x ) 
			{ 	
                bGSLinkValid				        = false;
                strSerialNo_Computer		        = "";
                strSerialNo_Device			        = "";
                strStatus					        = "";
                strStatusDesc				        = "";
                bResOK							    = false;
			}
			
			public override string ToString()
			{
				try
				{	return
                    (	"GSLink=\"" + bGSLinkValid.ToString() +
						"\", SNSW=\"" + strSerialNo_Computer +
						"\", SNDev=\"" + strSerialNo_Device +
						"\", Stat=\"" + strStatus +
						"\", StatDesc=\"" + strStatusDesc +
                        "\", Res " + (bResOK ? "OK." : "Failure...")
					);
				}
				catch ( System.Exception e )
                { 	return ( "Struct \"RC_CI3AppInfo_Send_Answer\" ToString() Fatal Error..." + e.Message ); }
			}
        }
        #endregion
        //----------------------------------------------------------------------
        //-------- "sclsCI3RC Managed-DLL" STATIC class Variable Defs. ---------
        //----------------------------------------------------------------------
        #region " Static class Members Definition..."

        private const string c_ModuleName = "sclsCI3RC";

        /// <summary>
        /// Lock that guards writes to the shared settings and licence structs. InitVars takes this
        /// lock first and sclsCI3RC_WebUtils.m_lock_objGenAccess inside it, so any code holding
        /// both must take them in the same order to avoid deadlock.
        /// </summary>
        public static readonly Object m_lock_objGenAccess = new Object ();

		/// <summary>
		/// Read and written through eDLLOprMode without the lock; InitVars resets it under the
		/// lock.
		/// </summary>
		private static DLLOprModes m_eDLLOprMode				= DLLOprModes.Regular;
		/// <summary>
		/// Stays empty until strSetModuleVersion runs, which InitVars does. It holds the form "V"
		/// plus the full four-part version.
		/// </summary>
		private static string m_strDLLVersion					= "";

		/// <summary>
		/// InitVars copies the helper's base URI here. The WebUtilsProps_RC_strURIBase property
		/// does not use this field; it reads and writes sclsCI3RC_WebUtils.RC_strURIBase directly.
		/// </summary>
		private static string m_WebUtilsProps_RC_strURIBase;
		/// <summary>
		/// Both send routines cast this to int when passing it to WEB_eLoadPage. The default is 3 *
		/// 1000 = 3000 ms.
		/// </summary>
		private static uint m_WebUtilsProps_RC_dwTimeoutMs		= c_WebUtils_RC_dwTimeoutMs_default;
		private const uint c_WebUtils_RC_dwTimeoutMs_default	= 3 * 1000;			// default of 3 seconds
		/// <summary>
		/// Number of load attempts passed to WEB_eLoadPage on each request. The default is 2.
		/// </summary>
		private static int m_WebUtilsProps_RC_iNofLoadAttempts	= c_WebUtils_RC_iNofLoadAttempts_default;
		private const int c_WebUtils_RC_iNofLoadAttempts_default= 2;		// default of "Double-Shot"...

		/// <summary>
		/// These three structs form the shared licence state. InitVars_RC and RC_GSLicense_eLoad
		/// replace all of them, while RC_GSLicense_eLoadFromString replaces the raw and converted
		/// pair only when parsing succeeds.
		/// </summary>
		private static RC_GSLicense_ReqProps m_RC_GSLicence_sReqProps			= new RC_GSLicense_ReqProps( 0 );
		private static RC_GSLicense_InfoRaw m_RC_GSLicence_sInfoRaw 			= new RC_GSLicense_InfoRaw( 0 );
		private static RC_GSLicense_Info m_RC_GSLicence_sInfo					= new RC_GSLicense_Info( 0 );
        #endregion

        #region " Static class Properties Definition..."

        /// <summary>
        /// No lock is taken here. InitVars overwrites the value with Regular.
        /// </summary>
        public static DLLOprModes eDLLOprMode
		{
			get { return m_eDLLOprMode; }
			set { m_eDLLOprMode = value; }
		}

		/// <summary>
		/// Read-only to callers; the value comes from strSetModuleVersion.
		/// </summary>
		public static string strDLLVersion
		{
			get { return m_strDLLVersion; }
		}

		//--------------------------------------------------------
		//------- WebUtilProps(RC-Specific) CLASS-WIDE Props -----
		//--------------------------------------------------------
		public static string WebUtilsProps_RC_strURIBase
		{
			// Reads the base URI under the helper's lock, because the value lives in
			// sclsCI3RC_WebUtils. runUserDataUpdatePOST builds its URL from this getter.
			get
			{
				string strURIBase;

				lock ( 	sclsCI3RC_WebUtils.m_lock_objGenAccess )
				{
					strURIBase	= sclsCI3RC_WebUtils.RC_strURIBase;
				}
				return ( strURIBase );
			}
			// Writes straight into the helper, so the next built request URI uses the new base
			// without InitVars being called again.
			set 
			{
				lock ( 	sclsCI3RC_WebUtils.m_lock_objGenAccess )
				{
					sclsCI3RC_WebUtils.RC_strURIBase = value;
				}
			}
		}


		/// <summary>
		/// RC_GSLicense_eLoad and RC_GSAppInfo_eSend read this on every call, so a change applies
		/// to the next request.
		/// </summary>
		public static uint WebUtilsProps_RC_dwTimeoutMs
		{
			get { return m_WebUtilsProps_RC_dwTimeoutMs; }
			set { m_WebUtilsProps_RC_dwTimeoutMs = value; }
		}

		/// <summary>
		/// The attempt count given to WEB_eLoadPage; InitVars resets it to 2.
		/// </summary>
		public static int WebUtilsProps_RC_iNofLoadAttempts
		{
			get { return m_WebUtilsProps_RC_iNofLoadAttempts; }
			set { m_WebUtilsProps_RC_iNofLoadAttempts = value; }
		}


		//-------------------------------
		//------ OBVIDEX-License PROPS(s)
		//-------------------------------
		public static RC_GSLicense_ReqProps RC_GSLicence_sReqProps
		{
			// Returns a copy of the struct, so changing the result does not touch the stored
			// value.
			get { return m_RC_GSLicence_sReqProps; }
		}

		public static RC_GSLicense_InfoRaw RC_GSLicence_sInfoRaw
		{
			// Also a copy. It holds the last raw licence that parsed successfully, or constructor
			// defaults after a reset.
			get { return m_RC_GSLicence_sInfoRaw; }
		}

		public static RC_GSLicense_Info RC_GSLicence_sInfo
		{
			// Also a copy, holding the last converted licence. Its bGSLinkValid is false after
			// InitVars_RC, or when the conversion fell into its catch.
			get { return m_RC_GSLicence_sInfo; }
		}


#endregion

#region " Static class Public Members Implementation..."
	/// <summary>
	/// Resets the helpers, the web settings and the licence state in that order. Exceptions are
	/// logged and swallowed, so a failed init leaves whatever fields were already set.
	/// </summary>
	public static void InitVars ()
	{
	  try
	  {	string strLog = "Start.";
		sclsCI3RC_DebugView.Write( sclsCI3RC_DebugView.MsgTypes.InfoEx,
									sclsCI3RC_DebugView.MsgSubTypes.Call,
									c_ModuleName, "InitVars", strLog );

		// Initialize member-Variables...
		sclsCI3RC_CompInfo.InitVars ();
		// The helpers are initialised before the locked block, so the base URI copied below is the
		// helper's freshly reset value.
		sclsCI3RC_WebUtils.InitVars ();

		lock ( m_lock_objGenAccess )
		{
			m_eDLLOprMode							= DLLOprModes.Regular;
			m_WebUtilsProps_RC_dwTimeoutMs			= c_WebUtils_RC_dwTimeoutMs_default;
			m_WebUtilsProps_RC_iNofLoadAttempts		= c_WebUtils_RC_iNofLoadAttempts_default;

			// The nested lock follows the fixed order: this class's lock first, then the helper
			// lock.
			lock ( 	sclsCI3RC_WebUtils.m_lock_objGenAccess )
			{
				m_WebUtilsProps_RC_strURIBase		= sclsCI3RC_WebUtils.RC_strURIBase;
			}
		}

		// Finalize...
        strSetModuleVersion();

		// Called after strSetModuleVersion. It puts every licence struct back to defaults and
		// fills in the host application's version.
		InitVars_RC ();

		strLog					= "End.";
		sclsCI3RC_DebugView.Write( sclsCI3RC_DebugView.MsgTypes.Info,
									sclsCI3RC_DebugView.MsgSubTypes.Call,
									c_ModuleName, "InitVars", strLog );
	  }
	  catch ( System.Exception e )
	  {
		string strLogEx				= "Fatal Error..." + e.Message;
		sclsCI3RC_DebugView.Write( sclsCI3RC_DebugView.MsgTypes.Error,
									  sclsCI3RC_DebugView.MsgSubTypes.Call,
									  c_ModuleName, "InitVars", strLogEx );
	  }
    }

	/// <summary>
	/// Sets the request, raw and converted licence structs back to constructor defaults under the
	/// lock. It then stores the entry assembly's version as strVersion_App, falling back to
	/// "V00p0000" when that version is blank.
	/// </summary>
	private static void InitVars_RC ()
	{
	  try
	  {	string strLog = "Start.";
		sclsCI3RC_DebugView.Write( sclsCI3RC_DebugView.MsgTypes.InfoEx,
									sclsCI3RC_DebugView.MsgSubTypes.Call,
									c_ModuleName, "InitVars_RC", strLog );

		// Initialize member-Variables in Locked-Mode...
		string strLcns;

		lock ( m_lock_objGenAccess )
		{
			m_RC_GSLicence_sReqProps			= new RC_GSLicense_ReqProps( 0 );
			m_RC_GSLicence_sInfoRaw 			= new RC_GSLicense_InfoRaw( 0 );
			m_RC_GSLicence_sInfo				= new RC_GSLicense_Info( 0 );

			m_RC_GSLicence_sReqProps.strVersion_App				= "V00p0000";
			m_RC_GSLicence_sReqProps.strSerialNo_Computer		= "";
			m_RC_GSLicence_sReqProps.strSerialNo_Device			= "";

			m_RC_GSLicence_sInfo.bAppUpdateEn					= true;
			m_RC_GSLicence_sInfo.bTotalEn						= true;
			m_RC_GSLicence_sInfo.iAccountCheckDays				= 0;
            m_RC_GSLicence_sInfo.bGSLinkValid                   = false;
			m_RC_GSLicence_sInfo.strPermittedBanks				= "-1";
		}

		// Update SoftwareVersion_String from assembly
		strLcns								= strGetVersion_App ();
		// strGetVersion_App runs outside the lock because it does reflection and logging. Only the
		// store happens under the lock, and a blank result becomes "V00p0000".
		lock ( m_lock_objGenAccess )
		{
			m_RC_GSLicence_sReqProps.strVersion_App	= (String.IsNullOrWhiteSpace( strLcns ))? "V00p0000" : strLcns.Trim ();
		}

		// Finalize...
		strLog					= "End.";
		sclsCI3RC_DebugView.Write( sclsCI3RC_DebugView.MsgTypes.Info,
									sclsCI3RC_DebugView.MsgSubTypes.Call,
									c_ModuleName, "InitVars_RC", strLog );
	  }
	  catch ( System.Exception e )
	  {
		string strLogEx				= "Fatal Error..." + e.Message;
		sclsCI3RC_DebugView.Write( sclsCI3RC_DebugView.MsgTypes.Error,
									  sclsCI3RC_DebugView.MsgSubTypes.Call,
									  c_ModuleName, "InitVars_RC", strLogEx );
	  }
    }

        public static string strSetModuleVersion ()
        {
            try
            {
                System.Version Vers = new System.Version();
                string strFileVersion = "V???";

                try
                {
                    // GetExecutingAssembly names the assembly holding this code. strGetVersion_App
                    // uses GetEntryAssembly instead, so the two versions can differ.
                    Vers = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;
                    strFileVersion = "V" + Vers.ToString();
                }
                catch
                {
                }
                                        
                // m_strDLLVersion is written under the lock even though the strDLLVersion getter
                // reads it without one.
                lock (m_lock_objGenAccess)
                {
                    m_strDLLVersion = strFileVersion;
                }

                return strFileVersion;
            }
            catch (System.Exception e)
            {
                string strLogEx = "Fatal Error..." + e.Message;
                sclsCI3RC_DebugView.Write(sclsCI3RC_DebugView.MsgTypes.Error,
                                          sclsCI3RC_DebugView.MsgSubTypes.Event,
                                          "ZalnoNex", "strGetModuleVersion", strLogEx);
                return "V???";
            }
        }

	//----------------------------------------------------------------------
	//----------------  "RC-Helpers" (Local) Routines ---------------------
	//----------------------------------------------------------------------
	private static RCTransResult toRCTransResult ( sclsCI3RC_WebUtils.RCTransResult eOrg )
	{
	  // Translates the web helper's result into this class's RCTransResult member by member. Any
	  // value without a matching case becomes Err_General, and an exception yields
	  // Err_FunctionFailure.
	  try
	  {	string strLog;
		RCTransResult eRC;

		strLog					= "Start(Org=\"" + eOrg.ToString () + "\").";
		sclsCI3RC_DebugView.Write( sclsCI3RC_DebugView.MsgTypes.InfoEx,
									sclsCI3RC_DebugView.MsgSubTypes.None,
									c_ModuleName, "toRCTransResult", strLog );

		// convert...
        eRC							= RCTransResult.NYet;
	    // Each case maps by name, not by number, so the two enums may use different numeric values
	    // without changing the outcome.
	    switch ( eOrg )
		{
			case sclsCI3RC_WebUtils.RCTransResult.OK:
				eRC							= RCTransResult.OK;
				break;

			case sclsCI3RC_WebUtils.RCTransResult.NYet:
				eRC							= RCTransResult.NYet;
				break;

			case sclsCI3RC_WebUtils.RCTransResult.Wrn_Start:
				eRC							= RCTransResult.Wrn_Start;
				break;

			case sclsCI3RC_WebUtils.RCTransResult.Wrn_General:
				eRC							= RCTransResult.Wrn_General;
				break;

			case sclsCI3RC_WebUtils.RCTransResult.Wrn_DefaultValsUsed:
				eRC							= RCTransResult.Wrn_DefaultValsUsed;
				break;

			case sclsCI3RC_WebUtils.RCTransResult.Wrn_End:
				eRC							= RCTransResult.Wrn_End;
				break;


			case sclsCI3RC_WebUtils.RCTransResult.Err_Start:
				eRC							= RCTransResult.Err_Start;
				break;

			case sclsCI3RC_WebUtils.RCTransResult.Err_General:
				eRC							= RCTransResult.Err_General;
				break;

			case sclsCI3RC_WebUtils.RCTransResult.Err_Params:
				eRC							= RCTransResult.Err_Params;
				break;

			case sclsCI3RC_WebUtils.RCTransResult.Err_Params_FileCfg:
				eRC							= RCTransResult.Err_Params_FileCfg;
				break;

			case sclsCI3RC_WebUtils.RCTransResult.Err_Params_FileCfg_Empty:
				eRC							= RCTransResult.Err_Params_FileCfg_Empty;
				break;

			case sclsCI3RC_WebUtils.RCTransResult.Err_Params_FileCfg_Missing:
				eRC							= RCTransResult.Err_Params_FileCfg_Missing;
				break;

			case sclsCI3RC_WebUtils.RCTransResult.Err_Timeout:
				eRC							= RCTransResult.Err_Timeout;
				break;

			case sclsCI3RC_WebUtils.RCTransResult.Err_FunctionFailure:
				eRC							= RCTransResult.Err_FunctionFailure;
				break;

			case sclsCI3RC_WebUtils.RCTransResult.Err_WEB_UriMismatch:
				eRC							= RCTransResult.Err_WEB_UriMismatch;
				break;

			case sclsCI3RC_WebUtils.RCTransResult.Err_WEB_UriMismatch_Content:
				eRC							= RCTransResult.Err_WEB_UriMismatch_Content;
				break;

			case sclsCI3RC_WebUtils.RCTransResult.Err_WEB_AnswerEmpty:
				eRC							= RCTransResult.Err_WEB_AnswerEmpty;
				break;

			case sclsCI3RC_WebUtils.RCTransResult.Err_WEB_AnswerMismatch:
				eRC							= RCTransResult.Err_WEB_AnswerMismatch;
				break;

			case sclsCI3RC_WebUtils.RCTransResult.Err_WEB_StatusFailure:
				eRC							= RCTransResult.Err_WEB_StatusFailure;
				break;

			case sclsCI3RC_WebUtils.RCTransResult.Err_WEB_ServerAccess:
				eRC							= RCTransResult.Err_WEB_ServerAccess;
				break;

			case sclsCI3RC_WebUtils.RCTransResult.Err_WEB_FunctionFailure:
				eRC							= RCTransResult.Err_WEB_FunctionFailure;
				break;

			case sclsCI3RC_WebUtils.RCTransResult.Err_XML_Structure:
				eRC							= RCTransResult.Err_XML_Structure;
				break;

			case sclsCI3RC_WebUtils.RCTransResult.Err_JSON_Structure:
				eRC							= RCTransResult.Err_JSON_Structure;
				break;

			case sclsCI3RC_WebUtils.RCTransResult.Err_End:
				eRC							= RCTransResult.Err_End;
				break;

			// Unknown helper codes are treated as a general error, so an unexpected value stops
			// the following steps.
			default:
				eRC							= RCTransResult.Err_General;
				break;
		}

		strLog					= "End(" + eRC.ToString () + ")";
		sclsCI3RC_DebugView.Write( sclsCI3RC_DebugView.MsgTypes.Info,
									sclsCI3RC_DebugView.MsgSubTypes.None,
									c_ModuleName, "toRCTransResult", strLog );
		return ( eRC );
	  }
	  catch ( System.Exception e )
	  {
		string strLogEx				= "Fatal Error..." + e.Message;
		sclsCI3RC_DebugView.Write( sclsCI3RC_DebugView.MsgTypes.Error,
									  sclsCI3RC_DebugView.MsgSubTypes.None,
									  c_ModuleName, "toRCTransResult", strLogEx );
		return ( RCTransResult.Err_FunctionFailure );
	  }
	}

	/// <summary>
	/// Combines two results so the first non-OK code wins and a warning is replaced by an error.
	/// Examples: (NYet, Wrn_General) gives Wrn_General; (Wrn_General, Err_Timeout) gives
	/// Err_Timeout; (Err_Timeout, Err_JSON_Structure) keeps Err_Timeout; (Wrn_General, OK) keeps
	/// Wrn_General; (OK, NYet) keeps OK.
	/// </summary>
	private static RCTransResult mergeRCTransResult ( RCTransResult eResOld, RCTransResult eResNew )
	{
	  try
	  {	string strLog;
		bool bTakeNew;

		RCTransResult eRC;

		strLog					= "Start(ResOld=\"" + eResOld.ToString () + "\" , ResNew=\"" + eResNew.ToString () + "\").";
		sclsCI3RC_DebugView.Write( sclsCI3RC_DebugView.MsgTypes.InfoEx,
									sclsCI3RC_DebugView.MsgSubTypes.None,
									c_ModuleName, "mergeRCTransResult", strLog );

		// choose what to return...
		bTakeNew					= false;
		// Always take "Wrn_*" Codes...
		if ( (eResOld < RCTransResult.Wrn_Start) && (eResNew >= RCTransResult.Wrn_Start) )
			bTakeNew					= true;

		// Always take "Err_*" Codes...
		if ( (eResOld >= RCTransResult.Wrn_Start && eResOld <= RCTransResult.Wrn_End) && (eResNew >= RCTransResult.Err_Start) )
			bTakeNew					= true;

		// When neither rule fires, the older result stands. This also covers two warnings or two
		// errors, where the first one is kept.
		eRC						= (bTakeNew) ? eResNew : eResOld;

		strLog					= "End(";
		strLog					+= (bTakeNew) ? "New" : "Old";
		strLog					+= ") - " + eRC.ToString () + ".";
		sclsCI3RC_DebugView.Write( sclsCI3RC_DebugView.MsgTypes.Info,
									sclsCI3RC_DebugView.MsgSubTypes.None,
									c_ModuleName, "mergeRCTransResult", strLog );
		return ( eRC );
	  }
	  catch ( System.Exception e )
	  {
		string strLogEx				= "Fatal Error..." + e.Message;
		sclsCI3RC_DebugView.Write( sclsCI3RC_DebugView.MsgTypes.Error,
									  sclsCI3RC_DebugView.MsgSubTypes.None,
									  c_ModuleName, "mergeRCTransResult", strLogEx );
		return ( RCTransResult.Err_FunctionFailure );
	  }
	}
	#endregion
	
#region " OBVIDEX License related Routines..."
	//--------------------------------------------------
	//-------- OBVIDEX-License(Raw)-to-OBVIDEX-License-Info ----
	//--------------------------------------------------
	public static RC_GSLicense_Info toRC_GSLicense_Info ( RC_GSLicense_InfoRaw sOrg )
	{
	  // Converts raw licence fields into RC_GSLicense_Info. If contact fields are missing it shows
	  // a modal dialog and POSTs the answers; then it calls ZalleRoAPI.initApi with the licence id
	  // and serials. Any exception returns a default struct with bGSLinkValid false, dropping the
	  // conversion.
	  try
	  {	string strLog;
		RC_GSLicense_Info sZ;

        strLog = "Start(Org=\"" + sOrg.ToString () + "\").";
		sclsCI3RC_DebugView.Write( sclsCI3RC_DebugView.MsgTypes.InfoEx,
									sclsCI3RC_DebugView.MsgSubTypes.None,
									c_ModuleName, "toRC_GSLicense_Info", strLog );


		// Convert...
		sZ							= new RC_GSLicense_Info( 0 );

		// Only strictly positive values enable the flag. For example, authorized = 1 gives true,
		// while 0 or the -10 default gives false.
		sZ.bTotalEn					= (sOrg.authorized > 0) ? true : false; 
		// The update flag comes from support, not from the updates field.
		sZ.bAppUpdateEn				= (sOrg.support > 0) ? true : false;
		sZ.iAccountCheckDays		= sOrg.days;
		sZ.strVersion_App			= sOrg.version;
		// The computer serial is taken from sw_serial_number and the device serial from
		// hw_serial_number, matching how the request builders pass them.
		sZ.strSerialNo_Computer		= sOrg.sw_serial_number;
		sZ.strSerialNo_Device		= sOrg.hw_serial_number;

		// Set to true unconditionally on this path, so only the catch below returns a struct with
		// a false link.
		sZ.bGSLinkValid				= true;
		// Gives "-1" when allbanks > 0; otherwise the trimmed banks list, or "" if it is blank.
		// Example: allbanks = 0 and banks = " 3,7 " give "3,7"; allbanks = 1 gives "-1" whatever
		// banks holds.
		sZ.strPermittedBanks		= (sOrg.allbanks > 0) ? "-1" : ((String.IsNullOrWhiteSpace( sOrg.banks )) ? "" : sOrg.banks.Trim ());

		if ( sOrg.promolink != null)
        {
			sZ.promolink = sOrg.promolink.Replace("http:\\/\\/", "http://");
		}
		sZ.tracking = sOrg.tracking;
		sZ.dandb = sOrg.dandb;
        // Null becomes empty, so the completeness test below treats null and empty the same.
        sZ.email = sOrg.email ?? String.Empty;
        sZ.phone = sOrg.phone ?? String.Empty;
        sZ.vat = sOrg.vat ?? String.Empty;
        sZ.client_name = sOrg.client_name ?? String.Empty;

		// initally, if there's no Client name, we need to get the user's details (company name, tel number, email and VAT)
        if (String.IsNullOrEmpty(sZ.client_name) || String.IsNullOrEmpty(sZ.vat) || String.IsNullOrEmpty(sZ.phone) || String.IsNullOrEmpty(sZ.email)) {
	        // The dialog opens when any one of name, VAT, phone or email is empty, and ShowDialog
	        // blocks this thread until it closes. The calling thread must therefore be able to
	        // show Windows Forms UI.
	        UserDetailsUpdateForm form = new UserDetailsUpdateForm(sZ.client_name, sZ.vat, sZ.phone, sZ.email);
	        form.ShowDialog();
	        // The form's fields are posted however the dialog was closed. The POST result is not
	        // checked, and conversion continues either way.
	        runUserDataUpdatePOST(form.m_companyName, form.m_vat, form.m_phone, form.m_email, sOrg.id, sOrg.hw_serial_number, sOrg.sw_serial_number);
        }


        strLog						= "End(";
		strLog						+= (sZ.bGSLinkValid) ? "OK" : "Error";
		strLog						+= ") - \"" + sZ.ToString () + "\".";
		sclsCI3RC_DebugView.Write( sclsCI3RC_DebugView.MsgTypes.Info,
									sclsCI3RC_DebugView.MsgSubTypes.None,
									c_ModuleName, "toRC_GSLicense_Info", strLog );

		// Runs only after a conversion that did not throw. An exception here lands in the catch,
		// which discards sZ.
		ZalleRoAPI.initApi(sOrg.id, sOrg.hw_serial_number, sOrg.sw_serial_number);

		return ( sZ );
	  }
	  catch ( System.Exception e )
	  {
		string strLogEx				= "Fatal Error..." + e.Message;
		sclsCI3RC_DebugView.Write( sclsCI3RC_DebugView.MsgTypes.Error,
									  sclsCI3RC_DebugView.MsgSubTypes.None,
									  c_ModuleName, "toRC_GSLicense_Info", strLogEx );
		// The returned default has bGSLinkValid false. RC_GSLicense_eLoadFromString still stores
		// it and reports OK, because it does not turn a false link into an error code.
		return ( new RC_GSLicense_Info ( 0 ) );
	  }
	}


    // Post customer's data (company name, Vat, phone nr. & email) to the server.
    private static void runUserDataUpdatePOST(String companyName, String vat, string phone, string email, String id, String hw_id, String sw_serial)
    {
	    // Builds the URL from the current base URI plus the id and serials, which are not escaped.
	    // Example: base "B", id "12", hw "H1", sw "S9" give "B/userdata/id/12/h/H1/s/S9".
	    string userDataUpdateUrl = WebUtilsProps_RC_strURIBase + "/userdata/id/" + id + "/h/" + hw_id + "/s/" + sw_serial;

        sclsCI3RC_DebugView.Write(sclsCI3RC_DebugView.MsgTypes.Info, sclsCI3RC_DebugView.MsgSubTypes.None, 
	        c_ModuleName, "toRC_GSLicense_Info", "SftpSessionManager:performFirstTimeOperations POST Url: " + userDataUpdateUrl);

	    // Writes to the NLog logger named "ZalleRo" as well as the debug viewer.
	    var logger = LogManager.GetLogger("ZalleRo");
	    logger.Debug("gonna send POST request: " + userDataUpdateUrl);

	    
	    // WebRequest.Create runs before the try. A malformed URL throws out to
	    // toRC_GSLicense_Info, whose catch then returns a default info and skips initApi.
	    HttpWebRequest request = (HttpWebRequest)WebRequest.Create(userDataUpdateUrl);
	    request.ContentType = "application/json";
	    request.Method = "POST";
	    // A fixed 5000 ms timeout, separate from WebUtilsProps_RC_dwTimeoutMs.
	    request.Timeout = 5000;

	    try
	    {
	        // Disposing the writer closes the request stream, so the JSON body is complete before
	        // GetResponse is called.
	        using (var streamWriter = new StreamWriter(request.GetRequestStream()))
	        {
		        // The body is a flat JSON object with client_name, phone, email and vat, taken
		        // from the dialog.
		        JObject fieldsToPost = new JObject();
                fieldsToPost["client_name"] = companyName;
		        fieldsToPost["phone"] = phone;
		        fieldsToPost["email"] = email;
		        fieldsToPost["vat"] = vat;

                sclsCI3RC_DebugView.Write(sclsCI3RC_DebugView.MsgTypes.Info, sclsCI3RC_DebugView.MsgSubTypes.None,
                    c_ModuleName, "runUserDataUpdatePOST", "Update User details data: POST Url: " + userDataUpdateUrl + ", payload: " + fieldsToPost.ToString());
                logger.Debug(String.Format("POST payload: {0}", fieldsToPost));

                streamWriter.Write(fieldsToPost.ToString());
            }

            // HttpWebRequest.GetResponse throws WebException for error status codes, so those
            // reach the catch. The else branch below sees only other non-200 success or redirect
            // codes.
            HttpWebResponse response = (HttpWebResponse)request.GetResponse();

            if (response.StatusCode == HttpStatusCode.OK)
            {                
                logger.Debug("POST succeeded");
                sclsCI3RC_DebugView.Write(sclsCI3RC_DebugView.MsgTypes.Info, sclsCI3RC_DebugView.MsgSubTypes.None,
                    c_ModuleName, "runUserDataUpdatePOST", "POST succeeded");
            }
            else
            {
                logger.Error(String.Format("POST failed: {0}", response.StatusCode));
                sclsCI3RC_DebugView.Write(sclsCI3RC_DebugView.MsgTypes.Error, sclsCI3RC_DebugView.MsgSubTypes.None,
                    c_ModuleName, "runUserDataUpdatePOST", String.Format("POST failed: error code = {0}", response.StatusCode));
            }

            // The response body is read only to log it; its content does not affect the outcome.
            using (var streamReader = new StreamReader(response.GetResponseStream()))
            {
                String result = streamReader.ReadToEnd();
                logger.Info("POST result: " + result);
            }

        }

	    catch (Exception e)
	    {
	        // Every exception here is logged and swallowed, so a failed POST never stops the
	        // licence conversion.
	        logger.Error("exception occurred: " + e.Message + ", stack: " + e.StackTrace);
		    sclsCI3RC_DebugView.Write(sclsCI3RC_DebugView.MsgTypes.Error, sclsCI3RC_DebugView.MsgSubTypes.None,
			    c_ModuleName, "runUserDataUpdatePOST", "exception occurred: " + e.Message + ", stack: " + e.StackTrace);
        }

    }


        //--------------------------------------------------
        //-------- CI3-Send-AppInfo-Answer(Raw)-to-CI3-App-Info-Send-Answer ----
        //--------------------------------------------------
        public static RC_CI3AppInfo_Send_Answer toRC_CI3AppInfo_Send_Answer ( RC_CI3AppInfo_Send_AnswerRaw sOrg )
	    {
	        // Turns the raw send reply into RC_CI3AppInfo_Send_Answer. It normalises status once
	        // (trim, lower-case, blank becomes "") and derives both flags from it. An exception
	        // returns the default struct, with both flags false.
	        try
	        {	string strLog;
		        RC_CI3AppInfo_Send_Answer sZ;
		        string strStatusLowered;

		        strLog = "Start(Org=\"" + sOrg.ToString () + "\").";
		        sclsCI3RC_DebugView.Write( sclsCI3RC_DebugView.MsgTypes.InfoEx,
									        sclsCI3RC_DebugView.MsgSubTypes.None,
									        c_ModuleName, "toRC_CI3AppInfo_Send_Answer", strLog );

		        // Convert, handling minor invalid-structure cases...
                strStatusLowered		    = (String.IsNullOrWhiteSpace( sOrg.status )) ? "" : sOrg.status.Trim ().ToLower ();
                sZ						    = new RC_CI3AppInfo_Send_Answer( 0 );

                // Serials and text fields are copied unchanged, including null, while the flags
                // below use the normalised status.
                sZ.strSerialNo_Computer	    = sOrg.sw;
                sZ.strSerialNo_Device	    = sOrg.hw;

                sZ.strStatus				= sOrg.status;
                sZ.strStatusDesc			= sOrg.message;
                // Example: status " Success " becomes "success", so bResOK is true. A status of
                // "error" gives false.
                sZ.bResOK					= (strStatusLowered == "success") ? true : false;
                  
                // Any non-blank status, even "error", counts as a valid link. A null or blank
                // status makes RC_GSAppInfo_eSend report Err_WEB_ServerAccess.
                sZ.bGSLinkValid				= (String.IsNullOrWhiteSpace( strStatusLowered )) ? false : true;

		        strLog						= "End(Link ";
		        strLog						+= (sZ.bGSLinkValid) ? "OK) - " : "Failure)...";
                strLog					    += "AppInfo(CfgXML)-Save " + ((sZ.bResOK) ? "Done OK. " : "Failure...");
		        strLog						+= "[\"" + sZ.ToString () + "\"].";
		        sclsCI3RC_DebugView.Write( sclsCI3RC_DebugView.MsgTypes.Info,
									        sclsCI3RC_DebugView.MsgSubTypes.None,
									        c_ModuleName, "toRC_CI3AppInfo_Send_Answer", strLog );
		        return ( sZ );
	        }
	        catch ( System.Exception e )
	        {
		        string strLogEx				= "Fatal Error..." + e.Message;
		        sclsCI3RC_DebugView.Write( sclsCI3RC_DebugView.MsgTypes.Error,
									          sclsCI3RC_DebugView.MsgSubTypes.None,
									          c_ModuleName, "toRC_CI3AppInfo_Send_Answer", strLogEx );
                // Both flags are false here, so the sender maps a conversion exception to
                // Err_WEB_ServerAccess.
                return ( new RC_CI3AppInfo_Send_Answer( 0 ) );
	        }
	    }    


        //------------------------------------------------
        //-------------- Version ---------------
        //------------------------------------------------
        private static string strGetVersion_App ()
	    {
	      // Builds the host application's version string from the entry assembly. Any exception
	      // gives "V00p0000", so callers always get a non-empty value.
	      try
	      {	string strLog;

		    string strVersion;

		    // request relevant info...
		    strLog					= "Start.";
		    sclsCI3RC_DebugView.Write( sclsCI3RC_DebugView.MsgTypes.InfoEx,
									    sclsCI3RC_DebugView.MsgSubTypes.Call,
									    c_ModuleName, "strGetVersion_App", strLog );

		    strVersion					= "";
		    // GetEntryAssembly can return null when the process is started by unmanaged code. The
		    // null dereference then falls into the catch.
		    System.Version Vers = Assembly.GetEntryAssembly().GetName().Version;

		    // The major is padded to two digits and the minor to four, and build and revision are
		    // dropped. Example: 2.15 gives "V02p0015"; a major of 100 or more prints all of its
		    // digits.
		    strVersion					= "V" + Vers.Major.ToString ( "D2" ) + "p" + Vers.Minor.ToString ( "D4" );


		    // Finalize...
		    strLog					= "End(\"" + strVersion + "\").";
		    sclsCI3RC_DebugView.Write( sclsCI3RC_DebugView.MsgTypes.Info,
									    sclsCI3RC_DebugView.MsgSubTypes.Call,
									    c_ModuleName, "strGetVersion_App", strLog );
		    return ( strVersion );
	      }
	      catch ( System.Exception e )
	      {
		    string strLogEx				= "Fatal Error..." + e.Message;
		    sclsCI3RC_DebugView.Write( sclsCI3RC_DebugView.MsgTypes.Error,
									      sclsCI3RC_DebugView.MsgSubTypes.Call,
									      c_ModuleName, "strGetVersion_App", strLogEx );
		    return ( "V00p0000" );
	      }
	    }

        //------------------------------------------------
        //-------------- Request-Props ---------------
        //------------------------------------------------
        public static bool RC_GSLicense_bSetRequestProps ()
	    {
	      // Refreshes the shared request props with the host version and the computer serial from
	      // sclsCI3RC_CompInfo. The device serial is left empty. bRetVal is only ever set to true,
	      // so false comes back only from the catch.
	      try
	      {	string strLog;
		    bool bRetVal;

		    string strLcns, strSN;

		    // request relevant info, assuming default values...
		    strLog					= "Start.";
		    sclsCI3RC_DebugView.Write( sclsCI3RC_DebugView.MsgTypes.InfoEx,
									    sclsCI3RC_DebugView.MsgSubTypes.Call,
									    c_ModuleName, "RC_GSLicense_bSetRequestProps", strLog );

            bRetVal						= true;

		    // Starting from constructor defaults clears any device serial that a previous load
		    // stored.
		    m_RC_GSLicence_sReqProps		= new RC_GSLicense_ReqProps( 0 );

		    strLcns					= strGetVersion_App ();
		    // Both values are fetched before taking the lock, so only the two assignments happen
		    // while it is held.
		    strSN					= sclsCI3RC_CompInfo.SerialNoSw_strGet ();

		    lock ( m_lock_objGenAccess )
		    {
			    m_RC_GSLicence_sReqProps.strVersion_App		= strLcns;
			    m_RC_GSLicence_sReqProps.strSerialNo_Computer	= strSN;
		    }

		    // Finalize...
		    strLog						= "End(";
		    strLog						+= (bRetVal) ? "OK) - AppVersion=\"" + strLcns + 
													"\" , SerialNoSw=\"" + strSN + "\"." : "Error)...";
		    sclsCI3RC_DebugView.Write( (bRetVal) ? sclsCI3RC_DebugView.MsgTypes.InfoEx : sclsCI3RC_DebugView.MsgTypes.Error,
									    sclsCI3RC_DebugView.MsgSubTypes.Call,
									    c_ModuleName, "RC_GSLicense_bSetRequestProps", strLog );
		    return ( bRetVal );
	      }
	      catch ( System.Exception e )
	      {
		    string strLogEx				= "Fatal Error..." + e.Message;
		    sclsCI3RC_DebugView.Write( sclsCI3RC_DebugView.MsgTypes.Error,
									      sclsCI3RC_DebugView.MsgSubTypes.Call,
									      c_ModuleName, "RC_GSLicense_bSetRequestProps", strLogEx );
		    return ( false );
	      }
	    }

        //------------------------------------------------
        //---- OBVIDEX-License Server-Load ---
        //------------------------------------------------
        public static ValueTuple<RCTransResult, string, bool> RC_GSLicense_eLoad ( bool bCalcSerialNoSw,
													string strSerialNo_Sw,
													string strSerialNo_Device,
													string strVersion_App )
	    {
	      // Runs one licence fetch. It resets the state, fills the request props from the
	      // arguments, builds the URI, downloads the answer and parses it. It returns the result
	      // code together with promolink and bAppUpdateEn from the stored info. After any failure
	      // those come from the defaults InitVars_RC set: "" and true.
	      try
	      {	RCTransResult eRC, eRCThis;
		    sclsCI3RC_WebUtils.RCTransResult eResWEB;
		    string strLog;
		    string strURIArg;
		    StringBuilder oWebLoadAnswer_TextBuilder;
		    RC_GSLicense_ReqProps sReqProps;
		    Stopwatch stOprDuration;

		    // Check params...
		    strLog							= "Start.";
		    sclsCI3RC_DebugView.Write( sclsCI3RC_DebugView.MsgTypes.InfoEx,
									      sclsCI3RC_DebugView.MsgSubTypes.None,
									      c_ModuleName, "RC_GSLicense_eLoad", strLog );

		    // Times only the WEB_eLoadPage call, for the answer log line.
		    stOprDuration					= new Stopwatch ();

		    // eRC starts at NYet so that mergeRCTransResult can accept the first non-OK code from
		    // any step.
		    eRC								= RCTransResult.NYet;
		    eResWEB					        = sclsCI3RC_WebUtils.RCTransResult.NYet;
		    strURIArg						= "";
		    oWebLoadAnswer_TextBuilder		= new StringBuilder ();
		    sReqProps						= new RC_GSLicense_ReqProps( 0 );

		    // InitVars for protection...
		    InitVars_RC ();

		    // fill-up the HTTP-Request-Props....
		    // Prepare Sofware-Version string...
		    sReqProps.strVersion_App		= (String.IsNullOrWhiteSpace( strVersion_App )) ? strGetVersion_App () : strVersion_App.Trim ();
		    // A non-blank argument wins, trimmed; otherwise the entry assembly version is used.
		    // The second line covers a blank result from either source.
		    sReqProps.strVersion_App		= (String.IsNullOrWhiteSpace( sReqProps.strVersion_App )) ? "V00p0000" : sReqProps.strVersion_App;
		    strLog							= "Setting Request-Props: Version_App is set to \"" + sReqProps.strVersion_App + "\"...";
		    sclsCI3RC_DebugView.Write( sclsCI3RC_DebugView.MsgTypes.InfoEx,
									      sclsCI3RC_DebugView.MsgSubTypes.None,
									      c_ModuleName, "RC_GSLicense_eLoad", strLog );

		    // Prepare Software-Serial-Number-Computer-String...
		    if ( bCalcSerialNoSw == true )
		    {	strLog						= "Setting Request-Props: Getting SerialNo_Computer...";
			    sclsCI3RC_DebugView.Write( sclsCI3RC_DebugView.MsgTypes.InfoEx,
										    sclsCI3RC_DebugView.MsgSubTypes.None,
										    c_ModuleName, "RC_GSLicense_eLoad", strLog );

			    // When bCalcSerialNoSw is true, strSerialNo_Sw is ignored and the serial comes
			    // from sclsCI3RC_CompInfo.
			    sReqProps.strSerialNo_Computer			= sclsCI3RC_CompInfo.SerialNoSw_strGet ();
		    }
		    else
		    {
			    sReqProps.strSerialNo_Computer			= (String.IsNullOrWhiteSpace( strSerialNo_Sw )) ? "" : strSerialNo_Sw.Trim ();
		    }
		    strLog						= "Setting Request-Props: SerialNo_Computer is set to \"" + sReqProps.strSerialNo_Computer + "\"...";
		    sclsCI3RC_DebugView.Write( sclsCI3RC_DebugView.MsgTypes.InfoEx,
									      sclsCI3RC_DebugView.MsgSubTypes.None,
									      c_ModuleName, "RC_GSLicense_eLoad", strLog );

		    // Prepare Hardware-Serial-Number string...
		    sReqProps.strSerialNo_Device			= (String.IsNullOrWhiteSpace( strSerialNo_Device )) ? "" : strSerialNo_Device.Trim ();
		    strLog						= "Setting Request-Props: SerialNo_Device is set to \"" + sReqProps.strSerialNo_Device + "\"...";
		    sclsCI3RC_DebugView.Write( sclsCI3RC_DebugView.MsgTypes.InfoEx,
									      sclsCI3RC_DebugView.MsgSubTypes.None,
									      c_ModuleName, "RC_GSLicense_eLoad", strLog );

            // The request props are published before any network work, so they reflect this
            // attempt even when it fails.
            lock ( m_lock_objGenAccess )
		    {	m_RC_GSLicence_sReqProps			= sReqProps;
		    }

		    // Log Request-Props...
		    strLog						= "Request-Props: " + sReqProps.ToString () + ".";
		    sclsCI3RC_DebugView.Write( sclsCI3RC_DebugView.MsgTypes.InfoEx,
									    sclsCI3RC_DebugView.MsgSubTypes.None,
									    c_ModuleName, "RC_GSLicense_eLoad", strLog );

		    // Proceed with URI-String...
		    strURIArg						= sclsCI3RC_WebUtils.WEB_strBuildURI_RCRequest ( sclsCI3RC_WebUtils.RCReqType.Get_License,
																                      sReqProps.strSerialNo_Device,
																                      sReqProps.strSerialNo_Computer,
																                      sReqProps.strVersion_App );
            // A blank URI from the helper becomes Err_WEB_UriMismatch, which skips the download
            // and the parse.
            if (String.IsNullOrWhiteSpace(strURIArg))
            {
                eRC                             = RCTransResult.Err_WEB_UriMismatch;
            }

		    strLog							= (eRC < RCTransResult.Err_Start) ? "URI OK (" + eRC.ToString () + ") - \"" + strURIArg + "\"." : "URI Failure..." + eRC.ToString ();
		    // Any warning or error is logged at Error level here.
		    CI3RC.Utils.DebugViewer.DebugView.MsgTypes eDBGT					= (eRC < RCTransResult.Wrn_Start) ? sclsCI3RC_DebugView.MsgTypes.Info : sclsCI3RC_DebugView.MsgTypes.Error;
		    sclsCI3RC_DebugView.Write( eDBGT,
									      sclsCI3RC_DebugView.MsgSubTypes.None,
									      c_ModuleName, "RC_GSLicense_eLoad", strLog );

		    // Load the result from the URI...
		    if ( eRC < RCTransResult.Err_Start )
		    {	oWebLoadAnswer_TextBuilder		= new StringBuilder();

			    stOprDuration.Restart ();

			    // The stored timeout is cast from uint to int; the 3000 ms default fits. The
			    // attempt count is passed as it stands.
			    eResWEB				= sclsCI3RC_WebUtils.WEB_eLoadPage( strURIArg,
															oWebLoadAnswer_TextBuilder,
															(int) m_WebUtilsProps_RC_dwTimeoutMs,
															m_WebUtilsProps_RC_iNofLoadAttempts,
															true );

			    stOprDuration.Stop ();

                // A successful helper status with no text is turned into Err_WEB_AnswerEmpty, so
                // the parser never receives an empty string.
                if (eResWEB < sclsCI3RC_WebUtils.RCTransResult.Err_Start)
                {
                    if (oWebLoadAnswer_TextBuilder == null || oWebLoadAnswer_TextBuilder.Length <= 0)
                    {
                        eResWEB = sclsCI3RC_WebUtils.RCTransResult.Err_WEB_AnswerEmpty;
                    }
                }

			    // Handle outcome...
			    eRCThis							= toRCTransResult ( eResWEB );
			    // Merging keeps a warning from the helper unless an error replaces it.
			    eRC								= mergeRCTransResult ( eRC, eRCThis );
			    strLog							= "URI-Answer [ElapsedTime=" + stOprDuration.ElapsedMilliseconds.ToString ( "N0" ) + " mSec]" +
												    " (ResL=" + eRCThis.ToString () + ") ";
			    strLog					        += (eRC < RCTransResult.Err_Start) ? "OK (" + eRC.ToString () + ") - \"" : "Failure..." + eRC.ToString ();
			    if ( eRC < RCTransResult.Err_Start )
			    {
				    strLog							+= (oWebLoadAnswer_TextBuilder != null) ? "\r\n" + 
															    oWebLoadAnswer_TextBuilder.ToString () + "\".\r\n" :
															    "NULL\".";
			    }
                eDBGT                           = (eRC < RCTransResult.Wrn_Start) ? sclsCI3RC_DebugView.MsgTypes.Info : sclsCI3RC_DebugView.MsgTypes.Error;
			    sclsCI3RC_DebugView.Write( eDBGT,
											    sclsCI3RC_DebugView.MsgSubTypes.None,
											    c_ModuleName, "RC_GSLicense_eLoad", strLog );

		    }
            // Extract License-Structs...
		    if ( eRC < RCTransResult.Err_Start )
		    {
				// The trimmed answer goes to the shared parser. That parser may open the
				// user-details dialog, post, and store the new licence.
				eRCThis							= RC_GSLicense_eLoadFromString ( oWebLoadAnswer_TextBuilder.ToString().Trim() );

			    eRC								= mergeRCTransResult ( eRC, eRCThis );
			    // A parse error is logged here, under the file method's name, and becomes the
			    // final result.
			    if ( eRC >= RCTransResult.Err_Start )
			    {
				    strLog							= "String-to-License Failure..." + eRC.ToString ();
				    sclsCI3RC_DebugView.Write( sclsCI3RC_DebugView.MsgTypes.Warning,
											    sclsCI3RC_DebugView.MsgSubTypes.None,
											    c_ModuleName, "RC_GSLicense_eLoadFromFile", strLog );
			    }
		    }

		    // Finalize...
		    if ( eRC < RCTransResult.Wrn_Start )
		    {	eRC								= RCTransResult.OK;
		    }

		    // By this point NYet has already been folded into OK, while warnings and errors pass
		    // through unchanged and set the log level below.
		    strLog							= "End(" + eRC.ToString () + ").";
		    eDBGT							= sclsCI3RC_DebugView.MsgTypes.Info;
		    // The log level follows the band: warnings log as Warning and errors as Error.
		    if ( eRC >= RCTransResult.Wrn_Start && eRC <= RCTransResult.Wrn_End )
		    {	eDBGT							= sclsCI3RC_DebugView.MsgTypes.Warning;
		    }
		    else if ( eRC >= RCTransResult.Err_Start && eRC <= RCTransResult.Err_End )
		    {	eDBGT							= sclsCI3RC_DebugView.MsgTypes.Error; 
		    }
		    sclsCI3RC_DebugView.Write( eDBGT,
									    sclsCI3RC_DebugView.MsgSubTypes.None,
									    c_ModuleName, "RC_GSLicense_eLoad", strLog );
			// The stored info is read without the lock. On success it holds the parsed licence;
			// after a failure it holds the InitVars_RC defaults.
			return (eRC, m_RC_GSLicence_sInfo.promolink, m_RC_GSLicence_sInfo.bAppUpdateEn);
	      }
		catch ( System.Exception e ) {
		    string strLogEx					= "Fatal Error..." + e.Message;
		    sclsCI3RC_DebugView.Write( sclsCI3RC_DebugView.MsgTypes.Error,
									      sclsCI3RC_DebugView.MsgSubTypes.None,
									      c_ModuleName, "RC_GSLicense_eLoad", strLogEx );
			// An unexpected exception returns a null promolink and false for updates, unlike the
			// "" and true returned on ordinary failures.
			return (RCTransResult.Err_FunctionFailure, null, false);
	      }
	    }


	//------------------------------------------------
	//---- OBVIDEX-License Loading From File ---
	//------------------------------------------------
	public static RCTransResult RC_GSLicense_eLoadFromFile ( string strLicenseFilePath )
	{
	  // Loads a licence from a local JSON file through the same parser as the server path. It does
	  // not call InitVars_RC, so a failure leaves the previously stored licence in place.
	  try
	  {	RCTransResult eRC;
		string strLog;
		sclsCI3RC_DebugView.MsgTypes eDBGT;

		string strFileContent;

		// Check params...
		strLog						= "Start.";
		sclsCI3RC_DebugView.Write( sclsCI3RC_DebugView.MsgTypes.InfoEx,
											sclsCI3RC_DebugView.MsgSubTypes.None,
											c_ModuleName, "RC_GSLicense_eLoadFromFile", strLog );

		eRC						= RCTransResult.NYet;
		strFileContent			= "";

		// A blank path gives Err_Params and skips every later step.
		if ( String.IsNullOrWhiteSpace( strLicenseFilePath ) )
		{
			eRC							= RCTransResult.Err_Params;
			strLog						= "Empty License File-Name...";
			sclsCI3RC_DebugView.Write( sclsCI3RC_DebugView.MsgTypes.Warning,
											sclsCI3RC_DebugView.MsgSubTypes.None,
											c_ModuleName, "RC_GSLicense_eLoadFromFile", strLog );
		}

		// The existence check runs only when the path is non-blank, because both failures map to
		// the same Err_Params code.
		if ( eRC < RCTransResult.Err_Start && !File.Exists ( strLicenseFilePath ) )
		{
			eRC							= RCTransResult.Err_Params;
			strLog						= "License File Not Found...\"" + strLicenseFilePath + "\"...";
			sclsCI3RC_DebugView.Write( sclsCI3RC_DebugView.MsgTypes.Warning,
											sclsCI3RC_DebugView.MsgSubTypes.None,
											c_ModuleName, "RC_GSLicense_eLoadFromFile", strLog );
		}

		// Load the result from the file to string...
		if ( eRC < RCTransResult.Err_Start )
		{
			try 
			{
				// A file holding only whitespace is reported with the web code
				// Err_WEB_AnswerEmpty.
				strFileContent				= File.ReadAllText ( strLicenseFilePath );
				if ( String.IsNullOrWhiteSpace( strFileContent ) )
				{
					eRC						= RCTransResult.Err_WEB_AnswerEmpty;
					strLog					= "Empty File-Content..." + eRC.ToString ();
					sclsCI3RC_DebugView.Write( sclsCI3RC_DebugView.MsgTypes.Warning,
												sclsCI3RC_DebugView.MsgSubTypes.None,
												c_ModuleName, "RC_GSLicense_eLoadFromFile", strLog );
				}
			}
			catch ( System.Exception e )
			{
				// Any read exception (access, encoding, IO) is reported as Err_WEB_AnswerMismatch
				// and stops the parse.
				eRC							= RCTransResult.Err_WEB_AnswerMismatch;
				strLog						= "Load-File Mismatch..." + e.Message;
				sclsCI3RC_DebugView.Write( sclsCI3RC_DebugView.MsgTypes.Warning,
											sclsCI3RC_DebugView.MsgSubTypes.None,
											c_ModuleName, "RC_GSLicense_eLoadFromFile", strLog );
			}
		}

		// Extract License-JSON-Structures...
		if ( eRC < RCTransResult.Err_Start )
		{
			// The parser's result replaces eRC directly rather than being merged, which is safe
			// here because eRC is still NYet.
			eRC						= RC_GSLicense_eLoadFromString ( strFileContent );
			if ( eRC >= RCTransResult.Err_Start )
			{
				strLog					= "String-to-License Failure..." + eRC.ToString ();
				sclsCI3RC_DebugView.Write( sclsCI3RC_DebugView.MsgTypes.Warning,
											sclsCI3RC_DebugView.MsgSubTypes.None,
											c_ModuleName, "RC_GSLicense_eLoadFromFile", strLog );
			}
		}

		// Finalize...
		strLog						= "End(" + eRC.ToString () + ").";
		eDBGT						= sclsCI3RC_DebugView.MsgTypes.Info;
		if ( eRC >= RCTransResult.Wrn_Start && eRC <= RCTransResult.Wrn_End )
		{	eDBGT						= sclsCI3RC_DebugView.MsgTypes.Warning;
		}
		else if ( eRC >= RCTransResult.Err_Start && eRC <= RCTransResult.Err_End )
		{	eDBGT						= sclsCI3RC_DebugView.MsgTypes.Error; 
		}
		sclsCI3RC_DebugView.Write( eDBGT,
										sclsCI3RC_DebugView.MsgSubTypes.None,
										c_ModuleName, "RC_GSLicense_eLoadFromFile", strLog );
		return ( eRC );
	  }
	  catch ( System.Exception e )
	  {
		string strLogEx				= "Fatal Error..." + e.Message;
		sclsCI3RC_DebugView.Write( sclsCI3RC_DebugView.MsgTypes.Error,
										  sclsCI3RC_DebugView.MsgSubTypes.None,
										  c_ModuleName, "RC_GSLicense_eLoadFromFile", strLogEx );
		return ( RCTransResult.Err_FunctionFailure );
	  }
	}

	//------------------------------------------------
	//---- OBVIDEX-License Loading From String ---
	//------------------------------------------------
	private static RCTransResult RC_GSLicense_eLoadFromString ( string strLicenseJSON )
	{
	  // Parses licence JSON into the raw struct, converts it, and stores both under the lock only
	  // when no error occurred. A blank string gives Err_WEB_AnswerEmpty, and a failed parse gives
	  // Err_JSON_Structure; neither changes the stored state.
	  try
	  {	RCTransResult eRC;
		string strLog;
		sclsCI3RC_DebugView.MsgTypes eDBGT;

		RC_GSLicense_InfoRaw sLcnsRaw;
		RC_GSLicense_Info sLcns;

		// Check params...
		strLog						= "Start.";
		sclsCI3RC_DebugView.Write( sclsCI3RC_DebugView.MsgTypes.InfoEx,
										sclsCI3RC_DebugView.MsgSubTypes.None,
										c_ModuleName, "RC_GSLicense_eLoadFromString", strLog );
		eRC						= RCTransResult.NYet;

		sLcns					= new RC_GSLicense_Info ( 0 );
		sLcnsRaw				= new RC_GSLicense_InfoRaw ( 0 );

		if ( String.IsNullOrWhiteSpace( strLicenseJSON ) )
		{
			eRC							= RCTransResult.Err_WEB_AnswerEmpty;
			strLog						= "Empty License-JSON String...";
			sclsCI3RC_DebugView.Write( sclsCI3RC_DebugView.MsgTypes.Warning,
											sclsCI3RC_DebugView.MsgSubTypes.None,
											c_ModuleName, "RC_GSLicense_eLoadFromString", strLog );
		}

		// Extract License-JSON-Structures...
		if ( eRC < RCTransResult.Err_Start )
		{
			sLcnsRaw					= new RC_GSLicense_InfoRaw ( 0 );
			// JSON_bGetObject fills sLcnsRaw by reference. A false return marks the structure as
			// invalid and skips the conversion.
			if ( !sclsCI3RC_WebUtils.JSON_bGetObject ( strLicenseJSON, ref sLcnsRaw ) )
			{
				eRC							= RCTransResult.Err_JSON_Structure;
			}

			strLog							= "OBVIDEX-License(Raw) Extraction from JSON-String ";
			strLog							+= (eRC < RCTransResult.Err_Start) ? "OK - (\"" + sLcnsRaw.ToString () + "\")." : "Failure...";
			eDBGT							= (eRC < RCTransResult.Wrn_Start) ? sclsCI3RC_DebugView.MsgTypes.Info : sclsCI3RC_DebugView.MsgTypes.Error;
			sclsCI3RC_DebugView.Write( eDBGT,
											sclsCI3RC_DebugView.MsgSubTypes.None,
											c_ModuleName, "RC_GSLicense_eLoadFromFile", strLog );
		}

		// Convert...
		if ( eRC < RCTransResult.Err_Start )
		{
			// The conversion may show a dialog and POST. A struct with bGSLinkValid false is only
			// logged as an error, and the code stays non-error, so it is still stored below.
			sLcns						= toRC_GSLicense_Info ( sLcnsRaw );

			strLog						= "OBVIDEX-License Extraction from OBVIDEX-License(Raw) ";
			strLog						+= (sLcns.bGSLinkValid) ? "OK - (\"" + sLcns.ToString () + "\")." : "Failure...";
			eDBGT						= (sLcns.bGSLinkValid) ? sclsCI3RC_DebugView.MsgTypes.Info : sclsCI3RC_DebugView.MsgTypes.Error;
			sclsCI3RC_DebugView.Write( eDBGT,
											sclsCI3RC_DebugView.MsgSubTypes.None,
											c_ModuleName, "RC_GSLicense_eLoadFromFile", strLog );

		}

		// Save result...
		if ( eRC < RCTransResult.Err_Start )
		{
			// NYet becomes OK here as well, so callers see OK on success.
			if ( eRC < RCTransResult.Wrn_Start )
			{	eRC								= RCTransResult.OK;
			}

			// The raw and converted structs are replaced together under one lock, so readers that
			// take the lock never see one updated without the other.
			lock ( 	m_lock_objGenAccess )
			{
				m_RC_GSLicence_sInfoRaw			= sLcnsRaw;
				m_RC_GSLicence_sInfo			= sLcns;
			}
		}

		// Finalize...
		strLog						= "End(" + eRC.ToString () + ").";
		eDBGT						= sclsCI3RC_DebugView.MsgTypes.Info;
		if ( eRC >= RCTransResult.Wrn_Start && eRC <= RCTransResult.Wrn_End )
		{	eDBGT						= sclsCI3RC_DebugView.MsgTypes.Warning;
		}
		else if ( eRC >= RCTransResult.Err_Start && eRC <= RCTransResult.Err_End )
		{	eDBGT						= sclsCI3RC_DebugView.MsgTypes.Error; 
		}
		sclsCI3RC_DebugView.Write( eDBGT,
										sclsCI3RC_DebugView.MsgSubTypes.None,
										c_ModuleName, "RC_GSLicense_eLoadFromString", strLog );
		return ( eRC );
	  }
	  catch ( System.Exception e )
	  {
		string strLogEx				= "Fatal Error..." + e.Message;
		sclsCI3RC_DebugView.Write( sclsCI3RC_DebugView.MsgTypes.Error,
										  sclsCI3RC_DebugView.MsgSubTypes.None,
										  c_ModuleName, "RC_GSLicense_eLoadFromString", strLogEx );
		return ( RCTransResult.Err_FunctionFailure );
	  }
	}
#endregion
        
        //-----------------------------------------------------------------------------------------------------------
        //--- *****  Send "OBVIDEX-CI3-Config-Server" rem. server "AppInfo" strings  ***** ---------------------------
        //-----------------------------------------------------------------------------------------------------------
        public static RCTransResult RC_GSAppInfo_eSend ( bool bCalcSerialNoComp,
													    string strSerialNo_Comp,
													    string strSerialNo_Device )
	    {
	      // Uploads the config XML. It builds the XML through the helper, fills the serials,
	      // checks the content, builds the URI without a version, and posts the XML. It then
	      // parses the JSON reply and converts it. Each step runs only while eRC is below
	      // Err_Start, and the final code depends on the reply's bResOK.
	      try
	      {	RCTransResult eRC, eRCThis;
		    sclsCI3RC_WebUtils.RCTransResult eResWEB;
		    string strLog;
		    string strURIArg, strXMLCompanyInfo;
		    sclsCI3RC_WebUtils.RCTransResult eTransResult;
		    StringBuilder oWebLoadAnswer_TextBuilder;
		    RC_CI3AppInfo_Send_ReqProps sReqProps;
		    RC_CI3AppInfo_Send_AnswerRaw sResAnswRAW;
		    RC_CI3AppInfo_Send_Answer sResAnsw;
		    Stopwatch stOprDuration;
            string strRPLStrContent;

            // Check params...
		    strLog							= "Start.";
		    sclsCI3RC_DebugView.Write( sclsCI3RC_DebugView.MsgTypes.InfoEx,
									      sclsCI3RC_DebugView.MsgSubTypes.None,
									      c_ModuleName, "RC_GSAppInfo_eSend", strLog );

		    stOprDuration					= new Stopwatch ();

		    eRC								= RCTransResult.NYet;
		    eRCThis							= RCTransResult.NYet;
		    eTransResult					= sclsCI3RC_WebUtils.RCTransResult.NYet;
		    strURIArg						= "";
		    strXMLCompanyInfo				= "";
            strRPLStrContent                = "";
		    oWebLoadAnswer_TextBuilder		= new StringBuilder ();
		    sReqProps						= new RC_CI3AppInfo_Send_ReqProps ( 0 );
		    sResAnswRAW						= new RC_CI3AppInfo_Send_AnswerRaw ( 0 );
		    sResAnsw						= new RC_CI3AppInfo_Send_Answer ( 0 );

		    // Proceed with "CfgXML"-String...
		    eTransResult					= sclsCI3RC_WebUtils.WEB_strBuildURIContent_AppInfo_Send_CfgXML ( sclsCI3RC_WebUtils.WEBLoadPageContentType.XML, 
            sclsCI3RC_WebUtils.WEBLoadPageContentCfgXMLType.Real, "", "",     // using class-Store-AppCfgXML structure until otherwise is reqd.....
            ref strXMLCompanyInfo );			

		    // The builder's result is translated and merged first. The XML is copied into the
		    // request props only when that result is not an error.
		    eRCThis							= toRCTransResult ( eTransResult );
		    eRC								= mergeRCTransResult ( eRC, eRCThis );
		    if ( eRC < RCTransResult.Err_Start )
		    {
			    sReqProps.AppInfo_CfgXML_strContent	= strXMLCompanyInfo;
		    }

		    strLog							= "URI-Content " + ((eRC < RCTransResult.Err_Start) ? "OK (Length=" + sReqProps.AppInfo_CfgXML_strContent.Length.ToString() + 
															    " Chars). " : "Failure...");
		    strLog					        += "[TotalRes=" + eRC.ToString() + "], [ResWEB=" + eTransResult.ToString () + " , ResL=" + eRCThis.ToString () + "].";
		    sclsCI3RC_DebugView.MsgTypes eDBGT				= (eRC < RCTransResult.Wrn_Start) ? sclsCI3RC_DebugView.MsgTypes.Info : sclsCI3RC_DebugView.MsgTypes.Error;
		    sclsCI3RC_DebugView.Write( eDBGT,
									      sclsCI3RC_DebugView.MsgSubTypes.None,
									      c_ModuleName, "RC_GSAppInfo_eSend", strLog );

		    // fill-up the HTTP-Request-Props....
		    // Prepare Software-Serial-Number-Computer-String...
		    if ( eRC < RCTransResult.Err_Start )
		    {
			    // When bCalcSerialNoComp is true, strSerialNo_Comp is ignored and the computer
			    // serial comes from sclsCI3RC_CompInfo.
			    if ( bCalcSerialNoComp == true )
			    {	strLog						= "Setting Request-Props: Getting SerialNo_Computer...";
				    sclsCI3RC_DebugView.Write( sclsCI3RC_DebugView.MsgTypes.InfoEx,
											    sclsCI3RC_DebugView.MsgSubTypes.None,
											    c_ModuleName, "RC_GSAppInfo_eSend", strLog );

				    sReqProps.strSerialNo_Computer			= sclsCI3RC_CompInfo.SerialNoSw_strGet ();
			    }
			    else
			    {
				    sReqProps.strSerialNo_Computer			= (String.IsNullOrWhiteSpace( strSerialNo_Comp )) ? "" : strSerialNo_Comp.Trim ();
			    }
			    strLog						= "Setting Request-Props: SerialNo_Computer is set to \"" + sReqProps.strSerialNo_Computer + "\"...";
			    sclsCI3RC_DebugView.Write( sclsCI3RC_DebugView.MsgTypes.InfoEx,
									            sclsCI3RC_DebugView.MsgSubTypes.None,
									            c_ModuleName, "RC_GSAppInfo_eSend", strLog );

			    // Prepare Hardware-Serial-Number string...
			    sReqProps.strSerialNo_Device			= (String.IsNullOrWhiteSpace( strSerialNo_Device )) ? "" : strSerialNo_Device.Trim ();
			    strLog						= "Setting Request-Props: SerialNo_Device is set to \"" + sReqProps.strSerialNo_Device + "\"...";
			    sclsCI3RC_DebugView.Write( sclsCI3RC_DebugView.MsgTypes.InfoEx,
									            sclsCI3RC_DebugView.MsgSubTypes.None,
									            c_ModuleName, "RC_GSAppInfo_eSend", strLog );

			    // Log Request-Props...
			    eDBGT						= sclsCI3RC_DebugView.MsgTypes.InfoEx;
			    strLog						= "Request-Props(Total): " + sReqProps.ToString () + ".";
			    sclsCI3RC_DebugView.Write( eDBGT,
									            sclsCI3RC_DebugView.MsgSubTypes.None,
									            c_ModuleName, "RC_GSAppInfo_eSend", strLog );
		    }

		    // Prepare the "CfgXML"-String...
		    if ( eRC < RCTransResult.Err_Start )
		    {
                // A builder that reports success but returns blank XML is caught here as
                // Err_WEB_UriMismatch_Content.
                strRPLStrContent                    = sReqProps.AppInfo_CfgXML_strContent;

                if (String.IsNullOrWhiteSpace( strRPLStrContent ) )
                {
			        eRC							= RCTransResult.Err_WEB_UriMismatch_Content;
                }

			    strLog							= "URI-Content(Req) " + ((eRC < RCTransResult.Err_Start) ? "OK - " : "Failure...");
			    strLog							+= "Res=" + eRC.ToString ();
                strLog                          += " , Content[Length]=" + ((String.IsNullOrEmpty( strRPLStrContent )) ? "0" : strRPLStrContent.Length.ToString ("N0")) + ".";
                eDBGT                            = (eRC < RCTransResult.Wrn_Start) ? sclsCI3RC_DebugView.MsgTypes.Info : sclsCI3RC_DebugView.MsgTypes.Error;
			    sclsCI3RC_DebugView.Write( eDBGT,
											    sclsCI3RC_DebugView.MsgSubTypes.None,
											    c_ModuleName, "RC_GSAppInfo_eSend", strLog );
		    }

		    // Proceed with URI-String...
		    if ( eRC < RCTransResult.Err_Start )
		    {
			    // Passes an empty version, the only difference from the licence request's URI
			    // build.
			    strURIArg						= sclsCI3RC_WebUtils.WEB_strBuildURI_RCRequest ( sclsCI3RC_WebUtils.RCReqType.Send_AppInfo,
                                                                                                    sReqProps.strSerialNo_Device,
                                                                                                    sReqProps.strSerialNo_Computer,
                                                                                                    "" );           // the version is not needed for the "Send_AppInfo" call...
                if (String.IsNullOrWhiteSpace(strURIArg))
                {
                    eRC                             = RCTransResult.Err_WEB_UriMismatch;
                }

                strLog							= (eRC < RCTransResult.Err_Start) ? "URI OK (" + eRC.ToString () + ") - \"" + strURIArg + "\"." : "URI Failure..." + eRC.ToString ();
			    eDBGT						    = (eRC < RCTransResult.Wrn_Start) ? sclsCI3RC_DebugView.MsgTypes.Info : sclsCI3RC_DebugView.MsgTypes.Error;
			    sclsCI3RC_DebugView.Write( eDBGT,
										    sclsCI3RC_DebugView.MsgSubTypes.None,
										    c_ModuleName, "RC_GSAppInfo_eSend", strLog );
		    }

		    // Load the result from the URI...
		    if ( eRC < RCTransResult.Err_Start )
		    {	oWebLoadAnswer_TextBuilder		= new StringBuilder();

			    stOprDuration.Restart ();

			    // Unlike the licence fetch, this call passes the XML content type and the XML
			    // string as the body.
			    eResWEB				= sclsCI3RC_WebUtils.WEB_eLoadPage( strURIArg,
															oWebLoadAnswer_TextBuilder,
															(int) m_WebUtilsProps_RC_dwTimeoutMs,
															m_WebUtilsProps_RC_iNofLoadAttempts,
															true,
                                                            sclsCI3RC_WebUtils.WEBLoadPageContentType.XML, 
                                                            strRPLStrContent );

			    stOprDuration.Stop ();

                // As in the licence path, a successful status with an empty reply becomes
                // Err_WEB_AnswerEmpty.
                if (eResWEB < sclsCI3RC_WebUtils.RCTransResult.Err_Start)
                {
                    if (oWebLoadAnswer_TextBuilder == null || oWebLoadAnswer_TextBuilder.Length <= 0)
                    {
                        eResWEB = sclsCI3RC_WebUtils.RCTransResult.Err_WEB_AnswerEmpty;
                    }
                }

			    // Handle outcome...
			    eRCThis							= toRCTransResult ( eResWEB );
			    // A warning from the helper survives the merge and can reach the caller unchanged.
			    eRC								= mergeRCTransResult ( eRC, eRCThis );
			    strLog							= "URI-Answer [ElapsedTime=" + stOprDuration.ElapsedMilliseconds.ToString ( "N0" ) + " mSec]" +
												    " (ResWEB=" + eResWEB.ToString () + " , ResL=" + eRCThis.ToString () + ") ";
			    strLog					    += (eRC < RCTransResult.Err_Start) ? "OK (" + eRC.ToString () + ") - " : "Failure..." + eRC.ToString ();
			    strLog					        += (eRC < RCTransResult.Err_Start) ? ((oWebLoadAnswer_TextBuilder != null) ? "\r\nWebPageContent=\"" + 
															    oWebLoadAnswer_TextBuilder.ToString () + "\".\r\n" : "WebPageContent is NULL.") : "";
			    eDBGT					        = (eRC < RCTransResult.Wrn_Start) ? sclsCI3RC_DebugView.MsgTypes.Info : sclsCI3RC_DebugView.MsgTypes.Error;
			    sclsCI3RC_DebugView.Write( eDBGT,
											    sclsCI3RC_DebugView.MsgSubTypes.None,
											    c_ModuleName, "RC_GSAppInfo_eSend", strLog );
		    }

            // Extract Answer-Structs...
		    if ( eRC < RCTransResult.Err_Start )
		    {
			    // Extract the Answer-Structs...
			    string strjsonWebAnswer					= (oWebLoadAnswer_TextBuilder == null) ? "" : oWebLoadAnswer_TextBuilder.ToString ().Trim ();

			    // The reply struct is reset before parsing, so values from a failed parse cannot
			    // leak into the conversion.
			    sResAnswRAW					= new RC_CI3AppInfo_Send_AnswerRaw ( 0 );
			    // A reply that is not valid JSON for RC_CI3AppInfo_Send_AnswerRaw gives
			    // Err_JSON_Structure.
			    if ( !sclsCI3RC_WebUtils.JSON_bGetObject ( strjsonWebAnswer, ref sResAnswRAW ) )
			    {
				    eRC							= RCTransResult.Err_JSON_Structure;
			    }

			    strLog							= "OBVIDEX-Answer(Raw) Extraction from JSON-String ";
			    strLog							+= (eRC < RCTransResult.Err_Start) ? "OK - (\"" + sResAnswRAW.ToString () + "\")." : "Failure...";
			    eDBGT							= (eRC < RCTransResult.Wrn_Start) ? sclsCI3RC_DebugView.MsgTypes.Info : sclsCI3RC_DebugView.MsgTypes.Error;
			    sclsCI3RC_DebugView.Write( eDBGT,
											    sclsCI3RC_DebugView.MsgSubTypes.None,
											    c_ModuleName, "RC_GSAppInfo_eSend", strLog );
		    }

            // Convert..
		    if ( eRC < RCTransResult.Err_Start )
		    {
			    sResAnsw					= toRC_CI3AppInfo_Send_Answer ( sResAnswRAW );
			    // A blank or missing status makes bGSLinkValid false, which is reported as
			    // Err_WEB_ServerAccess.
			    if ( !sResAnsw.bGSLinkValid)
			    {
				    eRC							= RCTransResult.Err_WEB_ServerAccess;
			    }

			    strLog						= "OBVIDEX-Answer Extraction from OBVIDEX-Answer(Raw) ";
			    strLog						+= (sResAnsw.bGSLinkValid) ? "OK - " : "Failure...";
			    strLog						+= "(\"" + sResAnsw.ToString () + "\").";
			    eDBGT						= (sResAnsw.bGSLinkValid) ? sclsCI3RC_DebugView.MsgTypes.Info : sclsCI3RC_DebugView.MsgTypes.Error;
			    sclsCI3RC_DebugView.Write( eDBGT,
											    sclsCI3RC_DebugView.MsgSubTypes.None,
											    c_ModuleName, "RC_GSAppInfo_eSend", strLog );
		    }


            // Finalize...
            if (eRC < RCTransResult.Wrn_Start)
            {
                // Only OK or NYet reach this test. Example: status "success" gives OK, while
                // status "failed" with a valid link gives Err_WEB_StatusFailure. Warnings keep
                // their code.
                eRC = (sResAnsw.bResOK) ? RCTransResult.OK : RCTransResult.Err_WEB_StatusFailure;
            }

            strLog                          = "End(" + eRC.ToString() + ").";
		    eDBGT						    = sclsCI3RC_DebugView.MsgTypes.Info;
		    if ( eRC >= RCTransResult.Wrn_Start && eRC <= RCTransResult.Wrn_End )
		    {	eDBGT						    = sclsCI3RC_DebugView.MsgTypes.Warning;
		    }
		    else if ( eRC >= RCTransResult.Err_Start && eRC <= RCTransResult.Err_End )
			    eDBGT						    = sclsCI3RC_DebugView.MsgTypes.Error; 
		    sclsCI3RC_DebugView.Write( eDBGT,
									    sclsCI3RC_DebugView.MsgSubTypes.None,
									    c_ModuleName, "RC_GSAppInfo_eSend", strLog );

            // The reply's message text is only logged, so callers receive just the code.
            return ( eRC );
	      }
	      catch ( System.Exception e )
	      {
		    string strLogEx				= "Fatal Error..." + e.Message;
		    sclsCI3RC_DebugView.Write( sclsCI3RC_DebugView.MsgTypes.Error,
									      sclsCI3RC_DebugView.MsgSubTypes.None,
									      c_ModuleName, "RC_GSAppInfo_eSend", strLogEx );
		    // Any exception not handled by an inner step ends as Err_FunctionFailure.
		    return ( RCTransResult.Err_FunctionFailure );
	      }
	    }
	}
}
