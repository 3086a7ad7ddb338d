/*
 * The view of the company mask's invoice approval extender: the name of the active approval process
 * and a panel per approval step shown (panelControlStep1 ...) with the user who approves the step
 * (SelectedControlUser1 ...) and whether it is checked (StepChecked1 ..., for a user of the step's
 * group only). The steps are laid out again whenever the extender's list of steps changes.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Torderel.Framework.PresentationModel.SmartParts;
using Torderel.Framework.ServiceModel;
using Torderel.PeldeRel.DocTrayPlugIn.Business;
using Torderel.PeldeRel.DocTrayPlugIn.Interface.Presentation;
using Torderel.PeldeRel.DocTrayPlugIn.Presentation.Common;

namespace Torderel.PeldeRel.DocTrayPlugIn.Presentation.Company.Extender
{
    /// <summary>
    /// Holds a subscription of its own to the bound extender's PropertyChanged event, so it can
    /// rebuild one MaskForm per approval step inside the steps panel, below the read-only process
    /// name.
    /// </summary>
    [SmartPart("Torderel.PeldeRel.DocTrayPlugIn.Presentation.Company.Extender.ControlProcessView")]
    public class ControlProcessView : ExtenderView
    {
        private readonly TextBox processName;
        /// <summary>
        /// Top-down, non-wrapping and auto-sized, so the step forms stack in one column and the
        /// panel grows and shrinks with the number of steps.
        /// </summary>
        private readonly FlowLayoutPanel steps = new FlowLayoutPanel { Name = "panelControlSteps", AutoSize = true, FlowDirection = FlowDirection.TopDown, WrapContents = false };
        /// <summary>
        /// The bound extender, if it raises PropertyChanged; it is kept so the handler can be
        /// removed on the next Bind, and it is null when nothing is bound.
        /// </summary>
        private INotifyPropertyChanged extender;

        public ControlProcessView([ServiceDependency] IMaskConfigurationManager configuration)
            : base(configuration, "ControlProcessView", "panelControlProcess", "ProgramPart.CompanyControlProcess")
        {
            processName = Form.AddText("panelInvoiceProcess", "Prüfungsprozess", "ActiveInvoiceProcessName");
            // The user cannot edit the name; ShowSteps re-reads its binding whenever the steps are
            // rebuilt.
            processName.ReadOnly = true;
            Form.Controls.Add(steps);
        }

        public override void Bind(object extender)
        {
            // Unsubscribes from the previous extender before binding the new one; otherwise a step
            // change on the old extender would still rebuild this view's steps.
            if (this.extender != null)
                this.extender.PropertyChanged -= OnExtenderPropertyChanged;
            base.Bind(extender);
            // An extender that does not implement INotifyPropertyChanged leaves the field null, so
            // ShowSteps then only clears the old step forms and no later change is followed.
            this.extender = extender as INotifyPropertyChanged;
            if (this.extender != null)
                this.extender.PropertyChanged += OnExtenderPropertyChanged;
            // Runs on every Bind, including Bind(null), so the forms of the previous extender's
            // steps are always removed.
            ShowSteps();
        }

        private void OnExtenderPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only a change of the step list triggers a rebuild; other properties reach the
            // controls through their bindings.
            if (e.PropertyName == "InvoiceControlSteps")
                ShowSteps();
        }

        private void ShowSteps()
        {
            // Copied to a list first because disposing a control changes the collection being
            // enumerated; each form is unbound before it is disposed.
            foreach (MaskForm step in steps.Controls.OfType<MaskForm>().ToList())
            {
                step.Bind(null);
                step.Dispose();
            }
            if (extender == null)
                return;
            // Re-reads ActiveInvoiceProcessName from the extender, so the read-only box matches
            // the steps that are about to be shown.
            foreach (Binding binding in processName.DataBindings)
                binding.ReadValue();
            // Read by reflection because the extender is known only as INotifyPropertyChanged; the
            // bound object must have a public InvoiceControlSteps property holding a non-null
            // list.
            var list = (IEnumerable<IInvoiceControlStep>)extender.GetType().GetProperty("InvoiceControlSteps").GetValue(extender, null);
            foreach (IInvoiceControlStep step in list.ToList())
            {
                var form = new MaskForm { Name = step.Key, Dock = DockStyle.None, AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink };
                // The step's number is appended to the names, so step 2 gets panelControlUser2 and
                // SelectedControlUser2 and each step's controls have distinct names, while all of
                // them bind the same property names on their own step.
                form.AddChoice("panelControlUser" + step.Number, step.Caption, "ControlUsers", "Longname", "ID", "SelectedControlUser").Name = "SelectedControlUser" + step.Number;
                CheckBox check = form.AddCheck("panelStepChecked" + step.Number, "geprüft", "StepChecked");
                check.Name = "StepChecked" + step.Number;
                // Not bound, so whether the box can be ticked is fixed when the steps are built
                // and is updated only by the next rebuild.
                check.Enabled = step.StepCheckable;
                steps.Controls.Add(form);
                // Bound only after the form has been added to the panel, with the step object
                // itself as the data source.
                form.Bind(step);
            }
        }
    }
}
