// Stand-in for the WinSCP .NET assembly: the members ZalleRo's session managers call, doing SFTP
// over SSH.NET, with WinSCP's error texts that the callers match ("Authentication failed",
// "timed out", "Session is not opened", "Cannot overwrite remote file", "Error code: 3").
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using Renci.SshNet;
using Renci.SshNet.Common;

namespace WinSCP
{
    public enum Protocol { Sftp, Scp, Ftp }
    public enum SshHostKeyPolicy { Check, GiveUpSecurityAndAcceptAny, AcceptNew }
    public enum TransferMode { Binary, Ascii, Automatic }
    public enum OverwriteMode { Overwrite, Resume, Append }
    public enum TransferResumeSupportState { Default, On, Off, Smart }

    public class SessionOptions
    {
        public Protocol Protocol { get; set; }
        public string HostName { get; set; }
        public int PortNumber { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        public string SshPrivateKeyPath { get; set; }
        public string PrivateKeyPassphrase { get; set; }
        public SshHostKeyPolicy SshHostKeyPolicy { get; set; }
        public TimeSpan Timeout { get; set; } = TimeSpan.FromSeconds(15);
    }

    public class TransferResumeSupport
    {
        public TransferResumeSupportState State { get; set; }
    }

    public class TransferOptions
    {
        public TransferMode TransferMode { get; set; }
        public OverwriteMode OverwriteMode { get; set; }
        public TransferResumeSupport ResumeSupport { get; } = new TransferResumeSupport();
    }

    public class SessionException : Exception
    {
        public SessionException(string message, Exception inner = null) : base(message, inner) { }
    }

    public class SessionRemoteException : SessionException
    {
        public SessionRemoteException(string message, Exception inner = null) : base(message, inner) { }
    }

    public class TransferEventArgs : EventArgs
    {
        public string FileName { get; internal set; }
        public string Destination { get; internal set; }
    }

    public class RemovalEventArgs : EventArgs
    {
        public string FileName { get; internal set; }
        public SessionRemoteException Error { get; internal set; }
    }

    public class TransferOperationResult
    {
        public List<TransferEventArgs> Transfers { get; } = new List<TransferEventArgs>();
        public List<SessionRemoteException> Failures { get; } = new List<SessionRemoteException>();
        public bool IsSuccess => Failures.Count == 0;

        /// <summary>Throws the first failure, as WinSCP does.</summary>
        public void Check()
        {
            if (!IsSuccess)
            {
                throw Failures[0];
            }
        }
    }

    public sealed class Session : IDisposable
    {
        private SftpClient m_client;

        public bool Opened { get; private set; }
        public int ReconnectTimeInMilliseconds { get; set; }

        public void Open(SessionOptions options)
        {
            if (Opened)
            {
                throw new InvalidOperationException("Session is already opened");
            }
            AuthenticationMethod auth = string.IsNullOrEmpty(options.SshPrivateKeyPath)
                ? (AuthenticationMethod)new PasswordAuthenticationMethod(options.UserName, options.Password ?? "")
                : new PrivateKeyAuthenticationMethod(options.UserName,
                    new PrivateKeyFile(options.SshPrivateKeyPath, string.IsNullOrEmpty(options.PrivateKeyPassphrase) ? null : options.PrivateKeyPassphrase));
            var info = new ConnectionInfo(options.HostName, options.PortNumber == 0 ? 22 : options.PortNumber, options.UserName, auth);
            info.Timeout = options.Timeout;
            var client = new SftpClient(info);
            // Without a host key fingerprint setting (not among the called members), only the two
            // accepting policies can connect.
            client.HostKeyReceived += (s, e) => e.CanTrust = options.SshHostKeyPolicy != SshHostKeyPolicy.Check;
            try
            {
                client.Connect();
            }
            catch (SshAuthenticationException e)
            {
                client.Dispose();
                throw new SessionRemoteException("Authentication failed.", e);
            }
            catch (Exception e) when (e is SshOperationTimeoutException || (e as SocketException)?.SocketErrorCode == SocketError.TimedOut)
            {
                client.Dispose();
                throw new SessionRemoteException(string.Format("Network error: Connection to \"{0}\" timed out.", options.HostName), e);
            }
            catch (SocketException e)
            {
                client.Dispose();
                throw new SessionRemoteException(string.Format("Network error: Connection to \"{0}\" refused.", options.HostName), e);
            }
            catch (Exception e)
            {
                client.Dispose();
                throw new SessionRemoteException(e.Message, e);
            }
            m_client = client;
            Opened = true;
        }

        public void Close()
        {
            checkOpened();
            Opened = false;
            m_client.Dispose();
            m_client = null;
        }

