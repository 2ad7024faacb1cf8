/*
 * Keeps shared state for one input text file and a few file helpers, all as static members of a
 * class split across several files. The static constructor runs once before first use: it records
 * this assembly's version, sets the default input file path and resets the last-read properties,
 * and logs each step. INFile_eOpen checks the current state through INFile_bIsOpen, closes an
 * existing stream when one is found, then opens a StreamReader on INFile_strFullName and records
 * the open flag. Version, file name, reader, open flag and last-read properties are read and
 * written under m_lockGenAccess. Every method catches its own exceptions, logs them and returns a
 * fallback value instead of throwing.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Collections.Generic;

namespace CI3CFL_Ifc
{
public partial class sclsCI3CFL_Ifc
    {
#region Consts_Section
        /// <summary>
        /// Used as the starting capacity of m_buf_strChqDetails; Queue&lt;T&gt; grows past it, so
        /// this is not a hard limit.
        /// </summary>
        public const int c_CI3CFL_INQueue_iSize = 1024;
        /// <summary>
        /// Upper threshold derived from the size: 1024 - 8 = 1016, leaving a margin of 8 below the
        /// capacity.
        /// </summary>
        public const int c_CI3CFL_INQueue_iThrMax = c_CI3CFL_INQueue_iSize - 8;
        /// <summary>
        /// Lower threshold, the same margin of 8 measured from an empty queue.
        /// </summary>
        public const int c_CI3CFL_INQueue_iThrMin = 8;
#endregion //Consts_Section


        /// <summary>
        /// One shared lock for the version, input file name, reader, open flag and last-read
        /// properties; every access to those in this class goes through it except where noted by
        /// the code itself.
        /// </summary>
        public static readonly object m_lockGenAccess = new object();

        /// <summary>
        /// Public and static, so any code can reach it; Queue&lt;T&gt; is not synchronized on its
        /// own, and m_buflock_objChqDetails below is the lock object paired with it.
        /// </summary>
        public static Queue<string> m_buf_strChqDetails = new Queue<string>(c_CI3CFL_INQueue_iSize);
        public static readonly object m_buflock_objChqDetails = new object(); //For imitation Internal Buffers QUEUES

#region INFile_Section
        /// <summary>
        /// Reader created by INFile_eOpen; INFile_bIsOpen treats it as open only when it and its
        /// BaseStream are both non-null.
        /// </summary>
        private static StreamReader m_CI3CFL_INFile_eReader;
        /// <summary>
        /// Flag written by INFile_eOpen; it is tracked apart from the reader, so the two can
        /// disagree, which INFile_bIsOpen logs as a warning.
        /// </summary>
        private static bool m_CI3CFL_INFile_bIsOpen = false;
#endregion //INFile_Section

#region INFile_StaticPublicMethods
    /// <summary>
    /// Static constructor: runs once, before the first static member is used, and after the field
    /// initializers below have already run in text order. Its whole body sits in a try, so any
    /// failure is only logged and the type initializer itself does not throw.
    /// </summary>
    static sclsCI3CFL_Ifc() //Class Constructor
    {
        try
        {
            String strMthdName = "sclsCI3CFL_Ifc(constructor)";
            String strMessage = "Start.";
            CI3CFL_Ifc.Utils.DebugViewer.DebugView.Write(CI3CFL_Ifc.Utils.DebugViewer
                .DebugView.MsgTypes.InfoEx, CI3CFL_Ifc.Utils.DebugViewer
                .DebugView.MsgSubTypes.None, "sclsCI3CFL_Ifc", strMthdName, strMessage);
            // Must come before the version is read on the next line, since m_eDLLVersion holds
            // only the 0.0 default from its initializer until this call replaces it.
            SetModuleVersion();
            String strMyVer;
            lock (m_lockGenAccess) { strMyVer = m_eDLLVersion.ToString(); }

            strMessage = "";
            CI3CFL_Ifc.Utils.DebugViewer.DebugView.Write(CI3CFL_Ifc.Utils.DebugViewer
                .DebugView.MsgTypes.Info, CI3CFL_Ifc.Utils.DebugViewer
                .DebugView.MsgSubTypes.None, "sclsCI3CFL_Ifc", strMthdName, strMessage);
            strMessage = "------------------------------------------------";
            CI3CFL_Ifc.Utils.DebugViewer.DebugView.Write(CI3CFL_Ifc.Utils.DebugViewer
                .DebugView.MsgTypes.Info, CI3CFL_Ifc.Utils.DebugViewer
                .DebugView.MsgSubTypes.None, "sclsCI3CFL_Ifc", strMthdName, strMessage);
            strMessage = "CI3CFL_Ifc-Class Start - V" + strMyVer;
            CI3CFL_Ifc.Utils.DebugViewer.DebugView.Write(CI3CFL_Ifc.Utils.DebugViewer
                .DebugView.MsgTypes.Info, CI3CFL_Ifc.Utils.DebugViewer
                .DebugView.MsgSubTypes.None, "sclsCI3CFL_Ifc", strMthdName, strMessage);
            // Reflection lookups used only for logging; the empty catch keeps a failure here, for
            // example GetEntryAssembly returning null when there is no managed entry point, from
            // ending the constructor early.
            try
            {
                strMessage = "Calling assembly: " + System.Reflection.Assembly.GetCallingAssembly().GetName()?.ToString();
                CI3CFL_Ifc.Utils.DebugViewer.DebugView.Write(CI3CFL_Ifc.Utils.DebugViewer
                    .DebugView.MsgTypes.Info, CI3CFL_Ifc.Utils.DebugViewer
                    .DebugView.MsgSubTypes.None, "sclsCI3CFL_Ifc", strMthdName, strMessage);

                strMessage = "Entry assembly  : " + System.Reflection.Assembly.GetEntryAssembly().GetName()?.ToString();
                CI3CFL_Ifc.Utils.DebugViewer.DebugView.Write(CI3CFL_Ifc.Utils.DebugViewer
                    .DebugView.MsgTypes.Info, CI3CFL_Ifc.Utils.DebugViewer
                    .DebugView.MsgSubTypes.None, "sclsCI3CFL_Ifc", strMthdName, strMessage);
            }
            catch { }
            // Sets the same values the field initializers already gave, so state after type
            // initialization does not depend on initializer order.
            lock (m_lockGenAccess) //lockA
            {
                m_INFile_strFullName = ".\\CI3CFL_INFile_01.txt"; 

                m_sLastReadProps = new CI3CFL_ReadProps(0);
            } //End lockA

            strMessage = "End.";
            CI3CFL_Ifc.Utils.DebugViewer.DebugView.Write(CI3CFL_Ifc.Utils.DebugViewer
                .DebugView.MsgTypes.Info, CI3CFL_Ifc.Utils.DebugViewer
                .DebugView.MsgSubTypes.None, "sclsCI3CFL_Ifc", strMthdName, strMessage);
        }
        catch (Exception ex)
        {
            String strMthdName = "sclsCI3CFL_Ifc(constructor)";
            String strMessage = "Fatal Error..." + ex.Message;
            CI3CFL_Ifc.Utils.DebugViewer.DebugView.Write(CI3CFL_Ifc.Utils.DebugViewer
                .DebugView.MsgTypes.Error, CI3CFL_Ifc.Utils.DebugViewer
                .DebugView.MsgSubTypes.None, "sclsCI3CFL_Ifc", strMthdName, strMessage);
        }
    } //End of Class Constructor


    /// <summary>
    /// Writes start, end and separator log lines only; it changes no state and does not touch the
    /// reader or the open flag.
    /// </summary>
    public static void sclsCI3CFL_Ifc_ManualDestructor() //Class ManualDestructor
    {
        try
        {
            String strMthdName = "sclsCI3CFL_Ifc_ManualDestructor";
            String strMessage = "Start.";
            CI3CFL_Ifc.Utils.DebugViewer.DebugView.Write(CI3CFL_Ifc.Utils.DebugViewer
                .DebugView.MsgTypes.InfoEx, CI3CFL_Ifc.Utils.DebugViewer
                .DebugView.MsgSubTypes.None, "sclsCI3CFL_Ifc", strMthdName, strMessage);

            strMessage = "End.";
            CI3CFL_Ifc.Utils.DebugViewer.DebugView.Write(CI3CFL_Ifc.Utils.DebugViewer
                .DebugView.MsgTypes.Info, CI3CFL_Ifc.Utils.DebugViewer
                .DebugView.MsgSubTypes.None, "sclsCI3CFL_Ifc", strMthdName, strMessage);
            strMessage = "------------------------------------------------";
            CI3CFL_Ifc.Utils.DebugViewer.DebugView.Write(CI3CFL_Ifc.Utils.DebugViewer
                .DebugView.MsgTypes.Info, CI3CFL_Ifc.Utils.DebugViewer
                .DebugView.MsgSubTypes.None, "sclsCI3CFL_Ifc", strMthdName, strMessage);
        }
        catch (Exception ex)
        {
            String strMthdName = "sclsCI3CFL_Ifc_ManualDestructor";
            String strMessage = "Fatal Error..." + ex.Message;
            CI3CFL_Ifc.Utils.DebugViewer.DebugView.Write(CI3CFL_Ifc.Utils.DebugViewer
                .DebugView.MsgTypes.Error, CI3CFL_Ifc.Utils.DebugViewer
                .DebugView.MsgSubTypes.None, "sclsCI3CFL_Ifc", strMthdName, strMessage);
        }
    } //End of Class ManualDestructor


    /// <summary>
    /// Reads this assembly's version by reflection and stores it in m_eDLLVersion under the lock.
    /// If the lookup throws, the stored value stays new Version(), which prints as "0.0", and only
    /// a warning is logged.
    /// </summary>
    public static void SetModuleVersion()
    {
        try
        {
            String strMthdName = "SetModuleVersion";
            String strMessage = "Start.";
            CI3CFL_Ifc.Utils.DebugViewer.DebugView.Write(CI3CFL_Ifc.Utils.DebugViewer
                .DebugView.MsgTypes.InfoEx, CI3CFL_Ifc.Utils.DebugViewer
                .DebugView.MsgSubTypes.None, "sclsCI3CFL_Ifc", strMthdName, strMessage);

            Version eCurrVer = new Version();
            try
            {
                eCurrVer = Assembly.GetExecutingAssembly().GetName().Version;
            }
            catch (Exception ex)
            {
                strMessage = "Failure getting Current DLL's Version..." + ex.Message;
                CI3CFL_Ifc.Utils.DebugViewer.DebugView.Write(CI3CFL_Ifc.Utils.DebugViewer
                    .DebugView.MsgTypes.Warning, CI3CFL_Ifc.Utils.DebugViewer
                    .DebugView.MsgSubTypes.None, "sclsCI3CFL_Ifc", strMthdName, strMessage);
            }
            // The write is locked because the constructor and the eDLLVersion property may read
            // the field from other threads.
            lock (m_lockGenAccess)
            {
                m_eDLLVersion = eCurrVer;
            }

            strMessage = "End(V" + eCurrVer.ToString() + ").";
            CI3CFL_Ifc.Utils.DebugViewer.DebugView.Write(CI3CFL_Ifc.Utils.DebugViewer
                .DebugView.MsgTypes.Info, CI3CFL_Ifc.Utils.DebugViewer
                .DebugView.MsgSubTypes.None, "sclsCI3CFL_Ifc", strMthdName, strMessage);
        }
        catch (Exception ex)
        {
            String strMthdName = "SetModuleVersion";
            String strMessage = "Fatal Error..." + ex.Message;
            CI3CFL_Ifc.Utils.DebugViewer.DebugView.Write(CI3CFL_Ifc.Utils.DebugViewer
                .DebugView.MsgTypes.Error, CI3CFL_Ifc.Utils.DebugViewer
                .DebugView.MsgSubTypes.None, "sclsCI3CFL_Ifc", strMthdName, strMessage);
        }
    } //End of SetModuleVersion


    /// <summary>
    /// Replaces the last-read properties with a fresh CI3CFL_ReadProps(0), the same value the field
    /// initializer and the constructor use.
    /// </summary>
    public static void ClearProps_LastRead()
    {
        try
        {
            String strMthdName = "ClearProps_LastRead";
            String strMessage = "Start.";
            CI3CFL_Ifc.Utils.DebugViewer.DebugView.Write(CI3CFL_Ifc.Utils.DebugViewer
                .DebugView.MsgTypes.InfoEx, CI3CFL_Ifc.Utils.DebugViewer
                .DebugView.MsgSubTypes.None, "sclsCI3CFL_Ifc", strMthdName, strMessage);

            lock (m_lockGenAccess) //lockA
            {
                m_sLastReadProps = new CI3CFL_ReadProps(0);

                //End Clearing - Reinitializing
            } //End lockA

            strMessage = "End.";
            CI3CFL_Ifc.Utils.DebugViewer.DebugView.Write(CI3CFL_Ifc.Utils.DebugViewer
                .DebugView.MsgTypes.Info, CI3CFL_Ifc.Utils.DebugViewer
                .DebugView.MsgSubTypes.None, "sclsCI3CFL_Ifc", strMthdName, strMessage);
        }
        catch (Exception ex)
        {
            String strMthdName = "ClearProps_LastRead";
            String strMessage = "Fatal Error..." + ex.Message;
            CI3CFL_Ifc.Utils.DebugViewer.DebugView.Write(CI3CFL_Ifc.Utils.DebugViewer
                .DebugView.MsgTypes.Error, CI3CFL_Ifc.Utils.DebugViewer
                .DebugView.MsgSubTypes.None, "sclsCI3CFL_Ifc", strMthdName, strMessage);
        }
    } //End of ClearProps_LastRead


    /// <summary>
    /// Currently resets exactly what ClearProps_LastRead resets, the last-read properties only,
    /// under the same lock.
    /// </summary>
    public static void ClearProps_All()
    {
        try
        {
            String strMthdName = "ClearProps_All";
            String strMessage = "Start.";
            CI3CFL_Ifc.Utils.DebugViewer.DebugView.Write(CI3CFL_Ifc.Utils.DebugViewer
                .DebugView.MsgTypes.InfoEx, CI3CFL_Ifc.Utils.DebugViewer
                .DebugView.MsgSubTypes.None, "sclsCI3CFL_Ifc", strMthdName, strMessage);

            lock (m_lockGenAccess) //lockA
            {
                m_sLastReadProps = new CI3CFL_ReadProps(0);

                //End Clearing - Reinitializing
            } //End lockA

            strMessage = "End.";
            CI3CFL_Ifc.Utils.DebugViewer.DebugView.Write(CI3CFL_Ifc.Utils.DebugViewer
                .DebugView.MsgTypes.Info, CI3CFL_Ifc.Utils.DebugViewer
                .DebugView.MsgSubTypes.None, "sclsCI3CFL_Ifc", strMthdName, strMessage);
        }
        catch (Exception ex)
        {
            String strMthdName = "ClearProps_All";
            String strMessage = "Fatal Error..." + ex.Message;
            CI3CFL_Ifc.Utils.DebugViewer.DebugView.Write(CI3CFL_Ifc.Utils.DebugViewer
                .DebugView.MsgTypes.Error, CI3CFL_Ifc.Utils.DebugViewer
                .DebugView.MsgSubTypes.None, "sclsCI3CFL_Ifc", strMthdName, strMessage);
        }
    } //End of ClearProps_All


    /// <summary>
    /// Builds a multi-line text report of an archive property set: the path first, then one line
    /// each for F1, F2, R1, R2 and M. Each line shows Enabled/Disabled, Exist/Missing and the short
    /// and full file names, e.g. [F1]: (Enabled),(Missing),"a.txt" , "dir\a.txt". with CR-LF line
    /// ends.
    /// </summary>
    public static string ArchPropsToString(CI3DF_Ifc.sclsCI3DF_Ifc.ArchiveProps sAP)
    {
        try
        {
            string strRet = "ArchPath: \"" + sAP.strPath + "\". \r\n";
            strRet += "[F1]: (" + (sAP.F1.bEnabled ? "Enabled" : "Disabled") + "),(" + (sAP.F1.bExist ? "Exist" : "Missing") + "),\"" + sAP.F1.strFileName + "\" , \"" + sAP.F1.strFileNameFull + "\".\r\n";
            strRet += "[F2]: (" + (sAP.F2.bEnabled ? "Enabled" : "Disabled") + "),(" + (sAP.F2.bExist ? "Exist" : "Missing") + "),\"" + sAP.F2.strFileName + "\" , \"" + sAP.F2.strFileNameFull + "\".\r\n";
            strRet += "[R1]: (" + (sAP.R1.bEnabled ? "Enabled" : "Disabled") + "),(" + (sAP.R1.bExist ? "Exist" : "Missing") + "),\"" + sAP.R1.strFileName + "\" , \"" + sAP.R1.strFileNameFull + "\".\r\n";
            strRet += "[R2]: (" + (sAP.R2.bEnabled ? "Enabled" : "Disabled") + "),(" + (sAP.R2.bExist ? "Exist" : "Missing") + "),\"" + sAP.R2.strFileName + "\" , \"" + sAP.R2.strFileNameFull + "\".\r\n";
            strRet += "[M ]: (" + (sAP.M.bEnabled ? "Enabled" : "Disabled") + "),(" + (sAP.M.bExist ? "Exist" : "Missing") + "),\"" + sAP.M.strFileName + "\" , \"" + sAP.M.strFileNameFull + "\".\r\n";

            return strRet;
        }
        catch (Exception ex)
        {
            // On any exception the error is logged and a fixed failure text is returned, so
            // callers always get a string.
            String strMthdName = "ArchPropsToString(Stand-Alone)";
            String strMessage = "Fatal Error (Struct)..." + ex.Message;
            CI3CFL_Ifc.Utils.DebugViewer.DebugView.Write(CI3CFL_Ifc.Utils.DebugViewer
                .DebugView.MsgTypes.Error, CI3CFL_Ifc.Utils.DebugViewer
                .DebugView.MsgSubTypes.None, "sclsCI3CFL_Ifc", strMthdName, strMessage);
            return "ArchProps \"ToString\" Failure...";
        }
    } //End of ArchPropsToString


    /// <summary>
    /// Returns the file's contents, or an empty array when the path is null or whitespace, the file
    /// does not exist, or reading fails. Each failed check clears bOpr so the later steps are
    /// skipped; an existing empty file also gives an empty array, but is logged as OK with length
    /// 0.
    /// </summary>
    public static byte[] abyReadAllBytesFromFile(string strFullFilePath)
    {
        try
        {
        String strMthdName = "abyReadAllBytesFromFile";
        String strMessage = "Start(\"" + strFullFilePath + "\").";
        CI3CFL_Ifc.Utils.DebugViewer.DebugView.Write(CI3CFL_Ifc.Utils.DebugViewer
            .DebugView.MsgTypes.InfoEx, CI3CFL_Ifc.Utils.DebugViewer
            .DebugView.MsgSubTypes.None, "sclsCI3CFL_Ifc", strMthdName, strMessage);

        bool bOpr = true;
        byte[] abyRet = new byte[] { };
        byte[] abyFile = new byte[] { };

        if (string.IsNullOrWhiteSpace(strFullFilePath))
        {
            bOpr = false;
            strMessage = "File-Name Empty...";
            CI3CFL_Ifc.Utils.DebugViewer.DebugView.Write(CI3CFL_Ifc.Utils.DebugViewer
                .DebugView.MsgTypes.Warning, CI3CFL_Ifc.Utils.DebugViewer
                .DebugView.MsgSubTypes.None, "sclsCI3CFL_Ifc", strMthdName, strMessage);
        }
        if (bOpr)
        {
            // The path is trimmed before the existence check, so " a.txt " and "a.txt" name the
            // same file.
            strFullFilePath = strFullFilePath.Trim();
            if (!File.Exists(strFullFilePath))
            {
                bOpr = false;
                strMessage = "File Not Exist...\"" + strFullFilePath + "\".";
                CI3CFL_Ifc.Utils.DebugViewer.DebugView.Write(CI3CFL_Ifc.Utils.DebugViewer
                    .DebugView.MsgTypes.Warning, CI3CFL_Ifc.Utils.DebugViewer
                    .DebugView.MsgSubTypes.None, "sclsCI3CFL_Ifc", strMthdName, strMessage);
            }
        }
        if (bOpr)
        {
            using (FileStream sFS = File.OpenRead(strFullFilePath))
            {
                try
                {
                    // The buffer is sized from the stream length and filled with one Read call
                    // starting at offset 0.
                    abyFile = new byte[sFS.Length];
                    sFS.Read(abyFile, 0, Convert.ToInt32(sFS.Length));
                }
                catch (Exception ex)
                {
                    bOpr = false;
                    strMessage = "File-Read Failure..." + ex.Message;
                    CI3CFL_Ifc.Utils.DebugViewer.DebugView.Write(CI3CFL_Ifc.Utils.DebugViewer
                        .DebugView.MsgTypes.Warning, CI3CFL_Ifc.Utils.DebugViewer
                        .DebugView.MsgSubTypes.None, "sclsCI3CFL_Ifc", strMthdName, strMessage);
                }
                finally {sFS.Close();}
            }
        }
        //
        if (bOpr && abyFile != null && abyFile.Length != 0)
        {
            abyRet = abyFile.ToArray();
        }

        // Builds "End(OK) -> abyFile_Len = N." on success or "End(Error)..." on failure; the log
        // level follows bOpr in the same way.
        strMessage = "End(" + (bOpr ? "OK) -> abyFile_Len = " + (abyRet == null ? "NULL." : 
        abyRet.Length.ToString() + ".") : "Error)...");
        CI3CFL_Ifc.Utils.DebugViewer.DebugView.Write(bOpr ? CI3CFL_Ifc.Utils.DebugViewer
            .DebugView.MsgTypes.Info : CI3CFL_Ifc.Utils.DebugViewer
            .DebugView.MsgTypes.Warning, CI3CFL_Ifc.Utils.DebugViewer
            .DebugView.MsgSubTypes.None, "sclsCI3CFL_Ifc", strMthdName, strMessage);
        return abyRet;
        }
        catch (Exception ex)
        {
        String strMthdName = "abyReadAllBytesFromFile";
        String strMessage = "Fatal Error..." + ex.Message;
        CI3CFL_Ifc.Utils.DebugViewer.DebugView.Write(CI3CFL_Ifc.Utils.DebugViewer
            .DebugView.MsgTypes.Error, CI3CFL_Ifc.Utils.DebugViewer
            .DebugView.MsgSubTypes.None, "sclsCI3CFL_Ifc", strMthdName, strMessage);
        // Unexpected failures return an empty array rather than null, the same as the expected
        // failure paths.
        return new byte[] { };
        }
    } //End of abyReadAllBytesFromFile

    
    /// <summary>
    /// Opens the input file named by INFile_strFullName and returns a result code. Steps run in
    /// order, and each runs only while the code is below 2000, so once a code of 2000 or more is
    /// set, the later checks and the open are skipped. A file already found open gives
    /// WRN_INFile_AlreadyOpen and an open stream is closed first before the new reader is created.
    /// </summary>
    public static CI3CFLIFC_ResultType INFile_eOpen()
    {
        try
        {
        String strMthdName = "INFile_eOpen";
        String strMessage = "Start(File=\"" + m_INFile_strFullName + "\").";
        CI3CFL_Ifc.Utils.DebugViewer.DebugView.Write(CI3CFL_Ifc.Utils.DebugViewer
            .DebugView.MsgTypes.InfoEx, CI3CFL_Ifc.Utils.DebugViewer
            .DebugView.MsgSubTypes.None, "sclsCI3CFL_Ifc", strMthdName, strMessage);

        CI3CFLIFC_ResultType eRet = CI3CFLIFC_ResultType.OK;

        bool bOpr = false, bIsFileOpen = false, bIsStreamOpen = false;
        // Passing false means "open if either the flag or the stream says so", so even a half-open
        // state is seen as already open here.
        bOpr = INFile_bIsOpen(false, ref bIsFileOpen, ref bIsStreamOpen);
        strMessage = "File is ";
        strMessage += (bOpr ? "\"Open\" - " : "\"Close\"...");
        strMessage += "File-Flag is ";
        strMessage += (bIsFileOpen ? "Open, " : "Close, ");
        strMessage += "File-Stream is ";
        strMessage += (bIsStreamOpen ? "Open." : "Close.");
        // Logged as a warning when the flag and the stream disagree, e.g. flag set but reader
        // null.
        CI3CFL_Ifc.Utils.DebugViewer.DebugView.Write((bIsFileOpen == bIsStreamOpen) ? CI3CFL_Ifc.Utils.DebugViewer
            .DebugView.MsgTypes.InfoEx : CI3CFL_Ifc.Utils.DebugViewer
            .DebugView.MsgTypes.Warning, CI3CFL_Ifc.Utils.DebugViewer
            .DebugView.MsgSubTypes.None, "sclsCI3CFL_Ifc", strMthdName, strMessage);
        if (bOpr)
        {
            eRet = CI3CFLIFC_ResultType.WRN_INFile_AlreadyOpen;
            strMessage = "INFile Re-Open (\"" + m_INFile_strFullName + "\")...";
            CI3CFL_Ifc.Utils.DebugViewer.DebugView.Write(CI3CFL_Ifc.Utils.DebugViewer
                .DebugView.MsgTypes.Warning, CI3CFL_Ifc.Utils.DebugViewer
                .DebugView.MsgSubTypes.None, "sclsCI3CFL_Ifc", strMthdName, strMessage);
            // Only an existing stream is closed; when just the flag was set, nothing is closed and
            // the open goes on.
            if (bIsStreamOpen)
            {
                strMessage = "INFile Close (Pre Re-Openning)...";
                CI3CFL_Ifc.Utils.DebugViewer.DebugView.Write(CI3CFL_Ifc.Utils.DebugViewer
                    .DebugView.MsgTypes.Warning, CI3CFL_Ifc.Utils.DebugViewer
                    .DebugView.MsgSubTypes.None, "sclsCI3CFL_Ifc", strMthdName, strMessage);

                INFile_eClose();
            }
        }
        // An empty or whitespace file name is reported as ERR_INFile_NameMismatch.
        if ((int)eRet < 2000 && String.IsNullOrWhiteSpace(m_INFile_strFullName))
        {
            eRet = CI3CFLIFC_ResultType.ERR_INFile_NameMismatch;
            strMessage = "File-Name Mismatch...\"" + m_INFile_strFullName + "\"...";
            CI3CFL_Ifc.Utils.DebugViewer.DebugView.Write(CI3CFL_Ifc.Utils.DebugViewer
                .DebugView.MsgTypes.Warning, CI3CFL_Ifc.Utils.DebugViewer
                .DebugView.MsgSubTypes.None, "sclsCI3CFL_Ifc", strMthdName, strMessage);
        }
        // Existence is checked before opening, so a missing file gives ERR_INFile_NotExist instead
        // of an exception from the StreamReader constructor.
        if ((int)eRet < 2000 && !File.Exists(m_INFile_strFullName))
        {
            eRet = CI3CFLIFC_ResultType.ERR_INFile_NotExist;
            strMessage = "File Not-Exist...\"" + m_INFile_strFullName + "\"...";
            CI3CFL_Ifc.Utils.DebugViewer.DebugView.Write(CI3CFL_Ifc.Utils.DebugViewer
                .DebugView.MsgTypes.Warning, CI3CFL_Ifc.Utils.DebugViewer
                .DebugView.MsgSubTypes.None, "sclsCI3CFL_Ifc", strMthdName, strMessage);
        }
        if ((int)eRet < 2000)
        {
            try
            {
            // The StreamReader(path) constructor opens the file for reading with UTF-8 by default
            // and detects a byte order mark if present.
            lock (m_lockGenAccess)
            {
                m_CI3CFL_INFile_eReader = new StreamReader(m_INFile_strFullName); 
            }
            bOpr = true;
            }
            catch (Exception ex)
            {
            eRet = CI3CFLIFC_ResultType.ERR_INFile_OpenFailure;
            bOpr = false;
            strMessage = "File-Openning Failure..." + ex.Message;
            CI3CFL_Ifc.Utils.DebugViewer.DebugView.Write(CI3CFL_Ifc.Utils.DebugViewer
                .DebugView.MsgTypes.Warning, CI3CFL_Ifc.Utils.DebugViewer
                .DebugView.MsgSubTypes.None, "sclsCI3CFL_Ifc", strMthdName, strMessage);
            }
        }
        // Records bOpr as the open flag: true after the StreamReader was created, false after the
        // open attempt failed.
        lock (m_lockGenAccess) { m_CI3CFL_INFile_bIsOpen = bOpr; }

        strMessage = "End(" + eRet.ToString();
        strMessage += (int)eRet < 2000 ? ") - " : ")...";
        strMessage += "File is ";
        strMessage += bOpr ? "Open." : "Close...";
        // Codes below 1000 are logged as Info, others as Warning; the closing ") - " versus ")..."
        // text uses the 2000 boundary instead.
        CI3CFL_Ifc.Utils.DebugViewer.DebugView.Write((int)eRet < 1000 ? CI3CFL_Ifc.Utils.DebugViewer
            .DebugView.MsgTypes.Info : CI3CFL_Ifc.Utils.DebugViewer
            .DebugView.MsgTypes.Warning, CI3CFL_Ifc.Utils.DebugViewer
            .DebugView.MsgSubTypes.None, "sclsCI3CFL_Ifc", strMthdName, strMessage);
        return eRet;
        }
        catch (Exception ex)
        {
        String strMthdName = "INFile_eOpen";
        String strMessage = "Fatal Error..." + ex.Message;
        CI3CFL_Ifc.Utils.DebugViewer.DebugView.Write(CI3CFL_Ifc.Utils.DebugViewer
            .DebugView.MsgTypes.Error, CI3CFL_Ifc.Utils.DebugViewer
            .DebugView.MsgSubTypes.None, "sclsCI3CFL_Ifc", strMthdName, strMessage);
        // On an unexpected failure the file is marked closed and ERR_General is returned.
        m_CI3CFL_INFile_bIsOpen = false;
        return CI3CFLIFC_ResultType.ERR_General;
        }
    } //End of INFile_eOpen

    
    /// <summary>
    /// Reports whether the input file is open from two sources, the flag and the reader, and passes
    /// both back through the ref arguments. With bMustAll true both must be open (AND); with false
    /// either is enough (OR). For example, flag true and reader null gives false for AND and true
    /// for OR.
    /// </summary>
    public static bool INFile_bIsOpen(bool bMustAll, ref bool bIsOpen_Flag, ref bool bIsOpen_Stream)
    {
        try
        {
        String strMthdName = "INFile_bIsOpen";
        String strMessage = "Start(File=\"" + m_INFile_strFullName + "\") - ";
        strMessage += bMustAll ? "ALL(AND-Opr)." : "Any(OR-Opr).";
        CI3CFL_Ifc.Utils.DebugViewer.DebugView.Write(CI3CFL_Ifc.Utils.DebugViewer
            .DebugView.MsgTypes.InfoEx, CI3CFL_Ifc.Utils.DebugViewer
            .DebugView.MsgSubTypes.None, "sclsCI3CFL_Ifc", strMthdName, strMessage);

        bool bRet = true;
        // The ref outputs are set to false first, so they have defined values on every return
        // path.
        bIsOpen_Flag = false; bIsOpen_Stream = false;
        bool bMyIsOpen_Flag = false, bMyIsOpen_Stream = false;
        lock (m_lockGenAccess)
        {
        bMyIsOpen_Flag = m_CI3CFL_INFile_bIsOpen;
        // A null reader, or a reader whose BaseStream is null, counts as closed.
        bMyIsOpen_Stream = !(m_CI3CFL_INFile_eReader == null || m_CI3CFL_INFile_eReader.BaseStream == null);
        }
        strMessage = "File is Marked ";
        strMessage += (bMyIsOpen_Flag ? "\"Open\", " : "\"Closed\"...");
        strMessage += "File-Stream is ";
        strMessage += (bMyIsOpen_Stream ? "ON." : "OFF...");
        // The warning level marks a disagreement between flag and stream, the same state
        // INFile_eOpen reports.
        CI3CFL_Ifc.Utils.DebugViewer.DebugView.Write((bMyIsOpen_Flag == bMyIsOpen_Stream) ? CI3CFL_Ifc.Utils.DebugViewer
            .DebugView.MsgTypes.InfoEx : CI3CFL_Ifc.Utils.DebugViewer
            .DebugView.MsgTypes.Warning, CI3CFL_Ifc.Utils.DebugViewer
            .DebugView.MsgSubTypes.None, "sclsCI3CFL_Ifc", strMthdName, strMessage);
        // Outputs are copied from the values taken under the lock, so both come from the same
        // moment.
        bIsOpen_Flag = bMyIsOpen_Flag; bIsOpen_Stream = bMyIsOpen_Stream;
        bRet = bMustAll ? bMyIsOpen_Flag && bMyIsOpen_Stream : bMyIsOpen_Flag ||  bMyIsOpen_Stream;

        strMessage = "End(";
        strMessage += bRet ? "Open)." : "Close)...";
        CI3CFL_Ifc.Utils.DebugViewer.DebugView.Write((bMyIsOpen_Flag == bMyIsOpen_Stream) ? CI3CFL_Ifc.Utils.DebugViewer
            .DebugView.MsgTypes.Info : CI3CFL_Ifc.Utils.DebugViewer
            .DebugView.MsgTypes.Warning, CI3CFL_Ifc.Utils.DebugViewer
            .DebugView.MsgSubTypes.None, "sclsCI3CFL_Ifc", strMthdName, strMessage);

        return bRet;
        }
        catch (Exception ex)
        {
        String strMthdName = "INFile_bIsOpen";
        String strMessage = "Fatal Error..." + ex.Message;
        CI3CFL_Ifc.Utils.DebugViewer.DebugView.Write(CI3CFL_Ifc.Utils.DebugViewer
            .DebugView.MsgTypes.Error, CI3CFL_Ifc.Utils.DebugViewer
            .DebugView.MsgSubTypes.None, "sclsCI3CFL_Ifc", strMthdName, strMessage);
        // On failure both outputs and the result report closed.
        bIsOpen_Flag = false; bIsOpen_Stream = false;
        return false;
        }
    } //End of INFile_bIsOpen

    
    /// <summary>
    /// Same check as the overload above, for callers that only need the combined result; the flag
    /// and stream values are kept in locals for logging and then discarded.
    /// </summary>
    public static bool INFile_bIsOpen(bool bMustAll)
    { //Wrapper Bool-Function
        try
        {
        String strMthdName = "INFile_bIsOpen(Short)";
        String strMessage = "Start(File=\"" + m_INFile_strFullName + "\") - ";
        strMessage += bMustAll ? "ALL(AND-Opr)." : "Any(OR-Opr).";
        CI3CFL_Ifc.Utils.DebugViewer.DebugView.Write(CI3CFL_Ifc.Utils.DebugViewer
            .DebugView.MsgTypes.InfoEx, CI3CFL_Ifc.Utils.DebugViewer
            .DebugView.MsgSubTypes.None, "sclsCI3CFL_Ifc", strMthdName, strMessage);

        bool bRet = true;
        bool bMyIsOpen_Flag = false, bMyIsOpen_Stream = false;
        // The AND/OR choice is passed through unchanged.
        bRet = INFile_bIsOpen(bMustAll, ref bMyIsOpen_Flag, ref bMyIsOpen_Stream);
        strMessage = "File is Marked ";
        strMessage += (bMyIsOpen_Flag ? "\"Open\". " : "\"Closed\"...");
        strMessage += "File-Stream is ";
        strMessage += (bMyIsOpen_Stream ? "ON." : "OFF...");
        CI3CFL_Ifc.Utils.DebugViewer.DebugView.Write((bMyIsOpen_Flag == bMyIsOpen_Stream) ? CI3CFL_Ifc.Utils.DebugViewer
            .DebugView.MsgTypes.InfoEx : CI3CFL_Ifc.Utils.DebugViewer
            .DebugView.MsgTypes.Warning, CI3CFL_Ifc.Utils.DebugViewer
            .DebugView.MsgSubTypes.None, "sclsCI3CFL_Ifc", strMthdName, strMessage);

        strMessage = "End(";
        strMessage += bRet ? "Open)." : "Close)...";
        CI3CFL_Ifc.Utils.DebugViewer.DebugView.Write((bMyIsOpen_Flag == bMyIsOpen_Stream) ? CI3CFL_Ifc.Utils.DebugViewer
            .DebugView.MsgTypes.Info : CI3CFL_Ifc.Utils.DebugViewer
            .DebugView.MsgTypes.Warning, CI3CFL_Ifc.Utils.DebugViewer
            .DebugView.MsgSubTypes.None, "sclsCI3CFL_Ifc", strMthdName, strMessage);
        return bRet;
        }
        catch (Exception ex)
        {
        String strMthdName = "INFile_bIsOpen(Short)";
        String strMessage = "Fatal Error..." + ex.Message;
        CI3CFL_Ifc.Utils.DebugViewer.DebugView.Write(CI3CFL_Ifc.Utils.DebugViewer
            .DebugView.MsgTypes.Error, CI3CFL_Ifc.Utils.DebugViewer
            .DebugView.MsgSubTypes.None, "sclsCI3CFL_Ifc", strMthdName, strMessage);
        // Any exception reports the file as closed.
        return false;
        }
    } //End of INFile_bIsOpen (Short)
#endregion //INFile_StaticPublicMethods

#region INFile_StaticPublicProperties
    /// The present version of this library.
    public static System.Version eDLLVersion { get { return m_eDLLVersion; } }
    /// <summary>
    /// Starts as new Version(), i.e. 0.0, until SetModuleVersion stores the assembly version.
    /// </summary>
    private static System.Version m_eDLLVersion = new Version();
    /// The full name of the input file.
    public static string INFile_strFullName { 
        // Get and set both take the shared lock, so a new name is never seen half-assigned by
        // INFile_eOpen or the logging code.
        get { lock(m_lockGenAccess){ return m_INFile_strFullName; } } 
        set { lock(m_lockGenAccess){ m_INFile_strFullName = value; } } 
    }
    /// <summary>
    /// Relative path, resolved against the process's current working directory when the file is
    /// opened.
    /// </summary>
    private static string m_INFile_strFullName = ".\\CI3CFL_INFile_01.txt";
    /// See this property end-part is used for getting the last captured unique input file fields 
    public static CI3CFL_ReadProps sLastReadProps { get { lock (m_lockGenAccess) { return m_sLastReadProps; } } }
    /// <summary>
    /// Initial reset value; ClearProps_LastRead and ClearProps_All put the same value back.
    /// </summary>
    private static CI3CFL_ReadProps m_sLastReadProps = new CI3CFL_ReadProps(0);
#endregion //INFile_StaticPublicProperties

    } //End of Class (CI3CFL_Ifc)
} //End of namespace (CI3CFL_Ifc)
