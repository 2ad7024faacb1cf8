/*
 * Loads the configuration from an XPath-navigable XML document into a scratch Cfg, one section at
 * a time. It copies that scratch Cfg into the caller's Cfg only if the status stays below
 * Err_Start. XMLDOM_eLoad calls one loader per section in a fixed order, from General through the
 * keyboard programs. Each loader fills a fresh value object and a fresh map object by reference,
 * and these are copied into temp.val and temp.map only when the loader returns true. One status
 * value and one defValsUsed flag are shared by every section, and each step is logged through
 * DebugView. XMLDOM_bLoad_General reads its nodes through XMLDOM_bGetVal into a StringBuilder
 * buffer and falls back to fixed defaults for nodes that are missing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Xml.Xsl;
using System.Xml.XPath;
using System.Windows.Forms;

using DebugView = DalriNia.Utils.DebugViewer.DebugView;

namespace DalriNia
{
    /// <summary>
    /// Load, Save, General access to configuration
    /// </summary>
    public partial class FileConfig
    {
        #region private static functions

        // Load XML configuration file
        private static XMLFileStatus XMLDOM_eLoad(XPathNavigator navigator, ref Cfg cfg)
        {
            // The whole load runs inside one try. An exception that escapes a section is logged as
            // fatal and returned as Err_General. Because cfg is assigned only at the very end, the
            // caller's configuration then stays as it was.
            try
            {
                // This local receives each loader's return value and is overwritten by every
                // section.
                bool bLoadOK;
                bool defValsUsed;
                string sMsgBuff;
                // The status starts at OK, and each section can only move it to a warning or error
                // value, never back to OK. So the final status shows whether any section fell
                // short.
                XMLFileStatus XMLStatus = XMLFileStatus.OK;
                sMsgBuff = "Start.";
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_eLoad", sMsgBuff);

                // One flag is shared by all sections and passed by reference to every loader, so
                // after each call it holds whatever that loader left in it. The General loader,
                // for example, clears it at its start and sets it only when ScannerType is read
                // and recognized.
                defValsUsed = false;
                XMLStatus = XMLFileStatus.OK;
                DebugView.MsgTypes msgType = DebugView.MsgTypes.Info;

                System.Text.StringBuilder sData = new System.Text.StringBuilder(1024);

                // Everything is built into this scratch Cfg first, so a partial load never reaches
                // cfg. A section whose loader fails keeps whatever new Cfg(0) put in its slots.
                Cfg temp = new Cfg(0);

                // A null navigator sets an input error status. Each section guard below compares
                // the status against Err_Start, so this early return
                // depends on how XMLFileStatus values are ordered.
                if (navigator == null) XMLStatus = XMLFileStatus.Err_InputParamsMismatch;
                // This block only logs the null-navigator case; the status was already set to the
                // input-error value on the line above.
                if (XMLStatus != XMLFileStatus.OK)
                {
                    sMsgBuff = "Input vars mismatch...";
                    DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_eLoad", sMsgBuff);
                }

                // Load
                // #general
                if (XMLStatus < XMLFileStatus.Err_Start)
                {
                    // Each section follows this pattern. Fresh value and map objects are passed to
                    // the section's loader by reference, and they are copied into temp only when
                    // the loader returns true.
                    General general = new General(0);
                    General_map general_map = new General_map(0);

                    // For General, the flag passed back through defValsUsed is true only if the
                    // ScannerType node was found and matched a known name. A missing or unknown
                    // scanner type therefore takes the branch below that records
                    // Wrn_Load_DefValsUsed.
                    bLoadOK = XMLDOM_bLoad_General(navigator, ref general, ref general_map, ref defValsUsed);
                    if (bLoadOK)
                    {
                        temp.val.General = general;
                        temp.map.General = general_map;
                        msgType = DebugView.MsgTypes.Info;
                        sMsgBuff = "\"General\" packet loaded.";
                        // A false flag records Wrn_Load_DefValsUsed and adds the [DefValsUsed] tag
                        // to the message, while the log level stays Info.
                        if (!defValsUsed)
                        {
                            XMLStatus = XMLFileStatus.Wrn_Load_DefValsUsed;
                            sMsgBuff += " [DefValsUsed]";
                        }
                    }
                    else
                    {
                        // A false return leaves temp's General slots at their Cfg(0) contents,
                        // records Wrn_Load_DefValsUsed rather than an error value, and logs at
                        // Warning level.
                        XMLStatus = XMLFileStatus.Wrn_Load_DefValsUsed;
                        msgType = DebugView.MsgTypes.Warning;
                        sMsgBuff = "\"General\" packet load mismatch...";
                    }
                    DebugView.Write(msgType, DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_eLoad", sMsgBuff);
                }

                // #feeder
                if (XMLStatus < XMLFileStatus.Err_Start)
                {
                    Feeder feeder = new Feeder(0);
                    Feeder_map feeder_map = new Feeder_map(0);

                    // Feeder uses the General pattern: a true return copies both objects into
                    // temp, and a false return keeps the Cfg(0) defaults and records the warning.
                    bLoadOK = XMLDOM_bLoad_Feeder(navigator, ref feeder, ref feeder_map, ref defValsUsed);
                    if (bLoadOK)
                    {
                        temp.val.Feeder = feeder;
                        temp.map.Feeder = feeder_map;
                        msgType = DebugView.MsgTypes.Info;
                        sMsgBuff = "\"Feeder\" packet loaded.";
                        if (!defValsUsed)
                        {
                            XMLStatus = XMLFileStatus.Wrn_Load_DefValsUsed;
                            sMsgBuff += " [DefValsUsed]";
                        }
                    }
                    else
                    {
                        XMLStatus = XMLFileStatus.Wrn_Load_DefValsUsed;
                        msgType = DebugView.MsgTypes.Warning;
                        sMsgBuff = "\"Feeder\" packet load mismatch...";
                    }
                    DebugView.Write(msgType, DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_eLoad", sMsgBuff);
                }

                // #scan
                if (XMLStatus < XMLFileStatus.Err_Start)
                {
                    Scan scan = new Scan(0);
                    Scan_map scan_map = new Scan_map(0);

                    bLoadOK = XMLDOM_bLoad_Scan(navigator, ref scan, ref scan_map, ref defValsUsed);
                    if (bLoadOK)
                    {
                        // Value and map are stored side by side. The map records which fields came
                        // from the file, as the bLoaded_ flags do in General, so the two must stay
                        // paired.
                        temp.val.Scan = scan;
                        temp.map.Scan = scan_map;
                        msgType = DebugView.MsgTypes.Info;
                        sMsgBuff = "\"Scan\" packet loaded.";
                        if (!defValsUsed)
                        {
                            XMLStatus = XMLFileStatus.Wrn_Load_DefValsUsed;
                            sMsgBuff += " [DefValsUsed]";
                        }
                    }
                    else
                    {
                        XMLStatus = XMLFileStatus.Wrn_Load_DefValsUsed;
                        msgType = DebugView.MsgTypes.Warning;
                        sMsgBuff = "\"Scan\" packet load mismatch...";
                    }
                    DebugView.Write(msgType, DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_eLoad", sMsgBuff);
                }

                // #archive
                if (XMLStatus < XMLFileStatus.Err_Start)
                {
                    Archive archive = new Archive(0);
                    Archive_map archive_map = new Archive_map(0);

                    // The archive section and the archiveEx section below both use
                    // XMLDOM_bLoad_Archive. This call passes an Archive built with 0 and false as
                    // the last argument.
                    bLoadOK = XMLDOM_bLoad_Archive(navigator, ref archive, ref archive_map, ref defValsUsed, false);
                    if (bLoadOK)
                    {
                        temp.val.Archive = archive;
                        temp.map.Archive = archive_map;
                        msgType = DebugView.MsgTypes.Info;
                        sMsgBuff = "\"Archive\" packet loaded.";
                        if (!defValsUsed)
                        {
                            XMLStatus = XMLFileStatus.Wrn_Load_DefValsUsed;
                            sMsgBuff += " [DefValsUsed]";
                        }
                    }
                    else
                    {
                        XMLStatus = XMLFileStatus.Wrn_Load_DefValsUsed;
                        msgType = DebugView.MsgTypes.Warning;
                        sMsgBuff = "\"Archive\" packet load mismatch...";
                    }
                    DebugView.Write(msgType, DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_eLoad", sMsgBuff);
                }

                // #archiveEx
                if (XMLStatus < XMLFileStatus.Err_Start)
                {
                    // Here the Archive is built with 1 instead of 0 and loaded with true as the
                    // last argument, and the result goes into the ArchiveEx slots. So both archive
                    // sets come from one loader called with different arguments.
                    Archive archive = new Archive(1);
                    Archive_map archive_map = new Archive_map(0);

                    bLoadOK = XMLDOM_bLoad_Archive(navigator, ref archive, ref archive_map, ref defValsUsed, true);
                    if (bLoadOK)
                    {
                        temp.val.ArchiveEx = archive;
                        temp.map.ArchiveEx = archive_map;
                        msgType = DebugView.MsgTypes.Info;
                        sMsgBuff = "\"ArchiveEx\" packet loaded.";
                        if (!defValsUsed)
                        {
                            XMLStatus = XMLFileStatus.Wrn_Load_DefValsUsed;
                            sMsgBuff += " [DefValsUsed]";
                        }
                    }
                    else
                    {
                        XMLStatus = XMLFileStatus.Wrn_Load_DefValsUsed;
                        msgType = DebugView.MsgTypes.Warning;
                        sMsgBuff = "\"ArchiveEx\" packet load mismatch...";
                    }
                    DebugView.Write(msgType, DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_eLoad", sMsgBuff);
                }

                // #printer
                if (XMLStatus < XMLFileStatus.Err_Start)
                {
                    Printer printer = new Printer(0);
                    Printer_map printer_map = new Printer_map(0);

                    // Printer uses the same pattern; only the value and map types and the Cfg
                    // slots differ.
                    bLoadOK = XMLDOM_bLoad_Printer(navigator, ref printer, ref printer_map, ref defValsUsed);
                    if (bLoadOK)
                    {
                        temp.val.Printer = printer;
                        temp.map.Printer = printer_map;
                        msgType = DebugView.MsgTypes.Info;
                        sMsgBuff = "\"Printer\" packet loaded.";
                        if (!defValsUsed)
                        {
                            XMLStatus = XMLFileStatus.Wrn_Load_DefValsUsed;
                            sMsgBuff += " [DefValsUsed]";
                        }
                    }
                    else
                    {
                        XMLStatus = XMLFileStatus.Wrn_Load_DefValsUsed;
                        msgType = DebugView.MsgTypes.Warning;
                        sMsgBuff = "\"Printer\" packet load mismatch...";
                    }
                    DebugView.Write(msgType, DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_eLoad", sMsgBuff);
                }
                // #micr
                if (XMLStatus < XMLFileStatus.Err_Start)
                {
                    Micr Micr = new Micr(0);
                    Micr_map Micr_map = new Micr_map(0);

                    // The loader for this section is XMLDOM_bLoad_MICR and its log text says MICR,
                    // while the Cfg slots it fills are named Micr.
                    bLoadOK = XMLDOM_bLoad_MICR(navigator, ref Micr, ref Micr_map, ref defValsUsed);
                    if (bLoadOK)
                    {
                        temp.val.Micr = Micr;
                        temp.map.Micr = Micr_map;
                        msgType = DebugView.MsgTypes.Info;
                        sMsgBuff = "\"MICR\" packet loaded.";
                        if (!defValsUsed)
                        {
                            XMLStatus = XMLFileStatus.Wrn_Load_DefValsUsed;
                            sMsgBuff += " [DefValsUsed]";
                        }
                    }
                    else
                    {
                        XMLStatus = XMLFileStatus.Wrn_Load_DefValsUsed;
                        msgType = DebugView.MsgTypes.Warning;
                        sMsgBuff = "\"MICR\" packet load mismatch...";
                    }
                    DebugView.Write(msgType, DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_eLoad", sMsgBuff);
                }
                // #DoubleFeed
                if (XMLStatus < XMLFileStatus.Err_Start)
                {
                    DoubleFeed doubleFeed = new DoubleFeed(0);
                    DoubleFeed_map doubleFeed_map = new DoubleFeed_map(0);

                    // DoubleFeed uses the same pattern, and its result is stored in the DoubleFeed
                    // slots.
                    bLoadOK = XMLDOM_bLoad_DoubleFeed(navigator, ref doubleFeed, ref doubleFeed_map, ref defValsUsed);
                    if (bLoadOK)
                    {
                        temp.val.DoubleFeed = doubleFeed;
                        temp.map.DoubleFeed = doubleFeed_map;
                        msgType = DebugView.MsgTypes.Info;
                        sMsgBuff = "\"DoubleFeed\" packet loaded.";
                        if (!defValsUsed)
                        {
                            XMLStatus = XMLFileStatus.Wrn_Load_DefValsUsed;
                            sMsgBuff += " [DefValsUsed]";
                        }
                    }
                    else
                    {
                        XMLStatus = XMLFileStatus.Wrn_Load_DefValsUsed;
                        msgType = DebugView.MsgTypes.Warning;
                        sMsgBuff = "\"DoubleFeed\" packet load mismatch...";
                    }
                    DebugView.Write(msgType, DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_eLoad", sMsgBuff);
                }
                // #device
                if (XMLStatus < XMLFileStatus.Err_Start)
                {
                    Device device = new Device(0);
                    Device_map device_map = new Device_map(0);

                    // Device uses the same pattern; a false flag again records the warning and
                    // tags the message.
                    bLoadOK = XMLDOM_bLoad_Device(navigator, ref device, ref device_map, ref defValsUsed);
                    if (bLoadOK)
                    {
                        temp.val.Device = device;
                        temp.map.Device = device_map;
                        msgType = DebugView.MsgTypes.Info;
                        sMsgBuff = "\"Device\" packet loaded.";
                        if (!defValsUsed)
                        {
                            XMLStatus = XMLFileStatus.Wrn_Load_DefValsUsed;
                            sMsgBuff += " [DefValsUsed]";
                        }
                    }
                    else
                    {
                        XMLStatus = XMLFileStatus.Wrn_Load_DefValsUsed;
                        msgType = DebugView.MsgTypes.Warning;
                        sMsgBuff = "\"Device\" packet load mismatch...";
                    }
                    DebugView.Write(msgType, DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_eLoad", sMsgBuff);
                }
                // #digit-base-imprinter
                if (XMLStatus < XMLFileStatus.Err_Start)
                {
                    DB_CheckInput dbci = new DB_CheckInput(0);
                    DB_CheckInput_map dbci_map = new DB_CheckInput_map(0);

                    bLoadOK = XMLDOM_bLoad_DB_CheckInput(navigator, ref dbci, ref dbci_map, ref defValsUsed);
                    if (bLoadOK)
                    {
                        // The result lands in the DB_CheckInput slots, and the log text uses that
                        // name too.
                        temp.val.DB_CheckInput = dbci;
                        temp.map.DB_CheckInput = dbci_map;
                        msgType = DebugView.MsgTypes.Info;
                        sMsgBuff = "\"DB_CheckInput\" packet loaded.";
                        if (!defValsUsed)
                        {
                            XMLStatus = XMLFileStatus.Wrn_Load_DefValsUsed;
                            sMsgBuff += " [DefValsUsed]";
                        }
                    }
                    else
                    {
                        XMLStatus = XMLFileStatus.Wrn_Load_DefValsUsed;
                        msgType = DebugView.MsgTypes.Warning;
                        sMsgBuff = "\"DB_CheckInput\" packet load mismatch...";
                    }
                    DebugView.Write(msgType, DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_eLoad", sMsgBuff);
                }
                // #data
                if (XMLStatus < XMLFileStatus.Err_Start)
                {
                    Data data = new Data(0);
                    Data_map data_map = new Data_map(0);

                    // Data uses the same pattern.
                    bLoadOK = XMLDOM_bLoad_Data(navigator, ref data, ref data_map, ref defValsUsed);
                    if (bLoadOK)
                    {
                        temp.val.Data = data;
                        temp.map.Data = data_map;
                        msgType = DebugView.MsgTypes.Info;
                        sMsgBuff = "\"Data\" packet loaded.";
                        if (!defValsUsed)
                        {
                            XMLStatus = XMLFileStatus.Wrn_Load_DefValsUsed;
                            sMsgBuff += " [DefValsUsed]";
                        }
                    }
                    else
                    {
                        XMLStatus = XMLFileStatus.Wrn_Load_DefValsUsed;
                        msgType = DebugView.MsgTypes.Warning;
                        sMsgBuff = "\"Data\" packet load mismatch...";
                    }
                    DebugView.Write(msgType, DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_eLoad", sMsgBuff);
                }
                // #gui
                if (XMLStatus < XMLFileStatus.Err_Start)
                {
                    GUI gui = new GUI(0);
                    GUI_map gui_map = new GUI_map(0);

                    bLoadOK = XMLDOM_bLoad_GUI(navigator, ref gui, ref gui_map, ref defValsUsed);
                    if (bLoadOK)
                    {
                        // GUI is stored in the lower-case slot gui of both val and map.
                        temp.val.gui = gui;
                        temp.map.gui = gui_map;
                        msgType = DebugView.MsgTypes.Info;
                        sMsgBuff = "\"GUI\" packet loaded.";
                        if (!defValsUsed)
                        {
                            XMLStatus = XMLFileStatus.Wrn_Load_DefValsUsed;
                            sMsgBuff += " [DefValsUsed]";
                        }
                    }
                    else
                    {
                        XMLStatus = XMLFileStatus.Wrn_Load_DefValsUsed;
                        msgType = DebugView.MsgTypes.Warning;
                        sMsgBuff = "\"GUI\" packet load mismatch...";
                    }
                    DebugView.Write(msgType, DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_eLoad", sMsgBuff);
                }
                // #iqa
                if (XMLStatus < XMLFileStatus.Err_Start)
                {
                    IQA iqa = new IQA(0);
                    IQA_map iqa_map = new IQA_map(0);

                    bLoadOK = XMLDOM_bLoad_IQA(navigator, ref iqa, ref iqa_map, ref defValsUsed);
                    if (bLoadOK)
                    {
                        temp.val.iqa = iqa;
                        temp.map.iqa = iqa_map;
                        // Inside this branch bLoadOK is already true, so the level depends only on
                        // defValsUsed: true gives Info and false gives Warning. For example, a
                        // true return with a false flag logs at Warning, sets Wrn_Load_DefValsUsed
                        // and adds the tag. The earlier sections always log Info on success.
                        msgType = bLoadOK && defValsUsed ? DebugView.MsgTypes.Info : DebugView.MsgTypes.Warning;
                        sMsgBuff = "\"IQA\" packet loaded.";
                        if (!defValsUsed)
                        {
                            XMLStatus = XMLFileStatus.Wrn_Load_DefValsUsed;
                            sMsgBuff += " [DefValsUsed]";
                        }
                    }
                    else
                    {
                        XMLStatus = XMLFileStatus.Wrn_Load_DefValsUsed;
                        msgType = DebugView.MsgTypes.Warning;
                        sMsgBuff = "\"IQA\" packet load mismatch...";
                    }
                    DebugView.Write(msgType, DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_eLoad", sMsgBuff);
                }
                // #userapp
                if (XMLStatus < XMLFileStatus.Err_Start)
                {
                    UserApp userApp = new UserApp(0);
                    UserApp_map userApp_map = new UserApp_map(0);

                    // UserApp uses the same pattern as the sections above.
                    bLoadOK = XMLDOM_bLoad_UserApp(navigator, ref userApp, ref userApp_map, ref defValsUsed);
                    if (bLoadOK)
                    {
                        temp.val.UserApp = userApp;
                        temp.map.UserApp = userApp_map;
                        msgType = DebugView.MsgTypes.Info;
                        sMsgBuff = "\"UserApp\" packet loaded.";
                        if (!defValsUsed)
                        {
                            XMLStatus = XMLFileStatus.Wrn_Load_DefValsUsed;
                            sMsgBuff += " [DefValsUsed]";
                        }
                    }
                    else
                    {
                        XMLStatus = XMLFileStatus.Wrn_Load_DefValsUsed;
                        msgType = DebugView.MsgTypes.Warning;
                        sMsgBuff = "\"UserApp\" packet load mismatch...";
                    }
                    DebugView.Write(msgType, DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_eLoad", sMsgBuff);
                }

                // #iofiles
                if (XMLStatus < XMLFileStatus.Err_Start)
                {
                    IOFiles iofiles = new IOFiles(0);
                    IOFiles_map iofiles_map = new IOFiles_map(0);

                    bLoadOK = XMLDOM_bLoad_IOFiles(navigator, ref iofiles, ref iofiles_map, ref defValsUsed);
                    if (bLoadOK)
                    {
                        // The IOFiles value and map are stored through sGetCopy() rather than
                        // assigned directly as in the earlier sections.
                        temp.val.IOFiles = iofiles.sGetCopy();
                        temp.map.IOFiles = iofiles_map.sGetCopy();
                        // As in IQA, this level reduces to the flag: Info when defValsUsed is
                        // true, Warning when it is false.
                        msgType = bLoadOK && defValsUsed ? DebugView.MsgTypes.Info : DebugView.MsgTypes.Warning;
                        sMsgBuff = "\"IOFiles\" packet loaded.";
                        if (!defValsUsed)
                        {
                            XMLStatus = XMLFileStatus.Wrn_Load_DefValsUsed;
                            sMsgBuff += " [DefValsUsed]";
                        }
                    }
                    else
                    {
                        XMLStatus = XMLFileStatus.Wrn_Load_DefValsUsed;
                        msgType = DebugView.MsgTypes.Warning;
                        sMsgBuff = "\"IOFiles\" packet load mismatch...";
                    }
                    DebugView.Write(msgType, DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_eLoad", sMsgBuff);
                }

                // #certificates
                if (XMLStatus < XMLFileStatus.Err_Start)
                {
                    Certificates certificates = new Certificates(0);
                    Certificates_map certificates_map = new Certificates_map(0);

                    // The message is built in two parts here: this prefix first, then either
                    // Loaded OK. or Load Failure... appended below.
                    sMsgBuff = "\"Certificates\" Packet ";

                    bLoadOK = XMLDOM_bLoad_Certificates(navigator, ref certificates, ref certificates_map, ref defValsUsed);
                    if (bLoadOK)
                    {
                        // Certificates, like IOFiles, are stored through sGetCopy() on both the
                        // value and the map side.
                        temp.val.Certificates = certificates.sGetCopy();
                        temp.map.Certificates = certificates_map.sGetCopy();
                        sMsgBuff += "Loaded OK.";
                        // Success for this section is logged at InfoEx instead of Info.
                        msgType = DebugView.MsgTypes.InfoEx;
                        if (!defValsUsed)
                        {
                            XMLStatus = XMLFileStatus.Wrn_Load_DefValsUsed;
                            sMsgBuff += " [DefValsUsed]";
                        }
                    }
                    else
                    {
                        XMLStatus = XMLFileStatus.Wrn_Load_DefValsUsed;
                        sMsgBuff += "Load Failure...";
                        msgType = DebugView.MsgTypes.Warning;
                    }
                    DebugView.Write(msgType, DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_eLoad", sMsgBuff);
                }
                 

                // kbd-programs
                if (XMLStatus < XMLFileStatus.Err_Start)
                {
                    // Programs arrive as two ArrayLists, one of values and one of maps. They are
                    // appended to temp's lists rather than replacing them.
                    ArrayList newkbdprgsval = new ArrayList(0);
                    ArrayList newkbdprgsmap = new ArrayList(0);
                    bLoadOK = XMLDOM_bLoad_KbdPrgs(navigator, ref newkbdprgsval, ref newkbdprgsmap, ref defValsUsed);
                    if (bLoadOK)
                    {
                        // The append has its own try, so a failure while copying is handled here
                        // instead of reaching the outer fatal handler. Whether the final
                        // assignment still happens after that depends on where Err_Prg_General
                        // sorts relative to Err_Start.
                        try
                        {
                            temp.val.KbdPrgs.AddRange(newkbdprgsval);
                            temp.map.KbdPrgs.AddRange(newkbdprgsmap);
                            msgType = DebugView.MsgTypes.Info;
                            // The logged count is the size of temp's value list after the append.
                            // For example, if that list held none before and three programs were
                            // appended, the message ends with [3].
                            sMsgBuff = "\"KBD-Programs\" packet loaded [" + temp.val.KbdPrgs.Count.ToString() + "].";
                            if (!defValsUsed)
                            {
                                XMLStatus = XMLFileStatus.Wrn_Load_DefValsUsed;
                                sMsgBuff += " [DefValsUsed]";
                            }
                        }
                        catch (Exception e)
                        {
                            XMLStatus = XMLFileStatus.Err_Prg_General;
                            // Both lists are replaced together so the values and maps stay the
                            // same length and no partly appended programs remain.
                            temp.val.KbdPrgs = new ArrayList(0); // discard incomplete data
                            temp.map.KbdPrgs = new ArrayList(0);
                            msgType = DebugView.MsgTypes.Warning;
                            sMsgBuff = "\"KBD-Programs\" packet copying mismatch..." + e.Message;
                        }
                    }
                    else
                    {
                        // A false return leaves temp's program lists as Cfg(0) created them.
                        XMLStatus = XMLFileStatus.Wrn_Load_DefValsUsed;
                        msgType = DebugView.MsgTypes.Warning;
                        sMsgBuff = "\"KBD-Programs\" packet load mismatch...";
                    }
                    DebugView.Write(msgType, DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_eLoad", sMsgBuff);

                }

                // replace the current configuration
                if (XMLStatus < XMLFileStatus.Err_Start)
                {
                    // Only the assignment to cfg is done under lockGenAccess, so all the parsing
                    // above runs outside the lock. Other code that takes the same lock sees cfg
                    // either before or after the whole assignment, never part-way through.
                    lock (lockGenAccess)
                    {
                        cfg = temp;
                    }
                }

                // The closing log reports the final status. Any status other than OK, warnings
                // included, is logged at Warning level.
                sMsgBuff = "End(" + XMLStatus.ToString() + ").";
                msgType = XMLStatus == XMLFileStatus.OK ? DebugView.MsgTypes.Info : DebugView.MsgTypes.Warning;
                DebugView.Write(msgType, DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_eLoad", sMsgBuff);

                return XMLStatus;
            }
            // try
            catch (Exception ex)
            {
                // This path is reached on any exception not caught inside a section. cfg is not
                // touched here, so the caller keeps its previous configuration.
                string sMsgBuff = "Fatal Error..." + ex.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_eLoad", sMsgBuff);
                return XMLFileStatus.Err_General;
            }
        } // XMLDOM_eLoad

        /// <summary>
        /// Reads the General section from fixed XPath nodes into a scratch General and General_map,
        /// and copies them to the ref outputs only when bOK holds at the end. The ref parameter
        /// named bLoadOK is separate from the return value: it starts false and turns true only
        /// when ScannerType is found and recognized, and the caller receives it as its defValsUsed
        /// flag. The return value tells the caller whether the outputs were written.
        /// </summary>
        private static bool XMLDOM_bLoad_General(XPathNavigator navigator, ref General sGeneralVal, ref General_map sGeneralMap, ref bool bLoadOK)
        {
            try
            {
                bool bOK;
                bool defValsUsed;

                string sMsgBuff;
                // This buffer is reused for every node read below, and XMLDOM_bGetVal fills it
                // with the node text.
                System.Text.StringBuilder sData = new System.Text.StringBuilder(1024);
                sMsgBuff = "Start.";
                DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bLoad_General", sMsgBuff);

                bOK = true;
                // Clearing bLoadOK here means a value left in the caller's shared flag by an
                // earlier section never carries into this one.
                bLoadOK = false;
                DebugView.MsgTypes msgType;

                General temp = new General(0);
                General_map tempmap = new General_map(0);

                // A null navigator clears bOK, which skips the ScannerType block below and is
                // shown in the End log line.
                if (navigator == null) bOK = false;
                if (!bOK)
                {
                    sMsgBuff = "Input vars mismatch...";
                    DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bLoad_General", sMsgBuff);
                }

                //load
                //mobilescan
                if (XMLDOM_bGetVal(navigator, "/CI3GS/HW/MobileScan", sData))
                {
                    // The text is trimmed and lower-cased before comparing, so " ON " counts as
                    // on. Any other text, or a missing node, leaves mobile scan off. This and
                    // ScannerType are the only fields given a loaded flag in the map.
                    string val = sData.ToString().ToLower().Trim();
                    temp.MobileScanEnabled = val == "on";
                    tempmap.bLoaded_MobileEnabled = true;
                }
                else
                    temp.MobileScanEnabled = false;
                // Empties the buffer so this text is not seen by the next read.
                sData.Remove(0, sData.Length);

                //scannertype
                if (bOK)
                {
                    // Here the local defValsUsed means the node was found and its text matched a
                    // known name or digit. It is not the ref flag, which is bLoadOK.
                    defValsUsed = true;
                    ScannerTypes eVal = ScannerTypes.None;
                    sData.Remove(0, sData.Length);

                    defValsUsed = XMLDOM_bGetVal(navigator, "/CI3GS/HW/ScannerType", sData);
                    if (defValsUsed)
                    {
                        // Each scanner type accepts a long name, a short code or a digit after
                        // lower-casing and trimming. For example, " VX " becomes "vx" and selects
                        // VisionX, and "3" selects CM; "auto" and "0" both give None.
                        string locString = sData.ToString().ToLower().Trim();
                        if ((locString == "none") || (locString == "auto") || (locString == "0"))
                        {
                            eVal = ScannerTypes.None;
                        }
                        else if ((locString == "visionx") || (locString == "vx") || (locString == "1"))
                        {
                            eVal = ScannerTypes.VisionX;
                        }
                        else if ((locString == "ideal") || (locString == "id") || (locString == "2"))
                        {
                            eVal = ScannerTypes.IDeal;
                        }
                        else if ((locString == "chequemate") || (locString == "cm") || (locString == "3"))
                        {
                            eVal = ScannerTypes.CM;
                        }
                        else if ((locString == "visionnext") || (locString == "vn") || (locString == "4"))
                        {
                            eVal = ScannerTypes.VisionNext;
                        }
                        else
                            defValsUsed = false;

                        // On a match, the type and its loaded flag are stored and bLoadOK is set,
                        // the only place it becomes true. On a mismatch, eScannerType keeps its
                        // General(0) value and a warning with the raw text is logged. A missing
                        // node logs nothing here.
                        if (defValsUsed)
                        {
                            temp.eScannerType = eVal;
                            tempmap.bLoaded_ScannerType = true;
                            msgType = DebugView.MsgTypes.Info;
                            sMsgBuff = "Node [HW/ScannerType]: OK - " + eVal.ToString();
                            bLoadOK = true;
                        }
                        else
                        {
                            msgType = DebugView.MsgTypes.Warning;
                            sMsgBuff = "Node [HW/ScannerType]: Value mismatch - " + locString;
                        }
                        DebugView.Write(msgType, DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bLoad_General", sMsgBuff);
                    }

                }

                //mobileurl
                if (XMLDOM_bGetVal(navigator, "/CI3GS/HW/MobileUrl", sData))
                    temp.MobileUrl = sData.ToString();
                else
                {
                    // A missing node is logged through s_logger rather than DebugView, and a fixed
                    // default address is stored.
                    ZalleRo.ZalleRoAPI.s_logger.Debug("Mobile url is empty. Setting the default value: https://app.mobilescan.example");
                    temp.MobileUrl = "https://app.mobilescan.example";
                }   
                //workspaceid
                if (XMLDOM_bGetVal(navigator, "/CI3GS/HW/WorkspaceId", sData))
                    temp.WorkspaceId = sData.ToString();
                else
                {
                    // A missing WorkspaceId is stored as an empty string, not null.
                    ZalleRo.ZalleRoAPI.s_logger.Debug("WorkspaceId is empty. Setting an empty default value");
                    temp.WorkspaceId = string.Empty;
                }
                    
                //mobileapikey
                if (XMLDOM_bGetVal(navigator, "/CS3GO/ED/OspAer", sData))
                    temp.ApiKey = sData.ToString();
                else
                {
                    // The API key is read from a path outside the /CI3GS/HW group used by the
                    // neighbouring reads. A missing node gives an empty key.
                    ZalleRo.ZalleRoAPI.s_logger.Debug("ApiKey is empty. Setting an empty default value");
                    temp.ApiKey = string.Empty;
                }
                //terminalid
                if (XMLDOM_bGetVal(navigator, "/CI3GS/HW/TerminalId", sData))
                    temp.TerminalId = sData.ToString();
                else
                {
                    ZalleRo.ZalleRoAPI.s_logger.Debug("TerminalId is empty. Setting an empty default value");
                    // A missing TerminalId is likewise stored as an empty string.
                    temp.TerminalId = string.Empty;
                }
                //mobile upload
                if (XMLDOM_bGetVal(navigator, "/CI3GS/HW/Upload_Chex", sData))
                {
                    // The text is lower-cased but not trimmed, unlike MobileScan, so surrounding
                    // spaces make the value count as off.
                    string val = sData.ToString().ToLower();
                    temp.Upload_ChexEnabled = val == "on";
                }
                else
                {
                    ZalleRo.ZalleRoAPI.s_logger.Debug("Upload_Chex is empty. Setting Upload_ChexEnabled value to false");
                    temp.Upload_ChexEnabled = false;
                }
                    
                
                //fetchfromchex
                if (XMLDOM_bGetVal(navigator, "/CI3GS/HW/FetchFromChex", sData))
                {
                    // As with Upload_Chex, only an exact lower-cased "on" turns this on.
                    string val = sData.ToString().ToLower();
                    temp.FetchFromChex = val == "on";
                }
                else
                {
                    ZalleRo.ZalleRoAPI.s_logger.Debug("FetchFromChex is empty. Setting Upload_ChexEnabled value to false");
                    temp.FetchFromChex = false;
                }
                    
                //mobilemode
                if (XMLDOM_bGetVal(navigator, "/CI3GS/HW/MobileMode", sData))
                {
                    // The mode is stored as read, with no check against a list of known values; a
                    // missing node gives TransactionId.
                    temp.MobileMode = sData.ToString();
                }
                else
                {
                    temp.MobileMode = "TransactionId";
                }
                //keyboardqrKey
                if (XMLDOM_bGetVal(navigator, "/CI3GS/HW/QrKey", sData))
                {
                    // The key text is stored unparsed; a missing node gives CTRL+F6.
                    temp.QrKey = sData.ToString();
                }
                else
                {
                    temp.QrKey = "CTRL+F6";
                    bOK = true;
                }
                // When bOK is false, the outputs are not written, so the caller keeps the
                // General(0) objects it passed in and logs a load mismatch.
                if (bOK)
                {
                    sGeneralVal = temp;
                    sGeneralMap = tempmap;
                }

                // The End line reports both flags. For example, it shows bOK=True, LoadOK=False
                // when the scanner type node was absent or unrecognized.
                sMsgBuff = "End (bOK=" + bOK.ToString() + " , LoadOK=" + bLoadOK.ToString() + ").";
                DebugView.Write(DebugView.MsgTypes.Info, DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bLoad_General", sMsgBuff);
                return bOK;
            }
            catch (Exception ex)
            {
                // Any exception returns false without writing the outputs, and bLoadOK keeps
                // whatever value it held when the exception occurred.
                string sMsgBuff = "Fatal Error..." + ex.Message;
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "FileCfg", "XMLDOM_bLoad_General", sMsgBuff);
                return false;
            }
        } // XMLDOM_bLoad_General
        
        #endregion // private static functions
    } // class FileConfig
} // namespace DalriNia
