using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using CI3RC;
using Newtonsoft.Json.Linq;
using Xunit;
using RCTransResult = CI3RC.sclsCI3RC.RCTransResult;

/// <summary>CI3RC against the licence-server stand-in, which every test starts on 127.0.0.1 and stops.</summary>
public class CI3RCTests : IDisposable
{
    readonly string m_strServerDir = TestUtil.NewDir("rcserver");
    readonly Process m_server;

    public CI3RCTests()
    {
        // Port 0 lets the OS pick a port. It is known to be free only until Stop, before the
        // server binds it.
        var free = new TcpListener(IPAddress.Loopback, 0);
        free.Start();
        int iPort = ((IPEndPoint)free.LocalEndpoint).Port;
        free.Stop();
        m_server = Process.Start(new ProcessStartInfo(Path.Combine(TestUtil.BinDir, "CI3RCServer.exe"), iPort + " \"" + m_strServerDir + "\"")
            { UseShellExecute = false, RedirectStandardOutput = true });
        // ReadLine blocks until the server prints its first line, so no request is sent before it
        // listens.
        Assert.Contains("listening", m_server.StandardOutput.ReadLine());

        sclsCI3RC.InitVars();
        // xUnit builds a new instance for each test, so the statics are set again for every test.
        sclsCI3RC.WebUtilsProps_RC_strURIBase = "http://127.0.0.1:" + iPort;
    }

    public void Dispose()
    {
        // HasExited guards the second call: NoServer_GivesServerAccessError calls Dispose itself,
        // and xUnit calls it again.
        if (!m_server.HasExited) { m_server.Kill(); m_server.WaitForExit(); }
    }

    /// <summary>Each licence conversion calls ZalleRoAPI.initApi, which holds a named mutex for the calling thread: give it back.</summary>
    static T WithZalleRo<T>(Func<T> call)
    {
        // An ApplicationException from finalizeApi is ignored, so it cannot replace the call's own
        // result or exception.
        try { return call(); }
        finally { try { ZalleRo.ZalleRoAPI.finalizeApi(); } catch (ApplicationException) { } }
    }

    void StoreCustomerDetails(string strComputer)
    {
        // The server answers the customer details from the file named by the computer serial.
        File.WriteAllText(Path.Combine(m_strServerDir, "userdata_" + strComputer + ".json"),
            "{\"client_name\":\"Acme\",\"vat\":\"5123\",\"phone\":\"03-1234567\",\"email\":\"a@acme.example\"}");
    }

    [Fact]
    public void InitVars_RequestPropsHoldVersionAndStableComputerSerial()
    {
        Assert.True(sclsCI3RC.RC_GSLicense_bSetRequestProps());
        var props = sclsCI3RC.RC_GSLicence_sReqProps;
        Assert.Matches(@"^V\d{2}p\d{4}$", props.strVersion_App);
        Assert.Matches("^[0-9A-F]{4}(-[0-9A-F]{4}){3}$", props.strSerialNo_Computer);

        // The serial must survive InitVars, so it cannot be random per call.
        sclsCI3RC.InitVars();
        sclsCI3RC.RC_GSLicense_bSetRequestProps();
        Assert.Equal(props.strSerialNo_Computer, sclsCI3RC.RC_GSLicence_sReqProps.strSerialNo_Computer);
    }

    [Fact]
    public void LicenceFromServer_IsRefusedWithTheAnswersFields()
    {
        StoreCustomerDetails("SN-2");

        var res = WithZalleRo(() => sclsCI3RC.RC_GSLicense_eLoad(false, "SN-2", "DEV 2", "V02p0003"));

        Assert.Equal(RCTransResult.OK, res.Item1);
        // Item3 false means the licence was refused, yet the fields are still filled from the
        // answer.
        Assert.False(res.Item3);
        var info = sclsCI3RC.RC_GSLicence_sInfo;
        Assert.True(info.bGSLinkValid);
        Assert.False(info.bTotalEn);
        Assert.Equal(0, info.iAccountCheckDays);
        Assert.Equal("", info.strPermittedBanks);
        Assert.Equal(("V02p0003", "SN-2", "DEV 2"), (info.strVersion_App, info.strSerialNo_Computer, info.strSerialNo_Device));
        Assert.Equal(("Acme", "5123", "03-1234567", "a@acme.example"), (info.client_name, info.vat, info.phone, info.email));
        // ip is the address the server saw the request come from.
        Assert.Equal(("SN-2", "DEV 2", "127.0.0.1"), (sclsCI3RC.RC_GSLicence_sInfoRaw.id, sclsCI3RC.RC_GSLicence_sInfoRaw.hw_serial_number, sclsCI3RC.RC_GSLicence_sInfoRaw.ip));
    }

