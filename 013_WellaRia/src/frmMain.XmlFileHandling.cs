/*
 * Handles the form's file buttons: new or default configuration, loading and saving the XML
 * configuration, closing the form, picking two archive folders, and choosing or preparing a print
 * sample bitmap. The configuration handlers replace the shared static DalriNia.FileConfig.cfg and
 * then drive the controls through Screen_Clear, Screen_SetVals and Screen_SetState, so the screen
 * follows whatever that object holds. Every method here writes Start and End entries through
 * DebugView and wraps its body in a catch that logs the exception message as an error instead of
 * letting it escape. The print-sample button uses bCreateBitonalBmpFile to create a blank 1-bit
 * BMP when none exists, then opens Paint on it.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

namespace WellaRia
{
	public partial class frmMain : Form
	{
		#region XML File Handling...
		/// <summary>
		/// Nothing is read from or written to disk here; the previous configuration object is
		/// dropped, and the controls are cleared to match it.
		/// </summary>
		private void btnNew_Click(object sender, EventArgs e)
		{
			// Any answer other than Yes returns at once, before logging or touching cfg.
			// RightAlign and RtlReading lay the right-to-left text out correctly.
			if (MessageBox.Show("האם אתה בטוח שברצונך ליצור קובץ חדש?",
					    "יצירת קובץ חדש",
					    MessageBoxButtons.YesNo,
					    MessageBoxIcon.Hand,
					    MessageBoxDefaultButton.Button1,
					    (MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading)) != DialogResult.Yes)
				return;

			try
			{
				string strText = "Start.";
				Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.InfoEx, Utils.DebugViewer.DebugView.MsgSubTypes.None, "frmMain", "btnNew_Click", strText);

				// The handler runs on the UI thread, so without Refresh the strip would not
				// repaint until the handler returns and this progress text would never be seen.
				stsMain_lblStatus.Text = "מאתחל מסך...";
				stsMain.Refresh();

				// Replacing cfg before Screen_Clear keeps the object and the cleared screen in
				// step; edits not yet saved are lost.
				DalriNia.FileConfig.cfg = new DalriNia.FileConfig.Cfg(0);

				Screen_Clear();
				Screen_SetState(true);

				Utils.Sounds.Sounds.bSound(Utils.Sounds.Sounds.SoundTypes.Success);
				stsMain_lblStatus.Text = "המסך מאותחל.";

				strText = "End.";
				Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.Info, Utils.DebugViewer.DebugView.MsgSubTypes.None, "frmMain", "btnNew_Click", strText);
			}
			catch (Exception ex)
			{
				string strText = "Fatal Error..." + ex.Message;
				Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.Error, Utils.DebugViewer.DebugView.MsgSubTypes.None, "frmMain", "btnNew_Click", strText);
			}
		}

		/// <summary>
		/// Unlike btnNew_Click there is no confirmation, so current values are overwritten straight
		/// away.
		/// </summary>
		private void btnDefVals_Click(object sender, EventArgs e)
		{
			try
			{
				string strText = "Start.";
				Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.InfoEx, Utils.DebugViewer.DebugView.MsgSubTypes.None, "frmMain", "btnDefVals_Click", strText);

				stsMain_lblStatus.Text = "מטעין ערכי ברירת מחדל...";
				stsMain.Refresh();

				DalriNia.FileConfig.cfg = new DalriNia.FileConfig.Cfg(0);

				// XML_SetDefVals runs on the fresh object before Screen_SetVals, so the controls
				// are filled from what it put into cfg; reversing the two would show the empty
				// Cfg(0) values.
				XML_SetDefVals();
				Screen_SetVals();
				Screen_SetState(true);

				Utils.Sounds.Sounds.bSound(Utils.Sounds.Sounds.SoundTypes.Success);
				stsMain_lblStatus.Text = "ערכי ברירת המחדל נטענו.";

				strText = "End.";
				Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.Info, Utils.DebugViewer.DebugView.MsgSubTypes.None, "frmMain", "btnDefVals_Click", strText);
			}
			catch (Exception ex)
			{
				string strText = "Fatal Error..." + ex.Message;
				Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.Error, Utils.DebugViewer.DebugView.MsgSubTypes.None, "frmMain", "btnDefVals_Click", strText);
			}
		}

		/// <summary>
		/// The load result falls into three bands: OK, warnings from Wrn_Start to Wrn_End, and
		/// errors above Wrn_End. Only OK and warnings fill and enable the screen; the band also
		/// picks the status text, the sound and whether a message box appears.
		/// </summary>
		private void btnOpen_Click(object sender, EventArgs e)
		{
			try
			{
				string strText = "Start.";

				Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.InfoEx, Utils.DebugViewer.DebugView.MsgSubTypes.None, "frmMain", "btnOpen_Click", strText);

				// This starting value is always overwritten by the result of XML_eLoad below.
				DalriNia.FileConfig.XMLFileStatus xmlLoadStatus = DalriNia.FileConfig.XMLFileStatus.OK;

				DalriNia.FileConfig.cfg = new DalriNia.FileConfig.Cfg(0);

				Screen_Clear();
				// The screen is cleared and set to false before loading, and nothing later sets it
				// back for an error result, so a failed load leaves an empty screen in that state.
				Screen_SetState(false);

				stsMain_lblStatus.Text = "קובץ תצורה בתהליך טעינה...";
				stsMain.Refresh();

				// Every branch below depends only on this status; no file is opened in this method
				// itself.
				xmlLoadStatus = DalriNia.FileConfig.XML_eLoad();

				if (xmlLoadStatus == DalriNia.FileConfig.XMLFileStatus.OK)
				{
					strText = "XML-File Loaded OK.";
					Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.InfoEx, Utils.DebugViewer.DebugView.MsgSubTypes.None, "frmMain", "btnOpen_Click", strText);
				}
				else
				{
					strText = "XML-File loading warning/error..." + xmlLoadStatus.ToString();
					Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.Warning, Utils.DebugViewer.DebugView.MsgSubTypes.None, "frmMain", "btnOpen_Click", strText);
				}

				// Load status values are compared by order, so Ok and every warning must sort at
				// or below Wrn_End and every error above it. Reordering the
				// enum would change which results fill and enable the screen.
				if ( xmlLoadStatus <= DalriNia.FileConfig.XMLFileStatus.Wrn_End )
				{
					// Example: a warning result still fills the screen with whatever cfg holds
					// after the load, while an error result skips both calls.
					Screen_SetVals();
					Screen_SetState(true);
				}

				// Warning and error texts append the enum member's name, so the exact status is
				// visible in the status strip.
				if (xmlLoadStatus == DalriNia.FileConfig.XMLFileStatus.OK)
					stsMain_lblStatus.Text = "קובץ תצורה נקרא בהצלחה.";
				else if ((xmlLoadStatus >= DalriNia.FileConfig.XMLFileStatus.Wrn_Start) && (xmlLoadStatus <= DalriNia.FileConfig.XMLFileStatus.Wrn_End))
					stsMain_lblStatus.Text = "אזהרה בקריאת קובץ תצורה..." + xmlLoadStatus.ToString();
				else
					stsMain_lblStatus.Text = "שגיאה בקריאת קובץ תצורה..." + xmlLoadStatus.ToString();

				// Only OK plays the success sound; warnings and errors share the warning sound.
				if (xmlLoadStatus == DalriNia.FileConfig.XMLFileStatus.OK)
					Utils.Sounds.Sounds.bSound(Utils.Sounds.Sounds.SoundTypes.Success);
				else
					Utils.Sounds.Sounds.bSound(Utils.Sounds.Sounds.SoundTypes.Warning);

				// Only warnings get a dialog; errors are reported just through the status text and
				// sound. The box is modal, so the End log entry waits until it is dismissed.
				if ((xmlLoadStatus >= DalriNia.FileConfig.XMLFileStatus.Wrn_Start) && (xmlLoadStatus <= DalriNia.FileConfig.XMLFileStatus.Wrn_End))
				{
					MessageBox.Show("מידע חסר או שגוי בקובץ תצורה...\n\n" + xmlLoadStatus.ToString() + "\n\n",
							"\"WellaRia\" Message...",
							MessageBoxButtons.OK,
							MessageBoxIcon.Hand,
							MessageBoxDefaultButton.Button1,
							(MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading));
				}

				strText = "End.";
				Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.Info, Utils.DebugViewer.DebugView.MsgSubTypes.None, "frmMain", "btnOpen_Click", strText);
			}
			catch (Exception ex)
			{
				string strText = "Fatal Error..." + ex.Message;
				Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.Error, Utils.DebugViewer.DebugView.MsgSubTypes.None, "frmMain", "btnOpen_Click", strText);
			}
		}

		/// <summary>
		/// XML_eSave is called directly on the form, unlike XML_eLoad, and its status is reduced to
		/// a bool: any value other than OK, a warning included, is reported as a failure.
		/// </summary>
		private void btnSave_Click(object sender, EventArgs e)
		{
			try
			{
				bool bOp;
				string strText = "Start.";

				Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.InfoEx, Utils.DebugViewer.DebugView.MsgSubTypes.None, "frmMain", "btnSave_Click", strText);

				bOp = true;

				stsMain_lblStatus.Text = "שומר נתונים לקובץ התצורה...";
				stsMain.Refresh();

				// Screen_SetState(true) runs before the save and whatever its outcome.
				Screen_SetState(true);

				bOp = (XML_eSave() == DalriNia.FileConfig.XMLFileStatus.OK);

				if (bOp)
				{
					strText = "XML-File Saved OK.";
					Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.InfoEx, Utils.DebugViewer.DebugView.MsgSubTypes.None, "frmMain", "btnSave_Click", strText);
				}
				else
				{
					strText = "XML-File saving error...";
					Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.Warning, Utils.DebugViewer.DebugView.MsgSubTypes.None, "frmMain", "btnSave_Click", strText);
				}

				// The status text and sound follow bOp; only the log entry records the failure,
				// not which status caused it.
				stsMain_lblStatus.Text = bOp ? "הנתונים נשמרו לקובץ התצורה בהצלחה." : "טעות בשמירת קובץ תצורה...";
				stsMain.Refresh();

				Utils.Sounds.Sounds.bSound(bOp ? Utils.Sounds.Sounds.SoundTypes.Success : Utils.Sounds.Sounds.SoundTypes.Warning);

				strText = "End.";
				Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.Info, Utils.DebugViewer.DebugView.MsgSubTypes.None, "frmMain", "btnSave_Click", strText);
			}
			catch (Exception ex)
			{
				string strText = "Fatal Error..." + ex.Message;
				Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.Error, Utils.DebugViewer.DebugView.MsgSubTypes.None, "frmMain", "btnSave_Click", strText);
			}
		}

		/// <summary>
		/// Close returns to this method, so the status text and End log below still run afterwards.
		/// </summary>
		private void btnClose_Click(object sender, EventArgs e)
		{
			try
			{
				string strText = "Start.";

				Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.InfoEx, Utils.DebugViewer.DebugView.MsgSubTypes.None, "frmMain", "btnClose_Click", strText);

				stsMain_lblStatus.Text = "יוצא מהיישום...";
				stsMain.Refresh();

				this.Close();

				stsMain_lblStatus.Text = "המסך מאותחל.";

				strText = "End.";
				Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.Info, Utils.DebugViewer.DebugView.MsgSubTypes.None, "frmMain", "btnClose_Click", strText);
			}
			catch (Exception ex)
			{
				string strText = "Fatal Error..." + ex.Message;
				Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.Error, Utils.DebugViewer.DebugView.MsgSubTypes.None, "frmMain", "btnClose_Click", strText);
			}
		}

		/// <summary>
		/// An OpenFileDialog serves as a folder picker: it is seeded from the textbox, accepts any
		/// file name, and only the folder of the chosen path is stored back, ending in a separator.
		/// </summary>
		private void btnArchive_Browse_Click(object sender, EventArgs e)
		{
			try
			{
				char chrText;
				string strText;
				// "---" and "." mark "no usable file" and "no usable folder"; "." is replaced by
				// the current directory below, and "---" goes into the dialog's FileName box as
				// is.
				string strFile = "---";
				string strDir = ".";
				System.Windows.Forms.OpenFileDialog theFileDialog = new System.Windows.Forms.OpenFileDialog();

				strText = "Start.";
				Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.InfoEx, Utils.DebugViewer.DebugView.MsgSubTypes.None, "frmMain", "btnArchive_Browse_Click", strText);

				if ((tbxArchiveFilesSavePath.Text != null) && (string.IsNullOrWhiteSpace(tbxArchiveFilesSavePath.Text) == false))
				{
					try
					{
						// The text cannot be empty here because whitespace-only text was rejected
						// above, so Last() has a character to return.
						strText = tbxArchiveFilesSavePath.Text.Trim();
						chrText = strText.Last();
						// Text with no extension and no trailing separator is treated as a folder.
						// Example: C:\Arc becomes C:\Arc\, so FileInfo gives Name "" (file stays
						// "---") and DirectoryName C:\Arc.
						if ((Path.HasExtension(strText) == false) &&
						    (chrText != Path.DirectorySeparatorChar) &&
						    (chrText != Path.AltDirectorySeparatorChar))
						    {
							    strText = strText + Path.DirectorySeparatorChar;
						    }

						// FileInfo throws on an invalid path; the inner catch resets both markers
						// and logs a warning, so the dialog still opens.
						FileInfo objFileInfo = new FileInfo(strText);

						strText = objFileInfo.Name;
						// A file name is kept only when that file exists, otherwise "---".
						strFile = ((strText != null) && (string.IsNullOrWhiteSpace(strText) == false) && (objFileInfo.Exists == true)) ? (strText.Trim()) : ("---");

						strText = objFileInfo.DirectoryName;
						// The null test runs first, so for a root such as C:\, where DirectoryName
						// is null, Directory is never dereferenced.
						strDir = ((strText != null) && (string.IsNullOrWhiteSpace(strText) == false) && (objFileInfo.Directory.Exists == true)) ? (strText.Trim()) : (".");

						strText = "Initial Dir - \"" + strDir + "\" , Initial File - \"" + strFile + "\".";
						Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.InfoEx, Utils.DebugViewer.DebugView.MsgSubTypes.None, "frmMain", "btnArchive_Browse_Click", strText);
					}
					catch (Exception ex)
					{
						strFile = "---";
						strDir = ".";

						strText = "Failure getting initial Dir & Filename..." + ex.Message;
						Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.Warning, Utils.DebugViewer.DebugView.MsgSubTypes.None, "frmMain", "btnArchive_Browse_Click", strText);
					}
				}

				// If the current directory cannot be read, "." stays as the initial directory.
				if (strDir == ".")
				{
					try
					{
						strDir = Directory.GetCurrentDirectory();
					}
					catch
					{
						strDir = ".";
					}
				}


				theFileDialog.InitialDirectory = strDir;
				theFileDialog.FileName         = strFile;

				// The user may type a name that does not exist, but the folder part must exist,
				// since only the folder is used.
				theFileDialog.CheckFileExists = false;
				theFileDialog.CheckPathExists = true;
				theFileDialog.Title           = "ספריית ארכיב";

				if (theFileDialog.ShowDialog() == DialogResult.OK)
				{
					strText = theFileDialog.FileName;

					if ((strText != null) && (string.IsNullOrWhiteSpace(strText) == false))
					{
						strText = strText.Trim();

						try
						{
							FileInfo objFileInfo = new FileInfo(strText);

							strText = objFileInfo.DirectoryName;

							if ((strText != null) && (string.IsNullOrWhiteSpace(strText) == false))
							{
								if ((strText.EndsWith(@"\") == false) && (strText.EndsWith(@"/") == false))
									strText = strText + @"\";
							}
							else
							{
								strText = strText + @"\";
							}
						}
						catch
						{
							// A path that FileInfo rejects empties the textbox; cancelling the
							// dialog leaves the textbox as it was.
							strText = "";
						}
					}
					else
					{
						strText = "";
					}

					tbxArchiveFilesSavePath.Text = strText;
				}

				strText = "End.";
				Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.Info, Utils.DebugViewer.DebugView.MsgSubTypes.None, "frmMain", "btnArchive_Browse_Click", strText);
			}
			catch (Exception ex)
			{
				string strText = "Fatal Error..." + ex.Message;
				Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.Error, Utils.DebugViewer.DebugView.MsgSubTypes.None, "frmMain", "btnArchive_Browse_Click", strText);
			}
		}

		/// <summary>
		/// Same steps as btnArchive_Browse_Click, applied to tbxArchiveEx_FilesSavePath with its
		/// own dialog title; the trailing-separator test uses the Path separator constants.
		/// </summary>
		private void btnArchiveEx_Browse_Click(object sender, EventArgs e)
		{
			try
			{
				char chrText;
				string strText;
				string strFile = "---";
				string strDir = ".";
				System.Windows.Forms.OpenFileDialog theFileDialog = new System.Windows.Forms.OpenFileDialog();

				strText = "Start.";
				Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.InfoEx, Utils.DebugViewer.DebugView.MsgSubTypes.None, "frmMain", "btnArchiveEx_Browse_Click", strText);

				if ((tbxArchiveEx_FilesSavePath.Text != null) && (string.IsNullOrWhiteSpace(tbxArchiveEx_FilesSavePath.Text) == false))
				{
					try
					{
						strText = tbxArchiveEx_FilesSavePath.Text.Trim();
						chrText = strText.Last();
						if ((Path.HasExtension(strText) == false) &&
						    (chrText != Path.DirectorySeparatorChar) &&
						    (chrText != Path.AltDirectorySeparatorChar))
						    {
							    strText = strText + Path.DirectorySeparatorChar;
						    }

						FileInfo objFileInfo = new FileInfo(strText);

						strText = objFileInfo.Name;
						strFile = ((strText != null) && (string.IsNullOrWhiteSpace(strText) == false) && (objFileInfo.Exists == true)) ? (strText.Trim()) : ("---");

						strText = objFileInfo.DirectoryName;
						strDir = ((strText != null) && (string.IsNullOrWhiteSpace(strText) == false) && (objFileInfo.Directory.Exists == true)) ? (strText.Trim()) : (".");

						strText = "Initial Dir - \"" + strDir + "\" , Initial File - \"" + strFile + "\".";
						Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.InfoEx, Utils.DebugViewer.DebugView.MsgSubTypes.None, "frmMain", "btnArchiveEx_Browse_Click", strText);
					}
					catch (Exception ex)
					{
						strFile = "---";
						strDir = ".";

						strText = "Failure getting initial Dir & Filename..." + ex.Message;
						Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.Warning, Utils.DebugViewer.DebugView.MsgSubTypes.None, "frmMain", "btnArchiveEx_Browse_Click", strText);
					}
				}

				if (strDir == ".")
				{
					try
					{
						strDir = Directory.GetCurrentDirectory();
					}
					catch
					{
						strDir = ".";
					}
				}


				theFileDialog.InitialDirectory = strDir;
				theFileDialog.FileName         = strFile;

				theFileDialog.CheckFileExists = false;
				theFileDialog.CheckPathExists = true;
				theFileDialog.Title           = "ספריית ארכיב משני";

				if (theFileDialog.ShowDialog() == DialogResult.OK)
				{
					strText = theFileDialog.FileName;

					if ((strText != null) && (string.IsNullOrWhiteSpace(strText) == false))
					{
						strText = strText.Trim();

						try
						{
							FileInfo objFileInfo = new FileInfo(strText);

							strText = objFileInfo.DirectoryName;

							if ((strText != null) && (string.IsNullOrWhiteSpace(strText) == false))
							{
								// When a folder was found, the stored value always ends in exactly
								// one separator.
								if ((strText.EndsWith(Path.DirectorySeparatorChar.ToString()) == false) &&
								    (strText.EndsWith(Path.AltDirectorySeparatorChar.ToString()) == false))
								    {
									    strText = strText + Path.DirectorySeparatorChar;
								    }
							}
							else
							{
								strText = strText + Path.DirectorySeparatorChar;
							}
						}
						catch
						{
							strText = "";
						}
					}
					else
					{
						strText = "";
					}

					tbxArchiveEx_FilesSavePath.Text = strText;
				}

				strText = "End.";
				Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.Info, Utils.DebugViewer.DebugView.MsgSubTypes.None, "frmMain", "btnArchiveEx_Browse_Click", strText);
			}
			catch (Exception ex)
			{
				string strText = "Fatal Error..." + ex.Message;
				Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.Error, Utils.DebugViewer.DebugView.MsgSubTypes.None, "frmMain", "btnArchiveEx_Browse_Click", strText);
			}
		}
		
		/// <summary>
		/// The dialog always starts in the current directory, whatever tbxPrg_PrintLine holds, and
		/// the full chosen file path, not just its folder, goes into that textbox.
		/// </summary>
		private void btnPrg_PrintFileBrowse_Click(object sender, EventArgs e)
		{
			try
			{
				string strDir, strText;
				System.Windows.Forms.OpenFileDialog theFileDialog = new System.Windows.Forms.OpenFileDialog();

				strText = "Start.";
				Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.InfoEx, Utils.DebugViewer.DebugView.MsgSubTypes.None, "frmMain", "btnPrg_PrintFileBrowse_Click", strText);

				strDir = "";
				theFileDialog.Title = "אנא בחר\\י קובץ להדפסה...";
				try
				{
					strDir = Directory.GetCurrentDirectory();
				}
				catch
				{
					strDir = ".";
				}
				// OpenFileDialog's CheckFileExists is left at its default, so the user can only
				// confirm an existing file.
				theFileDialog.InitialDirectory = strDir;

				if (theFileDialog.ShowDialog() == DialogResult.OK)
				{
					strDir = theFileDialog.FileName;
					tbxPrg_PrintLine.Text = strDir;
				}

				strText = "End.";
				Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.Info, Utils.DebugViewer.DebugView.MsgSubTypes.None, "frmMain", "btnPrg_PrintFileBrowse_Click", strText);
			}
			catch (Exception ex)
			{
				string strText = "Fatal Error..." + ex.Message;
				Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.Error, Utils.DebugViewer.DebugView.MsgSubTypes.None, "frmMain", "btnPrg_PrintFileBrowse_Click", strText);
			}
		}

		/// <summary>
		/// Makes sure a sample bitmap exists in the current directory, creating a 700 by 100 blank
		/// one if it is missing, then opens Paint so it can be edited; the edited file is picked
		/// afterwards through the browse button.
		/// </summary>
		private void btnPrg_PrintFileCreate_Click(object sender, EventArgs e)
		{
			try
			{
				System.Windows.Forms.FolderBrowserDialog theFileDialog = new System.Windows.Forms.FolderBrowserDialog();

				bool bExistCheck;
				string strText;
				string strFileName;
				string strParams;

				strText = "Start.";
				Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.InfoEx, Utils.DebugViewer.DebugView.MsgSubTypes.None, "frmMain", "btnPrg_PrintFileCreate_Click", strText);

				// The path is relative, so it resolves against the current directory, the same
				// directory given to Paint as its working directory.
				strFileName = "." + Path.DirectorySeparatorChar + "Panini_AGP4.bmp";
				bExistCheck = File.Exists(strFileName);

				if (bExistCheck == false)
				{
					// A byte of 255 sets every bit, so every pixel uses palette index 1, which is
					// white in the default 1-bit palette.
					if (bCreateBitonalBmpFile(strFileName, 700, 100, 255) == true)
					{
						// The half-second sleep blocks the UI thread before existence is checked
						// again.
						Thread.Sleep(500);
						bExistCheck = File.Exists(strFileName);

						strText = "Check Existance (2nd) - " + bExistCheck.ToString();
						Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.InfoEx, Utils.DebugViewer.DebugView.MsgSubTypes.None, "frmMain", "btnPrg_PrintFileCreate_Click", strText);
					}
				}

				// If the file is still missing, the instructions box is shown but the method goes
				// on and starts Paint anyway.
				if (bExistCheck == false)
				{
					strText = "Print BMP-File not exist...";
					Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.Warning, Utils.DebugViewer.DebugView.MsgSubTypes.None, "frmMain", "btnPrg_PrintFileCreate_Click", strText);

					MessageBox.Show("קובץ דוגמת הדפסה לא קיים, אנא צרו אותו עצמאית:\n\n" +
							" - קובץ הדפסה מסוג \"Monochrom-BMP\".\n" +
							" - גובה התמונה 100 פיקסלים.\n" +
							" - רוחב התמונה כנדרש (100-800 פיקסלים בדרך כלל).\n\n" +
							"בסיום אנא שימרו את הקובץ, ובחרו אותו בעזרת כפתור \"עיין\".\n\n" +
							strFileName + "\n",
							"\"WellaRia\" Message...",
							MessageBoxButtons.OK,
							MessageBoxIcon.Hand,
							MessageBoxDefaultButton.Button1,
							(MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading));
				}

				try
				{
					System.Diagnostics.ProcessStartInfo objProcessStartInfo = new System.Diagnostics.ProcessStartInfo();

					objProcessStartInfo.WorkingDirectory = Directory.GetCurrentDirectory();
					objProcessStartInfo.FileName = "mspaint.exe";

					// With no file, Paint starts with empty arguments and opens a blank image.
					strParams = bExistCheck ? (strFileName) : ("");

					objProcessStartInfo.Arguments = strParams;

					// Process.Start returns without waiting for Paint; nothing here watches for
					// the file being saved.
					System.Diagnostics.Process.Start(objProcessStartInfo);
				}
				catch (Exception ex)
				{
					// A launch failure is shown as a warning dialog and does not reach the outer
					// catch.
					strText = "Failure executing \"MSPaint\"..." + ex.Message;
					Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.Warning, Utils.DebugViewer.DebugView.MsgSubTypes.None, "frmMain", "btnPrg_PrintFileCreate_Click", strText);

					MessageBox.Show("שגיאה בהפעלת תוכנית צייר...\n" +
							"אנא נסו שוב, או צרו את קובץ ההדפסה באופן עצמאי:\n\n" +
							" - קובץ הדפסה מסוג \"Monochrom-BMP\".\n" +
							" - גובה התמונה 100 פיקסלים.\n" +
							" - רוחב התמונה כנדרש (100-800 פיקסלים בדרך כלל).\n\n" +
							"בסיום אנא שימרו את הקובץ, ובחרו אותו בעזרת כפתור \"עיין\".\n",
							"\"WellaRia\" Message...",
							MessageBoxButtons.OK,
							MessageBoxIcon.Hand,
							MessageBoxDefaultButton.Button1,
							(MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading));
				}

				strText = "End.";
				Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.Info, Utils.DebugViewer.DebugView.MsgSubTypes.None, "frmMain", "btnPrg_PrintFileCreate_Click", strText);
			}
			catch (Exception ex)
			{
				string strText = "Fatal Error..." + ex.Message;
				Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.Error, Utils.DebugViewer.DebugView.MsgSubTypes.None, "frmMain", "btnPrg_PrintFileCreate_Click", strText);
			}
		}

		/// <summary>
		/// Returns false without writing for a null or blank name or a non-positive size; otherwise
		/// builds a 1-bit indexed bitmap whose every data byte equals byBkgnd and saves it as BMP,
		/// returning true. Any exception, a failed save included, is logged and turns into false.
		/// </summary>
		private bool bCreateBitonalBmpFile(string strFileName, int iWidth, int iHeight, byte byBkgnd)
		{
			try
			{
				bool bOp;
				int iStride;
				string strText;

				strText = "Start(File=\"" + strFileName + "\" , W=" + iWidth.ToString() + " , H=" + iHeight.ToString() + " , Val=0x" + byBkgnd.ToString("X2") + ").";
				Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.InfoEx, Utils.DebugViewer.DebugView.MsgSubTypes.None, "frmMain", "bCreateBitonalBmpFile", strText);

				bOp = true;

				// Trimming before the empty test makes a whitespace-only name count as empty.
				if (strFileName != null)
					strFileName = strFileName.Trim();

				if ((strFileName == null) || (strFileName == String.Empty))
					bOp = false;

				if ((iWidth <= 0) || (iHeight <= 0))
					bOp = false;

				if (bOp == false)
				{
					strText = "Input-Params mismatch...";
					Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.InfoEx, Utils.DebugViewer.DebugView.MsgSubTypes.None, "frmMain", "bCreateBitonalBmpFile", strText);
				}

				if (bOp == true)
				{
					Bitmap objBitmap = new Bitmap(iWidth, iHeight, PixelFormat.Format1bppIndexed);

					BitmapData objBitmapData = objBitmap.LockBits(new Rectangle(0, 0, iWidth, iHeight), ImageLockMode.WriteOnly, PixelFormat.Format1bppIndexed);

					// iStride holds the total byte count of the locked buffer, not one row.
					// Example: 700 pixels at 1 bit need 88 bytes per row (87.5 rounded up, already
					// a multiple of 4), so 88 × 100 = 8800 bytes.
					iStride = objBitmapData.Stride * objBitmapData.Height;
					byte[] byBmpBits = new byte[iStride];

					// Each byte covers eight pixels, so 255 makes all of them index 1 and 0 all
					// index 0; padding bits past the width are written too but are not pixels.
					for (int i = 0; i < iStride; i++)
					{
						byBmpBits[i] = byBkgnd;
					}

					// The copy must fall between LockBits and UnlockBits, while Scan0 points at
					// the locked pixel buffer.
					Marshal.Copy(byBmpBits, 0, objBitmapData.Scan0, iStride);

					objBitmap.UnlockBits(objBitmapData);

					objBitmap.Save(strFileName, System.Drawing.Imaging.ImageFormat.Bmp);
				}

				// The End entry is logged as Info on success and as Warning on rejected input.
				strText = "End";
				strText += bOp ? "(OK)." : "(ERROR).";
				Utils.DebugViewer.DebugView.Write(bOp ? Utils.DebugViewer.DebugView.MsgTypes.Info : Utils.DebugViewer.DebugView.MsgTypes.Warning, Utils.DebugViewer.DebugView.MsgSubTypes.None, "frmMain", "bCreateBitonalBmpFile", strText);

				return bOp;
			}
			catch (Exception ex)
			{
				string strText = "Fatal Error..." + ex.Message;
				Utils.DebugViewer.DebugView.Write(Utils.DebugViewer.DebugView.MsgTypes.Error, Utils.DebugViewer.DebugView.MsgSubTypes.None, "frmMain", "bCreateBitonalBmpFile", strText);
				return false;
			}
		}
		#endregion
	}
}
