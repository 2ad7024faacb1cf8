// Stand-in for the CheX / mobile-scan web service that 006 reaches through the configuration's MobileUrl, and for the
// CI3 service's first-time SFTP registration (006's setting SftpRequestUrl). It listens on http://127.0.0.1:PORT/
// (default 8378) and keeps what it receives in DATADIR (default: the working folder):
//   POST .../sftprequest/id/{id}/h/{hw}/s/{sw}[/{folder}]  {"BankNumber","SafeUsername"[,"pubkey"]}
//        -> kept as sftprequest_{bank}.json (with the path); a public key is added to DATADIR/authorized_keys, the file
//           the SFTP stand-in (stubs/sshd) reads when it is given the same folder: the bank lets the key in.
// The CheX calls need a non-empty api-key header (else 401); repeated slashes in a path count as one; an error's
// answer is {"error": ...}:
//   GET  .../workspace/{ws}/in/checks/images/s3  -> {"putUrl","objKey"}: a pre-signed URL on this server
//   PUT  /s3/{objKey}                            -> the body kept as s3/{objKey}
//   POST .../workspace/{ws}/in/terminal/{t}/checks  {"checks":[{...}]}  (JSON)
//   POST .../workspace/{ws}/in/checks               multipart: checks[i].{field} values and image files
//        -> each cheque kept in checks.json with a new checkID (images as images/{checkID}.{field}); the answer lists
//           the cheques with their checkIDs
//   GET  .../workspace/{ws}/in/check/micr/{bank}/{branch}/{account}/{cheque} -> {"checkID","account","checkNumber"} of a
//        kept cheque, 404 when none was received
// CI3GS's sign-in to CheX (no api-key), for the users of DATADIR/users.json, {"user":{"password","workspaces":[{"id","name"}]}}:
//   POST .../auth/login      {"username","password"} -> {"session"}; a new one-time code goes to the user: otp_{user}.txt
//   POST .../auth/otp        {"session","code"}      -> {"workspaces"}, the user's
//   POST .../auth/workspace  {"session","workspaceId"} -> that workspace, when the code was right and it is the user's
//        (401 for a wrong user, password or code, 403 for another workspace)
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;

static class Program
{
    static string s_dataDir;
    static int s_port;
    static readonly Dictionary<string, JObject> s_sessions = new Dictionary<string, JObject>();

    static int Main(string[] args)
    {
        s_port = args.Length > 0 ? int.Parse(args[0]) : 8378;
        s_dataDir = Path.GetFullPath(args.Length > 1 ? args[1] : ".");
        Directory.CreateDirectory(Path.Combine(s_dataDir, "s3"));
        Directory.CreateDirectory(Path.Combine(s_dataDir, "images"));

        var listener = new HttpListener();
        listener.Prefixes.Add("http://127.0.0.1:" + s_port + "/");
        listener.Start();
        Console.WriteLine("ChexServer stand-in listening on http://127.0.0.1:" + s_port + "/ , data in " + s_dataDir);
        while (true)
        {
            HttpListenerContext ctx = listener.GetContext();
            try { Handle(ctx); }
            catch (Exception e) { Console.WriteLine("Error: " + e); ctx.Response.Abort(); }
        }
    }

    static void Handle(HttpListenerContext ctx)
    {
        HttpListenerRequest request = ctx.Request;
        string path = Regex.Replace(request.Url.AbsolutePath, "/+", "/");
        byte[] body;
        using (var buffer = new MemoryStream())
        {
            request.InputStream.CopyTo(buffer);
            body = buffer.ToArray();
        }

        int status = 200;
        JToken answer = null;
        Match m;
        if (request.HttpMethod == "POST" && (m = Regex.Match(path, "/sftprequest/id/[^/]+/h/[^/]+/s/[^/]+(/.*)?$")).Success)
            answer = Register(path, JObject.Parse(Encoding.UTF8.GetString(body)));
        else if (request.HttpMethod == "POST" && (m = Regex.Match(path, "/auth/(login|otp|workspace)$")).Success)
            answer = SignIn(m.Groups[1].Value, JObject.Parse(Encoding.UTF8.GetString(body)), ref status);
        else if (!(request.Headers["api-key"] ?? "").Trim().Any())
            status = 401;
        else if (request.HttpMethod == "GET" && Regex.IsMatch(path, "/workspace/[^/]+/in/checks/images/s3$"))
        {
            string key = Guid.NewGuid().ToString("N");
            answer = new JObject { ["putUrl"] = "http://127.0.0.1:" + s_port + "/s3/" + key, ["objKey"] = key };
        }
        else if (request.HttpMethod == "PUT" && (m = Regex.Match(path, "^/s3/([0-9a-f]+)$")).Success)
            File.WriteAllBytes(Path.Combine(s_dataDir, "s3", m.Groups[1].Value), body);
        else if (request.HttpMethod == "POST" && Regex.IsMatch(path, "/workspace/[^/]+/in/terminal/[^/]+/checks$"))
            answer = Keep(((JArray)JObject.Parse(Encoding.UTF8.GetString(body))["checks"]).Cast<JObject>().ToList(), null);
        else if (request.HttpMethod == "POST" && Regex.IsMatch(path, "/workspace/[^/]+/in/checks$"))
            answer = KeepForm(body, request.ContentType);
        else if (request.HttpMethod == "GET" && (m = Regex.Match(path, "/workspace/[^/]+/in/check/micr/(\\d+)/(\\d+)/(\\d+)/(\\d+)$")).Success)
        {
            var micr = new[] { "bank", "branch", "account", "checkNumber" };
            JObject check = Checks().Cast<JObject>().LastOrDefault(c => micr.Select((f, i) => (long)c[f] == long.Parse(m.Groups[i + 1].Value)).All(same => same));
            if (check == null)
                status = 404;
            else
                answer = new JObject { ["checkID"] = check["checkID"], ["account"] = (long)check["account"], ["checkNumber"] = (long)check["checkNumber"] };
        }
        else
            status = 404;

        if (status != 200 && answer == null)
            answer = new JObject { ["error"] = status == 401 ? "no api-key" : "not found" };
        Console.WriteLine(request.HttpMethod + " " + path + " -> " + status);
        byte[] reply = Encoding.UTF8.GetBytes(answer?.ToString() ?? "");
        ctx.Response.StatusCode = status;
        ctx.Response.ContentType = "application/json; charset=utf-8";
        ctx.Response.ContentLength64 = reply.Length;
        ctx.Response.OutputStream.Write(reply, 0, reply.Length);
        ctx.Response.Close();
    }

