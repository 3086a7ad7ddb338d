/*
 * Builds one PDF or XPS from an e-mail in two stages that share one EMailVolltextDaten record.
 * First, getEMailVolltextAndAttaches reads either an in-memory MapiMessage or an EML/MSG file. It
 * renders the body to PDF bytes, with a From/Sent/To/Subject header in front for files, and copies
 * each attachment into an EMailAttachDaten slot. Then generatePDFFromMailWithAttaches must run on
 * the same record. It opens the body PDF and appends every attachment's pages: PDFs as they are,
 * other formats through the matching converter. Each failure gets a notice page, and the run stops
 * early at a page or time limit. Methods report numeric codes, with 0 meaning success, and log
 * every step.
 */
using System;
using System.IO;
using Converter.Worker;
using GdPicture14;
using Aspose.Pdf.Devices;
using Aspose.Words;
using Aspose.Cells;
using Aspose.Pdf;
using Aspose.Pdf.Text;
using Aspose.Pdf.Facades;
using System.Security;
using System.Security.Permissions;
using System.Text.RegularExpressions;
using Aspose.Email;
using Aspose.Email.Mapi;
using System.Linq;
using Aspose.Slides;
using System.Windows;

namespace Converter.Worker
{
    // ==================================================================================================
    // PDF-Dokument-Konvertierung mit den Tools von Aspose
    // ==================================================================================================
    public sealed partial class DocumentConverterWorker : IDisposable
    {
        // Email-Daten auslesen und als PDF zurückmelden
        private int getEMailVolltextAndAttaches(ref EMailVolltextDaten inParm)
        {
            // Message is assigned only in the file branch; the in-memory branch reads inParm.msg
            // instead.
            MailMessage Message = null;

            // i is a progress marker that only ends up in the exception log. It is 1 once body
            // conversion has started, and 2 after the attachments were counted in the file branch.
            int i = 0;
            long iLen;

            string sFileName = "";

            try
            {
                // An empty sEmlFile selects the in-memory message, anything else loads that file.
                // Both branches fill sMailBody, bMailBodyAsPdf, iCountAttaches and mAttaches,
                // which generatePDFFromMailWithAttaches reads later.
                doLog(LogMessageLevelInformation, nameClass, "DocumentConverterWorker.getEMailVolltextAndAttaches", "Start, Email-File: " + inParm.sEmlFile + "!");
                // -----------------------------------------------------------------
                // Version 1 - Zugriff auf einen bereits vorhandenen eMailOutlook-Datensatz
                // -----------------------------------------------------------------
                if (inParm.sEmlFile.Equals(""))
                {
                    doLog(LogMessageLevelInformation, nameClass, "DocumentConverterWorker.getEMailVolltextAndAttaches", "Body aus Msg-Objekt holen ");
                    // 19.12.2017 Der Body darf NIE null sein, da Aspose.words sonst einen NPE bekommt
                    if (inParm.msg.Body == null)
                    {
                        // Only sMailBody gets this placeholder. The conversion below is given
                        // msg.Body directly, so a null body reaches ConvertMailToPdf, which writes
                        // its own placeholder text instead.
                        inParm.sMailBody = "ohne Text";
                    }
                    else
                    {
                        inParm.sMailBody = inParm.msg.Body;
                    }
                    // --------------------------------------------------------------
                    // den Body nach PDF konvertieren
                    // --------------------------------------------------------------
                    i++;    // 1
                    // No header is put in front of the body in this branch. iLen is the size of
                    // the resulting PDF in bytes, not the length of the text.
                    inParm.bMailBodyAsPdf = ConvertMailToPdf(inParm.msg.Body, out iLen);
                    doLog(LogMessageLevelInformation, nameClass, "DocumentConverterWorker.getEMailVolltextAndAttaches", "Body-Länge: " + iLen.ToString());
                    // iLen is set to 0 in the catch of ConvertMailToPdf, together with a null byte
                    // array, so this warning marks a failed conversion.
                    if (iLen == 0)
                    {
                        doLog(LogMessageLevelWarning, nameClass, "DocumentConverterWorker.getEMailVolltextAndAttaches", "Warning: Body-Text ist leer: ");
                    }
                    // The count starts at the total and is lowered for each attachment without
                    // binary data, while the array keeps the full size. Kept attachments fill the
                    // front and skipped ones leave null slots at the end. Example: three
                    // attachments where the second has no data give slots [A, C, null] and
                    // iCountAttaches 2.
                    inParm.iCountAttaches = inParm.msg.Attachments.Count;
                    doLog(LogMessageLevelInformation, nameClass, "DocumentConverterWorker.getEMailVolltextAndAttaches", "Anzahl Attaches msg: " + inParm.iCountAttaches.ToString());

                    inParm.mAttaches = new EMailAttachDaten[inParm.iCountAttaches];

                    int iAttaches = 0;
                    foreach (MapiAttachment att in inParm.msg.Attachments)
                    {
                        EMailAttachDaten theAttach = new EMailAttachDaten();

                        doLog(LogMessageLevelInformation, nameClass, "DocumentConverterWorker.getEMailVolltextAndAttaches", "Attach auslesen: " + att.FileName);
                        // Only attachments that expose BinaryData are taken over; the others are
                        // only logged and counted down.
                        if (att.BinaryData != null)
                        {
                            theAttach.bAttachmentBinaer = att.BinaryData;
                            // The name is taken from FileName, then DisplayName, then
                            // LongFileName, and finally the fixed name Unbekannt.txt. Every kept
                            // attachment therefore has a name, and one without any name gets the
                            // extension .txt.
                            if (att.FileName == null)
                            {
                                if (att.DisplayName != null)
                                {
                                    sFileName = att.DisplayName;
                                }
                                else if (att.LongFileName != null)
                                {
                                    sFileName = att.LongFileName;
                                }
                                else
                                {
                                    sFileName = "Unbekannt.txt";
                                }
                            }
                            else
                            {
                                sFileName = att.FileName;
                            }

                            theAttach.sFileName = sFileName;
                            // Without an explicit Extension, it is derived from the chosen name,
                            // e.g. "Bericht.docx" gives ".docx". iAttachmentLength is not filled
                            // in this branch.
                            if (att.Extension == null)
                            {
                                theAttach.sExtension = System.IO.Path.GetExtension(sFileName);
                            }
                            else
                            {
                                theAttach.sExtension = att.Extension;
                            }

                            inParm.mAttaches[iAttaches] = theAttach;
                            iAttaches++;
                        }
                        else
                        {
                            // The logged number is iAttaches, the next free slot, not the
                            // attachment's position in the list.
                            doLog(LogMessageLevelWarning, nameClass, "DocumentConverterWorker.getEMailVolltextAndAttaches", "Attachment nicht verfügbar " + iAttaches.ToString());
                            inParm.iCountAttaches = inParm.iCountAttaches - 1;
                        }
                    }
                    doLog(LogMessageLevelInformation, nameClass, "DocumentConverterWorker.getEMailVolltextAndAttaches", "Schleife beendet, Attaches jetzt: " + inParm.iCountAttaches.ToString());
                }
                else
                {
                    // -----------------------------------------------------------------
                    // Version 2 - Zugriff auf eine Email-File im Filesystem
                    // -----------------------------------------------------------------
                    doLog(LogMessageLevelInformation, nameClass, "DocumentConverterWorker.getEMailVolltextAndAttaches", "Body aus Msg-FILE holen ");

                    QuellFormat tFormat;
                    // The format is chosen by a case-insensitive substring test: any path
                    // containing ".eml", such as "brief.EML.bak", loads as EML, and everything
                    // else loads as MSG.
                    if (inParm.sEmlFile.ToUpper().Contains(".EML"))
                    {
                        tFormat = QuellFormat.Eml;
                    }
                    else
                    {
                        tFormat = QuellFormat.Msg;
                    }
                    // getMailMessage returns null when loading fails. The Body access below then
                    // throws, and the method ends in its catch with code 62.
                    Message = getMailMessage(inParm.sEmlFile, null, tFormat);
                    doLog(LogMessageLevelInformation, nameClass, "DocumentConverterWorker.getEMailVolltextAndAttaches", "Message-Typ = EML ");

                    i++;    // 1      
                    inParm.sMailBody = Message.Body;
                    string sMailComplete = "";
                    // For files, the header text (From, Sent, To, Subject and an empty line) goes
                    // in front of the body before rendering, while sMailBody keeps the body alone.
                    // The return value is ignored; after a failure the header text starts with
                    // ERROR.
                    ConvertHeader2String(Message, out sMailComplete);
                    sMailComplete = sMailComplete + Message.Body;

                    // Den Body nach PDF konvertieren 
                    inParm.bMailBodyAsPdf = ConvertMailToPdf(sMailComplete, out iLen);
                    doLog(LogMessageLevelInformation, nameClass, "DocumentConverterWorker.getEMailVolltextAndAttaches", "Body-Länge MSG: " + iLen.ToString());
                    if (iLen == 0)
                    {
                        doLog(LogMessageLevelWarning, nameClass, "DocumentConverterWorker.getEMailVolltextAndAttaches", "Warning: Body-Text MSG ist leer: ");
                    }
                    i++;    // 2
                    // In this branch the count is not lowered for skipped attachments, so
                    // iCountAttaches stays the total even when slots remain null.
                    inParm.iCountAttaches = Message.Attachments.Count;

                    doLog(LogMessageLevelInformation, nameClass, "DocumentConverterWorker.getEMailVolltextAndAttaches", "Anzahl Attaches: " + inParm.iCountAttaches.ToString());

                    inParm.mAttaches = new EMailAttachDaten[inParm.iCountAttaches];

                    int iAttaches = 0;
                    // iMapiMsgCnt rises for every attachment in this loop, kept or not, so it is
                    // the attachment's position in Message.Attachments. getMailFromMapiMessage
                    // uses it as the index into the MapiMessage attachment list of the same file.
                    int iMapiMsgCnt = 0;
                    foreach (Aspose.Email.Attachment att in Message.Attachments)
                    {
                        doLog(LogMessageLevelInformation, nameClass, "DocumentConverterWorker.getEMailVolltextAndAttaches", "Attach auslesen: " + att.Name);

                        EMailAttachDaten theAttach = new EMailAttachDaten();
                        System.IO.MemoryStream attachmentStream = new System.IO.MemoryStream();
                        // An attachment with an empty name or the name InnerMail is fetched again
                        // through MapiMessage instead of being saved directly. Example: an unnamed
                        // third attachment has iMapiMsgCnt 2, so the third MAPI attachment is
                        // read. On failure the slot stays free for the next attachment.
                        if (att.Name.Equals("") || att.Name.Equals("InnerMail"))
                        {
                            // 23.4.2019, um eingebettete MAPI-Message Dokumente zu holen
                            doLog(LogMessageLevelInformation, nameClass, "DocumentConverterWorker.getEMailVolltextAndAttaches", "Sonderfall MapiMessage ");
                            int iE = getMailFromMapiMessage(inParm.sEmlFile, iMapiMsgCnt, out theAttach);
                            doLog(LogMessageLevelInformation, nameClass, "DocumentConverterWorker.getEMailVolltextAndAttaches", "MapiMessage auslesen, RC: " + iE.ToString());
                            if (iE == 0)
                            {
                                inParm.mAttaches[iAttaches] = theAttach;
                                iAttaches++;
                            }
                            else
                            {
                                doLog(LogMessageLevelWarning, nameClass, "DocumentConverterWorker.getEMailVolltextAndAttaches", "Warning: Mapi-Messagen konnte nicht gelesen werden ");
                            }
                        }
                        else
                        {
                            // Normalfall, Attach kann aus der Email extrahiert werden
                            doLog(LogMessageLevelInformation, nameClass, "DocumentConverterWorker.getEMailVolltextAndAttaches", "Normalfall Attach ");

                            // Attachments named winmail.dat or win.dat, compared in upper case,
                            // are skipped. Nothing is stored, the next kept attachment takes the
                            // free slot, and the array ends with a null entry.
                            if (!att.Name.ToUpper().Equals("WINMAIL.DAT") && !att.Name.ToUpper().Equals("WIN.DAT"))
                            {
                                // The attachment is written into a fresh MemoryStream, rewound and
                                // copied into an array of exactly the stream length. For a
                                // MemoryStream, Read delivers all remaining bytes, so iTemp equals
                                // that length.
                                att.Save(attachmentStream);
                                attachmentStream.Position = 0;  // Position beachten, sonst scheint der Stream leer zu sein (Position = -1)!!
                                int iLenTemp = (int)attachmentStream.Length;
                                int iOffSetTemp = 0;        // wird in der Doku nicht erklärt, muss aber auf 0 belassen werden, sonst liefern Pdf's keinen richtigen Stream
                                doLog(LogMessageLevelInformation, nameClass, "DocumentConverterWorker.getEMailVolltextAndAttaches", "Länge des Attach " + iLenTemp.ToString());
                                theAttach.bAttachmentBinaer = new byte[iLenTemp];

                                int iTemp = attachmentStream.Read(theAttach.bAttachmentBinaer, iOffSetTemp, iLenTemp); // Attachment in den Byte-Stream lesen

                                attachmentStream.Close();
                                attachmentStream.Dispose();

                                theAttach.iAttachmentLength = iTemp;
                                theAttach.sFileName = att.Name;
                                // Here the extension always comes from the attachment name, e.g.
                                // "Angebot.xlsx" gives ".xlsx".
                                theAttach.sExtension = System.IO.Path.GetExtension(att.Name);
                                inParm.mAttaches[iAttaches] = theAttach;
                                doLog(LogMessageLevelInformation, nameClass, "DocumentConverterWorker.getEMailVolltextAndAttaches", "Attach wurde übernommen " + iAttaches.ToString());
                                iAttaches++;
                            }
                        }
                        iMapiMsgCnt++;
                    }
                    doLog(LogMessageLevelInformation, nameClass, "DocumentConverterWorker.getEMailVolltextAndAttaches", "Schleife beendet (MSG)");

                    // -----------------------------------------------------------------
                    // Ende der Version 2
                    // -----------------------------------------------------------------
                }
                doLog(LogMessageLevelInformation, nameClass, "DocumentConverterWorker.getEMailVolltextAndAttaches", "Ende der Verarbeitung");
                // 0 means the record is filled. Any exception in either branch gives 62, with the
                // progress marker i in the log.
                return 0;
            }
            catch (Exception ex)
            {
                doLogForce(nameClass, "DocumentConverterWorker.getEMailVolltextAndAttaches", "EXCEPTION: " + ex.Message + " - " + inParm.sPDF_XPS_OutFileName + " - " + i.ToString());
                doLogForce(nameClass, "DocumentConverterWorker.getEMailVolltextAndAttaches", "EXCEPTION: Parms: " + inParm.sEmlFile + " - " + inParm.targetFormat.ToString());
                return (int)ConvertErrorCodes.Error_getEMailVolltextAndAttaches;
            }
        }
        // 4.11.2019, Holen der Message aus den Byte-Daten eines Streams
        private MailMessage getMailMessage(string sEmlFile, MemoryStream mStream, QuellFormat tFormat)
        {
            // Loads from the file path when mStream is null, otherwise from the stream. EML
            // loading keeps TNEF attachments, MSG loading does not. Every exception is logged and
            // turned into a null return, so callers must expect null.
            try
            {
                MailMessage theMsg;
                if (tFormat == QuellFormat.Eml)
                {
                    Aspose.Email.EmlLoadOptions myOptions = new Aspose.Email.EmlLoadOptions();
                    myOptions.PreserveTnefAttachments = true;

                    if (mStream == null)
                    {
                        theMsg = MailMessage.Load(sEmlFile, myOptions);
                    }
                    else
                    {
                        theMsg = MailMessage.Load(mStream, myOptions);
                    }
                }
                else
                {
                    Aspose.Email.MsgLoadOptions myOptions = new Aspose.Email.MsgLoadOptions();
                    myOptions.PreserveTnefAttachments = false;

                    if (mStream == null)
                    {
                        theMsg = MailMessage.Load(sEmlFile, myOptions);
                    }
                    else
                    {
                        theMsg = MailMessage.Load(mStream, myOptions);
                    }
                }
                return theMsg;
            }
            catch (Exception ex)
            {
                doLogForce(nameClass, "DocumentConverterWorker.getMailMessage", "EXCEPTION: " + ex.Message + " - " + sEmlFile);
                doLogForce(nameClass, "DocumentConverterWorker.getMailMessage", "EXCEPTION: Parms: " + sEmlFile);
                return null;
            }
        }
        // ---------------------------------------------------------------
        // den Eml-Header +Subject als String erstellen
        // ---------------------------------------------------------------
        private int ConvertHeader2String(MailMessage msg, out string sText)
        {

            // Header lines end in CRLF. Example: display name D and address A give "From: D (A)".
            // Missing parts are left out, yet the From line is always written, even if only as
            // "From: ".
            sText = "";

            string senderDisplay = "";
            string sAdr = "";
            try
            {
                if (msg.From != null)
                {
                    if (msg.From.DisplayName != null)
                    {
                        senderDisplay = msg.From.DisplayName;
                    }

                    if (msg.From.Address != null)
                    {
                        sAdr = " (" + msg.From.Address + ")";
                    }
                }
                sText = sText + "From: " + senderDisplay + sAdr + "\r\n";
                // The Sent line appears only for years after 1900, so an unset date, which has
                // year 1, produces no line.
                if (msg.Date != null)
                {
                    if (msg.Date.Year > 1900)
                    {
                        sText = sText + "Sent: " + msg.Date.ToLongDateString() + " " + msg.Date.ToLongTimeString() + "\r\n";
                    }

                }
                else
                {
                    sText = sText + "";
                }

                if (msg.To != null)
                {
                    // The recipient list is formatted by the To collection's own ToString. The
                    // Subject line is written whenever Subject is not null, even if it is empty.
                    sText = sText + "To: " + msg.To.ToString() + "\r\n";
                }
                else
                {
                    sText = sText + "";
                }

                if (msg.Subject != null)
                {
                    sText = sText + "Subject: " + msg.Subject.ToString() + "\r\n";
                }
                else
                {
                    sText = sText + "";
                }

                // The empty line separates the header from the body, which the caller appends
                // right after it.
                sText = sText + "\r\n";    // Abschluss nach dem Header

            }
            catch (Exception ex)
            {
                // On an exception the header collected so far is replaced by the error text, and
                // the method still returns 0. The caller therefore sees the failure only in the
                // text.
                sText = "ERROR: " + ex.Message;
            }
            return 0;
        }
        // Embedded Mail auslesen
        private int getMailFromMapiMessage(string sFileName, int iNr, out EMailAttachDaten eDaten)
        {
            // The whole file is reopened as a MapiMessage on every call, and its attachments are
            // walked until the counter i equals iNr. j is a progress marker for the exception log:
            // +1 after loading, +10 per attachment visited, +1 per step inside the match. Example:
            // iNr 2 and a failing Read give 1 + 30 + 3 = 34.
            int i = 0;
            int j = 0;
            try
            {
                doLog(LogMessageLevelInformation, nameClass, "DocumentConverterWorker.getMailFromMapiMessage", "Start, Email-File: " + sFileName + ": " + iNr.ToString());
                MapiMessage eMessage = MapiMessage.FromFile(sFileName);
                j++;
                foreach (MapiAttachment att in eMessage.Attachments)
                {
                    j = j + 10;
                    doLog(LogMessageLevelInformation, nameClass, "DocumentConverterWorker.getMailFromMapiMessage", "Attachment-Schleife mit " + i.ToString());
                    if (iNr == i)
                    {
                        j++;
                        doLog(LogMessageLevelInformation, nameClass, "DocumentConverterWorker.getMailFromMapiMessage", "Attachment gefunden ");
                        eDaten = new EMailAttachDaten();
                        MemoryStream stream = new MemoryStream();
                        // The MAPI attachment is saved, rewound and copied the same way as a
                        // normal attachment. The name comes straight from the MAPI attachment, and
                        // a missing extension is derived from it.
                        att.Save(stream);
                        stream.Position = 0;  // Position beachten, sonst scheint der Stream leer zu sein (Position = -1)!!
                        int iLenTemp = (int)stream.Length;
                        int iOffSetTemp = 0;        // wird in der Doku nicht erklärt, muss aber auf 0 belassen werden, sonst liefern Pdf's keinen richtigen Stream
                        j++;
                        doLog(LogMessageLevelInformation, nameClass, "DocumentConverterWorker.getMailFromMapiMessage", "Attachment Länge: " + iLenTemp.ToString());
                        eDaten.bAttachmentBinaer = new byte[iLenTemp];

                        j++;
                        int iTemp = stream.Read(eDaten.bAttachmentBinaer, iOffSetTemp, iLenTemp); // Attachment in den Byte-Stream lesen
                        j++;
                        stream.Close();
                        stream.Dispose();
                        j++;
                        eDaten.iAttachmentLength = iTemp;
                        eDaten.sFileName = att.FileName;
                        eDaten.sExtension = att.Extension ?? System.IO.Path.GetExtension(att.FileName) ?? "";

                        doLog(LogMessageLevelInformation, nameClass, "DocumentConverterWorker.getMailFromMapiMessage", "Attachment beendet " + eDaten.sFileName);

                        return 0;
                    }
                    else
                    {
                        i++;
                    }
                }
                j++;
                // Reached when iNr is at or beyond the number of MAPI attachments: it returns 64
                // with eDaten null. An exception returns 63. In both cases the caller leaves the
                // slot unfilled.
                doLog(LogMessageLevelError, nameClass, "DocumentConverterWorker.getMailFromMapiMessage", "ERROR: Attachement nicht gefunden! " + sFileName + ": " + iNr.ToString());
                eDaten = null;
                return (int)ConvertErrorCodes.Error_getMailFromMapiMessage_2;
            }
            catch (Exception ex)
            {
                doLogForce(nameClass, "DocumentConverterWorker.getMailFromMapiMessage", "EXCEPTION: " + ex.Message + " - " + j.ToString() +
                                            ": " + sFileName + ": " + iNr.ToString());
                eDaten = null;
                return (int)ConvertErrorCodes.Error_getMailFromMapiMessage_1;
            }
        }

