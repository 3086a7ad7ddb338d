/*
 * The presentation of the tax offices' index mask, as its view and extenders see it.
 */
using System.Collections.Generic;
using Torderel.PeldeRel.DocTrayPlugIn.Data.Dms;

namespace Torderel.PeldeRel.DocTrayPlugIn.Business
{
    public interface IIndexMaskPresentation
    {
        string IndexDataFormConfigurationKey { get; }

        string SelectedTopicRule { get; }

        IList<IBetreffKnigge> TopicRules { get; }

        string Topic { get; set; }
    }
}
