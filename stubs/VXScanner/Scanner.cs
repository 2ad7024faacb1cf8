// Stand-in for the interface library of the VX scanner family (the scanner maker's API) together with its device.
// The device is a text file, VXScanner.txt in the working folder: its identity, then the documents in its feeder,
// in order (# starts a comment):
//   type=IDeal                    MVX, VX, VN, VS or IDeal
//   serial=ID0000001
//   firmware=Rel.01.255.80
//   printer=inkjet                none, inkjet or multiline; multiarea=1 adds the multi-area feature
//   head=in                       the print head: in or out
//   doc=<code line>;<front image>;<rear image>     image files relative to the list; either may be left empty
//   err=<code>;<text>             the device stops with this error instead of feeding (7 jam, 40 feeding stopped,
//                                 29 the device is lost: it closes)
// Open gives the window and message that get the notifications (PostMessage, as the maker's library does):
// wParam EV_SET_ITEM_OUTPUT (lParam the document number: its code line is read, the device waits for
// SetItemOutput), EV_DOC_COMPLETED (the document is in its pocket, its images can be read) or EV_EXCEPTION (lParam
// the error code). StartFeeding feeds the next document of the list, or waits for StopFeeding when it is used up.
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;

namespace VXScanner
{
    public static class Scanner
    {
        public const int EV_SET_ITEM_OUTPUT = 1, EV_DOC_COMPLETED = 2, EV_EXCEPTION = 3;
        public const int RC_OK = 0, RC_NOT_OPEN = 1, RC_BAD_DOC = 2, RC_NO_DEVICE = 29;
        public const string c_strDeviceFile = "VXScanner.txt";

        class Doc
        {
            public string strCodeline = "";
            public string[] astrImgs = new string[2];
            public uint dwErrCode;
            public string strErrText = "";
        }

        static readonly object s_lock = new object();
        static IntPtr s_hWnd;
        static int s_iMsg;
        static bool s_bOpen, s_bFeeding;
        static Queue<Doc> s_Feeder = new Queue<Doc>();
        static Doc s_Doc;
        static bool s_bInTrack;
        static uint s_dwDocNo;

        public static string DeviceType { get; private set; } = "";
        public static string SerialNumber { get; private set; } = "";
        public static string FirmwareVersion { get; private set; } = "";
        public static bool Inkjet { get; private set; }
        public static bool InkjetMultiline { get; private set; }
        public static bool MultiArea { get; private set; }
        public static bool HeadInserted { get; private set; }
        /// <summary>The text of the last error (a failed call or the device's own error).</summary>
        public static string LastError { get; private set; } = "";

        public static int Open(IntPtr hWnd, int iMsg)
        {
            lock (s_lock)
            {
                string strFile = Path.GetFullPath(c_strDeviceFile);
                if (!File.Exists(strFile))
                {
                    LastError = "No device (" + strFile + ").";
                    return RC_NO_DEVICE;
                }
                var settings = new Dictionary<string, string>();
                var feeder = new Queue<Doc>();
                foreach (string strRaw in File.ReadAllLines(strFile))
                {
                    string strLine = strRaw.Trim();
                    int iEq = strLine.IndexOf('=');
                    if (strLine.StartsWith("#") || (iEq <= 0))
                        continue;
                    string strKey = strLine.Substring(0, iEq).Trim(), strVal = strLine.Substring(iEq + 1).Trim();
                    string[] astr = strVal.Split(';');
                    if (strKey == "doc")
                    {
                        var doc = new Doc { strCodeline = astr[0] };
                        for (int i = 0; i < 2; i++)
                            doc.astrImgs[i] = ((astr.Length > i + 1) && (astr[i + 1].Trim().Length > 0)) ? Path.Combine(Path.GetDirectoryName(strFile), astr[i + 1].Trim()) : null;
                        feeder.Enqueue(doc);
                    }
                    else if (strKey == "err")
                        feeder.Enqueue(new Doc { dwErrCode = uint.Parse(astr[0]), strErrText = (astr.Length > 1) ? astr[1] : "" });
                    else
                        settings[strKey] = strVal;
                }
                string Setting(string strKey) => settings.TryGetValue(strKey, out string strVal) ? strVal : "";
                DeviceType = Setting("type");
                SerialNumber = Setting("serial");
                FirmwareVersion = Setting("firmware");
                Inkjet = Setting("printer") == "inkjet" || Setting("printer") == "multiline";
                InkjetMultiline = Setting("printer") == "multiline";
                MultiArea = Setting("multiarea") == "1";
                HeadInserted = Setting("head") == "in";
                s_Feeder = feeder;
                s_hWnd = hWnd;
                s_iMsg = iMsg;
                s_bOpen = true;
                s_bFeeding = false;
                s_dwDocNo = 0;
                s_bInTrack = false;
                return RC_OK;
            }
        }