        // --------------------------------------------------------
        // den Mail-Text als PDF in einen Byte-Array
        // --------------------------------------------------------
        private byte[] ConvertMailToPdf(string sMailBody, out long iLen)
        {
            // The text goes into a new blank Aspose.Words document in one Write call, with null
            // replaced by "kein Text". The PDF is saved to memory and copied into an array, and
            // iLen is its byte count. On any exception the result is null and iLen is 0.
            byte[] bPdf;
            MemoryStream mStream = new MemoryStream();
            DocumentBuilder documentBuilder = new DocumentBuilder();
            int j = 0;

            try
            {
                doLog(LogMessageLevelInformation, nameClass, "DocumentConverterWorker.ConvertMailToPdf", "Start Text Konvertierung ");
                if (sMailBody != null)
                {
                    documentBuilder.Write(sMailBody);
                }
                else
                {
                    documentBuilder.Write("kein Text");
                }
                j++;
                documentBuilder.Document.Save(mStream, Aspose.Words.SaveFormat.Pdf);
                // Save leaves the position at the end of the stream; rewinding lets Read copy from
                // the first byte.
                mStream.Position = 0;
                j++;
                iLen = mStream.Length;
                doLog(LogMessageLevelInformation, nameClass, "DocumentConverterWorker.ConvertMailToPdf", "Mail-Body-Länge: " + iLen.ToString());
                bPdf = new byte[iLen];
                j++;
                mStream.Read(bPdf, 0, (int)iLen);
                doLog(LogMessageLevelInformation, nameClass, "DocumentConverterWorker.ConvertMailToPdf", "Ende ok: ");
                return bPdf;
            }
            catch (Exception ex)
            {
                iLen = 0;
                bPdf = null;
                doLogForce(nameClass, "DocumentConverterWorker.ConvertMailToPdf", "EXCEPTION: " + ex.Message);
                return bPdf;
            }
        }
        
