using System;
using System.Windows.Forms;

using static CI3FX_Ifc.sclsCI3FX_Ifc;

namespace PRIRENIX
{
    /// <summary>
    /// The tray menu's deposit and archive items, each a command to the deposit engine (CI3FX.dll) through 012
    /// (CI3FXIFC_bActivateCmd: a-sync, its end comes back as EVH_ASyncCmdCompleted), and the tray's Eject.
    /// </summary>
    public partial class frmMain : Form
    {
        /// <summary>
        /// The tray's Eject (and the escape request, WndProc) does what the window's Eject button does.
        /// </summary>
        private void tsmEject_Click(object sender, EventArgs e)
        {
            btnEject_Click(sender, e);
        }

        /// <summary>
        /// Scan archive: CI3FX's archive screen.
        /// </summary>
        private void tsmArchiveOpen_Click(object sender, EventArgs e)
        {
            CI3FXIFC_bActivateCmd(CI3FX_Methode.StartArchive_ASync, false, false);
        }

        /// <summary>
        /// Deposit archive: CI3FX's archive screen, on the config's deposit ArchivePath.
        /// </summary>
        private void tsmArchiveDepositOpen_Click(object sender, EventArgs e)
        {
            CI3FXIFC_bActivateCmd(CI3FX_Methode.StartArchive_ASync, false, false);
        }

        /// <summary>
        /// Create deposit file: CI3FX's deposit screen on the config's input file.
        /// </summary>
        private void tsmCreateDepositFile_Click(object sender, EventArgs e)
        {
            CI3FXIFC_bActivateCmd(CI3FX_Methode.StartDeposit_ASync, false, false);
        }

        /// <summary>
        /// Cheque intake (stand-alone): CI3FX's deposit screen with the accounts only; the clerk types the cheques.
        /// </summary>
        private void tsmChqDeposit_StandAlone_Click(object sender, EventArgs e)
        {
            CI3FXIFC_bActivateCmd(CI3FX_Methode.StartDeposit_ASync, false, true);
        }
    }
}
