/*
 * Writes a transfer run's log through DmsProtocol and mirrors most entries to DmsRecorder. Only
 * one log is open at a time; its handle is ProtocolGuid, and its file path and a stopwatch are
 * kept alongside as shared state. InitProtocol opens a log only while ProtocolGuid is empty, so
 * the public writers can call it freely, and the first call fixes the log's title. Texts come from
 * resource keys through GetTextFromResource, which falls back to the key itself. The warning and
 * error methods also set the ResultCode, and sometimes the Text, of the caller's TransferResult.
 * CloseProtocol writes the elapsed time, terminates the log, may delete the file, and clears the
 * handle so the next write opens a fresh log.
 */
namespace Torderel.PeldeRel.AppComponents.Business.MasterDataTransfer.Services
{
  using System;
  using System.Diagnostics;
  using System.IO;

  using Torderel.PeldeRel.AppComponents.PrivateInterface.Business.MasterDataTransfer;
  using Torderel.PeldeRel.AppComponents.PrivateInterface.Exceptions.MasterDataTransfer;
  using Torderel.PeldeRel.Shared.Interfaces;
  using Torderel.PeldeRel.Shared.Interfaces.Recorder;
  using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
  using Torderel.Framework.Diagnostics.RealTimeTracing;
  using Torderel.Framework.PlugInModel;
  using Torderel.Framework.ResourceDataModel;
  using Torderel.Framework.ServiceModel;
  using Torderel.Framework.WorkItemModel;

  /// <summary>
  /// Verwaltet das Stammdatenübernahme-Protokoll.
  /// </summary>
  [Service(typeof(IProtocolMasterDataTransferManager))]
  public sealed class ProtocolMasterDataTransferManager : IProtocolMasterDataTransferManager
  {
    /// <summary>
    /// Der aktuelle Workitem.
    /// </summary>
    private readonly WorkItem workItem;

    /// <summary>
    /// Funktionalität zum Abfragen der Resourcen
    /// </summary>
    private IResourceDataManager _resourceDataManager;

    /// <summary>
    /// Stoppuhr
    /// </summary>
    private Stopwatch _stopWatch;

    /// <summary>
    /// Initializes a new instance of the <see cref="ProtocolMasterDataTransferManager"/> class.
    /// </summary>
    /// <param name="workItem">Der aktuelle Workitem.</param>
    public ProtocolMasterDataTransferManager([ServiceDependency]WorkItem workItem)
    {
      // The work item is the only injected dependency; the resource manager and the
      // exception-message helper are both reached through it later.
      this.workItem = workItem;
    }

    /// <summary>
    /// Gibt die Funktionalität zum Abfragen der Resourcen zurück.
    /// </summary>
    /// <value>
    /// Gibt die Funktionalität zum Abfragen der Resourcen zurück.
    /// </value>
    private IResourceDataManager ResourceDataManager
    {
      // Resolved from the work item's services on first use and cached in _resourceDataManager, so
      // every later text lookup reuses the same instance.
      get { return _resourceDataManager ?? (_resourceDataManager = workItem.Services.Get<IResourceDataManager>(true)); }
    }

    /// <summary>
    /// Gibt die PeldeRelProtocol-GUID zurück.
    /// </summary>
    private Guid ProtocolGuid
    {
      // Guid.Empty means no log is open. InitProtocol sets this value and CloseProtocol resets it
      // in its finally block, so every write path depends on it being current.
      get;
      set;
    }

    /// <summary>
    /// Gibt den vollständigen Pfadnamen zum Protokoll zurück.
    /// </summary>
    private string ProtocolPath
    {
      // Full file path of the open log, built from the store information. It stays empty when the
      // store reports no location or name, and an empty path stops CloseProtocol from deleting
      // anything.
      get;
      set;
    }

    /// <summary>
    /// Gibt die Stoppuhr zurück.
    /// </summary>
    private Stopwatch StopWatch
    {
      get
      {
        // Created on first access and never replaced, so InitProtocol and CloseProtocol share the
        // same Stopwatch instance for the lifetime of this service.
        if (this._stopWatch == null)
        {
          this._stopWatch = new Stopwatch();
        }

        return this._stopWatch;
      }
    }

    /// <summary>
    /// Gibt den vollständigen Pfadnamen zum Protokoll zurück.
    /// </summary>
    /// <returns>Gibt den vollständigen Protkoll-Pfadnamen zurück.</returns>
    public string GetProtocolPath()
    {
      // Opens the log on demand when no path is known yet. If a log is already open but its path
      // came back empty, InitProtocol returns at once and the empty path is returned.
      if (string.IsNullOrWhiteSpace(this.ProtocolPath))
      {
        this.InitProtocol(false);
      }

      return this.ProtocolPath;
    }

