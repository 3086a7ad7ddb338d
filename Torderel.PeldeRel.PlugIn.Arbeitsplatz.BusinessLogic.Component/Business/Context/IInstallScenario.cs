/*
 * The install scenario of the program (1 to 8): which archives and work areas the installation
 * has, by which the receipt-booking plug-in chooses its workplace contexts and masks.
 */
namespace Torderel.PeldeRel.Business.Context
{
    public interface IInstallScenario
    {
        int ID { get; }
    }
}
