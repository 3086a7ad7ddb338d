/*
 * The system manager of the DMS client: the folders of its components.
 */
namespace Torderel.PeldeRel.Business
{
    public interface ISystemManager
    {
        /// <summary>The configuration folder of the DMS client (component K0005161).</summary>
        string GetK0005161KonfigPath { get; }
    }
}