    static JObject Register(string path, JObject request)
    {
        File.WriteAllText(Path.Combine(s_dataDir, "sftprequest_" + (int)request["BankNumber"] + ".json"),
            new JObject { ["path"] = path, ["request"] = request }.ToString());
        string key = ((string)request["pubkey"] ?? "").Trim();
        if (key.Length > 0)
            File.AppendAllText(Path.Combine(s_dataDir, "authorized_keys"), key + "\n");
        return new JObject { ["status"] = "success" };
    }

    /// <summary>One step of a sign-in: the user and password, the one-time code sent at the login, the workspace.</summary>
    static JToken SignIn(string step, JObject request, ref int status)
    {
        JObject session;
        if (step == "login")
        {
            string file = Path.Combine(s_dataDir, "users.json");
            string name = (string)request["username"] ?? "";
            JObject user = File.Exists(file) ? JObject.Parse(File.ReadAllText(file))[name] as JObject : null;
            if (user == null || (string)user["password"] != (string)request["password"])
            {
                status = 401;
                return new JObject { ["error"] = "wrong user or password" };
            }
            string code = new Random().Next(100000, 1000000).ToString();
            File.WriteAllText(Path.Combine(s_dataDir, "otp_" + name + ".txt"), code);
            string id = Guid.NewGuid().ToString("N");
            s_sessions[id] = new JObject { ["user"] = user, ["code"] = code, ["verified"] = false };
            return new JObject { ["session"] = id };
        }
        if (!s_sessions.TryGetValue((string)request["session"] ?? "", out session))
        {
            status = 401;
            return new JObject { ["error"] = "not signed in" };
        }
        JArray workspaces = (JArray)session["user"]["workspaces"] ?? new JArray();
        if (step == "otp")
        {
            if ((string)request["code"] != (string)session["code"])
            {
                status = 401;
                return new JObject { ["error"] = "wrong code" };
            }
            session["verified"] = true;
            return new JObject { ["workspaces"] = workspaces };
        }
        JToken workspace = (bool)session["verified"] ? workspaces.FirstOrDefault(w => (string)w["id"] == (string)request["workspaceId"]) : null;
        if (workspace == null)
        {
            status = 403;
            return new JObject { ["error"] = "workspace not offered" };
        }
        return workspace;
    }

    static JArray Checks()
    {
        string file = Path.Combine(s_dataDir, "checks.json");
        return File.Exists(file) ? JArray.Parse(File.ReadAllText(file)) : new JArray();
    }

    /// <summary>Gives each cheque a checkID, saves its images, keeps it and answers with the cheques.</summary>
    static JObject Keep(List<JObject> checks, List<Dictionary<string, byte[]>> images)
    {
        JArray kept = Checks();
        for (int i = 0; i < checks.Count; i++)
        {
            JObject check = checks[i];
            check["checkID"] = "CHK" + (kept.Count + 1);
            foreach (var image in images?[i] ?? new Dictionary<string, byte[]>())
                File.WriteAllBytes(Path.Combine(s_dataDir, "images", check["checkID"] + "." + image.Key), image.Value);
            kept.Add(check);
        }
        File.WriteAllText(Path.Combine(s_dataDir, "checks.json"), kept.ToString());
        return new JObject { ["checks"] = new JArray(checks.Select(c => new JObject { ["checkID"] = c["checkID"],
            ["bank"] = (long)c["bank"], ["branch"] = (long)c["branch"], ["account"] = (long)c["account"], ["checkNumber"] = (long)c["checkNumber"] })) };
    }

    /// <summary>A multipart form: the fields checks[i].name, values or files, gathered per cheque.</summary>
    static JObject KeepForm(byte[] body, string contentType)
    {
        Encoding bytes = Encoding.GetEncoding(28591);
        string boundary = "--" + contentType.Substring(contentType.IndexOf("boundary=") + 9);
        var checks = new SortedDictionary<int, JObject>();
        var images = new Dictionary<int, Dictionary<string, byte[]>>();
        foreach (string part in bytes.GetString(body).Split(new[] { boundary }, StringSplitOptions.None))
        {
            int split = part.IndexOf("\r\n\r\n");
            Match field = Regex.Match(part, "name=\"checks\\[(\\d+)\\]\\.([^\"]+)\"");
            if (split < 0 || !field.Success)
                continue;
            int index = int.Parse(field.Groups[1].Value);
            string content = part.Substring(split + 4);
            content = content.EndsWith("\r\n") ? content.Substring(0, content.Length - 2) : content;
            if (!checks.ContainsKey(index))
            {
                checks[index] = new JObject();
                images[index] = new Dictionary<string, byte[]>();
            }
            if (part.Substring(0, split).Contains("filename="))
                images[index][field.Groups[2].Value] = bytes.GetBytes(content);
            else
                checks[index][field.Groups[2].Value] = content;
        }
        return Keep(checks.Values.ToList(), checks.Keys.Select(i => images[i]).ToList());
    }
}
