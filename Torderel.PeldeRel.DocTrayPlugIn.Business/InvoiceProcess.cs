/*
 * An invoice approval process of the company configuration (see IInvoiceProcess), read from its
 * element in CompanyConfiguration.xml with its steps. With an amount for a further check (above -1)
 * its last step is that further check, which the approval needs from that amount on only.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;

namespace Torderel.PeldeRel.DocTrayPlugIn.Business
{
    public sealed class InvoiceProcess : IInvoiceProcess
    {
        public InvoiceProcess(XElement process)
        {
            Name = (string)process.Attribute("Name");
            IsDefault = (bool?)process.Attribute("Default") ?? false;
            AmountAdditionalCheck = float.Parse((string)process.Attribute("AmountAdditionalCheck") ?? "0", CultureInfo.InvariantCulture);
            StateBeforeCheck = (string)process.Attribute("StateBeforeCheck");
            StateAfterCheck = (string)process.Attribute("StateAfterCheck");
            StepDefinitions = process.Elements("Step").Select(step => (IInvoiceStepDefinition)new InvoiceStepDefinition(step)).ToList();
        }

        public string Name { get; }

        public bool IsDefault { get; }

        public IList<IInvoiceStepDefinition> StepDefinitions { get; }

        public float AmountAdditionalCheck { get; }

        public int InvoiceStepCount => AmountAdditionalCheck > -1 ? StepDefinitions.Count - 1 : StepDefinitions.Count;

        public string StateBeforeCheck { get; }

        public string StateAfterCheck { get; }
    }
}
