using System;
using System.Diagnostics;
using System.IO;
using Xunit;
using CFL = CI3CFL_Ifc.sclsCI3CFL_Ifc;
using DF = CI3DF_Ifc.sclsCI3DF_Ifc;

public class CI3DFIfc_CFLTests
{
    /// <summary>
    /// The station configuration in short: F1 scanned as jpg and R1 as tiff, both archived, with
    /// subfolders named by the given scheme. There is no F2 image, so F2 is never enabled.
    /// </summary>
    static string Config(string strSubDirType) =>
        "<CI3GS><HW><Scan><Images><Image><Source>F1</Source><Format>jpg</Format></Image><Image><Source>R1</Source><Format>tiff</Format></Image></Images></Scan>" +
        "<Archive><Enable>True</Enable><Path>.\\Archive</Path><SubDirs><Enable>True</Enable><NameType>" + strSubDirType + "</NameType></SubDirs>" +
        "<Images><Image><Source>F1</Source></Image><Image><Source>R1</Source></Image></Images></Archive></HW></CI3GS>";

    static DF.ChequeDetails Cheque(string strChequeNo, string strAccountNo, string strDate)
    {
        var sChq = new DF.ChequeDetails(0);
        sChq.strChequeNo = strChequeNo; sChq.strBankNo = "12"; sChq.strBranchNo = "345"; sChq.strActionCode = "11";
        sChq.strAccountNo = strAccountNo; sChq.strPaymentDate = strDate;
        return sChq;
    }

    [Fact]
    public void GetArchiveProps_NamesFolderAndSidesAfterConfig_WithAndWithoutAccountPadding()
    {
        Directory.SetCurrentDirectory(TestUtil.NewDir("df"));
        File.WriteAllText("CI3GS_Config.xml", Config("ByChequeDetails"));
        // By cheque details the folder is bank/branch/account, the account padded to ten digits
        // when asked: 567890 gives 0000567890.
        string strDir = Path.Combine(".", "Archive", "12", "345", "0000567890");
        Directory.CreateDirectory(strDir);
        File.WriteAllText(Path.Combine(strDir, "CHQ_12_345_11_0000567890_0000001234_F1.jpg"), "x");

        var sArch = new DF.ArchiveProps(0);
        Assert.Equal(DF.CI3DFIFC_ResultType.OK, DF.eGetArchiveProps(Cheque("1234", "567890", "05/03/24"), true, ref sArch));
        Assert.Equal(strDir, sArch.strPath);
        Assert.Equal(Path.Combine(strDir, "CHQ_12_345_11_0000567890_0000001234_F1.jpg"), sArch.F1.strFileNameFull);
        Assert.True(sArch.F1.bEnabled && sArch.F1.bExist);
        // The tiff format gives a .tif name. No R1 file was made, so R1 is enabled but not there.
        Assert.Equal("CHQ_12_345_11_0000567890_0000001234_R1.tif", sArch.R1.strFileName);
        Assert.True(sArch.R1.bEnabled && !sArch.R1.bExist);
        Assert.False(sArch.F2.bEnabled);

        // The zero-padded form a cheque line gives names the same file.
        var sArch2 = new DF.ArchiveProps(0);
        DF.eGetArchiveProps(Cheque("0000001234", "0000567890", "05/03/2024"), true, ref sArch2);
        Assert.Equal(sArch.F1.strFileNameFull, sArch2.F1.strFileNameFull);

        // Without padding, the account loses its leading zeros in both the folder and the name,
        // while the cheque number keeps all ten digits. An empty date is accepted by this scheme.
        Assert.Equal(DF.CI3DFIFC_ResultType.OK, DF.eGetArchiveProps(Cheque("1234", "0000567890", ""), false, ref sArch));
        Assert.Equal(Path.Combine(".", "Archive", "12", "345", "567890"), sArch.strPath);
        Assert.Equal("CHQ_12_345_11_567890_0000001234_F1.jpg", sArch.F1.strFileName);
        Assert.False(sArch.F1.bExist);

        // A cheque number that is not all digits gives an error result; errors start at 2000.
        Assert.True((int)DF.eGetArchiveProps(Cheque("12A4", "567890", ""), true, ref sArch) >= 2000);
    }

