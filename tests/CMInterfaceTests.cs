using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;
using CM_Interface;
using CM_Interface.CMPrint;
using COMPortTerminal;
using Xunit;
using Rc = CM_Interface.CMIfc.CMResultTypes_General;
using Answer = CM_Interface.CMIfc.CMAnswerTypes;

public class CMInterfaceTests
{
    /// <summary>
    /// The two lines differ in one digit, so each decoded result can be matched to its document.
    /// </summary>
    const string c_strLine1 = ":0000001234<12:34511>0000567890<";
    const string c_strLine2 = ":0000001235<12:34511>0000567890<";

    /// <summary>The CM stand-in on a pseudo-terminal pair made by socat; CMIfc's port setting points at the other end.</summary>
    sealed class Device : IDisposable
    {
        readonly Process m_socat, m_device;

        public Device(params string[] astrDocs)
        {
            string dir = TestUtil.NewDir("cm");
            string strList = Path.Combine(dir, "documents.txt");
            File.WriteAllLines(strList, astrDocs);
            CMIfc.CM_strPortName = Path.Combine(dir, "ttyCM");
            // socat joins two pty ends: CMIfc opens one and the device process the other. The wait
            // for the link is up to 5 s (50 × 100 ms).
            m_socat = Process.Start(new ProcessStartInfo("socat", $"pty,raw,echo=0,link={CMIfc.CM_strPortName} pty,raw,echo=0,link={CMIfc.CM_strPortName}.dev") { UseShellExecute = false });
            for (int i = 0; (i < 50) && !File.Exists(CMIfc.CM_strPortName + ".dev"); i++)
                Thread.Sleep(100);

            var opened = new ManualResetEventSlim();
            m_device = new Process { StartInfo = new ProcessStartInfo("mono", $"{Path.Combine(TestUtil.BinDir, "CMDevice.exe")} {CMIfc.CM_strPortName}.dev {strList}") { UseShellExecute = false, RedirectStandardOutput = true } };
            // Any output line counts as the device having opened its end.
            m_device.OutputDataReceived += (s, e) => opened.Set();
            m_device.Start();
            m_device.BeginOutputReadLine();
            Assert.True(opened.Wait(10000), "the stand-in opens its end");
        }

        public void Dispose()
        {
            foreach (Process p in new[] { m_device, m_socat })
            {
                // Kill throws InvalidOperationException for a process that has already exited;
                // that is ignored.
                try { p.Kill(); p.WaitForExit(5000); } catch (InvalidOperationException) { }
            }
        }
    }

    [Fact]
    public void Connect_OpensThePortAndIdentifiesTheDevice()
    {
        using (new Device())
        {
            var cm = new CMIfc();
            try
            {
                Assert.Equal(Rc.L0_Ok, cm.CM_eConnect());
                Assert.Equal(CMIfc.CMTypes.CM2, cm.eCMType);
                Assert.Equal("CM0000001", cm.CM_strSerialNo);
                string strPort = "";
                Assert.True(cm.m_clsUart.UART_bIsConnectionOpen(ref strPort));
                Assert.Equal(CMIfc.CM_strPortName, strPort);
            }
            finally { cm.CM_eDisconnect(); }
        }
    }

