/*
 * Writes dumps of transferred XML to text files in a component user log folder, keeping up to five
 * files per trimmed base name. Each call shifts the existing files one slot older and discards the
 * fifth. The new dump then goes into slot 1, with the exception message on the first line when an
 * exception is passed. All work runs inside a recorder scope, and any I/O failure is recorded as
 * an error instead of reaching the caller.
 */
using System;
using System.Globalization;
using System.IO;

using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;

namespace Torderel.PeldeRel.AppComponents.Business.MasterDataTransfer
{
    public static class MasterDataTransferHelper
    {
        public static void DumpXml(string fileName, string xml, Exception exception)
        {
            using (DmsRecorder.RecordScope(Reasons.ExternalPartnerCall, OpCodes.MasterDataTransferHelperModule.DumpXml, null, Namespace.TraceCategory))
            {
                // A blank file name or blank XML writes nothing and leaves existing dumps
                // untouched.
                if (string.IsNullOrWhiteSpace(fileName) || string.IsNullOrWhiteSpace(xml))
                {
                    return;
                }

                if (!string.IsNullOrWhiteSpace(xml))
                {
                    try
                    {
                        // The folder is created on first use, so the rotation below can assume it
                        // exists.
                        var body = DmsConfigDb.GetComponentUserLogPath("K0005198");

                        if (!Directory.Exists(body))
                        {
                            Directory.CreateDirectory(body);
                        }

                        // Trimming makes " orders " and "orders" share one set of files,
                        // "orders1.txt" to "orders5.txt".
                        fileName = fileName.Trim();

                        // filename5.txt contains the oldest dump, filename1.txt the newest
                        var filePath = string.Empty;
                        // The loop runs from the oldest slot to the newest, so each move target
                        // has just been freed. With files 1 to 3 present, 3 moves to 4, then 2 to
                        // 3, then 1 to 2. After all five iterations filePath holds the slot 1
                        // path, which is now free for the new dump.
                        for (var i = 5; i > 0; i--)
                        {
                            filePath = Path.Combine(body, string.Format(CultureInfo.InvariantCulture, "{0}{1}.txt", fileName, i));
                            if (File.Exists(filePath))
                            {
                                // delete filename5.txt
                                if (i == 5)
                                {
                                    File.Delete(filePath);
                                }
                                else
                                {
                                    // i = 4 filename4.txt -> rename to filename5.txt
                                    // i = 3 filename3.txt -> rename to filename4.txt
                                    // i = 2 filename2.txt -> rename to filename3.txt
                                    // i = 1 filename1.txt -> rename to filename2.txt
                                    var createDate = File.GetCreationTime(filePath);
                                    // The creation time is read before the move and set on the new
                                    // path, so each rotated file keeps the time its dump was first
                                    // written.
                                    var newFilePath = Path.Combine(body, string.Format(CultureInfo.InvariantCulture, "{0}{1}.txt", fileName, i + 1));
                                    File.Move(filePath, newFilePath);
                                    File.SetCreationTime(newFilePath, createDate);
                                }
                            }
                        }

                        // The loop always assigns filePath, so this holds after any completed
                        // rotation.
                        if (!string.IsNullOrEmpty(filePath))
                        {
                            if (exception != null)
                            {
                                // WriteAllText creates the slot 1 file fresh, because the rotation
                                // has just moved any earlier slot 1 file away.
                                File.WriteAllText(filePath, exception.Message + Environment.NewLine + xml);
                            }
                            else
                            {
                                File.WriteAllText(filePath, xml);
                            }
                        }
                    }
                    catch (Exception xe)
                    {
                        // Any exception, such as a locked file, is recorded and swallowed, so a
                        // failed dump never interrupts the transfer. A failure partway through the
                        // rotation can leave the slots partly shifted.
                        DmsRecorder.RecordError(Reasons.ExternalPartnerCall, OpCodes.MasterDataTransferHelperModule.DumpXml, Namespace.TraceCategory, xe);
                    }
                }
            }
        }
    }
}
