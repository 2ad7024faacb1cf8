/*
 * Holds process-wide settings in static fields that are exposed through read-only properties.
 * Defaults come first from the field initializers and are then overwritten by InitParams, which
 * the static constructor calls. A later call to bLoadValsFromFile reads keys from the executable's
 * appSettings through strGet1ValFromFile and parses each one. A field is replaced only when its
 * value parses and passes its range check; otherwise the earlier value stays. Every outcome is
 * logged through DebugView, and properties read before loading return the built-in defaults.
 */
using System;

namespace PRIRENIX.Utils.AppConfig
{
	public static class AppConfig
	{
		private static bool m_Gen_bDefValsUsed = false;

		private static bool m_Debug_bEn = false;
		/// <summary>
		/// Parsed from the file as a ushort, so any value up to 65535 is accepted; only the error
		/// percentage is clamped.
		/// </summary>
		private static int m_Debug_iLevel = 100;    // def=0-100
		private static bool m_Debug_bLogFileEn = false;
		private static string m_Debug_strLogFilePath = @".\CI3GS_Debug.log";

		private static bool m_Sound_bEn = false;

		private static bool m_OprMode_bSimulation = false;

		private static bool m_ErrGen_bEn = false;
		private static int m_ErrGen_iPercentage = 0;    // def=0-100

		public static bool Gen_bDefValsUsed
		{
			get { return m_Gen_bDefValsUsed; }
		}

		public static bool Debug_bEn
		{
			get { return m_Debug_bEn; }
		}
		public static int Debug_iLevel
		{
			get { return m_Debug_iLevel; }
		}
		public static bool Debug_bLogFileEn
		{
			get { return m_Debug_bLogFileEn; }
		}
		public static string Debug_strLogFilePath
		{
			get { return m_Debug_strLogFilePath; }
		}

		public static bool Sound_bEn
		{
			get { return m_Sound_bEn; }
		}

		public static bool OprMode_bSimulation
		{
			get { return m_OprMode_bSimulation; }
		}

		public static bool ErrGen_bEn
		{
			get { return m_ErrGen_bEn; }
		}
		public static int ErrGen_iPercentage
		{
			get { return m_ErrGen_iPercentage; }
		}

		/// <summary>
		/// Runs once, before the first member access. A failure in either init step is logged and
		/// swallowed, so the class stays usable with whatever values the field initializers or a
		/// partly run InitParams left.
		/// </summary>
		static AppConfig()
		{
			try
			{
				InitVars();
				InitParams();
			}
			catch (Exception ex)
			{
				String str1 = "fatal error..." + ex.Message;
				PRIRENIX.Utils.DebugViewer.DebugView.Write(PRIRENIX.Utils.DebugViewer.DebugView.MsgTypes.Error, PRIRENIX.Utils.DebugViewer.DebugView.MsgSubTypes.None, "AppCfg", "Constructor", str1);
			}
		}

		private static void InitVars()
		{
		}

		/// <summary>
		/// Sets the defaults that bLoadValsFromFile keeps when a key is unusable. These differ from
		/// two field initializers: debug output is switched on, and the error percentage becomes
		/// 100 instead of 0.
		/// </summary>
		private static void InitParams()
		{
			try
			{
				m_Gen_bDefValsUsed = false;

				m_Debug_bEn = true;
				m_Debug_iLevel = 100;   // def=0-100
				m_Debug_bLogFileEn = false;
				m_Debug_strLogFilePath = @".\CI3GS_Debug.log";

				m_Sound_bEn = false;

				m_OprMode_bSimulation = false;

				m_ErrGen_bEn = false;
				m_ErrGen_iPercentage = 100; // def=0-100
			}
			catch (Exception ex)
			{
				String str1 = "fatal error..." + ex.Message;
				PRIRENIX.Utils.DebugViewer.DebugView.Write(PRIRENIX.Utils.DebugViewer.DebugView.MsgTypes.Error, PRIRENIX.Utils.DebugViewer.DebugView.MsgSubTypes.None, "AppCfg", "InitParams", str1);
			}
		}

