// Stand-in for the three web services that CI3GS's cheque-details dialog asks before it takes a cheque (the services
// themselves are not rebuilt). It listens on http://127.0.0.1:PORT/ (default 8379), waits DELAYMS (default 0) before
// each answer, and answers from DATADIR/accounts.txt (default: the working folder), read at each request: one account
// a line, "bank|branch|account|state[|company no.|company name|company URL|text]", where state is
//   restricted  the restricted-accounts service says limited and the cheque post answers "restricted"
//   rejected    D&B rejects the company: its name, URL and the reasons in text (separated by ';')
//   disabled    D&B's call answers status 2 with text as its message
//   scan        D&B passes the account but asks for the cheque's scan
//   passes      (as any account not listed) everything passes.
// A company no. makes D&B answer status 120 to a call that does not carry that number (for a scan account: its scan).
//   GET  /limited?bank=&branch=&account=  -> {"success":true,"limited":..}; {"success":false} without three numbers
//   POST /boi/saveNewCheque (form)        -> {"success":true,"data":"valid"|"restricted"}; a post with service_status=1
//        is kept as a line of its fields in DATADIR/tracking.txt
//   POST /ZENMETROProductsWS (SOAP)       -> WMCheckAccountOrCompanyByScannedCheck, WMInsertScanCheck (a JPEG scan is
//        kept as scans/{n}.jpg and its other fields as a line of scans.txt)
// Every request is logged as a line of DATADIR/requests.log.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml.Linq;
using Newtonsoft.Json.Linq;

static class Program
{
    static readonly XNamespace s_soap = "http://schemas.xmlsoap.org/soap/envelope/";
    static readonly XNamespace s_ns = "http://www.garnora.co.il";
    static readonly object s_lock = new object();
    static string s_dataDir;
    static int s_delayMs;

    static int Main(string[] args)
    {
        int port = args.Length > 0 ? int.Parse(args[0]) : 8379;
        s_dataDir = Path.GetFullPath(args.Length > 1 ? args[1] : ".");
        s_delayMs = args.Length > 2 ? int.Parse(args[2]) : 0;
        Directory.CreateDirectory(Path.Combine(s_dataDir, "scans"));

        var listener = new HttpListener();
        listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        listener.Start();
        Console.WriteLine("AccountCheckServer stand-in listening on http://127.0.0.1:" + port + "/ , data in " + s_dataDir);
        while (true)
        {
            HttpListenerContext ctx = listener.GetContext();
            ThreadPool.QueueUserWorkItem(_ =>
            {
                try { Handle(ctx); }
                catch (Exception e) { Console.WriteLine("Error: " + e); ctx.Response.Abort(); }
            });
        }
    }

    static void Handle(HttpListenerContext ctx)
    {
        string body = new StreamReader(ctx.Request.InputStream, Encoding.UTF8).ReadToEnd();
        string path = ctx.Request.Url.AbsolutePath;
        Thread.Sleep(s_delayMs);
        string answer, type = "application/json";
        if (path == "/limited")
        {
            Log("GET " + ctx.Request.Url.PathAndQuery);
            Dictionary<string, string> q = Form(ctx.Request.Url.Query.TrimStart('?'));
            string[] acc = Account(Get(q, "bank"), Get(q, "branch"), Get(q, "account"));
            answer = acc == null ? "{\"success\":false}" : new JObject { ["success"] = true, ["limited"] = acc[3] == "restricted" }.ToString();
        }
        else if (path == "/boi/saveNewCheque" && ctx.Request.HttpMethod == "POST")
        {
            Log("POST " + path);
            Dictionary<string, string> f = Form(body);
            string[] acc = Account(Get(f, "bank_number"), Get(f, "branch_number"), Get(f, "account_number"));
            if (Get(f, "service_status") == "1")
                Append("tracking.txt", string.Join("&", f.Select(p => p.Key + "=" + p.Value)));
            answer = acc == null ? "{\"success\":false}" : new JObject { ["success"] = true, ["data"] = acc[3] == "restricted" ? "restricted" : "valid" }.ToString();
        }
        else if (path == "/ZENMETROProductsWS" && ctx.Request.HttpMethod == "POST")
        {
            XElement call = XDocument.Parse(body).Root.Element(s_soap + "Body").Elements().First();
            Log("SOAP " + call.Name.LocalName);
            answer = Soap(call);
            type = "text/xml; charset=utf-8";
        }
        else
        {
            ctx.Response.StatusCode = 404;
            answer = "{\"success\":false}";
        }
        byte[] data = Encoding.UTF8.GetBytes(answer);
        ctx.Response.ContentType = type;
        // No connection is kept for a next call: a client's kept one would outlive a stand-in started again.
        ctx.Response.KeepAlive = false;
        ctx.Response.OutputStream.Write(data, 0, data.Length);
        ctx.Response.Close();
    }

