using System;
using System.Threading;

// ReSharper disable once CheckNamespace
namespace PRIRENIX
{
    /// <summary>
    /// Helpers that bring a form in front of other windows.
    /// </summary>
    public static class FormExtensions
    {
        /// <summary>
        /// Behaviour depends on frmChequeDetails.DlgOprMode_iFormTopMostMethode. Values 0 and 100
        /// take the first path and 1 and 101 the second. Modes 0 and 1 clear TopMost again, while
        /// 100 and 101 leave the form topmost. Any other value only writes the Start and End log
        /// entries. Exceptions are logged and never reach the caller.
        /// </summary>
        public static void SetFormTopMost(this System.Windows.Forms.Form form)
        {
            try
            {
                var logMessage = $"Start.";
                CI3CFL_Ifc.Utils.DebugViewer.DebugView.Write(CI3CFL_Ifc.Utils.DebugViewer.DebugView.MsgTypes.Info, CI3CFL_Ifc.Utils.DebugViewer.DebugView.MsgSubTypes.None, typeof(frmChequeDetails).Name, System.Reflection.MethodBase.GetCurrentMethod().Name, logMessage);
                /*
                Possible to determine the ways of displaying a form on the same thread
                or from another background thread is to use some code.

                 1) First of all, get thread id which is come form another background thread using "GetWindowThreadProcessId()" function.
 .                This API returns the identifier of the thread that created the specified window and, optionally,
 .                the identifier of the process that created the window.
 .                        Parameters
 .                            hWnd
.                             Type: HWND
.                                  A handle to the window.
.                             lpdwProcessId
.                             Type: LPDWORD
.                                  A pointer to a value that receives the process identifier.
.                                  If this parameter is not NULL, GetWindowThreadProcessId copies the identifier
.                                  of the process to the DWORD value to which the parameter points;
.                                  otherwise it does not.           
.                             So we want the "thread identifier" if our form is displaying from main thread or another background thread.                           
 */
                /*        
                 2) After that call "GetCurrentThreadId()" function to determine what thread is this or from where we are calling "Show()" function,
.                    whether it is displaying from main thread or another background thread?
.                    The  "GetCurrentThreadId()" function retrieves the thread identifier of the calling thread.
.                management program should not currently assume that thread identifiers are unique
.                across processes, nor that a thread identifier will not be currently in use by
.                two threads.
.                 Return value
.                     Type: DWORD
.                               The return value is the thread identifier of the calling thread.
 */
                if (frmChequeDetails.DlgOprMode_iFormTopMostMethode == 0 || frmChequeDetails.DlgOprMode_iFormTopMostMethode == 100)
                {
                    logMessage = "Old TopMost Methode.";
                    CI3CFL_Ifc.Utils.DebugViewer.DebugView.Write(CI3CFL_Ifc.Utils.DebugViewer.DebugView.MsgTypes.Info, CI3CFL_Ifc.Utils.DebugViewer.DebugView.MsgSubTypes.None, typeof(frmChequeDetails).Name, System.Reflection.MethodBase.GetCurrentMethod().Name, logMessage);

                    // Setting TopMost lifts the form above other windows. In mode 0 it is cleared
                    // straight away, so the form keeps its place without staying pinned over other
                    // applications.
                    form.Show();
                    form.BringToFront();
                    form.TopMost = true;
                    // The sleeps block the calling thread, about 200 ms in this branch, and no
                    // messages are processed meanwhile. Refresh repaints at once instead of
                    // waiting for the blocked message loop.
                    Thread.Sleep(50); form.Refresh(); Thread.Sleep(50);
                    if (frmChequeDetails.DlgOprMode_iFormTopMostMethode == 0)
                        form.TopMost = false;
                    form.Activate();
                    form.Focus();
                    Thread.Sleep(50); form.Refresh(); Thread.Sleep(50);
                }
                /*
                 3) Now if above two functions return same value, then we can say our form is showing from main thread
.                    Otherwise our form is coming from other thread, And need to bring it in main thread by attaching the process.
.                    To attach the process use the "AttachThreadInput()" function.
 */
                if (frmChequeDetails.DlgOprMode_iFormTopMostMethode == 1 || frmChequeDetails.DlgOprMode_iFormTopMostMethode == 101)
                {
                    logMessage = "New TopMost Methode.";
                    CI3CFL_Ifc.Utils.DebugViewer.DebugView.Write(CI3CFL_Ifc.Utils.DebugViewer.DebugView.MsgTypes.Info, CI3CFL_Ifc.Utils.DebugViewer.DebugView.MsgSubTypes.None, typeof(frmChequeDetails).Name, System.Reflection.MethodBase.GetCurrentMethod().Name, logMessage);
                    System.IntPtr iFormHandle = System.IntPtr.Zero;
                    uint DialogThreadId = 0;
                    uint iForeThread = 0;
                    bool ThreadsAreAttached = false;
                    try
                    {
                        iFormHandle = form.Handle; //This is necessary to make sure the handle (HWND) has already been created...
                        DialogThreadId = Win32Global_App.W32.GetCurrentThreadId();
                        iForeThread = Win32Global_App.W32.GetWindowThreadProcessId(Win32Global_App.W32.GetForegroundWindow(), IntPtr.Zero);
                        // the function returns the identifier of the thread that created the specified window and, optionally, the identifier of the process that created the window.
                        bool DebugMethodeInUse = true;
                        // Input is attached only when the foreground window belongs to another
                        // thread, because Windows refuses to attach a thread to itself. Sharing
                        // input with the foreground thread lets this thread take activation and
                        // focus.
                        int iRetVal = (DialogThreadId != iForeThread) ? 1 : 0;
                        ThreadsAreAttached = (iRetVal != 0);
                        if (iRetVal != 0)
                            Win32Global_App.W32.AttachThreadInput(iForeThread, DialogThreadId, true);

                        form.TopMost = true;
                        if (frmChequeDetails.DlgOprMode_iFormTopMostMethode == 1)
                            form.TopMost = false;

                        form.Show();
                        form.Activate();

                        // Detaching happens after Activate, and clearing the flag keeps the catch
                        // and finally blocks from detaching a second time.
                        if (iRetVal != 0)
                            Win32Global_App.W32.AttachThreadInput(iForeThread, DialogThreadId, false);
                        ThreadsAreAttached = false;
                        // DebugMethodeInUse is always true, so a beep sounds every time the
                        // threads were attached.
                        if (DebugMethodeInUse && iRetVal != 0)
                            Console.Beep();
                    }
                    catch (Exception e)
                    {
                        logMessage = "Error while displaying in new method..." + e.Message;
                        CI3CFL_Ifc.Utils.DebugViewer.DebugView.Write(CI3CFL_Ifc.Utils.DebugViewer.DebugView.MsgTypes.Error, CI3CFL_Ifc.Utils.DebugViewer.DebugView.MsgSubTypes.None, typeof(frmChequeDetails).Name, System.Reflection.MethodBase.GetCurrentMethod().Name, logMessage);
                        // An exception while attached must still detach here, or the two threads
                        // would keep sharing input.
                        if (ThreadsAreAttached)
                        {
                            try
                            {
                                Win32Global_App.W32.AttachThreadInput(iForeThread, DialogThreadId, false);
                                ThreadsAreAttached = false;
                            }
                            catch (Exception e2)
                            {
                                logMessage = "Detach Failure..." + e2.Message;
                                CI3CFL_Ifc.Utils.DebugViewer.DebugView.Write(CI3CFL_Ifc.Utils.DebugViewer.DebugView.MsgTypes.Error, CI3CFL_Ifc.Utils.DebugViewer.DebugView.MsgSubTypes.None, typeof(frmChequeDetails).Name, System.Reflection.MethodBase.GetCurrentMethod().Name, logMessage);
                            }
                        }
                    } //try/catch window process
                    finally
                    {
                        // The flag can only still be set here if the detach in the catch block
                        // itself failed, so this is the second attempt.
                        if (ThreadsAreAttached)
                        {
                            logMessage = "Finally Detaching foregroung process...";
                            CI3CFL_Ifc.Utils.DebugViewer.DebugView.Write(CI3CFL_Ifc.Utils.DebugViewer.DebugView.MsgTypes.Error, CI3CFL_Ifc.Utils.DebugViewer.DebugView.MsgSubTypes.None, typeof(frmChequeDetails).Name, System.Reflection.MethodBase.GetCurrentMethod().Name, logMessage);
                            try
                            {
                                Win32Global_App.W32.AttachThreadInput(iForeThread, DialogThreadId, false);
                                ThreadsAreAttached = false;
                            }
                            catch (Exception e2)
                            {
                                logMessage = "Detach Failure..." + e2.Message;
                                CI3CFL_Ifc.Utils.DebugViewer.DebugView.Write(CI3CFL_Ifc.Utils.DebugViewer.DebugView.MsgTypes.Error, CI3CFL_Ifc.Utils.DebugViewer.DebugView.MsgSubTypes.None, typeof(frmChequeDetails).Name, System.Reflection.MethodBase.GetCurrentMethod().Name, logMessage);
                            }
                        }
                    }
                }
                logMessage = $"End.";
                CI3CFL_Ifc.Utils.DebugViewer.DebugView.Write(CI3CFL_Ifc.Utils.DebugViewer.DebugView.MsgTypes.Warning, CI3CFL_Ifc.Utils.DebugViewer.DebugView.MsgSubTypes.None, typeof(frmChequeDetails).Name, System.Reflection.MethodBase.GetCurrentMethod().Name, logMessage);
            }
            catch (Exception e)
            {
                var logMessage = "Fatal Error..." + e.Message;
                CI3CFL_Ifc.Utils.DebugViewer.DebugView.Write(CI3CFL_Ifc.Utils.DebugViewer.DebugView.MsgTypes.Error, CI3CFL_Ifc.Utils.DebugViewer.DebugView.MsgSubTypes.None, typeof(frmChequeDetails).Name, System.Reflection.MethodBase.GetCurrentMethod().Name, logMessage);
            } // top level try / catch
            return;
        }

    }
}