    /// <summary>
    /// Erstellt ein neues Protokoll.
    /// </summary>
    /// <param name="singleMasterDataTransfer">Gibt an, ob ein Einzel-Stammdatenübernahme ausgeführt wird.</param>
    public void InitProtocol(bool singleMasterDataTransfer)
    {
      // The recorder scope is disposed on every exit from this block, including the early return
      // below.
      using (var recorderScope = DmsRecorder.RecordScope(Reasons.Beginning, OpCodes.ProtocolMasterDataTransferManagerModule.InitProtocol, traceCategory: Namespace.TraceCategory, forObjectType: this))
      {
        // Protokoll ggf. erstellen
        if (this.ProtocolGuid != Guid.Empty)
        {
          // An open log is reused as it is, so the title chosen by singleMasterDataTransfer only
          // takes effect on the first call after a close; later calls passing true do not rename
          // it.
          return;
        }

        string name = singleMasterDataTransfer ? "Einzel-Stammdatenübernahme PELDEREL classic" : "Stammdatenübernahme PELDEREL classic" /* Der Name des Protokolls. */;
        // The returned GUID becomes the handle that every later DmsProtocol call in this class
        // uses.
        this.ProtocolGuid = DmsProtocol.InitializeProtocol(name, /* Der Protokoll-Untertitel. */ null, "K0005198" /* Die anmeldungsgebundene Protokollstruktur (K0005198: "CV_DMSAPP40_METADATA"). */, /* Der Programmname des Protokolleintrags */ null /* Der Watchwords-Parameter für den Aufruf von TRProtokoll3 von CTW */);
        var protocolStoreInformation = DmsProtocol.GetProtocolStoreInformation(this.ProtocolGuid);
        // A path is built only when Location and Name are both non-blank; for example Location
        // "C:\Logs" and Name "run.txt" give "C:\Logs\run.txt" through Path.Combine. A null result
        // or any blank part leaves the path empty.
        if (protocolStoreInformation != null && !string.IsNullOrWhiteSpace(protocolStoreInformation.Location) && !string.IsNullOrWhiteSpace(protocolStoreInformation.Name))
        {
          this.ProtocolPath = Path.Combine(protocolStoreInformation.Location, protocolStoreInformation.Name);
        }
        else
        {
          // An empty path is kept as a valid state: writes still reach the log by its GUID, and
          // only deletion and GetProtocolPath use the path.
          this.ProtocolPath = string.Empty;
        }

        // SPR 6945: Ermittlung der Ausführungsdauer
        // Bei Tagesübergang muss die Stunden berücksichtigt werden (siehe Ausgabe)
        this.StopWatch.Restart();
      }
    }

    /// <summary>
    /// Schreibt 2 Leerzeilen, dann eine 70 Bindestriche lange Zeile, anschließend
    /// den formatieren Text mit parametersForResourceText aus der Ressourcendatei, der durch resourceDataHandlerKey
    /// identifiziert wird, danach wieder eine 70 Bindestriche lange Zeile und zum Schluss
    /// wieder eine Leerzeile.
    /// Wenn ein Protokoll mit eienr Prozesses existing, wird in das bestehende Protokoll geschrieben,
    /// wenn nicht wird ein temporares Protokoll angelegt.
    /// </summary>
    /// <param name="resourceDataHandlerKey">Der Schlüssel für die Ressource ResourceDataHandler.</param>
    /// <param name="precedingNewLines">Die Anzahl der führenden Zeilenvorschübe</param>
    /// <param name="parametersForResourceText">Optionale Parameter für den aus der Ressource geholten Text.</param>
    public void HeaderObject(string resourceDataHandlerKey, int precedingNewLines = 1, params object[] parametersForResourceText)
    {
      // Opens the log first because WriteHeaderText writes straight to ProtocolGuid without
      // opening it.
      this.InitProtocol(false);

      // Formats the resource text with the optional arguments. A missing resource yields the key
      // itself, so the header text is blank only when the key is blank.
      string text = this.GetTextFromResource(resourceDataHandlerKey, parametersForResourceText);
      this.WriteHeaderText(text, precedingNewLines);
    }

    /// <summary>
    /// Schreibt 2 Leerzeilen, dann eine 70 Bindestriche lange Zeile, anschließend
    /// den übergebenen Text, danach wieder eine 70 Bindestriche lange Zeile und zum
    /// Schluss wieder eine Leerzeile.
    /// Wenn ein Protokoll mit eienr Prozesses existing, wird in das bestehende Protokoll geschrieben,
    /// wenn nicht wird ein temporares Protokoll angelegt.
    /// </summary>
    /// <param name="text">Der Text mit der Nachricht.</param>
    /// <param name="precedingNewLines">Die Anzahl der führenden Zeilenvorschübe</param>
    public void HeaderObjectText(string text, int precedingNewLines = 1)
    {
      // No InitProtocol call is made here, so the header is written under whatever ProtocolGuid
      // currently holds, and the caller must open the log beforehand.
      this.WriteHeaderText(text, precedingNewLines);
    }

    /// <summary>
    /// Erstellt für einen Einzel-Stammdatenübernahmenprozess das abschließende Protokoll.
    /// </summary>
    /// <param name="opCode">Der OpCode.</param>
    /// <param name="traceCategory">Die TraceCategory.</param>
    /// <param name="transferResult">Das Übertragungsergebnis.</param>
    /// <param name="success">True, wenn es fehlerfrei ausgeführt wurde, andernfalls False.</param>
    /// <param name="itemName">Der Dateiname des Dokuments, das übertragen wird</param>
    public void ProtokollAndSetCountsSingleTransfer(OPCode opCode, string traceCategory, TransferResult transferResult, bool success, string itemName)
    {
      // A null item name is normalized to empty before it becomes the resource text's first
      // argument.
      if (itemName == null)
      {
        itemName = string.Empty;
      }

      // Callers may omit the trace category; the namespace default is then used for every recorder
      // call below, a pattern repeated in the other public writers.
      if (string.IsNullOrWhiteSpace(traceCategory))
      {
        traceCategory = Namespace.TraceCategory;
      }

      // TransferResult für Übergabe an Anfragende aufbereiten, ohne Protokollierung
      if (transferResult != null)
      {
        // A single transfer counts one object: total 1, and successful 1 or 0. The argument order
        // is total first, then successful, matching the group variant's SetCounts(countTotal,
        // countSuccessful).
        transferResult.SetCounts(1, success ? 1 : 0);

        // Fehler (Abbruch) protokollieren
        if (transferResult.ResultCode == ResultCode.Abort)
        {
          // Only an abort writes a result line here, through Result, which also opens the log if
          // needed. Other result codes are left for the caller to report.
          this.Result(opCode, traceCategory, transferResult);
        }
      }

      // success selects the plain entry and failure the warning entry. Either resource text
      // receives the item name as {0}.
      string resourceKey = success
        ? "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Protocol_ProtokollAndSetCountsSingleTransfer"
        : "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Protocol_ProtokollAndSetCountsSingleTransferWarning";
      string text = this.GetTextFromResource(resourceKey, itemName);

      // The same text goes to the recorder and to the log. Outside the abort path nothing in this
      // method opens the log, so the entry is written under the current ProtocolGuid.
      DmsRecorder.RecordInformation(Reasons.Functional, opCode, traceCategory, text);
      DmsProtocol.WriteLine(this.ProtocolGuid, text);
      // Leerzeile hinter dem Eintrag:
      DmsProtocol.WriteLine(this.ProtocolGuid, "");
    }