        // --------------------------------------------------------
        // validiert den Dateinamen und ersetzt alle nicht erlaubten Zeichen!
        // --------------------------------------------------------
        private string AdjustPath(string Input)
        {
            // Define regular expression for invalid characters in filenames
            string invalidChars = @"[\\/:*?""<>|=&]";

            // Convert charaters to an empty string, return string.
            return Regex.Replace(Input, invalidChars, String.Empty);
        }

        // Opens a PDF from the stream and keeps both for disposal after the target is saved
        private Aspose.Pdf.Document openKept(System.Collections.Generic.List<IDisposable> lOpened, MemoryStream mStream)
        {
            lOpened.Add(mStream);
            Aspose.Pdf.Document theDoc = new Aspose.Pdf.Document(mStream);
            lOpened.Add(theDoc);
            return theDoc;
        }
        
        // --------------------------------------------------------
        // Ste Daten der Word - Doc in einen Byte-Array
        // --------------------------------------------------------
        private int ConvertDoc2PDFStream(byte[] sInFileAsByteArray, QuellFormat quellFormat, out MemoryStream mPdfStream)
        {

            // The out stream stays null on every early failure. Codes: 0 success, 65 empty input,
            // 67 not readable as a Word document, 68 PDF save failed, 66 any other exception,
            // logged with the step marker j.
            mPdfStream = null;

            int iLen;
            int j = 0;


            try
            {
                doLog(LogMessageLevelInformation, nameClass, "DocumentConverterWorker.ConvertDoc2PDFStream", "Start mit Quellformat : " + quellFormat.ToString());

                Aspose.Words.Document doc = null;
                // Text bytes are decoded as UTF-8, so non-ASCII characters such as umlauts are
                // kept. The text goes into a new document that is saved as
                // DOC into memory and loaded again, so both routes continue with a Document read
                // from a stream.
                if (quellFormat == QuellFormat.Txt)
                {
                    doLog(LogMessageLevelInformation, nameClass, "DocumentConverterWorker.ConvertDoc2PDFStream", "Verarbeitung TXT-Datei ");
                    j++;
                    DocumentBuilder documentBuilder = new DocumentBuilder();
                    System.Text.Encoding theEnc = new System.Text.UTF8Encoding();
                    j++;
                    documentBuilder.Write(theEnc.GetString(sInFileAsByteArray));
                    MemoryStream x = new MemoryStream();
                    documentBuilder.Document.Save(x, Aspose.Words.SaveFormat.Doc);
                    x.Position = 0;
                    j++;
                    doc = new Aspose.Words.Document(x);
                }
                else
                {
                    doLog(LogMessageLevelInformation, nameClass, "DocumentConverterWorker.ConvertDoc2PDFStream", "Verarbeitung DOC-Datei ");
                    j++;
                    // ReadByteArray2MemoryStream also reports the length through iLen. Only a
                    // positive length is parsed; 0 ends with 65 before any parsing. The inner try
                    // separates an unreadable format (67) from later failures (66).
                    MemoryStream mDocStream = ReadByteArray2MemoryStream(sInFileAsByteArray, out iLen, true);
                    if (iLen > 0)
                    {
                        doLog(LogMessageLevelInformation, nameClass, "DocumentConverterWorker.ConvertDoc2PDFStream", "Stream-Länge: " + iLen.ToString());
                        try
                        {
                            doc = new Aspose.Words.Document(mDocStream);
                        }
                        catch (Exception ex)
                        {
                            doLogForce(nameClass, "DocumentConverterWorker.ConvertDoc2PDFStream", "ERROR: Stream kann nicht als Doc interpretiert werden " + ex.Message);
                            return (int)ConvertErrorCodes.Error_ConvertDoc2PDFStream_3;
                        }
                    }
                    else
                    {
                        doLogForce(nameClass, "DocumentConverterWorker.ConvertDoc2PDFStream", "ERROR: Word-Stream hat 0 Byte Länge! ");
                        return (int)ConvertErrorCodes.Error_ConvertDoc2PDFStream_1;
                    }
                }
                j++;
                // Macros are removed and fields recalculated on the in-memory document before
                // saving, so the PDF shows current field results. The attachment bytes stay
                // untouched.
                doc.RemoveMacros();
                doc.UpdateFields();

                mPdfStream = new MemoryStream();
                try
                {
                    doc.Save(mPdfStream, Aspose.Words.SaveFormat.Pdf);
                    j++;
                    // After the PDF is written, the sections are cleared to drop the document
                    // content; mPdfStream holds the result for the caller.
                    doc.Sections.Clear();

                    doLog(LogMessageLevelInformation, nameClass, "DocumentConverterWorker.ConvertDoc2PDFStream", "Ende ok ");
                    return 0;
                }
                catch (Exception ex)
                {
                    doLogForce(nameClass, "DocumentConverterWorker.ConvertDoc2PDFStream", "ERROR: bei Word-Stream-Save: " + ex.Message + ": " + j.ToString());
                    return (int)ConvertErrorCodes.Error_ConvertDoc2PDFStream_4;
                }
            }
            catch (Exception ex)
            {
                doLogForce(nameClass, "DocumentConverterWorker.ConvertDoc2PDFStream", "EXCEPTION: " + ex.Message + ", bei Step: " + j.ToString());
                return (int)ConvertErrorCodes.Error_ConvertDoc2PDFStream_2;
            }
        }

