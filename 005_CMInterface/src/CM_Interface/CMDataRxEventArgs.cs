using System;

namespace CM_Interface
{
    /// <summary>
    /// Raised by ComPorts.EvtDlgt_CMDataReady with the first whole answer the parser unwrapped after
    /// the data-ready gate was opened. The same answer also stands in UART.m_buf_strCMParserAnswer.
    /// </summary>
    public class CMDataRxEventArgs : EventArgs
    {
        public string CM_strAnswer { get; set; }
    }
}
