/*
 * Wraps an Outlook attachment so that callers can read its names and save it into an existing
 * folder. Every getter returns null when no attachment is set. SaveAsFile picks a file name,
 * shortens overlong paths, saves the file and records the final path in FullFileName. Dispose
 * passes the native attachment to Nar and drops the reference.
 */
using Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration;

using Torderel.PeldeRel.OI.AddIn.OfficeAdapters.OpCodes;

using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;

using System;
using System.IO;

using M_Outlook = Microsoft.Office.Interop.Outlook;

namespace Torderel.PeldeRel.OI.AddIn.OfficeAdapters
{
	/// <summary>
	/// Simple <see cref="IOfficeAttachmentAdapter"/>-implementation for OUTLOOK.
	/// </summary>
	internal sealed class AttachmentAdapter : AdapterBase, IOfficeAttachmentAdapter, IDisposable
	{
		/// <summary>
		/// Gets or sets the native outlook-attachment.
		/// </summary>
		/// <value>
		/// The native attachment.
		/// </value>
		public object NativeAttachment
		{
			get => this.Attachment;

			// The as cast turns any object that is not an Outlook attachment into null, which
			// makes the getters return null and SaveAsFile save nothing.
			set => this.Attachment = value as M_Outlook.Attachment;
		}

		/// <summary>
		/// Gets or sets the name the attachment is displayed with.
		/// </summary>
		/// <value>
		/// The name of the display.
		/// </value>
		public string DisplayName
		{
			get
			{
				string result = null;

				if (this.Attachment != null)
				{
					result = this.Attachment.DisplayName;
				}

				return result;
			}
		}

		/// <summary>
		/// Gets or sets the name of the file is represented from the attachment.
		/// </summary>
		/// <value>
		/// The name of the file.
		/// </value>
		public string FileName
		{
			get
			{
				string result = null;

				if (this.Attachment != null)
				{
					// OLE-type attachments have no file name, so a fixed placeholder text is
					// returned for them.
					if (this.Attachment.Type == M_Outlook.OlAttachmentType.olOLE)
					{
						result = "<unbekannt>";
					}
					else
					{
						result = this.Attachment.FileName;
					}
				}

				return result;
			}
		}

		/// <summary>
		/// Gets or sets a (new) file-name of the attachment!
		/// </summary>
		/// <value>
		/// The name of the file new.
		/// </value>
		/// <remarks>
		/// Usually only neccessary for special outlook-attachments (e.g. .eml-files)!
		/// </remarks>
		public string FileNameNew
		{
			get;

			set;
		}

		/// <summary>
		/// Gets or sets the name of the path the attachment is saved in it local.
		/// </summary>
		/// <value>
		/// The name of the path.
		/// </value>
		public string PathName
		{
			get
			{
				string result = null;

				if (this.Attachment != null)
				{
					result = this.Attachment.PathName;
				}

				return result;
			}
		}

		/// <summary>
		/// Gets or sets the (full)name (path and file-name) of the saved attachment on the disk.
		/// </summary>
		/// <value>
		/// The full name of the file.
		/// </value>
		public string FullFileName
		{
			get;

			set;
		}

		/// <summary>
		/// Saves the contained document to the physical file-system.
		/// </summary>
		/// <param name="pathName">Name of the path-part of the newly created document.</param>
		/// <exception cref="System.ArgumentNullException">pathName - NO path-name given to save attachment!</exception>
		/// <exception cref="ArgumentException">path  + pathName + does NOT EXIST!</exception>
		public void SaveAsFile(string pathName)
		{
			// Null and empty both raise ArgumentNullException.
			if (string.IsNullOrEmpty(pathName))
			{
				throw new ArgumentNullException("pathName", "NO path-name given to save attachment!");
			}

			if (!Directory.Exists(pathName))
			{
				throw new ArgumentException("path " + pathName + " does NOT EXIST!");
			}

			// Argument checks come before the trace scope, so invalid calls are not traced.
			using (var scope = DmsRecorder.RecordScope(Reasons.Info, OpCodes.OutlookAdaptersModule.AttachmentSaveAs, pathName, tag: this))
			{
				if (this.Attachment != null)
				{
					string fileName = null;

					// A name supplied through FileNameNew takes priority over the attachment's own
					// name.
					if (!string.IsNullOrEmpty(this.FileNameNew))
					{
						fileName = this.FileNameNew;
						scope.RecordInformation("filename-part over FileNameNew = " + fileName);
					}
					else
					{
						// OLE attachments, which have no file name, get a random name from
						// Path.GetRandomFileName.
						fileName = this.Attachment.Type != M_Outlook.OlAttachmentType.olOLE ? this.FileName : Path.GetRandomFileName();
						scope.RecordInformation("filename-part over FileName = " + fileName);
					}

					fileName = Path.Combine(pathName, fileName);
					scope.RecordInformation("fullName = " + fileName);

					// A path longer than 250 characters is cut to its first 250 characters, and
					// then its extension is added back in upper case. For example, a 260-character
					// path ending in .docx becomes 250 characters plus .DOCX, 255 in all. A path
					// with no extension becomes exactly 250 characters.
					if (fileName.Length > 250)
					{
						var extension = Path.GetExtension(fileName).ToUpper();
						fileName = fileName.Remove(250) + extension;

						scope.RecordInformation("fullname for SaveAs was REDUCED in a length of 254 char!");
					}

					this.Attachment.SaveAsFile(fileName);

					scope.RecordInformation("attachment " + this.DisplayName + " SAVED!");

					// Set only after the save returns, so if SaveAsFile throws, FullFileName keeps
					// its earlier value.
					this.FullFileName = fileName;
				}
				else
				{
					scope.RecordInformation("NO native attachment -> nothing saved!");
				}
			}
		}

		/// <summary>
		/// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
		/// </summary>
		public void Dispose()
		{
			this.Dispose(true);
		}

		private M_Outlook.Attachment Attachment
		{
			get;
			set;
		}

		private void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (this.Attachment != null)
				{
					Nar(this.Attachment);

					// Clearing the reference makes a second Dispose skip the release.
					this.Attachment = null;
				}
			}
		}
	}
}
