namespace ZalleRo
{
    /// <summary>
    /// Tells that the bank's SFTP server did not answer in time, with the bank's support phone.
    /// </summary>
    public class TimeOutErrorDlg : LongErrorMsgDlg
    {
        public TimeOutErrorDlg(int bankNumber, string site)
            : base("תם הזמן להתחברות", string.Format("לא התקבלה תשובה משרת הבנק {0} בזמן. יש לנסות שוב מאוחר יותר, ובמידה והתקלה חוזרת לפנות למוקד התמיכה של הבנק בטלפון {1}",
                site, SftpPasswordInputDialog.getPhoneForBank(bankNumber)))
        {
        }
    }
}
