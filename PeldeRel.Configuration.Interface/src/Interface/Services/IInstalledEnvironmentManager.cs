/*
 * Answers yes-or-no questions about the installed environment, with one argument-free bool method
 * per market area or component.
 */
namespace PeldeRel.Configuration.Interface.Services
{
  public interface IInstalledEnvironmentManager
  {
    bool IsPublicSector();
    
    bool IsTaxOfficeArea();

    bool IsCorporateMarket();

    bool IsProfessionalOrganization();

    bool IsEmaClientInstalled();
    
    bool IsEmaServerInstalled();
    
    bool IsDmsAllInOne();
  }
}
