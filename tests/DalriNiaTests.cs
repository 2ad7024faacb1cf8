using System.IO;
using System.Windows.Forms;
using DalriNia;
using Xunit;
using static DalriNia.FileConfig;

/// <summary>FileConfig's check, load and save of CI3GS_Config.xml, on the sample shipped in bin/.</summary>
public class DalriNiaTests
{
    // A scratch folder holding a copy of the shipped sample, made the working directory, so the
    // code's own default name ".\CI3GS_Config.xml" finds it, as in the programs.
    static string SampleDir(string name)
    {
        // Each test gets its own new folder, so one test's edits to the file never reach another
        // test.
        string dir = TestUtil.NewDir(name);
        File.Copy(Path.Combine(TestUtil.BinDir, "CI3GS_Config.xml"), Path.Combine(dir, "CI3GS_Config.xml"));
        // XML_eCheck, XML_eLoad and XML_eSave take no path here and resolve the default relative
        // name against the working directory, so this has to run before any of them.
        Directory.SetCurrentDirectory(dir);
        return Path.Combine(dir, "CI3GS_Config.xml");
    }

    [Fact]
    public void Check_SampleIsGood_BrokenFilesGiveTheirError()
    {
        string file = SampleDir("cfg_check");
        string good = File.ReadAllText(file);
        Assert.Equal(XMLFileStatus.OK, XML_eCheck());

        // Everything outside the Programs element is kept and an empty "<Programs></Programs>" is
        // left behind. The file stays well-formed XML, so only the no-program rule can fail.
        int start = good.IndexOf("<Programs>"), end = good.IndexOf("</Programs>");
        string noPrg = good.Substring(0, start) + "<Programs>" + good.Substring(end);
        // Renumbering program 2 as 1 gives two programs with the same ID while the count stays at
        // two.
        string twoOfOne = good.Replace("<ID>2</ID>", "<ID>1</ID>");
        var cases = new[] {
            (noPrg, XMLFileStatus.Err_Prg_None),
            (twoOfOne, XMLFileStatus.Err_Prg_IDDuplication),
            ("not xml <", XMLFileStatus.Err_File_LoadError) };
        foreach (var (text, status) in cases)
        {
            File.WriteAllText(file, text);
            Assert.Equal(status, XML_eCheck());
            // The load checks first and keeps the Cfg it had.
            cfg = new Cfg(0);
            Assert.Equal(status, XML_eLoad());
            Assert.Empty(cfg.val.KbdPrgs);
        }
    }

    [Fact]
    public void Load_FillsEverySectionFromTheSample()
    {
        SampleDir("cfg_load");
        Assert.Equal(XMLFileStatus.OK, XML_eLoad());
        CfgVals v = cfg.val;

        Assert.Equal(ScannerTypes.VisionX, v.General.eScannerType);
        Assert.Equal(ImageFormat.jpg, v.Scan.Imgs.F1.eFormat);
        Assert.True(v.Archive.bEnable);
        Assert.Equal("./Archive", v.Archive.strPath);
        Assert.Equal(ArchSubDirNameTypes.ByChequeDetails, v.Archive.SubDirs.eNameType);
        Assert.True(v.Archive.Imgs.R1.bEnable);
        Assert.Equal("Rimg1", v.Archive.Imgs.R1.strName);
        Assert.Equal(2, v.KbdPrgs.Count);
        KbdPrg prg2 = (KbdPrg)v.KbdPrgs[1];
        Assert.Equal("2", prg2.strID);
        Assert.Equal(KbdPrgWinAppearTypes.On_Reject, prg2.eWndType);
        Assert.Equal("{s=50}{c=1} {\"[Prg-2]\"}+{\": \"}C1:0atC5:0ae", prg2.strKbdTemplate);
        IOFiles_INFile inFile = (IOFiles_INFile)Assert.Single(v.IOFiles.Files_IN);
        Assert.Equal("cheques", inFile.strName);
        Assert.Equal("d", inFile.ChequeFields.strAccount);
        Assert.Equal(500000, inFile.AccountFields.iSumLimit);
        Assert.Equal("123456", ((IOFiles_OUTFile)Assert.Single(v.IOFiles.Files_OUT)).strAccountNo);
        Assert.Equal("DepositData", v.IOFiles.strArchiveName);
        Assert.Equal(2, v.UserApp.UserAppWnds.Count);
        Assert.Equal("2", ((UserAppWnd)v.UserApp.UserAppWnds[1]).strProgramID);
        CertificateSingle crt = (CertificateSingle)Assert.Single(v.Certificates.CrtItems);
        Assert.Equal("discount", crt.strBankName);
        Assert.Equal("sample", crt.strCrtPassword);

        // Without Enable_Smart the printer keeps the Enable it reads.
        string sample = File.ReadAllText("CI3GS_Config.xml");
        // The pattern needs Enable_Smart right after Enable. Dropping it and writing another
        // Enable value shows the loaded value is the one read, not one derived.
        File.WriteAllText("CI3GS_Config.xml", System.Text.RegularExpressions.Regex.Replace(sample,
            @"<Enable>off</Enable>\s*<Enable_Smart>False</Enable_Smart>", "<Enable>on_lines_2</Enable>"));
        XML_eLoad();
        Assert.Equal(PrinterEnTypes.on_lines_2, cfg.val.Printer.eEnable);
        // The sample is restored and loaded again, so cfg ends on the shipped values.
        File.WriteAllText("CI3GS_Config.xml", sample);
        XML_eLoad();
    }

