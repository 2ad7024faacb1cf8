using System;

namespace ZalleRo
{
    /// <summary>
    /// What one deposit is, beside its cheques: cash or deferred, its date, whether the cheques
    /// must be brought to the branch, and the certificates, archive folder and station of the configuration.
    /// </summary>
    public class OutputExtraProperties
    {
        public bool Cash { get; set; }
        public DateTime Date { get; set; }
        public bool PresenceRequired { get; set; }
        public Certificates certificates { get; set; }
        public bool isCheckSecurityDeposit { get; set; }
        public string ArchivePath { get; set; }
        public string StationID { get; set; }

        public OutputExtraProperties(bool cash, DateTime date, bool presenceRequired, bool scanByScanner, Configuration configuration, string inputFile)
        {
            Cash = cash;
            Date = date;
            PresenceRequired = presenceRequired;
            certificates = configuration.m_sw.certificates;
            ArchivePath = configuration.m_sw.m_ioFiles.ArchivePath;
            configuration.loadStationId();
            StationID = configuration.StationID;
        }
    }
}