    /// <summary>
    /// Erstellt für einen Gruppenübertragungsprozess Protokoll und Statistik und setzt den TransferResult.
    /// </summary>
    /// <param name="opCode">Der OpCode.</param>
    /// <param name="traceCategory">Die TraceCategory.</param>
    /// <param name="transferResult">Das Übertragungsergebnis.</param>
    /// <param name="countSuccessful">Die Anzahl erfolgreich übertragener Objekte</param>
    /// <param name="countTotal">Die Anzahl insgesamt zu übertragener Objekte</param>
    /// <param name="resourceDataHandlerKeyObjectName">Der ResourceDataHandlerKey zum Bezeichner der zu zählenden Objekte</param>
    public void ProtokollAndSetCounts(OPCode opCode, string traceCategory, TransferResult transferResult, int countSuccessful, int countTotal, string resourceDataHandlerKeyObjectName)
    {
      if (string.IsNullOrWhiteSpace(traceCategory))
      {
        traceCategory = Namespace.TraceCategory;
      }

      // TransferResult für Übergabe an Anfragende aufbereiten, ohne Protokollierung
      if (transferResult != null)
      {
        // The caller's counts are stored as given, without checks on their range or their relation
        // to each other.
        transferResult.SetCounts(countTotal, countSuccessful);

        // Fehler (Abbruch) protokollieren
        if (transferResult.ResultCode == ResultCode.Abort)
        {
          // As in the single variant, only an abort produces a result line at this point.
          this.Result(opCode, traceCategory, transferResult);
        }
      }

      // The object label is itself a resource, looked up without arguments; an unknown key appears
      // as the key itself.
      string objectName = this.GetTextFromResource(resourceDataHandlerKeyObjectName);
      // Fills the summary with countSuccessful as {0}, countTotal as {1} and the label as {2}. For
      // example, 8, 10 and a label "documents" turn a resource shaped like "{0} of {1} {2}" into
      // "8 of 10 documents".
      string text = this.GetTextFromResource("Torderel_PeldeRel_AppComponents_MasterDataTransfer_Protocol_ProtokollAndSetCounts", countSuccessful, countTotal, objectName);

      // Written under the current ProtocolGuid; apart from the abort path, this method relies on
      // the log already being open.
      DmsRecorder.RecordInformation(Reasons.Functional, opCode, traceCategory, text);
      DmsProtocol.WriteLine(this.ProtocolGuid, text);
      // Leerzeile hinter dem Eintrag:
      DmsProtocol.WriteLine(this.ProtocolGuid, "");
    }

    /// <summary>
    /// Protokoliert eine Warnung
    /// </summary>
    /// <param name="opCode">Der OpCode.</param>
    /// <param name="traceCategory">Die TraceCategory.</param>
    /// <param name="transferResult">Das Übertragungsergebnis.</param>
    /// <param name="text">Der eigentliche Text (überflüssig, wenn resourceDataHandlerKey einen Text ermittelt; füllt dann exception aus)</param>
    /// <param name="resourceDataHandlerKey">Der Schlüssel für die Ressource ResourceDataHandler</param>
    /// <param name="exception">Die Exception von der Warning kommt; null wenn nicht angegeben</param>
    /// <param name="addTextToResult">True, wenn der Warnings-Text ins TransferResult-Objekt (Text) hinzugefügt werden soll; Standard: False</param>
    /// <param name="parametersForResourceText">Optionale Parameter für den aus der Ressource geholten Text.</param>
    public void ProtcolAndResultWarning(OPCode opCode, string traceCategory, TransferResult transferResult, string text, string resourceDataHandlerKey, Exception exception = null, bool addTextToResult = false, params object[] parametersForResourceText)
    {
      if (string.IsNullOrWhiteSpace(traceCategory))
      {
        traceCategory = Namespace.TraceCategory;
      }

      // The resource text takes precedence. Because GetTextFromResource returns the key when no
      // resource exists, text is used only when resourceDataHandlerKey is null or whitespace.
      string message = this.GetTextFromResource(resourceDataHandlerKey, parametersForResourceText);
      if (!string.IsNullOrWhiteSpace(text) && string.IsNullOrWhiteSpace(message))
      {
        message = text;
      }

      // The exception and the message are recorded separately: the exception through RecordError,
      // the message through RecordWarning.
      if (exception != null)
      {
        DmsRecorder.RecordError(Reasons.External, opCode, traceCategory, exception);
      }

      if (!string.IsNullOrWhiteSpace(message))
      {
        DmsRecorder.RecordWarning(Reasons.Beginning, opCode, traceCategory, message);
      }

      if (transferResult != null)
      {
        // Any earlier ResultCode, Error included, is replaced by Warning.
        transferResult.ResultCode = ResultCode.Warning;

        // SPR 6943:
        // Die Textnachricht für den TransferResult wird nicht gesetzt für Fehlen von Dokumenten- oder Dateidaten
        // und auch nicht, wenn für die zu übertragenden Objektdaten ein globales intelligentes Objekt exisitert
        // (solche Warnings haben niemanden zu interessieren, sie dienen bloß zu Protokollzwecken)
        // Wenn der aufrufende Prozess die Meldung verwenden/zurückgeben will, dann soll er selbst die Textnachricht im TransferResult setzen.
        // SPR 6262: Für unvollständige Stammdatenübernahme wird diese Einstellung benötigt.
        if (addTextToResult && !string.IsNullOrWhiteSpace(message))
        {
          // A blank message never clears an existing Text, and with addTextToResult false the Text
          // keeps whatever the caller set.
          transferResult.Text = message;
        }
      }

      // Written to the log even when no TransferResult was passed. Warning opens the log if needed
      // and picks its resource form by whether an exception is present.
      this.Warning(message, exception);
    }

