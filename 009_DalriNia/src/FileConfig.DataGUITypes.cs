/*
 * Byte-backed enums name the kinds of data output target, the value type an option field holds
 * (long, double or string), and how a date field is first filled: blank, with today's date, or
 * automatically.
 */
using System;
using System.Windows.Forms;

using System.Xml.XPath;

using DalriNia.Utils.DebugViewer;

using NLog;

namespace DalriNia
{
  //========================================================================
  public partial class FileConfig
  { 
    // ====================================================================================================
    // enums ==============================================================================================
    // ====================================================================================================
    public enum DataTargetTypes : byte
    {
      TextFile = 0,
      TextFileEx = 1,
      TextFileTree = 2
    }
    public enum GUIOptionFieldType : byte
    {
      Long = 0,
      Double = 1,
      String = 2
    }
    public enum GUIDateFieldInitTypes : byte
    {
      Blank = 0,
      Today = 1,
      Auto = 2
    }
    // ====================================================================================================
  }//class FileConfig
  //========================================================================
}