    /// <summary>The D&amp;B operation's answer, from the account it names.</summary>
    static string Soap(XElement call)
    {
        Func<string, string> arg = n => (string)call.Elements().FirstOrDefault(e => e.Name.LocalName == n) ?? "";
        string op = call.Name.LocalName;
        string[] acc = Account(arg("BankCode"), arg("BranchCode"), arg("AccountNumber")) ?? new string[] { "", "", "", "passes" };
        string Field(int i) => acc.Length > i ? acc[i] : "";
        int status = 1;
        string message = "OK";
        // An account D&B asks a scan for is taken without the number; its scan must carry it.
        if (Field(4) != "" && arg("RegisNumber") != Field(4) && (acc[3] != "scan" || op == "WMInsertScanCheck")) { status = 120; message = "Company number missing or wrong"; }
        else if (acc[3] == "disabled") { status = 2; message = Field(7); }

        XElement result;
        if (op == "WMCheckAccountOrCompanyByScannedCheck")
        {
            result = new XElement(s_ns + (op + "Result"),
                new XElement(s_ns + "CheckAccountOrCompanyResult", new XElement(s_ns + "CheckAccountOrCompanyResultCode", acc[3] == "rejected" ? 0 : 1)),
                new XElement(s_ns + "CompanyName", Field(5)),
                new XElement(s_ns + "CompanyURL", Field(6)),
                new XElement(s_ns + "NeedScannedCheck", acc[3] == "scan" ? 1 : 0),
                new XElement(s_ns + "RejectFactorsArray", acc[3] != "rejected" ? null :
                    Field(7).Split(';').Select(r => new XElement(s_ns + "RejectFactor", new XElement(s_ns + "RejectFactorDescription", r)))));
        }
        else if (op == "WMInsertScanCheck")
        {
            byte[] jpeg;
            try { jpeg = Convert.FromBase64String(arg("CheckImage")); } catch (FormatException) { jpeg = new byte[0]; }
            bool ok = status == 1 && jpeg.Length > 2 && jpeg[0] == 0xFF && jpeg[1] == 0xD8;
            if (ok)
            {
                lock (s_lock)
                {
                    int n = Directory.GetFiles(Path.Combine(s_dataDir, "scans")).Length + 1;
                    File.WriteAllBytes(Path.Combine(s_dataDir, "scans", n + ".jpg"), jpeg);
                    Append("scans.txt", string.Join("&", call.Elements().Where(e => e.Name.LocalName != "CheckImage" && e.Name.LocalName != "PassWord")
                                                                       .Select(e => e.Name.LocalName + "=" + e.Value)));
                }
            }
            else if (status == 1) { status = 0; message = "No JPEG scan"; }
            result = new XElement(s_ns + (op + "Result"), ok ? "true" : "false");
        }
        else
        {
            result = null;
            status = 0;
            message = "Unknown operation " + op;
        }
        return new XDocument(new XElement(s_soap + "Envelope", new XAttribute(XNamespace.Xmlns + "s", s_soap), new XElement(s_soap + "Body",
            new XElement(s_ns + (op + "Response"), result,
                new XElement(s_ns + "interOpStatus", new XElement(s_ns + "StatusMessage", message), new XElement(s_ns + "StatusOk", status)))))).ToString();
    }

    /// <summary>The account's line of accounts.txt split at '|' (state "passes" when it is not listed); null when the
    /// bank, branch or account is no number.</summary>
    static string[] Account(string bank, string branch, string account)
    {
        long[] key = new long[3];
        string[] given = { bank, branch, account };
        for (int i = 0; i < 3; i++)
            if (!long.TryParse(given[i], out key[i])) return null;
        string file = Path.Combine(s_dataDir, "accounts.txt");
        foreach (string line in File.Exists(file) ? File.ReadAllLines(file) : new string[0])
        {
            string[] f = line.Split('|');
            long n;
            if (f.Length >= 4 && Enumerable.Range(0, 3).All(i => long.TryParse(f[i], out n) && n == key[i])) return f;
        }
        return new[] { bank, branch, account, "passes" };
    }

    static Dictionary<string, string> Form(string text)
    {
        var form = new Dictionary<string, string>();
        foreach (string pair in text.Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries))
        {
            string[] kv = pair.Split(new[] { '=' }, 2);
            form[Uri.UnescapeDataString(kv[0].Replace('+', ' '))] = kv.Length > 1 ? Uri.UnescapeDataString(kv[1].Replace('+', ' ')) : "";
        }
        return form;
    }

    static string Get(Dictionary<string, string> form, string key) => form.TryGetValue(key, out string v) ? v : null;

    static void Log(string line) => Append("requests.log", line);

    static void Append(string file, string line)
    {
        lock (s_lock) File.AppendAllText(Path.Combine(s_dataDir, file), line + "\n");
    }
}
