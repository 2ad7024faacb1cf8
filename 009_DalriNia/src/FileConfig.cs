/*
 * Keeps one process-wide configuration in a static field and moves it between that field and an
 * XML file whose root element is CI3GS. Loading runs a check, then a parse, then a conversion into
 * a fresh Cfg. Only a final status below Err_Start replaces the shared value. Saving builds a new
 * document from a literal root, adds the skeleton, writes the shared Cfg into it and passes it to
 * the file writer, stopping at the first step that is not OK. The static constructor seeds the
 * shared value before any call, lockGenAccess guards reads of the file name and of the shared Cfg,
 * and every public method logs through DebugView and returns a status instead of throwing.
 */
using System;
using System.Drawing.Imaging;
using System.IO;
using System.Text;
using System.Xml.XPath;
using System.Xml;


using DalriNia.Utils.DebugViewer;

namespace DalriNia
{
    public partial class FileConfig
    {
        //////////////////////////////////////////////////////////////////////////////////
        // constant defs
        //
        // NOTE: := IQAPNDefVal_<parametername>_<valuetype>

        #region consts

        //     ImageQualityAPConfigFile
        private const int c_IQAPNDefVal_UndersizeImg_iMinImgH = 22;
        private const int c_IQAPNDefVal_UndersizeImg_iMinImgW = 57;

        /// <summary>
        /// Each corner and each dimension has its own default constant, even though all eight hold
        /// 3. Changing one corner's default means editing only that line, because nothing here
        /// derives one value from another.
        /// </summary>
        private const int c_IQAPNDefVal_FoldedOrTornDocCorners_iMaxCornerFT_BL_H = 3;
        private const int c_IQAPNDefVal_FoldedOrTornDocCorners_iMaxCornerFT_BL_W = 3;
        private const int c_IQAPNDefVal_FoldedOrTornDocCorners_iMaxCornerFT_BR_H = 3;
        private const int c_IQAPNDefVal_FoldedOrTornDocCorners_iMaxCornerFT_BR_W = 3;
        private const int c_IQAPNDefVal_FoldedOrTornDocCorners_iMaxCornerFT_TL_H = 3;
        private const int c_IQAPNDefVal_FoldedOrTornDocCorners_iMaxCornerFT_TL_W = 3;
        private const int c_IQAPNDefVal_FoldedOrTornDocCorners_iMaxCornerFT_TR_H = 3;
        private const int c_IQAPNDefVal_FoldedOrTornDocCorners_iMaxCornerFT_TR_W = 3;

        private const int c_IQAPNDefVal_FoldedOrTornDocEdges_iMaxEdgeFT_BM_H = 2;
        private const int c_IQAPNDefVal_FoldedOrTornDocEdges_iMaxEdgeFT_BM_W = 2;
        private const int c_IQAPNDefVal_FoldedOrTornDocEdges_iMaxEdgeFT_LT_H = 2;
        private const int c_IQAPNDefVal_FoldedOrTornDocEdges_iMaxEdgeFT_LT_W = 2;
        private const int c_IQAPNDefVal_FoldedOrTornDocEdges_iMaxEdgeFT_RT_H = 2;
        private const int c_IQAPNDefVal_FoldedOrTornDocEdges_iMaxEdgeFT_RT_W = 2;
        private const int c_IQAPNDefVal_FoldedOrTornDocEdges_iMaxEdgeFT_TP_H = 2;
        private const int c_IQAPNDefVal_FoldedOrTornDocEdges_iMaxEdgeFT_TP_W = 2;

        private const int c_IQAPNDefVal_DocFrameErr_iMaxAddScanLines_BM_H = 1;
        private const int c_IQAPNDefVal_DocFrameErr_iMaxAddScanLines_LT_W = 1;
        private const int c_IQAPNDefVal_DocFrameErr_iMaxAddScanLines_RT_W = 1;
        private const int c_IQAPNDefVal_DocFrameErr_iMaxAddScanLines_TP_H = 1;