    [Fact]
    public void FedDocuments_AreQueuedRaisedAndDecoded_ThenTheJam()
    {
        var answers = new BlockingCollection<string>();
        // As CI3GS's handler: one answer taken from the queue per event.
        ComPorts.ComPortEv_CMDataReady handler = (s, e) =>
        {
            // The event comes from the port's thread. Exactly one dequeue per event, under the
            // queue's lock, keeps answers and events paired.
            lock (UART.m_buflock_objCMParserAnswer)
                answers.Add(e.CM_strAnswer + "|" + UART.m_buf_strCMParserAnswer.Dequeue());
        };
        using (new Device(c_strLine1, c_strLine2, "ERR1B"))
        {
            var cm = new CMIfc();
            ComPorts.EvtDlgt_CMDataReady += handler;
            try
            {
                Assert.Equal(Rc.L0_Ok, cm.CM_eConnect());
                var decoded = new List<string>();
                for (int i = 0; i < 3; i++)
                {
                    Assert.Equal(Rc.L0_Ok, cm.CM_eStartFeeding());
                    Assert.True(answers.TryTake(out string strEvent, 5000), "document " + i);
                    string[] astr = strEvent.Split('|');
                    // The answer in the event must equal the one taken from the queue.
                    Assert.Equal(astr[0], astr[1]);
                    // eSetMainAnswer_Cmd is called with m_lock_objDataAccess held, here and in the
                    // theory below.
                    lock (CMIfc.m_lock_objDataAccess)
                        decoded.Add(cm.eSetMainAnswer_Cmd(ComPorts.UartTxRxReturnCodes.OK, Answer.Document, astr[1], false) + " " + astr[1]);
                }
                // The third answer, ERR1B, decodes to a jam.
                Assert.Equal(new[] { "L0_Ok " + c_strLine1, "L0_Ok " + c_strLine2, "DocMagErrDocumentJamError ERR1B" }, decoded);
                Assert.Equal(Rc.L0_Ok, cm.CM_eEject());
            }
            finally
            {
                ComPorts.EvtDlgt_CMDataReady -= handler;
                cm.CM_eDisconnect();
            }
        }
    }

    [Fact]
    public void Print_TranslatesMarkupAndWritesAmountsInHebrew()
    {
        var strbCM = new StringBuilder();
        Assert.True(sclsCMPrint.bTranslatePrintStrToCM(new CMIfc.CM_CmdOptions_Print(), "/X010/Y005<HELLO 123>", strbCM, 1024, "000000"));
        Assert.Equal("X050Y035S3<HELLO 123>F ", strbCM.ToString());   // each line ends with a space
        strbCM.Clear();   // a left edge past 999 is held at the field's last value
        Assert.True(sclsCMPrint.bTranslatePrintStrToCM(new CMIfc.CM_CmdOptions_Print(), "/X200/Y005<A>", strbCM, 1024, "000000"));
        Assert.Equal("X999Y035S3<A>F ", strbCM.ToString());

        var strbHeb = new StringBuilder();
        var strbNum = new StringBuilder();
        // 1234.50 gives the grouped figure 1,234.50 and the amount in words, with the agorot left
        // as digits.
        Assert.True(sclsCMPrint.bConvertStrNums2StrHeb(true, "1234.50", strbHeb, strbNum));
        Assert.Equal("1,234.50", strbNum.ToString());
        Assert.Equal("אלף מאתיים שלושים וארבעה ש\"ח ו- 50 אג' בלבד", strbHeb.ToString());
    }

    [Fact]
    public void StopAndDisconnect_EndFeedingAndCloseThePort()
    {
        using (new Device())
        {
            var cm = new CMIfc();
            Assert.Equal(Rc.L0_Ok, cm.CM_eConnect());
            Assert.Equal(Rc.L0_Ok, cm.CM_eStartFeeding());   // empty feeder: the read waits
            Assert.Equal(Rc.L0_Ok, cm.CM_eStopFeeding());
            Assert.Equal(Rc.L0_Ok, cm.CM_eDisconnect());

            string strPort = "";
            Assert.False(cm.m_clsUart.UART_bIsConnectionOpen(ref strPort));
            // After disconnect the type is Unknown again, and feeding fails with L0_ErrUart.
            Assert.Equal(CMIfc.CMTypes.Unknown, cm.eCMType);
            Assert.Equal(Rc.L0_ErrUart, cm.CM_eStartFeeding());
            Assert.Equal(Rc.L0_Ok, cm.CM_eConnect());   // the port was let go and opens again
            cm.CM_eDisconnect();
        }
    }