        // --------------------------------------------------------
        // macht ein PDF aus den Mail-Daten + den Attaches!!
        // --------------------------------------------------------
        private int generatePDFFromMailWithAttaches(ref EMailVolltextDaten inParm)
        {
            // Returns 0 when no attachment failed, 1 when at least one failure got a notice page
            // (sResponseInfo then says so), and 61 on an exception. mDotCounter flags such
            // failures, and mEndeOfConvert stops conversion after a limit fires. mTemp and
            // mTempPdf always refer to the latest attachment opened.
            int i = 0;
            int j = 0;
            int mDotCounter = 0;
            bool mEndeOfConvert = false;
            MemoryStream mTemp = null;
            Aspose.Pdf.Document mTempPdf = null;
            MemoryStream mEmailBody = null;
            Aspose.Pdf.Document mTargetPdf = null;
            System.Collections.Generic.List<IDisposable> lOpened = new System.Collections.Generic.List<IDisposable>();

            try
            {
                doLogForce(nameClass, "DocumentConverterWorker.generatePDFFromMailWithAttaches", "Start mit " + inParm.sEmlFile + " - " + inParm.targetFormat.ToString());

                mTemp = null;
                mTempPdf = null;

                // ------
                // erstmal den Body als edelstes aller Edelteile erzeugen
                // ------
                j++;
                // These record fields are reset at the start, so values from earlier use of the
                // record never enter this result.
                inParm.sResponseInfo = "";
                inParm.iTotalPages = 0;
                // das PDF mit dem Body
                j++;
                Aspose.Pdf.Facades.PdfFileEditor pdfEditor = new Aspose.Pdf.Facades.PdfFileEditor();

                j++;

                // The body PDF bytes from getEMailVolltextAndAttaches form the target document,
                // and all attachment pages are appended to it. When body conversion failed,
                // bMailBodyAsPdf is null, the MemoryStream constructor throws, and the method
                // returns 61.
                mEmailBody = new MemoryStream(inParm.bMailBodyAsPdf);
                mTargetPdf = new Aspose.Pdf.Document(mEmailBody);
                // Body pages are kept apart in iMailBodyPages. During the loop iTotalPages counts
                // only appended pages, and the body pages are added after the loop.
                inParm.iMailBodyPages = mTargetPdf.Pages.Count;
                string sCountAttaches = inParm.iCountAttaches.ToString();

                doLog(LogMessageLevelInformation, nameClass, "DocumentConverterWorker.generatePDFFromMailWithAttaches", "Anzahl Seiten des Body: " + inParm.iMailBodyPages.ToString());
                doLog(LogMessageLevelInformation, nameClass, "DocumentConverterWorker.generatePDFFromMailWithAttaches", "Anzahl Attaches: " + sCountAttaches);
                // ------
                // gibts Attaches, dann dranhängen
                // ------
                if (inParm.iCountAttaches > 0 && inParm.mAttaches != null)
                {
                    // Every array slot is visited; null slots are passed over for conversion.
                    foreach (EMailAttachDaten ld in inParm.mAttaches)
                    {
                        // nach einem Abbruch werden die restlichen Attaches übersprungen
                        if (!mEndeOfConvert)
                        {
                            // j grows by 10 per attachment and by 1 per step inside it, so the
                            // logged value locates a failure within the attachment sequence.
                            j = j + 10;
                            // -----
                            // Attachment als PDF einlesen, ist jetzt nur noch Ausnahmefall
                            // -----
                            if (ld != null)
                            {
                                ld.isConverted = false;
                                // PDF attachments are appended as they are. If Aspose.Pdf cannot
                                // open one, a notice page with the file name and the exception
                                // text takes its place, and the run is marked as having warnings.
                                if (ld.sExtension.ToUpper().Equals(".PDF"))
                                {
                                    doLog(LogMessageLevelInformation, nameClass, "DocumentConverterWorker.generatePDFFromMailWithAttaches", "Attach als PDF: " + ld.sFileName + " - " + j.ToString());
                                    j++;
                                    mTemp = new MemoryStream(ld.bAttachmentBinaer);
                                    j++;
                                    try
                                    {
                                        mTempPdf = openKept(lOpened, mTemp);
                                        j++;
                                        // The attachment's pages are added to the target, and
                                        // their count goes into both iTotalPages and ld.iPages.
                                        mTargetPdf.Pages.Add(mTempPdf.Pages);
                                        inParm.iTotalPages = inParm.iTotalPages + mTempPdf.Pages.Count;
                                        ld.iPages = mTempPdf.Pages.Count;
                                        j++;

                                        ld.isConverted = true;
                                        doLog(LogMessageLevelInformation, nameClass, "DocumentConverterWorker.generatePDFFromMailWithAttaches", "Attach wurde an PDF angehängt  - " + j.ToString());
                                    }
                                    catch (Exception ex)
                                    {
                                        doLog(LogMessageLevelError, nameClass, "DocumentConverterWorker.generatePDFFromMailWithAttaches", "ERROR: Das PDF-Attach konnte nicht eingelesen werden. : " + ld.sFileName + " - " + j.ToString() + ": " + ex.Message);
                                        ld.isConverted = false;
                                        if (mDotCounter == 0)
                                        {
                                            mDotCounter = 1;
                                        }
                                        string sText = "";
                                        sText = "Das Attachement " + ld.sFileName + " konnte nicht als PDF eingelesen werden.\nGrund: " + ex.Message;
                                        long iLen;
                                        // The notice page comes from CreateEmptyPagePdf as PDF
                                        // bytes. It is opened like an attachment and counts toward
                                        // iTotalPages and the page limit.
                                        mTempPdf = openKept(lOpened, new MemoryStream(CreateEmptyPagePdf(sText, out iLen, true)));
                                        mTargetPdf.Pages.Add(mTempPdf.Pages);
                                        inParm.iTotalPages = inParm.iTotalPages + mTempPdf.Pages.Count;
                                        ld.iPages = mTempPdf.Pages.Count;
                                    }
                                }
                                else
                                { // -----
                                  // Attachement danach konvertieren
                                  //    hier dann die spezielle Konvertierungen aufrufen
                                    doLog(LogMessageLevelInformation, nameClass, "DocumentConverterWorker.generatePDFFromMailWithAttaches", "Attach muss konvertiert werden: " + ld.sFileName + " - " + j.ToString());

                                    // das zum Schluss anzuhängende MemoryStream
                                    MemoryStream outStream = null;

                                    ++j;
                                    // The stored file name is replaced by its cleaned form, which
                                    // then also appears on later notice pages. Name plus cleaned
                                    // extension form the FileInfo given to CanConvert:
                                    // "Angebot.xlsx" with ".xlsx" gives "Angebot.xlsx.xlsx", whose
                                    // last extension is still ".xlsx". Building a FileInfo does
                                    // not require the file to exist.
                                    ld.sFileName = AdjustPath(ld.sFileName);
                                    FileInfo testInfo = new FileInfo(ld.sFileName + AdjustPath(ld.sExtension));

                                    ++j;
                                    QuellFormat tQuellFormat;
                                    // A nonzero result means no route to PDF, and the attachment
                                    // gets a notice page. mDotCounter is not set here, so an
                                    // unsupported format alone still lets the method return 0.
                                    if (CanConvert(testInfo, TargetFormat.Pdf, out tQuellFormat) != 0)
                                    {
                                        ++j;
                                        ld.isConverted = false;
                                        doLog(LogMessageLevelInformation, nameClass, "DocumentConverterWorker.generatePDFFromMailWithAttaches", "WARNING: Attach-Format kann nicht nach PDF konvertiert werden: " + ld.sFileName + " - " + j.ToString());

                                        string sText = "";
                                        sText = "Das Attachement " + ld.sFileName + " konnte nicht nach PDF konvertiert werden, das Format ist falsch ";
                                        long iLen;
                                        mTempPdf = openKept(lOpened, new MemoryStream(CreateEmptyPagePdf(sText, out iLen, true)));

                                        mTargetPdf.Pages.Add(mTempPdf.Pages);
                                        inParm.iTotalPages = inParm.iTotalPages + mTempPdf.Pages.Count;
                                        ld.iPages = mTempPdf.Pages.Count;
                                    }
                                    else
                                    {
                                        ++j;
                                        doLog(LogMessageLevelInformation, nameClass, "DocumentConverterWorker.generatePDFFromMailWithAttaches", "Aufruf der Konverter-Routine  - " + j.ToString());

                                        // Each route returns a code and a PDF MemoryStream, and
                                        // the image route also fills ld.sConvertInfo. A format
                                        // that passes CanConvert but has no case here only logs an
                                        // error; outStream stays null and the failure branch adds
                                        // a notice page.
                                        switch (tQuellFormat)
                                        {
                                            case QuellFormat.Doc:
                                            case QuellFormat.Txt:
                                            {
                                                i = ConvertDoc2PDFStream(ld.bAttachmentBinaer, tQuellFormat, out outStream);
                                                break;
                                            }
                                            case QuellFormat.Xls:
                                            case QuellFormat.Csv:
                                            {
                                                i = ConvertXls2PDFStream(ld.bAttachmentBinaer, tQuellFormat, out outStream);
                                                break;
                                            }
                                            case QuellFormat.Ppt:
                                            {
                                                i = ConvertPpt2PDFStream(ld.bAttachmentBinaer, tQuellFormat, out outStream);
                                                break;
                                            }
                                            case QuellFormat.PptX:
                                            {
                                                i = ConvertPptx2PDFStream(ld.bAttachmentBinaer, tQuellFormat, out outStream);
                                                break;
                                            }
                                            case QuellFormat.Msg:
                                            case QuellFormat.Eml:
                                            {
                                                i = ConvertMsgEml2PDFStream(ld.bAttachmentBinaer, tQuellFormat, out outStream);
                                                break;
                                            }
                                            case QuellFormat.Gif:
                                            case QuellFormat.Bmp:
                                            case QuellFormat.Tif:
                                            case QuellFormat.Jpg:
                                            case QuellFormat.Png:
                                            {
                                                i = ConvertImage2PDFStream(ld.bAttachmentBinaer, tQuellFormat, out outStream, ld.sFileName, out ld.sConvertInfo);
                                                break;
                                            }
                                            default:
                                            {
                                                doLog(LogMessageLevelError, nameClass, "DocumentConverterWorker.generatePDFFromMailWithAttaches", "ERROR: Es wurde keine Konvertierungsroutine gefunden: " + ld.sFileName + " - " + j.ToString());
                                                break;
                                            }
                                        }

                                        doLog(LogMessageLevelInformation, nameClass, "DocumentConverterWorker.generatePDFFromMailWithAttaches", "Ergebnis der Attach-Konvertierung: " + i.ToString() + " - " + j.ToString());

                                        // i is not reset per attachment, so in the default case it
                                        // still holds the previous code. Success therefore needs
                                        // code 0 and a non-empty stream; anything else leads to
                                        // the notice page.
                                        if (i == 0 && outStream != null && outStream.Length > 0)
                                        {
                                            doLog(LogMessageLevelInformation, nameClass, "DocumentConverterWorker.generatePDFFromMailWithAttaches", "Stream kann an PDF angehängt werden, Anzahl Seiten: " + ld.iPages.ToString() + " - " + j.ToString());
                                            // das Konvertierungsergebnis an den Mail-Body anhängen, in einem MemoryStream
                                            ++j;
                                            mTempPdf = openKept(lOpened, outStream);

                                            mTargetPdf.Pages.Add(mTempPdf.Pages);
                                            inParm.iTotalPages = inParm.iTotalPages + mTempPdf.Pages.Count;
                                            ld.iPages = mTempPdf.Pages.Count;
                                            ld.isConverted = true;

                                            doLog(LogMessageLevelInformation, nameClass, "DocumentConverterWorker.generatePDFFromMailWithAttaches", "Seiten wurden angehängt  - " + j.ToString());
                                        }
                                        else
                                        {
                                            ++j;

                                            ld.isConverted = false;

                                            if (mDotCounter == 0)
                                            {
                                                mDotCounter = 1;
                                            }

                                            doLog(LogMessageLevelError, nameClass, "DocumentConverterWorker.generatePDFFromMailWithAttaches", "Konvertierung ist fehlgeschlagen.  - " + j.ToString());
                                            string sText = "";
                                            // Within this method only the image route sets
                                            // sConvertInfo, so for other formats the notice shows
                                            // whatever the field held before.
                                            sText = "Das Attachement " + ld.sFileName + " konnte nicht nach PDF konvertiert werden.\nGrund: " + ld.sConvertInfo;
                                            long iLen;
                                            mTempPdf = openKept(lOpened, new MemoryStream(CreateEmptyPagePdf(sText, out iLen, true)));
                                            mTargetPdf.Pages.Add(mTempPdf.Pages);
                                            inParm.iTotalPages = inParm.iTotalPages + mTempPdf.Pages.Count;
                                            ld.iPages = mTempPdf.Pages.Count;
                                        }
                                    } // can nicht covert, success 
                                }
                            }
                            // -------
                            // nun die Praxistests auf Limits, Zeit der Korvertierung 
                            // -------
                            string sAbortText = "";
                            // The limits are checked after every attachment. The page limit
                            // compares only attachment, notice and abort pages, because body pages
                            // are added later. Example: with iMaxPageToAbort 50 and a 3-page body,
                            // attachments reaching 51 pages trigger the abort page, and the final
                            // iTotalPages is 51 + 1 + 3 = 55.
                            if (inParm.iTotalPages > inParm.iMaxPageToAbort)
                            {
                                sAbortText = "Die Aufbereitung liefert zu viele Seiten, es erfolgt ein Abbruch an dieser Stelle. ACHTUNG: Nicht alle Daten wurden aufbereitet...";
                            }
                            else if (isTimeOver(inParm.iTimeOver))
                            {
                                sAbortText = "Die Aufbereitung dauert zu lange, es erfolgt ein Abbruch an dieser Stelle. ACHTUNG: Nicht alle Daten wurden aufbereitet...";
                            }

                            if (!sAbortText.Equals(""))
                            {
                                doLog(LogMessageLevelWarning, nameClass, "DocumentConverterWorker.generatePDFFromMailWithAttaches", "Abbruch, zu viele Seiten / zu lange ");

                                long iLen;
                                // The abort page is appended like a notice page, and
                                // mEndeOfConvert makes the loop skip every remaining attachment.
                                // mDotCounter is not set, so a cut-off result can still return 0;
                                // only the abort page shows the truncation.
                                mTempPdf = openKept(lOpened, new MemoryStream(CreateEmptyPagePdf(sAbortText, out iLen, true)));
                                mTargetPdf.Pages.Add(mTempPdf.Pages);
                                inParm.iTotalPages = inParm.iTotalPages + mTempPdf.Pages.Count;

                                mEndeOfConvert = true;      // Rausche aus der for-schleife
                            }
                        }
                    } // foreach
                }     //  attach > 0

                // -------
                // jetzt das PDF sichern
                // -------
                j = j + 100;
                doLog(LogMessageLevelInformation, nameClass, "DocumentConverterWorker.generatePDFFromMailWithAttaches", "Stream auf Platte speichern.  - " + j.ToString());

                // Body pages are added only now, so the reported total covers body, attachment,
                // notice and abort pages.
                inParm.iTotalPages = inParm.iTotalPages + inParm.iMailBodyPages;

                // Only PdfMitAttach produces a PDF. Every other target format value saves the same
                // document as XPS under the same output name.
                if (inParm.targetFormat == TargetFormat.PdfMitAttach)
                {
                    mTargetPdf.Save(inParm.sPDF_XPS_OutFileName);
                    // mTempPdf refers only to the last document opened in the loop, if there was
                    // one.
                    if (mTempPdf != null)
                    {
                        mTempPdf.Dispose();
                    }
                    doLog(LogMessageLevelInformation, nameClass, "DocumentConverterWorker.generatePDFFromMailWithAttaches", "Pdf wurde erstellt " + inParm.sPDF_XPS_OutFileName + " - " + j.ToString());
                }
                else
                {
                    mTargetPdf.Save(inParm.sPDF_XPS_OutFileName, Aspose.Pdf.SaveFormat.Xps);
                    doLog(LogMessageLevelInformation, nameClass, "DocumentConverterWorker.generatePDFFromMailWithAttaches", "XPS wurde erstellt " + inParm.sPDF_XPS_OutFileName + " - " + j.ToString());
                }
                j = j + 100;

                // mTemp is the stream of the last PDF attachment opened in the loop, if any.
                if (mTemp != null)
                {
                    mTemp.Dispose();
                }
                if (mEmailBody != null)
                {
                    mEmailBody.Dispose();
                }
                doLog(LogMessageLevelInformation, nameClass, "DocumentConverterWorker.generatePDFFromMailWithAttaches", "Ende.Pdf wurde erstellt " + inParm.sPDF_XPS_OutFileName + " - " + j.ToString());
                // mDotCounter only ever takes the values 0 or 1 in this method. The result is 0 or
                // 1, and 1 also sets sResponseInfo to the warning text.
                if (mDotCounter == 0)
                {
                    return mDotCounter;
                }
                else if (mDotCounter == 1)
                {
                    inParm.sResponseInfo = "Konvertierung mit Warnings";
                    return mDotCounter;
                }
                else
                {
                    return 0;
                }
            }
            catch (Exception ex)
            {
                // Any exception, including a failing save, leaves its message in sResponseInfo and
                // returns 61, with the step marker j in the log.
                inParm.sResponseInfo = ex.Message;
                doLogForce(nameClass, "DocumentConverterWorker.generatePDFFromMailWithAttaches", "EXCEPTION: " + ex.Message + " - <" + inParm.sPDF_XPS_OutFileName + "> - " + j.ToString());
                doLogForce(nameClass, "DocumentConverterWorker.generatePDFFromMailWithAttaches", "EXCEPTION: Parms: " + inParm.sEmlFile + " - " + inParm.targetFormat.ToString());
                return (int)ConvertErrorCodes.Error_generatePDFFromMailWithAttaches;
            }
            finally
            {
                if (mTargetPdf != null)
                {
                    mTargetPdf.Dispose();
                }
                foreach (IDisposable dOpened in lOpened)
                {
                    dOpened.Dispose();
                }
            }
        }
    }   // End of Class 
}   // End of namespace
