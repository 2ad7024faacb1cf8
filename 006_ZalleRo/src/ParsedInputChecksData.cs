using System;
using System.Collections.Generic;

namespace ZalleRo
{
    /// <summary>
    /// The cheques read from one input file, sorted into valid, duplicate (same cheque, account,
    /// branch and bank as one read before) and malformed lines. With merging on, a duplicate is
    /// joined to the cheque read first instead of being listed.
    /// </summary>
    public class ParsedInputChecksData
    {
        private readonly bool m_mergeDuplicates;

        public List<InputCheckData> ValidChecksList { get; } = new List<InputCheckData>();
        public List<InputCheckData> DuplicateChecksList { get; } = new List<InputCheckData>();
        public List<Dictionary<string, string>> MalformattedLines { get; } = new List<Dictionary<string, string>>();

        public ParsedInputChecksData(bool mergeDuplicates)
        {
            m_mergeDuplicates = mergeDuplicates;
        }

        /// <summary>
        /// A line that fails validation is kept as malformed with its error. A conversion failure
        /// is written into the line's error and thrown on, for the caller to list the line.
        /// </summary>
        public void addParsedData(IN_File inputConfigurationFile, Dictionary<string, string> stringDictionary)
        {
            if (!InputCheckData.inputDataIsValid(stringDictionary))
            {
                addInvalidData(stringDictionary);
                return;
            }

            InputCheckData check;
            try
            {
                check = InputCheckData.fromStringDictionary(inputConfigurationFile, stringDictionary);
            }
            catch (Exception ex)
            {
                stringDictionary[InputCheckData.VALIDATION_ERROR_TAG] = ex.Message;
                throw;
            }

            int duplicateIndex = check.getDuplicateIndex(ValidChecksList);
            if (duplicateIndex == -1)
            {
                ValidChecksList.Add(check);
            }
            else if (m_mergeDuplicates)
            {
                ValidChecksList[duplicateIndex].WasMergedWithDuplicate = true;
            }
            else
            {
                DuplicateChecksList.Add(check);
            }
        }

        public void addInvalidData(Dictionary<string, string> stringDictionary)
        {
            MalformattedLines.Add(stringDictionary);
        }

        public bool hasAnyInput()
        {
            return ValidChecksList.Count > 0 || DuplicateChecksList.Count > 0 || MalformattedLines.Count > 0;
        }
    }
}
