/*
 * Splits an input file's Path into a directory to watch and a file-name pattern within it.
 */
using System;

namespace ZalleRo
{
    class InputDirectoryAndFilePatternExtractor
    {
        public string DirectoryName { get; set; }
        public string FilePattern2Observe { get; set; }
        public IN_File InputFile { get; set; }

        public InputDirectoryAndFilePatternExtractor(IN_File file)
        {
            InputFile = file;        

            // Only a backslash counts as a separator: data\in\*.csv gives directory data\in,
            // passed through Configuration.getRelativeDirectoryName, and pattern *.csv. A path
            // without a backslash becomes the whole pattern, with the current directory.
            int indexOfLastBackwardSlash = InputFile.Path.LastIndexOf('\\');

            FilePattern2Observe = InputFile.Path;

            if (indexOfLastBackwardSlash != -1)
            {
                string directoryPath = InputFile.Path.Substring(0, indexOfLastBackwardSlash);
                DirectoryName = Configuration.getRelativeDirectoryName(directoryPath);
                FilePattern2Observe = InputFile.Path.Substring(indexOfLastBackwardSlash + 1);
            }
            else
            {
                DirectoryName = System.IO.Directory.GetCurrentDirectory();
                FilePattern2Observe = InputFile.Path;
            }            
        }
    }
}
