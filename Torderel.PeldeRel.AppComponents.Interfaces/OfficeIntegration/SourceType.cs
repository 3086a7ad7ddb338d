/*
 * Where the value of a field mapping comes from: a constant, a property of the Office document, a
 * field of the application's document (merge field, form field, bookmark, named cell, mail field)
 * or a script.
 */
namespace Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration
{
    public enum SourceType
    {
        Const = 0,
        OfficeDocument = 1,
        Anwendung = 2,
        Script = 3
    }
}
