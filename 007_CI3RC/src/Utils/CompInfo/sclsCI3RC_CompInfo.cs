using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using Microsoft.Win32;
using sclsCI3RC_DebugView = CI3RC.Utils.DebugViewer.DebugView;

namespace CI3RC.Utils.CompInfo
{
	//----------------------------------------------------------------------
	//-------- This computer's software serial number (sent to the RC server)
	//----------------------------------------------------------------------
	public static class sclsCI3RC_CompInfo
	{
		private const string c_ModuleName = "sclsCI3RC_CompInfo";

		private static readonly Object m_lock_objGenAccess = new Object ();
		private static string m_strSerialNoSw;

		public static void InitVars ()
		{
			lock ( m_lock_objGenAccess )
			{
				m_strSerialNoSw = null;
			}
		}

		// "XXXX-XXXX-XXXX-XXXX": a hash of the machine's own id (Windows MachineGuid, Linux machine-id), else of its name.
		public static string SerialNoSw_strGet ()
		{
			lock ( m_lock_objGenAccess )
			{
				if ( m_strSerialNoSw == null )
				{
					string strMachineId = null;
					try
					{
						strMachineId = (File.Exists( "/etc/machine-id" )) ? File.ReadAllText( "/etc/machine-id" ) :
										(string) Registry.GetValue( @"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Cryptography", "MachineGuid", null );
					}
					catch ( System.Exception e )
					{
						sclsCI3RC_DebugView.Write( sclsCI3RC_DebugView.MsgTypes.Warning, sclsCI3RC_DebugView.MsgSubTypes.None,
													c_ModuleName, "SerialNoSw_strGet", "Machine-Id Failure..." + e.Message );
					}
					if ( String.IsNullOrWhiteSpace( strMachineId ) )
						strMachineId = Environment.MachineName;

					byte[] abHash;
					using ( SHA1 oSHA1 = SHA1.Create () )
					{
						abHash = oSHA1.ComputeHash( Encoding.UTF8.GetBytes( strMachineId.Trim () ) );
					}
					string strHex = BitConverter.ToString( abHash, 0, 8 ).Replace( "-", "" );
					m_strSerialNoSw = strHex.Substring( 0, 4 ) + "-" + strHex.Substring( 4, 4 ) + "-" + strHex.Substring( 8, 4 ) + "-" + strHex.Substring( 12, 4 );
				}
				return ( m_strSerialNoSw );
			}
		}
	}
}