    /// <summary>
    /// Protokoliert eine Warnung
    /// </summary>
    /// <param name="opCode">Der OpCode.</param>
    /// <param name="traceCategory">Die TraceCategory.</param>
    /// <param name="transferResult">Das Übertragungsergebnis.</param>
    /// <param name="ex">Die Exception von der Warning kommt; null wenn nicht angegeben</param>
    /// <param name="text">Der Text, der zusätzlich zum Exception-Text, die text-Variable ist eine Programm-Resource, die den eigentlichen Text enthält.</param>
    public void ProtcolAndResultWarningObject(OPCode opCode, string traceCategory, TransferResult transferResult, Exception ex, string text)
    {
      if (string.IsNullOrWhiteSpace(traceCategory))
      {
        traceCategory = Namespace.TraceCategory;
      }

      // The exception and the text both go through RecordError. Text is used as given and is not
      // looked up as a resource key.
      if (ex != null)
      {
        DmsRecorder.RecordError(Reasons.External, opCode, traceCategory, ex);
      }

      if (!string.IsNullOrWhiteSpace(text))
      {
        DmsRecorder.RecordError(Reasons.Beginning, opCode, traceCategory, text);
      }

      if (transferResult != null)
      {
        // Whatever ResultCode was set before, it becomes Warning.
        transferResult.ResultCode = ResultCode.Warning;
      }

      // text becomes the object identifier in the WarningObject entry; a null text is handed on as
      // a null format argument, which string.Format writes as nothing.
      this.WarningObject(text, ex);
    }

    /// <summary>
    /// Protokoliert eine Warnung beim Lesen von Objektdaten
    /// </summary>
    /// <param name="opCode">Der OpCode.</param>
    /// <param name="traceCategory">Die TraceCategory.</param>
    /// <param name="transferResult">Das Übertragungsergebnis; null wird toleriert, dann ermittelt Methode handleException AP_UebergabeErgebnis.</param>
    /// <param name="ex">Die Exception von der Warning kommt; null wenn nicht angegeben</param>
    /// <param name="text">Der Text, der zusätzlich zum Exception-Text, die text-Variable ist eine Programm-Resource, die den eigentlichen Text enthält.</param>
    public void ProtcolAndResultWarningObjectRead(OPCode opCode, string traceCategory, TransferResult transferResult, Exception ex, string text)
    {
      if (string.IsNullOrWhiteSpace(traceCategory))
      {
        traceCategory = Namespace.TraceCategory;
      }

      // Recording and ResultCode handling are the same as in ProtcolAndResultWarningObject; only
      // the log entry differs.
      if (ex != null)
      {
        DmsRecorder.RecordError(Reasons.External, opCode, traceCategory, ex);
      }

      if (!string.IsNullOrWhiteSpace(text))
      {
        DmsRecorder.RecordError(Reasons.Beginning, opCode, traceCategory, text);
      }

      if (transferResult != null)
      {
        transferResult.ResultCode = ResultCode.Warning;
      }

      // The entry uses the read-failure resource texts, with the exception message as a second
      // argument when an exception was given.
      this.WarningObjectRead(text, ex);
    }

    /// <summary>
    /// Protokoliert einen Fehler
    /// </summary>
    /// <param name="opCode">Der OpCode.</param>
    /// <param name="traceCategory">Die TraceCategory.</param>
    /// <param name="transferResult">Das Übertragungsergebnis.</param>
    /// <param name="ex">Die Exception von der Warning kommt; null wenn nicht angegeben</param>
    /// <param name="text">Der Text, der zusätzlich zum Exception-Text, die text-Variable ist eine Programm-Resource, die den eigentlichen Text enthält.</param>
    public void ProtcolAndResultErrorObject(OPCode opCode, string traceCategory, TransferResult transferResult, Exception ex, string text)
    {
      if (string.IsNullOrWhiteSpace(traceCategory))
      {
        traceCategory = Namespace.TraceCategory;
      }

      if (ex != null)
      {
        DmsRecorder.RecordError(Reasons.External, opCode, traceCategory, ex);
      }

      if (!string.IsNullOrWhiteSpace(text))
      {
        DmsRecorder.RecordError(Reasons.Beginning, opCode, traceCategory, text);
      }

      if (transferResult != null)
      {
        // Error always replaces the ResultCode, and Text is set to text even when text is null or
        // empty, so any earlier message is overwritten.
        transferResult.ResultCode = ResultCode.Error;
        transferResult.Text = text;
      }

      // The log entry goes through WarningObject, with text as the object identifier.
      this.WarningObject(text, ex);
    }

