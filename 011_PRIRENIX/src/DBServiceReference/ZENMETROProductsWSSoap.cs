namespace PRIRENIX.DBServiceReference {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://www.garnora.co.il", ConfigurationName="DBServiceReference.ZENMETROProductsWSSoap")]
    public interface ZENMETROProductsWSSoap {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.garnora.co.il/WMGetMyIP", ReplyAction="*")]
        PRIRENIX.DBServiceReference.WMGetMyIPResponse WMGetMyIP(PRIRENIX.DBServiceReference.WMGetMyIPRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.garnora.co.il/WMGetMyIP", ReplyAction="*")]
        System.Threading.Tasks.Task<PRIRENIX.DBServiceReference.WMGetMyIPResponse> WMGetMyIPAsync(PRIRENIX.DBServiceReference.WMGetMyIPRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.garnora.co.il/DNBWMGetOneMonitoredCompanyScore", ReplyAction="*")]
        PRIRENIX.DBServiceReference.DNBWMGetOneMonitoredCompanyScoreResponse DNBWMGetOneMonitoredCompanyScore(PRIRENIX.DBServiceReference.DNBWMGetOneMonitoredCompanyScoreRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="http://www.garnora.co.il/DNBWMGetOneMonitoredCompanyScore", ReplyAction="*")]
        System.Threading.Tasks.Task<PRIRENIX.DBServiceReference.DNBWMGetOneMonitoredCompanyScoreResponse> DNBWMGetOneMonitoredCompanyScoreAsync(PRIRENIX.DBServiceReference.DNBWMGetOneMonitoredCompanyScoreRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.garnora.co.il/DNBWMGetOrderedPartsFileURL", ReplyAction="*")]
        PRIRENIX.DBServiceReference.DNBWMGetOrderedPartsFileURLResponse DNBWMGetOrderedPartsFileURL(PRIRENIX.DBServiceReference.DNBWMGetOrderedPartsFileURLRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="http://www.garnora.co.il/DNBWMGetOrderedPartsFileURL", ReplyAction="*")]
        System.Threading.Tasks.Task<PRIRENIX.DBServiceReference.DNBWMGetOrderedPartsFileURLResponse> DNBWMGetOrderedPartsFileURLAsync(PRIRENIX.DBServiceReference.DNBWMGetOrderedPartsFileURLRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.garnora.co.il/DNBWMGetCompanyScoreByString", ReplyAction="*")]
        PRIRENIX.DBServiceReference.DNBWMGetCompanyScoreByStringResponse DNBWMGetCompanyScoreByString(PRIRENIX.DBServiceReference.DNBWMGetCompanyScoreByStringRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="http://www.garnora.co.il/DNBWMGetCompanyScoreByString", ReplyAction="*")]
        System.Threading.Tasks.Task<PRIRENIX.DBServiceReference.DNBWMGetCompanyScoreByStringResponse> DNBWMGetCompanyScoreByStringAsync(PRIRENIX.DBServiceReference.DNBWMGetCompanyScoreByStringRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.garnora.co.il/DNBWMGetCompanyScore", ReplyAction="*")]
        PRIRENIX.DBServiceReference.DNBWMGetCompanyScoreResponse DNBWMGetCompanyScore(PRIRENIX.DBServiceReference.DNBWMGetCompanyScoreRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="http://www.garnora.co.il/DNBWMGetCompanyScore", ReplyAction="*")]
        System.Threading.Tasks.Task<PRIRENIX.DBServiceReference.DNBWMGetCompanyScoreResponse> DNBWMGetCompanyScoreAsync(PRIRENIX.DBServiceReference.DNBWMGetCompanyScoreRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.garnora.co.il/DNBWMGetMonitoredCompaniesScore", ReplyAction="*")]
        PRIRENIX.DBServiceReference.DNBWMGetMonitoredCompaniesScoreResponse DNBWMGetMonitoredCompaniesScore(PRIRENIX.DBServiceReference.DNBWMGetMonitoredCompaniesScoreRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="http://www.garnora.co.il/DNBWMGetMonitoredCompaniesScore", ReplyAction="*")]
        System.Threading.Tasks.Task<PRIRENIX.DBServiceReference.DNBWMGetMonitoredCompaniesScoreResponse> DNBWMGetMonitoredCompaniesScoreAsync(PRIRENIX.DBServiceReference.DNBWMGetMonitoredCompaniesScoreRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.garnora.co.il/DNBWMGetMonitoredCompaniesScoreAndMaxcredit", ReplyAction="*")]
        PRIRENIX.DBServiceReference.DNBWMGetMonitoredCompaniesScoreAndMaxcreditResponse DNBWMGetMonitoredCompaniesScoreAndMaxcredit(PRIRENIX.DBServiceReference.DNBWMGetMonitoredCompaniesScoreAndMaxcreditRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.garnora.co.il/DNBWMGetMonitoredCompaniesScoreAndMaxcredit", ReplyAction="*")]
        System.Threading.Tasks.Task<PRIRENIX.DBServiceReference.DNBWMGetMonitoredCompaniesScoreAndMaxcreditResponse> DNBWMGetMonitoredCompaniesScoreAndMaxcreditAsync(PRIRENIX.DBServiceReference.DNBWMGetMonitoredCompaniesScoreAndMaxcreditRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.garnora.co.il/DNBWMGetMonitoredCompaniesScoreHistory", ReplyAction="*")]
        PRIRENIX.DBServiceReference.DNBWMGetMonitoredCompaniesScoreHistoryResponse DNBWMGetMonitoredCompaniesScoreHistory(PRIRENIX.DBServiceReference.DNBWMGetMonitoredCompaniesScoreHistoryRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="http://www.garnora.co.il/DNBWMGetMonitoredCompaniesScoreHistory", ReplyAction="*")]
        System.Threading.Tasks.Task<PRIRENIX.DBServiceReference.DNBWMGetMonitoredCompaniesScoreHistoryResponse> DNBWMGetMonitoredCompaniesScoreHistoryAsync(PRIRENIX.DBServiceReference.DNBWMGetMonitoredCompaniesScoreHistoryRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.garnora.co.il/DNBWMGetCompanyScoreHistory", ReplyAction="*")]
        PRIRENIX.DBServiceReference.DNBWMGetCompanyScoreHistoryResponse DNBWMGetCompanyScoreHistory(PRIRENIX.DBServiceReference.DNBWMGetCompanyScoreHistoryRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="http://www.garnora.co.il/DNBWMGetCompanyScoreHistory", ReplyAction="*")]
        System.Threading.Tasks.Task<PRIRENIX.DBServiceReference.DNBWMGetCompanyScoreHistoryResponse> DNBWMGetCompanyScoreHistoryAsync(PRIRENIX.DBServiceReference.DNBWMGetCompanyScoreHistoryRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.garnora.co.il/DNBWMGetUserMonitoredCompanies", ReplyAction="*")]
        PRIRENIX.DBServiceReference.DNBWMGetUserMonitoredCompaniesResponse DNBWMGetUserMonitoredCompanies(PRIRENIX.DBServiceReference.DNBWMGetUserMonitoredCompaniesRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="http://www.garnora.co.il/DNBWMGetUserMonitoredCompanies", ReplyAction="*")]
        System.Threading.Tasks.Task<PRIRENIX.DBServiceReference.DNBWMGetUserMonitoredCompaniesResponse> DNBWMGetUserMonitoredCompaniesAsync(PRIRENIX.DBServiceReference.DNBWMGetUserMonitoredCompaniesRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.garnora.co.il/DNBWMGetUserMonitoredCompaniesDetails", ReplyAction="*")]
        PRIRENIX.DBServiceReference.DNBWMGetUserMonitoredCompaniesDetailsResponse DNBWMGetUserMonitoredCompaniesDetails(PRIRENIX.DBServiceReference.DNBWMGetUserMonitoredCompaniesDetailsRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="http://www.garnora.co.il/DNBWMGetUserMonitoredCompaniesDetails", ReplyAction="*")]
        System.Threading.Tasks.Task<PRIRENIX.DBServiceReference.DNBWMGetUserMonitoredCompaniesDetailsResponse> DNBWMGetUserMonitoredCompaniesDetailsAsync(PRIRENIX.DBServiceReference.DNBWMGetUserMonitoredCompaniesDetailsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.garnora.co.il/DNBWMAddMonitoredCompanies", ReplyAction="*")]
        PRIRENIX.DBServiceReference.DNBWMAddMonitoredCompaniesResponse DNBWMAddMonitoredCompanies(PRIRENIX.DBServiceReference.DNBWMAddMonitoredCompaniesRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="http://www.garnora.co.il/DNBWMAddMonitoredCompanies", ReplyAction="*")]
        System.Threading.Tasks.Task<PRIRENIX.DBServiceReference.DNBWMAddMonitoredCompaniesResponse> DNBWMAddMonitoredCompaniesAsync(PRIRENIX.DBServiceReference.DNBWMAddMonitoredCompaniesRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.garnora.co.il/DNBWMGetMonitoredCompaniesAlerts", ReplyAction="*")]
        PRIRENIX.DBServiceReference.DNBWMGetMonitoredCompaniesAlertsResponse DNBWMGetMonitoredCompaniesAlerts(PRIRENIX.DBServiceReference.DNBWMGetMonitoredCompaniesAlertsRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="http://www.garnora.co.il/DNBWMGetMonitoredCompaniesAlerts", ReplyAction="*")]
        System.Threading.Tasks.Task<PRIRENIX.DBServiceReference.DNBWMGetMonitoredCompaniesAlertsResponse> DNBWMGetMonitoredCompaniesAlertsAsync(PRIRENIX.DBServiceReference.DNBWMGetMonitoredCompaniesAlertsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.garnora.co.il/WMCheckLimitedCompAccount", ReplyAction="*")]
        PRIRENIX.DBServiceReference.WMCheckLimitedCompAccountResponse WMCheckLimitedCompAccount(PRIRENIX.DBServiceReference.WMCheckLimitedCompAccountRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="http://www.garnora.co.il/WMCheckLimitedCompAccount", ReplyAction="*")]
        System.Threading.Tasks.Task<PRIRENIX.DBServiceReference.WMCheckLimitedCompAccountResponse> WMCheckLimitedCompAccountAsync(PRIRENIX.DBServiceReference.WMCheckLimitedCompAccountRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.garnora.co.il/WMCheckLimitedCompAccountExt", ReplyAction="*")]
        PRIRENIX.DBServiceReference.WMCheckLimitedCompAccountExtResponse WMCheckLimitedCompAccountExt(PRIRENIX.DBServiceReference.WMCheckLimitedCompAccountExtRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="http://www.garnora.co.il/WMCheckLimitedCompAccountExt", ReplyAction="*")]
        System.Threading.Tasks.Task<PRIRENIX.DBServiceReference.WMCheckLimitedCompAccountExtResponse> WMCheckLimitedCompAccountExtAsync(PRIRENIX.DBServiceReference.WMCheckLimitedCompAccountExtRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.garnora.co.il/WMCheckSeverlyLimitedAccountById", ReplyAction="*")]
        PRIRENIX.DBServiceReference.WMCheckSeverlyLimitedAccountByIdResponse WMCheckSeverlyLimitedAccountById(PRIRENIX.DBServiceReference.WMCheckSeverlyLimitedAccountByIdRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="http://www.garnora.co.il/WMCheckSeverlyLimitedAccountById", ReplyAction="*")]
        System.Threading.Tasks.Task<PRIRENIX.DBServiceReference.WMCheckSeverlyLimitedAccountByIdResponse> WMCheckSeverlyLimitedAccountByIdAsync(PRIRENIX.DBServiceReference.WMCheckSeverlyLimitedAccountByIdRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.garnora.co.il/WMCheckMonitoredCompamy", ReplyAction="*")]
        PRIRENIX.DBServiceReference.WMCheckMonitoredCompamyResponse WMCheckMonitoredCompamy(PRIRENIX.DBServiceReference.WMCheckMonitoredCompamyRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="http://www.garnora.co.il/WMCheckMonitoredCompamy", ReplyAction="*")]
        System.Threading.Tasks.Task<PRIRENIX.DBServiceReference.WMCheckMonitoredCompamyResponse> WMCheckMonitoredCompamyAsync(PRIRENIX.DBServiceReference.WMCheckMonitoredCompamyRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.garnora.co.il/WMCheckCompany", ReplyAction="*")]
        PRIRENIX.DBServiceReference.WMCheckCompanyResponse WMCheckCompany(PRIRENIX.DBServiceReference.WMCheckCompanyRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="http://www.garnora.co.il/WMCheckCompany", ReplyAction="*")]
        System.Threading.Tasks.Task<PRIRENIX.DBServiceReference.WMCheckCompanyResponse> WMCheckCompanyAsync(PRIRENIX.DBServiceReference.WMCheckCompanyRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.garnora.co.il/WMCheckCompanyExtended", ReplyAction="*")]
        PRIRENIX.DBServiceReference.WMCheckCompanyExtendedResponse WMCheckCompanyExtended(PRIRENIX.DBServiceReference.WMCheckCompanyExtendedRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="http://www.garnora.co.il/WMCheckCompanyExtended", ReplyAction="*")]
        System.Threading.Tasks.Task<PRIRENIX.DBServiceReference.WMCheckCompanyExtendedResponse> WMCheckCompanyExtendedAsync(PRIRENIX.DBServiceReference.WMCheckCompanyExtendedRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.garnora.co.il/DNBWMOrderReport", ReplyAction="*")]
        PRIRENIX.DBServiceReference.DNBWMOrderReportResponse DNBWMOrderReport(PRIRENIX.DBServiceReference.DNBWMOrderReportRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="http://www.garnora.co.il/DNBWMOrderReport", ReplyAction="*")]
        System.Threading.Tasks.Task<PRIRENIX.DBServiceReference.DNBWMOrderReportResponse> DNBWMOrderReportAsync(PRIRENIX.DBServiceReference.DNBWMOrderReportRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.garnora.co.il/DNBWMOrderReportToPDF", ReplyAction="*")]
        PRIRENIX.DBServiceReference.DNBWMOrderReportToPDFResponse DNBWMOrderReportToPDF(PRIRENIX.DBServiceReference.DNBWMOrderReportToPDFRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="http://www.garnora.co.il/DNBWMOrderReportToPDF", ReplyAction="*")]
        System.Threading.Tasks.Task<PRIRENIX.DBServiceReference.DNBWMOrderReportToPDFResponse> DNBWMOrderReportToPDFAsync(PRIRENIX.DBServiceReference.DNBWMOrderReportToPDFRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.garnora.co.il/DNBWMOrderReportToMail", ReplyAction="*")]
        PRIRENIX.DBServiceReference.DNBWMOrderReportToMailResponse DNBWMOrderReportToMail(PRIRENIX.DBServiceReference.DNBWMOrderReportToMailRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="http://www.garnora.co.il/DNBWMOrderReportToMail", ReplyAction="*")]
        System.Threading.Tasks.Task<PRIRENIX.DBServiceReference.DNBWMOrderReportToMailResponse> DNBWMOrderReportToMailAsync(PRIRENIX.DBServiceReference.DNBWMOrderReportToMailRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.garnora.co.il/DNBWMCheckReportAvailability", ReplyAction="*")]
        PRIRENIX.DBServiceReference.DNBWMCheckReportAvailabilityResponse DNBWMCheckReportAvailability(PRIRENIX.DBServiceReference.DNBWMCheckReportAvailabilityRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="http://www.garnora.co.il/DNBWMCheckReportAvailability", ReplyAction="*")]
        System.Threading.Tasks.Task<PRIRENIX.DBServiceReference.DNBWMCheckReportAvailabilityResponse> DNBWMCheckReportAvailabilityAsync(PRIRENIX.DBServiceReference.DNBWMCheckReportAvailabilityRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.garnora.co.il/DNBWMAutoAddMonitoredCompany", ReplyAction="*")]
        PRIRENIX.DBServiceReference.DNBWMAutoAddMonitoredCompanyResponse DNBWMAutoAddMonitoredCompany(PRIRENIX.DBServiceReference.DNBWMAutoAddMonitoredCompanyRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="http://www.garnora.co.il/DNBWMAutoAddMonitoredCompany", ReplyAction="*")]
        System.Threading.Tasks.Task<PRIRENIX.DBServiceReference.DNBWMAutoAddMonitoredCompanyResponse> DNBWMAutoAddMonitoredCompanyAsync(PRIRENIX.DBServiceReference.DNBWMAutoAddMonitoredCompanyRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.garnora.co.il/DNBWMAddCompaniesToMonitoredList", ReplyAction="*")]
        PRIRENIX.DBServiceReference.DNBWMAddCompaniesToMonitoredListResponse DNBWMAddCompaniesToMonitoredList(PRIRENIX.DBServiceReference.DNBWMAddCompaniesToMonitoredListRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="http://www.garnora.co.il/DNBWMAddCompaniesToMonitoredList", ReplyAction="*")]
        System.Threading.Tasks.Task<PRIRENIX.DBServiceReference.DNBWMAddCompaniesToMonitoredListResponse> DNBWMAddCompaniesToMonitoredListAsync(PRIRENIX.DBServiceReference.DNBWMAddCompaniesToMonitoredListRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.garnora.co.il/DNBWMCheckIfAutomaticRule4", ReplyAction="*")]
        PRIRENIX.DBServiceReference.DNBWMCheckIfAutomaticRule4Response DNBWMCheckIfAutomaticRule4(PRIRENIX.DBServiceReference.DNBWMCheckIfAutomaticRule4Request request);

        [System.ServiceModel.OperationContractAttribute(Action="http://www.garnora.co.il/DNBWMCheckIfAutomaticRule4", ReplyAction="*")]
        System.Threading.Tasks.Task<PRIRENIX.DBServiceReference.DNBWMCheckIfAutomaticRule4Response> DNBWMCheckIfAutomaticRule4Async(PRIRENIX.DBServiceReference.DNBWMCheckIfAutomaticRule4Request request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.garnora.co.il/DNBWMGetMonitoredCompanySic", ReplyAction="*")]
        PRIRENIX.DBServiceReference.DNBWMGetMonitoredCompanySicResponse DNBWMGetMonitoredCompanySic(PRIRENIX.DBServiceReference.DNBWMGetMonitoredCompanySicRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="http://www.garnora.co.il/DNBWMGetMonitoredCompanySic", ReplyAction="*")]
        System.Threading.Tasks.Task<PRIRENIX.DBServiceReference.DNBWMGetMonitoredCompanySicResponse> DNBWMGetMonitoredCompanySicAsync(PRIRENIX.DBServiceReference.DNBWMGetMonitoredCompanySicRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.garnora.co.il/DNBWMGetCompanySic", ReplyAction="*")]
        PRIRENIX.DBServiceReference.DNBWMGetCompanySicResponse DNBWMGetCompanySic(PRIRENIX.DBServiceReference.DNBWMGetCompanySicRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="http://www.garnora.co.il/DNBWMGetCompanySic", ReplyAction="*")]
        System.Threading.Tasks.Task<PRIRENIX.DBServiceReference.DNBWMGetCompanySicResponse> DNBWMGetCompanySicAsync(PRIRENIX.DBServiceReference.DNBWMGetCompanySicRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.garnora.co.il/DNBWMGetCompanyAlerts", ReplyAction="*")]
        PRIRENIX.DBServiceReference.DNBWMGetCompanyAlertsResponse DNBWMGetCompanyAlerts(PRIRENIX.DBServiceReference.DNBWMGetCompanyAlertsRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="http://www.garnora.co.il/DNBWMGetCompanyAlerts", ReplyAction="*")]
        System.Threading.Tasks.Task<PRIRENIX.DBServiceReference.DNBWMGetCompanyAlertsResponse> DNBWMGetCompanyAlertsAsync(PRIRENIX.DBServiceReference.DNBWMGetCompanyAlertsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.garnora.co.il/DNBWMGetMonitoredCompanyAlerts", ReplyAction="*")]
        PRIRENIX.DBServiceReference.DNBWMGetMonitoredCompanyAlertsResponse DNBWMGetMonitoredCompanyAlerts(PRIRENIX.DBServiceReference.DNBWMGetMonitoredCompanyAlertsRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="http://www.garnora.co.il/DNBWMGetMonitoredCompanyAlerts", ReplyAction="*")]
        System.Threading.Tasks.Task<PRIRENIX.DBServiceReference.DNBWMGetMonitoredCompanyAlertsResponse> DNBWMGetMonitoredCompanyAlertsAsync(PRIRENIX.DBServiceReference.DNBWMGetMonitoredCompanyAlertsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.garnora.co.il/DNBWMGetCutAlerts", ReplyAction="*")]
        PRIRENIX.DBServiceReference.DNBWMGetCutAlertsResponse DNBWMGetCutAlerts(PRIRENIX.DBServiceReference.DNBWMGetCutAlertsRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="http://www.garnora.co.il/DNBWMGetCutAlerts", ReplyAction="*")]
        System.Threading.Tasks.Task<PRIRENIX.DBServiceReference.DNBWMGetCutAlertsResponse> DNBWMGetCutAlertsAsync(PRIRENIX.DBServiceReference.DNBWMGetCutAlertsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.garnora.co.il/GetReportUpdateDates", ReplyAction="*")]
        PRIRENIX.DBServiceReference.GetReportUpdateDatesResponse GetReportUpdateDates(PRIRENIX.DBServiceReference.GetReportUpdateDatesRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.garnora.co.il/GetReportUpdateDates", ReplyAction="*")]
        System.Threading.Tasks.Task<PRIRENIX.DBServiceReference.GetReportUpdateDatesResponse> GetReportUpdateDatesAsync(PRIRENIX.DBServiceReference.GetReportUpdateDatesRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.garnora.co.il/GetCheckItVersionExtended", ReplyAction="*")]
        PRIRENIX.DBServiceReference.GetCheckItVersionExtendedResponse GetCheckItVersionExtended(PRIRENIX.DBServiceReference.GetCheckItVersionExtendedRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="http://www.garnora.co.il/GetCheckItVersionExtended", ReplyAction="*")]
        System.Threading.Tasks.Task<PRIRENIX.DBServiceReference.GetCheckItVersionExtendedResponse> GetCheckItVersionExtendedAsync(PRIRENIX.DBServiceReference.GetCheckItVersionExtendedRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.garnora.co.il/GetCheckItVersion", ReplyAction="*")]
        PRIRENIX.DBServiceReference.GetCheckItVersionResponse GetCheckItVersion(PRIRENIX.DBServiceReference.GetCheckItVersionRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="http://www.garnora.co.il/GetCheckItVersion", ReplyAction="*")]
        System.Threading.Tasks.Task<PRIRENIX.DBServiceReference.GetCheckItVersionResponse> GetCheckItVersionAsync(PRIRENIX.DBServiceReference.GetCheckItVersionRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.garnora.co.il/DNBWMAddCustomerNumber", ReplyAction="*")]
        PRIRENIX.DBServiceReference.DNBWMAddCustomerNumberResponse DNBWMAddCustomerNumber(PRIRENIX.DBServiceReference.DNBWMAddCustomerNumberRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="http://www.garnora.co.il/DNBWMAddCustomerNumber", ReplyAction="*")]
        System.Threading.Tasks.Task<PRIRENIX.DBServiceReference.DNBWMAddCustomerNumberResponse> DNBWMAddCustomerNumberAsync(PRIRENIX.DBServiceReference.DNBWMAddCustomerNumberRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.garnora.co.il/DNBWMOrderReportPart", ReplyAction="*")]
        PRIRENIX.DBServiceReference.DNBWMOrderReportPartResponse DNBWMOrderReportPart(PRIRENIX.DBServiceReference.DNBWMOrderReportPartRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="http://www.garnora.co.il/DNBWMOrderReportPart", ReplyAction="*")]
        System.Threading.Tasks.Task<PRIRENIX.DBServiceReference.DNBWMOrderReportPartResponse> DNBWMOrderReportPartAsync(PRIRENIX.DBServiceReference.DNBWMOrderReportPartRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.garnora.co.il/DNBWMOrderReportPartCollection", ReplyAction="*")]
        PRIRENIX.DBServiceReference.DNBWMOrderReportPartCollectionResponse DNBWMOrderReportPartCollection(PRIRENIX.DBServiceReference.DNBWMOrderReportPartCollectionRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="http://www.garnora.co.il/DNBWMOrderReportPartCollection", ReplyAction="*")]
        System.Threading.Tasks.Task<PRIRENIX.DBServiceReference.DNBWMOrderReportPartCollectionResponse> DNBWMOrderReportPartCollectionAsync(PRIRENIX.DBServiceReference.DNBWMOrderReportPartCollectionRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.garnora.co.il/DNBWMOrderCompaniesReportPartCollection", ReplyAction="*")]
        PRIRENIX.DBServiceReference.DNBWMOrderCompaniesReportPartCollectionResponse DNBWMOrderCompaniesReportPartCollection(PRIRENIX.DBServiceReference.DNBWMOrderCompaniesReportPartCollectionRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="http://www.garnora.co.il/DNBWMOrderCompaniesReportPartCollection", ReplyAction="*")]
        System.Threading.Tasks.Task<PRIRENIX.DBServiceReference.DNBWMOrderCompaniesReportPartCollectionResponse> DNBWMOrderCompaniesReportPartCollectionAsync(PRIRENIX.DBServiceReference.DNBWMOrderCompaniesReportPartCollectionRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.garnora.co.il/DNBWMOrderMonitoredCompanyReportPart", ReplyAction="*")]
        PRIRENIX.DBServiceReference.DNBWMOrderMonitoredCompanyReportPartResponse DNBWMOrderMonitoredCompanyReportPart(PRIRENIX.DBServiceReference.DNBWMOrderMonitoredCompanyReportPartRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="http://www.garnora.co.il/DNBWMOrderMonitoredCompanyReportPart", ReplyAction="*")]
        System.Threading.Tasks.Task<PRIRENIX.DBServiceReference.DNBWMOrderMonitoredCompanyReportPartResponse> DNBWMOrderMonitoredCompanyReportPartAsync(PRIRENIX.DBServiceReference.DNBWMOrderMonitoredCompanyReportPartRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.garnora.co.il/DNBWMOrderMonitoredCompaniesReportPart", ReplyAction="*")]
        PRIRENIX.DBServiceReference.DNBWMOrderMonitoredCompaniesReportPartResponse DNBWMOrderMonitoredCompaniesReportPart(PRIRENIX.DBServiceReference.DNBWMOrderMonitoredCompaniesReportPartRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="http://www.garnora.co.il/DNBWMOrderMonitoredCompaniesReportPart", ReplyAction="*")]
        System.Threading.Tasks.Task<PRIRENIX.DBServiceReference.DNBWMOrderMonitoredCompaniesReportPartResponse> DNBWMOrderMonitoredCompaniesReportPartAsync(PRIRENIX.DBServiceReference.DNBWMOrderMonitoredCompaniesReportPartRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.garnora.co.il/DNBWMOrderBulkCheckMonitoredCompaniesFile", ReplyAction="*")]
        PRIRENIX.DBServiceReference.DNBWMOrderBulkCheckMonitoredCompaniesFileResponse DNBWMOrderBulkCheckMonitoredCompaniesFile(PRIRENIX.DBServiceReference.DNBWMOrderBulkCheckMonitoredCompaniesFileRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="http://www.garnora.co.il/DNBWMOrderBulkCheckMonitoredCompaniesFile", ReplyAction="*")]
        System.Threading.Tasks.Task<PRIRENIX.DBServiceReference.DNBWMOrderBulkCheckMonitoredCompaniesFileResponse> DNBWMOrderBulkCheckMonitoredCompaniesFileAsync(PRIRENIX.DBServiceReference.DNBWMOrderBulkCheckMonitoredCompaniesFileRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.garnora.co.il/DNBWMOrderMonitoredCompaniesReportPartsFile", ReplyAction="*")]
        PRIRENIX.DBServiceReference.DNBWMOrderMonitoredCompaniesReportPartsFileResponse DNBWMOrderMonitoredCompaniesReportPartsFile(PRIRENIX.DBServiceReference.DNBWMOrderMonitoredCompaniesReportPartsFileRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="http://www.garnora.co.il/DNBWMOrderMonitoredCompaniesReportPartsFile", ReplyAction="*")]
        System.Threading.Tasks.Task<PRIRENIX.DBServiceReference.DNBWMOrderMonitoredCompaniesReportPartsFileResponse> DNBWMOrderMonitoredCompaniesReportPartsFileAsync(PRIRENIX.DBServiceReference.DNBWMOrderMonitoredCompaniesReportPartsFileRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.garnora.co.il/DNBWMOrderMonitoredCompaniesReportPartsFileByReferenceDate", ReplyAction="*")]
        PRIRENIX.DBServiceReference.DNBWMOrderMonitoredCompaniesReportPartsFileByReferenceDateResponse DNBWMOrderMonitoredCompaniesReportPartsFileByReferenceDate(PRIRENIX.DBServiceReference.DNBWMOrderMonitoredCompaniesReportPartsFileByReferenceDateRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="http://www.garnora.co.il/DNBWMOrderMonitoredCompaniesReportPartsFileByReferenceDate", ReplyAction="*")]
        System.Threading.Tasks.Task<PRIRENIX.DBServiceReference.DNBWMOrderMonitoredCompaniesReportPartsFileByReferenceDateResponse> DNBWMOrderMonitoredCompaniesReportPartsFileByReferenceDateAsync(PRIRENIX.DBServiceReference.DNBWMOrderMonitoredCompaniesReportPartsFileByReferenceDateRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.garnora.co.il/DNBWMOrderMonitoredCompanyObligo", ReplyAction="*")]
        PRIRENIX.DBServiceReference.DNBWMOrderMonitoredCompanyObligoResponse DNBWMOrderMonitoredCompanyObligo(PRIRENIX.DBServiceReference.DNBWMOrderMonitoredCompanyObligoRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="http://www.garnora.co.il/DNBWMOrderMonitoredCompanyObligo", ReplyAction="*")]
        System.Threading.Tasks.Task<PRIRENIX.DBServiceReference.DNBWMOrderMonitoredCompanyObligoResponse> DNBWMOrderMonitoredCompanyObligoAsync(PRIRENIX.DBServiceReference.DNBWMOrderMonitoredCompanyObligoRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.garnora.co.il/DoubleCheck", ReplyAction="*")]
        PRIRENIX.DBServiceReference.DoubleCheckResponse DoubleCheck(PRIRENIX.DBServiceReference.DoubleCheckRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="http://www.garnora.co.il/DoubleCheck", ReplyAction="*")]
        System.Threading.Tasks.Task<PRIRENIX.DBServiceReference.DoubleCheckResponse> DoubleCheckAsync(PRIRENIX.DBServiceReference.DoubleCheckRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.garnora.co.il/WMCompanySearch", ReplyAction="*")]
        PRIRENIX.DBServiceReference.WMCompanySearchResponse WMCompanySearch(PRIRENIX.DBServiceReference.WMCompanySearchRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="http://www.garnora.co.il/WMCompanySearch", ReplyAction="*")]
        System.Threading.Tasks.Task<PRIRENIX.DBServiceReference.WMCompanySearchResponse> WMCompanySearchAsync(PRIRENIX.DBServiceReference.WMCompanySearchRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.garnora.co.il/WMGetHoldingsById", ReplyAction="*")]
        PRIRENIX.DBServiceReference.WMGetHoldingsByIdResponse WMGetHoldingsById(PRIRENIX.DBServiceReference.WMGetHoldingsByIdRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="http://www.garnora.co.il/WMGetHoldingsById", ReplyAction="*")]
        System.Threading.Tasks.Task<PRIRENIX.DBServiceReference.WMGetHoldingsByIdResponse> WMGetHoldingsByIdAsync(PRIRENIX.DBServiceReference.WMGetHoldingsByIdRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.garnora.co.il/DNBWMCheckUserRight", ReplyAction="*")]
        PRIRENIX.DBServiceReference.DNBWMCheckUserRightResponse DNBWMCheckUserRight(PRIRENIX.DBServiceReference.DNBWMCheckUserRightRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="http://www.garnora.co.il/DNBWMCheckUserRight", ReplyAction="*")]
        System.Threading.Tasks.Task<PRIRENIX.DBServiceReference.DNBWMCheckUserRightResponse> DNBWMCheckUserRightAsync(PRIRENIX.DBServiceReference.DNBWMCheckUserRightRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.garnora.co.il/RunSoltaViaQuery", ReplyAction="*")]
        PRIRENIX.DBServiceReference.RunSoltaViaQueryResponse RunSoltaViaQuery(PRIRENIX.DBServiceReference.RunSoltaViaQueryRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="http://www.garnora.co.il/RunSoltaViaQuery", ReplyAction="*")]
        System.Threading.Tasks.Task<PRIRENIX.DBServiceReference.RunSoltaViaQueryResponse> RunSoltaViaQueryAsync(PRIRENIX.DBServiceReference.RunSoltaViaQueryRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.garnora.co.il/GetCryptoToken", ReplyAction="*")]
        PRIRENIX.DBServiceReference.GetCryptoTokenResponse GetCryptoToken(PRIRENIX.DBServiceReference.GetCryptoTokenRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="http://www.garnora.co.il/GetCryptoToken", ReplyAction="*")]
        System.Threading.Tasks.Task<PRIRENIX.DBServiceReference.GetCryptoTokenResponse> GetCryptoTokenAsync(PRIRENIX.DBServiceReference.GetCryptoTokenRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.garnora.co.il/DNBWMGetChangedCompaniesByTopics", ReplyAction="*")]
        PRIRENIX.DBServiceReference.DNBWMGetChangedCompaniesByTopicsResponse DNBWMGetChangedCompaniesByTopics(PRIRENIX.DBServiceReference.DNBWMGetChangedCompaniesByTopicsRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="http://www.garnora.co.il/DNBWMGetChangedCompaniesByTopics", ReplyAction="*")]
        System.Threading.Tasks.Task<PRIRENIX.DBServiceReference.DNBWMGetChangedCompaniesByTopicsResponse> DNBWMGetChangedCompaniesByTopicsAsync(PRIRENIX.DBServiceReference.DNBWMGetChangedCompaniesByTopicsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.garnora.co.il/WMCheckLimitedCompAccountRegis", ReplyAction="*")]
        PRIRENIX.DBServiceReference.WMCheckLimitedCompAccountRegisResponse WMCheckLimitedCompAccountRegis(PRIRENIX.DBServiceReference.WMCheckLimitedCompAccountRegisRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="http://www.garnora.co.il/WMCheckLimitedCompAccountRegis", ReplyAction="*")]
        System.Threading.Tasks.Task<PRIRENIX.DBServiceReference.WMCheckLimitedCompAccountRegisResponse> WMCheckLimitedCompAccountRegisAsync(PRIRENIX.DBServiceReference.WMCheckLimitedCompAccountRegisRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.garnora.co.il/WMAddRegisByBankAccount", ReplyAction="*")]
        PRIRENIX.DBServiceReference.WMAddRegisByBankAccountResponse WMAddRegisByBankAccount(PRIRENIX.DBServiceReference.WMAddRegisByBankAccountRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.garnora.co.il/WMAddRegisByBankAccount", ReplyAction="*")]
        System.Threading.Tasks.Task<PRIRENIX.DBServiceReference.WMAddRegisByBankAccountResponse> WMAddRegisByBankAccountAsync(PRIRENIX.DBServiceReference.WMAddRegisByBankAccountRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.garnora.co.il/WMInsertScanCheck1", ReplyAction="*")]
        PRIRENIX.DBServiceReference.WMInsertScanCheck1Response WMInsertScanCheck1(PRIRENIX.DBServiceReference.WMInsertScanCheck1Request request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.garnora.co.il/WMInsertScanCheck1", ReplyAction="*")]
        System.Threading.Tasks.Task<PRIRENIX.DBServiceReference.WMInsertScanCheck1Response> WMInsertScanCheck1Async(PRIRENIX.DBServiceReference.WMInsertScanCheck1Request request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.garnora.co.il/WMInsertScanCheck", ReplyAction="*")]
        PRIRENIX.DBServiceReference.WMInsertScanCheckResponse WMInsertScanCheck(PRIRENIX.DBServiceReference.WMInsertScanCheckRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="http://www.garnora.co.il/WMInsertScanCheck", ReplyAction="*")]
        System.Threading.Tasks.Task<PRIRENIX.DBServiceReference.WMInsertScanCheckResponse> WMInsertScanCheckAsync(PRIRENIX.DBServiceReference.WMInsertScanCheckRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://www.garnora.co.il/WMCheckAccountOrCompanyByScannedCheck", ReplyAction="*")]
        PRIRENIX.DBServiceReference.WMCheckAccountOrCompanyByScannedCheckResponse WMCheckAccountOrCompanyByScannedCheck(PRIRENIX.DBServiceReference.WMCheckAccountOrCompanyByScannedCheckRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="http://www.garnora.co.il/WMCheckAccountOrCompanyByScannedCheck", ReplyAction="*")]
        System.Threading.Tasks.Task<PRIRENIX.DBServiceReference.WMCheckAccountOrCompanyByScannedCheckResponse> WMCheckAccountOrCompanyByScannedCheckAsync(PRIRENIX.DBServiceReference.WMCheckAccountOrCompanyByScannedCheckRequest request);
    }
}
