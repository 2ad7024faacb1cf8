using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Ionic.Zip;
using Xunit;
using ZalleRo;

/// <summary>
/// 006's deposit files: cheque input read from text and Excel, one deposit for each bank generator
/// with its archive file, the cheques' images fetched from the image archive, and one cheque's
/// signed cabinet. Deposits run as 012 starts them, in silent mode (no deposit screen).
/// </summary>
public class ZalleRoDepositTests
{
    // Three cheques (cheque, bank, branch, account, amount, date, then the provident fund's branch,
    // fund, deposit type and account), the first one again, and a line that does not parse.
    internal const string ChequeLines =
        "1234 12 345 567890 100.50 01/03/2024 12 345 985 6789\n" +
        "77 31 12 4444 2500 05/03/2024 12 345 985 6789\n" +
        "555 20 461 98765 37.25 06/03/2024 12 345 985 6789\n" +
        "1234 12 345 567890 9.00 01/03/2024\n" +
        "88 12 34x5 abc 12.3.4 01/03/2024\n";

    // The same by position: cheque 1-10, bank 11-12, branch 13-15, account 16-25, amount 26-35, date 36-45.
    const string ChequePositions =
        "0000001234" + "12" + "345" + "0000567890" + "0000100.50" + "01/03/2024\n" +
        "0000000077" + "31" + "012" + "0000004444" + "0002500.00" + "05/03/2024\n" +
        "0000000555" + "20" + "461" + "0000098765" + "0000037.25" + "06/03/2024\n" +
        "0000001234" + "12" + "345" + "0000567890" + "0000009.00" + "01/03/2024\n" +
        "0000000088" + "12" + "3x5" + "0000004444" + "0000012.00" + "01/03/2024\n";

    // The Mizrahi records of the three cheques.
    static readonly string[] MizrahiRecords =
    {
        "989299900000000100500103240000001234123450000567890000000000000",
        "989299900000002500000503240000000077310120000004444000000000000",
        "989299900000000037250603240000000555204610000098765000000000000",
    };

    static readonly string[] ChequeNumbers = { "0000001234", "0000000077", "0000000555" };

    /// <summary>
    /// For example ("12","345","00","0000567890","0000001234","F1","jpg") gives
    /// Archive/12/345/0000567890/CHQ_12_345_00_0000567890_0000001234_F1.jpg.
    /// </summary>
    static string ArchivedImage(string bank, string branch, string op, string account, string cheque, string side, string ext) =>
        Path.Combine("Archive", bank, branch, account, string.Join("_", "CHQ", bank, branch, op, account, cheque, side) + "." + ext);

    internal static void Run(string tool, string args)
    {
        // The exit code is not read, so a tool's failure surfaces only when a later step needs its
        // output.
        Process.Start(new ProcessStartInfo(tool, args) { UseShellExecute = false }).WaitForExit();
    }

    static void MakeImage(string path, int dpi)
    {
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        // The image is 300x150. At 100 dpi, the 200-dpi width of 300 becomes the 150 that the
        // fetch test expects.
        Run("convert", "-size 300x150 xc:white -fill black -draw \"rectangle 20,20 120,80\" -density " + dpi + " -units PixelsPerInch " + path);
    }

