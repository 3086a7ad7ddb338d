/*
 * Runs one export. It turns a GUID file or a given selection into a Selection and prepares an
 * IExport with settings that are either supplied from outside or loaded from a settings file. It
 * then runs an ExportTask synchronously under a modal progress dialog and finishes the archive.
 * With supplied settings, the archive data is updated and the archive is optionally renamed,
 * compressed and shown. Otherwise the user picks the target path first, and afterwards a
 * completion dialog appears and the settings are saved. CommandLineSettings and SettingsFile must
 * be set before ExportSelection to take effect.
 */
using System;
using System.IO;
using System.Windows.Forms;

using TORDEREL.DMS.Base;
using TORDEREL.DMS.Exchange;
using TORDEREL.DMS.Exchange.Base;
using TORDEREL.DMS.Exchange.Base.Logging;

namespace ExportClient
{
	public class ExportMain
	{
		private readonly ILogger _logger = LogManager.GetLogger();
		private const string SettingsFilename = "ExportSettings.dat";

		public ExportMain(CommandLine commandLine)
		{
			_commandLine = commandLine;
		}

		/// <summary>
		/// Stays null until the first export without supplied settings fills in the default path in
		/// the component's data folder. That path is kept and reused for saving afterwards.
		/// </summary>
		private string _settingsFile;
		private IExportSettings _commandLineSettings;
		private readonly CommandLine _commandLine;

		public IExportSettings CommandLineSettings
		{
			get { return _commandLineSettings; }
			set { _commandLineSettings = value; }
		}

		public string SettingsFile
		{
			get { return _settingsFile; }
			set { _settingsFile = value; }
		}