        public static int Close()
        {
            lock (s_lock)
            {
                s_bOpen = false;
                s_bFeeding = false;
                s_bInTrack = false;
                Monitor.PulseAll(s_lock);
                return RC_OK;
            }
        }

        /// <summary>Feeds the next document (on the device's own thread); a feed already under way goes on.</summary>
        public static int StartFeeding()
        {
            lock (s_lock)
            {
                if (!s_bOpen)
                    return Fail(RC_NOT_OPEN, "Device not open.");
                if (!s_bFeeding)
                {
                    s_bFeeding = true;
                    new Thread(Feed) { IsBackground = true, Name = "VXScanner feeder" }.Start();
                }
                return RC_OK;
            }
        }

        public static int StopFeeding()
        {
            lock (s_lock)
            {
                if (!s_bOpen)
                    return Fail(RC_NOT_OPEN, "Device not open.");
                s_bFeeding = false;
                Monitor.PulseAll(s_lock);
                return RC_OK;
            }
        }

        /// <summary>Ejects the document left in the track (e.g. jammed).</summary>
        public static int Eject()
        {
            lock (s_lock)
            {
                if (!s_bOpen)
                    return Fail(RC_NOT_OPEN, "Device not open.");
                s_bInTrack = false;
                return RC_OK;
            }
        }

        public static string GetCodeline(uint dwDocNo)
        {
            lock (s_lock)
                return ((s_Doc != null) && (dwDocNo == s_dwDocNo)) ? s_Doc.strCodeline : "";
        }

        /// <summary>The image file of a side (0 front, 1 rear) of the document; null when it has none.</summary>
        public static byte[] GetImage(uint dwDocNo, int iSide)
        {
            string strFile;
            lock (s_lock)
                strFile = ((s_Doc != null) && (dwDocNo == s_dwDocNo)) ? s_Doc.astrImgs[iSide] : null;
            return ((strFile != null) && File.Exists(strFile)) ? File.ReadAllBytes(strFile) : null;
        }

        /// <summary>The pocket for the document in the track (1 pocket, 2 return): it leaves the track, completed.</summary>
        public static int SetItemOutput(uint dwDocNo, int iPocket)
        {
            lock (s_lock)
            {
                if (!s_bOpen)
                    return Fail(RC_NOT_OPEN, "Device not open.");
                if (!s_bInTrack || (dwDocNo != s_dwDocNo))
                    return Fail(RC_BAD_DOC, "No document " + dwDocNo + " in the track.");
                s_bInTrack = false;
                Post(EV_DOC_COMPLETED, dwDocNo);
                return RC_OK;
            }
        }

        static int Fail(int iRc, string strText)
        {
            LastError = strText;
            return iRc;
        }

        static void Post(int iEvent, uint dwParam)
        {
            XUser32.User32.PostMessage(s_hWnd, s_iMsg, new IntPtr(iEvent), new IntPtr(dwParam));
        }

        static void Feed()
        {
            Thread.Sleep(50);
            lock (s_lock)
            {
                while (s_bFeeding && (s_Feeder.Count == 0))
                    Monitor.Wait(s_lock);
                if (!s_bFeeding)
                    return;
                s_bFeeding = false;
                Doc doc = s_Feeder.Dequeue();
                if (doc.dwErrCode != 0)
                {
                    LastError = doc.strErrText;
                    if (doc.dwErrCode == RC_NO_DEVICE)
                        s_bOpen = false;
                    Post(EV_EXCEPTION, doc.dwErrCode);
                }
                else
                {
                    s_Doc = doc;
                    s_bInTrack = true;
                    Post(EV_SET_ITEM_OUTPUT, ++s_dwDocNo);
                }
            }
        }
    }
}
