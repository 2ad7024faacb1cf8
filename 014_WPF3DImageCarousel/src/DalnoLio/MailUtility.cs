using System;
using System.IO;
using System.Text;
using System.Net.Mail;
using System.Reflection;

namespace DalnoLio
{
    public static class MailUtility
    {
        /// <summary>
        /// Writes the message as a MIME .eml file and overwrites any existing file. With the header
        /// on, mail clients that honour X-Unsent open the file as a draft to edit and send.
        /// </summary>
        public static void Save(this MailMessage message, string filename, bool addUnsentHeader = true)
        {
            using (var filestream = File.Open(filename, FileMode.Create))
            {
                if (addUnsentHeader)
                {
                    // The writer is not disposed because disposing a BinaryWriter closes the
                    // stream that MailWriter still writes into. The header must come first so it
                    // sits among the message headers.
                    var binaryWriter = new BinaryWriter(filestream);
                    binaryWriter.Write(Encoding.UTF8.GetBytes("X-Unsent: 1" + Environment.NewLine));
                }

                var assembly = typeof(SmtpClient).Assembly;
                // MailWriter and Send are internal to System.Net.Mail, so they are reached by
                // reflection. Their names and argument lists must match the loaded framework, or
                // the calls below fail.
                var mailWriterType = assembly.GetType("System.Net.Mail.MailWriter");
                if (mailWriterType == null)
                {
                    // Mono has no MailWriter: its SmtpClient writes the message into a pickup
                    // folder, and that file is copied in after the header.
                    var pickup = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
                    Directory.CreateDirectory(pickup);
                    using (var client = new SmtpClient { DeliveryMethod = SmtpDeliveryMethod.SpecifiedPickupDirectory, PickupDirectoryLocation = pickup })
                        client.Send(message);
                    using (var eml = File.OpenRead(Directory.GetFiles(pickup)[0]))
                        eml.CopyTo(filestream);
                    Directory.Delete(pickup, true);
                    return;
                }

                // Get reflection info for MailWriter contructor
                var mailWriterContructor = mailWriterType.GetConstructor(
                    BindingFlags.Instance | BindingFlags.NonPublic,
                    null,
                    new[] { typeof(Stream) },
                    null);

                // Construct MailWriter object with our FileStream
                var mailWriter = mailWriterContructor.Invoke(new object[] { filestream });

                // Get reflection info for Send() method on MailMessage
                var sendMethod = typeof(MailMessage).GetMethod(
                    "Send",
                    BindingFlags.Instance | BindingFlags.NonPublic);

                // Call method passing in MailWriter
                sendMethod.Invoke(
                    message,
                    BindingFlags.Instance | BindingFlags.NonPublic,
                    null,
                    new object[] { mailWriter, true, true },
                    null);

                // Finally get reflection info for Close() method on our MailWriter
                var closeMethod = mailWriter.GetType().GetMethod(
                    "Close",
                    BindingFlags.Instance | BindingFlags.NonPublic);

                // Call close method
                closeMethod.Invoke(
                    mailWriter,
                    BindingFlags.Instance | BindingFlags.NonPublic,
                    null,
                    new object[] { },
                    null);
            }
        }
    }
}