    [Fact]
    public void LicenceFromFile_GivesItsFields()
    {
        string strFile = Path.Combine(m_strServerDir, "licence.json");
        File.WriteAllText(strFile, "{\"id\":\"7\",\"hw_serial_number\":\"DEV7\",\"sw_serial_number\":\"SN-7\",\"authorized\":0,\"support\":1," +
            "\"days\":10,\"allbanks\":0,\"banks\":\"12,31\",\"tracking\":1,\"dandb\":1,\"promolink\":\"http:\\\\/\\\\/promo.example/a\"," +
            "\"client_name\":\"Acme\",\"vat\":\"5123\",\"phone\":\"03-1234567\",\"email\":\"a@acme.example\"}");

        Assert.Equal(RCTransResult.OK, WithZalleRo(() => sclsCI3RC.RC_GSLicense_eLoadFromFile(strFile)));

        var info = sclsCI3RC.RC_GSLicence_sInfo;
        Assert.Equal((false, true, 10, "12,31"), (info.bTotalEn, info.bAppUpdateEn, info.iAccountCheckDays, info.strPermittedBanks));
        Assert.Equal((1, 1, "http://promo.example/a"), (info.tracking, info.dandb, info.promolink));
        Assert.Equal("7", sclsCI3RC.RC_GSLicence_sInfoRaw.id);
        // All banks: the permitted list says so with -1.
        File.WriteAllText(strFile, File.ReadAllText(strFile).Replace("\"allbanks\":0", "\"allbanks\":1"));
        Assert.Equal(RCTransResult.OK, WithZalleRo(() => sclsCI3RC.RC_GSLicense_eLoadFromFile(strFile)));
        Assert.Equal("-1", sclsCI3RC.RC_GSLicence_sInfo.strPermittedBanks);
        Assert.Equal(RCTransResult.Err_Params, sclsCI3RC.RC_GSLicense_eLoadFromFile(strFile + ".missing"));
    }

    [Fact]
    public void AppInfo_SendsTheConfigXmlAndFailsOnABrokenOne()
    {
        // RC_GSAppInfo_eSend reads CI3GS_Config.xml from the current directory.
        Directory.SetCurrentDirectory(TestUtil.NewDir("rc_appinfo"));
        string strXml = "<CI3GS_Config><Bank>12</Bank></CI3GS_Config>";
        File.WriteAllText("CI3GS_Config.xml", strXml);

        Assert.Equal(RCTransResult.OK, sclsCI3RC.RC_GSAppInfo_eSend(false, "SN-3", "DEV3"));
        Assert.Equal(strXml, File.ReadAllText(Path.Combine(m_strServerDir, "appinfo_SN-3.xml")));

        File.WriteAllText("CI3GS_Config.xml", "<CI3GS_Config><Bank>12");
        // The server refuses malformed XML and stores nothing.
        Assert.Equal(RCTransResult.Err_WEB_StatusFailure, sclsCI3RC.RC_GSAppInfo_eSend(false, "SN-3b", "DEV3"));
        Assert.False(File.Exists(Path.Combine(m_strServerDir, "appinfo_SN-3b.xml")));
    }

    [Fact]
    public void LicenceWithoutCustomerDetails_AsksForThemAndPostsThem()
    {
        // A Forms timer ticks only while this thread pumps messages, which the modal details form
        // does. It stops before filling in the form so that a second tick cannot reach the closing
        // form.
        var timer = new Timer { Interval = 200 };
        timer.Tick += (s, e) =>
        {
            var form = Application.OpenForms.OfType<UserDetailsUpdateForm>().FirstOrDefault();
            if (form == null) return;
            timer.Stop();
            TestUtil.Get<TextBox>(form, "txtCompanyName").Text = "Acme";
            TestUtil.Get<TextBox>(form, "txtVat").Text = "5123";
            TestUtil.Get<TextBox>(form, "txtPhone").Text = "03-1234567";
            TestUtil.Get<TextBox>(form, "txtEmail").Text = "a@acme.example";
            TestUtil.Get<Button>(form, "btnOK").PerformClick();
        };
        timer.Start();

        var res = WithZalleRo(() => sclsCI3RC.RC_GSLicense_eLoad(false, "SN-4", "DEV4", "V01p0001"));
        timer.Dispose();

        Assert.Equal(RCTransResult.OK, res.Item1);
        JObject posted = JObject.Parse(File.ReadAllText(Path.Combine(m_strServerDir, "userdata_SN-4.json")));
        Assert.Equal(("Acme", "5123", "03-1234567", "a@acme.example"),
            ((string)posted["client_name"], (string)posted["vat"], (string)posted["phone"], (string)posted["email"]));
    }

    [Fact]
    public void NoServer_GivesServerAccessError()
    {
        // Stopping the server early leaves the port refusing connections.
        Dispose();

        var res = sclsCI3RC.RC_GSLicense_eLoad(false, "SN-5", "DEV5", "V01p0001");

        Assert.Equal(RCTransResult.Err_WEB_ServerAccess, res.Item1);
    }
}
