using System;
using System.Configuration;
using System.IO;
using System.Net;
using System.Text;

using Newtonsoft.Json.Linq;
using PRIRENIX.Utils.DebugViewer;

namespace PRIRENIX.Utils.Web
{
    /// <summary>
    /// The restricted-accounts web service that the cheque-details dialog asks before it accepts a cheque.
    /// </summary>
    public static class WebUtils
    {
        /// <summary>The service's answer about an account (or why there is none).</summary>
        public enum TransSafety { NYet, OK, UnSafe, Err_WS_CallFailure, Err_WS_NotEnoughDataForDecision }

        // The service's address: appSettings key "AccountLimited_strURI" of CI3GS.exe.config.
        private const string c_AccountLimited_strURI_SettingKey = "AccountLimited_strURI";

        /// <summary>
        /// Asks the service whether the account is restricted: GET {AccountLimited_strURI}?bank=..&amp;branch=..&amp;account=..,
        /// answered by JSON {"success":true,"limited":true|false}. A restricted account is UnSafe, a free one OK, an answer
        /// without success NotEnoughDataForDecision; no answer within iTimeoutMs (or none that reads) is a call failure.
        /// </summary>
        public static TransSafety WEB_eIsAccountLimited(string strBankNo, string strBranchNo, string strAccountNo, int iTimeoutMs)
        {
            TransSafety eRes = TransSafety.Err_WS_CallFailure;
            try
            {
                string strURI = ConfigurationManager.AppSettings[c_AccountLimited_strURI_SettingKey];
                if (string.IsNullOrWhiteSpace(strURI))
                {
                    DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "WebUtils", "WEB_eIsAccountLimited", "No \"" + c_AccountLimited_strURI_SettingKey + "\" setting...");
                    return eRes;
                }

                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(strURI.Trim() + "?bank=" + Uri.EscapeDataString(strBankNo ?? "") +
                                                                            "&branch=" + Uri.EscapeDataString(strBranchNo ?? "") + "&account=" + Uri.EscapeDataString(strAccountNo ?? ""));
                request.Timeout = iTimeoutMs;
                request.ReadWriteTimeout = iTimeoutMs;
                string strAnswer;
                using (WebResponse response = request.GetResponse())
                using (StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
                {
                    strAnswer = reader.ReadToEnd();
                }

                JObject j = JObject.Parse(strAnswer);
                eRes = !j.Value<bool>("success") ? TransSafety.Err_WS_NotEnoughDataForDecision :
                       j.Value<bool>("limited") ? TransSafety.UnSafe : TransSafety.OK;
                DebugView.Write(eRes == TransSafety.OK ? DebugView.MsgTypes.Info : DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "WebUtils", "WEB_eIsAccountLimited",
                                "End(" + eRes.ToString() + ") - Bank=" + strBankNo + ", Branch=" + strBranchNo + ", Account=" + strAccountNo + ".");
            }
            catch (Exception ex)
            {
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "WebUtils", "WEB_eIsAccountLimited", "Call Failure..." + ex.Message);
                eRes = TransSafety.Err_WS_CallFailure;
            }
            return eRes;
        }
    }
}
