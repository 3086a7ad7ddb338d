/*
 * Writes the report list held by the current work item to an HTML file and, if configured, to a
 * semicolon-separated CSV file in a folder chosen for each export. ExportReportList takes the
 * model from the state handler and resolves the folder in order: the local ini value, then the
 * configuration database, then an optional folder browser. It stores that folder back into the ini
 * and builds one timestamped base name, which both writers extend with their own extension.
 * Finally it may open the HTML file. All steps read the same lazily cached Setup. Failures other
 * than system exceptions are recorded and surface as DmsAppComponentsBusinessException.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using Torderel.PeldeRel.AppComponents.PrivateInterface;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Business.Microparts;
using Torderel.PeldeRel.AppComponents.PrivateInterface.OpCodes.ReportDialog;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Presentation.Services;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.Recorder;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Torderel.PeldeRel.Shared.Interfaces.Resources;
using Torderel.PeldeRel.Shared.Interfaces.Services;
using Torderel.PeldeRel.Shared.Saperion;
using Torderel.PeldeRel.Shared.Saperion.Data;
using Torderel.PeldeRel.Shared.Saperion.Interfaces;
using Torderel.Framework.ConfigurationModel;
using Torderel.Framework.PlugInModel;
using Torderel.Framework.Resources;



namespace Torderel.PeldeRel.AppComponents.Business.Microparts
{
  /// <summary>
  ///   Dms report list export service
  /// </summary>
  [Service(typeof (IDmsReportListExportService))]
  public sealed class DmsReportListExportService : DmsBaseMicropartService, IDmsReportListExportService
  {
    /// <summary>
    ///   Setup: DmsReportListExportServiceSetup
    /// </summary>
    public IDmsReportListExportServiceSetup Setup
    {
      // Resolves the setup once and caches it in _setup, so later configuration changes are not
      // seen by this instance.
      get
      {
        if( _setup == null )
        {
          // The plug-in's configuration context is matched by key, ignoring case.
          IConfigurationContext context = ConfigurationManager.FindConfigurationContext(
            configContext => string.Equals(configContext.Key, "Torderel.PeldeRel.AppComponents.ReportDialog.PlugIn",
                                           StringComparison.OrdinalIgnoreCase) );

          DmsReportListExportServiceSetup setup;
          if( ( context != null ) && ConfigurationManager.TryRead(out setup, context) )
          {
            _setup = setup;
          }

          // Covers both cases: no matching context was found, or TryRead failed. In either case
          // the built-in default setup is used, so Setup never returns null.
          if( _setup == null )
          {
            _setup = DmsReportListExportServiceSetup.DefaultSetup;
          }
        }

        return _setup;
      }
    }

    /// <summary>
    ///   Export the report-list
    /// </summary>
    /// <param name = "autoOpenHtml">if true, it starts the associated html-viewer immediatly</param>
    public void ExportReportList(bool autoOpenHtml)
    {
      try
      {
        // Runs before any folder lookup, so a missing state handler or model fails the export
        // without showing a dialog.
        IDmsReportListModel reportListModel = GuardReportListModel();

        // Get the last used path from dms.ini, target-path if any previous exists, browse for targets folder
        string targetPath = GetExportTargetPath();
        // When no folder could be resolved (null or empty), the export ends quietly and writes no
        // file.
        if( !string.IsNullOrEmpty(targetPath) )
        {
          // Store the last used path in dms.ini
          StoreTargetPath(targetPath);

          // Create the file-name-base
          string baseFileName = GetExportBaseFileName(targetPath);

          // Create: Html-report
          string htmlExportName;
          // The HTML file is always written, and its full name comes back for opening later. The
          // CSV writer gets the same base, so both files share a name, e.g. Report_140509.html and
          // Report_140509.csv.
          ExportReportListToHtml(reportListModel.ColumnHeaders, reportListModel.ColumnValues, baseFileName,
                                 out htmlExportName);

          // Create: Csv-report
          ExportReportListToCsv(reportListModel.ColumnHeaders, reportListModel.ColumnValues, baseFileName);

          // Open the Html-Report if selected in Setup
          OpenExportedHtml(autoOpenHtml, htmlExportName);
        }
      }
      catch (Exception ex)
      {
        // Exceptions for which IsSystemException is true are rethrown unchanged and are not
        // recorded here.
        if( ex.IsSystemException() )
          throw;

        // Every other failure is recorded before it leaves this method.
        DmsRecorder.RecordError(Reasons.ExceptionState, ReportDialogModule.ExportReportList, "Torderel.PeldeRel.AppComponents.TraceCategory.Microparts", ex);

        // A business exception is rethrown as is, so it is not wrapped twice. Anything else is
        // wrapped with the original kept as the inner exception.
        if (ex.IsOfType<DmsAppComponentsBusinessException>())
          throw;

        throw new DmsAppComponentsBusinessException("Error in Export -> see inner-exception", ex);
      }
    }

    #region Private methods

    /// <summary>
    ///   Guard ReportListModel
    /// </summary>
    /// <exception cref = "DmsAppComponentsBusinessException">throws if anything wents wrong</exception>
    private IDmsReportListModel GuardReportListModel()
    {
      IDmsReportListModel reportListModel;
      // The state handler comes from this work item's services, unlike the configuration handler,
      // which comes from DmsServiceProvider.
      IDmsReportListStateHandler reportListStateHandler = WorkItem.Services.Get<IDmsReportListStateHandler>();
      if( reportListStateHandler != null )
      {
        reportListModel = reportListStateHandler.ReportListModel;
        if( reportListModel == null )
        {
          throw new DmsAppComponentsBusinessException("report-list-model is <null>");
        }
      }
      else
      {
        throw new DmsAppComponentsBusinessException("report-state-handler is <null>!");
      }

      // Never returns null: both missing cases throw above.
      return reportListModel;
    }

    /// <summary>
    ///   Get report-list target path
    /// </summary>
    /// <returns>string: path-name</returns>
    /// <remarks>
    ///   The following target path variants are checked in order...<br/>
    ///   <br/>
    ///   1. if configured: the "last path" from 'dms.ini -> [MultiSelectLog] -> LastPath'<br/>
    ///   2. a user-folder from the configuration-db<br/>
    ///   3. last but not least: unless skipped, a "folder-browser" will pop up to declare the target-path
    /// </remarks>
    [SuppressMessage("Reliability", "CA2000:Dispose objects before losing scope", Justification = "out of responsibility")]
    private string GetExportTargetPath()
    {
      // 1. for the target-folder try: dms.ini file
      string targetPath = GetTargetPathFromDmsIni();

      // 2. for the target-folder try: config-db
      if (string.IsNullOrEmpty(targetPath))
      {
        // The configuration database is only asked when the ini step gave nothing, either because
        // UseDmsIniPath is off or because the stored value is empty.
        targetPath = GetTargetPathFromConfigDb();
      }

      // 3. for the target-path
      targetPath = GetTargetPathFromFolderBrowser(targetPath);

      // The folder browser step always runs, using any path found so far as its preset. When
      // SkipFolderBrowser is set, the path from steps 1–2 is returned unchanged and may be null.
      return targetPath;
    }

    /// <summary>
    ///   Get the target-path from 'dms.ini'
    /// </summary>
    private string GetTargetPathFromDmsIni()
    {
      string targetPath = null;

      // With UseDmsIniPath off, this returns null, which moves the caller on to the configuration
      // database.
      if( Setup.Configuration.UseDmsIniPath )
      {
        IDmsConfigurationHandler configurationHandler = DmsServiceProvider.GetService<IDmsConfigurationHandler>();
        if( configurationHandler != null )
        {
          // Reads the same section and key pair that StoreTargetPath writes, so the last export
          // folder is offered again next time.
          targetPath = configurationHandler.GetConfigurationValue("MultiSelectLog", "LastPath");
        }
      }
      return targetPath;
    }

    /// <summary>
    ///   Get the target-path from the configuration-db
    /// </summary>
    private string GetTargetPathFromConfigDb()
    {
      // The second component key is only tried when the first lookup throws
      // DmsInfrastructureException. An exception from the second lookup propagates to
      // ExportReportList.
      try
      {
        return Torderel.PeldeRel.Shared.Interfaces.DmsConfigDb.GetComponentUserConfigPath("K0005198");
      } catch( DmsInfrastructureException )
      {
        return Torderel.PeldeRel.Shared.Interfaces.DmsConfigDb.GetComponentUserConfigPath("K0005199");
      }
    }

    /// <summary>
    ///   Get the target-path from a folder-browser
    /// </summary>
    /// <param name = "targetPath">string: the target-path</param>
    /// <returns>string: the initial or modified target-path</returns>
    private string GetTargetPathFromFolderBrowser(string targetPath)
    {
      string ret = targetPath;

      // When the browser is skipped, no UI is shown and the incoming path is returned unchanged.
      if( !Setup.Configuration.SkipFolderBrowser )
      {
        IDmsFolderBrowserService folderBrowser = WorkItem.Services.Get<IDmsFolderBrowserService>();
        if (folderBrowser != null)
        {
          string description = GetString("Torderel_PeldeRel_AppComponents_Microparts_FolderBrowser_Description");
          // The previously resolved path is passed as the browser's starting folder. Its result
          // replaces the path completely.
          ret = folderBrowser.GetDestinationPath(description, targetPath);
        }
        else
          throw new DmsAppComponentsBusinessException("folder-browser UI-service is <null>");
      }

      return ret;
    }

    /// <summary>
    // Store the last used path in dms.ini
    /// </summary>
    /// <param name = "targetPath">path: the target-path</param>
    private void StoreTargetPath(string targetPath)
    {
      // The same UseDmsIniPath flag controls both reading and writing. Only an existing directory
      // is stored, so a path typed in the browser that does not exist is never remembered.
      if (Setup.Configuration.UseDmsIniPath && !string.IsNullOrEmpty(targetPath) && Directory.Exists(targetPath))
      {
        IDmsConfigurationHandler configurationHandler = DmsServiceProvider.GetService<IDmsConfigurationHandler>();
        if (configurationHandler != null)
        {
          // Written to the local ini, which GetTargetPathFromDmsIni reads on the next export.
          configurationHandler.SetConfigurationValue("MultiSelectLog", "LastPath", targetPath, IniType.Local);
        }
      }
    }

    /// <summary>
    ///   Create the file-name-base
    /// </summary>
    /// <param name = "targetPath">string: the target-path</param>
    /// <returns>string: the file-name-base</returns>
    private string GetExportBaseFileName(string targetPath)
    {
      // Argument exceptions thrown here are not business exceptions, so ExportReportList wraps
      // them.
      if (string.IsNullOrEmpty(targetPath))
      {
        throw new ArgumentNullException("targetPath", "target-path is <null>");
      }

      if (!Directory.Exists(targetPath))
      {
        throw new ArgumentException("target-path does not exist!");
      }

      string fileNameBase;
      if (!string.IsNullOrEmpty(Setup.Configuration.TimestampFormat))
      {
        // Formats in two stages. The first call builds a format string with escaped braces, e.g.
        // base "Report" and format "HHmmss" give "Report_{0:HHmmss}". The second call fills in the
        // current time, e.g. 14:05:09 gives "Report_140509".
        fileNameBase = string.Format(CultureInfo.CurrentCulture, "{0}_{{0:{1}}}",
                                     Setup.Configuration.BaseFilename, Setup.Configuration.TimestampFormat);
        fileNameBase = string.Format(CultureInfo.CurrentCulture, fileNameBase, DateTime.Now);
      }
      else
      {
        fileNameBase = Setup.Configuration.BaseFilename;
      }

      // The result carries no extension: each writer appends its own.
      fileNameBase = Path.Combine(targetPath, fileNameBase);

      return fileNameBase;
    }

    /// <summary>
    /// Generate Html-Export
    /// </summary>
    /// <param name="headers">headers: to write</param>
    /// <param name="values">rows: to write</param>
    /// <param name="baseFileName">string: base-file-name</param>
    /// <param name="exportFileName"><c>true</c> for success, <c>false</c> otherwise</param>
    [SuppressMessage("Reliability", "CA2000:Dispose objects before losing scope", Justification = "out of responsibility")]
    private void ExportReportListToHtml(IEnumerable<ReportListColumnHeader> headers, IEnumerable<ReportListColumnValue[]> values, string baseFileName, out string exportFileName)
    {
      if (headers == null)
      {
        throw new ArgumentNullException("headers", "NO headers given!");
      }

      if (values == null)
      {
        throw new ArgumentNullException("values", "NO values given!");
      }

      if (string.IsNullOrEmpty(baseFileName))
      {
        throw new ArgumentNullException("baseFileName", "NO baseFileName given!");
      }

      // The recorder scope surrounds the whole write and is disposed even when writing fails.
      using( IRecorderScope scope = DmsRecorder.RecordScope(Reasons.Action, ReportDialogModule.ExportReportListToHtml, baseFileName, "Torderel.PeldeRel.AppComponents.TraceCategory.Microparts", this) )
      {
        // The returned name includes the extension, and OpenExportedHtml opens exactly this path.
        baseFileName += ".html";
        exportFileName = baseFileName;
        // FileMode.Create overwrites an existing file with the same name, e.g. when no timestamp
        // format is set or two exports fall within one timestamp unit. Encoding.Default is the
        // system code page.
        using( StreamWriter outputFile = new StreamWriter(new FileStream(baseFileName, FileMode.Create), Encoding.Default) )
        {
          // The call order produces doctype, html, head, body and closing html. The opening and
          // closing calls must stay paired around head and body.
          WriteHtmlRootElement(outputFile, true);
          WriteHeadElement(outputFile);
          WriteBodyElement(outputFile, headers, values);
          WriteHtmlRootElement(outputFile, false);
          scope.RecordInformation("HTML successfully created!");
        }
      }
    }

    /// <summary>
    /// Write Html-Root tags to an open HTML-file
    /// </summary>
    /// <param name="writer">The writer</param>
    /// <param name="open"><c>true</c> for an opening tag, <c>false</c> for a closing tag</param>
    private void WriteHtmlRootElement(StreamWriter writer, bool open)
    {
      if (writer==null)
      {
        throw new ArgumentNullException("writer", "writer is <null>");
      }

      if (open)
      {
        writer.WriteLine("<!DOCTYPE html>");
        writer.WriteLine("<html>");
      }
      else
      {
        writer.WriteLine("</html>");
      }
    }

    /// <summary>
    /// Write Html-Head element
    /// </summary>
    /// <param name="writer">The writer</param>
    private void WriteHeadElement(StreamWriter writer)
    {
      if (writer==null)
      {
        throw new ArgumentNullException("writer", "writer is <null>");
      }

      writer.WriteLine("<head>");

      // The title uses the same resource key as the h1 caption, but it is looked up through
      // GetString.
      writer.WriteLine("<title>{0}</title>", GetString("Torderel_PeldeRel_AppComponents_Microparts_ReportDialog_Caption"));
      
      WriteStyleElement(writer);

      writer.WriteLine("</head>");
    }

    /// <summary>
    /// Write Html-Style tag
    /// </summary>
    /// <param name="writer">The writer</param>
    private void WriteStyleElement(StreamWriter writer)
    {
      if (writer==null)
      {
        throw new ArgumentNullException("writer", "writer is <null>");
      }

      // A style block is written only when the flag is set and the template is non-empty. The
      // template text is copied verbatim, so it must be valid CSS.
      if( Setup.Configuration.HtmlUseStyleTemplate && 
          !string.IsNullOrEmpty(Setup.Configuration.HtmlStyleTemplate) )
      {
        writer.WriteLine("<style type=\"text/css\">");
        writer.WriteLine(Setup.Configuration.HtmlStyleTemplate);
        writer.WriteLine("</style>");
      }
    }

    /// <summary>
    /// Write Html-Body element
    /// </summary>
    /// <param name="writer">The writer</param>
    /// <param name="headers">The headers</param>
    /// <param name="values">The values</param>
    private void WriteBodyElement(StreamWriter writer, IEnumerable<ReportListColumnHeader> headers, IEnumerable<ReportListColumnValue[]> values)
    {
      if (writer==null)
      {
        throw new ArgumentNullException("writer", "writer is <null>");
      }

      if (headers == null)
      {
        throw new ArgumentNullException("headers", "NO headers given!");
      }

      if (values == null)
      {
        throw new ArgumentNullException("values", "NO values given!");
      }

      writer.WriteLine("<body>");
      // Write: Header line with caption
      WriteCaptionText(writer);
      // Write: Body with a table of all required rows and columns
      WriteTableElement(writer, true);
      WriteTableHeader(writer, headers);
      WriteTableBody(writer, values);
      WriteTableElement(writer, false);
      writer.WriteLine("</body>");
    }

    /// <summary>
    /// Write Html-Caption element
    /// </summary>
    /// <param name="writer">The writer</param>
    private void WriteCaptionText(StreamWriter writer)
    {
      if (writer==null)
      {
        throw new ArgumentNullException("writer", "writer is <null>");
      }

      // Reads the caption from a named resource set through ResourceDataManager, rather than
      // through GetString as the title does.
      string text = ResourceDataManager.Get<string>("Torderel_PeldeRel_AppComponents_Microparts_ReportDialog_Caption", "Torderel.PeldeRel.AppComponents.Microparts.Resources.Text");
      writer.WriteLine("<h1>{0}</h1>", text);
    }
    
    /// <summary>
    /// Write Html-Table tag
    /// </summary>
    /// <param name="writer">The writer</param>
    /// <param name="open"><c>true</c> for an opening tag, <c>false</c> for a closing tag</param>
    private void WriteTableElement(StreamWriter writer, bool open)
    {
      if (writer==null)
      {
        throw new ArgumentNullException("writer", "writer is <null>");
      }

      if( open )
      {
        writer.WriteLine("<table>");
      }
      else
      {
        writer.WriteLine("</table>");
      }
    }

    /// <summary>
    /// Write HTML report-list table header
    /// </summary>
    /// <param name="writer">The writer</param>
    /// <param name="headers">The headers</param>
    private void WriteTableHeader(StreamWriter writer, IEnumerable<ReportListColumnHeader> headers)
    {
      if (writer==null)
      {
        throw new ArgumentNullException("writer", "writer is <null>");
      }

      if (headers == null)
      {
        throw new ArgumentNullException("headers", "NO headers given!");
      }

      // Materialized once. With no headers, no header row is written and the table holds only data
      // rows.
      ReportListColumnHeader[] headerArray = headers.ToArray();
      if( headerArray.Length > 0 )
      {
        writer.WriteLine("<tr>");
        foreach (ReportListColumnHeader header in headerArray)
        {
          // Titles are HTML-encoded, so a title such as "A<B" becomes "A&lt;B" and cannot break
          // the markup.
          writer.WriteLine("<th>{0}</th>", WebUtility.HtmlEncode(header.Title));
        }

        writer.WriteLine("</tr>");
      }
    }

    /// <summary>
    /// Write HTML report-list table body
    /// </summary>
    /// <param name="writer">The writer</param>
    /// <param name="values">The value</param>
    private void WriteTableBody(StreamWriter writer, IEnumerable<ReportListColumnValue[]> values)
    {
      if (writer==null)
      {
        throw new ArgumentNullException("writer", "writer is <null>");
      }

      if (values == null)
      {
        throw new ArgumentNullException("values", "NO values given!");
      }

      IList<ReportListColumnValue[]> valueArray = values.ToList();
      if (valueArray.Count > 0)
      {
        foreach(ReportListColumnValue[] rowValue in valueArray)
        {
          writer.WriteLine("<tr>");
          foreach (ReportListColumnValue columnValue in rowValue)
          {
            // Each value is converted with the writer's format provider, which is the current
            // culture here. The result is HTML-encoded, and a null Value becomes an empty cell.
            writer.WriteLine("<td>{0}</td>", WebUtility.HtmlEncode(Convert.ToString(columnValue.Value, writer.FormatProvider)));
          }

          writer.WriteLine("</tr>");
        }
      }
    }

    /// <summary>
    /// Generate Csv-Export
    /// </summary>
    /// <param name="headers">headers: to write</param>
    /// <param name="values">rows: to write</param>
    /// <param name="baseFileName">string: base-file-name</param>
    [SuppressMessage("Reliability", "CA2000:Dispose objects before losing scope", Justification = "out of responsibility")]
    private void ExportReportListToCsv(IEnumerable<ReportListColumnHeader> headers, IEnumerable<ReportListColumnValue[]> values, string baseFileName)
    {
      if (headers == null)
      {
        throw new ArgumentNullException("headers", "NO headers given!");
      }

      if (values == null)
      {
        throw new ArgumentNullException("values", "NO values given!");
      }

      if (string.IsNullOrEmpty(baseFileName))
      {
        throw new ArgumentNullException("baseFileName", "NO baseFileName given!");
      }

      // The argument checks above run even when CSV export is turned off, so invalid arguments
      // still throw in that case.
      if (Setup.Configuration.ExportToCsv)
      {
        using (IRecorderScope scope = DmsRecorder.RecordScope(Reasons.Action, ReportDialogModule.ExportReportListToCsv, baseFileName, "Torderel.PeldeRel.AppComponents.TraceCategory.Microparts", this))
        {
          baseFileName += ".csv";
          // Same overwrite and encoding behaviour as the HTML file, with ".csv" appended to the
          // shared base.
          using (StreamWriter outputFile = new StreamWriter(new FileStream(baseFileName, FileMode.Create), Encoding.Default))
          {
            WriteCsvHeaders(outputFile, headers);
            WriteCsvBody(outputFile, values);
            scope.RecordInformation("CSV successfully created!");
          }
        }
      }
    }

    /// <summary>
    /// Write CSV-Header
    /// </summary>
    /// <param name="writer">The writer</param>
    /// <param name="headers">Then header content</param>
    private void WriteCsvHeaders(StreamWriter writer, IEnumerable<ReportListColumnHeader> headers)
    {
      if (writer==null)
      {
        throw new ArgumentNullException("writer", "writer is <null>");
      }

      if (headers == null)
      {
        throw new ArgumentNullException("headers", "NO headers given!");
      }

      // Fields are joined with ';', and a field holding ';', a quote or a line break is quoted,
      // e.g. titles A, B and C give the line "A;B;C".
      bool firstHeader = true;
      foreach (ReportListColumnHeader header in headers)
      {
        if( firstHeader )
        {
          writer.Write(EscapeCsvField(header.Title));
          firstHeader = false;
        }
        else
        {
          writer.Write(";" + EscapeCsvField(header.Title));
        }
      }
      writer.WriteLine();
    }

    /// <summary>
    /// Write CSV-Body
    /// </summary>
    /// <param name="writer">The writer</param>
    /// <param name="values">The body content</param>
    private void WriteCsvBody(StreamWriter writer, IEnumerable<ReportListColumnValue[]> values)
    {
      if (writer==null)
      {
        throw new ArgumentNullException("writer", "writer is <null>");
      }

      if (values == null)
      {
        throw new ArgumentNullException("values", "NO values given!");
      }

      foreach (ReportListColumnValue[] value in values)
      {
        // Reset for each row, so every row starts without a leading separator and ends with its
        // own line break.
        bool firstValue = true;
        foreach (ReportListColumnValue columnValue in value)
        {
          if( firstValue )
          {
            writer.Write(EscapeCsvField(Convert.ToString(columnValue.Value, writer.FormatProvider)));
            firstValue = false;
          }
          else
          {
            writer.Write(";" + EscapeCsvField(Convert.ToString(columnValue.Value, writer.FormatProvider)));
          }
        }
        writer.WriteLine();
      }
    }

    /// <summary>
    /// Quote a CSV field if it holds a separator, a quote or a line break
    /// </summary>
    /// <param name="field">The field text</param>
    /// <returns>The field text, quoted if needed</returns>
    private static string EscapeCsvField(string field)
    {
      if (string.IsNullOrEmpty(field) || field.IndexOfAny(new[] { ';', '"', '\r', '\n' }) < 0)
      {
        return field;
      }

      return "\"" + field.Replace("\"", "\"\"") + "\"";
    }

    /// <summary>
    /// Open exported Html file
    /// </summary>
    /// <param name="autoOpenHtml">if true, it starts the associated html-viewer immediatly</param>
    /// <param name="htmlExportName">The exported Html file</param>
    private void OpenExportedHtml(bool autoOpenHtml, string htmlExportName)
    {
      // Only null is rejected here. Whether the file exists is checked later, inside the recorded
      // scope.
      if (htmlExportName==null)
      {
        throw new ArgumentNullException("htmlExportName", "NO HTML file!");
      }

      using (IRecorderScope scope = DmsRecorder.RecordScope(Reasons.Action, ReportDialogModule.OpenExportedHtml, htmlExportName, "Torderel.PeldeRel.AppComponents.TraceCategory.Microparts", this))
      {
        try
        {
          // The file is opened through its shell file association, and only when the caller asked
          // for it and the file exists. Otherwise the scope only records that nothing was done.
          if (autoOpenHtml && File.Exists(htmlExportName))
          {
            System.Diagnostics.Process.Start(htmlExportName);
          }
          else
          {
            scope.RecordInformation("NO action taken...");
          }
        }
        catch( Exception ex )
        {
          // A non-system failure to start the viewer is recorded and swallowed, so the export
          // still counts as successful.
          if( ex.IsSystemException() )
          {
            throw;
          }
          DmsRecorder.RecordError(Reasons.ExceptionState, ReportDialogModule.OpenExportedHtml, "Torderel.PeldeRel.AppComponents.TraceCategory.Microparts", ex);
        }
      }
    }

    #endregion

    #region Private variables

    /// <summary>
    /// Cache for Setup, filled on first access and never reset.
    /// </summary>
    private IDmsReportListExportServiceSetup _setup;

    #endregion
  }
}
