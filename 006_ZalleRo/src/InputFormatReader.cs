using System;

namespace ZalleRo
{
    /// <summary>
    /// Loads the configuration file (CI3GS_Config.xml) that describes the input and output files.
    /// </summary>
    class InputFormatReader
    {
        private readonly string m_fileName;

        public Configuration configuration { get; private set; }

        public InputFormatReader(string fileName)
        {
            m_fileName = fileName;
        }

        public bool parseConfiguration()
        {
            try
            {
                configuration = Configuration.reloadConfiguration(m_fileName);
            }
            catch (Exception ex)
            {
                ZalleRoAPI.s_logger.Error("InputFormatReader: failed to read " + m_fileName + ": " + ex.Message);
                return false;
            }
            return configuration != null;
        }
    }
}