    /// <summary>
    /// Sammelaufruf zum Anzeigen einer Warnung mit detaillierten Fehlermeldungen im Protokoll
    /// und gesetztem ResultCode (only if ResultCode determination via method HandleException) im Fehlerprotokoll
    /// </summary>
    /// <param name="opCode">Der OpCode.</param>
    /// <param name="traceCategory">Die TraceCategory.</param>
    /// <param name="transferResult">Das Übertragungsergebnis.</param>
    /// <param name="ex">Die Exception von der Warning kommt; null wenn nicht angegeben</param>
    /// <param name="resourceDataHandlerKey">Der Schlüssel für die Ressource ResourceDataHandler</param>
    /// <param name="protokollText">Der optionale Text, der zusätzlich zum Exception-Text, die commonerrmessage-Variable ist eine Programm-Resource, die den eigentlichen Text enthält.</param>
    /// <param name="parametersForResourceText">Optionale Parameter für den aus der Ressource geholten Text.</param>
    public void ProtcolAndResultError(OPCode opCode, string traceCategory, TransferResult transferResult, Exception ex, string resourceDataHandlerKey, string protokollText = null, params object[] parametersForResourceText)
    {
      if (string.IsNullOrWhiteSpace(traceCategory))
      {
        traceCategory = Namespace.TraceCategory;
      }

      // Looked up before anything is recorded, so the same text feeds the recorder, the
      // TransferResult and the log.
      string commonerrmessage = this.GetTextFromResource(resourceDataHandlerKey, parametersForResourceText);

      if (ex != null)
      {
        DmsRecorder.RecordError(Reasons.External, opCode, traceCategory, ex);
      }

      if (!string.IsNullOrWhiteSpace(commonerrmessage))
      {
        DmsRecorder.RecordError(Reasons.Beginning, opCode, traceCategory, commonerrmessage);
      }

      if (transferResult != null)
      {
        transferResult.ResultCode = ResultCode.Error;
        // Error is set unconditionally, but Text is replaced only by a non-blank resource message,
        // so a blank key keeps the caller's earlier Text.
        if (!string.IsNullOrWhiteSpace(commonerrmessage))
        {
          transferResult.Text = commonerrmessage;
        }
      }

      if (!string.IsNullOrWhiteSpace(protokollText))
      {
        DmsRecorder.RecordError(Reasons.Beginning, opCode, traceCategory, protokollText);
        // protokollText is appended only after the TransferResult was filled, so it reaches the
        // recorder and the log but never transferResult.Text. For example, "Import failed." and "
        // See details." give the log text "Import failed. See details."; no separator is added.
        commonerrmessage += protokollText;
      }

      // Error opens the log if needed, so this writer does not rely on an earlier InitProtocol.
      this.Error(commonerrmessage, ex);
    }

    /// <summary>
    /// Erstellt den Protokolleintrag für den Status "result"
    /// </summary>
    /// <param name="opCode">Der OpCode.</param>
    /// <param name="traceCategory">Die TraceCategory.</param>
    /// <param name="result">Das Transfer-Result-Objekt.</param>
    public void Result(OPCode opCode, string traceCategory, TransferResult result)
    {
      // Null and Nothing leave the log untouched, and because this check comes first they do not
      // open a log either.
      if (result == null || result.ResultCode == ResultCode.Nothing)
      {
        // Kein Ergebnis oder keine Änderungen -> Protokoll nicht ändern
        return;
      }

      // The log is opened before the switch, so a ResultCode outside the four handled cases still
      // opens it but writes nothing.
      this.InitProtocol(false);
      switch (result.ResultCode)
      {
        // Each handled code writes its resource line and then an empty line, so every result entry
        // is followed by one blank line.
        case ResultCode.Abort:
          this.WriteLine(opCode, traceCategory, "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Protocol_ResultCanceled");
          DmsProtocol.WriteLine(this.ProtocolGuid, string.Empty);

          break;
        case ResultCode.Success:
          this.WriteLine(opCode, traceCategory, "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Protocol_ResultSuccess");
          DmsProtocol.WriteLine(this.ProtocolGuid, string.Empty);

          break;
        case ResultCode.Warning:
          this.WriteLine(opCode, traceCategory, "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Protocol_ResultWarning");
          DmsProtocol.WriteLine(this.ProtocolGuid, string.Empty);

          break;
        case ResultCode.Error:
          this.WriteLine(opCode, traceCategory, "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Protocol_ResultError");
          DmsProtocol.WriteLine(this.ProtocolGuid, string.Empty);

          break;
      }
    }

    /// <summary>
    /// Schreibt in das bestehende Protokoll
    /// </summary>
    /// <param name="opCode">Der OpCode.</param>
    /// <param name="traceCategory">Die TraceCategory.</param>
    /// <param name="resourceDataHandlerKey">Der Schlüssel für die Ressource ResourceDataHandler</param>
    /// <param name="precedingNewLines">Die Anzahl der führenden Zeilenvorschübe</param>
    public void WriteLine(OPCode opCode, string traceCategory, string resourceDataHandlerKey, int precedingNewLines = 0)
    {
      // Opens the log on demand. The resource text is fetched without arguments, so any
      // placeholders in it stay unformatted.
      this.InitProtocol(false);

      var text = this.GetTextFromResource(resourceDataHandlerKey);
      DmsRecorder.RecordInformation(Reasons.Functional, opCode, traceCategory, text);
      // precedingNewLines is passed straight to DmsProtocol.WriteLine as the number of leading
      // line feeds; the default of 0 adds none.
      DmsProtocol.WriteLine(this.ProtocolGuid, text, precedingNewLines);
    }

    /// <summary>
    /// Schreibt in das bestehende Protokoll
    /// </summary>
    /// <param name="opCode">Der OpCode.</param>
    /// <param name="traceCategory">Die TraceCategory.</param>
    /// <param name="resourceDataHandlerKey">Der Schlüssel für die Ressource ResourceDataHandler</param>
    /// <param name="precedingNewLines">Die Anzahl der führenden Zeilenvorschübe</param>
    /// <param name="arguments">Optionale Parameter für den aus der Ressource geholten Text</param>
    public void WriteLine(OPCode opCode, string traceCategory, string resourceDataHandlerKey, int precedingNewLines, params object[] arguments)
    {
      // This overload formats the resource text with arguments. A call with only three arguments
      // binds to the overload above, and because precedingNewLines has no default here, callers
      // that pass arguments must state it, as WriteDuration does with 0.
      this.InitProtocol(false);

      var text = this.GetTextFromResource(resourceDataHandlerKey, arguments);
      DmsRecorder.RecordInformation(Reasons.Functional, opCode, traceCategory, text);
      DmsProtocol.WriteLine(this.ProtocolGuid, text, precedingNewLines);
    }

