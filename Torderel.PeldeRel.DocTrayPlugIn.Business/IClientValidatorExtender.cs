/*
 * An extender of the tax offices' mask that checks the client that the analyser recognised: the mask hands it the object to check.
 */
namespace Torderel.PeldeRel.DocTrayPlugIn.Business
{
    public interface IClientValidatorExtender : ICustomIndexDataValidatorExtender
    {
    }
}