    /// <summary>
    /// A working folder holding the data files the engine reads, an input folder, a PKCS#12 test
    /// certificate (password "secret") and the 200-dpi JPEGs of the three cheques in the archive.
    /// </summary>
    internal static string Setup(string name)
    {
        string dir = TestUtil.NewDir(name);
        // Everything below (In, Archive, the certificate, the copied data files) uses paths
        // relative to this folder.
        Directory.SetCurrentDirectory(dir);
        foreach (string file in new[] { "Default_sftp.xml", "CI3GS.ini", "ReportTemplateMain.txt", "ReportTemplateMainMultipage.txt", "ReportTemplateTableRow.txt" })
        {
            File.Copy(Path.Combine(TestUtil.BinDir, file), file);
        }
        Directory.CreateDirectory("In");
        // -nodes leaves the key unencrypted, so the export below reads it without a prompt.
        Run("openssl", "req -x509 -newkey rsa:2048 -nodes -keyout key.pem -out cert.pem -days 2 -subj /CN=CI3Test");
        // The password "secret" must match CertificatePassword in Config.
        Run("openssl", "pkcs12 -export -in cert.pem -inkey key.pem -out cert.pfx -passout pass:secret");
        // These are the first three cheques of ChequeLines with operation code 00. The branch is
        // padded to three digits (12 becomes 012) and the account and cheque number to ten.
        foreach (string[] c in new[] { new[] { "12", "345", "0000567890", "0000001234" }, new[] { "31", "012", "0000004444", "0000000077" }, new[] { "20", "461", "0000098765", "0000000555" } })
        {
            MakeImage(ArchivedImage(c[0], c[1], "00", c[2], c[3], "F1", "jpg"), 200);
            MakeImage(ArchivedImage(c[0], c[1], "00", c[2], c[3], "R1", "jpg"), 200);
        }
        return dir;
    }

    /// <summary>
    /// CI3GS_Config.xml in silent mode: one input file read as the input kind says (ByCol, ByPos,
    /// xls, xlsx; an Excel file names its account in row 1), the account to deposit to, and the
    /// archived image sides with their formats.
    /// </summary>
    internal static void Config(string input, string bank, string account, string type, string output, string sides = "F1:jpg R1:jpg")
    {
        // This covers both "xls" and "xlsx".
        bool excel = input.StartsWith("xls");
        string fields = input == "ByPos"
            ? "<ChequeNo>1:10</ChequeNo><BankNo>11:12</BankNo><BranchNo>13:15</BranchNo><OpCode>NA</OpCode><Account>16:25</Account><Sum>26:35</Sum><Date>36:45</Date>"
            : "<ChequeNo>A</ChequeNo><BankNo>B</BankNo><BranchNo>C</BranchNo><OpCode>NA</OpCode><Account>D</Account><Sum>E</Sum><Date>F</Date>" +
              "<GemelBranchNo>G</GemelBranchNo><FundNumber>H</FundNumber><DepositType>I</DepositType><GemelAccountNo>J</GemelAccountNo>";
        // "1:B" names row 1, column B. The Header of 2 skips that account row and the titles row.
        string accountFields = excel
            ? "<AccountFields><Enable>ON</Enable><AccountType>NA</AccountType><Name>Sheet</Name><BankNo>1:B</BankNo><BranchNo>1:C</BranchNo><AccountNo>1:D</AccountNo>" +
              "<Path>" + output + "</Path><PathSafe></PathSafe><SafeService></SafeService><SumLimit>500000</SumLimit><RestrictedBankNums>37</RestrictedBankNums><DepositTo>CI3GS</DepositTo></AccountFields>"
            : "<AccountFields><Enable>OFF</Enable></AccountFields>";
        // Text input deposits to this account with the branch fixed at 461, which the archive file
        // name below repeats.
        string outFile = excel ? "" :
            "<OUT_File><Name>Account</Name><BankNo>" + bank + "</BankNo><BranchNo>461</BranchNo><AccountType>" + type + "</AccountType><AccountNo>" + account + "</AccountNo>" +
            "<Path>" + output + "</Path><PathSafe></PathSafe><SafeService></SafeService><SumLimit>500000</SumLimit><RestrictedBankNums>37,38</RestrictedBankNums><DepositTo>CI3GS</DepositTo></OUT_File>";
        // "F1:jpg R1:jpg" becomes [F1,jpg] and [R1,jpg]. Each side goes into both the archive and
        // the scan image lists.
        var sideList = sides.Split(' ').Select(s => s.Split(':')).ToList();
        File.WriteAllText("CI3GS_Config.xml",
            "<CI3GS><SW><IO_Files><ArchivePath>./Archive</ArchivePath><SilentMode>ON</SilentMode><DupMerge>OFF</DupMerge><IN_Files><IN_File>" +
            "<Name>Cheques</Name><Enable>ON</Enable><Path>In\\*." + (excel ? input : "txt") + "</Path><AutoRunEnable>OFF</AutoRunEnable><FileType>" + (excel ? "XLS" : "TXT") + "</FileType>" +
            "<DeleteAtEnd>OFF</DeleteAtEnd><Parsing>" + (excel ? "ByCol" : input) + "</Parsing><Header>" + (excel ? 2 : 0) + "</Header><Direction>L2R</Direction>" +
            "<DateFormat>dd/MM/yyyy</DateFormat><SumDotEnable>ON</SumDotEnable><ChequeFields>" + fields + "</ChequeFields>" + accountFields + "</IN_File></IN_Files>" +
            "<OUT_Files>" + outFile + "</OUT_Files></IO_Files>" +
            "<Certificates><Certificate Bank=\"Pelronia\"><CertificatePath>" + Path.GetFullPath("cert.pfx") + "</CertificatePath><CertificatePassword>secret</CertificatePassword></Certificate></Certificates></SW>" +
            "<HW><Archive><Enable>ON</Enable><Path>./Archive</Path><SubDirs><Enable>ON</Enable><NameType>ByChequeDetails</NameType></SubDirs><Images>" +
            string.Concat(sideList.Select(s => "<Image><Source>" + s[0] + "</Source></Image>")) + "</Images></Archive><Scan><Path>./Images</Path><Images>" +
            string.Concat(sideList.Select(s => "<Image><Source>" + s[0] + "</Source><Format>" + s[1] + "</Format><Resolution>200</Resolution></Image>")) +
            "</Images></Scan><MobileScan>OFF</MobileScan><Upload_Chex>OFF</Upload_Chex><FetchFromChex>OFF</FetchFromChex></HW></CI3GS>");
    }

