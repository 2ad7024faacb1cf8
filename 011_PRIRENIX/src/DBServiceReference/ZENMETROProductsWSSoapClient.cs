using System.Runtime.Serialization;
using System.ServiceModel;

namespace PRIRENIX.DBServiceReference
{
    // The business-credit (D&B) SOAP service as DB_CheckAccount calls it: the two operations it makes, with the
    // parameters it passes and the answers it reads. ZENMETROProductsWSSoap.cs, which declares the service's other
    // operations in message form (their message types are missing), stays out of the build (README).
    [ServiceContract(Namespace = "http://www.garnora.co.il", ConfigurationName = "DBServiceReference.ZENMETROProductsWSSoap")]
    public interface ZENMETROProductsWSSoap
    {
        [OperationContract(Action = "http://www.garnora.co.il/WMCheckAccountOrCompanyByScannedCheck", ReplyAction = "*")]
        CheckAccountOrCompanyByScannedCheckResponse WMCheckAccountOrCompanyByScannedCheck(int SubsCode, int PrmtCode, string UserName, string PassWord,
            string RegisNumber, int BankCode, int BranchCode, long AccountNumber, out InterOpServiceStatus interOpStatus);

        // The caller sends the five Reserved values and the two Options always as "", 0 and false, true.
        [OperationContract(Action = "http://www.garnora.co.il/WMInsertScanCheck", ReplyAction = "*")]
        bool WMInsertScanCheck(int SubsCode, int PrmtCode, string UserName, string PassWord, string RegisNumber,
            string Reserved1, string Reserved2, string Reserved3, int Reserved4, string Reserved5,
            int BankCode, int BranchCode, long AccountNumber, int SerialCheckNumber, decimal CheckAmount, string CheckImage,
            bool Option1, bool Option2, out InterOpServiceStatus interOpStatus);
    }

    /// <summary>The service's client over the endpoint of that name in the program's config file. DB_CheckAccount makes one
    /// for each call and never closes it: each call closes it, so that it holds no connection to the service.</summary>
    public class ZENMETROProductsWSSoapClient : ClientBase<ZENMETROProductsWSSoap>, ZENMETROProductsWSSoap
    {
        public ZENMETROProductsWSSoapClient(string endpointConfigurationName) : base(endpointConfigurationName) { }

        public CheckAccountOrCompanyByScannedCheckResponse WMCheckAccountOrCompanyByScannedCheck(int SubsCode, int PrmtCode, string UserName, string PassWord,
            string RegisNumber, int BankCode, int BranchCode, long AccountNumber, out InterOpServiceStatus interOpStatus)
        {
            try { return Channel.WMCheckAccountOrCompanyByScannedCheck(SubsCode, PrmtCode, UserName, PassWord, RegisNumber, BankCode, BranchCode, AccountNumber, out interOpStatus); }
            finally { Abort(); }
        }

        public bool WMInsertScanCheck(int SubsCode, int PrmtCode, string UserName, string PassWord, string RegisNumber,
            string Reserved1, string Reserved2, string Reserved3, int Reserved4, string Reserved5,
            int BankCode, int BranchCode, long AccountNumber, int SerialCheckNumber, decimal CheckAmount, string CheckImage,
            bool Option1, bool Option2, out InterOpServiceStatus interOpStatus)
        {
            try
            {
                return Channel.WMInsertScanCheck(SubsCode, PrmtCode, UserName, PassWord, RegisNumber, Reserved1, Reserved2, Reserved3, Reserved4, Reserved5,
                                                 BankCode, BranchCode, AccountNumber, SerialCheckNumber, CheckAmount, CheckImage, Option1, Option2, out interOpStatus);
            }
            finally { Abort(); }
        }
    }

    /// <summary>How the call went: StatusOk 1 when it ran, else the service's code and message.</summary>
    [DataContract(Namespace = "http://www.garnora.co.il")]
    public class InterOpServiceStatus
    {
        [DataMember] public string StatusMessage { get; set; }
        [DataMember] public int StatusOk { get; set; }
    }

    [DataContract(Namespace = "http://www.garnora.co.il")]
    public class RequestMonitorCompany : InterOpServiceStatus { }

    /// <summary>The check of an account or its company: the result code (1 passes, 0 rejected) and the company's details.</summary>
    [DataContract(Namespace = "http://www.garnora.co.il")]
    public class CheckAccountOrCompanyByScannedCheckResponse
    {
        [DataMember] public CheckAccountOrCompanyResult CheckAccountOrCompanyResult { get; set; }
        [DataMember] public string CompanyName { get; set; }
        [DataMember] public string CompanyURL { get; set; }
        [DataMember] public int NeedScannedCheck { get; set; }
        [DataMember] public RejectFactor[] RejectFactorsArray { get; set; }
    }

    [DataContract(Namespace = "http://www.garnora.co.il")]
    public class CheckAccountOrCompanyResult
    {
        [DataMember] public int CheckAccountOrCompanyResultCode { get; set; }
    }

    [DataContract(Namespace = "http://www.garnora.co.il")]
    public class RejectFactor
    {
        [DataMember] public string RejectFactorDescription { get; set; }
    }
}
