/*
 * Stand-in for Aspose.Email: a mail message (loaded from an EML or MSG file or stream, saved as
 * HTML or MHTML; sender, recipients, date, subject, body, attachments). Every member needs the
 * engine and throws.
 */
using System;
using System.IO;

namespace Aspose.Email
{
  public class MailMessage
  {
    public static MailMessage Load(string fileName, LoadOptions options) { throw Engine.NotRebuilt(); }
    public static MailMessage Load(Stream stream, LoadOptions options) { throw Engine.NotRebuilt(); }

    public void Save(Stream stream, SaveOptions options) { throw Engine.NotRebuilt(); }
    public MailAddress From { get { throw Engine.NotRebuilt(); } }
    public MailAddressCollection To { get { throw Engine.NotRebuilt(); } }
    public DateTime Date { get { throw Engine.NotRebuilt(); } }
    public string Subject { get { throw Engine.NotRebuilt(); } }
    public string Body { get { throw Engine.NotRebuilt(); } }
    public AttachmentCollection Attachments { get { throw Engine.NotRebuilt(); } }
  }
}