        /// <summary>
        /// The skew limits are two separate constants. The default range therefore runs from -30 up
        /// to 30, and the lower bound is stored as a negative number rather than as a magnitude.
        /// </summary>
        private const int c_IQAPNDefVal_DocSkew_iMaxDocSkewAngle_Neg = -30;
        private const int c_IQAPNDefVal_DocSkew_iMaxDocSkewAngle_Pos = 30;

        private const int c_IQAPNDefVal_OversizeImg_iMaxImgH = 45;
        private const int c_IQAPNDefVal_OversizeImg_iMaxImgW = 90;

        private const int c_IQAPNDefVal_ImgTooLight_iMinPercentBlackPix = 630;
        private const int c_IQAPNDefVal_ImgTooLight_iMaxPercentBright = 21;
        private const int c_IQAPNDefVal_ImgTooLight_iMinPercentContrast = 245;

        private const int c_IQAPNDefVal_ImgTooDark_iMaxPercentBlackPix = 300;
        private const int c_IQAPNDefVal_ImgTooDark_iMinPercentBright = 550;

        private const int c_IQAPNDefVal_HorzStreaks_iMaxStreakCount_GL = 3;
        private const int c_IQAPNDefVal_HorzStreaks_iMaxStreakH_GL = 24;
        private const int c_IQAPNDefVal_HorzStreaks_iStreakContrastThr = 400;
        private const int c_IQAPNDefVal_HorzStreaks_iMaxStreakCount_B = 3;
        private const int c_IQAPNDefVal_HorzStreaks_iMaxStreakH_B = 24;
        private const int c_IQAPNDefVal_HorzStreaks_iStreakPercentThr_B = 60;
        private const int c_IQAPNDefVal_HorzStreaks_iMaxStreakH = 50;

        /// <summary>
        /// Compressed-size defaults come in BT and GL pairs, and for each suffix the minimum stays
        /// below the maximum: 600 is under 90000, and 15000 is under 150000.
        /// </summary>
        private const int c_IQAPNDefVal_MinCmprsdImgSize_iMinCmprsdImgSize_BT = 600;
        private const int c_IQAPNDefVal_MinCmprsdImgSize_iMinCmprsdImgSize_GL = 15000;

        private const int c_IQAPNDefVal_MaxCmprsdImgSize_iMaxCmprsdImgSize_BT = 90000;
        private const int c_IQAPNDefVal_MaxCmprsdImgSize_iMaxCmprsdImgSize_GL = 150000;

        private const int c_IQAPNDefVal_SpotNoise_iMaxSpotNoise = 575;

        private const int c_IQAPNDefVal_FrontRearDimMismatch_iFrontRearDiff_H = 2;
        private const int c_IQAPNDefVal_FrontRearDimMismatch_iFrontRearDiff_W = 2;

        private const int c_IQAPNDefVal_CarbonStrip_iMinCarbonStripH = 1;

        private const int c_IQAPNDefVal_OutOfFocus_iMinImgFocusScore = 46;

        //      Data
        //
        private const string c_DataDefVal_strTargetPath = @"c:\chequein\database.gns";

        #endregion
        //////////////////////////////////////////////////////////////////////////////////
        // instance vars
        //

        #region vars

        public static readonly Object lockGenAccess = new Object();

        /// <summary>
        /// Only a getter is exposed, so only code inside FileConfig can assign this field.
        /// </summary>
        private static String m_strDLLVersion = "";
        public static String strDLLVersion { get { return m_strDLLVersion; } }

        /// <summary>
        /// Relative path, so it resolves against the process's current working directory, not the
        /// DLL's folder. Callers may replace it before load or save. Spelt as the installer (002),
        /// 001 and CI3GS name the file, since File.Exists matches the case on Linux.
        /// </summary>
        private static String m_Gen_strFileName = ".\\CI3GS_Config.xml";
        /// <summary>
        /// Every reader in this file copies the name under lockGenAccess before using it. A new
        /// name therefore applies from the next check, load or save call, and the relative default
        /// resolves against the working directory at that time.
        /// </summary>
        public static String Gen_strFileName { get { return m_Gen_strFileName; } set { m_Gen_strFileName = value; } }

