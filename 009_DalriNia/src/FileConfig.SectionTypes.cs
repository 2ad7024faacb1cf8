/*
 * Holds the configuration settings, grouped by tag, as plain structs. Each settings struct has a
 * companion "_map" struct of booleans recording which of its values were actually read. Nearly
 * every struct has a constructor taking an ignored int that fills in the defaults; ArcImg takes
 * its file name instead. Parent structs build their children through those same constructors, so
 * one call such as new Scan(0) or new DB(0) yields a fully defaulted tree, while default(T) or new
 * T() leaves zeros, false and nulls. General also turns a text QR key setting such as "CTRL+F6"
 * into a Windows Forms Keys value through a lookup table it builds itself.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using NLog;

using System.Windows.Forms;

namespace DalriNia
{
    public partial class FileConfig
    { 
        /// <summary>
        /// Settings of the general tag. Build it with General(int) rather than default(General), or
        /// the strings stay null and the key lookup table is never created. Because this is a
        /// struct, assigning it copies the value fields, but every copy shares the same lookup
        /// dictionary instance.
        /// </summary>
        public struct General
        { 
            // Mobile - start
            // a path (full addr / URL) towards the available camera service, that should be used by r-scan for Mobile QR;
            // empty string when none is selected (use-case: Mobile support/configuration is disabled)
            public string MobileUrl
            {
                get { return strMobileUrl; }
                set { strMobileUrl = value; }
            }
            /// <summary>
            /// Backing field for MobileUrl. The property stores any value as given, with no check
            /// on form or emptiness.
            /// </summary>
            string strMobileUrl;

            // "None";
            // "Mobile";
            // "Qr"
            public string MobileMode
            {
                get { return strMobileMode; }
                set { strMobileMode = value; }
            }
            /// <summary>
            /// Backing field for MobileMode. The setter accepts any string, not only the three
            /// values listed above, and the constructor starts it at "Qr".
            /// </summary>
            string strMobileMode;

            // whether Mobile support will be used/allowed for/by r-scan
            public bool MobileScanEnabled
            {
                get { return bMobileEnabled; }
                set { bMobileEnabled = value; }
            }
            /// <summary>
            /// Backing field for MobileScanEnabled. It is independent of MobileMode and MobileUrl;
            /// nothing here keeps the three consistent.
            /// </summary>
            bool bMobileEnabled;

            /// <summary>
            /// Flag stored in bAutoUploadCheX. The constructor starts it false, and no logic here
            /// reads it.
            /// </summary>
            public bool Upload_ChexEnabled
            {
                get { return bAutoUploadCheX; }
                set { bAutoUploadCheX = value; }
            }
            bool bAutoUploadCheX;


            // Mobile - end
            // terminal id
            public string TerminalId
            {
                get { return strTerminalId; }
                set { strTerminalId = value; }
            }
            /// <summary>
            /// Backing field for TerminalId. It starts as an empty string under General(int) and as
            /// null under default(General).
            /// </summary>
            string strTerminalId;

            // represents any of the [A-Z] or [F1-F12] key codes, optionally prefixed by "CTRL+"
            public string QrKey
            {
                get { return strQrKey; }
                set { strQrKey = value; }
            }
            /// <summary>
            /// Raw QR key text. It is parsed on every call to isQrKeyCtrlToggled,
            /// getQrKeyCodeString and getQrKeyCode, so a change through the setter takes effect at
            /// once without rebuilding anything.
            /// </summary>
            string strQrKey;

            // workspace id
            public string WorkspaceId
            {
                get { return strWorkspaceId; }
                set { strWorkspaceId = value; }
            }
            string strWorkspaceId;

            public string ApiKey
            {
                get { return strApiKey; }
                set { strApiKey = value; }
            }
            /// <summary>
            /// Backing field for ApiKey. It starts empty under General(int); it is stored as plain
            /// text in this struct.
            /// </summary>
            string strApiKey;

            /// <summary>
            ///  Fetch is to retrieve and then perform a pipeline on a received file. 
            //   When FetchFromChex =FALSE::::::fetches IS DISABLED
            //   When FetchFromChex =TRUE::::::::::::::::fetches IS ENABLED
            /// </summary>
            public bool FetchFromChex
            {
                get { return bFetchFileFromChex; }
                set { bFetchFileFromChex = value; }
            }
            /// <summary>
            /// Backing field for FetchFromChex. It starts false under General(int), so fetching is
            /// off unless the loaded configuration turns it on.
            /// </summary>
            bool bFetchFileFromChex;

            /// <summary>
            /// Public field rather than a property. The constructor sets it to ScannerTypes.None
            /// explicitly before any loading happens.
            /// </summary>
            public ScannerTypes eScannerType;

            /// <summary>
            /// Lookup table from key text to Keys. initDictionary fills it with 38 entries: "A" to
            /// "Z" and "F1" to "F12". Lookups use the default string comparer, so they are
            /// case-sensitive and "a" or "f6" are not found. It is null in a General that was not
            /// built with General(int).
            /// </summary>
            public Dictionary<string, Keys> m_strings2KeyCodesMapping;

            // Description:
            //  isQrKeyCtrlToggled returns TRUE when the key code string starts with the CTRL+ prefix
            public bool isQrKeyCtrlToggled()
            {
                // String.Empty is compared before null, but either order is harmless: == on a null
                // string just yields false, and both checks stop StartsWith from being called on
                // null. Empty and null both count as "no CTRL".
                if ((strQrKey == string.Empty) || (strQrKey == null))
                    return false;
                // The prefix match is case-sensitive, so "ctrl+F6" returns false. That text is
                // then treated as a whole key name, which is not in the table.
                return strQrKey.StartsWith("CTRL+");
            }

            // returns the substring right after "CTRL+"
            public string getQrKeyCodeString()
            {
                // Strips exactly the prefix length. For "CTRL+F6" (length 7) this takes 2
                // characters from index 5, giving "F6"; for the bare "CTRL+" it gives "". Without
                // the prefix the stored text is returned unchanged, including null or "".
                if (isQrKeyCtrlToggled())
                    return strQrKey.Substring("CTRL+".Length, strQrKey.Length - "CTRL+".Length);
                else
                    return strQrKey;
            }

            // returns a Key enum member based on its string represenation
            public Keys getQrKeyCode()
            {
                // Resolves the stored key text to a Keys value. For example, "CTRL+A" gives
                // Keys.A, "B" gives Keys.B, and "CTRL+F13" gives Keys.F6, because "F13" is not in
                // the table and the private overload falls back.
                Keys Global_QrKeyCode;

                // Repeats the same prefix stripping as getQrKeyCodeString. If the prefix handling
                // changes, change both places the same way.
                if (isQrKeyCtrlToggled())
                {
                    // isolating the key code after the CTRL+ prefix
                    string strQrKey_temp = strQrKey.Substring("CTRL+".Length, strQrKey.Length - "CTRL+".Length);
                    // An input of exactly "CTRL+" reaches this point with an empty string. That is
                    // not a table key, so the result is the Keys.F6 fallback.
                    Global_QrKeyCode = getQrKeyCode(strQrKey_temp);
                }
                else
                    Global_QrKeyCode = getQrKeyCode(strQrKey);

                // The CTRL part is not encoded in the returned Keys value. Callers must ask
                // isQrKeyCtrlToggled separately to learn whether CTRL is required.
                return Global_QrKeyCode;
            }

            // [Private]
            // returns a Key enum member based on its string represenation
            private Keys getQrKeyCode(string strKeyCode)
            {
                // Any failure of the lookup is absorbed here. That covers a missing key, a null
                // key (from a null or empty QrKey path reaching the indexer) and a null dictionary
                // in an uninitialised General.
                try
                {
                    // The dictionary indexer throws when the key is absent rather than returning a
                    // default, which is why the lookup sits inside try/catch.
                    return m_strings2KeyCodesMapping[strKeyCode];
                }
                catch (Exception )
                {
                    // The fallback matches the default "CTRL+F6" setting. A caller cannot tell a
                    // real F6 setting from an unrecognised or missing one, because both return
                    // Keys.F6.
                    return Keys.F6;
                }
            }


            /// <summary>
            /// Must run only once per dictionary, after the dictionary has been created.
            /// Dictionary.Add throws on a duplicate key, so a second call on the same table would
            /// raise an exception.
            /// </summary>
            private void initDictionary()
            {
                // Add all the letters in uppercase
                Keys code = Keys.A;
                // x starts at 65, the character code of 'A'. The Windows Forms Keys members A to Z
                // have the same consecutive values as 'A' to 'Z', so x and code step together for
                // 26 rounds: 65 "A" maps to Keys.A, and 90 "Z" maps to Keys.Z.
                for (int x = 65; code <= Keys.Z; code++, x++)
                    m_strings2KeyCodesMapping.Add(Convert.ToChar(x).ToString(), code);

                // Add the 12 function keys from F1..F12
                int n = 1;
                // Keys.F1 to Keys.F12 are consecutive enum values, so incrementing code walks all
                // twelve. n supplies the number for the name, producing "F1" for Keys.F1 up to
                // "F12" for Keys.F12.
                for (code = Keys.F1; code <= Keys.F12; code++, n++)
                    m_strings2KeyCodesMapping.Add(string.Format("F{0}", n), code);
            }

            /// <summary>
            /// The int argument is ignored. It exists only to provide a defaulting constructor. ":
            /// this()" first zero-fills every field; without it, the property setters below could
            /// not be called on this before all fields were assigned, and the constructor would not
            /// compile.
            /// </summary>
            public General(int x) : this()
            {
                eScannerType    = ScannerTypes.None;

                MobileScanEnabled = false;
                Upload_ChexEnabled = false;
                // The default mode is "Qr" even though MobileScanEnabled starts false. The mode
                // alone does not enable mobile scanning.
                MobileMode      = "Qr";
                ApiKey          = string.Empty;
                WorkspaceId     = string.Empty;
                TerminalId      = string.Empty;


                MobileUrl = string.Empty;

                // The default key resolves to CTRL plus Keys.F6. isQrKeyCtrlToggled gives true,
                // and getQrKeyCodeString gives "F6".
                QrKey           = "CTRL+F6";
                // The dictionary must exist before initDictionary runs; otherwise its Add calls
                // would fail with a NullReferenceException.
                m_strings2KeyCodesMapping = new Dictionary<string, Keys>();
                FetchFromChex = false;
                initDictionary();
            }
        }

        ///////////////////////////////////////////////////////////////////////
        // Loaded status of general tag 
        ///////////////////////////////////////////////////////////////////////
        public struct General_map
        {
            /// <summary>
            /// Set when the scanner type value was read from the configuration. General has loaded
            /// flags only for the scanner type and the mobile setting.
            /// </summary>
            public bool bLoaded_ScannerType;
            public bool bLoaded_MobileEnabled;
            /// <summary>
            /// Both flags start false, so a section counts as not loaded until the reader marks
            /// each field.
            /// </summary>
            public General_map(int x)
            {
                bLoaded_ScannerType = false;
                bLoaded_MobileEnabled = false;
            }
        }

        ///////////////////////////////////////////////////////////////////////
        // Feeder tag definition
        ///////////////////////////////////////////////////////////////////////
        public struct Feeder
        {
            /// <summary>
            /// Feeder settings. The constructor turns the feeder on by default, unlike most other
            /// tags here, which start disabled.
            /// </summary>
            public bool bEnable;
            public bool bOneDoc; // 1 = 1x Doc, 0 = several Docs
            public int iDelayMs; // 750ms by default

            /// <summary>
            /// The ignored int only distinguishes this from new Feeder(). That call would give
            /// false, false and 0 instead of true, true and 750.
            /// </summary>
            public Feeder(int x)
            {
                this.bEnable = true;
                this.bOneDoc = true;
                this.iDelayMs = 750;
            }
        }

        ///////////////////////////////////////////////////////////////////////
        // Loaded status of Feeer tag 
        ///////////////////////////////////////////////////////////////////////
        public struct Feeder_map
        {
            /// <summary>
            /// One flag per Feeder field, matching bEnable, bOneDoc and iDelayMs in order. All
            /// start false.
            /// </summary>
            public bool bLoaded_Enable;
            public bool bLoaded_OneDoc;
            public bool bLoaded_DelayMs;

            public Feeder_map(int x)
            {
                this.bLoaded_Enable = false;
                this.bLoaded_OneDoc = false;
                this.bLoaded_DelayMs = false;
            }
        }

        ///////////////////////////////////////////////////////////////////////
        // ScanImg tag definition
        ///////////////////////////////////////////////////////////////////////
        public struct ScanImg
        {
            /// <summary>
            /// Image output settings for one side and index of a document. ScanImgs holds four of
            /// these.
            /// </summary>
            public ImageFormat eFormat;
            public ImagePaging ePaging;
            public int iResolution; // 100 dpi by default
            public int iThr; // 5% by default
            public bool bIQAEn; // 0 by default (diabled)

            public ScanImg(int x)
            {
                this.eFormat = ImageFormat.None;
                this.ePaging = ImagePaging.Single;
                // The default resolution is 100 and the default threshold is 5. No range check is
                // applied here; a loaded value is stored as given.
                this.iResolution = 100;
                this.iThr = 5;
                // Image quality analysis is off by default for every image slot.
                this.bIQAEn = false;
            }
        }

        ///////////////////////////////////////////////////////////////////////
        // Loaded status of ScanImg tag
        ///////////////////////////////////////////////////////////////////////
        public struct ScanImg_map
        {
            /// <summary>
            /// One loaded flag per ScanImg field. ScanImgs_map nests four of these, one for each
            /// image slot.
            /// </summary>
            public bool bLoaded_Format;
            public bool bLoaded_Paging;
            public bool bLoaded_Resolution;
            public bool bLoaded_Thr;
            public bool bLoaded_IQAEn;

            public ScanImg_map(int x)
            {
                bLoaded_Format = false;
                bLoaded_Paging = false;
                bLoaded_Resolution = false;
                bLoaded_Thr = false;
                bLoaded_IQAEn = false;
            }
        }

        ///////////////////////////////////////////////////////////////////////
        // ScanImgs tag definition
        ///////////////////////////////////////////////////////////////////////
        public struct ScanImgs
        {
            public ScanImg F1; // to Front Image 1
            public ScanImg F2; // to Front Image 2
            public ScanImg R1; // to Rear Image 1
            public ScanImg R2; // to Rear Image 2

            /// <summary>
            /// All four slots get identical defaults. ScanImg holds only value-type fields, so each
            /// slot is an independent copy that can be changed alone.
            /// </summary>
            public ScanImgs(int x)
            {
                this.F1 = new ScanImg(0);
                this.F2 = new ScanImg(0);
                this.R1 = new ScanImg(0);
                this.R2 = new ScanImg(0);
            }
        }

        ///////////////////////////////////////////////////////////////////////
        // Loaded status of ScanImgs tag
        ///////////////////////////////////////////////////////////////////////
        public struct ScanImgs_map
        {
            /// <summary>
            /// Mirrors ScanImgs slot for slot, so the loaded flags for F1 live in Imgs.F1 of the
            /// map.
            /// </summary>
            public ScanImg_map F1; // to Front Image 1 Loaded 
            public ScanImg_map F2; // to Front Image 2 Loaded
            public ScanImg_map R1; // to Rear  Image 1 Loaded
            public ScanImg_map R2; // to Rear  Image 2 Loaded

            public ScanImgs_map(int x)
            {
                this.F1 = new ScanImg_map(0);
                this.F2 = new ScanImg_map(0);
                this.R1 = new ScanImg_map(0);
                this.R2 = new ScanImg_map(0);
            }
        }

        ///////////////////////////////////////////////////////////////////////
        // ScanAdj tag definition
        ///////////////////////////////////////////////////////////////////////
        public struct ScanAdj
        {
            /// <summary>
            /// Brightness and contrast for the front and rear images. All four start at 0, and no
            /// range is enforced in this struct.
            /// </summary>
            public int Fimg_iBrightness;    // 0 by default
            public int Rimg_iBrightness;    // 0 by default
            public int Fimg_iContrast;      // 0 by default
            public int Rimg_iContrast;      // 0 by default

            public ScanAdj(int x)
            {
                this.Fimg_iBrightness = 0;
                this.Rimg_iBrightness = 0;
                this.Fimg_iContrast = 0;
                this.Rimg_iContrast = 0;
            }
        }

        ///////////////////////////////////////////////////////////////////////
        // Loaded status of ScanAdj tag
        ///////////////////////////////////////////////////////////////////////
        public struct ScanAdj_map
        {
            /// <summary>
            /// One flag per ScanAdj value, in the same front and rear order as ScanAdj.
            /// </summary>
            public bool bLoaded_Fimg_Brightness;
            public bool bLoaded_Rimg_Brightness;
            public bool bLoaded_Fimg_Contrast;
            public bool bLoaded_Rimg_Contrast;

            public ScanAdj_map(int x)
            {
                this.bLoaded_Fimg_Brightness = false;
                this.bLoaded_Rimg_Brightness = false;
                this.bLoaded_Fimg_Contrast = false;
                this.bLoaded_Rimg_Contrast = false;
            }
        }

        ///////////////////////////////////////////////////////////////////////
        // Scan tag definition
        ///////////////////////////////////////////////////////////////////////
        public struct Scan
        {
            /// <summary>
            /// Scan settings. Scanning starts enabled, and the nested Adj and Imgs are built
            /// through their own defaulting constructors.
            /// </summary>
            public bool bEnable;
            public string strPath; // ".\Images" by default
            public ScanAdj Adj;
            public ScanImgs Imgs;

            public Scan(int x)
            {
                this.bEnable = true;
                // The escaped literal is the relative path .\Images, which is not anchored to any
                // fixed folder by this code.
                this.strPath = ".\\Images";
                this.Adj = new ScanAdj(0);
                this.Imgs = new ScanImgs(0);
            }
        }

        ///////////////////////////////////////////////////////////////////////
        // Loaded status of Scan tag
        ///////////////////////////////////////////////////////////////////////
        public struct Scan_map
        {
            public bool bLoaded_Enable;
            public bool bLoaded_Path;
            /// <summary>
            /// The nested maps track the nested settings, so Scan_map has the same shape as Scan.
            /// </summary>
            public ScanAdj_map Adj;
            public ScanImgs_map Imgs;

            public Scan_map(int x)
            {
                this.bLoaded_Enable = false;
                this.bLoaded_Path = false;
                this.Adj = new ScanAdj_map(0);
                this.Imgs = new ScanImgs_map(0);
            }
        }

        ///////////////////////////////////////////////////////////////////////
        // ArcImg tag definition
        ///////////////////////////////////////////////////////////////////////
        public struct ArcImg
        {
            /// <summary>
            /// Archive settings for one image. Unlike most structs here, its constructor takes the
            /// default file name rather than an ignored int.
            /// </summary>
            public bool bEnable; // true = enabled, false = disabled
            public ArchImageNameTypes eNameType; // Fixed by default
            public string strName;

            public ArcImg(string strFileName)
            {
                // Every archived image starts disabled with a Fixed name type. Only the name
                // differs between slots.
                bEnable = false;
                eNameType = ArchImageNameTypes.Fixed;
                strName = strFileName;
            }
        }

        ///////////////////////////////////////////////////////////////////////
        // Loaded status of ArcImg tag
        ///////////////////////////////////////////////////////////////////////
        public struct ArcImg_map
        {
            /// <summary>
            /// There is no loaded flag for bEnable; only the name type and the name are tracked.
            /// </summary>
            public bool bLoaded_NameType;
            public bool bLoaded_Name;

            public ArcImg_map(int x)
            {
                this.bLoaded_NameType = false;
                this.bLoaded_Name = false;
            }
        }

        ///////////////////////////////////////////////////////////////////////
        // ArcImgs tag definition
        ///////////////////////////////////////////////////////////////////////
        public struct ArcImgs
        {
            public ArcImg F1; // to Front Image 1
            public ArcImg F2; // to Front Image 2
            public ArcImg R1; // to Rear Image 1
            public ArcImg R2; // to Rear Image 2
            /// <summary>
            /// The fifth slot, M, exists for archive images only; ScanImgs has four slots.
            /// </summary>
            public ArcImg M; // Check/MICR Line Image

            public ArcImgs(int x)
            {
                // The escaped literals make each default name a quoted label wrapped in braces,
                // and the string is stored exactly as written. The slots differ only in that
                // label.
                this.F1 = new ArcImg("{\"Fimg1\"}");
                this.F2 = new ArcImg("{\"Fimg2\"}");
                this.R1 = new ArcImg("{\"Rimg1\"}");
                this.R2 = new ArcImg("{\"Rimg2\"}");
                this.M = new ArcImg("{\"Mimg\"}");
            }
        }

        ///////////////////////////////////////////////////////////////////////
        // Loaded status of all ArcImgs tag
        ///////////////////////////////////////////////////////////////////////
        public struct ArcImgs_map
        {
            /// <summary>
            /// Mirrors ArcImgs, including the M slot, with two flags per slot.
            /// </summary>
            public ArcImg_map F1; // Front Image 1 Loaded
            public ArcImg_map F2; // Front Image 2 Loaded
            public ArcImg_map R1; // Rear  Image 1 Loaded
            public ArcImg_map R2; // Rear  Image 2 Loaded
            public ArcImg_map M; // Check/MICR Line Loaded

            public ArcImgs_map(int x)
            {
                this.F1 = new ArcImg_map(0);
                this.F2 = new ArcImg_map(0);
                this.R1 = new ArcImg_map(0);
                this.R2 = new ArcImg_map(0);
                this.M = new ArcImg_map(0);
            }
        }

        ///////////////////////////////////////////////////////////////////////
        // ArcSubDirs tag definition
        ///////////////////////////////////////////////////////////////////////
        public struct ArcSubDirs
        {
            /// <summary>
            /// Subfolder options for the archive. They start disabled with ByDate naming.
            /// </summary>
            public bool bEnable; // true = enabled, false = disabled
            public ArchSubDirNameTypes eNameType; // Default value =  ArchSubDirNameTypes.ByDate;

            public ArcSubDirs(int x)
            {
                bEnable = false;
                eNameType = ArchSubDirNameTypes.ByDate;
            }
        }

        ///////////////////////////////////////////////////////////////////////
        // Loaded status of ArcSubDirs tag
        ///////////////////////////////////////////////////////////////////////
        public struct ArcSubDirs_map
        {
            /// <summary>
            /// Both ArcSubDirs fields have a loaded flag, unlike ArcImg_map, which tracks no enable
            /// flag.
            /// </summary>
            public bool bLoaded_Enable;
            public bool bLoaded_NameType;

            public ArcSubDirs_map(int x)
            {
                this.bLoaded_Enable = false;
                this.bLoaded_NameType = false;
            }
        }

        ///////////////////////////////////////////////////////////////////////
        // Archive tag definition
        ///////////////////////////////////////////////////////////////////////
        public struct Archive
        {
            public bool bEnable; // true = enabled, false = disabled;
            public string strPath; // ".\\Archive";
            public ArcImgs Imgs;
            public ArcSubDirs SubDirs;

            /// <summary>
            /// Unlike the other constructors, the int argument here matters: 1 selects a different
            /// default folder. Any other value, including 0, gives the plain one.
            /// </summary>
            public Archive(int x)
            {
                bEnable = false;
                strPath = ".\\Archive";
                if (x == 1)
                {
                    // With x == 1 the path becomes .\ArchiveEx; for example, new Archive(0) keeps
                    // .\Archive. Only the path differs; Imgs and SubDirs are defaulted the same
                    // way.
                    strPath += "Ex";
                }
                Imgs = new ArcImgs(0);
                SubDirs = new ArcSubDirs(0);
            }
        }

        ///////////////////////////////////////////////////////////////////////
        // Loaded status of Archive tag
        ///////////////////////////////////////////////////////////////////////
        public struct Archive_map
        {
            /// <summary>
            /// Loaded flags for the archive's own enable and path values, plus nested maps for its
            /// images and subfolders.
            /// </summary>
            public bool bLoaded_Enable;
            public bool bLoaded_Path;
            public ArcImgs_map Imgs;
            public ArcSubDirs_map SubDirs;

            public Archive_map(int x)
            {
                this.bLoaded_Enable = false;
                this.bLoaded_Path = false;
                this.Imgs = new ArcImgs_map(0);
                this.SubDirs = new ArcSubDirs_map(0);
            }
        }

        ///////////////////////////////////////////////////////////////////////
        // Printer tag definition
        ///////////////////////////////////////////////////////////////////////
        public struct Printer
        {
            /// <summary>
            /// The print mode is an enum, not a bool, so it may carry more states than on and off.
            /// It starts at PrinterEnTypes.off.
            /// </summary>
            public PrinterEnTypes eEnable;
            public bool bEnableSmart;

            /// <summary>
            /// The two warning levels are bytes, so loaded values must fit in 0 to 255. No ordering
            /// between the low and very-low levels is enforced here.
            /// </summary>
            public byte InkLevel_Warning_byLow;
            public byte InkLevel_Warning_byVeryLow;

            public Printer(int x)
            {
                eEnable = PrinterEnTypes.off;
                bEnableSmart = false;

                // The low and very-low ink warning levels default to 30 and 15.
                InkLevel_Warning_byLow = 30;
                InkLevel_Warning_byVeryLow = 15;
            }
        }

        ///////////////////////////////////////////////////////////////////////
        // Loaded status of Printer tag
        ///////////////////////////////////////////////////////////////////////
        public struct Printer_map
        {
            public bool bLoaded_Enable;
            public bool bLoaded_EnableSmart;

            /// <summary>
            /// One flag for each ink warning level, alongside the two enable flags.
            /// </summary>
            public bool bLoaded_InkLevel_Warning_Low;
            public bool bLoaded_InkLevel_Warning_VeryLow;

            public Printer_map(int x)
            {
                bLoaded_Enable = false;
                bLoaded_EnableSmart = false;
                bLoaded_InkLevel_Warning_Low = false;
                bLoaded_InkLevel_Warning_VeryLow = false;
            }
        }

        ///////////////////////////////////////////////////////////////////////
        // Micr tag definition
        ///////////////////////////////////////////////////////////////////////
        public struct Micr
        {
            /// <summary>
            /// The MICR font starts at AUTO, and saving samples starts off.
            /// </summary>
            public MicrFontTypes eFont;
            public bool bSaveSamples; // default = false

            public Micr(int x)
            {
                this.eFont = MicrFontTypes.AUTO;
                this.bSaveSamples = false;
            }
        }

        ///////////////////////////////////////////////////////////////////////
        // Loaded status of Micr tag
        ///////////////////////////////////////////////////////////////////////
        public struct Micr_map
        {
            /// <summary>
            /// One loaded flag for the font and one for the sample-saving option.
            /// </summary>
            public bool bLoaded_Font;
            public bool bLoaded_SaveSamples;

            public Micr_map(int x)
            {
                this.bLoaded_Font = false;
                this.bLoaded_SaveSamples = false;
            }
        }

        ///////////////////////////////////////////////////////////////////////
        // DoubleFeed tag definition
        ///////////////////////////////////////////////////////////////////////
        public struct DoubleFeed
        {
            /// <summary>
            /// Double-feed detection starts disabled, even though power, delay and confidence have
            /// non-zero defaults ready for when it is turned on.
            /// </summary>
            public bool bEnable;
            public int iPower; // default = 12
            public int iDelayMm; // default = 70
            public int iConfidence; // default = 10

            public DoubleFeed(int x)
            {
                bEnable = false;
                iPower = 12;
                iDelayMm = 70;
                iConfidence = 10;
            }
        }

        ///////////////////////////////////////////////////////////////////////
        // Loaded status of DoubleFeed tag
        ///////////////////////////////////////////////////////////////////////
        public struct DoubleFeed_map
        {
            /// <summary>
            /// One loaded flag per DoubleFeed field, in the same order as DoubleFeed.
            /// </summary>
            public bool bLoaded_Enable;
            public bool bLoaded_Power;
            public bool bLoaded_DelayMm;
            public bool bLoaded_Confidence;

            public DoubleFeed_map(int x)
            {
                bLoaded_Enable = false;
                bLoaded_Power = false;
                bLoaded_DelayMm = false;
                bLoaded_Confidence = false;
            }
        }

        ///////////////////////////////////////////////////////////////////////
        // Device tag definition
        ///////////////////////////////////////////////////////////////////////
        public struct Device
        {
            /// <summary>
            /// Feeding starts manual, and documents end at the Output position by default.
            /// </summary>
            public bool bAutoFeed;
            public DocEndPosTypes eDocEndPos;

            public Device(int x)
            {
                this.bAutoFeed = false; // 0 = Manual (default); 1 = Auto
                this.eDocEndPos = DocEndPosTypes.Output; // Output (default); Pre-Rejcet 
            }
        }

        ///////////////////////////////////////////////////////////////////////
        // Loaded status of Device tag
        ///////////////////////////////////////////////////////////////////////
        public struct Device_map
        {
            /// <summary>
            /// Tracks whether the auto-feed and end-position values were read.
            /// </summary>
            public bool bLoaded_AutoFeed;
            public bool bLoaded_DocEndPos;

            public Device_map(int x)
            {
                this.bLoaded_AutoFeed = false;
                this.bLoaded_DocEndPos = false;
            }
        }

        ///////////////////////////////////////////////////////////////////////
        // DB_CheckInput tag definition
        ///////////////////////////////////////////////////////////////////////
        public struct DB_CheckInput
        {
            /// <summary>
            /// An int used as a switch rather than a bool, so the stored value is not limited to 0
            /// and 1 by the type.
            /// </summary>
            public int Enable; // 0 = disabled (default), 1 = enabled
            // Values from [0,699999]
            public int SubsCode;
            // Values from [0,99999]	
            public int PrmtCode; // Optional; means: not include in CheckInput for the access
            public string UserName; // Optional; means: not include in CheckInput for the access
            public string PassWord; // Optional; means: not include in CheckInput for the access

            /// <summary>
            /// All numeric codes start at 0 and the text credentials start as empty strings, not
            /// null.
            /// </summary>
            public DB_CheckInput(int x)
            {
                Enable = 0;

                SubsCode = 0;
                PrmtCode = 0;
                UserName = "";
                PassWord = "";
            }
        }

        ///////////////////////////////////////////////////////////////////////
        // Loaded status of DB_CheckInput tag
        ///////////////////////////////////////////////////////////////////////
        public struct DB_CheckInput_map
        {
            /// <summary>
            /// One flag per DB_CheckInput field. This lets a reader tell an optional field that was
            /// absent apart from one explicitly set to 0 or "".
            /// </summary>
            public bool bLoaded_Enable;
            public bool bLoaded_SubsCode;
            public bool bLoaded_PrmtCode;
            public bool bLoaded_UserName;
            public bool bLoaded_PassWord;

            public DB_CheckInput_map(int x)
            {
                bLoaded_Enable = false;
                bLoaded_SubsCode = false;
                bLoaded_PrmtCode = false;
                bLoaded_UserName = false;
                bLoaded_PassWord = false;
            }
        }

        ///////////////////////////////////////////////////////////////////////
        // Data tag definition
        ///////////////////////////////////////////////////////////////////////
        public struct Data
        {
            /// <summary>
            /// Data output settings. Output starts disabled with a text-file target.
            /// </summary>
            public bool bEnable;
            public DataTargetTypes eTargetType;
            public string strTargetPath;
            public Data(int x)
            {
                bEnable = false;
                eTargetType = DataTargetTypes.TextFile;
                // The default target path comes from a constant declared elsewhere in FileConfig,
                // not from a literal here.
                strTargetPath = c_DataDefVal_strTargetPath;
            }
        }
        ///////////////////////////////////////////////////////////////////////
        // Loaded status of Data tag
        ///////////////////////////////////////////////////////////////////////
        public struct Data_map
        {
            /// <summary>
            /// One loaded flag per Data field.
            /// </summary>
            public bool bLoaded_Enable;
            public bool bLoaded_TargetType;
            public bool bLoaded_TargetPath;
            public Data_map(int x)
            {
                this.bLoaded_Enable = false;
                this.bLoaded_TargetType = false;
                this.bLoaded_TargetPath = false;
            }
        }

        ///////////////////////////////////////////////////////////////////////
        // GUI tag definition (Option Fields Selection)
        ///////////////////////////////////////////////////////////////////////
        public struct GUI
        {
            public GUIDateFieldInitTypes eDateFieldInitTyp;

            /// <summary>
            /// Option fields keyed by name. The dictionary is created empty by GUI(int) and is
            /// shared by every copy of the struct. Keys compare case-sensitively.
            /// </summary>
            public Dictionary<string, OptionField> OptionFields;

            /// <summary>
            /// Checks whether a name is a key of OptionFields, using the dictionary's
            /// case-sensitive comparison. On a GUI made with default(GUI) the dictionary is null
            /// and this call throws instead of returning false.
            /// </summary>
            public bool OptionExists(string optionName)
            {
                return OptionFields.Keys.Contains(optionName);
            }

            /// <summary>
            /// The date field starts Blank, and the option list starts empty rather than null.
            /// </summary>
            public GUI(int x)
            {
                this.eDateFieldInitTyp = GUIDateFieldInitTypes.Blank;
                this.OptionFields = new Dictionary<string, OptionField>();
            }
        }
        ///////////////////////////////////////////////////////////////////////
        // Loaded Status of GUI tag (Option Fields Selection)
        ///////////////////////////////////////////////////////////////////////
        public struct GUI_map
        {
            public bool bLoaded_DateFieldInitTyp;
            /// <summary>
            /// An untyped ArrayList, so entries are cast by whoever reads them. Like OptionFields
            /// in GUI, the list object is shared between copies of the struct.
            /// </summary>
            public ArrayList OptionFields;

            public GUI_map(int x)
            {
                this.bLoaded_DateFieldInitTyp = false;
                this.OptionFields = new ArrayList(0);
            }
        }

        ///////////////////////////////////////////////////////////////////////
        // OptionField tag definition
        ///////////////////////////////////////////////////////////////////////
        public struct OptionField
        {
            /// <summary>
            /// Describes one option field. The constructor starts it optional, editable and of type
            /// Double, with empty id and pre-text.
            /// </summary>
            public string strID;
            public GUIOptionFieldType eFieldType;
            public bool bMandatory;
            public bool bReadOnly;
            public string strPreText;

            public OptionField(int x)
            {
                this.strID = ""; // e.g. "FrontImageTether"; "CheckDigit" 
                this.eFieldType = GUIOptionFieldType.Double; // e.g. Double; Amount; None; etc.
                this.bMandatory = false;
                this.bReadOnly = false;
                this.strPreText = ""; // e.g. "Amount;" 
            }
        }

        ///////////////////////////////////////////////////////////////////////
        // Loaded status of OptionField tag
        ///////////////////////////////////////////////////////////////////////
        public struct OptionField_map
        {
            /// <summary>
            /// One flag per OptionField field.
            /// </summary>
            public bool bLoaded_ID;
            public bool bLoaded_FieldType;
            public bool bLoaded_Mandatory;
            public bool bLoaded_ReadOnly;
            public bool bLoaded_PreText;

            public OptionField_map(int x)
            {
                bLoaded_ID = false;
                bLoaded_FieldType = false;
                bLoaded_Mandatory = false;
                bLoaded_ReadOnly = false;
                bLoaded_PreText = false;
            }
        }

        ///////////////////////////////////////////////////////////////////////
        // UserApp tag definition
        ///////////////////////////////////////////////////////////////////////
        public struct UserApp
        {
            /// <summary>
            /// An untyped list of windows, created empty with capacity 0. It is shared between
            /// struct copies because ArrayList is a reference type.
            /// </summary>
            public ArrayList UserAppWnds;

            public UserApp(int x)
            {
                this.UserAppWnds = new ArrayList(0);
            }
        }

        public struct UserApp_map
        {
            /// <summary>
            /// Holds per-window loaded status. As an untyped list, it must be kept in step with
            /// UserApp.UserAppWnds by whoever fills both.
            /// </summary>
            public ArrayList UserAppWnds;

            public UserApp_map(int x)
            {
                UserAppWnds = new ArrayList(0);
            }
        }

        ///////////////////////////////////////////////////////////////////////
        // UserAppWnd tag definition
        ///////////////////////////////////////////////////////////////////////
        public struct UserAppWnd
        {
            /// <summary>
            /// Both the title and the program id start as empty strings rather than null.
            /// </summary>
            public string strWndTitle;
            public string strProgramID;

            public UserAppWnd(int x)
            {
                this.strWndTitle = "";
                this.strProgramID = "";
            }
        }

        ///////////////////////////////////////////////////////////////////////
        // Loaded status of UserAppWnd tag 
        ///////////////////////////////////////////////////////////////////////
        public struct UserAppWnd_map
        {
            /// <summary>
            /// Tracks whether the title and the program id were read for one window.
            /// </summary>
            public bool bLoaded_WndTitle;
            public bool bLoaded_ProgramID;

            public UserAppWnd_map(int x)
            {
                this.bLoaded_WndTitle = false;
                this.bLoaded_ProgramID = false;
            }
        }

        ///////////////////////////////////////////////////////////////////////
        // DB_Access tag definition
        ///////////////////////////////////////////////////////////////////////
        public struct DB_Access
        {
            /// <summary>
            /// Two parallel credential sets, suffixed BI and CS, plus a permission code. All are
            /// strings, including the subscriber codes, and all start empty.
            /// </summary>
            public string strUserName_BI;
            public string strPassword_BI;
            public string strSubsCode_BI;
            public string strUserName_CS;
            public string strPassword_CS;
            public string strSubsCode_CS;
            public string strPermissionCode;
            public DB_Access(int x)
            {
                this.strUserName_BI = "";
                this.strPassword_BI = "";
                this.strSubsCode_BI = "";
                this.strUserName_CS = "";
                this.strPassword_CS = "";
                this.strSubsCode_CS = "";
                this.strPermissionCode = "";
            }
        }

        ///////////////////////////////////////////////////////////////////////
        // Loaded status of DB_Access tag 
        ///////////////////////////////////////////////////////////////////////
        public struct DB_Access_map
        {
            /// <summary>
            /// One flag per DB_Access field, in the same order.
            /// </summary>
            public bool bLoaded_UserName_BI;
            public bool bLoaded_Password_BI;
            public bool bLoaded_SubsCode_BI;
            public bool bLoaded_UserName_CS;
            public bool bLoaded_Password_CS;
            public bool bLoaded_SubsCode_CS;
            public bool bLoaded_PermissionCode;
            public DB_Access_map(int x)
            {
                this.bLoaded_UserName_BI = false;
                this.bLoaded_Password_BI = false;
                this.bLoaded_SubsCode_BI = false;
                this.bLoaded_UserName_CS = false;
                this.bLoaded_Password_CS = false;
                this.bLoaded_SubsCode_CS = false;
                this.bLoaded_PermissionCode = false;
            }
        }

        ///////////////////////////////////////////////////////////////////////
        // DB_CC_Rule tag definition
        ///////////////////////////////////////////////////////////////////////
        public struct DB_CC_Rule
        {
            /// <summary>
            /// The documented ranges are not checked in this struct, and the constructor starts
            /// every value at 0.
            /// </summary>
            public int iAmount; // [0,2000000]
            public int iPeriod; // [1,120]
            public int iImportance; // [0,100]
            public DB_CC_Rule(int x)
            {
                this.iAmount = 0;
                this.iPeriod = 0;
                this.iImportance = 0;
            }
        }

        ///////////////////////////////////////////////////////////////////////
        // Loaded status of DB_CC_Rule tag
        ///////////////////////////////////////////////////////////////////////
        public struct DB_CC_Rule_map
        {
            /// <summary>
            /// Loaded flags for the three values of one rule.
            /// </summary>
            public bool bLoaded_Amount;
            public bool bLoaded_Period;
            public bool bLoaded_Importance;

            public DB_CC_Rule_map(int x)
            {
                this.bLoaded_Amount = false;
                this.bLoaded_Period = false;
                this.bLoaded_Importance = false;
            }
        }

        ///////////////////////////////////////////////////////////////////////
        // DB_CC_Rules tag definition
        ///////////////////////////////////////////////////////////////////////
        public struct DB_CC_Rules
        {
            /// <summary>
            /// Eleven named rules, each a separate DB_CC_Rule copy with its own three values, plus
            /// one overall threshold.
            /// </summary>
            public DB_CC_Rule Grade;
            public DB_CC_Rule RankAgainstBranch;
            public DB_CC_Rule LimitedAccounts;
            public DB_CC_Rule LegalStatus;
            public DB_CC_Rule PaymentsLag;
            public DB_CC_Rule LegalClaims;
            public DB_CC_Rule ReturnedCheques;
            public DB_CC_Rule Alerts;
            public DB_CC_Rule SevereAlerts;
            public DB_CC_Rule Rank;
            public DB_CC_Rule Seniority;
            public int iThreshold; // [0,100]

            /// <summary>
            /// Builds every rule with DB_CC_Rule(0), so all amounts, periods, importances and the
            /// threshold start at 0.
            /// </summary>
            public DB_CC_Rules(int x)
            {
                this.Grade = new DB_CC_Rule(0);
                this.RankAgainstBranch = new DB_CC_Rule(0);
                this.LimitedAccounts = new DB_CC_Rule(0);
                this.LegalStatus = new DB_CC_Rule(0);
                this.PaymentsLag = new DB_CC_Rule(0);
                this.LegalClaims = new DB_CC_Rule(0);
                this.ReturnedCheques = new DB_CC_Rule(0);
                this.Alerts = new DB_CC_Rule(0);
                this.SevereAlerts = new DB_CC_Rule(0);
                this.Rank = new DB_CC_Rule(0);
                this.Seniority = new DB_CC_Rule(0);
                this.iThreshold = 0;
            }
        }

        ///////////////////////////////////////////////////////////////////////
        // Loaded status of DB_CC_Rules tag
        ///////////////////////////////////////////////////////////////////////
        public struct DB_CC_Rules_map
        {
            /// <summary>
            /// Mirrors DB_CC_Rules rule for rule, so each rule's flags sit under the same member
            /// name.
            /// </summary>
            public DB_CC_Rule_map Grade;
            public DB_CC_Rule_map RankAgainstBranch;
            public DB_CC_Rule_map LimitedAccounts;
            public DB_CC_Rule_map LegalStatus;
            public DB_CC_Rule_map PaymentsLag;
            public DB_CC_Rule_map LegalClaims;
            public DB_CC_Rule_map ReturnedCheques;
            public DB_CC_Rule_map Alerts;
            public DB_CC_Rule_map SevereAlerts;
            public DB_CC_Rule_map Rank;
            public DB_CC_Rule_map Seniority;
            public bool bLoaded_Threshold;

            public DB_CC_Rules_map(int x)
            {
                this.Grade = new DB_CC_Rule_map(0);
                this.RankAgainstBranch = new DB_CC_Rule_map(0);
                this.LimitedAccounts = new DB_CC_Rule_map(0);
                this.LegalStatus = new DB_CC_Rule_map(0);
                this.PaymentsLag = new DB_CC_Rule_map(0);
                this.LegalClaims = new DB_CC_Rule_map(0);
                this.ReturnedCheques = new DB_CC_Rule_map(0);
                this.Alerts = new DB_CC_Rule_map(0);
                this.SevereAlerts = new DB_CC_Rule_map(0);
                this.Rank = new DB_CC_Rule_map(0);
                this.Seniority = new DB_CC_Rule_map(0);
                bLoaded_Threshold = false;
            }
        }

        ///////////////////////////////////////////////////////////////////////
        // DB_CR_Rules tag definition
        ///////////////////////////////////////////////////////////////////////
        public struct DB_CR_Rules
        {
            /// <summary>
            /// Six integer settings, all starting at 0. No range is given or enforced here.
            /// </summary>
            public int iBanks;
            public int iIsraelBank;
            public int iOfficialReceiver;
            public int iCollectionAgency;
            public int iCourts;
            public int iSources; // self reported

            public DB_CR_Rules(int x)
            {
                this.iBanks = 0;
                this.iIsraelBank = 0;
                this.iOfficialReceiver = 0;
                this.iCollectionAgency = 0;
                this.iCourts = 0;
                this.iSources = 0;
            }
        }

        ///////////////////////////////////////////////////////////////////////
        // Loaded status of DB_CR_Rules tag
        ///////////////////////////////////////////////////////////////////////
        public struct DB_CR_Rules_map
        {
            /// <summary>
            /// One flag per DB_CR_Rules value, in the same order.
            /// </summary>
            public bool bLoaded_Banks;
            public bool bLoaded_IsraelBank;
            public bool bLoaded_OfficialReceiver;
            public bool bLoaded_CollectionAgency;
            public bool bLoaded_Courts;
            public bool bLoaded_Sources; // self reported

            public DB_CR_Rules_map(int x)
            {
                this.bLoaded_Banks = false;
                this.bLoaded_IsraelBank = false;
                this.bLoaded_OfficialReceiver = false;
                this.bLoaded_CollectionAgency = false;
                this.bLoaded_Courts = false;
                this.bLoaded_Sources = false; // self reported
            }
        }

        ///////////////////////////////////////////////////////////////////////
        // DB tag definition
        ///////////////////////////////////////////////////////////////////////
        public struct DB
        {
            /// <summary>
            /// Groups the access, CC rule and CR rule sections. DB(0) defaults all three through
            /// their own constructors.
            /// </summary>
            public DB_Access Access;
            public DB_CC_Rules CC_Rules;
            public DB_CR_Rules CR_Rules;

            public DB(int x)
            {
                this.Access = new DB_Access(0);
                this.CC_Rules = new DB_CC_Rules(0);
                this.CR_Rules = new DB_CR_Rules(0);
            }
        }

        ///////////////////////////////////////////////////////////////////////
        // Loaded status of DB tag
        ///////////////////////////////////////////////////////////////////////
        public struct DB_map
        {
            /// <summary>
            /// Loaded status with the same three-part shape as DB.
            /// </summary>
            public DB_Access_map Access;
            public DB_CC_Rules_map CC_Rules;
            public DB_CR_Rules_map CR_Rules;

            public DB_map(int x)
            {
                this.Access = new DB_Access_map(0);
                this.CC_Rules = new DB_CC_Rules_map(0);
                this.CR_Rules = new DB_CR_Rules_map(0);
            }
        }

        ///////////////////////////////////////////////////////////////////////
        // IQAPNImgParams_UndersizeImg tag definition
        ///////////////////////////////////////////////////////////////////////
        public struct IQAPNImgParams_UndersizeImg
        {
            /// <summary>
            /// Undersize image check. It starts enabled, with minimum height and width taken from
            /// constants declared elsewhere in FileConfig.
            /// </summary>
            public bool bEnable;
            public int iMinImgH; // the least is 15 but no less than [15,50]
            public int iMinImgW; // the least is 10 but no less than [10,30]

            public IQAPNImgParams_UndersizeImg(int x)
            {
                this.bEnable = true;
                this.iMinImgH = c_IQAPNDefVal_UndersizeImg_iMinImgH;
                this.iMinImgW = c_IQAPNDefVal_UndersizeImg_iMinImgW;
            }
        }

        ///////////////////////////////////////////////////////////////////////
        // Loaded status of IQAPNImgParams_UndersizeImg tag
        ///////////////////////////////////////////////////////////////////////
        public struct IQAPNImgParams_UndersizeImg_map
        {
            /// <summary>
            /// Loaded flags for the enable switch and the two minimum dimensions.
            /// </summary>
            public bool bLoaded_Enable;
            public bool bLoaded_MinImgH;
            public bool bLoaded_MinImgW;

            public IQAPNImgParams_UndersizeImg_map(int x)
            {
                this.bLoaded_Enable = false;
                this.bLoaded_MinImgH = false;
                this.bLoaded_MinImgW = false;
            }
        }

        ///////////////////////////////////////////////////////////////////////
        // IQAPNImgParams_FoldedOrTornDocCorners tag definition
        ///////////////////////////////////////////////////////////////////////
        public struct IQAPNImgParams_FoldedOrTornDocCorners
        {
            public bool bEnable;
            /// <summary>
            /// Eight limits, a height and a width for each of four corners. Heights and widths have
            /// different documented ranges, which are not checked here.
            /// </summary>
            public int iMaxCornerFT_BL_H; // [1,15]
            public int iMaxCornerFT_BL_W; // [1,20]
            public int iMaxCornerFT_BR_H; // [1,15]
            public int iMaxCornerFT_BR_W; // [1,20]
            public int iMaxCornerFT_TL_H; // [1,15]
            public int iMaxCornerFT_TL_W; // [1,20]
            public int iMaxCornerFT_TR_H; // [1,15]
            public int iMaxCornerFT_TR_W; // [1,20]

            /// <summary>
            /// The check starts enabled, and all eight corner limits start at 3, which lies inside
            /// every documented range.
            /// </summary>
            public IQAPNImgParams_FoldedOrTornDocCorners(int x)
            {
                this.bEnable = true;
                this.iMaxCornerFT_BL_H = 3;
                this.iMaxCornerFT_BL_W = 3;
                this.iMaxCornerFT_BR_H = 3;
                this.iMaxCornerFT_BR_W = 3;
                this.iMaxCornerFT_TL_H = 3;
                this.iMaxCornerFT_TL_W = 3;
                this.iMaxCornerFT_TR_H = 3;
                this.iMaxCornerFT_TR_W = 3;
            }
        }

        ///////////////////////////////////////////////////////////////////////      
        // Loaded status of IQAPNImgParams_FoldedOrTornDocCorners tag
        ///////////////////////////////////////////////////////////////////////
        public struct IQAPNImgParams_FoldedOrTornDocCorners_map
        {
            /// <summary>
            /// One flag for the enable switch plus one for each corner limit, nine in all.
            /// </summary>
            public bool bLoaded_Enable;
            public bool bLoaded_MaxCornerFT_BL_H;
            public bool bLoaded_MaxCornerFT_BL_W;
            public bool bLoaded_MaxCornerFT_BR_H;
            public bool bLoaded_MaxCornerFT_BR_W;
            public bool bLoaded_MaxCornerFT_TL_H;
            public bool bLoaded_MaxCornerFT_TL_W;
            public bool bLoaded_MaxCornerFT_TR_H;
            public bool bLoaded_MaxCornerFT_TR_W;
            public IQAPNImgParams_FoldedOrTornDocCorners_map(int x)
            {
                this.bLoaded_Enable = false;
                this.bLoaded_MaxCornerFT_BL_H = false;
                this.bLoaded_MaxCornerFT_BL_W = false;
                this.bLoaded_MaxCornerFT_BR_H = false;
                this.bLoaded_MaxCornerFT_BR_W = false;
                this.bLoaded_MaxCornerFT_TL_H = false;
                this.bLoaded_MaxCornerFT_TL_W = false;
                this.bLoaded_MaxCornerFT_TR_H = false;
                this.bLoaded_MaxCornerFT_TR_W = false;
            }
        }

        ///////////////////////////////////////////////////////////////////////
        // IQAPNImgParams_FoldedOrTornDocEdges tag definition
        ///////////////////////////////////////////////////////////////////////
        public struct IQAPNImgParams_FoldedOrTornDocEdges
        {
            public bool bEnable;
            /// <summary>
            /// Eight limits, a height and a width for each of four edges. The documented ranges
            /// differ widely between edges, from [1,2] to [1,300].
            /// </summary>
            public int iMaxEdgeFT_BM_H; // [1,3]
            public int iMaxEdgeFT_BM_W; // [1,6]
            public int iMaxEdgeFT_LT_H; // [1,300]
            public int iMaxEdgeFT_LT_W; // [1,2]
            public int iMaxEdgeFT_RT_H; // [1,300]
            public int iMaxEdgeFT_RT_W; // [1,2]
            public int iMaxEdgeFT_TP_H; // [1,3]
            public int iMaxEdgeFT_TP_W; // [1,6]

            /// <summary>
            /// The check starts enabled, and every edge limit starts at 2, which lies within each
            /// documented range.
            /// </summary>
            public IQAPNImgParams_FoldedOrTornDocEdges(int x)
            {
                this.bEnable = true;
                this.iMaxEdgeFT_BM_H = 2;
                this.iMaxEdgeFT_BM_W = 2;
                this.iMaxEdgeFT_LT_H = 2;
                this.iMaxEdgeFT_LT_W = 2;
                this.iMaxEdgeFT_RT_H = 2;
                this.iMaxEdgeFT_RT_W = 2;
                this.iMaxEdgeFT_TP_H = 2;
                this.iMaxEdgeFT_TP_W = 2;
            }
        }

        ///////////////////////////////////////////////////////////////////////
        // Loaded status of IQAPNImgParams_FoldedOrTornDocEdges tag
        ///////////////////////////////////////////////////////////////////////
        public struct IQAPNImgParams_FoldedOrTornDocEdges_map
        {
            /// <summary>
            /// One flag for the enable switch plus one for each edge limit, nine in all.
            /// </summary>
            public bool bLoaded_Enable;
            public bool bLoaded_MaxEdgeFT_BM_H;
            public bool bLoaded_MaxEdgeFT_BM_W;
            public bool bLoaded_MaxEdgeFT_LT_H;
            public bool bLoaded_MaxEdgeFT_LT_W;
            public bool bLoaded_MaxEdgeFT_RT_H;
            public bool bLoaded_MaxEdgeFT_RT_W;
            public bool bLoaded_MaxEdgeFT_TP_H;
            public bool bLoaded_MaxEdgeFT_TP_W;

            public IQAPNImgParams_FoldedOrTornDocEdges_map(int x)
            {
                this.bLoaded_Enable = false;
                this.bLoaded_MaxEdgeFT_BM_H = false;
                this.bLoaded_MaxEdgeFT_BM_W = false;
                this.bLoaded_MaxEdgeFT_LT_H = false;
                this.bLoaded_MaxEdgeFT_LT_W = false;
                this.bLoaded_MaxEdgeFT_RT_H = false;
                this.bLoaded_MaxEdgeFT_RT_W = false;
                this.bLoaded_MaxEdgeFT_TP_H = false;
                this.bLoaded_MaxEdgeFT_TP_W = false;
            }
        }

        ///////////////////////////////////////////////////////////////////////
        // IQAPNImgParams_DocFrame tag definition
        ///////////////////////////////////////////////////////////////////////
        public struct IQAPNImgParams_DocFrameErr
        {
            /// <summary>
            /// Four limits on additional scan lines, one for each side named in the suffix, each
            /// documented as [1,50].
            /// </summary>
            public bool bEnable;
            public int iMaxAddScanLines_BM_H; // [1,50]
            public int iMaxAddScanLines_LT_W; // [1,50]
            public int iMaxAddScanLines_RT_W; // [1,50]
            public int iMaxAddScanLines_TP_H; // [1,50]

            /// <summary>
            /// The check starts enabled, and each of the four limits starts at 1, the lowest
            /// documented value.
            /// </summary>
            public IQAPNImgParams_DocFrameErr(int x)
            {
                this.bEnable = true;
                this.iMaxAddScanLines_BM_H = 1;
                this.iMaxAddScanLines_LT_W = 1;
                this.iMaxAddScanLines_RT_W = 1;
                this.iMaxAddScanLines_TP_H = 1;
            }
        }
    };
}