		/// <summary>
		/// Returns one appSettings value, or "" in these cases: the key is missing, the name is
		/// null, empty or longer than 512 characters, bAppCfgValid is false, or the lookup throws.
		/// bfileConfigValid is set to false before it is tested, so the second lookup in the passed
		/// config is not reached and the result comes from ConfigurationManager.AppSettings alone.
		/// </summary>
		private static String strGet1ValFromFile(bool bAppCfgValid, System.Configuration.Configuration config, String strFieldName)
		{
			try
			{
				bool bFieldConditionsOk = true;
				bool bfileConfigValid = (config == null) ? false : true;
				String strVal = "";

				if ((strFieldName != null) && (strFieldName.Length > 0) && (strFieldName.Length <= 512))
				{
				}
				else
				{
					bFieldConditionsOk = false;
				}

				bfileConfigValid = false;
				if (bFieldConditionsOk && bAppCfgValid)
				{
					try
					{
						strVal = System.Configuration.ConfigurationManager.AppSettings[strFieldName];
					}
					catch
					{
						strVal = "";
					}
				}

				// AppSettings yields null for an absent key; turning that into "" gives callers a
				// single empty case to test.
				if (strVal == null)
				{
					strVal = "";
				}

				if (bFieldConditionsOk && bfileConfigValid && (strVal == ""))
				{
					try
					{
						strVal = config.AppSettings.Settings[strFieldName].Value;
					}
					catch
					{
						strVal = "";
					}
				}

				return strVal;
			}
			catch (Exception ex)
			{
				String str1 = "fatal error..." + ex.Message;
				PRIRENIX.Utils.DebugViewer.DebugView.Write(PRIRENIX.Utils.DebugViewer.DebugView.MsgTypes.Error, PRIRENIX.Utils.DebugViewer.DebugView.MsgSubTypes.None, "AppCfg", "strGet1ValFromFile", str1);
			}

			return "";
		}

