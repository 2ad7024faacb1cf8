/*
 * Declares nested types and static fields of the main form. Four edit wrappers each pair a bEnable
 * flag with one FileConfig record: a keyboard program, an input file, an output file or a single
 * certificate. A further holder keeps the discount and BLL certificates together with readable
 * ToString output, and an enum names the form's combo boxes.
 */
using System;
using System.Windows.Forms;
using DalriNia;
using WellaRia.Utils.DebugViewer;
using System.Xml.Serialization;

namespace WellaRia
{
    /// <summary>  WellaRia main form.
    /// </summary>
    public partial class frmMain : System.Windows.Forms.Form
    {
        public static readonly object m_lockGenAccess = new object();

        private static int MAX_OPTS_SIZE = 4;

        public struct KbdPrgToEdit
        {
            public bool bEnable;
            public FileConfig.KbdPrg sKbdPrg;
            /// <summary>
            /// The int argument is never read. Calling this constructor sets bEnable to false and
            /// builds sKbdPrg through FileConfig.KbdPrg(0), whereas default(KbdPrgToEdit) or new
            /// KbdPrgToEdit() leaves sKbdPrg at its default value. The input-file, output-file and
            /// certificate wrappers follow the same rule.
            /// </summary>
            public KbdPrgToEdit(int x)
            {
                bEnable = false;
                sKbdPrg = new FileConfig.KbdPrg(0);
            }
        }

        public struct INFileToEdit
        {
            public bool bEnable;
            public FileConfig.IOFiles_INFile sINFile;
            public INFileToEdit(int x)
            {
                bEnable = false;
                sINFile = new FileConfig.IOFiles_INFile(0);
            }
        }

        public struct OUTFileToEdit
        {
            public bool bEnable;
            public FileConfig.IOFiles_OUTFile sOUTFile;
            public OUTFileToEdit(int x)
            {
                bEnable = false;
                sOUTFile = new FileConfig.IOFiles_OUTFile(0);
            }
        }

        public struct CertificateSingleToEdit
        {
            public bool bEnable;
            public FileConfig.CertificateSingle sCrtItem;
            public CertificateSingleToEdit(int x)
            {
                bEnable = false;
                sCrtItem = new FileConfig.CertificateSingle(0);
            }
            /// <summary>
            /// For example, an enabled item prints "CrtToEdit ON: " followed by the certificate's
            /// own text. An exception from that text is logged, and its message is returned instead
            /// of thrown.
            /// </summary>
            public override String ToString()
            {
                try
                {
                    return ("CrtToEdit " + (bEnable ? "ON" : "OFF") + ": " + sCrtItem.ToString());
                }
                catch (Exception ex)
                {
                    String strMsg = "Fatal Error (Struct)..." + ex.Message;

                    DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "FileCfg.CertificateSingleToEdit_Discount", "ToString", strMsg);

                    return strMsg;
                }
            }
        }

        public struct CertificatesToEdit
        {
            public CertificateSingleToEdit sDiscount;
            public CertificateSingleToEdit sBLL;
            /// <summary>
            /// Both members go through the int constructor so that their certificate records are
            /// built rather than left at their defaults.
            /// </summary>
            public CertificatesToEdit(int x)
            {
                sDiscount = new CertificateSingleToEdit(0);
                sBLL = new CertificateSingleToEdit(0);
            }

            public override String ToString()
            {
                try
                {
                    // The output has the form (CrtDiscount=CrtToEdit OFF: ...),(CrtBLL=...).
                    return ("(CrtDiscount=" + sDiscount.ToString() + ")," +
                            "(CrtBLL=" + sBLL.ToString() + ")");
                }
                catch (Exception ex)
                {
                    String strMsg = "Fatal Error (Struct)..." + ex.Message;

                    DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "FileCfg.CertificatesToEdit", "ToString", strMsg);

                    return strMsg;
                }
            }
        }

        private static bool m_bSoundsEn = false;

        /// <summary>
        /// Byte-backed and numbered from 0 in declaration order, so inserting a member shifts the
        /// value of every later one.
        /// </summary>
        public enum FormComboboxTypes : byte
        {
            DeviceType,

            MicrFontType,

            DateFieldInitType,

            ScanFileType_Fimg,
            ScanFileType_Fimg2,
            ScanFileType_Rimg,
            ScanFileType_Rimg2,

            ScanResolution_Fimg,
            ScanResolution_Fimg2,
            ScanResolution_Rimg,
            ScanResolution_Rimg2,

            ArchiveFileNameType,
            ArchiveSubDirType,
            ArchiveExFileNameType,
            ArchiveExSubDirType,

            PrgWindow,
            PrgDocEndPos,
            PrgPrintEn,
            PrgDocCheckEn,

            INFile_FileType,
            INFile_ParsingMode,
            INFile_ParsingDir,
            INFile_HeaderSize,
            INFile_DateFormat,

        };
    }
}
