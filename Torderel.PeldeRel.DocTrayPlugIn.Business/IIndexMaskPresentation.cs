/*
 * The presentation of the tax offices' index mask, as its view and extenders see it.
 */
using System;
using System.Collections.Generic;
using Torderel.PeldeRel.DocTrayPlugIn.Data.Dms;
using Torderel.PeldeRel.DocTrayPlugIn.Data.Sdd;

namespace Torderel.PeldeRel.DocTrayPlugIn.Business
{
    public interface IIndexMaskPresentation
    {
        string IndexDataFormConfigurationKey { get; }

        /// <summary>
        /// BetreffKniggeManager looks this value up against the ID of each entry in TopicRules;
        /// with no match, or with TopicRules null, it leaves Topic as it is.
        /// </summary>
        string SelectedTopicRule { get; }

        IList<IBetreffKnigge> TopicRules { get; }

        /// <summary>
        /// Set by BetreffKniggeManager.SetFields and UpdateRules to the Description of the matched
        /// topic rule.
        /// </summary>
        string Topic { get; set; }

        IList<IBrowseClient> Clients { get; }

        ulong? SelectedClientNumber { get; set; }

        void ChangeTaxClientLater(Guid mandantGuid, bool showToolTip);

        void ChangeTaxClientImmediatelly(Guid mandantGuid, bool showToolTip);

        void CreateNewTaxClientEditHost();

        void ChangeTaxClientEditHost(Guid mandantGuid);
    }
}
