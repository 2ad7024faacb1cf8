// Stand-in for the CM cheque reader, a device on a serial line that CM_Interface's CMIfc drives. It speaks on the
// device end of a pseudo-terminal pair made by socat; CMIfc opens the other end (setting CM_PortName).
//   mono CMDevice.exe <device end> <list of documents> [type [serial number]]
// It answers the frames STX command ETX (CR LF) with frames STX answer ETX CR LF:
//   I -> "type;serial number" (default 13;CM0000001)
//   R -> the next line of the list: a code line, or an error answer ERR + status byte in hex (e.g. ERR1B, a jam);
//        when the list is used up, no answer (no document in the feeder)
//   S, E -> OK (stop feeding, eject); any other command -> ERRF2
// It ends when its end of the pair goes away (socat stopped).
using System;
using System.IO;
using System.Linq;
using System.Text;

static class Program
{
    const char STX = (char)0x02, ETX = (char)0x03;

    static int Main(string[] args)
    {
        string[] astrDocs = File.ReadAllLines(args[1]).Select(s => s.Trim()).Where(s => (s.Length > 0) && !s.StartsWith("#")).ToArray();
        string strIdentity = ((args.Length > 2) ? args[2] : "13") + ";" + ((args.Length > 3) ? args[3] : "CM0000001");
        int iNextDoc = 0;
        StringBuilder sbFrame = null;
        byte[] abyRead = new byte[256];

        using (FileStream fsLine = new FileStream(args[0], FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite, 1))
        {
            Console.WriteLine("CM stand-in on " + args[0] + ", " + astrDocs.Length + " documents.");
            try
            {
                int iRead;
                while ((iRead = fsLine.Read(abyRead, 0, abyRead.Length)) > 0)
                {
                    for (int i = 0; i < iRead; i++)
                    {
                        char ch = (char)abyRead[i];
                        if (ch == STX)
                        {
                            sbFrame = new StringBuilder();
                        }
                        else if ((ch == ETX) && (sbFrame != null))
                        {
                            string strCmd = sbFrame.ToString();
                            string strAnswer;
                            switch (strCmd)
                            {
                                case "I": strAnswer = strIdentity; break;
                                case "R": strAnswer = (iNextDoc < astrDocs.Length) ? astrDocs[iNextDoc++] : null; break;
                                case "S":
                                case "E": strAnswer = "OK"; break;
                                default: strAnswer = "ERRF2"; break;
                            }
                            Console.WriteLine(strCmd + " -> " + (strAnswer ?? "(no document)"));
                            if (strAnswer != null)
                            {
                                byte[] abyAnswer = Encoding.ASCII.GetBytes(STX + strAnswer + ETX + "\r\n");
                                fsLine.Write(abyAnswer, 0, abyAnswer.Length);
                                fsLine.Flush();
                            }
                            sbFrame = null;
                        }
                        else if (sbFrame != null)
                        {
                            sbFrame.Append(ch);
                        }
                    }
                }
            }
            catch (IOException)
            {
                // The pseudo-terminal went away: socat was stopped.
            }
        }
        Console.WriteLine("CM stand-in ended.");
        return 0;
    }
}
