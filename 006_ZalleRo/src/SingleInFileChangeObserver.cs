/*
 * Watches one input directory and file pattern and passes new or changed files to a
 * DepositProcessor. OnChanged, OnCreated and OnRenamed all lead to HandleFSEvent. HandleFSEvent
 * copies Excel files to the configured scan folder, computes a Base64 MD5 of the file content, and
 * skips a file whose hash matches the last one recorded for its path. OnDeleted and renames away
 * from a watched name drop a path's hash, so a later file at that path is processed again.
 * Processing is serialized through the processor's m_fileSystemHandlingEvent: HandleFSEvent waits
 * on it briefly and sets it again afterwards. ChangeProcessingStarted and ChangeProcessingFinished
 * are raised around each processing run.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text.RegularExpressions;
using System.Threading;
using NLog;

namespace ZalleRo
{
    class SingleInFileChangeObserver
    {
        public AutoResetEvent m_exitHandle = new AutoResetEvent(false);
        DepositProcessor m_processor;
        IN_File m_inputConfigurationFile;
        public event EventHandler ChangeProcessingStarted;
        public event EventHandler ChangeProcessingFinished;
        /// <summary>
        /// Maps the watched file's original full path to the Base64 MD5 of its last seen content.
        /// The key is taken before any temp copy is made, so Excel files are keyed by their source
        /// path, not the copy.
        /// </summary>
        private Dictionary<string, string> m_filesMD5Hash = new Dictionary<string, string>();
        private string m_tempFolderPath;

        public string DirectoryName { get; set; }

        public string FilePattern2Observe { get; set; }

        public SingleInFileChangeObserver(DepositProcessor processor, InputDirectoryAndFilePatternExtractor extractor)
        {
            m_processor = processor;
            m_inputConfigurationFile = extractor.InputFile;
            this.DirectoryName = extractor.DirectoryName;
            this.FilePattern2Observe = extractor.FilePattern2Observe;
            // Excel files are copied into this folder, the scan path from the processor's input
            // configuration, and processed from there.
            m_tempFolderPath = processor.InputConfiguration.m_hw.m_scan.Path;
        }

        // event handlers
        public void OnChanged(object source, FileSystemEventArgs e)
        {
            // The watcher can report a path that is gone by the time the handler runs; such events
            // are logged and dropped.
            if (!File.Exists(e.FullPath))
            {
                ZalleRoAPI.s_logger.Error("OnChanged: file " + e.FullPath + " does not exist");
                return;
            }
            HandleFSEvent(source, new FileInfo(e.FullPath), e.ChangeType);
        }

        // event handlers
        public void OnCreated(object source, FileSystemEventArgs e)
        {
            if (!File.Exists(e.FullPath))
            {
                ZalleRoAPI.s_logger.Error("OnCreated: file " + e.FullPath + " does not exist");
                return;
            }
            HandleFSEvent(source, new FileInfo(e.FullPath), e.ChangeType);
        }

        // event handlers
        public void OnDeleted(object source, FileSystemEventArgs e)
        {
            // Forgetting the hash lets a file recreated later at the same path with identical
            // content be processed instead of being skipped as a duplicate.
            if (m_filesMD5Hash.ContainsKey(e.FullPath))
            {
                m_filesMD5Hash.Remove(e.FullPath);
            }
        }

        public void OnRenamed(object source, RenamedEventArgs e)
        {
            // FilePattern2Observe is used both as a regex with "." in front, where "." matches any
            // one character, and as a plain suffix; a name matching either counts. With pattern
            // "xlsx" the regex ".xlsx" matches "report.xlsx" and also "abcxlsx" anywhere in the
            // name.
            string regex2Check = "." + FilePattern2Observe.ToLower();
            try
            {
                string newFileName = e.Name.ToLower();
                if (Regex.IsMatch(newFileName, regex2Check) ||
                    newFileName.EndsWith(FilePattern2Observe.ToLower()))
                {
                    string fullPath = e.FullPath;
                    // A rename onto a watched name is passed on as Created, so it gets past the
                    // Created/Changed check in HandleFSEvent.
                    HandleFSEvent(source, new FileInfo(fullPath), WatcherChangeTypes.Created);
                }
                string oldFileName = e.OldName.ToLower();
                if (Regex.IsMatch(oldFileName, regex2Check) ||
                    oldFileName.EndsWith(FilePattern2Observe.ToLower()))
                {
                    string fullPath = e.OldFullPath;
                    // Renaming away from a watched name drops the old path's hash, the same as a
                    // delete.
                    if (m_filesMD5Hash.ContainsKey(fullPath))
                    {
                        m_filesMD5Hash.Remove(fullPath);
                    }
                }
            }
            catch (ArgumentException argEx)
            {
                // Regex.IsMatch throws ArgumentException when the pattern is not valid regex
                // syntax. The rename is then only logged, and if the new-name check threw, the old
                // entry is not removed either.
                ZalleRoAPI.s_logger.Error("OnRenamed: ArgumentException occurred: " + argEx.Message);
            }
        }
        public void OnError(object source, ErrorEventArgs e)
        {
            // This is an exact type comparison, so any other exception type takes the "not
            // accessible" branch.
            if (e.GetException().GetType() == typeof(InternalBufferOverflowException))
            {
                ZalleRoAPI.s_logger.Error("Error: File System Watcher internal buffer overflow at " + DateTime.Now.ToString());
            }
            else
            {
                ZalleRoAPI.s_logger.Error("Error: Watched directory not accessible" + DateTime.Now.ToString());
            }
            // The retry loop runs on the thread that raised the error and blocks it until the
            // watcher is re-enabled or the retries run out.
            NotAccessibleError((FileSystemWatcher)source, e);
        }

        private static void NotAccessibleError(FileSystemWatcher source, ErrorEventArgs e)
        {
            // Switching the watcher off first makes the loop condition start true, so at least one
            // re-enable attempt is made.
            source.EnableRaisingEvents = false;
            // Each failed attempt sleeps 30 s, so 120 attempts bound the wait to about 120 × 30 s
            // = 3600 s. A successful enable ends the loop at once.
            int numOfRetries = 120;  // 1 hour
            int timeOut = 30000;     // 30 seconds

            int attempts = 0;
            while (!source.EnableRaisingEvents && attempts < numOfRetries)
            {
                attempts++;
                try
                {
                    // Enabling throws while the directory cannot be reached. On success the
                    // property stays true and the loop condition ends the loop.
                    source.EnableRaisingEvents = true;
                }
                catch
                {
                    source.EnableRaisingEvents = false;
                    System.Threading.Thread.Sleep(timeOut);
                }
            }
        }
        // event handlers
        public void HandleFSEvent(object source, FileInfo info, WatcherChangeTypes changeTypes)
        {
            string fullPath = info.FullName;
            bool isTmpFile = false;
            // A file deleted between the event and this call is only logged.
            if (!info.Exists)
            {
                // we got signal about file that was deleted. no further ippropriate processing
                ZalleRoAPI.s_logger.Debug("HandleFSEvent: got non-existing(deleted) file" + info.FullName);
                return;
            }
            // Only .xlsx and .xls files, compared without regard to case, are copied; other files
            // are hashed and processed in place.
            if ((info.Extension.Equals(".xlsx", StringComparison.CurrentCultureIgnoreCase)) ||
                (info.Extension.Equals(".xls", StringComparison.CurrentCultureIgnoreCase)))
            {
                //  Excel creates temp files starting with ~$ during Save as flow
                if (info.Name.Contains("~"))
                {
                    // Any name containing "~" is skipped, not only names that start with "~$".
                    ZalleRoAPI.s_logger.Trace("HandleFSEvent: Got excel temp file, ignore: " + info.Name);
                    return;
                }
                // copy the file to the temp folder specified in configuration and process
                var path = string.Format("{0}{1}{2}", m_tempFolderPath, Path.DirectorySeparatorChar, info.Name);
                // The copy overwrites a same-named file in the temp folder. isTmpFile marks the
                // copy so it is deleted if it turns out to be a duplicate.
                File.Copy(info.FullName, path, true);
                info = new FileInfo(path);
                isTmpFile = true;
            }
            using (MD5 md5 = MD5.Create())
            {
                String md5HashOfFile;

                try
                {
                    // OpenRead fails while another process still holds the file. Any exception
                    // ends the handler with no hash recorded, so a later event for the same change
                    // gets another try.
                    using (var stream = File.OpenRead(info.FullName))
                    {
                        md5HashOfFile = Convert.ToBase64String(md5.ComputeHash(stream));
                    }
                }
                catch (Exception ex)
                {
                    ZalleRoAPI.s_logger.Trace("HandleFSEvent: the event arrived for the 2nd time for the same change, ignore: " + ex.Message);
                    //  the event arrived for the 2nd time for the same change. ignore it
                    //
                    return;
                }

                // An editor that saves twice with the same content raises two Changed events; the
                // second finds an equal hash here and is dropped.
                if (m_filesMD5Hash.ContainsKey(fullPath))
                {
                    string md5HashOfFileContent = m_filesMD5Hash[fullPath];
                    if (md5HashOfFile.Equals(md5HashOfFileContent))
                    {
                        ZalleRoAPI.s_logger.Info("HandleFSEvent: got the same MD5 for file " + info.FullName + ". Skip File processing");
                        if (isTmpFile)
                        {
                            File.Delete(info.FullName);
                        }
                        return;
                    }
                }
                // The hash is recorded before the cancel and busy checks below. An unchanged file
                // that reappears later is then skipped even if this event was cancelled before
                // processing.
                m_filesMD5Hash[fullPath] = md5HashOfFile;
            }

            // check before doing any actual work
            if (m_processor.FileWatchIsCancelled)
            {
                // On cancellation the event is set, so whoever waits on it can go on. The file is
                // then deleted without processing: the temp copy for Excel, or the watched file
                // itself otherwise.
                m_processor.m_fileSystemHandlingEvent.Set();
                File.Delete(info.FullName);
                return;
            }

            // WaitOne returns false if the event stays unsignaled for 10 ms, for example while
            // another event is being handled. The file is then not processed.
            if (m_processor.m_fileSystemHandlingEvent.WaitOne(10))
            {
                try
                {
                    // Only Created and Changed lead to processing; other change types still set
                    // the event again in finally.
                    if (changeTypes == WatcherChangeTypes.Created ||
                        changeTypes == WatcherChangeTypes.Changed)
                    {
                        ZalleRoAPI.s_logger.Info("HandleFSEvent: called for file " + info.FullName);
                        EventArgs e = new EventArgs();
                        if (null != ChangeProcessingStarted)
                            ChangeProcessingStarted(this, e);
                        m_processor.processChangedFile(m_inputConfigurationFile, info.FullName);
                        if (null != ChangeProcessingFinished)
                            ChangeProcessingFinished(this, e);
                    }
                }
                finally
                {
                    // Setting the event in finally means an exception from processChangedFile or a
                    // subscriber does not leave it unsignaled. An unsignaled event would send
                    // every later call into the else branch.
                    m_processor.m_fileSystemHandlingEvent.Set();
                }
            }
            else
            {
                // Dropping the hash means a later event for the same unchanged content is not
                // skipped as a duplicate after this one was not processed.
                m_filesMD5Hash.Remove(fullPath);
            }
        }
    }
}
