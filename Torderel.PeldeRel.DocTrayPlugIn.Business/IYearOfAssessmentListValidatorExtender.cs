/*
 * An extender of the tax offices' mask that checks the years of assessment entered: the mask hands it the object to check.
 */
namespace Torderel.PeldeRel.DocTrayPlugIn.Business
{
    public interface IYearOfAssessmentListValidatorExtender : ICustomIndexDataValidatorExtender
    {
    }
}
