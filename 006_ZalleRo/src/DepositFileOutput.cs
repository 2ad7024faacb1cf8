/*
 * Orders archive files newest first by a timestamp embedded in their '#'-separated names, and
 * reads an archive format version from the "VER<n>" prefix of a file name. ArchiveVersion parses
 * the version once, at construction, from the holder's file name. The static helpers do the same
 * for any path and treat a name they cannot parse as version 0, which fails every comparison
 * against the current version 1.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Text.RegularExpressions;
using Microsoft.Deployment.Compression;
using Microsoft.Deployment.Compression.Cab;
using Ionic.Zip;
using System.Windows.Forms;
using System.Windows;
using NLog;
using CSCreateCabinet;
using System.Diagnostics;
using System.Collections;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Security.Cryptography;

namespace ZalleRo
{
    // comparator to order files in a reverse chronological order
    public class FileDateTimeComparator : IComparer<FileInfo>
    {
        // helper function to convert a file's name to a date-time.
        static DateTime getDateTimeFromFileName(FileInfo fileInfo)
        {
            // Only the text after the last backslash is split, and it must have exactly seven '#'
            // fields; the second field holds the timestamp in ddMMyyHHmmss form.
            String[] parts = fileInfo.Name.Split('\\').Last().Split('#');
            if (parts.Count() != 7)
            {
                throw new System.IO.InvalidDataException("Invalid archive file name: " + fileInfo.FullName);
            }
            return InputCheckData.adaptiveParseDate(parts[1], "ddMMyyHHmmss");
        }

        public int Compare(FileInfo left, FileInfo right)
        {
            // The arguments are swapped so that a later timestamp sorts first; a malformed name
            // throws InvalidDataException out of the sort.
            return getDateTimeFromFileName(right).CompareTo(getDateTimeFromFileName(left));
        }
    }

    public class ArchiveVersion
    {
        static public int ARCHIVE_VERSION
        {
            get { return 1; }
        }
        static public String ARCHIVE_FILE_NAME_PREFIX
        {
            get { return "VER"; }
        }
        static public String ARCHIVE_FILE_NAME_FULL_PREFIX
        {
            // Evaluates to "VER1#" for version 1.
            get { return String.Format("{0}{1}#", ARCHIVE_FILE_NAME_PREFIX, ARCHIVE_VERSION); }
        }

        public ArchiveVersion(ArchiveDataHolder archiveDataHolder)
        {
            m_archiveVersion =  getVersionForFileName(archiveDataHolder.FileName);
            ZalleRoAPI.s_logger.Debug("ArchiveVersion ctor: archive name: " + archiveDataHolder.FileName + ", version: " + m_archiveVersion);
        }
        public bool featureIsSupported(int featureId)
        {
            return m_archiveVersion >= ARCHIVE_VERSION;
        }

        private static Regex s_versionExtractionPattern = new Regex("^" + ARCHIVE_FILE_NAME_PREFIX + @"(?<version>\d+)");
        static public bool versionOk(String filename)
        {
            return getVersionForFileName(filename) >= ARCHIVE_VERSION;
        }
        static public int getVersionForFileName(String filename)
        {
            filename = new System.IO.FileInfo(filename).Name;
            try
            {
                Match match = s_versionExtractionPattern.Match(filename);
                // With no match the group value is empty, so int.Parse throws and the catch
                // returns 0. For example, "VER1#..." yields 1, while a name without the prefix
                // yields 0.
                return int.Parse(match.Groups["version"].Value);
            }
            catch (Exception e)
            {
                ZalleRoAPI.s_logger.Error("getVersionForFileName: Exception occurred: " + e.Message);
                return 0;
            }
        }

        
        private int m_archiveVersion;
    }
}