    [Fact]
    public void Save_ChangedValuesComeBackAndNothingElseMoves()
    {
        string file = SampleDir("cfg_save");
        Assert.Equal(XMLFileStatus.OK, XML_eLoad());
        // List entries below are taken out, changed and stored back by index, and cfg is assigned
        // again, so the save sees every change however the entries are held.
        Cfg c = cfg;
        c.val.General.eScannerType = ScannerTypes.IDeal;
        c.val.General.QrKey = "CTRL+Q";
        c.val.Feeder.iDelayMs = 500;
        c.val.Scan.Imgs.R1.iResolution = 300;
        c.val.Archive.SubDirs.bEnable = true;
        c.val.Archive.Imgs.F1.eNameType = ArchImageNameTypes.ByTime;
        c.val.ArchiveEx.bEnable = true;
        c.val.ArchiveEx.strPath = ".\\Second";
        // The loader derives eEnable from Enable_Smart (on_lines_4 or off).
        c.val.Printer.bEnableSmart = true;
        c.val.Printer.eEnable = PrinterEnTypes.on_lines_4;
        c.val.Micr.eFont = MicrFontTypes.E13B;
        c.val.DoubleFeed.iPower = 20;
        c.val.Device.bAutoFeed = true;
        c.val.DB_CheckInput.SubsCode = 7;
        c.val.Data.strTargetPath = ".\\db.txt";
        c.val.gui.eDateFieldInitTyp = GUIDateFieldInitTypes.Today;
        c.val.IOFiles.eVisualMode = IOFiles_VisualMode.GUI_OFF;
        c.val.IOFiles.bDupMerge = true;
        IOFiles_INFile inFile = (IOFiles_INFile)c.val.IOFiles.Files_IN[0];
        inFile.eOprMode = IOFiles_INFile_OprMode.Listen;
        c.val.IOFiles.Files_IN[0] = inFile;
        // This window is added after the sample's two, so it reads back at index 2.
        UserAppWnd wnd = new UserAppWnd(0) { strWndTitle = "third", strProgramID = "1" };
        c.val.UserApp.UserAppWnds.Add(wnd);
        CertificateSingle crt = (CertificateSingle)c.val.Certificates.CrtItems[0];
        crt.strCrtPath = ".\\other.pfx";
        c.val.Certificates.CrtItems[0] = crt;
        KbdPrg prg = (KbdPrg)c.val.KbdPrgs[0];
        prg.iKbdSpeed = 5;
        prg.eDocEndPos = DocEndPosTypes.Feeder;
        c.val.KbdPrgs[0] = prg;
        cfg = c;

        Assert.Equal(XMLFileStatus.OK, XML_eSave());
        string saved = File.ReadAllText(file);
        // With cfg cleared first, every value asserted below has to come from the saved file.
        cfg = new Cfg(0);
        Assert.Equal(XMLFileStatus.OK, XML_eLoad());

        CfgVals v = cfg.val;
        Assert.Equal(ScannerTypes.IDeal, v.General.eScannerType);
        // "CTRL+Q" reads back as Keys.Q: getQrKeyCode gives the key without its modifier.
        Assert.Equal(Keys.Q, v.General.getQrKeyCode());
        Assert.Equal(500, v.Feeder.iDelayMs);
        Assert.Equal(300, v.Scan.Imgs.R1.iResolution);
        Assert.True(v.Archive.SubDirs.bEnable);
        Assert.Equal(ArchImageNameTypes.ByTime, v.Archive.Imgs.F1.eNameType);
        Assert.True(v.ArchiveEx.bEnable);
        Assert.Equal(".\\Second", v.ArchiveEx.strPath);
        Assert.True(v.Printer.bEnableSmart);
        Assert.Equal(PrinterEnTypes.on_lines_4, v.Printer.eEnable);
        Assert.Equal(MicrFontTypes.E13B, v.Micr.eFont);
        Assert.Equal(20, v.DoubleFeed.iPower);
        Assert.True(v.Device.bAutoFeed);
        Assert.Equal(7, v.DB_CheckInput.SubsCode);
        Assert.Equal(".\\db.txt", v.Data.strTargetPath);
        Assert.Equal(GUIDateFieldInitTypes.Today, v.gui.eDateFieldInitTyp);
        Assert.Equal(IOFiles_VisualMode.GUI_OFF, v.IOFiles.eVisualMode);
        Assert.True(v.IOFiles.bDupMerge);
        Assert.Equal(IOFiles_INFile_OprMode.Listen, ((IOFiles_INFile)v.IOFiles.Files_IN[0]).eOprMode);
        Assert.Equal("third", ((UserAppWnd)v.UserApp.UserAppWnds[2]).strWndTitle);
        Assert.Equal(".\\other.pfx", ((CertificateSingle)v.Certificates.CrtItems[0]).strCrtPath);
        KbdPrg prgBack = (KbdPrg)v.KbdPrgs[0];
        Assert.Equal(5, prgBack.iKbdSpeed);
        Assert.Equal(DocEndPosTypes.Feeder, prgBack.eDocEndPos);

        // Saving what was loaded writes the same file: every other value came back as it was.
        Assert.Equal(XMLFileStatus.OK, XML_eSave());
        // The second save starts from a load of the first save's output, so equal text means the
        // round trip lost or moved nothing.
        Assert.Equal(saved, File.ReadAllText(file));
    }
}
