/*
 * IFieldHandler of the app components.
 */
using System.Collections.Generic;

namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Business.Microparts
{
    /// <summary>
    /// A named field handler with a type key reference and a read-only list of its models, each of
    /// which lists archives.
    /// </summary>
    public interface IFieldHandler
    {
        string Name { get; set; }
        string TypeKeyRef { get; set; }
        IReadOnlyCollection<IModel> ModelList { get; }
    }
}
