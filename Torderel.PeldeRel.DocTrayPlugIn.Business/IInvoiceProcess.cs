/*
 * An invoice approval process of the company mask: its name, whether it is the default, its steps,
 * the amount above which a further step is needed and the document states before and after the
 * approval.
 */
using System.Collections.Generic;

namespace Torderel.PeldeRel.DocTrayPlugIn.Business
{
    public interface IInvoiceProcess
    {
        string Name { get; }

        bool IsDefault { get; }

        IList<IInvoiceStepDefinition> StepDefinitions { get; }

        float AmountAdditionalCheck { get; }

        int InvoiceStepCount { get; }

        string StateBeforeCheck { get; }

        string StateAfterCheck { get; }
    }
}
