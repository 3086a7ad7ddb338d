/*
 * Exports each document of a selection, one at a time, into the archive writer of an IExport while
 * advancing the shared ProgressManager. The document system type decides how files and metadata
 * are converted and whether the export date is written back to each document. For one system type,
 * when the custom switch is set, field lists per index table are read through a late-bound COM
 * object, and those field values are copied into each document's custom properties. A failing
 * document is recorded with AddErrorInfo and the loop goes on; only failures outside the loop set
 * Error.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Globalization;
using TORDEREL.DMS;
using TORDEREL.DMS.Base;
using TORDEREL.DMS.Exchange;
using TORDEREL.DMS.Exchange.Base.Logging;
using TORDEREL.DMS.Interop.DVBSTDDDMA001;
using DVDMSCOMLib = TORDEREL.DMS.Interop.DVBSTDDDMA001;

namespace ExportClient
{
	public class ExportTask
	{
		private readonly ILogger _logger = LogManager.GetLogger();

		private readonly IExport _export;
		private DateTime _exportDate;
		private readonly Selection _selection;
		private readonly CommandLine _commandLine;
		private bool _error = false;
		/// <summary>
		/// Created only when custom fields are requested for the matching system type, and always
		/// disposed in Start's finally block.
		/// </summary>
		private LateBoundComHelper _saperionApp;

		public DateTime ExportDate
		{
			get { return _exportDate; }
		}

		public bool Error
		{
			get { return _error; }
		}

		public ExportTask(IExport export, Selection selection, CommandLine commandLine)
		{
			_export = export;
			_selection = selection;
			_commandLine = commandLine;
		}

		/// <summary>
		/// Splits on commas, trims spaces and drops empty items. For example, " A, B ,,C " becomes
		/// "A", "B", "C".
		/// </summary>
		private StringCollection SplitString(string s)
		{
			StringCollection list = new StringCollection();
			string[] items = s.Split(new char[] { ',' });
			foreach (string item in items)
			{
				string t = item.Trim(new char[] { ' ', ',' });
				if (t.Length > 0)
				{
					list.Add(t);
				}
			}
			return list;
		}

		/// <summary>
		/// Builds a map from upper-cased table name to that table's list of custom field names.
		/// Tables without fields are left out. Any failure returns null, which switches custom
		/// fields off for the whole run. This includes a table listed twice, because Hashtable.Add
		/// then throws.
		/// </summary>
		private Hashtable ReadSaperionCustomFields()
		{
			try
			{
				Hashtable tables = new Hashtable();
				string indexTables = (string)_saperionApp.Invoke("ReadString", new object[] { "DVOCXQuickInfo", "IndexTables", string.Empty });
				StringCollection col = SplitString(indexTables);
				foreach (string table in col)
				{
					string customExportFields = (string)_saperionApp.Invoke("ReadString", new object[] { table.ToUpper(), "CustomExportFields", string.Empty });
					StringCollection fields = SplitString(customExportFields);
					if (fields.Count > 0)
					{
						tables.Add(table.ToUpper(), fields);
					}
				}
				return tables;
			}
			catch (Exception ex)
			{
				_logger.Log(LevTypes.Error, "Error reading SAPERION field table", ex);
				return null;
			}
		}

		public void Start()
		{
			try
			{
				_exportDate = DateTime.Now;
				_logger.Log(LevTypes.Info, string.Format("Starting export at {0}", _exportDate.ToString(CultureInfo.CurrentCulture)));

				_logger.Log(LevTypes.Debug, "Initializing");
				_export.InitWriter();

				DvDMSClass dms = new DvDMSClass();
				EnumDMSType dmsType = dms.GetTypeEnum();

				Hashtable saperionCustomProperties = null;
				if (dmsType == EnumDMSType.DMS_TYPE_SAPERION && _commandLine.Custom)
				{
					_saperionApp = new LateBoundComHelper("SAPERION.Application");
					saperionCustomProperties = ReadSaperionCustomFields();
				}

				DocumentConverter converter = new DocumentConverter(dmsType);
				DocumentFileManager fileManager = new DocumentFileManager(dmsType);

				// The progress range equals the selection count. PerformStep runs once per index,
				// including failed documents, so the bar reaches its end.
				ProgressManager.AddProgress(new ProgressData[_selection.Count], ProgressControlType.Default);
				ProgressManager.CurrentProgressData = new ProgressData("Bitte warten.\nDie Dokumente werden exportiert...");
				for (int i = 0; i < _selection.Count; ++i)
				{
					// Cancelling stops before the next document. Documents already written stay in
					// the writer until the caller deletes them.
					if (ProgressManager.Cancelled == true) break;
					try
					{
						_logger.Log(LevTypes.Debug, String.Format("Reading document #{0} from selection", i));
						DVDMSCOMLib.DvDMSDokument dokument = _selection.GetDocument(i);
						if (dokument == null)
						{
							throw new InvalidOperationException("Das Dokument mit der GUID '{0}' wurde nicht gefunden.");
						}
						IDocument document = new Document();
						if (saperionCustomProperties != null && _saperionApp != null)
						{
							LateBoundComHelper app = GetSaperionDocument(saperionCustomProperties.Keys, dokument.UniqueDokID);
							if (app != null)
							{
								string dbName = (string)app["Dbname"];
								StringCollection fields = (StringCollection)saperionCustomProperties[dbName];
								foreach (string field in fields)
								{
									string value = (string)app.Invoke("GetProperty", new object[] { field });
									document.CustomProperties.SetValue(field, value);
								}
							}
							else
							{
								_logger.Log(LevTypes.Error, String.Format("Cannot get SAPERION document '{0}'", dokument.UniqueDokID));
							}
						}
						// Failures inside this block are recorded with the document's description
						// and GUID. The outer catch handles failures before the document exists
						// and records empty strings instead.
						try
						{
							document.Files = fileManager.ExportFiles(dokument);
							converter.ConvertComToNet(dokument, ref document);
							_logger.Log(LevTypes.Debug, String.Format("Writing document {0} to archive", document.GUID));
							_export.WriteDocument(document);
							// Only this system type gets the export date written back. A result
							// code other than "1" is logged but does not mark the document as
							// failed.
							if (dmsType == EnumDMSType.DMS_TYPE_DMS)
							{
								dokument.DMSDocumentDataExchangeParam.ExportDate = _exportDate;
								dokument = dms.UpdateDokument(dokument, dokument.DMSBereichParam, dokument.DMSOrdnerParam, dokument.DMSRegisterParam, dokument.DMSFachParam) as DvDMSDokument;
								if (dokument.ST_DlgErg != "1")
								{
									_logger.Log(LevTypes.Error, String.Format("UpdateDokument returned error code {0}", dokument.ST_DlgErg));
								}
							}
						}
						catch (Exception ex)
						{
							_logger.Log(LevTypes.Error, string.Empty, ex);
							_export.AddErrorInfo(i, document.Description, document.GUID, ex.Message);
						}
					}
					catch (Exception ex)
					{
						_export.AddErrorInfo(i, string.Empty, string.Empty, ex.Message);
						_logger.Log(LevTypes.Error, string.Empty, ex);
					}
					ProgressManager.PerformStep();
				}
				// Closing the writer and deleting temporary files happen only when the loop ends,
				// whether finished or cancelled. An exception outside the loop skips them and sets
				// Error.
				_export.CloseWriter();
				fileManager.DeleteTempFiles();
				ProgressManager.CloseProgress();
			}
			catch (Exception ex)
			{
				_error = true ;
				_logger.Log(LevTypes.Error, string.Empty, ex);
			}
			finally
			{
				if (_saperionApp != null)
				{
					_saperionApp.Dispose();
				}
			}
		}

		/// <summary>
		/// Tries each table in turn. It returns a helper around the Document of the first record
		/// whose UNIQUE_DOK_ID equals the GUID and whose SYSINDEXSTATE is below 65000. It returns
		/// null when no table has a match or when any call fails.
		/// </summary>
		private LateBoundComHelper GetSaperionDocument(ICollection tables, string guid)
		{
			try
			{
				// Doubling single quotes keeps the GUID inside the quoted literal of the query.
				string safeGuid = guid != null ? guid.Replace("'", "''") : null;
				foreach (object t in tables)
				{
					string table = (string)t;
					LateBoundComHelper recordset = new LateBoundComHelper(_saperionApp.Invoke("SelectSQL", new object[] { table, string.Format("@SELECT [*] FROM {0} WHERE SYSINDEXSTATE < 65000 AND UNIQUE_DOK_ID = '{1}'", table, safeGuid) }));
					if ((bool)recordset.Invoke("First"))
					{
						return new LateBoundComHelper(recordset["Document"]);
					}
				}
				return null;
			}
			catch (Exception ex)
			{
				_logger.Log(LevTypes.Error, "SAPERION access error", ex);
				return null;
			}
		}
	}
}