    [Fact]
    public void Parser_Framing()
    {
        // Parser state is static, so the lock is held for the whole test to keep other frames out.
        lock (CM_Interface.Parser.Parser.m_lock_objDataAccess)
        {
            Assert.Equal("\u0002I|x\u0003\r\n", CM_Interface.Parser.Parser.strWrapper("I||x", true));
            Assert.Equal("<STX>I<ETX><CR><LF>", CM_Interface.Parser.Parser.strAdjustRsString4Display("\u0002I\u0003\r\n"));

            // Clears any state left by earlier reads.
            CM_Interface.Parser.Parser.bReset();
            Assert.Equal(new[] { "ABC" }, Unwrap("\u0002A", "BC\u0003\r\n"));                 // one frame in two reads
            Assert.Equal(new[] { "1", "2" }, Unwrap("\u00021\u0003\r\n\u00022\u0003"));     // two frames in one read
            Assert.Equal(new[] { "OK" }, Unwrap("xy\r\n\u0003\u0002O", "K\u0003zz"));       // noise outside frames
            Assert.Equal(new[] { "NEW" }, Unwrap("\u0002OLD\u0002NEW\u0003"));              // STX starts the frame again
            // A partial frame stays pending and is not returned.
            Assert.Empty(Unwrap("\u0002PART"));
            CM_Interface.Parser.Parser.bReset();                                            // a partial frame is dropped
            Assert.Equal(new[] { "NEXT" }, Unwrap("REST\u0003\u0002NEXT\u0003"));
        }
    }

    /// <summary>Each read as ComPorts feeds it: char by char into a builder of its own.</summary>
    static List<string> Unwrap(params string[] astrReads)
    {
        var frames = new List<string>();
        foreach (string strRead in astrReads)
        {
            // Each read gets a fresh builder, so a frame split across reads is carried by the
            // Parser's state, not by the builder.
            var strb = new StringBuilder();
            foreach (char ch in strRead)
                if (CM_Interface.Parser.Parser.bUnWrapper2(ch, strb))
                    frames.Add(strb.ToString());
        }
        return frames;
    }

    [Theory]
    [InlineData(ComPorts.UartTxRxReturnCodes.OK, Answer.Document, ":00000?1234<12:34511>0000567890<", Rc.DocMagErrMagError)]
    [InlineData(ComPorts.UartTxRxReturnCodes.OK, Answer.Document, "", Rc.DocNotReadyToTransportError)]
    [InlineData(ComPorts.UartTxRxReturnCodes.OK, Answer.Document, "ERR12", Rc.DocNotReadyToTransportError)]
    [InlineData(ComPorts.UartTxRxReturnCodes.OK, Answer.Document, "ERR1D", Rc.DocMagErrTornOffError)]
    [InlineData(ComPorts.UartTxRxReturnCodes.OK, Answer.Document, "ERR1A", Rc.DocMagErrMagError)]
    [InlineData(ComPorts.UartTxRxReturnCodes.OK, Answer.Document, "ERRF2", Rc.DocMagErrGeneralError)]
    [InlineData(ComPorts.UartTxRxReturnCodes.ERR_Timeout, Answer.Ack, "", Rc.L0_ErrUart)]
    [InlineData(ComPorts.UartTxRxReturnCodes.OK, Answer.Ack, "NO", Rc.L0_ErrAnswer)]
    [InlineData(ComPorts.UartTxRxReturnCodes.OK, Answer.Identity, "13", Rc.L0_ErrAnswer)]
    public void Answers_DecodeToTheirResults(ComPorts.UartTxRxReturnCodes eUartRc, Answer eType, string strAnswer, Rc eExpected)
    {
        lock (CMIfc.m_lock_objDataAccess)
            Assert.Equal(eExpected, new CMIfc().eSetMainAnswer_Cmd(eUartRc, eType, strAnswer, false));
    }
}
