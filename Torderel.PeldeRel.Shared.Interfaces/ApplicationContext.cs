/*
 * The application a context container comes from: not known, or the import of documents.
 */
namespace Torderel.PeldeRel.Shared.Interfaces
{
    public enum ApplicationContext
    {
        UNKNOW = 0,
        Import
    }
}
