/*
 * The service interface under which TestService is registered.
 */
namespace Torderel.PeldeRel.PlugIn.Arbeitsplatz.DapEntryPlugIn
{
    public interface ITestService
    {
    }
}
