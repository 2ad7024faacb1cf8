/*
 * Callbacks covering an SFTP transfer: start and end of uploads and downloads, a transfer failure,
 * and the start and end of a slow-transfer warning.
 */
using System;

namespace ZalleRo {
	public interface SftpEventsHandler {
		void handleSftpUploadStarted(object sender, EventArgs e);
		void handleSftpUploadCompleted(object sender, EventArgs e);
		void handleSftpDownloadStarted(object sender, EventArgs e);
		void handleSftpDownloadCompleted(object sender, EventArgs e);
		void handleSftpTransferFailed(object sender, EventArgs e);
		void handleSlowSftpWarningStart(object sender, EventArgs e);
		void handleSlowSftpWarningStop(object sender, EventArgs e);
	}
}
