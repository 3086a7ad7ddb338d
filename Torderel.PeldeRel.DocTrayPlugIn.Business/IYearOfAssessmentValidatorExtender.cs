/*
 * An extender of the tax offices' mask that checks the single year of assessment entered: the mask hands it the object to check.
 */
namespace Torderel.PeldeRel.DocTrayPlugIn.Business
{
    public interface IYearOfAssessmentValidatorExtender : ICustomIndexDataValidatorExtender
    {
    }
}
