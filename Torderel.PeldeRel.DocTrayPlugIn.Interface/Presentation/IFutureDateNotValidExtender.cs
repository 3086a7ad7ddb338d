/*
 * An extender of a mask that refuses a date in the future: the mask hands it the date to check.
 */
using Torderel.Framework.Extenders;

namespace Torderel.PeldeRel.DocTrayPlugIn.Interface.Presentation
{
    public interface IFutureDateNotValidExtender : IExtender
    {
        object ObjectToValidate { get; set; }
    }
}
