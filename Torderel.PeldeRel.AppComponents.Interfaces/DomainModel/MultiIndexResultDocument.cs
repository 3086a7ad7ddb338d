/*
 * A document that multi-indexing could not change: its number and description, the action result,
 * the error description and hint, and the exception.
 */
using System;
using Torderel.PeldeRel.Shared.Interfaces;

namespace Torderel.PeldeRel.AppComponents.Interfaces.DomainModel
{
    public class MultiIndexResultDocument
    {
        public string DocumentNumber { get; set; }

        public string DocumentDescription { get; set; }

        public DmsActionResult ActionResult { get; set; }

        public string ErrorDescription { get; set; }

        public string ErrorHint { get; set; }

        public Exception LastException { get; set; }
    }
}