    /// <summary>
    /// Schreibt "Ende der Stammdatenübernahme" in das bestehende Protokoll und beendet das Protokoll.
    /// </summary>
    /// <param name="deleteProtokoll">Gibt an, ob ein ggf. vorhandenes Protokoll gelöscht werden soll</param>
    public void CloseProtocol(bool deleteProtokoll)
    {
      using (var recorderScope = DmsRecorder.RecordScope(Reasons.Beginning, OpCodes.ProtocolMasterDataTransferManagerModule.CloseProtocol, traceCategory: Namespace.TraceCategory, forObjectType: this))
      {
        // wenn kein Protokoll initialisiert, nicht Schließen, damit nicht durch Close eine neues Protokoll angelegt und gelöscht wird
        if (this.ProtocolGuid != Guid.Empty)
        {
          // The finally block clears ProtocolGuid and ProtocolPath even when a system exception is
          // rethrown, so this instance never keeps pointing at a terminated log.
          try
          {
            try
            {
              // The watch is stopped and the duration written before TerminateProtocol.
              // WriteDuration goes through WriteLine, whose InitProtocol call returns early
              // because ProtocolGuid is still set, so the line lands in the log being closed.
              this.StopWatch.Stop();
              this.WriteDuration();

              DmsProtocol.TerminateProtocol(this.ProtocolGuid);

              // The file is deleted only when the caller asks for it, the keep-log setting is off,
              // and a path is known. Short-circuit evaluation means the setting is read only when
              // deleteProtokoll is true.
              if (deleteProtokoll && !this.CheckKzProtokollSet() && !string.IsNullOrWhiteSpace(this.ProtocolPath))
              {
                try
                {
                  // Runs after TerminateProtocol, so the log has been ended before its file is
                  // removed.
                  System.IO.File.Delete(this.ProtocolPath);
                }
                catch (Exception ex)
                {
                  // A failed delete is recorded. Exceptions that DmsExceptionHelper classes as
                  // system exceptions are rethrown; all others are swallowed, and the close goes
                  // on.
                  DmsRecorder.RecordError(OpCodes.ProtocolMasterDataTransferManagerModule.CloseProtocol, ex);
                  if (DmsExceptionHelper.IsSystemException(ex))
                  {
                    throw;
                  }
                }
              }
            }
            catch (Exception ex)
            {
              // Covers stopping, writing the duration and terminating. A system exception rethrown
              // from the delete handler is caught here, recorded once more, and rethrown.
              DmsRecorder.RecordError(OpCodes.ProtocolMasterDataTransferManagerModule.CloseProtocol, ex);
              if (DmsExceptionHelper.IsSystemException(ex))
              {
                throw;
              }
            }
          }
          finally
          {
            // Resetting to Guid.Empty makes the next InitProtocol create a new log and makes a
            // second CloseProtocol do nothing.
            this.ProtocolGuid = Guid.Empty;
            this.ProtocolPath = string.Empty;
          }
        }
      }
    }

    /// <summary>
    /// Prüft, ob das Protokoll aufbewahrt werden soll
    /// </summary>
    /// <returns>True wenn das Protokoll aufbewahrt werden soll, andernfalls false.</returns>
    private bool CheckKzProtokollSet()
    {
      using (var recorderScope = DmsRecorder.RecordScope(Reasons.Beginning, OpCodes.ProtocolMasterDataTransferManagerModule.CheckKzProtokollSet, traceCategory: Namespace.TraceCategory, forObjectType: this))
      {
        // Defaults to false. If reading the setting fails with a non-system exception, the log
        // counts as not to be kept and may be deleted.
        var setting = false;
        try
        {
          // Reads the boolean user setting named Protokoll with the component arguments shown;
          // true means the log file is kept.
          setting = DmsConfigDb.GetComponentUserSetting<bool>("K0000018", "3.0", "", "Protokoll");
        }
        catch (Exception ex)
        {
          DmsRecorder.RecordError(OpCodes.ProtocolMasterDataTransferManagerModule.CheckKzProtokollSet, ex);
          if (DmsExceptionHelper.IsSystemException(ex))
          {
            throw;
          }
        }

        // The decision is handed to the recorder scope before it is returned.
        recorderScope.SetScopeReturnValue(setting);
        return setting;
      }
    }

    /// <summary>
    /// Schreibt die Dauer der Stammdatenübernahme in das Protokoll
    /// </summary>
    private void WriteDuration()
    {
      using (var recorderScope = DmsRecorder.RecordScope(Reasons.Beginning, OpCodes.ProtocolMasterDataTransferManagerModule.WriteDuration, traceCategory: Namespace.TraceCategory, forObjectType: this))
      {
        try
        {
          // SPR 6945: Ermittlung der Ausführungsdauer
          // Bei Tagesübergang muss die Stunden berücksichtigt werden (siehe Ausgabe)
          TimeSpan duration = this.StopWatch.Elapsed;
          // Hours come from TotalHours rather than the Hours component, so runs longer than a day
          // keep counting. 25 h 3 min 7 s gives Floor(25.05...) = 25 and "03:07", written as
          // "25:03:07"; 45 seconds gives "0:00:45".
          double durationHours = Math.Floor(duration.TotalHours);
          string durationString = string.Format("{0}:{1}", durationHours, duration.ToString("mm\\:ss"));
          // The duration string is the resource text's {0}. Called from CloseProtocol while
          // ProtocolGuid is still set, WriteLine opens no new log here.
          this.WriteLine(OpCodes.ProtocolMasterDataTransferManagerModule.WriteDuration, Namespace.TraceCategory, "Torderel_PeldeRel_AppComponents_MasterDataTransfer_Protocol_Duration", 0, durationString);
        }
        catch (Exception ex)
        {
          // A failure while writing the duration is recorded and, unless it is a system exception,
          // swallowed so that the log can still be terminated.
          DmsRecorder.RecordError(OpCodes.ProtocolMasterDataTransferManagerModule.WriteDuration, ex);
          if (DmsExceptionHelper.IsSystemException(ex))
          {
            throw;
          }
        }
      }
    }

