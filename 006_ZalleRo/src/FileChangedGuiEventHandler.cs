/*
 * Event-handler callbacks signalling that a file-change task started and that it completed.
 */
using System;

namespace ZalleRo {
	public interface FileChangedGuiEventHandler {
		void handleStarted(object sender, EventArgs e);
		void handleCompleted(object sender, EventArgs e);
	}
}
