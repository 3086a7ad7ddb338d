/*
 * The kind of an issue document's validation, in rising order: a plug-in that meets a document
 * again only raises the kind.
 */
namespace Torderel.PeldeRel.DQTool.PlugIn.Interface.Helper
{
    public enum DQToolValidationType
    {
        FindOnly = 0,
        WrongData,
        Verify,
        Automatic,
        UserInput,
        SingleSelection,
        Error,
        PreValidation
    }
}