		/// <summary>
		/// Without a parent form, no window is disabled during the run, and the error box after a
		/// failed task carries the title "??".
		/// </summary>
		public void ExportGuidFile(string filename)
		{
			try
			{
				System.Collections.Specialized.StringCollection collection = BuildGuidListFromGuidFile(filename);
				ExportSelection(null, new Selection(collection));
			}
			catch (Exception ex)
			{
				MessageBox.Show(string.Format("Beim Export ist ein Fehler aufgetreten:\n{0}", ex.Message), Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Expects exactly one GUID per line. An empty line in the middle of the file is not a GUID
		/// and ends the read.
		/// </summary>
		private System.Collections.Specialized.StringCollection BuildGuidListFromGuidFile(string filename)
		{
			System.Collections.Specialized.StringCollection collection = new System.Collections.Specialized.StringCollection();
			try
			{
				StreamReader input = File.OpenText(filename);
				try
				{
					string line;
					while ((line = input.ReadLine()) != null)
					{
						string guid = ValidateGuid(line);
						if (guid != null)
						{
							collection.Add(guid);
						}
						else
						{
							_logger.Log(LevTypes.Error, String.Format("Invalid GUID '{0}' in file {1}", line, filename));
							throw new ApplicationException(string.Format("Die GUID '{0}' ist ungültig.", line));
						}
					}
				}
				finally
				{
					// Closing in finally releases the file even when a line is rejected partway
					// through.
					input.Close();
				}
			}
			catch (ApplicationException ex)
			{
				_logger.Log(LevTypes.Error, string.Empty, ex);
				throw;
			}
			catch (Exception ex)
			{
				_logger.Log(LevTypes.Error, string.Empty, ex);
				collection = null;
			}
			return collection;
		}

		/// <summary>
		/// Normalises every accepted form to upper-case, dashed form without braces. For example,
		/// "{3f2504e0-4f89-11d3-9a0c-0305e82c3301}" becomes "3F2504E0-4F89-11D3-9A0C-0305E82C3301".
		/// Text that does not parse yields null.
		/// </summary>
		private string ValidateGuid(string guidString)
		{
			try
			{
				Guid guid = new Guid(guidString);
				return guid.ToString().ToUpper();
			}
			catch
			{
				return null;
				}
		}

		public void ExportSelection(Form parent, Selection selection)
		{
			try
			{
				// A null or empty selection creates no export and no dialog; it is only logged as
				// a warning.
				if (selection != null && selection.Count > 0)
				{
					IExport export = new TORDEREL.DMS.Exchange.Export();
					bool success = true;

					// Supplied settings skip both loading the settings file and the interactive
					// path selection.
					if (_commandLineSettings != null)
					{
						export.Settings = _commandLineSettings;
					}
					else
					{
						if (_settingsFile == null)
						{
							_settingsFile = Path.Combine(MyComponent.Instance.DataPath, SettingsFilename);
						}
						_logger.Log(LevTypes.Info, String.Format("Loading settings from {0}", _settingsFile));
						export.LoadSettings(_settingsFile);
						// If the user declines the path selection, success is false and nothing is
						// exported or saved.
						success = export.SelectPath();
					}

					if (success == true)
					{
						ExportTask task = new ExportTask(export, selection, _commandLine);
						ProgressManager.CreateProgressDialog();
						ProgressManager.DialogTitle = "Dokumente exportieren";
						ProgressManager.CancelVisible = true;
						// The dialog is shown before Start because Start runs on this thread and
						// reports through the shared ProgressManager until it returns.
						ProgressManager.ShowProgressDialog(parent);
						if (parent != null)
						{
							parent.Enabled = false;
						}
						task.Start();
						if (parent != null)
						{
							parent.Enabled = true;
						}
						ProgressManager.CloseProgressDialog();
						// Error is set only when the task aborts as a whole. Per-document failures
						// are recorded in the export instead, so a run with some bad documents
						// still ends up in the success branch.
						if (task.Error == true)
						{
							_logger.Log(LevTypes.Info, "Export finished with error");
							MessageBox.Show("Beim Export sind Fehler aufgetreten.", parent != null ? parent.Text : "??", MessageBoxButtons.OK, MessageBoxIcon.Error);
						}
						else if (ProgressManager.Cancelled == true)
						{
							_logger.Log(LevTypes.Info, "Export cancelled");
							// On cancel, the partly written output is discarded, and the settings
							// file is left unchanged.
							export.DeleteAll();
						}
						else
						{
							// ExportDate is stamped when Start begins, so the elapsed time also
							// covers writer initialisation.
							TimeSpan elapsed = DateTime.Now.Subtract(task.ExportDate);
							_logger.Log(LevTypes.Info, String.Format("Export finished. {0} document(s) processed - time elapsed: {1}", selection.Count, elapsed.ToString()));
							if (_commandLineSettings != null)
							{
								// The archive is renamed before it is compressed, so the
								// compressed result carries the new name.
								export.UpdateArchiveData(_commandLineSettings.Description, _commandLineSettings.ClientName, _commandLineSettings.ConsultantNumber, _commandLineSettings.ClientNumber);
								if (_commandLine.ArchiveName != null)
								{
									_logger.Log(LevTypes.Info, String.Format("Renaming archive to {0}", _commandLine.ArchiveName));
									export.RenameArchive(_commandLine.ArchiveName);
								}
								if (_commandLineSettings.Compress)
								{
									_logger.Log(LevTypes.Info, "Compress archive");
									export.CompressArchive();
								}
								if (_commandLineSettings.ShowInExplorer)
								{
									_logger.Log(LevTypes.Info, "Show archive in explorer");
									export.ShowArchiveInExplorer();
								}
							}
							else
							{
								// Settings are saved only after a completed interactive run, so
								// failed or cancelled runs never overwrite the file.
								export.Settings.Description = export.GetDescription();
								export.ShowCompletionDialog();
								_logger.Log(LevTypes.Info, String.Format("Saving settings to {0}", _settingsFile));
								export.SaveSettings(_settingsFile);
							}
						}
					}
				}
				else
				{
					_logger.Log(LevTypes.Warning, "Empty selection -- nothing to do");
				}
			}
			catch (Exception ex)
			{
				_logger.Log(LevTypes.Error, string.Empty, ex);
			}
		}
	}
}
