/*
 * Enumerations for print head insertion, connection stage and device model, each with an Unknown
 * member.
 */
namespace PRIRENIX.VX.OprS
{    
    public enum PrinterHeadInsertedTypes
    {
        Unknown = -1,
        NotInserted = 0,
        Inserted = 1
    }
    /// <summary>
    /// Byte-backed, with Unknown as zero, so an unset value reads as Unknown; later members count
    /// up from one.
    /// </summary>
    public enum SM_ConnectionTypes : byte
    {
        Unknown = 0,
        Disconnecting,
        Disconnected,
        Connecting,
        Connected
    }

    public enum DeviceTypes
    {
        Unknown = -1,
        MVX = 0,
        VX = 1,
        VN = 2,
        VS = 3,
        IDeal = 4
    }
}