        private static Boolean m_Gen_bDefValsUsed = false;
        public static Boolean Gen_bDefValsUsed { get { return m_Gen_bDefValsUsed; } }

        /// <summary>
        /// Readers get whatever m_cfg holds at the moment they take the lock. XML_eLoad assigns it
        /// only after a complete conversion into a separate Cfg, so a failed load leaves the
        /// previous configuration in place.
        /// </summary>
        private static Cfg m_cfg;
        public static Cfg cfg { get { Cfg c; lock (lockGenAccess) { c = m_cfg; } return c; } set { m_cfg = value; } }


        #endregion
        //////////////////////////////////////////////////////////////////////////////////
        // constructor
        static FileConfig()
        {
            // The whole initialiser is wrapped in a catch. If an exception escaped a static
            // constructor, every later use of FileConfig would throw TypeInitializationException,
            // so failures here are only logged.
            try
            {
                String strMsg;

                strMsg = "Start";
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None,
                                "FileCfg", "FileConfig(Constructor)", strMsg);

                //
                // call initializer (main points...)
                InitVars();

                strMsg = "End";
                DebugView.Write(DebugView.MsgTypes.Info, DebugView.MsgSubTypes.None,
                                "FileCfg", "FileConfig(Constructor)", strMsg);
            }
            catch (Exception ex)
            {
                String strMsg;

                strMsg = "Fatal Error..." + ex.Message;

                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None,
                                "FileCfg", "FileConfig(Constructor)", strMsg);
            }
        }

        /// <summary>
        /// Gives m_cfg its starting value before any load. XML_eSave and the cfg getter therefore
        /// have a value to work with even when XML_eLoad never ran or failed.
        /// </summary>
        private static void InitVars()
        {
            try
            {
                String strMsg;

                strMsg = "Start";
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None,
                                "FileCfg", "InitVars", strMsg);

                lock (lockGenAccess)
                {
                    // Cfg(0) is the value XML_eSave writes out if no load has succeeded; the next
                    // successful XML_eLoad replaces it.
                    m_cfg = new Cfg(0);
                }

                strMsg = "End";
                DebugView.Write(DebugView.MsgTypes.Info, DebugView.MsgSubTypes.None,
                                "FileCfg", "InitVars", strMsg);
            }
            catch (Exception ex)
            {
                String strMsg;

                strMsg = "Fatal Error..." + ex.Message;

                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None,
                                "FileCfg", "InitVars", strMsg);
            }
        }

        //////////////////////////////////////////////////////////////////////////////////
        // Public methods

        //////////////////////////////////////////////////////////////////////////////////
        // XML-File Checking
        public static XMLFileStatus XML_eCheck()
        {
            // Runs in two stages: first the on-disk check from XMLFILE_eCheck, then a full parse
            // whose navigator is passed to XMLDOM_eCheck. The second stage runs only if the first
            // returned exactly OK, and the caller receives the first status that is not OK.
            try
            {
                String strMsg;
                String strFN;
                XMLFileStatus eRes = XMLFileStatus.OK;

                strMsg = "Start.";
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None,
                                "FileCfg", "XML_eCheck", strMsg);

                // The name is copied under the lock, so the parse below uses one consistent name
                // even if Gen_strFileName changes in the meantime.
                lock (lockGenAccess) { strFN = m_Gen_strFileName; }
                eRes = XMLFILE_eCheck();

                if (eRes != XMLFileStatus.OK) {
                    strMsg = "XML Disk-File mismatch...";
                    DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None,
                                    "FileCfg", "XML_eCheck", strMsg);
                }

                // check "syntax" of Disk-File
                if (eRes == XMLFileStatus.OK)
                {
                    try
                    {
                        // XPathDocument reads and parses the whole file when it is constructed. A
                        // missing, locked or malformed file therefore throws here and is reported
                        // as Err_File_LoadError, not as a content error.
                        XPathDocument doc_xPath_Diskfile = new XPathDocument(strFN);

                        eRes = XMLDOM_eCheck(doc_xPath_Diskfile.CreateNavigator());
                        if (eRes != XMLFileStatus.OK) {
                            strMsg = "Error in cfg-file's DOM-Representation content...";
                            DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None,
                                            "FileCfg", "XML_eCheck", strMsg);
                        }
                    }
                    catch (Exception ex)
                    {
                        eRes = XMLFileStatus.Err_File_LoadError;

                        String strMsg2 = "Failure checking cfg-file's dom-representation content...";

                        strMsg2 += ex.Message;

                        DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None,
                                        "FileCfg", "XML_eCheck", strMsg2);
                    }
                }

                strMsg = "End (eRes="+eRes.ToString()+").";
                // The log level follows the result: Info for OK, and Warning for every other
                // status, including statuses below Err_Start.
                DebugView.Write((eRes==XMLFileStatus.OK)?DebugView.MsgTypes.Info:DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None,
                                "FileCfg", "XML_bCheck", strMsg);

                return eRes;
            }
            catch (Exception ex)
            {
                String strMsg;

                strMsg = "Fatal Error..." + ex.Message;

                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None,
                                "FileCfg", "XML_eCheck", strMsg);

                // Reached only for exceptions outside the inner parse try, for example one raised
                // during the first stage or while logging. The caller then gets Err_General.
                return XMLFileStatus.Err_General;
            }
        }


        //////////////////////////////////////////////////////////////////////////////////
        // XML DB load
        public static XMLFileStatus XML_eLoad()
        {
            // Reads the file into a fresh Cfg and swaps it into m_cfg only when every stage ends
            // below Err_Start. The file is parsed once inside XML_eCheck and then again here.
            try
            {
                String strMsg;
                String strFN;
                XMLFileStatus eRes = XMLFileStatus.OK;
                DebugView.MsgTypes eMsgType = DebugView.MsgTypes.Info;
                StringBuilder szError = new StringBuilder(1024);

                XPathNavigator navigator;
                // This is a fresh target for the conversion, so a partial or failed parse never
                // touches the shared m_cfg.
                Cfg l_cfg = new Cfg(0);
                navigator = null;

                strMsg = "Start.";
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None,
                                "FileCfg", "XML_eLoad", strMsg);

                // first, check one more time, using generalized method
                eRes =  XML_eCheck();
                // Relies on XMLFileStatus ordering: warnings (below Err_Start) count as usable,
                // any error status of the check stops the load.
                if (eRes >= XMLFileStatus.Err_Start)
                {
                    // Logged at InfoEx only, because XML_eCheck has already written its own
                    // Warning or Error entries for this status.
                    strMsg = "XML-File Check failed..." + eRes.ToString();
                    DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None,
                                    "FileCfg", "XML_eLoad", strMsg);
                }

                // For example, a check result of OK lets the file be parsed again here. An error
                // status at or above Err_Start skips the parse, the conversion and the commit, and
                // falls through to the End(Error) log.
                if (eRes < XMLFileStatus.Err_Start)
                {
                    // open xml-doc, check for file validity

                    try
                    {
                        lock (lockGenAccess) { strFN = m_Gen_strFileName; }

                        // The file is parsed again instead of reusing XML_eCheck's document, so a
                        // file that changed between the two reads is loaded in its current state.
                        XPathDocument doc_xPath = new XPathDocument(strFN);
                        navigator = doc_xPath.CreateNavigator();
                    }
                    catch(Exception ex)
                    {
                        eRes = XMLFileStatus.Err_File_LoadError;
                        strMsg = "XML-File load mismatch (XML->DOM)..." + ex.Message;
                        DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None,
                                        "FileCfg", "XML_eLoad", strMsg);
                    }
                }

                // navigator is non-null here, because every path that leaves it null also sets an
                // error status at or above Err_Start.
                if (eRes < XMLFileStatus.Err_Start)
                {
                    // convert xml-db into local vars

                    eRes = XMLDOM_eLoad(navigator, ref l_cfg);
                    // Every status other than OK is logged here, but only one at or above
                    // Err_Start stops the commit. A warning status from XMLDOM_eLoad still lets
                    // the converted values replace m_cfg below.
                    if (eRes != XMLFileStatus.OK)
                    {
                        strMsg = "XML-File load mismatch (DOM->VAR)...";
                        DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None,
                                        "FileCfg", "XML_eLoad", strMsg);
                    }
                }

                if (eRes < XMLFileStatus.Err_Start)
                {
                    // in case of OK, copy local vars to local db

                    lock (lockGenAccess)
                    {
                        // The whole reference is swapped under the same lock the cfg getter takes,
                        // so a reader sees either the old configuration or the new one, never a
                        // mixture.
                        m_cfg = l_cfg;
                    }

                    eMsgType = DebugView.MsgTypes.Info;
                    strMsg = "End(OK).";
                }
                else
                {
                    eMsgType = DebugView.MsgTypes.Warning;
                    strMsg = "End(Error)..."+eRes.ToString();
                }

                DebugView.Write(eMsgType, DebugView.MsgSubTypes.None,
                                "FileCfg", "XML_eLoad", strMsg);

                // The caller sees the last stage's status. This can be a warning below Err_Start
                // even though the values were committed.
                return eRes;
            }
            catch (Exception ex)
            {
                String strMsg;

                strMsg = "Fatal Error..." + ex.Message;

                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None,
                                "FileCfg", "XML_eLoad", strMsg);

                return XMLFileStatus.Err_General;
            }
        }


        //////////////////////////////////////////////////////////////////////////////////
        // Write keyboard programs into the XML document (DOM format)
        public static Boolean XML_bSave_prg(XPathNavigator navigator, Cfg l_cfg)
        {
            // Updates existing Program nodes under /CI3GS/SW/Keyboard/Programs from l_cfg's
            // keyboard programs and adds no nodes. A program without a matching node is not
            // written, and a node without a matching program is logged and left unchanged. Returns
            // false only when the input checks or the array conversion fail.
            try
            {
                Boolean bRes = true;
                Boolean f1, f2;
                String strMsg;

                StringBuilder szError = new StringBuilder(1024);

                XmlDocument doc_xml;
                doc_xml = new XmlDocument();

                KbdPrg[] l_kbdprgs = null;

                // input data validity;
                bRes = true;
                // Both input checks run even if the first one fails, so a null navigator together
                // with an empty program list produces two warnings.
                if (navigator == null)
                {
                    bRes = false;
                    strMsg = "<FileCfg.XML_bSave_prg> Input params mismatch...";
                    DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None,
                                    "FileCfg", "XML_bSave_prg", strMsg);
                }

                if (l_cfg.val.KbdPrgs == null || l_cfg.val.KbdPrgs.Count == 0)
                {
                    bRes = false;
                    strMsg = "<FileCfg.XML_bSave_prg> No Kbd-Programs to save...";
                    DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None,
                                    "FileCfg", "XML_bSave_prg", strMsg);
                }

                // get array of kbd-programs
                if (bRes)
                {
                    try
                    {
                        // Copies the collection into a typed array for the lookup loop. An element
                        // that is not a KbdPrg makes this call throw, and the catch below turns
                        // that into a false result.
                        l_kbdprgs =
                            (KbdPrg[])(l_cfg.val.KbdPrgs.ToArray(typeof(KbdPrg)));

                        if (l_kbdprgs == null || l_kbdprgs.Length == 0)
                        {
                            bRes = false;
                            strMsg = "<FileCfg.XML_bSave_prg> " +
                                                   "Error converting Kbd-Programs to internal temp array...";
                            DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None,
                                            "FileCfg", "XML_bSave_prg", strMsg);
                        }
                    }
                    catch (Exception ex)
                    {
                        bRes = false;
                        strMsg = "<FileCfg.XML_bSave_prg> " +
                                               "Error converting Kbd-Programs to internal temp array..." + ex.Message;
                        DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None,
                                        "FileCfg", "XML_bSave_prg", strMsg);
                    }
                }

                if (bRes)
                {
                    // navigate nodes /SW/Keyboard/Programs/Program*, retrieve ID

                    strMsg = "<FileCfg.XML_bSave_prg> Nodes [SW/Keyboard/Programs/Program]: Save Kbd-Programs."; 
                    DebugView.Write(DebugView.MsgTypes.Info, DebugView.MsgSubTypes.None,
                                    "FileCfg", "XML_bSave_prg", strMsg);

                    String strPrgID;
                    KbdPrg kbdprg = new KbdPrg(0);
                    KbdPrg_map map = new KbdPrg_map(0);
                    strPrgID = "";

                    try
                    {
                        // The path is absolute from the document root, so nothing is selected
                        // unless the root element is CI3GS. An empty selection skips the loop and
                        // the method still returns true.
                        XPathNodeIterator iter =
                            navigator.Select("/CI3GS/SW/Keyboard/Programs/Program");

                        while (iter.MoveNext())
                        {

                            // Flags, ID and targets are reset for every node, so values from the
                            // previous Program cannot carry over when this node's ID is missing or
                            // unknown.
                            f1 = false; // valid ID?
                            f2 = false; // Known ID?
                            strPrgID = "";
                            kbdprg = new KbdPrg(0);
                            map = new KbdPrg_map(0);

                            // The parameter variable is moved to the current Program node, so
                            // relative paths such as ./ID and ./Window resolve inside that node.
                            // The iterator keeps its own position.
                            navigator = iter.Current;
                            if (XMLDOM_bGetVal(navigator, "./ID", szError))
                            {
                                // The node ID is lowercased and trimmed here, but stored IDs are
                                // only lowercased. For example, a node ID of " P1 " becomes "p1",
                                // which matches a program whose strID is "P1" but not one whose
                                // strID is " P1".
                                strPrgID = szError.ToString().ToLower().Trim();

                                if (strPrgID != null && strPrgID != "")
                                {
                                    f1 = true;
                                }
                                else
                                {
                                    strMsg = "<FileCfg.XML_bSave_prg> Non-Valid ID-Number...";
                                    DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None,
                                                    "FileCfg", "XML_bSave_prg", strMsg);
                                }
                            }

                            // find id/kbdprg in local array
                            foreach (KbdPrg ii in l_kbdprgs)
                            {
                                // The first match wins. When two programs share an ID ignoring
                                // case, only the earlier one in the list is written.
                                if (strPrgID == ii.strID.ToLower()) { kbdprg = ii; f2 = true; break; }
                            }
                            if (!f2)
                            {
                                strMsg = "<FileCfg.XML_bSave_prg> " +
                                                       "Nodes [SW/Keyboard/Programs/Program]: Unknown Prg-ID..." + 
                                                       strPrgID;
                                DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None,
                                                "FileCfg", "XML_bSave_prg", strMsg);
                            }

                            // process with all sub-nodes
                            if (f1 & f2)
                            {
                                // Reached only when the node has a non-empty ID and a program with
                                // that ID exists. Each field below is written on its own, and a
                                // failed write shows only as X in the log line.
                                StringBuilder szMsg = new StringBuilder(1024);
                                szMsg.Remove(0, szMsg.Length);
                                szMsg.Append("<FileCfg.XML_bSave_prg> " +
                                                         "Nodes [SW/Keyboard/Programs/Program]: Save Prg-ID \"" +
                                                         strPrgID + "\": ");

                                // Enum fields are written by member name through ToString, so
                                // renaming an enum member changes the text stored in the file.
                                if (XMLDOM_bSetVal(navigator, "./Window",
                                                   kbdprg.eWndType.ToString())) {
                                    szMsg.Append("Wnd=" + kbdprg.eWndType.ToString());
                                }
                                else {
                                    szMsg.Append("Wnd=X");
                                }

                                // Boolean.ToString writes "True" or "False", so these nodes
                                // receive those exact strings.
                                if (XMLDOM_bSetVal(navigator, "./ImgFront",
                                                   kbdprg.bImgF.ToString())) {
                                    szMsg.Append(" , ImgF=" + kbdprg.bImgF.ToString());
                                }
                                else {
                                    szMsg.Append(" , ImgF=X");
                                }

                                if (XMLDOM_bSetVal(navigator, "./ImgRear",
                                                   kbdprg.bImgR.ToString())) {
                                    szMsg.Append(" , ImgR=" + kbdprg.bImgR.ToString());
                                }
                                else {
                                    szMsg.Append(" , ImgR=X");
                                }

                                if (XMLDOM_bSetVal(navigator, "./Print",
                                                   kbdprg.ePrintType.ToString())) {
                                    szMsg.Append(" , Prnt=" + kbdprg.ePrintType.ToString());
                                }
                                else {
                                    szMsg.Append(" , Prnt=X");
                                }

                                if (XMLDOM_bSetVal(navigator, "./DocCheck",
                                                   kbdprg.eDocCheck.ToString())) {
                                    szMsg.Append(" , DocCheck=" + kbdprg.eDocCheck.ToString());
                                }
                                else {
                                    szMsg.Append(" , DocCheck=X");
                                }

                                if (XMLDOM_bSetVal(navigator, "./DocEndPos",
                                                   kbdprg.eDocEndPos.ToString())) {
                                    szMsg.Append(" , DocEndPos=" + kbdprg.eDocEndPos.ToString());
                                }
                                else {
                                    szMsg.Append(" , DocEndPos=X");
                                }

                                if (XMLDOM_bSetVal(navigator, "./KbdSpeed",
                                                   kbdprg.iKbdSpeed.ToString())) {
                                    szMsg.Append(" , KbdSpeed=" + kbdprg.iKbdSpeed.ToString());
                                }
                                else {
                                    szMsg.Append(" , KbdSpeed=X");
                                }

                                // Calling ToString on a null template throws. The catch after the
                                // loop then ends processing for all remaining Program nodes.
                                if (XMLDOM_bSetVal(navigator, "./KbdTemplate",
                                                   kbdprg.strKbdTemplate.ToString())) {
                                    szMsg.Append(" , KbdTemplate=" + kbdprg.strKbdTemplate);
                                }
                                else {
                                    szMsg.Append(" , KbdTemplate=X");
                                }

                                strMsg = szMsg.ToString();
                                DebugView.Write(DebugView.MsgTypes.Info,
                                                DebugView.MsgSubTypes.None,
                                                "FileCfg", "XML_bSave_prg", strMsg);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // An exception inside the loop stops the remaining nodes but leaves bRes
                        // unchanged, so the method can return true after a partial update.
                        strMsg = "<FileCfg.XML_bSave_prg> " +
                                               "Nodes [SW/Keyboard/Programs/Program]: Mismatch..." + ex.Message;
                        DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None,
                                        "FileCfg", "XML_bSave_prg", strMsg);
                    }
                }

                return bRes;
            }
            catch (Exception ex)
            {
                String strMsg;

                strMsg = "Fatal Error..." + ex.Message;

                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None,
                                "FileCfg", "XML_bSave_prg", strMsg);

                return false;
            }
        }

        //////////////////////////////////////////////////////////////////////////////////
        // XML DB save
        public static XMLFileStatus XML_eSave()
        {
            // Builds a new document instead of editing the existing file: a literal CI3GS root,
            // then the skeleton, then the shared Cfg, and finally XMLFILE_eSave writes it. Each
            // stage runs only if the previous one returned exactly OK, so unlike XML_eLoad, a
            // warning status from the skeleton or value stage also prevents the file from being
            // written.
            try
            {
                String strMsg;
                XMLFileStatus eRes;
                DebugView.MsgTypes eMsgType;
                StringBuilder szError = new StringBuilder(1024);

                XmlDocument doc_xml;
                XPathNavigator navigator;
                Cfg l_cfg = new Cfg(0);
                navigator = null;

                doc_xml = new XmlDocument();

                strMsg = "Start.";
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None,
                                "FileCfg", "XML_eSave", strMsg);

                eRes = XMLFileStatus.OK;
                eMsgType = DebugView.MsgTypes.Info;

                string strFN;
                lock (lockGenAccess) { strFN = m_Gen_strFileName; l_cfg = m_cfg; }
                string strXML = "";

                // prepare xml-doc root element
                strXML = "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<CI3GS>\n</CI3GS>";

                if (eRes == XMLFileStatus.OK)
                {
                    // open xml-doc, check for file validity

                    try
                    {
                        // XmlDocument, unlike the XPathDocument used for loading, yields an
                        // editable navigator, so the later stages can add nodes through it.
                        doc_xml.LoadXml(strXML);
                        navigator = doc_xml.CreateNavigator();
                    }
                    catch (Exception ex)
                    {
                        eRes = XMLFileStatus.Err_File_LoadError;
                        strMsg = "XML-File load mismatch (XML->DOM)..." + ex.Message;
                        DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None,
                                        "FileCfg", "XML_eSave", strMsg);
                    }
                }

                if (eRes == XMLFileStatus.OK)
                {
                    // set base xml document structure, create "skeleton"

                    eRes = XMLDOM_eCreateSkeleton(navigator);
                    if (eRes != XMLFileStatus.OK)
                    {
                        strMsg = "Skeleton Creation Error (DOM)...";
                        DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None,
                                        "FileCfg", "XML_eSave", strMsg);
                    }
                }

                if (eRes == XMLFileStatus.OK)
                {
                    // saving internal vars
                    lock (lockGenAccess) { l_cfg = m_cfg; }
                    // l_cfg is read again under the lock just before this call, so a load that
                    // committed after this method started is the one written out.
                    eRes = XMLDOM_eSave(navigator, l_cfg);
                    if (eRes != XMLFileStatus.OK)
                    {
                        strMsg = "Vars Saving Error (Vars->DOM)...";
                        DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None,
                                        "FileCfg", "XML_eSave", strMsg);
                    }
                }

                if (eRes == XMLFileStatus.OK)
                {
                    // save xml file
                    eRes = XMLFILE_eSave(doc_xml);

                    // Only a failure in this stage is logged as Warning; skeleton and value
                    // failures above are logged as Error.
                    if (eRes != XMLFileStatus.OK)
                    {
                        strMsg = "File-Saving Error (DOM->XML)...";
                        DebugView.Write(DebugView.MsgTypes.Warning, DebugView.MsgSubTypes.None,
                                        "FileCfg", "XML_eSave", strMsg);
                    }
                }

                if (eRes == XMLFileStatus.OK)
                {
                    eMsgType = DebugView.MsgTypes.Info;
                    strMsg = "End(OK).";
                }
                else
                {
                    eMsgType = DebugView.MsgTypes.Warning;
                    strMsg = "End(Error)..." + eRes.ToString();
                }

                DebugView.Write(eMsgType, DebugView.MsgSubTypes.None,
                                "FileCfg", "XML_eSave", strMsg);

                // Returns the first status that is not OK, or OK when the file was written.
                return eRes;
            }
            catch (Exception ex)
            {
                String strMsg;

                strMsg = "Fatal Error..." + ex.Message;

                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None,
                                "FileCfg", "XML_eSave", strMsg);

                return XMLFileStatus.Err_General;
            }
        }
    }
}
