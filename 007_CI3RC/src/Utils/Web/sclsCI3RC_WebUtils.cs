using System;
using System.Configuration;
using System.IO;
using System.Net;
using System.Text;
using Newtonsoft.Json;
using sclsCI3RC_DebugView = CI3RC.Utils.DebugViewer.DebugView;

namespace CI3RC.Utils.Web
{
	//----------------------------------------------------------------------
	//-------- Web access of the remote-config (licence / app-info) server ----
	//----------------------------------------------------------------------
	public static class sclsCI3RC_WebUtils
	{
		public enum RCTransResult : int
		{
			OK								= 0,

			NYet							= 1,

			Wrn_Start						= 4096,
			Wrn_General						= Wrn_Start + 1,
			Wrn_DefaultValsUsed				= Wrn_Start + 2,
			Wrn_End							= Wrn_Start + 3,

			Err_Start						= 8192,
			Err_General						= Err_Start + 1,
			Err_Params						= Err_Start + 2,
			Err_Params_FileCfg				= Err_Start + 3,
			Err_Params_FileCfg_Missing		= Err_Start + 4,
			Err_Params_FileCfg_Empty		= Err_Start + 5,
			Err_Timeout						= Err_Start + 6,
			Err_FunctionFailure				= Err_Start + 7,

			Err_WEB_UriMismatch				= Err_Start + 8,
			Err_WEB_UriMismatch_Content		= Err_Start + 9,
			Err_WEB_AnswerEmpty				= Err_Start + 10,
			Err_WEB_AnswerMismatch			= Err_Start + 11,
			Err_WEB_StatusFailure			= Err_Start + 12,
			Err_WEB_ServerAccess			= Err_Start + 13,
			Err_WEB_FunctionFailure			= Err_Start + 14,

			Err_XML_Structure				= Err_Start + 15,

			Err_JSON_Structure				= Err_Start + 16,

			Err_End							= Err_Start + 17
		}

		public enum RCReqType
		{
			Get_License,
			Send_AppInfo,
		}

		public enum WEBLoadPageContentType
		{
			None,
			XML,
		}

		public enum WEBLoadPageContentCfgXMLType
		{
			Real,
		}

		private const string c_ModuleName = "sclsCI3RC_WebUtils";

		// The server's address: the host program's <appSettings> key "RC_strURIBase" (e.g. CI3GS.exe.config).
		private const string c_RC_strURIBase_SettingKey = "RC_strURIBase";
		private const string c_RC_strURIBase_default = "https://ci3.example";
		// The app-info content: the host program's configuration XML in its working folder.
		private const string c_CfgXML_strFilePath_default = ".\\CI3GS_Config.xml";

		public static readonly Object m_lock_objGenAccess = new Object ();

		private static string m_RC_strURIBase = c_RC_strURIBase_default;

		public static string RC_strURIBase
		{
			get { return m_RC_strURIBase; }
			set { m_RC_strURIBase = value; }
		}

		public static void InitVars ()
		{
			string strSetting = ConfigurationManager.AppSettings[c_RC_strURIBase_SettingKey];

			lock ( m_lock_objGenAccess )
			{
				m_RC_strURIBase = (String.IsNullOrWhiteSpace( strSetting )) ? c_RC_strURIBase_default : strSetting.Trim ();
			}
			sclsCI3RC_DebugView.Write( sclsCI3RC_DebugView.MsgTypes.Info, sclsCI3RC_DebugView.MsgSubTypes.Call,
										c_ModuleName, "InitVars", "End(URIBase=\"" + m_RC_strURIBase + "\")." );
		}

		//------------------------------------------------
		//---- Request URI: {base}/license/h/{dev}/s/{comp}/v/{ver} , {base}/appinfo/h/{dev}/s/{comp}
		//------------------------------------------------
		public static string WEB_strBuildURI_RCRequest ( RCReqType eReqType, string strSerialNo_Device,
														 string strSerialNo_Computer, string strVersion_App )
		{
			string strURIBase;

			lock ( m_lock_objGenAccess )
			{
				strURIBase = m_RC_strURIBase;
			}
			if ( String.IsNullOrWhiteSpace( strURIBase ) )
				return ( "" );

			string strURI = strURIBase + ((eReqType == RCReqType.Get_License) ? "/license" : "/appinfo") +
							"/h/" + Uri.EscapeDataString( strSerialNo_Device ?? "" ) +
							"/s/" + Uri.EscapeDataString( strSerialNo_Computer ?? "" );
			if ( eReqType == RCReqType.Get_License )
				strURI += "/v/" + Uri.EscapeDataString( strVersion_App ?? "" );
			return ( strURI );
		}