    [Fact]
    public void CFL_ReadsLinesWithTheirArchivedImages_AndRejectsABadLine()
    {
        Directory.SetCurrentDirectory(TestUtil.NewDir("cfl"));
        File.WriteAllText("CI3GS_Config.xml", Config("ByDate"));
        // The third line is one digit short (26 of 27), so the reader refuses it.
        File.WriteAllText("CI3CFL_INFile_01.txt", "000000123412345110000567890\r\n000000555512345110000567890\r\n00000012341234511000056789\r\n");
        var sArch = new DF.ArchiveProps(0);
        // The reader archives by date and loads from today's folder, so the image is made where
        // today's date puts it.
        DF.eGetArchiveProps(Cheque("0000001234", "0000567890", DateTime.Now.ToString("dd/MM/yyyy")), true, ref sArch);
        Directory.CreateDirectory(sArch.strPath);
        // A blank image at 200 DPI, which the reader reports back in wDPI.
        Process.Start("convert", "-size 300x120 xc:white -density 200 -units PixelsPerInch " + sArch.F1.strFileNameFull).WaitForExit();
        try
        {
            Assert.Equal(CFL.CI3CFLIFC_ResultType.OK, CFL.eConnect());
            string strCodeLine = "";
            var sImgs = new CFL.CI3CFL_Imgs(0);
            var sInfo = new CFL.CI3CFL_ImgsInfo(0);
            Assert.Equal(CFL.CI3CFLIFC_ResultType.OK, CFL.eRead(CFL.CI3CFL_FileLineSrc.Queue, true, ref strCodeLine, ref sArch, ref sImgs, ref sInfo));
            // The line's fields (cheque 10, bank 2, branch 3, action 2, account 10) are laid out
            // as ":cheque<bank:branch action>account<".
            Assert.Equal(":0000001234<12:34511>0000567890<", strCodeLine);
            Assert.True(sArch.F1.bExist);
            Assert.Equal(File.ReadAllBytes(sArch.F1.strFileNameFull), sImgs.abyFimg1);
            Assert.Equal(200, sInfo.F1.wDPI);

            // Cheque 5555 has no archived image: the read still succeeds, with an empty image and
            // bExist false.
            Assert.Equal(CFL.CI3CFLIFC_ResultType.OK, CFL.eRead(CFL.CI3CFL_FileLineSrc.Queue, true, ref strCodeLine, ref sArch, ref sImgs, ref sInfo));
            Assert.Equal(":0000005555<12:34511>0000567890<", strCodeLine);
            Assert.False(sArch.F1.bExist);
            Assert.Empty(sImgs.abyFimg1);

            // The short line fails the read and clears the code line.
            Assert.True(CFL.eRead(CFL.CI3CFL_FileLineSrc.Queue, true, ref strCodeLine) >= CFL.CI3CFLIFC_ResultType.ERR_Start);
            Assert.Equal("", strCodeLine);
        }
        finally { CFL.eDisconnect(); }

        File.Delete("CI3CFL_INFile_01.txt");
        // Connecting needs the IN file, so it now fails.
        Assert.True(CFL.eConnect() >= CFL.CI3CFLIFC_ResultType.ERR_Start);
    }

    [Fact]
    public void CFL_ResultRanges_AnErrorAfterAWarningStaysAnError()
    {
        // eMerge is private and reached by reflection. An error ranks above a warning, so merging
        // the two keeps the error.
        var eRes = (CFL.CI3CFLIFC_ResultType)TestUtil.Call(typeof(CFL), "eMerge", CFL.CI3CFLIFC_ResultType.WRN_General, CFL.CI3CFLIFC_ResultType.ERR_Connection_IsClose);
        Assert.Equal(CFL.CI3CFLIFC_ResultType.ERR_Connection_IsClose, eRes);
    }
}
