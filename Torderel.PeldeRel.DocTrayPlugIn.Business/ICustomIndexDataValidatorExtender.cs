/*
 * An extender that checks the index data of a mask by rules of its own; every such extender in the
 * type catalog joins a mask.
 */
using Torderel.Framework.Extenders;

namespace Torderel.PeldeRel.DocTrayPlugIn.Business
{
    public interface ICustomIndexDataValidatorExtender : IExtender
    {
        object ObjectToValidate { get; set; }
    }
}
