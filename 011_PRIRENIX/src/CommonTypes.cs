/*
 * Shared enums and delegate signatures: document handling modes, keyboard command timing, license
 * check and load levels, tray icon states, and two callback shapes.
 */
namespace PRIRENIX
{
    public enum DocHandlingModeTypes
    {
        Regular = 0,
        Stamp_IEC = 1,
        Stamp_GS = 2,
        FillCheque = 3,
    }

    public delegate void FrmAboutEv_ConfigReload(object sender, FrmAboutEventArgs e);

    internal enum KbdCmdTiming
    {
        KeyDown = 0,
        KeyPress = 1,
        KeyUp = 2,
    }

    public enum LicenseDocCheckEnTypes
    {
        Disabled = 0,
        EnabledLow = 1,
        Enabled = 2,
    }

    internal enum LicenseLoadTypes
    {
        None = 0,
        Weak = 1,
        Force = 2,
    }

    public delegate void SetChangeQrUiDelegate();

    internal enum TrayIconTypes
    {
        /// <summary>
        /// NonActive is -1, so a default-initialized TrayIconTypes value is Active, not NonActive.
        /// </summary>
        NonActive = -1,
        Active = 0,
        Feeding = 1,
        Error = 2,
    }
}
