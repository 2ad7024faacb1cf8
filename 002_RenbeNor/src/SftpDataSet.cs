namespace RenbeNor
{
    /// <summary>
    /// frmSftp's table of the bank SFTP settings: WellaRia's SftpConfigDataSet under the name frmSftp uses.
    /// </summary>
    public class SftpDataSet : WellaRia.SftpConfigDataSet
    {
        public SftpDataSet()
        {
        }

        public SftpDataSet(string inputFileName) : base(inputFileName)
        {
        }
    }
}
