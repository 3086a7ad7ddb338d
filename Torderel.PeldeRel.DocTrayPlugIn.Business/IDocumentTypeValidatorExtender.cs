/*
 * An extender of the tax offices' mask that checks the document type that the analyser recognised: the mask hands it the object to check.
 */
namespace Torderel.PeldeRel.DocTrayPlugIn.Business
{
    public interface IDocumentTypeValidatorExtender : ICustomIndexDataValidatorExtender
    {
        /// <summary>The name of the document type that the analyser recognised.</summary>
        string AnalysedDocumentTypeName { get; }

        /// <summary>The topic rule that the recognised document type maps to, or empty.</summary>
        string AnalysedTopicRule { get; }
    }
}