		/// <summary>
		/// Reads eight keys and returns true only when every one was found and accepted. It returns
		/// false when any key kept its current value or when an unexpected exception ended the
		/// load. Fields already updated before such an exception keep their new values.
		/// </summary>
		public static bool bLoadValsFromFile()
		{
			bool bRetVal;

			bool bDefValuesUsed;
			bool bValOk;
			bool bAppCfgValid;
			bool bDllCfgValid;
			String filePath;

			String str1;
			String str2;

			ushort wTempVal;
			System.Configuration.Configuration config;
			config = null;

			const string strFilePathDLL = @".\CI3GS.dll.config";
			try
			{
				bDefValuesUsed = false;

				wTempVal = 0;
				bDllCfgValid = false;
				bAppCfgValid = false;
				bValOk = false;

				try
				{
					PRIRENIX.Utils.DebugViewer.DebugView.Write(PRIRENIX.Utils.DebugViewer.DebugView.MsgTypes.InfoEx, PRIRENIX.Utils.DebugViewer.DebugView.MsgSubTypes.None, "AppCfg", "bLoadValsFromFile", "---------------------------------------------->>");

					// Open App.Config of execuable (app)...
					try
					{
						// Takes the config file path reported by the current AppDomain. If that
						// call throws, it falls back to the product name plus ".exe.config",
						// resolved against the working directory.
						filePath = (String)AppDomain.CurrentDomain.GetData("APP_CONFIG_FILE");
					}
					catch
					{
						filePath = System.Windows.Forms.Application.ProductName.ToString() + ".exe.config";
					}

					// Only existence is checked here. bAppCfgValid gates every later read, so
					// without this file all keys keep their defaults and the method returns false.
					if (System.IO.File.Exists(filePath))
					{
						bAppCfgValid = true;
						str1 = "App's \"App.Config\" Found";
						PRIRENIX.Utils.DebugViewer.DebugView.Write(PRIRENIX.Utils.DebugViewer.DebugView.MsgTypes.InfoEx, PRIRENIX.Utils.DebugViewer.DebugView.MsgSubTypes.None, "AppCfg", "bLoadValsFromFile", str1);
					}
					else
					{
						str1 = "No App's \"App.Config\" File...";
						PRIRENIX.Utils.DebugViewer.DebugView.Write(PRIRENIX.Utils.DebugViewer.DebugView.MsgTypes.Warning, PRIRENIX.Utils.DebugViewer.DebugView.MsgSubTypes.None, "AppCfg", "bLoadValsFromFile", str1);
					}
				}
				catch (Exception ex)
				{
					bAppCfgValid = false;
					str1 = "No App's \"App.Config\" File..." + ex.Message;
					PRIRENIX.Utils.DebugViewer.DebugView.Write(PRIRENIX.Utils.DebugViewer.DebugView.MsgTypes.Warning, PRIRENIX.Utils.DebugViewer.DebugView.MsgSubTypes.None, "AppCfg", "bLoadValsFromFile", str1);
				}

				try
				{
					// Open App.Config of DLL..
					filePath = strFilePathDLL;
					if (System.IO.File.Exists(filePath))
					{
						bDllCfgValid = true;
						str1 = "DLL's \"App.Config\" Found";
						PRIRENIX.Utils.DebugViewer.DebugView.Write(PRIRENIX.Utils.DebugViewer.DebugView.MsgTypes.InfoEx, PRIRENIX.Utils.DebugViewer.DebugView.MsgSubTypes.None, "AppCfg", "bLoadValsFromFile", str1);
					}
					else
					{
						str1 = "No DLL's \"App.Config\" File...";
						PRIRENIX.Utils.DebugViewer.DebugView.Write(PRIRENIX.Utils.DebugViewer.DebugView.MsgTypes.Warning, PRIRENIX.Utils.DebugViewer.DebugView.MsgSubTypes.None, "AppCfg", "bLoadValsFromFile", str1);
					}
				}
				catch (Exception ex)
				{
					bDllCfgValid = false;
					str1 = "No DLL's \"App.Config\" File..." + ex.Message;
					PRIRENIX.Utils.DebugViewer.DebugView.Write(PRIRENIX.Utils.DebugViewer.DebugView.MsgTypes.Warning, PRIRENIX.Utils.DebugViewer.DebugView.MsgSubTypes.None, "AppCfg", "bLoadValsFromFile", str1);
				}

				PRIRENIX.Utils.DebugViewer.DebugView.Write(PRIRENIX.Utils.DebugViewer.DebugView.MsgTypes.Warning, PRIRENIX.Utils.DebugViewer.DebugView.MsgSubTypes.None, "AppCfg", "bLoadValsFromFile", "Ignoring DLL's \"App.Config\"...");
				// The DLL file check above only affects logging. The flag is cleared here, so the
				// mapped configuration below is not opened, config stays null, and every value
				// comes from the application's appSettings.
				bDllCfgValid = false;

				try
				{
					// Open App.Config of DLL..
					if (bDllCfgValid)
					{
						config = System.Configuration.ConfigurationManager.OpenMappedExeConfiguration(
							new System.Configuration.ExeConfigurationFileMap { ExeConfigFilename = strFilePathDLL }, System.Configuration.ConfigurationUserLevel.None);
					}
				}
				catch (Exception ex)
				{
					str1 = "No connection to DLL's \"App.Config\" File..." + ex.Message;
					PRIRENIX.Utils.DebugViewer.DebugView.Write(PRIRENIX.Utils.DebugViewer.DebugView.MsgTypes.Warning, PRIRENIX.Utils.DebugViewer.DebugView.MsgSubTypes.None, "AppCfg", "bLoadValsFromFile", str1);
				}



				// Load Debug_bEn
				try
				{
					bValOk = true;
					wTempVal = 0;

					// Numeric flag: any value from 1 to 65535 enables it and 0 disables it. Text
					// such as "true" or "-1" makes ushort.Parse throw, so the current value is
					// kept and counted as a default; for example, "2" turns debugging on.
					str1 = strGet1ValFromFile(bAppCfgValid, config, "CI3GS_DEBUG_EN");
					if ((str1 == null) || (str1 == ""))
					{
						bValOk = false;
					}

					if (bValOk)
					{
						wTempVal = ushort.Parse(str1);
					}
				}
				catch
				{
					bValOk = false;
				}

				if (bValOk)
				{
					m_Debug_bEn = (wTempVal > 0) ? true : false;
				}
				else
				{
					bDefValuesUsed = true;
				}
				// The def= part logs True when the value shown was not taken from the file.
				str2 = ("[Val]: CI3GS_DEBUG_EN = " + m_Debug_bEn.ToString() + " (def=" + (!bValOk).ToString() + ").");
				PRIRENIX.Utils.DebugViewer.DebugView.Write(PRIRENIX.Utils.DebugViewer.DebugView.MsgTypes.InfoEx, PRIRENIX.Utils.DebugViewer.DebugView.MsgSubTypes.None, "AppCfg", "bLoadValsFromFile", str2);


				// Load Debug_iLevel
				try
				{
					bValOk = true;
					wTempVal = 0;

					str1 = strGet1ValFromFile(bAppCfgValid, config, "CI3GS_DEBUG_LEVEL");
					if ((str1 == null) || (str1 == ""))
					{
						bValOk = false;
					}

					if (bValOk)
					{
						wTempVal = ushort.Parse(str1);
					}
				}
				catch
				{
					bValOk = false;
				}

				if (bValOk)
				{
					// Stored without clamping, so "250" gives level 250.
					m_Debug_iLevel = wTempVal;
				}
				else
				{
					bDefValuesUsed = true;
				}
				str2 = ("[Val]: CI3GS_DEBUG_LEVEL = " + m_Debug_iLevel.ToString() + " (def=" + (!bValOk).ToString() + ").");
				PRIRENIX.Utils.DebugViewer.DebugView.Write(PRIRENIX.Utils.DebugViewer.DebugView.MsgTypes.InfoEx, PRIRENIX.Utils.DebugViewer.DebugView.MsgSubTypes.None, "AppCfg", "bLoadValsFromFile", str2);


				// Load Debug_bLogFileEn
				try
				{
					bValOk = true;
					wTempVal = 0;

					str1 = strGet1ValFromFile(bAppCfgValid, config, "CI3GS_DEBUG_LOGFILE_EN");
					if ((str1 == null) || (str1 == ""))
					{
						bValOk = false;
					}

					if (bValOk)
					{
						wTempVal = ushort.Parse(str1);
					}
				}
				catch
				{
					bValOk = false;
				}

				if (bValOk)
				{
					m_Debug_bLogFileEn = (wTempVal > 0) ? true : false;
				}
				else
				{
					bDefValuesUsed = true;
				}
				str2 = ("[Val]: CI3GS_DEBUG_LOGFILE_EN = " + m_Debug_bLogFileEn.ToString() + " (def=" + (!bValOk).ToString() + ").");
				PRIRENIX.Utils.DebugViewer.DebugView.Write(PRIRENIX.Utils.DebugViewer.DebugView.MsgTypes.InfoEx, PRIRENIX.Utils.DebugViewer.DebugView.MsgSubTypes.None, "AppCfg", "bLoadValsFromFile", str2);


				// Load Debug_strLogFilePath
				try
				{
					bValOk = true;
					wTempVal = 0;

					str1 = strGet1ValFromFile(bAppCfgValid, config, "CI3GS_DEBUG_LOGFILE_PATH");
					if ((str1 == null) || (str1 == ""))
					{
						bValOk = false;
					}

					if (bValOk)
					{
						// The path must be 1 to 512 characters long; a longer one is rejected and
						// the earlier path stays.
						if ((str1.Length <= 0) || (str1.Length > 512))
						{
							bValOk = false;
						}
					}
				}
				catch
				{
					bValOk = false;
				}

				if (bValOk)
				{
					m_Debug_strLogFilePath = str1;
				}
				else
				{
					bDefValuesUsed = true;
				}
				str2 = ("[Val]: CI3GS_DEBUG_LOGFILE_PATH = " + m_Debug_strLogFilePath + " (def=" + (!bValOk).ToString() + ").");
				PRIRENIX.Utils.DebugViewer.DebugView.Write(PRIRENIX.Utils.DebugViewer.DebugView.MsgTypes.InfoEx, PRIRENIX.Utils.DebugViewer.DebugView.MsgSubTypes.None, "AppCfg", "bLoadValsFromFile", str2);

				// This comes after both the flag and the path are loaded, so the listener receives
				// the final path. With log-file output off, no listener is added here.
				if (m_Debug_bLogFileEn)
				{
					PRIRENIX.Utils.DebugViewer.DebugView.bSetListener_TextFile(m_Debug_strLogFilePath);
				}


				// ----------
				// Load Sound_bEn
				try
				{
					bValOk = true;
					wTempVal = 0;

					str1 = strGet1ValFromFile(bAppCfgValid, config, "CI3GS_SOUND_EN");
					if ((str1 == null) || (str1 == ""))
					{
						bValOk = false;
					}

					if (bValOk)
					{
						wTempVal = ushort.Parse(str1);
					}
				}
				catch
				{
					bValOk = false;
				}

				if (bValOk)
				{
					m_Sound_bEn = (wTempVal > 0) ? true : false;
				}
				else
				{
					bDefValuesUsed = true;
				}
				str2 = ("[Val]: CI3GS_SOUND_EN = " + m_Sound_bEn.ToString() + " (def=" + (!bValOk).ToString() + ").");
				PRIRENIX.Utils.DebugViewer.DebugView.Write(PRIRENIX.Utils.DebugViewer.DebugView.MsgTypes.InfoEx, PRIRENIX.Utils.DebugViewer.DebugView.MsgSubTypes.None, "AppCfg", "bLoadValsFromFile", str2);


				// ------------
				// Load OprMode
				try
				{
					bValOk = true;
					wTempVal = 0;

					str1 = strGet1ValFromFile(bAppCfgValid, config, "CI3GS_OPRMODE");
					if ((str1 == null) || (str1 == ""))
					{
						bValOk = false;
					}

					if (bValOk)
					{
						// Any non-empty value counts as read. "Simulation" in any letter case
						// gives true, while other text such as "live" turns simulation off without
						// being counted as a default.
						if (str1.ToLower() == "simulation")
						{
							wTempVal = 1;
						}
					}
				}
				catch
				{
					bValOk = false;
				}

				if (bValOk)
				{
					m_OprMode_bSimulation = (wTempVal > 0) ? true : false;
				}
				else
				{
					bDefValuesUsed = true;
				}
				str2 = ("[Val]: CI3GS_OPRMODE (simulation) = " + m_OprMode_bSimulation.ToString() + " (def=" + (!bValOk).ToString() + ").");
				PRIRENIX.Utils.DebugViewer.DebugView.Write(PRIRENIX.Utils.DebugViewer.DebugView.MsgTypes.InfoEx, PRIRENIX.Utils.DebugViewer.DebugView.MsgSubTypes.None, "AppCfg", "bLoadValsFromFile", str2);

				// Load ErrGen_bEn
				try
				{
					bValOk = true;
					wTempVal = 0;

					str1 = strGet1ValFromFile(bAppCfgValid, config, "CI3GS_ERRGEN_EN");
					if ((str1 == null) || (str1 == ""))
					{
						bValOk = false;
					}

					if (bValOk)
					{
						wTempVal = ushort.Parse(str1);
					}
				}
				catch
				{
					bValOk = false;
				}

				if (bValOk)
				{
					m_ErrGen_bEn = (wTempVal > 0) ? true : false;
				}
				else
				{
					bDefValuesUsed = true;
				}
				str2 = ("[Val]: CI3GS_ERRGEN_EN = " + m_ErrGen_bEn.ToString() + " (def=" + (!bValOk).ToString() + ").");
				PRIRENIX.Utils.DebugViewer.DebugView.Write(PRIRENIX.Utils.DebugViewer.DebugView.MsgTypes.InfoEx, PRIRENIX.Utils.DebugViewer.DebugView.MsgSubTypes.None, "AppCfg", "bLoadValsFromFile", str2);


				// Load ErrGen_iPercentage
				try
				{
					bValOk = true;
					wTempVal = 0;

					str1 = strGet1ValFromFile(bAppCfgValid, config, "CI3GS_ERRGEN_PERCENTAGE");
					if ((str1 == null) || (str1 == ""))
					{
						bValOk = false;
					}

					if (bValOk)
					{
						wTempVal = ushort.Parse(str1);
						// Out-of-range values are clamped rather than rejected: "250" stores 100,
						// while "-5" fails to parse and keeps the current value.
						if (wTempVal > 100)
						{
							wTempVal = 100;
						}
					}
				}
				catch
				{
					bValOk = false;
				}

				if (bValOk)
				{
					m_ErrGen_iPercentage = wTempVal;
				}
				else
				{
					bDefValuesUsed = true;
				}
				// The "000" format pads to three digits, so 5 is logged as 005.
				str2 = ("[Val]: CI3GS_ERRGEN_PERCENTAGE = " + m_ErrGen_iPercentage.ToString("000") + " (def=" + (!bValOk).ToString() + ").");
				PRIRENIX.Utils.DebugViewer.DebugView.Write(PRIRENIX.Utils.DebugViewer.DebugView.MsgTypes.InfoEx, PRIRENIX.Utils.DebugViewer.DebugView.MsgSubTypes.None, "AppCfg", "bLoadValsFromFile", str2);

				// Any key that fell back makes the whole load report false, even though the other
				// keys were applied.
				bRetVal = (!bDefValuesUsed);
			}
			catch (Exception ex)
			{
				// An exception reaching this point stops loading, so the keys after it are not
				// read and keep their earlier values.
				str1 = "fatal error..." + ex.Message;
				PRIRENIX.Utils.DebugViewer.DebugView.Write(PRIRENIX.Utils.DebugViewer.DebugView.MsgTypes.Error, PRIRENIX.Utils.DebugViewer.DebugView.MsgSubTypes.None, "AppCfg", "bLoadValsFromFile", str1);
				bRetVal = false;
			}

			return bRetVal;
		}
	}
}
