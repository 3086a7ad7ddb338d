/*
 * The rules of the index masks that fill fields from other fields; the masks switch them off while
 * they restore stored index data.
 */
namespace Torderel.PeldeRel.DocTrayPlugIn.Business
{
    public interface IRulesEngine
    {
        bool IsEnabled { get; set; }

        void AddTarget(object target);

        void ExecuteRules(object target, RuleTrigger trigger);
    }
}
