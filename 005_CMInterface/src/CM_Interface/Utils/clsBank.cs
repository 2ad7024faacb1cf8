namespace CM_Interface.Utils
{
    /// <summary>
    /// The bank (branch) the CM is configured for, held by clsConfig.oBank. The configuration keeps
    /// no bank details yet.
    /// </summary>
    public class clsBank
    {
    }
}
