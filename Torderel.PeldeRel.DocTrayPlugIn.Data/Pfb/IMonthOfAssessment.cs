/*
 * A month of assessment (Veranlagungsmonat) the masks offer: its number and its name.
 */
namespace Torderel.PeldeRel.DocTrayPlugIn.Data.Pfb
{
    public interface IMonthOfAssessment
    {
        short Month { get; }

        string Description { get; }
    }
}