    internal static bool Deposit()
    {
        ZalleRoAPI.initApiIgnoreOtherCopies();
        return ZalleRoAPI.processDeposits(".\\CI3GS_Config.xml", "sftp.xml", false, false, false, new List<int> { -1 });
    }

    /// <summary>The lines of the deposit's record file, found beside the zip or in it, and the zip's entry names.</summary>
    internal static string[] Records(string output, string recordsPattern, string zipPattern, out List<string> zipEntries)
    {
        // Single needs exactly one zip per folder, which is why each bank writes to its own output
        // folder.
        string zipFile = Directory.GetFiles(output).Single(f => Regex.IsMatch(Path.GetFileName(f), zipPattern));
        using (var zip = ZipFile.Read(zipFile))
        {
            zipEntries = zip.EntryFileNames.ToList();
            string beside = Directory.GetFiles(output).SingleOrDefault(f => Regex.IsMatch(Path.GetFileName(f), recordsPattern));
            if (beside != null)
            {
                return File.ReadAllLines(beside);
            }
            var stream = new MemoryStream();
            zip.Single(e => Regex.IsMatch(e.FileName, recordsPattern)).Extract(stream);
            // Both line-end forms are split, and empty lines are dropped.
            return System.Text.Encoding.UTF8.GetString(stream.ToArray()).Split(new[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries);
        }
    }

    [Fact]
    public void Deposit_ForEachBankGenerator_RecordsZipAndArchiveHoldTheCheques()
    {
        Setup("deposit");
        File.WriteAllText("In/cheques.txt", ChequeLines);
        var banks = new[]
        {
            // bank, account, account type; zip; record file; the first cheque's record; the record with the total
            new[] { "20", "123456", "NA", @"^00123456##\d{8}_\d{6}##\.L20\.zip$", @"^00123456##\d{8}_\d{6}##\.L20$", "^" + MizrahiRecords[0] + "$", @"^9891999461123456\d{5}000000000263775\d{8}$" },
            new[] { "21", "123456", "NA", @"^0000123456##\d{8}_\d{6}##\.L20\.zip$", @"^0000123456##\d{8}_\d{6}##\.L20$", @"^985100001200678900345000000000010050\d{8}$", null },
            new[] { "10", "12345678", "110", @"^MICR\d{13}\.BLL\.ZIP$", @"^MICR\d{13}\.BLL$",
                @"^D0\d{6}010150000000100500000001234000000001200000345000000567890000000000000000$", @"^E0\d{6}00000000000263775\d{14}00003$" },
            new[] { "9", "1234567", "NA", @"^MEZU\d{10}\.ZIP$", @"^MEZU\d{10}$",
                "^B00000000000000000100500000001234001234500000056789020240301000000000000$", @"^Z000000000000000000000263775\d{14}000030{25}$" },
            new[] { "31", "123456", "409", @"^MZUMAN##\d{8}_\d{6}##\.ZIP$", @"^MZUMAN##\d{8}_\d{6}##\.DAT$",
                @"^B\d{7}000000000100500000001234000000001200000345000000567890010320240000000000004000000000000000012345000000567890000000123400+$", @"^C\d{7}00000000263775\d{14}00003 +$" },
        };
        foreach (string[] b in banks)
        {
            // This is a separate folder per bank, so Records finds one zip and the earlier banks'
            // files are not counted.
            string output = "Deposits" + b[0];
            Config("ByCol", b[0], b[1], b[2], output);
            Assert.True(Deposit(), "bank " + b[0]);

            string[] records = Records(output, b[4], b[3], out List<string> entries);
            // This finds the first cheque record, skipping header and trailer lines by their
            // leading characters.
            Assert.Matches(b[5], records.First(r => !Regex.IsMatch(r, @"^(A|E|Z|C|9891)")));
            Assert.All(ChequeNumbers, number => Assert.Contains(records, r => r.Contains(number)));
            if (b[6] != null)
            {
                Assert.Single(records, r => Regex.IsMatch(r, b[6]));
            }
            // Four images of each cheque (F2/R2 the 100-dpi JPEGs, F1/R1 the TIFFs), or one signed cabinet each.
            Assert.All(ChequeNumbers, number => Assert.Equal(b[0] == "31" ? 1 : 4, entries.Count(e => e.Contains(number))));
            Assert.Contains(b[0] == "31" ? "B123450000005678900000001234.cab" : "1234500005678900000001234F2.jpg", entries);

            // The archive file, as the archive screen reads it.
            string archive = Directory.GetFiles("Archive", "VER1#*#" + b[0] + "#461#" + b[1] + "#3#2637.75.txt").Single();
            var holder = new ArchiveDataHolder(Configuration.reloadConfiguration("CI3GS_Config.xml"), new FileInfo(archive), Path.GetTempPath(), "1");
            holder.parsedInputChecksData();
            Assert.Equal(new[] { 1234L, 77L, 555L }, holder.getCheckDataList().Select(c => c.CheckNumber));
            Assert.Equal(2637.75m, holder.TotalDepositAmount);
            Assert.True(holder.Cash);
            // The deposit's name, by which a re-send finds its files.
            Assert.NotEmpty(Directory.GetFiles(output, Path.GetFileNameWithoutExtension(holder.DepositOutFilename) + "*"));
        }

        // A bank without a generator (Hapoalim) writes nothing.
        Config("ByCol", "12", "123456", "NA", "Deposits12");
        Assert.False(Deposit());
        Assert.Empty(Directory.GetFiles("Archive", "VER1#*#12#461#*"));
    }

    [Fact]
    public void Parse_ByPositionAndExcelFiles_DepositTheSameChequesAsText()
    {
        Setup("parse");
        // The sample sheets are found relative to bin.
        string data = Path.Combine(TestUtil.BinDir, "..", "tests", "data", "006_ZalleRo");
        foreach (string input in new[] { "ByPos", "xlsx", "xls" })
        {
            // The folder is emptied so only this kind of input is read.
            foreach (string file in Directory.GetFiles("In"))
            {
                File.Delete(file);
            }
            if (input == "ByPos")
            {
                File.WriteAllText("In/cheques.txt", ChequePositions);
            }
            else
            {
                // The sheet: the account in row 1, titles in row 2, the same cheques below, one with a three-digit bank.
                File.Copy(Path.Combine(data, "cheques." + input), "In/cheques." + input);
            }
            Config(input, "20", "123456", "NA", "Deposits" + input);
            Assert.True(Deposit(), input);
            string[] records = Records("Deposits" + input, @"\.L20$", @"\.L20\.zip$", out List<string> entries);
            Assert.Matches(@"^9891999461123456\d{5}000000000263775\d{8}$", records[0]);
            Assert.Equal(MizrahiRecords, records.Skip(1));
        }
    }

    [Fact]
    public void ParsingRules_ColumnsPositionsDuplicatesAndMalformedLines()
    {
        var byColumns = new IN_File { Direction = "L2R", DateFormat = "dd/MM/yyyy", SumDotEnable = "ON", chequeFields = new ChequeFields("A", "B", "C", "NA", "D", "E", "F") };
        var parsed = new ParsedInputChecksData(false);
        foreach (string line in ChequeLines.Split('\n').Where(l => l.Length > 0))
        {
            parsed.addParsedData(byColumns, InputCheckData.extractStringDictionaryByColumns(byColumns, DepositProcessor.splitAndValidateStringByColumns(line)));
        }
        // The repeated cheque and the malformed line are not among the valid cheques.
        Assert.Equal(new[] { 100.50m, 2500m, 37.25m }, parsed.ValidChecksList.Select(c => c.Amount));
        Assert.Equal(new DateTime(2024, 3, 5), parsed.ValidChecksList[1].Date);
        // The repeat keeps its own amount of 9.00.
        Assert.Equal(9m, parsed.DuplicateChecksList.Single().Amount);
        Assert.Equal("88", parsed.MalformattedLines.Single()["CheckNumber"]);
        Assert.NotEmpty(parsed.MalformattedLines.Single()[InputCheckData.VALIDATION_ERROR_TAG]);

        // Merged, a repeat is marked on the cheque read first and listed nowhere.
        var merged = new ParsedInputChecksData(true);
        // Take(4) gives the three cheques and their repeat; the malformed fifth line is left out.
        foreach (string line in ChequeLines.Split('\n').Take(4))
        {
            merged.addParsedData(byColumns, InputCheckData.extractStringDictionaryByColumns(byColumns, DepositProcessor.splitAndValidateStringByColumns(line)));
        }
        Assert.Equal(3, merged.ValidChecksList.Count);
        Assert.Empty(merged.DuplicateChecksList);
        Assert.True(merged.ValidChecksList[0].WasMergedWithDuplicate);

        // By position, amounts without a dot are in agorot, and a five-digit branch carries the operation code.
        var byPositions = new IN_File { DateFormat = "dd/MM/yyyy", SumDotEnable = "OFF", chequeFields = new ChequeFields("1:10", "11:12", "13:17", "NA", "18:27", "28:33", "34:43") };
        var positions = new ParsedInputChecksData(false);
        positions.addParsedData(byPositions, InputCheckData.extractStringDictionaryByPositions(byPositions, "00000012341234531000056789001005001/03/2024"));
        // Its branch field "3x531" is not numeric, so this is the one malformed line.
        positions.addParsedData(byPositions, InputCheckData.extractStringDictionaryByPositions(byPositions, "0000001235123x5310000567890010050" + "01/03/2024"));
        InputCheckData check = positions.ValidChecksList.Single();
        Assert.Equal(100.50m, check.Amount);
        Assert.Equal(345L, check.BranchNumber);
        Assert.Equal(31L, check.OperationCode);
        Assert.Single(positions.MalformattedLines);

        // Two-letter columns follow Z, and an unpadded date's two-digit year is of this century.
        Assert.Equal(new[] { 0, 25, 26, 52 }, new[] { "A", "Z", "AA", "BA" }.Select(DepositProcessor.convertColumnLetterToNumber));
        // With "dd/MM/yy", "6/3/24" is read day first, as 6 March 2024.
        Assert.Equal(new DateTime(2024, 3, 6), InputCheckData.adaptiveParseDate("6/3/24", "dd/MM/yy"));
    }

    [Fact]
    public void FetchImages_FromArchive_Makes100DpiGreyJpegAndTiff_SwapsOpCode_RecoversFromTextTree()
    {
        Setup("fetch");
        Config("ByCol", "20", "123456", "NA", "Deposits");
        // Archived under operation code 31, while the cheque says 11.
        MakeImage(ArchivedImage("12", "345", "31", "0000567890", "0000004321", "F1", "jpg"), 200);
        MakeImage(ArchivedImage("12", "345", "31", "0000567890", "0000004321", "R1", "jpg"), 200);
        var check = new InputCheckData { CheckNumber = 4321, BankNumber = 12, BranchNumber = 345, AccountNumber = 567890, OperationCode = 11, Amount = 10m, Date = new DateTime(2024, 3, 1) };

        Assert.True(check.fetchImages());
        Assert.Equal(31L, check.OperationCode);
        Assert.Equal(1, check.HasImagesFlagForArchive);
        Assert.EndsWith("CHQ_12_345_31_0000567890_0000004321_F11.jpg", check.m_fetcher.JpegFront.FullPath);
        Assert.EndsWith("CHQ_12_345_31_0000567890_0000004321_R1G.tif", check.m_fetcher.TiffRear.FullPath);
        using (var jpeg = new Bitmap(check.m_fetcher.JpegRear.FullPath))
        {
            Assert.Equal(100f, jpeg.HorizontalResolution);
            // The 200-dpi width of 300 becomes 150 at 100 dpi.
            Assert.Equal(150, jpeg.Width);
            Color pixel = jpeg.GetPixel(140, 70);
            // Grey means equal R, G and B.
            Assert.True(pixel.R == pixel.G && pixel.G == pixel.B);
        }
        using (var tiff = System.Drawing.Image.FromFile(check.m_fetcher.TiffFront.FullPath))
        {
            Assert.Equal(ImageFormat.Tiff, tiff.RawFormat);
            // The TIFF keeps the full 300-pixel width.
            Assert.Equal(300, tiff.Width);
        }

        var missing = new InputCheckData { CheckNumber = 999, BankNumber = 12, BranchNumber = 345, AccountNumber = 567890, Amount = 10m, Date = new DateTime(2024, 3, 1) };
        // Without images, fetch returns false and the archive flag stays 0.
        Assert.False(missing.fetchImages());
        Assert.Equal(0, missing.HasImagesFlagForArchive);

        // The text tree of cheque data gives the cheque number whose end was read (234 of 10234); the
        // line is taken out of its file at the next run.
        MakeImage(ArchivedImage("12", "345", "00", "0000567890", "0000010234", "F1", "jpg"), 200);
        MakeImage(ArchivedImage("12", "345", "00", "0000567890", "0000010234", "R1", "jpg"), 200);
        string tree = Path.Combine(Directory.GetCurrentDirectory(), "Data");
        Directory.CreateDirectory(Path.Combine(tree, "12", "345"));
        string accountFile = Path.Combine(tree, "12", "345", "0000567890.txt");
        File.WriteAllLines(accountFile, new[] { "55", "10234", "77" });
        var recovered = new InputCheckData { CheckNumber = 234, BankNumber = 12, BranchNumber = 345, AccountNumber = 567890, Amount = 10m, Date = new DateTime(2024, 3, 1) };
        Assert.True(recovered.fetchImages(tree));
        Assert.Equal(10234L, recovered.CheckNumber);
        Assert.True(recovered.DataChangedDuringImageFetch);
        DepositGenerator.s_recoveryJanitor.cleanupRecoveryData();
        Assert.Equal(new[] { "55", "77" }, File.ReadAllLines(accountFile));
    }

    [Fact]
    public void GenerateCab_SignsTheChequesCabinetBesideItsFrontImage_WrongPasswordFails()
    {
        Setup("cab");
        Config("ByCol", "20", "123456", "NA", "Deposits", "F1:jpg F2:tiff R1:jpg R2:tiff");
        MakeImage(ArchivedImage("12", "345", "00", "0000567890", "0000001234", "F2", "tif"), 200);
        MakeImage(ArchivedImage("12", "345", "00", "0000567890", "0000001234", "R2", "tif"), 200);
        // The name is account 0000567890, bank 12, branch 345 and cheque 0000001234, joined with
        // nothing between them.
        string cab = Path.Combine("Archive", "12", "345", "0000567890", "0000567890123450000001234.cab");

        Assert.Equal(ZalleRoAPI.CabGeneratorResult.Success, ZalleRoAPI.generateCab(12, 345, 0, 567890, 1234, 100.5m, "cert.pfx", "secret"));
        var verify = Process.Start(new ProcessStartInfo("osslsigncode", "verify -in " + cab + " -CAfile cert.pem") { UseShellExecute = false, RedirectStandardOutput = true });
        string report = verify.StandardOutput.ReadToEnd();
        verify.WaitForExit();
        Assert.Equal(0, verify.ExitCode);
        Assert.Contains("Signature verification: ok", report);
        Assert.Contains("CN=CI3Test", report);

        // With a wrong password no cabinet is left behind.
        Assert.Equal(ZalleRoAPI.CabGeneratorResult.FailedToSignCab, ZalleRoAPI.generateCab(12, 345, 0, 567890, 1234, 100.5m, "cert.pfx", "wrong"));
        Assert.False(File.Exists(cab));
        Assert.Equal(ZalleRoAPI.CabGeneratorResult.CertificateNotFound, ZalleRoAPI.generateCab(12, 345, 0, 567890, 1234, 100.5m, "none.pfx", "secret"));
        // No images exist for cheque 4444, so the result is ImageFilesNotFound.
        Assert.Equal(ZalleRoAPI.CabGeneratorResult.ImageFilesNotFound, ZalleRoAPI.generateCab(12, 345, 0, 567890, 4444, 100.5m, "cert.pfx", "secret"));
    }

    [Fact]
    public void FinalReport_CashAndDeferredCheques_OneReportEach()
    {
        Setup("report");
        Config("ByCol", "20", "123456", "NA", "Deposits");
        File.WriteAllText("In/cheques.txt", ChequeLines);
        Assert.True(Deposit());
        var cash = new List<InputCheckData>
        {
            new InputCheckData { CheckNumber = 1234, BankNumber = 12, BranchNumber = 345, AccountNumber = 567890, Amount = 100.50m, Date = new DateTime(2024, 3, 1) },
            new InputCheckData { CheckNumber = 77, BankNumber = 31, BranchNumber = 12, AccountNumber = 4444, Amount = 2500m, Date = new DateTime(2024, 3, 5) },
        };
        var deferred = new List<InputCheckData> { new InputCheckData { CheckNumber = 555, BankNumber = 20, BranchNumber = 461, AccountNumber = 98765, Amount = 37.25m, Date = DateTime.Now.AddDays(30) } };

        var reports = new List<string>();
        // A Windows Forms Timer ticks on this thread's message loop, which the report forms' modal
        // loops keep running.
        var timer = new Timer { Interval = 300 };
        timer.Tick += (s, e) =>
        {
            foreach (Form form in Application.OpenForms.OfType<FinalReportForm>().ToList())
            {
                // The report's HTML is read while its form is still open.
                reports.Add(File.ReadAllText("output.html"));
                form.Close();
            }
        };
        timer.Start();
        // This blocks until both report forms are closed.
        DepositProcessor.showFinalReport(cash, deferred);
        timer.Stop();

        // The cash report comes first. The cheque dated 30 days ahead goes into the second,
        // deferred report.
        Assert.Equal(2, reports.Count);
        Assert.Contains("הפקדת צ'קים אלקטרונית מזומן", reports[0]);
        Assert.Contains("20/461/123456", reports[0]);
        // 100.50 + 2500 = 2,600.50.
        Assert.Contains("2,600.50", reports[0]);
        Assert.Contains("הפקדת צ'קים אלקטרונית למשמרת", reports[1]);
        Assert.Contains(">555<", reports[1]);
    }
}
