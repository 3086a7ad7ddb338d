/*
 * An extender of a mask that refuses a date in the past: the mask hands it the date to check.
 */
using Torderel.Framework.Extenders;

namespace Torderel.PeldeRel.DocTrayPlugIn.Interface.Presentation
{
    public interface IPastDateNotValidExtender : IExtender
    {
        object ObjectToValidate { get; set; }
    }
}
