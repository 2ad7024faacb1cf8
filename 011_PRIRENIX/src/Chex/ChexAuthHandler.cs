using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;

using DalriNia;
using Newtonsoft.Json.Linq;
using PRIRENIX.Utils.DebugViewer;

namespace PRIRENIX
{
    /// <summary>
    /// One sign-in to CheX, the service at the config's MobileUrl, as its forms make it step by step: user and
    /// password (the service sends a one-time code), the code (the service offers the user's workspaces), then the
    /// workspace. Each step sets <see cref="Succeded"/>; a refused step leaves the service's reason in
    /// <see cref="ErrorMessage"/>.
    /// </summary>
    public class ChexAuthHandler
    {
        public bool Succeded = false;
        public string ErrorMessage = "";

        /// <summary>The workspaces the service offers after the code: id and name.</summary>
        public List<KeyValuePair<string, string>> Workspaces = new List<KeyValuePair<string, string>>();
        public string WorkspaceId = "";

        private string m_strSession = "";

        public bool bLogin(string strUser, string strPassword)
        {
            return bPost("login", new JObject { ["username"] = strUser, ["password"] = strPassword }, answer => m_strSession = (string)answer["session"]);
        }

        public bool bVerifyOTP(string strCode)
        {
            return bPost("otp", new JObject { ["session"] = m_strSession, ["code"] = strCode },
                         answer => Workspaces = answer["workspaces"].Select(w => new KeyValuePair<string, string>((string)w["id"], (string)w["name"])).ToList());
        }

        public bool bChooseWorkspace(string strWorkspaceId)
        {
            return bPost("workspace", new JObject { ["session"] = m_strSession, ["workspaceId"] = strWorkspaceId }, answer => WorkspaceId = (string)answer["id"]);
        }

        /// <summary>
        /// Posts one step's JSON to MobileUrl/api/v2/auth/{strStep} and hands the answer to onAnswer; an error
        /// answer's "error" (else the failure's message) becomes ErrorMessage.
        /// </summary>
        private bool bPost(string strStep, JObject request, Action<JObject> onAnswer)
        {
            Succeded = false;
            ErrorMessage = "";
            try
            {
                string strUrl;
                lock (FileConfig.lockGenAccess) { strUrl = (FileConfig.cfg.val.General.MobileUrl ?? "").Trim(); }

                HttpWebRequest web = (HttpWebRequest)WebRequest.Create(strUrl.TrimEnd('/') + "/api/v2/auth/" + strStep);
                web.Method = "POST";
                web.ContentType = "application/json; charset=UTF-8";
                web.Timeout = 10000;
                byte[] body = Encoding.UTF8.GetBytes(request.ToString());
                using (Stream s = web.GetRequestStream()) { s.Write(body, 0, body.Length); }

                try
                {
                    using (WebResponse response = web.GetResponse())
                    using (StreamReader reader = new StreamReader(response.GetResponseStream()))
                    {
                        onAnswer(JObject.Parse(reader.ReadToEnd()));
                        Succeded = true;
                    }
                }
                catch (WebException ex) when (ex.Response != null)
                {
                    using (StreamReader reader = new StreamReader(ex.Response.GetResponseStream()))
                    {
                        string strAnswer = reader.ReadToEnd();
                        ErrorMessage = strAnswer.TrimStart().StartsWith("{") ? (string)JObject.Parse(strAnswer)["error"] ?? ex.Message : ex.Message;
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorMessage = ex.Message;
            }

            DebugView.Write(Succeded ? DebugView.MsgTypes.Info : DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None, "ChexAuthHandler", "bPost",
                            "CheX sign-in \"" + strStep + "\" " + (Succeded ? "OK." : "Refused..." + ErrorMessage));
            return Succeded;
        }
    }
}
