using System.CodeDom.Compiler;
using System.Runtime.Serialization;

namespace PRIRENIX.DBServiceReference
{
    [GeneratedCode("System.Runtime.Serialization", "4.0.0.0")]
    [DataContractAttribute(Name = "ChangeTopics", Namespace = "http://www.garnora.co.il")]
    public enum ChangeTopics
    {

        [EnumMember()]
        CompanyName = 0,

        [EnumMember()]
        CompanyPhone = 1,

        [EnumMember()]
        CompanyAddress = 2,

        [EnumMember()]
        CompanyAccount = 3,

        [EnumMember()]
        SIC = 4,

        [EnumMember()]
        Alerts = 5,

        [EnumMember()]
        CompanyRelations = 6,

        [EnumMember()]
        Managers = 7,

        [EnumMember()]
        Score = 8,

        [EnumMember()]
        SupplierReports = 9,

        [EnumMember()]
        SecuredCharges = 10,

        [EnumMember()]
        Turnover = 11,

        [EnumMember()]
        ShareHoldersDirectors = 12,

        [EnumMember()]
        Projects = 13,

        [EnumMember()]
        MaxCredit = 14,

        [EnumMember()]
        Employees = 15,
    }

}