    /// <summary>
    /// Schreibt eine Leerzeile, dann eine 70 Bindestriche lange Zeile, anschließend
    /// den übergebenen Text, danach wieder eine 70 Bindestriche lange Zeile und zum 
    /// Schluss wieder eine Leerzeile.
    /// </summary>
    /// <param name="text">Der Text mit der Nachricht.</param>
    /// <param name="precedingNewLines">Die Anzahl der führenden Zeilenvorschübe</param>
    private void WriteHeaderText(string text, int precedingNewLines)
    {
      // A null text is written as an empty line between the two rules.
      if (text == null)
      {
        text = string.Empty;
      }

      // Only the opening rule receives precedingNewLines. Text, a closing rule of 70 dashes and
      // one blank line follow: four writes under the current ProtocolGuid.
      DmsProtocol.WriteLine(this.ProtocolGuid, "----------------------------------------------------------------------", precedingNewLines);
      DmsProtocol.WriteLine(this.ProtocolGuid, text);
      DmsProtocol.WriteLine(this.ProtocolGuid, "----------------------------------------------------------------------");
      DmsProtocol.WriteLine(this.ProtocolGuid, "");
    }

    /// <summary>
    /// Schreibt in das Protokoll die Warnung, dass von einem Objekt Daten fehlen. Der Ablauf des
    /// Dokumentations-Moduls wird nicht unterbrochen.
    /// Folgende Ausgabe wird geschrieben, nachdem eine 70 Bindestriche lange Zeile mitgegeben wurde:
    /// Es fehlt/fehlen ein oder mehrere am Objekt hängende(r)
    ///           ....
    /// Details entnehmen Sie bitte der technischen Meldung.
    /// </summary>
    /// <param name="objectIdentifier">Bezeichner des Objekts, das nicht vollständig übertragen werden konnte.</param>
    /// <param name="exception">Die optionale, technische Exception.</param>
    /// <param name="precedingNewLines">Die Anzahl der führenden Zeilenvorschübe</param>
    private void WarningObject(string objectIdentifier, Exception exception = null, int precedingNewLines = 0)
    {
      // Opens the log on demand. Two resource texts exist: the first takes the identifier and the
      // exception message, the second the identifier alone.
      this.InitProtocol(false);

      if (exception != null)
      {
        var exceptionText = this.GetExceptionMessage(exception);
        // The exception text from GetExceptionMessage starts with a line break, so wherever the
        // resource places {1}, the message begins on a new line.
        this.WriteLineFromResource("Torderel_PeldeRel_AppComponents_MasterDataTransfer_Protocol_WarningObject1", precedingNewLines, objectIdentifier, exceptionText);
      }
      else
      {
        this.WriteLineFromResource("Torderel_PeldeRel_AppComponents_MasterDataTransfer_Protocol_WarningObject2", precedingNewLines, objectIdentifier);
      }
    }

    /// <summary>
    /// Schreibt in das Protokoll die Warnung, dass ein Objekt nicht gelesen werden konnte. Der Ablauf des
    /// Dokumentations-Moduls wird nicht unterbrochen.
    ///   Das Objekt "{0}" konnte nicht gelesen werden und wird nicht übertragen.
    ///           (SysInfo: {1})
    /// </summary>
    /// <param name="objectIdentifier">Bezeichner des Objekts, das nicht vollständig übertragen werden konnte.</param>
    /// <param name="exception">Die optionale, technische Exception.</param>
    /// <param name="precedingNewLines">Die Anzahl der führenden Zeilenvorschübe</param>
    private void WarningObjectRead(string objectIdentifier, Exception exception = null, int precedingNewLines = 0)
    {
      // Same structure as WarningObject, but with the read-failure resource texts; the identifier
      // is passed on without null normalization.
      this.InitProtocol(false);

      if (exception != null)
      {
        var exceptionText = this.GetExceptionMessage(exception);
        this.WriteLineFromResource("Torderel_PeldeRel_AppComponents_MasterDataTransfer_Protocol_WarningObjectRead1", precedingNewLines, objectIdentifier, exceptionText);
      }
      else
      {
        this.WriteLineFromResource("Torderel_PeldeRel_AppComponents_MasterDataTransfer_Protocol_WarningObjectRead2", precedingNewLines, objectIdentifier);
      }
    }

    /// <summary>
    /// Schreibt in das Protokoll die Warnung, dass von einem Modul Daten fehlen. Der Ablauf des
    /// Dokumentations-Moduls wird nicht unterbrochen.
    /// Folgende Ausgabe wird geschrieben, nachdem eine 70 Bindestriche lange Zeile mitgegeben wurde:
    /// Es fehlt/fehlen ein oder mehrere am Objekt hängende(r)
    ///           ....
    /// Details entnehmen Sie bitte der technischen Meldung.
    /// </summary>
    /// <param name="text">Der Warnungs-Text.</param>
    /// <param name="exception">Die optionale, technische Exception.</param>
    /// <param name="precedingNewLines">Die Anzahl der führenden Zeilenvorschübe</param>
    private void Warning(string text, Exception exception = null, int precedingNewLines = 0)
    {
      this.InitProtocol(false);

      if (text == null)
      {
        // Unlike WarningObject and WarningObjectRead, a null text is normalized to empty here
        // before formatting.
        text = string.Empty;
      }

      if (exception != null)
      {
        var exceptionText = this.GetExceptionMessage(exception);
        this.WriteLineFromResource("Torderel_PeldeRel_AppComponents_MasterDataTransfer_Protocol_Warning1", precedingNewLines, text, exceptionText);
      }
      else
      {
        this.WriteLineFromResource("Torderel_PeldeRel_AppComponents_MasterDataTransfer_Protocol_Warning2", precedingNewLines, text);
      }
    }

