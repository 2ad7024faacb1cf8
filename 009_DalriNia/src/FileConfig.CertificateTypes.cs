/*
 * Holds the certificate part of the configuration as two parallel pairs. Certificates keeps a list
 * of CertificateSingle entries, each with a bank name, certificate path and password.
 * Certificates_map keeps a matching list of CertificateSingle_map entries, whose bLoaded_ flags
 * record which of those three values were read rather than left at their defaults. Both list
 * structs give ToString for debug text and sGetCopy, which builds a fresh struct through the int
 * constructor, copies the items into its new list and logs start and end through DebugView.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Windows.Forms;
using System.IO;

using System.Xml.XPath;

using DalriNia.Utils.DebugViewer;

using NLog;

namespace DalriNia
{
  //========================================================================
  public partial class FileConfig
  { 
    // ====================================================================================================
    // structs ============================================================================================
    // ====================================================================================================
    public struct Certificates_map
    {
      /// <summary>
      /// Holds boxed CertificateSingle_map entries. It is null when the struct comes from
      /// default(...) rather than the int constructor, which is why ToString and sGetCopy both
      /// check for null.
      /// </summary>
      public ArrayList CrtItems;
      /// <summary>
      /// The int argument is ignored; calling this constructor is what gives CrtItems an empty,
      /// non-null list.
      /// </summary>
      public Certificates_map(int x)
      { // reset defaults
        this.CrtItems = new ArrayList(0);
      }
      public override string ToString()
      { // debug purposes
        try
        {
          int i = 1;
          string txt = "";
          if (this.CrtItems != null)
          {
            // Items are numbered from 1, so two items give "([Count=2]: [Item 1]->… , [Item 2]->…
            // , )", with a trailing separator before the closing bracket.
            txt = "([Count=" + this.CrtItems.Count.ToString() + "]: ";
            // Every item is cast to CertificateSingle_map. An item of another type throws
            // InvalidCastException, which the catch turns into a logged error text in place of the
            // listing.
            foreach (CertificateSingle_map crt in this.CrtItems)
            {
              txt = txt +
                      "[Item " + (i++) + "]->" + crt.ToString() + " , ";
            }
            txt += ")";
          }
          else
          {
            txt = "NULL";
          }
          return txt;
        }
        catch (System.Exception e1)
        {
          string txt = "Fatal Error (Struct)..." + e1.Message;
          DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "FileCfg.Certificates_map", "ToString", txt);
          return txt;
        }
      }
      /// <summary>
      /// Returns a struct with its own ArrayList, so adding or removing items on the copy leaves
      /// this list untouched, while a plain struct assignment would share one list. AddRange copies
      /// the item references, so the boxed entries are shared by both lists. A null or empty source
      /// gives a copy with an empty list, and any exception gives a fresh empty struct.
      /// </summary>
      public FileConfig.Certificates_map sGetCopy()
      { // fills everything. assume BO
        try
        {
          FileConfig.Certificates_map new_but_zero;

          // debug
          string strMsg = "Start(" + this.ToString() + ").";
          DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "FileCfg.Certificates_map", "sGetCopy", strMsg);

          // create a new struct but with zero values
          new_but_zero = new FileConfig.Certificates_map(0);

          // fill in the fields
          if (this.CrtItems != null && this.CrtItems.Count > 0)
          {
            new_but_zero.CrtItems.AddRange(this.CrtItems);
          }

          // xit
          strMsg = "End(" + (new_but_zero.CrtItems == null ? "CrtItems NULL" : new_but_zero.CrtItems.Count.ToString()) + ").";
          DebugView.Write(DebugView.MsgTypes.Info, DebugView.MsgSubTypes.None, "FileCfg.Certificates_map", "sGetCopy", strMsg);
          return new_but_zero;
        }
        catch (System.Exception e1)
        {
          string txt = "Fatal Error (Struct)..." + e1.Message;
          DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "FileCfg.Certificates_map", "sGetCopy", txt);
          return new FileConfig.Certificates_map(0);
        }
      }
    }//struct
    public struct Certificates
    {
      public ArrayList CrtItems;    // Arr[CertificateSingle]
      /// <summary>
      /// Same ignored argument; it yields an empty list so that later AddRange calls have a target.
      /// </summary>
      public Certificates(int x)
      { // reset defaults
        this.CrtItems = new ArrayList(0);
      }
      public override string ToString()
      { // debug purposes
        try
        {
          int i = 1;
          string txt = "";
          if (this.CrtItems != null)
          {
            txt = "([Count=" + this.CrtItems.Count.ToString() + "]: ";
            // Each item is cast to CertificateSingle, so that type's password masking applies to
            // every listed entry.
            foreach (CertificateSingle crt in this.CrtItems)
            {
              txt = txt +
                      "[Item " + (i++) + "]->" + crt.ToString() + " , ";
            }
            txt += ")";
          }
          else
          {
            txt = "NULL";
          }
          return txt;
        }
        catch (System.Exception e1)
        {
          string txt = "Fatal Error (Struct)..." + e1.Message;
          DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "FileCfg.Certificates", "ToString", txt);
          return txt;
        }
      }
      /// <summary>
      /// Works like Certificates_map.sGetCopy: a fresh list, items added by reference, and an empty
      /// struct on failure. The start message embeds ToString, so passwords reach the log only in
      /// masked form.
      /// </summary>
      public FileConfig.Certificates sGetCopy()
      { // fills everything. assume BO
        try
        {
          FileConfig.Certificates new_but_zero;

          // debug
          string strMsg = "Start(" + this.ToString() + ").";
          DebugView.Write(DebugView.MsgTypes.InfoEx, DebugView.MsgSubTypes.None, "FileCfg.Certificates", "sGetCopy", strMsg);
          // create a new struct but with zero values
          new_but_zero = new FileConfig.Certificates(0);

          // fill in the fields
          if (this.CrtItems != null && this.CrtItems.Count > 0)
          {
            new_but_zero.CrtItems.AddRange(this.CrtItems);
          }

          // exit
          strMsg = "End(" + (new_but_zero.CrtItems == null ? "CrtItems NULL" : new_but_zero.CrtItems.Count.ToString()) + ").";
          DebugView.Write(DebugView.MsgTypes.Info, DebugView.MsgSubTypes.None, "FileCfg.Certificates", "sGetCopy", strMsg);
          return new_but_zero;
        }
        catch (System.Exception e1)
        {
          string txt = "Fatal Error (Struct)..." + e1.Message;
          DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "FileCfg.Certificates", "sGetCopy", txt);
          return new FileConfig.Certificates(0);
        }
      }
    }//struct
    // ==========================================================
    public struct CertificateSingle_map
    {
      /// <summary>
      /// Each flag turns true once its value is read; ToString prints OK for true and Default for
      /// false.
      /// </summary>
      public bool bLoaded_BankName;
      public bool bLoaded_CrtPath;
      public bool bLoaded_CrtPassword;

      /// <summary>
      /// All flags start false, meaning every value counts as default until loading sets it.
      /// </summary>
      public CertificateSingle_map(int x)
      { // reset defaults
        this.bLoaded_BankName = false;
        this.bLoaded_CrtPath = false;
        this.bLoaded_CrtPassword = false;
      }
      public override string ToString()
      { // debug purposes
        try
        {
          return
                  "Certificate" +
                  "[Load" +
                  "Bank " + (bLoaded_BankName ? "OK" : "Default") +
                  "]: Load" +
                  "Path " + (bLoaded_CrtPath ? "OK" : "Default") +
                  " , Load" +
                  "Password " + (bLoaded_CrtPassword ? "OK" : "Default") +
                  ".";
        }
        catch (System.Exception e1)
        {
          string txt = "Fatal Error (Struct)..." + e1.Message;
          DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "FileCfg.CertificateSingle", "ToString", txt);
          return txt;
        }
      }
    }//struct
    public struct CertificateSingle
    {
      public string strBankName;
      public string strCrtPath;
      public string strCrtPassword;
      public CertificateSingle(int x)
      { // fill defaults
        this.strBankName = "";
        this.strCrtPath = "";
        this.strCrtPassword = "";
      }
      public override string ToString()
      { // debug purposes
        try
        {
          return
                  "Certificate" +
                  "[Bank \"" + strBankName +
                  "\"]: Path=\"" + strCrtPath +
                  "\" , Password=\"" + (String.IsNullOrEmpty(strCrtPassword) ? "" : "***") +
                  "\"."
                  ;
        }
        catch (System.Exception e1)
        {
          string txt = "Fatal Error (Struct)..." + e1.Message;
          DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "FileCfg.CertificateSingle", "ToString", txt);
          return txt;
        }
      }
    }//struct
    // ====================================================================================================

  }//class FileConfig
  //========================================================================

}