		//------------------------------------------------
		//---- The config XML sent as "AppInfo": the given content, else the file (default the host's config file)
		//------------------------------------------------
		public static RCTransResult WEB_strBuildURIContent_AppInfo_Send_CfgXML ( WEBLoadPageContentType eContentType,
																				  WEBLoadPageContentCfgXMLType eCfgXMLType,
																				  string strCfgXML_FilePath,
																				  string strCfgXML_Content,
																				  ref string strContent )
		{
			try
			{
				RCTransResult eRC = RCTransResult.OK;
				string strFilePath = (String.IsNullOrWhiteSpace( strCfgXML_FilePath )) ? c_CfgXML_strFilePath_default : strCfgXML_FilePath;

				if ( !String.IsNullOrEmpty( strCfgXML_Content ) )
					strContent = strCfgXML_Content;
				else if ( !File.Exists( strFilePath ) )
					eRC = RCTransResult.Err_Params_FileCfg_Missing;
				else
				{
					strContent = File.ReadAllText( strFilePath );
					if ( String.IsNullOrWhiteSpace( strContent ) )
						eRC = RCTransResult.Err_Params_FileCfg_Empty;
				}

				sclsCI3RC_DebugView.Write( (eRC == RCTransResult.OK) ? sclsCI3RC_DebugView.MsgTypes.Info : sclsCI3RC_DebugView.MsgTypes.Error,
											sclsCI3RC_DebugView.MsgSubTypes.None, c_ModuleName, "WEB_strBuildURIContent_AppInfo_Send_CfgXML",
											"End(" + eRC.ToString () + ") - \"" + strFilePath + "\"." );
				return ( eRC );
			}
			catch ( System.Exception e )
			{
				sclsCI3RC_DebugView.Write( sclsCI3RC_DebugView.MsgTypes.Error, sclsCI3RC_DebugView.MsgSubTypes.None,
											c_ModuleName, "WEB_strBuildURIContent_AppInfo_Send_CfgXML", "Fatal Error..." + e.Message );
				return ( RCTransResult.Err_Params_FileCfg );
			}
		}

		//------------------------------------------------
		//---- GET the page, or POST the content when given; up to "iNofAttempts" tries of "iTimeoutMs" each
		//------------------------------------------------
		public static RCTransResult WEB_eLoadPage ( string strURI, StringBuilder oAnswer, int iTimeoutMs, int iNofAttempts,
													bool bClearAnswer,
													WEBLoadPageContentType eContentType = WEBLoadPageContentType.None,
													string strContent = null )
		{
			RCTransResult eRC = RCTransResult.Err_Params;

			for ( int iAttempt = 1; iAttempt <= Math.Max( 1, iNofAttempts ); iAttempt++ )
			{
				try
				{
					if ( bClearAnswer )
						oAnswer.Clear ();

					HttpWebRequest request = (HttpWebRequest) WebRequest.Create( strURI );
					request.Timeout = iTimeoutMs;
					request.ReadWriteTimeout = iTimeoutMs;
					if ( strContent != null )
					{
						byte[] abContent = Encoding.UTF8.GetBytes( strContent );
						request.Method = "POST";
						request.ContentType = (eContentType == WEBLoadPageContentType.XML) ? "application/xml; charset=utf-8" : "text/plain; charset=utf-8";
						using ( Stream oStream = request.GetRequestStream () )
						{
							oStream.Write( abContent, 0, abContent.Length );
						}
					}

					using ( HttpWebResponse response = (HttpWebResponse) request.GetResponse () )
					using ( StreamReader oReader = new StreamReader( response.GetResponseStream (), Encoding.UTF8 ) )
					{
						oAnswer.Append( oReader.ReadToEnd () );
					}
					eRC = RCTransResult.OK;
				}
				catch ( WebException e )
				{
					eRC = (e.Status == WebExceptionStatus.Timeout) ? RCTransResult.Err_Timeout :
						  (e.Status == WebExceptionStatus.ProtocolError) ? RCTransResult.Err_WEB_StatusFailure : RCTransResult.Err_WEB_ServerAccess;
					sclsCI3RC_DebugView.Write( sclsCI3RC_DebugView.MsgTypes.Warning, sclsCI3RC_DebugView.MsgSubTypes.None, c_ModuleName,
												"WEB_eLoadPage", "Attempt " + iAttempt + " (" + eRC.ToString () + ")..." + e.Message );
				}
				catch ( System.Exception e )
				{
					eRC = RCTransResult.Err_WEB_FunctionFailure;
					sclsCI3RC_DebugView.Write( sclsCI3RC_DebugView.MsgTypes.Error, sclsCI3RC_DebugView.MsgSubTypes.None, c_ModuleName,
												"WEB_eLoadPage", "Fatal Error..." + e.Message );
				}
				if ( eRC == RCTransResult.OK )
					break;
			}
			return ( eRC );
		}

		public static bool JSON_bGetObject<T> ( string strJSON, ref T oObj )
		{
			try
			{
				object oRes = JsonConvert.DeserializeObject( strJSON, typeof( T ) );
				if ( oRes == null )
					return ( false );
				oObj = (T) oRes;
				return ( true );
			}
			catch ( System.Exception e )
			{
				sclsCI3RC_DebugView.Write( sclsCI3RC_DebugView.MsgTypes.Warning, sclsCI3RC_DebugView.MsgSubTypes.None,
											c_ModuleName, "JSON_bGetObject", "JSON Failure..." + e.Message );
				return ( false );
			}
		}
	}
}
