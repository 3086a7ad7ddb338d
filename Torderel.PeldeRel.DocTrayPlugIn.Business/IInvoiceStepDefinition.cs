/*
 * A step of an invoice approval process: its title, the step it depends on, the user group that may
 * check it and the archive fields that must be filled before it is checked.
 */
using System.Collections.Generic;

namespace Torderel.PeldeRel.DocTrayPlugIn.Business
{
    public interface IInvoiceStepDefinition
    {
        string Title { get; }

        int DependendStep { get; }

        string AllowedGroup { get; }

        IList<string> MandatoryFields { get; }
    }
}