        public void Dispose()
        {
            if (Opened)
            {
                Close();
            }
        }

        /// <summary>
        /// Uploads the local files matching localPath (its file name may hold * and ?). A remote
        /// path that ends with '/' or names a directory receives the files under their own names.
        /// </summary>
        public TransferOperationResult PutFiles(string localPath, string remotePath, bool remove, TransferOptions options)
        {
            checkOpened();
            var result = new TransferOperationResult();
            localPath = localPath.Replace('\\', Path.DirectorySeparatorChar);
            string localDir = Path.GetDirectoryName(Path.GetFullPath(localPath));
            remotePath = Regex.Replace(remotePath, "/{2,}", "/");
            bool toDirectory = remotePath.EndsWith("/") || (m_client.Exists(remotePath) && m_client.GetAttributes(remotePath).IsDirectory);
            foreach (string file in Directory.GetFiles(localDir, Path.GetFileName(localPath)))
            {
                string target = toDirectory ? remotePath.TrimEnd('/') + "/" + Path.GetFileName(file) : remotePath;
                try
                {
                    using (var stream = File.OpenRead(file))
                    {
                        m_client.UploadFile(stream, target, true);
                    }
                    result.Transfers.Add(new TransferEventArgs { FileName = file, Destination = target });
                    if (remove)
                    {
                        File.Delete(file);
                    }
                }
                catch (SftpPermissionDeniedException e)
                {
                    string message = m_client.Exists(target) ? string.Format("Cannot overwrite remote file '{0}'.\n", target) : "";
                    result.Failures.Add(new SessionRemoteException(message + "Permission denied.\nError code: 3\nError message from server: " + e.Message, e));
                }
                catch (Exception e)
                {
                    result.Failures.Add(toRemoteError(e));
                }
            }
            return result;
        }

        /// <summary>
        /// Downloads the remote files matching remotePath ("dir/*") into localPath; a local path
        /// that ends with a separator or names a directory keeps the remote names.
        /// </summary>
        public TransferOperationResult GetFiles(string remotePath, string localPath, bool remove, TransferOptions options)
        {
            checkOpened();
            var result = new TransferOperationResult();
            localPath = localPath.Replace('\\', Path.DirectorySeparatorChar);
            bool toDirectory = localPath.EndsWith(Path.DirectorySeparatorChar.ToString()) || Directory.Exists(localPath);
            remotePath = Regex.Replace(remotePath, "/{2,}", "/");
            int slash = remotePath.LastIndexOf('/');
            string remoteDir = slash < 0 ? "." : (slash == 0 ? "/" : remotePath.Substring(0, slash));
            var mask = new Regex("^" + Regex.Escape(remotePath.Substring(slash + 1)).Replace(@"\*", ".*").Replace(@"\?", ".") + "$");
            try
            {
                foreach (var file in m_client.ListDirectory(remoteDir).Where(f => f.IsRegularFile && mask.IsMatch(f.Name)).ToList())
                {
                    string target = toDirectory ? Path.Combine(localPath, file.Name) : localPath;
                    try
                    {
                        using (var stream = File.Create(target))
                        {
                            m_client.DownloadFile(file.FullName, stream);
                        }
                        result.Transfers.Add(new TransferEventArgs { FileName = file.FullName, Destination = target });
                        if (remove)
                        {
                            m_client.DeleteFile(file.FullName);
                        }
                    }
                    catch (Exception e)
                    {
                        result.Failures.Add(toRemoteError(e));
                    }
                }
            }
            catch (Exception e)
            {
                result.Failures.Add(toRemoteError(e));
            }
            return result;
        }

        public RemovalEventArgs RemoveFile(string path)
        {
            checkOpened();
            try
            {
                m_client.DeleteFile(path);
            }
            catch (Exception e)
            {
                throw toRemoteError(e);
            }
            return new RemovalEventArgs { FileName = path };
        }

        private void checkOpened()
        {
            if (!Opened)
            {
                throw new InvalidOperationException("Session is not opened");
            }
        }

        private static SessionRemoteException toRemoteError(Exception e)
        {
            if (e is SftpPermissionDeniedException)
            {
                return new SessionRemoteException("Permission denied.\nError code: 3\nError message from server: " + e.Message, e);
            }
            if (e is SftpPathNotFoundException)
            {
                return new SessionRemoteException("No such file or directory.\nError code: 2\nError message from server: " + e.Message, e);
            }
            if (e is SshConnectionException || e is SshOperationTimeoutException)
            {
                return new SessionRemoteException("Network error: Connection timed out.", e);
            }
            return new SessionRemoteException(e.Message, e);
        }
    }
}
