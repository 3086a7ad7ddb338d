/*
 * Applies the topic rules (Betreff-Knigge) to the tax offices' mask (see IBetreffKniggeManager):
 * the chosen rule gives the mask its topic; the mask's extenders take no fields of a rule here.
 */
using System.Linq;
using Torderel.Framework.PlugInModel;

namespace Torderel.PeldeRel.DocTrayPlugIn.Business
{
    [Service(typeof(IBetreffKniggeManager))]
    public sealed class BetreffKniggeManager : IBetreffKniggeManager
    {
        public void SetFields(IIndexMaskPresentation presentation)
        {
            var rule = presentation.TopicRules?.FirstOrDefault(topicRule => topicRule.ID == presentation.SelectedTopicRule);
            if (rule != null)
                presentation.Topic = rule.Description;
        }

        public void SetExtenderFields(IIndexMaskPresentation presentation)
        {
        }

        public void UpdateRules(IIndexMaskPresentation presentation)
        {
            SetFields(presentation);
        }
    }
}
