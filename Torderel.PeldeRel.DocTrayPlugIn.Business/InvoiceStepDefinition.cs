/*
 * A step of an invoice approval process (see IInvoiceStepDefinition), read from its element in
 * CompanyConfiguration.xml (MandatoryFields: archive fields separated by ";").
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Torderel.PeldeRel.DocTrayPlugIn.Business
{
    public sealed class InvoiceStepDefinition : IInvoiceStepDefinition
    {
        public InvoiceStepDefinition(XElement step)
        {
            Title = (string)step.Attribute("Title");
            DependendStep = (int?)step.Attribute("DependendStep") ?? 0;
            AllowedGroup = (string)step.Attribute("AllowedGroup");
            MandatoryFields = ((string)step.Attribute("MandatoryFields") ?? string.Empty).Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries).ToList();
        }

        public string Title { get; }

        public int DependendStep { get; }

        public string AllowedGroup { get; }

        public IList<string> MandatoryFields { get; }
    }
}
