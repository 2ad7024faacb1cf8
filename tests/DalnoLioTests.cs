using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Net.Mail;
using System.Threading;
using System.Windows.Forms;
using DalnoLio;
using Xunit;

public class DalnoLioTests
{
    [Fact]
    public void CheckPrinter_PreviewShowsFrontAboveRear()
    {
        string dir = TestUtil.NewDir("dalnolio_print");
        string front = Jpeg(dir, "1_F0.jpg", Color.Red), rear = Jpeg(dir, "1_R0.jpg", Color.Blue);
        // Without a printer Mono's preview stops on a modal "No printers are installed." box.
        Assert.True(new System.Drawing.Printing.PrinterSettings().IsValid, "cupsd gave no printer");
        var printer = new CheckPrinter(front, rear);
        printer.run();
        var preview = TestUtil.Get<PrintPreviewDialog>(printer, "printPreview");
        // The preview renders through the message loop, which is pumped for about 1 s.
        for (int i = 0; i < 20; i++) { Application.DoEvents(); Thread.Sleep(50); }

        Control page = preview.PrintPreviewControl;
        var shot = new Bitmap(page.Width, page.Height);
        page.DrawToBitmap(shot, new Rectangle(0, 0, page.Width, page.Height));
        preview.Close();

        // JPEG shifts colours, so the thresholds are loose.
        int redTop = int.MaxValue, redBottom = -1, blueTop = int.MaxValue;
        for (int y = 0; y < shot.Height; y++)
            for (int x = 0; x < shot.Width; x += 2)
            {
                Color c = shot.GetPixel(x, y);
                if (c.R > 200 && c.G < 80 && c.B < 80) { redTop = Math.Min(redTop, y); redBottom = y; }
                if (c.B > 200 && c.R < 80 && c.G < 80) blueTop = Math.Min(blueTop, y);
            }
        Assert.True(redBottom >= 0 && blueTop < int.MaxValue, "the preview shows no page with the two images");
        // Front above rear: the red area's last row must come before the blue area's first.
        Assert.True(redBottom < blueTop, "front is not above rear");
    }

    [Fact]
    public void MailUtility_SaveWritesUnsentDraftWithAttachment()
    {
        string dir = TestUtil.NewDir("dalnolio_mail");
        string front = Jpeg(dir, "1_F0.jpg", Color.Red);
        string eml = Path.Combine(dir, "mymessage.eml");
        using (var msg = new MailMessage { From = new MailAddress("someone@yourdomain.com"), Subject = "Email Message", IsBodyHtml = true, Body = "<span></span>" })
        {
            msg.Attachments.Add(new Attachment(front));
            msg.Save(eml);
        }

        string text = File.ReadAllText(eml);
        Assert.StartsWith("X-Unsent: 1" + Environment.NewLine, text);
        Assert.Contains("filename=1_F0.jpg", text);
        // The base64 body is wrapped into lines, so line breaks are removed before comparing.
        Assert.Contains(Convert.ToBase64String(File.ReadAllBytes(front)), text.Replace("\r", "").Replace("\n", ""));
    }

    static string Jpeg(string dir, string name, Color color)
    {
        string path = Path.Combine(dir, name);
        using (var bmp = new Bitmap(1200, 500))
        {
            using (Graphics g = Graphics.FromImage(bmp)) g.Clear(color);
            bmp.Save(path, ImageFormat.Jpeg);
        }
        return path;
    }

    /// <summary>
    /// A private CUPS server (Debian cups-daemon) with one queue, CI3, so Mono's print preview has a printer. libcups
    /// reads CUPS_SERVER once per process, so it starts before any test runs; it stops when the tests end.
    /// </summary>
    [System.Runtime.CompilerServices.ModuleInitializer]
    internal static void StartCups()
    {
        string dir = TestUtil.NewDir("cups");
        Directory.CreateDirectory(Path.Combine(dir, "run"));
        string sock = Path.Combine(dir, "cups.sock");
        // cupsd listens only on a socket inside the folder, not on a network port.
        File.WriteAllText(Path.Combine(dir, "cupsd.conf"), $"Listen {sock}\n");
        File.WriteAllText(Path.Combine(dir, "cups-files.conf"), $"ServerRoot {dir}\nStateDir {dir}/run\nCacheDir {dir}/run\nRequestRoot {dir}/run\nTempDir {dir}/run\nErrorLog {dir}/error_log\n");
        // The queue's device is /dev/null, so anything printed is discarded.
        File.WriteAllText(Path.Combine(dir, "printers.conf"), "<DefaultPrinter CI3>\nDeviceURI file:///dev/null\nState Idle\nAccepting Yes\n</DefaultPrinter>\n");
        // The shell stops cupsd once this test process is gone.
        string run = $"/usr/sbin/cupsd -f -c {dir}/cupsd.conf -s {dir}/cups-files.conf & while kill -0 {Process.GetCurrentProcess().Id}; do sleep 1; done; kill $!";
        Process.Start(new ProcessStartInfo("/bin/sh", "-c \"" + run + "\"") { UseShellExecute = false, RedirectStandardError = true });
        Environment.SetEnvironmentVariable("CUPS_SERVER", sock);
        // Waits up to 10 s for cupsd to create its socket.
        for (int i = 0; i < 100 && !File.Exists(sock); i++) Thread.Sleep(100);
    }
}

namespace System.Runtime.CompilerServices
{
    /// <summary>
    /// The compiler recognises ModuleInitializer by name in this namespace, so declaring the
    /// attribute here lets it work on targets that lack it.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    sealed class ModuleInitializerAttribute : Attribute { }
}