    /// <summary>
    /// Schreibt in das Protokoll die Fehlermeldung
    /// Ausgabe nachdem eine 70 Bindestriche lange Zeile mitgegeben wurde:
    ///   Die diversen Moduldaten konnten nicht vollständig gelesen werden!
    ///   Details entnehmen Sie bitte der technischen Meldung. 
    /// Folgende Ausgabe wird geschrieben, nachdem eine 70 Bindestriche lange Zeile mitgegeben wurde:
    /// Es fehlt/fehlen ein oder mehrere am Objekt hängende(r)
    ///           ....
    /// Details entnehmen Sie bitte der technischen Meldung.
    /// </summary>
    /// <param name="text">Der Warnungs-Text.</param>
    /// <param name="exception">Die optionale, technische Exception.</param>
    /// <param name="precedingNewLines">Die Anzahl der führenden Zeilenvorschübe</param>
    private void Error(string text, Exception exception = null, int precedingNewLines = 0)
    {
      // Opens the log on demand. Like Warning, it normalizes a null text and picks the first
      // resource form when an exception is present, with its message as {1}.
      this.InitProtocol(false);

      if (text == null)
      {
        text = string.Empty;
      }

      if (exception != null)
      {
        var exceptionText = this.GetExceptionMessage(exception);
        this.WriteLineFromResource("Torderel_PeldeRel_AppComponents_MasterDataTransfer_Protocol_Error1", precedingNewLines, text, exceptionText);
      }
      else
      {
        this.WriteLineFromResource("Torderel_PeldeRel_AppComponents_MasterDataTransfer_Protocol_Error2", precedingNewLines, text);
      }
    }

    /// <summary>
    /// Schreibt in das Protokoll.
    /// </summary>
    /// <param name="precedingNewLines">Die Anzahl der führenden Zeilenvorschübe</param>
    /// <param name="resourceDataHandlerKey">Der Schlüssel für die Ressource ResourceDataHandler</param>
    private void WriteLineFromResource(string resourceDataHandlerKey, int precedingNewLines = 0)
    {
      // Writes the raw resource text with no formatting. Neither WriteLineFromResource overload
      // opens the log, so callers run InitProtocol first, as the Warning and Error helpers do.
      var text = this.GetTextFromResource(resourceDataHandlerKey);
      DmsProtocol.WriteLine(this.ProtocolGuid, text, precedingNewLines);
    }

    /// <summary>
    /// Schreibt in das Protokoll.
    /// </summary>
    /// <param name="resourceDataHandlerKey">Der Schlüssel für die Ressource ResourceDataHandler</param>
    /// <param name="precedingNewLines">Die Anzahl der führenden Zeilenvorschübe</param>
    /// <param name="arguments">Optionale Parameter für den aus der Ressource geholten Text</param>
    private void WriteLineFromResource(string resourceDataHandlerKey, int precedingNewLines, params object[] arguments)
    {
      // GetTextFromResource formats the text when at least one argument is passed. A call with no
      // extra arguments binds to the overload above.
      var text = this.GetTextFromResource(resourceDataHandlerKey, arguments);
      DmsProtocol.WriteLine(this.ProtocolGuid, text, precedingNewLines);
    }

    /// <summary>
    /// Gibt den Text aus der Ressource zurück.
    /// </summary>
    /// <param name="resourceDataHandlerKey">Der Schlüssel für die Ressource ResourceDataHandler.</param>
    /// <param name="parametersForResourceText">Optionale Parameter für den aus der Ressource geholten Text; Es wird nur die
    /// linksbündig abgelegte 1., 2., 3., ... angezeigt; Beispiel: Resource: "Parameter 1 = %1, Parameter 2 = %2"
    /// Parameter: "Hello", "World!" führt zu "Parameter 1 = Hello, Parameter 2 = World!").</param>
    /// <returns>Der Text aus der Ressource.</returns>
    private string GetTextFromResource(string resourceDataHandlerKey, params object[] parametersForResourceText)
    {
      // Starts empty, so a null or whitespace key returns an empty string without touching the
      // resource manager.
      var result = string.Empty;

      if (!string.IsNullOrWhiteSpace(resourceDataHandlerKey))
      {
        // Looks the key up in the named resource set through the lazily resolved
        // ResourceDataManager.
        result = ResourceDataManager.Get<string>(resourceDataHandlerKey, "Torderel.PeldeRel.AppComponents.Resources");

        if (string.IsNullOrWhiteSpace(result))
        {
          // A missing or blank resource yields the key itself, unformatted, so an unknown key
          // still shows up in the log rather than an empty line.
          result = resourceDataHandlerKey;
        }
        else if (parametersForResourceText != null && parametersForResourceText.Length > 0)
        {
          // Arguments are applied with string.Format, so the text uses {0}, {1} placeholders; "{0}
          // of {1}" with 3 and 5 gives "3 of 5". A placeholder index beyond the supplied arguments
          // makes string.Format throw a FormatException.
          result = string.Format(result, parametersForResourceText);
        }
      }

      return result;
    }

    /// <summary>
    /// Gibt den Meldungs-Text für eine Exception zurück.
    /// </summary>
    /// <param name="exception">Die Exception.</param>
    /// <returns>Der formatierte Meldungs-Text.</returns>
    private string GetExceptionMessage(Exception exception)
    {
      // Builds the exception's display text through
      // DmsMasterDataTransferUnhandledExceptionHandler, using the work item.
      var msg = DmsMasterDataTransferUnhandledExceptionHandler.GetMessage(this.workItem, exception, true);
      if (!string.IsNullOrWhiteSpace(msg))
      {
        // A non-blank message gets a leading line break so it starts on its own line in the entry.
        // A blank or null message is returned unchanged, and the entry then shows no exception
        // text.
        msg = Environment.NewLine + msg;
      }

      return msg;
    }
  }
}
