/*
 * Mizrachi SFTP session manager that only sets its own version file name and opens sessions
 * through the base class unchanged.
 */
namespace ZalleRo
{
    public class MizrachiSessionManager : SftpSessionManager
    {
        public MizrachiSessionManager(FtpConfiguration ftpConfiguration, AcceptorAccountData acceptorAccountData, FtpConfiguration.Bank _currentBankAccountSftpConfiguration)
            : base(acceptorAccountData, ftpConfiguration, _currentBankAccountSftpConfiguration)
        {
            m_acceptorAccountData = acceptorAccountData;
            // Each bank's manager sets its own version file name.
            m_versionFileName = "mizrachi_ci3gs_version.txt";
        }

        public override WinSCP.Session openNewSession()
        {
            return base.openNewSession();
        }
    }
}
