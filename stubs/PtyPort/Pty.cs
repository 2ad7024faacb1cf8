// Stand-in for Mono's SerialPort.Open (System.dll, Mono 6.8) where it fails: Mono sets the DTR and RTS lines after
// opening, and a pseudo-terminal has none (ioctl TIOCMGET: "Inappropriate ioctl for device"). This opens the port
// with Mono's own calls as SerialPort.Open does (open_serial, set_attributes of its SerialPortStream), leaves out
// the modem lines and hands the stream to the SerialPort, which then reads, writes and closes as usual.
using System;
using System.IO;
using System.IO.Ports;
using System.Reflection;
using System.Runtime.Serialization;

namespace PtyPort
{
    public static class Pty
    {
        const BindingFlags c_Inner = BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic;

        public static void Open(SerialPort port)
        {
            Type tStream = typeof(SerialPort).Assembly.GetType("System.IO.Ports.SerialPortStream");
            int fd = (int)tStream.GetMethod("open_serial", c_Inner).Invoke(null, new object[] { port.PortName });
            if (fd == -1)
            {
                throw new IOException("Cannot open " + port.PortName);
            }
            object stream = FormatterServices.GetUninitializedObject(tStream);
            tStream.GetField("fd", c_Inner).SetValue(stream, fd);
            tStream.GetField("read_timeout", c_Inner).SetValue(stream, port.ReadTimeout);
            tStream.GetField("write_timeout", c_Inner).SetValue(stream, port.WriteTimeout);
            if (!(bool)tStream.GetMethod("set_attributes", c_Inner).Invoke(null, new object[] { fd, port.BaudRate, port.Parity, port.DataBits, port.StopBits, port.Handshake }))
            {
                tStream.GetMethod("close_serial", c_Inner).Invoke(null, new object[] { fd });
                throw new IOException("Cannot set up " + port.PortName);
            }
            typeof(SerialPort).GetField("stream", c_Inner).SetValue(port, stream);
            typeof(SerialPort).GetField("is_open", c_Inner).SetValue(port, true);
        }
    }
}
