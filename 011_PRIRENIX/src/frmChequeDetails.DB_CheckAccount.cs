/*
 * Wraps two SOAP service calls and reduces each reply to an ErrorDescription. The constructor
 * stores subscription, login, registration and bank account data, which both calls send.
 * sendCheckRequest checks the account or company and may set NeedSendScan; sendCheckScan uploads a
 * scanned check image with its serial number and amount. Neither method lets an exception escape:
 * it is logged to DebugView and turned into a description.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using CI3CFL_Ifc.Utils.DebugViewer;
using PRIRENIX.DBServiceReference;
using Newtonsoft.Json.Converters;

namespace PRIRENIX
{
    class DB_CheckAccount
    {
        private int m_subscriptionCode = 0;
        private int m_permissionCode = 0;
        private string m_userName = "";
        private string m_password = "";
        public string RegistrationNumber { get; set; }
        private int m_bankCode = 0;
        private int m_branchCode = 0;
        private long m_accountNumber = 0;

        /// <summary>
        /// Result type shared by both calls, where the meaning of ErrorCode depends on the method.
        /// RejectFactorDescription reads "not initialized" until some path overwrites it.
        /// </summary>
        public class ErrorDescription
        {
            public string CompanyName { get; set; }
            public string CompanyUrl { get; set; }
            public List<string> RejectFactorsArray { get; set; }
            public string RejectFactorDescription { get; set; }
            public int ErrorCode { get; set; }
            public bool NeedSendScan { get; set; }
            public bool CompanyIdMissing { get; set; }

            public ErrorDescription()
            {
                ErrorCode = 0;
                RejectFactorDescription = "not initialized";
            }
        }

        public DB_CheckAccount(int SubsCode, int PrmtCode, string UserName,
            string PassWord, string RegisNumber, int BankCode, int BranchCode, long AccountNumber)
        {
            m_subscriptionCode = SubsCode;
            m_permissionCode = PrmtCode;
            m_userName = UserName;
            m_password = PassWord;
            RegistrationNumber = RegisNumber;
            m_bankCode = BankCode;
            m_branchCode = BranchCode;
            m_accountNumber = AccountNumber;
        }

        public ErrorDescription sendCheckRequest()
        {
            var returnedDescription = new ErrorDescription();
            try
            {

                // ServicePointManager is process-wide, so this TLS 1.2 setting affects every later
                // ServicePoint-based connection in the process, not only this client.
                System.Net.ServicePointManager.SecurityProtocol =
                    System.Net.SecurityProtocolType.Tls12;

                var service = new ZENMETROProductsWSSoapClient("ZENMETROProductsWSSoap");

                // This object is never read, because the out argument of the service call replaces
                // it.
                InterOpServiceStatus interOpStatus = new RequestMonitorCompany();
                CheckAccountOrCompanyByScannedCheckResponse resultCheckAccountOrCompany =
                    service.WMCheckAccountOrCompanyByScannedCheck(
                        m_subscriptionCode, m_permissionCode, m_userName, m_password,
                        RegistrationNumber, m_bankCode, m_branchCode,
                        m_accountNumber, out interOpStatus);
                // The reply body is read only when StatusOk is 1; any other status is copied into
                // ErrorCode along with its message.
                if (interOpStatus.StatusOk == 1)
                {
                    if (resultCheckAccountOrCompany == null)
                    {
                        returnedDescription.ErrorCode = 2;
                        returnedDescription.RejectFactorDescription = "Got null response from server";
                        return returnedDescription;
                    }
                    // The service's own result code becomes ErrorCode, and the reject factors are
                    // reduced to their description strings. An exception during these reads lands
                    // in the catch with code 666.
                    returnedDescription.ErrorCode = resultCheckAccountOrCompany.CheckAccountOrCompanyResult.CheckAccountOrCompanyResultCode;
                    returnedDescription.CompanyName = resultCheckAccountOrCompany.CompanyName;
                    returnedDescription.CompanyUrl = resultCheckAccountOrCompany.CompanyURL;
                    returnedDescription.RejectFactorsArray = resultCheckAccountOrCompany.RejectFactorsArray.Select(l => l.RejectFactorDescription).ToList();
                    returnedDescription.NeedSendScan = resultCheckAccountOrCompany.NeedScannedCheck != 0;
                }
                else
                {
                    // The flag is set only for status 120, so that status can be recognised
                    // without comparing ErrorCode.
                    returnedDescription.CompanyIdMissing = interOpStatus.StatusOk==120; // mispar lo nachon
                    returnedDescription.ErrorCode = interOpStatus.StatusOk;
                    returnedDescription.RejectFactorDescription = interOpStatus.StatusMessage;
                }
            }
            catch (Exception exc)
            {
                var s = $"Fatal error: {exc}";
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "DB_CheckAccount", "sendCheckRequest", s);
                returnedDescription.RejectFactorDescription = "לא ניתן לבצע את הבדיקה כעת";
                returnedDescription.NeedSendScan = false;
                // 666 marks an exception raised on this side of the call, as distinct from codes
                // reported by the service.
                returnedDescription.ErrorCode = 666;
            }
            return returnedDescription;
        }

        public ErrorDescription sendCheckScan(int SerialCheckNumber, decimal CheckAmount, string strImgPath)
        {
            var returnedDescription = new ErrorDescription();
            try
            {
                System.Net.ServicePointManager.SecurityProtocol =
                    System.Net.SecurityProtocolType.Tls12;

                var service = new ZENMETROProductsWSSoapClient("ZENMETROProductsWSSoap");

                InterOpServiceStatus interOpStatus = new RequestMonitorCompany();

                byte[] imageInByteArr;
                // The file is re-encoded as JPEG whatever its format. Both using blocks dispose
                // the image and stream, releasing the handle Image.FromFile holds, before the
                // bytes become Base64.
                using (var theImg = Image.FromFile(strImgPath))
                using (var ms = new System.IO.MemoryStream())
                {
                    theImg.Save(ms, ImageFormat.Jpeg);
                    imageInByteArr = ms.ToArray();
                }

                var convertedImageFile = Convert.ToBase64String(imageInByteArr);

                // The empty strings, zero and two booleans are fixed for every call; only the
                // account data, check number, amount and image vary.
                bool resultAnswer = service.WMInsertScanCheck(m_subscriptionCode, m_permissionCode,
                  m_userName, m_password, RegistrationNumber, "", "", "", 0, "",
                  m_bankCode, m_branchCode, m_accountNumber,
                  SerialCheckNumber, CheckAmount, convertedImageFile, false, true, out interOpStatus);
                // Either a true return or status 1 counts as accepted, giving ErrorCode 1;
                // anything else gives 0.
                if (resultAnswer || interOpStatus.StatusOk == 1)
                {
                    returnedDescription.ErrorCode = 1;
                }
                else
                {
                    returnedDescription.ErrorCode = 0;
                }
            }

            catch (Exception exc)
            {
                // After an exception, ErrorCode keeps its default 0, the same value as a refused
                // upload, and the description stays "not initialized".
                var s = $"Fatal error: {exc}";
                DebugView.Write(DebugView.MsgTypes.Error, DebugView.MsgSubTypes.None, "DB_CheckAccount", "sendCheckScan", s);
            }
            return returnedDescription;
        }
    }

}
