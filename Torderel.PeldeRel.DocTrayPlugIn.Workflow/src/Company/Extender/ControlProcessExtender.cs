/*
 * Decides which approval process applies to an incoming invoice and keeps a list of approval step
 * objects in line with it. Changes on the filing mask (company, partner, area, folder, register)
 * and on the booking extender (amount, account, cost objects) lead to RefreshInvoiceProcess. That
 * method asks the configuration manager for the active process, sets visibility and rebuilds the
 * steps when either of them changes. Step objects are cached by panel key in
 * CreatedInvoiceControlSteps, while InvoiceControlSteps holds the ones currently shown. Step
 * changes feed back to set responsibility, exclude users from dependent steps and choose the
 * document status. Step values are written to and read back from index data and archive fields.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using Torderel.PeldeRel.DocTrayPlugIn.Common;
using Torderel.PeldeRel.DocTrayPlugIn.Data.Dms;
using Torderel.PeldeRel.DocTrayPlugIn.Interface.Business.Dms;
using Torderel.PeldeRel.DocTrayPlugIn.Interface.Presentation;
using Torderel.PeldeRel.DocTrayPlugIn.Presentation;
using Torderel.Framework.Diagnostics;
using Torderel.Framework.EventModel;
using Torderel.Framework.Extenders;
using Torderel.Framework.Messages;
using Torderel.Framework.WorkItemModel;
using Torderel.PeldeRel.DocTrayPlugIn.Business;
using Torderel.PeldeRel.DocTrayPlugIn.Public.Interface.Data.Dms;
using Torderel.Framework.PresentationModel;
using Torderel.Framework.ObjectBuilder;
using Torderel.Framework.ServiceModel;
using Torderel.Framework.Validation;

namespace Torderel.PeldeRel.DocTrayPlugIn.Workflow.Company.Extender
{
    /// <summary>
    /// Mask extender for the approval process. The constructor only listens to the filing mask;
    /// listening to the booking extender starts on the first read of AccountingExtender.
    /// </summary>
    [IndexMaskExtender(typeof(ControlProcessExtender), 9)]
    public sealed class ControlProcessExtender : ExtenderBase, IControlProcessExtender
    {
        /// <summary>
        /// Steps currently shown, ordered by step number, and always a subset of
        /// createdInvoiceControlSteps.
        /// </summary>
        private IList<IInvoiceControlStep> invoiceControlSteps;
        /// <summary>
        /// Every step object created so far, found by panel key in ConfigureStep. A step dropped
        /// from the shown list therefore keeps its user, check and archive info when it is shown
        /// again.
        /// </summary>
        private IList<IInvoiceControlStep> createdInvoiceControlSteps;
        /// <summary>
        /// Resolved and subscribed lazily; see the AccountingExtender property.
        /// </summary>
        private IAccountingExtender accountingExtender;
        private IMessageManager messageManager;

        public ControlProcessExtender([ServiceDependency] UIWorkItem workItem, [Dependency(Name = "Torderel.PeldeRel.DocTrayPlugIn.LocatorKey.CompanyMaskPresentation")] CompanyMaskPresentation companyMaskPresentation)
            : base(workItem, companyMaskPresentation)
        {
            using (Tracer.TraceMethod(Level.Variable, Namespace.TraceCategory, this, workItem))
            {
                // Mask changes that matter to process selection reach RefreshInvoiceProcess
                // through this handler.
                this.CompanyMaskPresentation.PropertyChanged += CompanyMaskPresentation_PropertyChanged;
            }
        }

        private IMessageManager MessageManager
        {
            get
            {
                // Resolved from the work item's services on first use and reused afterwards.
                return messageManager ?? (messageManager = ((WorkItem)workItem).Services.Get<IMessageManager>(true));
            }
        }

        /// <summary>
        /// Ermittelt den Prüfungsprozess neu, wenn sich prozessrelevante Daten der Maske ändern.
        /// </summary>
        private void CompanyMaskPresentation_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only these five mask properties feed the process selection data; SelectedBereich
            // also decides visibility. Any other property change leaves the steps untouched.
            switch (e.PropertyName)
            {
                case "SelectedCompany":
                case "SelectedBusinessPartner":
                case "SelectedBereich":
                case "SelectedOrdner":
                case "SelectedRegister":
                    RefreshInvoiceProcess();
                    break;
            }
        }

        /// <summary>
        /// Ermittelt den Prüfungsprozess bzw. die Anzahl der Prüfungsschritte neu, wenn sich Buchungsdaten ändern.
        /// </summary>
        private void AccountingExtender_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "InvoiceAmount":
                    // When an amount is set and the process stays the same, only the amount
                    // threshold can change the step count, so the steps are resized without being
                    // reset. When the process changes, RefreshInvoiceProcess has already rebuilt
                    // them. A cleared amount triggers neither.
                    if (AccountingExtender.InvoiceAmount.HasValue && !RefreshInvoiceProcess())
                    {
                        var requiredStepCount = GetRequiredStepCount();
                        RefreshInvoiceControlSteps(requiredStepCount);
                    }
                    break;
                // These values are part of the process selection data but do not affect the step
                // count directly.
                case "SelectedImpersonalAccount":
                case "SelectedCostCenter":
                case "SelectedCostUnit":
                    RefreshInvoiceProcess();
                    break;
            }
        }

        /// <summary>
        /// Ruft ab oder legt fest oder ruft die Liste der ControlStep-Elemente für diese Maske ab.
        /// </summary>
        public IList<IInvoiceControlStep> InvoiceControlSteps
        {
            get
            {
                using (var trace = Tracer.TraceMethod(Level.Variable, Namespace.TraceCategory, this, null))
                {
                    Tracer.SetMethodReturnValue(trace, invoiceControlSteps);
                    if (invoiceControlSteps == null)
                    {
                        invoiceControlSteps = new List<IInvoiceControlStep>();
                    }
                    return invoiceControlSteps;
                }
            }
            set
            {
                using (Tracer.TraceMethod(Level.Variable, Namespace.TraceCategory, this, value))
                {
                    // Compares references, so assigning the same list instance raises no change
                    // event even if its contents differ.
                    if (!ReferenceEquals(invoiceControlSteps, value))
                    {
                        invoiceControlSteps = value;
                        // Raised under the property name so that bound views can rebind to the new
                        // list.
                        FirePropertyChanged(nameof(this.InvoiceControlSteps));
                    }
                }
            }
        }

        /// <summary>
        /// Liste aller erstellten InvoiceControlSteps.
        /// Grund dafür: Die Bindings können nur korrekt im vorgesehenen View registriert werden.
        /// Der Prüfungsprozess hat aber mehrere Views (Code und Eingabemaske) und dennoch muss der Inhalt (die Benutzer und Status selektion)
        /// während des Wechsel zwischen den Views erhalten bleiben.
        /// Daher dieser Kniff.
        /// </summary>
        public IList<IInvoiceControlStep> CreatedInvoiceControlSteps
        {
            get
            {
                using (var trace = Tracer.TraceMethod(Level.Variable, Namespace.TraceCategory, this, null))
                {
                    Tracer.SetMethodReturnValue(trace, createdInvoiceControlSteps);
                    if (createdInvoiceControlSteps == null)
                    {
                        // Created once and never replaced in this class, so created steps
                        // accumulate for the lifetime of the extender.
                        createdInvoiceControlSteps = new List<IInvoiceControlStep>();
                    }
                    return createdInvoiceControlSteps;
                }
            }
        }

        /// <summary>
        /// Gibt true zurück wenn mehr als ein Prüfungsprozess konfiguriert ist.
        /// </summary>
        public bool MultipleInvoiceProcessesAvailable { get; private set; }

        /// <summary>
        /// Ruft den Anzeigenamen des aktiven Prüfungsprozesses ab.
        /// </summary>
        public string ActiveInvoiceProcessName { get; private set; }

        /// <summary>
        /// Ruft den aktiven Buchungs-Extender der Maske ab und registriert sich auf dessen Änderungen.
        /// </summary>
        private IAccountingExtender AccountingExtender
        {
            get
            {
                if (accountingExtender == null)
                {
                    // Uses the first active booking extender. While none is active, the lookup
                    // repeats on every access; the handler is attached only once, when one is
                    // found.
                    accountingExtender = this.CompanyMaskPresentation.GetActiveExtenders<IAccountingExtender>().FirstOrDefault();
                    if (accountingExtender != null)
                    {
                        ((INotifyPropertyChanged)accountingExtender).PropertyChanged += AccountingExtender_PropertyChanged;
                    }
                }
                return accountingExtender;
            }
        }

        public string Key
        {
            get { return "ProgramPart.CompanyControlProcess"; }
        }

        public Type SmartPartType
        {
            // The view type is resolved by its full name from the type catalog.
            get { return TypeCatalog.GetRegisteredType("Torderel.PeldeRel.DocTrayPlugIn.Presentation.Company.Extender.ControlProcessView"); }
        }

        public string MaskConfigurationKey
        {
            // Fixed key; assigned values are ignored by the setter.
            get { return "D35204DC-FE7E-4378-9F1F-9D72E282BB8D"; }
            set { }
        }

        public void CreateNewIndexData()
        {
            using (Tracer.TraceMethod(Level.Variable, Namespace.TraceCategory, this))
            {
                // Resets every created step, including ones not currently shown, so a new document
                // starts without users, checks or archive info. The step count and the active
                // process stay as they are.
                foreach (var step in CreatedInvoiceControlSteps)
                {
                    step.SelectedControlUser = null;
                    step.StepChecked = false;
                    step.ArchiveInfo = null;
                }
            }
        }

        public IDictionary<string, string> StoreIndexData()
        {
            using (Tracer.TraceMethod(Level.Variable, Namespace.TraceCategory, this))
            {
                var indexData = new Dictionary<string, string>();
                // Writes three entries per shown step, numbered from 1. With two steps the keys
                // end in InvoiceStep_User1, _Check1, _Name1, _User2, _Check2 and _Name2. User and
                // Name values may be null, and Check holds "True" or "False" from bool.ToString.
                for (int i = 0; i < InvoiceControlSteps.Count; i++)
                {
                    string number = (i + 1).ToString(CultureInfo.InvariantCulture);
                    indexData.Add("AccountingView.InvoiceStep_User" + number, InvoiceControlSteps[i].SelectedControlUser);
                    indexData.Add("AccountingView.InvoiceStep_Check" + number, InvoiceControlSteps[i].StepChecked.ToString());
                    indexData.Add("AccountingView.InvoiceStep_Name" + number, InvoiceControlSteps[i].ArchiveInfo);
                }
                return indexData;
            }
        }

        public void PrepareRestoreIndexData()
        {
        }

        public void RestoreIndexData(IDictionary<string, string> indexData)
        {
            using (Tracer.TraceMethod(Level.Variable, Namespace.TraceCategory, this, indexData))
            {
                // Values only land in steps that already exist, so the step list must be built
                // before restoring. Entries for higher step numbers are skipped.
                foreach (string key in indexData.Keys)
                {
                    if (key.StartsWith("AccountingView.InvoiceStep_Check"))
                    {
                        // The step index comes from the final character of the key:
                        // "AccountingView.InvoiceStep_Check3" gives 3 - 1 = 2, the third step.
                        int index = int.Parse(key.Substring(key.Length - 1, 1)) - 1;
                        bool stepChecked;
                        // Accepts the "True"/"False" text written by StoreIndexData; an unparsable
                        // value leaves the step unchanged.
                        if (bool.TryParse(indexData[key], out stepChecked) && InvoiceControlSteps.Count > index)
                        {
                            InvoiceControlSteps.ElementAt(index).StepChecked = stepChecked;
                        }
                    }
                    else if (key.StartsWith("AccountingView.InvoiceStep_User"))
                    {
                        int index = int.Parse(key.Substring(key.Length - 1, 1)) - 1;
                        // An empty or null stored user keeps the current selection instead of
                        // clearing it.
                        if (!string.IsNullOrEmpty(indexData[key]) && InvoiceControlSteps.Count > index)
                        {
                            InvoiceControlSteps.ElementAt(index).SelectedControlUser = indexData[key];
                        }
                    }
                    else if (key.StartsWith("AccountingView.InvoiceStep_Name"))
                    {
                        int index = int.Parse(key.Substring(key.Length - 1, 1)) - 1;
                        // Archive info is applied even when it is empty or null.
                        if (InvoiceControlSteps.Count > index)
                        {
                            InvoiceControlSteps.ElementAt(index).ArchiveInfo = indexData[key];
                        }
                    }
                }
            }
        }

        public void FinishRestoreIndexData()
        {
        }

        public IDictionary<string, string> GetArchiveData()
        {
            using (Tracer.TraceMethod(Level.Variable, Namespace.TraceCategory, this))
            {
                var archiveData = new Dictionary<string, string>();
                // Builds archive fields per shown step, numbered from 1. A checked second step
                // with a known user and archive info yields P2_CHECK = "1", P2_BEZ = the user's
                // long name and P2_NAME = the archive info. An unchecked step gets no CHECK entry
                // at all rather than "0".
                for (int i = 0; i < InvoiceControlSteps.Count; i++)
                {
                    if (InvoiceControlSteps[i].StepChecked)
                    {
                        archiveData.Add(string.Format("P{0}_CHECK", i + 1), "1");
                    }
                    if (InvoiceControlSteps[i].SelectedControlUser != null)
                    {
                        // The step stores a user ID, which is translated to the long name via
                        // DmsUsers. An ID not found there produces no BEZ entry.
                        var user = this.CompanyMaskPresentation.DmsUsers.FirstOrDefault(usr => usr.ID == InvoiceControlSteps[i].SelectedControlUser);
                        if (user != null)
                        {
                            archiveData.Add(string.Format("P{0}_BEZ", i + 1), user.Longname);
                        }
                    }
                    if (InvoiceControlSteps[i].ArchiveInfo != null)
                    {
                        archiveData.Add(string.Format("P{0}_NAME", i + 1), InvoiceControlSteps[i].ArchiveInfo);
                    }
                }
                return archiveData;
            }
        }

        public IValidationResultCollection Validate()
        {
            using (Tracer.TraceMethod(Level.Variable, Namespace.TraceCategory, this))
            {
                // Hands validation to the base class with this extender's key, its mask
                // configuration key and ConfirmConfigurationValue as callback; that callback
                // returns the preferred value unchanged.
                return Validate("ProgramPart.CompanyControlProcess", MaskConfigurationKey, new ConfirmConfigurationValue(ConfirmConfigurationValue), "Torderel.PeldeRel.DocTrayPlugIn.Workflow.Company.Extender.ContractsExtender");
            }
        }

        public bool Save(Guid documentGuid)
        {
            // Reports success without writing anything; step data leaves this extender through
            // StoreIndexData and GetArchiveData.
            return true;
        }

        public void DetermineConfigurationAndVisibility()
        {
        }

        public bool ConfirmConfigurationValue(string controlName, ConfiguredProperty configuredProperty, bool preferredValue)
        {
            return preferredValue;
        }

        public bool ConfirmMessageDisplay(IMessageObject messageObject)
        {
            return true;
        }

        public bool CanExtend(object extendee, IExtenderContext extenderContext)
        {
            // Accepts every extendee in every context.
            return true;
        }

        /// <summary>
        /// Initialisiert die Prüfungsstufen abhängig vom aktiven Prüfungsprozess.
        /// Der aktive Prozess wird abhängig von den Mandanten- und Kostenstellen-Eigenschaften ermittelt.
        /// </summary>
        /// <returns>true wenn im Anschluss die View neu gebunden werden muss.</returns>
        private bool RefreshInvoiceProcess()
        {
            bool visibilityChanged = false;
            bool activeInvoiceProcessChanged = false;
            // Visibility and the process name are captured before the new process is determined,
            // so that changes can be detected afterwards.
            var wasVisible = Visible;
            string activeInvoiceProcessName = string.Empty;
            // ActiveInvoiceProcess is null on the first call. The empty name then differs from any
            // non-empty process name, so the first run rebuilds the steps.
            if (ActiveInvoiceProcess != null)
            {
                activeInvoiceProcessName = ActiveInvoiceProcess.Name;
            }
            // Relevante Daten für die Prozessbestimmung sammeln
            IDictionary<string, string> invoiceProcessRelevantData = GetInvoiceProcessRelevantData();

            // GetInvoiceProcessRelevantData, called just before, reads AccountingExtender and
            // thereby attaches the booking handler on the first run.
            ActiveInvoiceProcess = this.CompanyConfigurationManager.GetActiveProcess(invoiceProcessRelevantData);

            // Prüfungsprozess anzeigen, wenn ein Bereich ausgewählt ist
            Visible = (this.CompanyMaskPresentation.SelectedBereich != null);
            // Bereich für späteren Vergleich zwischenspeichern
            var selectedAreaUnchanged = (this.CompanyMaskPresentation.SelectedBereich != null);

            // Initialisieren wird ausgelöst wenn sich der Sichtbarkeitsstatus ändert oder der Prozess wechselt
            if (wasVisible != Visible)
            {
                // A change of visibility alone, such as an area being selected or cleared, also
                // forces a rebuild of the steps.
                visibilityChanged = true;
            }

            // Prüfen ob mehrere Prozesse definiert sind
            MultipleInvoiceProcessesAvailable = CompanyConfigurationManager.GetInvoiceProcessCount() > 1;

            // Schritte nur neu aufbauen, wenn der Prozess geändert wurde
            if (activeInvoiceProcessName != ActiveInvoiceProcess.Name)
            {
                // The default process is shown under the fixed name "Standard". The comparison
                // above still uses the real process name.
                ActiveInvoiceProcessName = ActiveInvoiceProcess.IsDefault ? "Standard" : ActiveInvoiceProcess.Name;
                visibilityChanged = true;
                activeInvoiceProcessChanged = true;
            }

            if (visibilityChanged)
            {
                // Benutzerabhängige Schritte vor einem Verlust schützen
                var stepProtectionNecessary = InvoiceControlSteps.Any(step => step.StepChecked == true);
                // The message appears only when some step is already checked and an area is
                // selected. The rebuild below runs either way and clears all checks.
                if (stepProtectionNecessary == true)
                {
                    if (selectedAreaUnchanged == true)
                    {
                        MessageManager.Show(workItem, "DKO10043");
                    }
                }

                // With an area selected the chosen users are kept; otherwise they are cleared
                // together with checks and archive info.
                InitializeInvoiceControlSteps(selectedAreaUnchanged);
                FirePropertyChanged(nameof(InvoiceControlSteps));
            }
            // True only when the process itself changed. The booking handler uses false to resize
            // the steps for the amount instead.
            return activeInvoiceProcessChanged;
        }

        /// <summary>
        /// Ruft die aktuell verwendete Prüffunsprozessdefinition ab.
        /// </summary>
        private IInvoiceProcess ActiveInvoiceProcess { get; set; }

        private void InitializeInvoiceControlSteps(bool keepControlUsers)
        {
            // Configures the steps for the required count first. Every step that will be shown
            // then exists and carries the new process, caption and number before it is reset
            // below.
            var requiredStepCount = GetRequiredStepCount();
            ConfigureInvoiceControlSteps(requiredStepCount);

            foreach (var step in InvoiceControlSteps)
            {
                if (keepControlUsers == false)
                {
                    step.SelectedControlUser = null;
                }
                step.StepChecked = false;
                step.ArchiveInfo = null;
            }

            // Trims surplus steps from the end, for example when four were shown and the new
            // process needs two; ConfigureInvoiceControlSteps only adds steps.
            RefreshInvoiceControlSteps(requiredStepCount);
        }

        private void ConfigureInvoiceControlSteps(int count)
        {
            using (Tracer.TraceMethod(Level.Variable, Namespace.TraceCategory, this, null))
            {
                // Throws when the required count, including an amount-based extra step, exceeds
                // the step definitions of the active process. For example, two definitions plus an
                // extra step give 3 > 2.
                if (count > ActiveInvoiceProcess.StepDefinitions.Count)
                    throw new ControlProcessException("Bitte überprüfen Sie die Konfiguration des Prüfungsprozesses");

                // Steps map one to one onto the panels panelControlStep1 to panelControlStep5. The
                // definition at index n-1 supplies the caption of step n, with a colon appended. A
                // count above five configures only five steps.
                if (count > 0)
                {
                    string stepCaption1 = ActiveInvoiceProcess.StepDefinitions[0].Title + ":";
                    ConfigureStep("panelControlStep1", stepCaption1, 1);
                }

                if (count > 1)
                {
                    string stepCaption2 = ActiveInvoiceProcess.StepDefinitions[1].Title + ":";
                    ConfigureStep("panelControlStep2", stepCaption2, 2);
                }

                if (count > 2)
                {
                    string stepCaption3 = ActiveInvoiceProcess.StepDefinitions[2].Title + ":";
                    ConfigureStep("panelControlStep3", stepCaption3, 3);
                }

                if (count > 3)
                {
                    string stepCaption4 = ActiveInvoiceProcess.StepDefinitions[3].Title + ":";
                    ConfigureStep("panelControlStep4", stepCaption4, 4);
                }

                if (count > 4)
                {
                    string stepCaption5 = ActiveInvoiceProcess.StepDefinitions[4].Title + ":";
                    ConfigureStep("panelControlStep5", stepCaption5, 5);
                }
            }
        }

        /// <summary>
        /// Aktualisiert die Schrittliste anhand der übergebenen Anzahl.
        /// </summary>
        /// <param name="requiredStepCount">Anzahl der benötigten Schritte</param>
        private void RefreshInvoiceControlSteps(int requiredStepCount)
        {
            bool stepCountChanged = false;
            // Zero or negative when steps must be added or nothing changes. With 3 shown and 2
            // required this gives 1, so the last step is removed.
            var removeCount = InvoiceControlSteps.Count - requiredStepCount;
            if (removeCount > 0)
            {
                // Überzählige Schritte entfernen
                for (int i = 0; i < removeCount; i++)
                {
                    // Removing from the end keeps the list ordered by step number. The removed
                    // step stays in CreatedInvoiceControlSteps with its values.
                    InvoiceControlSteps.RemoveAt(InvoiceControlSteps.Count - 1);
                    stepCountChanged = true;
                }
            }
            if (InvoiceControlSteps.Count < requiredStepCount)
            {
                // Schritte hinzufügen
                ConfigureInvoiceControlSteps(requiredStepCount);
                stepCountChanged = true;
            }

            // Event senden um neu zu binden
            if (stepCountChanged == true)
            {
                // A rebind event is raised only when the count actually changed.
                FirePropertyChanged("InvoiceControlSteps");
            }
        }

        private int GetRequiredStepCount()
        {
            // Threshold from the process; any value above -1 enables the extra step.
            float additionalStepAmounCondition = ActiveInvoiceProcess.AmountAdditionalCheck;
            var requiredStepCount = ActiveInvoiceProcess.InvoiceStepCount;

            // Rechnungswert ermitteln. Erreicht er den Grenzbetrag, wird ein zusätzlicher Prüfungsschritt benötigt
            double? invoiceAmount = (AccountingExtender != null && AccountingExtender.InvoiceAmount != null) ? (double?)AccountingExtender.InvoiceAmount.Value : null;
            // Example: a process with two steps and a threshold of 5000 needs three steps for an
            // amount of 5000 or more and two below it. With a threshold of -1 or lower, or with no
            // amount, it needs two.
            if (invoiceAmount.HasValue && additionalStepAmounCondition > -1.0f)
            {
                if ((invoiceAmount.Value >= additionalStepAmounCondition) && (invoiceAmount.HasValue))
                {
                    requiredStepCount++;
                }
            }

            return requiredStepCount;
        }

        private void ConfigureStep(string key, string caption, int number)
        {
            // Steps are found by panel key, so each panel has one step object for the lifetime of
            // the extender, and its values carry over between processes.
            var step = CreatedInvoiceControlSteps.FirstOrDefault(s => s.Key == key);
            if (step == null)
            {
                // A new step receives the shown list and is subscribed to
                // ControlStep_PropertyChanged once, at creation.
                step = new InvoiceControlStep(workItem, this.CompanyMaskPresentation, InvoiceControlSteps);
                ((INotifyPropertyChanged)step).PropertyChanged += ControlStep_PropertyChanged;
                CreatedInvoiceControlSteps.Add(step);
            }
            if (InvoiceControlSteps.Contains(step) == false)
            {
                InvoiceControlSteps.Add(step);
            }
            // Process, key, caption and number are reassigned on every call, so a reused step
            // picks up the current process definitions.
            step.ActiveInvoiceProcess = ActiveInvoiceProcess;
            step.Key = key;
            step.Caption = caption;
            step.Number = number;
        }

        /// <summary>
        /// Liefert ein Dictionary mit für die Prozessbestimmung herangezogenen Daten.
        /// </summary>
        private IDictionary<string, string> GetInvoiceProcessRelevantData()
        {
            // Only values that are set and can be resolved are added; a missing field is absent
            // rather than empty.
            Dictionary<string, string> invoiceProcessRelevantData = new Dictionary<string, string>();

            // Rechnungsbetrag auslesen
            if (AccountingExtender != null && AccountingExtender.InvoiceAmount != null)
            {
                // The amount is formatted with two decimals in German style: 1234.5 becomes
                // "1234,50", because F2 adds no group separators.
                invoiceProcessRelevantData.Add("RE_UMSATZ", AccountingExtender.InvoiceAmount.Value.ToString("F2", CultureInfo.CreateSpecificCulture("de-DE")));
            }

            // Sachkonto auslesen
            if (AccountingExtender != null && AccountingExtender.SelectedImpersonalAccount != null)
            {
                invoiceProcessRelevantData.Add("SACHKONTO_NR", AccountingExtender.SelectedImpersonalAccount);
            }

            // Kostenstelle1 auslesen
            if (AccountingExtender != null && AccountingExtender.SelectedCostCenter != null)
            {
                invoiceProcessRelevantData.Add("KOST1_NR", AccountingExtender.SelectedCostCenter);
            }

            // Kostenstelle2 auslesen
            if (AccountingExtender != null && AccountingExtender.SelectedCostUnit != null)
            {
                invoiceProcessRelevantData.Add("KOST2_NR", AccountingExtender.SelectedCostUnit);
            }

            // Mandant auslesen
            if (this.CompanyMaskPresentation.SelectedCompany != null)
            {
                // The selected company is matched by number. If it is not in Companies, neither
                // MANDANT key is added.
                Data.Dms.IMandant company = this.CompanyMaskPresentation.Companies.FirstOrDefault(c => c.Number == this.CompanyMaskPresentation.SelectedCompany);
                if (company != null)
                {
                    invoiceProcessRelevantData.Add("MANDANT_NR", company.Number);
                    invoiceProcessRelevantData.Add("MANDANT_BEZ", company.Description);
                }
            }

            // Debitor/Kreditor auslesen
            if (this.CompanyMaskPresentation.SelectedBusinessPartner != null)
            {
                // Matched by ID and cast to IBusinessPartner; a missing entry, or one of another
                // type, adds nothing.
                var businessPartner = this.CompanyMaskPresentation.BusinessPartners.FirstOrDefault(c => c.ID == this.CompanyMaskPresentation.SelectedBusinessPartner) as IBusinessPartner;
                if (businessPartner != null)
                {
                    invoiceProcessRelevantData.Add("DEBKRED_NR", businessPartner.Number);
                    invoiceProcessRelevantData.Add("DEBKRED_BEZ", businessPartner.Description);
                }
            }

            // Bereich auslesen
            if (this.CompanyMaskPresentation.SelectedBereich != null)
            {
                // Area and folder are looked up by ID, and only their descriptions enter the data.
                var bereich = this.CompanyMaskPresentation.Bereich.FirstOrDefault(b => b.ID == this.CompanyMaskPresentation.SelectedBereich);
                if (bereich != null)
                {
                    invoiceProcessRelevantData.Add("ARP_BEREICH_BEZ", bereich.Description);
                }
            }

            // Ordner auslesen
            if (this.CompanyMaskPresentation.SelectedOrdner != null)
            {
                var ordner = this.CompanyMaskPresentation.Ordner.FirstOrDefault(o => o.ID == this.CompanyMaskPresentation.SelectedOrdner);
                if (ordner != null)
                {
                    invoiceProcessRelevantData.Add("ARP_ORDNER_BEZ", ordner.Description);
                }
            }

            // Register auslesen
            if (this.CompanyMaskPresentation.SelectedRegister != null)
            {
                var register = this.CompanyMaskPresentation.Register.FirstOrDefault(r => r.ID == this.CompanyMaskPresentation.SelectedRegister);
                if (register != null)
                {
                    invoiceProcessRelevantData.Add("ARP_REGISTER_BEZ", register.Description);
                }
            }

            return invoiceProcessRelevantData;
        }

        /// <summary>
        /// InvoiceStep-Felder aus indexData herauslöschen wenn es hier erfasste Index-Daten gibt.
        /// Grund: Anderen Prädikatsketten sollen die aufgezeichneten Werte übernehmen (Anstelle einer leeren Erfassungsmaske).
        /// </summary>
        [EventSubscription("Torderel.PeldeRel.DocTrayPlugIn.Public.Interface.Globals.EventKeys.BeforeCopyIndexData", ThreadOption.UserInterface)]
        public void CompanyMaskPresentation_BeforeCopyIndexData(object sender, DataEventArgs<IDictionary<string, string>> e)
        {
            //Felder löschen wenn klar ist, dass hier schon Daten erfasst wurden (oder auf der entsprechenden Maske abgestimmt werden konnte)
            var invoiceStepFields = new List<string>();
            // Only fields of steps shown when the event arrives are removed; entries for higher
            // step numbers pass through.
            invoiceStepFields.AddRange(GetStepFieldNames());

            foreach (var field in invoiceStepFields.Where(field => e.Data.ContainsKey(field)))
            {
                // The publisher's dictionary is changed in place, so the removed fields are not
                // copied.
                e.Data.Remove(field);
            }
        }

        /// <summary>
        /// Ruft die Feldbezeichner der Extender-Feldgruppe ab.
        /// </summary>
        private IEnumerable<string> GetStepFieldNames()
        {
            var stepFields = new List<string>();
            if (InvoiceControlSteps == null)
            {
                return stepFields;
            }

            for (int i = 0; i < InvoiceControlSteps.Count; i++)
            {
                // Check and Name fields are always listed; a User field is listed only through
                // AddNotStickiesOfStepUser.
                stepFields.Add("AccountingView.InvoiceStep_Check" + (i + 1));
                stepFields.Add("AccountingView.InvoiceStep_Name" + (i + 1));
                AddNotStickiesOfStepUser(ref stepFields, i);
            }
            return stepFields;
        }

        private void AddNotStickiesOfStepUser(ref List<string> stepFields, int i)
        {
            // Reads the booking mask configuration on every call, that is, once per shown step.
            var accoutingConfig = MaskConfigurationManager.GetConfiguration("ProgramPart.CompanyAccounting", "445F473F-26E8-4BAA-8BE4-77D72B67C7B0");
            if (accoutingConfig != null && accoutingConfig.ControlConfiguration != null)
            {
                var stepControls = accoutingConfig.ControlConfiguration.Values;
                // Adds the User field name of this step once for each non-sticky control tied to
                // "panelControlStep". With no such control, the user selection stays in the data.
                stepFields.AddRange(stepControls.Where(control => control.Sticky == false && control.AssociatedControl == "panelControlStep").Select(control => "AccountingView.InvoiceStep_User" + (i + 1)));
            }
        }

        /// <summary>
        /// Ruft ab oder legt fest, ob die Verarbeitung dieses Reiters aktiv ist.
        /// </summary>
        public bool IsActive
        {
            // Active exactly when visible, which RefreshInvoiceProcess ties to a selected area;
            // assigned values have no effect.
            get { return Visible; }
            set { /* Wert hat keine Bedeutung */ }
        }

        /// <summary>
        /// Aktualisiert die Verantwortung der einzelnen ControlSteps
        /// </summary>
        private void RefreshResponsible()
        {
            // Alle Steps durchlaufen. Step-Verantwortung wird am ersten unerledigten Step mit selektiertem Benutzer aktiviert. 
            bool responsibleFound = false;
            foreach (IInvoiceControlStep step in InvoiceControlSteps)
            {
                // Example: step 1 is checked, step 2 has a user and is unchecked, step 3 has a
                // user. Step 1 gets false, step 2 gets true and step 3 gets false.
                if (responsibleFound || step.StepChecked == true || step.SelectedControlUser == null)
                {
                    step.SetResponsible = false;
                }
                else
                {
                    step.SetResponsible = true;
                    responsibleFound = true;
                }
            }
        }

        /// <summary>
        /// Handelt die Änderung von Eigenschaften in den InvoiceControlStep-Instanzen. Aktualisiert den Status der Erfassungsmaske. 
        /// </summary>
        private void ControlStep_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "StepChecked":
                    // The document status follows the checks only while the process is visible.
                    if (Visible == true)
                    {
                        // Verantwortung aktualisieren
                        RefreshResponsible();
                        // The status is found by matching the process's before- or after-check
                        // description against the status list. With no shown steps, All returns
                        // true and the after-check status applies.
                        var documentStatus = InvoiceControlSteps.All(step => step.StepChecked == true) ? CompanyMaskPresentation.DocumentStatus.FirstOrDefault(d => d.Description == ActiveInvoiceProcess.StateAfterCheck) : CompanyMaskPresentation.DocumentStatus.FirstOrDefault(d => d.Description == ActiveInvoiceProcess.StateBeforeCheck);
                        // A description without a matching status clears the status to an empty
                        // ID.
                        CompanyMaskPresentation.SelectedDocumentStatus = (documentStatus != null) ? documentStatus.ID : string.Empty;
                    }
                    break;
                case "SelectedControlUser":
                    // Verantwortung aktualisieren
                    RefreshResponsible();

                    IInvoiceControlStep currentStep = sender as IInvoiceControlStep;

                    if (currentStep != null && currentStep.SelectedControlUser != null)
                    {
                        // Den benutzten Benutzer als Ausschluss setzen an abhängigen Steps
                        var dependendStep = ActiveInvoiceProcess.StepDefinitions[currentStep.Number - 1].DependendStep;
                        // DependendStep is a 1-based step number, with zero or less meaning none,
                        // and definitions are indexed by Number - 1. If step 1's definition names
                        // step 2, step 2 excludes the user picked in step 1.
                        if (dependendStep > 0)
                        {
                            foreach (IInvoiceControlStep step in this.InvoiceControlSteps.Where(step => step.Number == dependendStep))
                            {
                                // The user object is looked up from DmsUsers by the selected ID
                                // and handed to each dependent step.
                                var user = CompanyMaskPresentation.DmsUsers.FirstOrDefault(usr => usr.ID == currentStep.SelectedControlUser);
                                // Generell zu erlauben ist keine Option, da sich der Benutzer für den Folgeschritt bei Gefahr eines Interessenkonflikts gegen den Vorgängerschritt entscheiden muss
                                step.ExcludeUser(user);
                            }
                        }
                    }
                    break;
            }
        }
    }
}
