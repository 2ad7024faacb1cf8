/*
 * Gathers every configuration section into one pair. CfgVals holds each section's values, and
 * CfgMap holds, section by section, the matching _map structs that record which values were
 * loaded. Cfg joins the two. Its int constructor cascades through each section's int constructor,
 * so nested lists start empty rather than null.
 */
using System.Collections;
using System.Windows.Forms;

using System.Xml.XPath;

using DalriNia.Utils.DebugViewer;

using NLog;

namespace DalriNia
{
  //========================================================================
  public partial class FileConfig
  { 
    //========================================================================
    public struct CfgVals
    { // config values place holder
      public General General;
      public Feeder Feeder;
      public Scan Scan;
      public Archive Archive;
      public Archive ArchiveEx;
      public Printer Printer;
      public Micr Micr;
      public DoubleFeed DoubleFeed;
      public Device Device;
      public DB_CheckInput DB_CheckInput;
      public Data Data;
      public DB db;
      public GUI gui;
      public UserApp UserApp;
      public IQA iqa;
      public IOFiles IOFiles;
      public Certificates Certificates;

      public ArrayList KbdPrgs;         // Arr[KbdPrg]
      public CfgVals(int x)
      { // NOP
        General = new General(0);
        Feeder = new Feeder(0);
        Scan = new Scan(0);
        Archive = new Archive(0);
        // ArchiveEx is the only section built with argument 1 instead of 0; its counterpart in
        // CfgMap is built with 0 like every other section.
        ArchiveEx = new Archive(1);
        Printer = new Printer(0);
        Micr = new Micr(0);
        DoubleFeed = new DoubleFeed(0);
        Device = new Device(0);
        DB_CheckInput = new DB_CheckInput(0);
        Data = new Data(0);
        db = new DB(0);
        gui = new GUI(0);
        UserApp = new UserApp(0);
        iqa = new IQA(0);
        IOFiles = new IOFiles(0);
        Certificates = new Certificates(0);

        KbdPrgs = new ArrayList(0);
      }
    }
    //========================================================================
    public struct CfgMap
    { // config values place holder
      public General_map General;
      public Feeder_map Feeder;
      public Scan_map Scan;
      public Archive_map Archive;
      public Archive_map ArchiveEx;
      public Printer_map Printer;
      public Micr_map Micr;
      public DoubleFeed_map DoubleFeed;
      public Device_map Device;
      public DB_CheckInput_map DB_CheckInput;
      public Data_map Data;
      public DB_map db;
      public GUI_map gui;
      public UserApp_map UserApp;
      public IQA_map iqa;
      public IOFiles_map IOFiles;
      public Certificates_map Certificates;

      /// <summary>
      /// Parallel to CfgVals.KbdPrgs, but it holds KbdPrg_map flag structs in place of KbdPrg
      /// values.
      /// </summary>
      public ArrayList KbdPrgs;     // Arr[KbdPrg_map]
      public CfgMap(int x)
      { // NOP
        General = new General_map(0);
        Feeder = new Feeder_map(0);
        Scan = new Scan_map(0);
        Archive = new Archive_map(0);
        ArchiveEx = new Archive_map(0);
        Printer = new Printer_map(0);
        Micr = new Micr_map(0);
        DoubleFeed = new DoubleFeed_map(0);
        Device = new Device_map(0);
        DB_CheckInput = new DB_CheckInput_map(0);
        Data = new Data_map(0);
        db = new DB_map(0);
        gui = new GUI_map(0);
        UserApp = new UserApp_map(0);
        iqa = new IQA_map(0);
        IOFiles = new IOFiles_map(0);
        Certificates = new Certificates_map(0);

        KbdPrgs = new ArrayList(0);
      }
    }
    //========================================================================
    public struct Cfg
    {
      public CfgVals val;
      public CfgMap map;

      /// <summary>
      /// Cfg and all its sections are structs, so assigning a Cfg copies every field, but the
      /// ArrayList fields in both copies still point to the same lists. The sections' sGetCopy
      /// methods produce separate lists. default(Cfg) skips this constructor and leaves every list
      /// null.
      /// </summary>
      public Cfg(int x)
      { // NOP
        this.val = new CfgVals(0);
        this.map = new CfgMap(0);
      }
    }
    //========================================================================
  }//class FileConfig
  //========================================================================
}
