// Stand-in for the licence / remote-config server that CI3RC (007) calls (the product's own server is not rebuilt).
// It listens on http://127.0.0.1:PORT/ (default 8377) and keeps what it receives in DATADIR (default: the working folder):
//   GET  /license/h/{device}/s/{computer}/v/{version} -> the licence, ALWAYS refused (authorized 0, no days, no banks);
//        the customer fields are the ones posted earlier for that computer.
//   POST /appinfo/h/{device}/s/{computer}  (config XML) -> saved as appinfo_{computer}.xml when it is whole XML;
//        status "success", else "failure" with the parser's message.
//   POST /userdata/id/{id}/h/{device}/s/{computer}  (JSON) -> saved as userdata_{computer}.json.
// No argument, setting or date makes it grant a licence.
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.Linq;
using Newtonsoft.Json.Linq;

static class Program
{
    static string s_strDataDir;

    static int Main(string[] args)
    {
        int iPort = (args.Length > 0) ? int.Parse(args[0]) : 8377;
        s_strDataDir = Path.GetFullPath((args.Length > 1) ? args[1] : ".");
        Directory.CreateDirectory(s_strDataDir);

        HttpListener listener = new HttpListener();
        listener.Prefixes.Add("http://127.0.0.1:" + iPort + "/");
        listener.Start();
        Console.WriteLine("CI3RCServer stand-in listening on http://127.0.0.1:" + iPort + "/ , data in " + s_strDataDir);

        while (true)
        {
            HttpListenerContext ctx = listener.GetContext();
            try { Handle(ctx); }
            catch (Exception e) { Console.WriteLine("Error: " + e.Message); ctx.Response.Abort(); }
        }
    }

    static void Handle(HttpListenerContext ctx)
    {
        string strPath = ctx.Request.RawUrl.Split('?')[0];
        string strBody;
        using (StreamReader reader = new StreamReader(ctx.Request.InputStream, Encoding.UTF8))
            strBody = reader.ReadToEnd();

        JObject answer = null;
        int iStatus = 200;
        Match m;
        if ((m = Regex.Match(strPath, "^/license/h/([^/]*)/s/([^/]*)/v/([^/]*)$")).Success)
            answer = License(Arg(m, 1), Arg(m, 2), Arg(m, 3), ctx.Request.RemoteEndPoint.Address.ToString());
        else if (ctx.Request.HttpMethod == "POST" && (m = Regex.Match(strPath, "^/appinfo/h/([^/]*)/s/([^/]*)$")).Success)
            answer = AppInfo(Arg(m, 1), Arg(m, 2), strBody);
        else if (ctx.Request.HttpMethod == "POST" && (m = Regex.Match(strPath, "^/userdata/id/([^/]*)/h/([^/]*)/s/([^/]*)$")).Success)
        {
            JObject details = JObject.Parse(strBody);
            File.WriteAllText(DataFile("userdata_", Arg(m, 3), ".json"), details.ToString());
            answer = new JObject { ["status"] = "success" };
        }
        else
            iStatus = 404;

        Console.WriteLine(ctx.Request.HttpMethod + " " + strPath + " -> " + iStatus + " " + (answer?.ToString(Newtonsoft.Json.Formatting.None) ?? ""));
        byte[] abAnswer = Encoding.UTF8.GetBytes(answer?.ToString() ?? "");
        ctx.Response.StatusCode = iStatus;
        ctx.Response.ContentType = "application/json; charset=utf-8";
        ctx.Response.ContentLength64 = abAnswer.Length;
        ctx.Response.OutputStream.Write(abAnswer, 0, abAnswer.Length);
        ctx.Response.Close();
    }

    static JObject License(string strDevice, string strComputer, string strVersion, string strIP)
    {
        JObject licence = new JObject
        {
            ["id"] = strComputer, ["hw_serial_number"] = strDevice, ["sw_serial_number"] = strComputer,
            ["expiration_date"] = "", ["authorized"] = 0, ["support"] = 0, ["updates"] = 0, ["ip"] = strIP,
            ["outdated"] = 0, ["version"] = strVersion, ["days"] = 0, ["allbanks"] = 0, ["banks"] = "",
            ["promolink"] = "", ["tracking"] = 0, ["dandb"] = 0,
            ["email"] = "", ["phone"] = "", ["vat"] = "", ["client_name"] = "",
        };
        string strDetails = DataFile("userdata_", strComputer, ".json");
        if (File.Exists(strDetails))
        {
            JObject details = JObject.Parse(File.ReadAllText(strDetails));
            foreach (string strField in new[] { "email", "phone", "vat", "client_name" })
                licence[strField] = (string)details[strField] ?? "";
        }
        return licence;
    }

    static JObject AppInfo(string strDevice, string strComputer, string strCfgXML)
    {
        string strStatus = "success", strMessage;
        try
        {
            XDocument.Parse(strCfgXML);
            File.WriteAllText(DataFile("appinfo_", strComputer, ".xml"), strCfgXML);
            strMessage = "config XML saved (" + strCfgXML.Length + " chars)";
        }
        catch (XmlException e)
        {
            strStatus = "failure";
            strMessage = "config XML broken: " + e.Message;
        }
        return new JObject { ["sw"] = strComputer, ["hw"] = strDevice, ["status"] = strStatus, ["message"] = strMessage };
    }

    static string Arg(Match m, int i) => Uri.UnescapeDataString(m.Groups[i].Value);

    static string DataFile(string strPrefix, string strComputer, string strExt)
    {
        foreach (char c in Path.GetInvalidFileNameChars())
            strComputer = strComputer.Replace(c, '_');
        return Path.Combine(s_strDataDir, strPrefix + strComputer + strExt);
    }
}
