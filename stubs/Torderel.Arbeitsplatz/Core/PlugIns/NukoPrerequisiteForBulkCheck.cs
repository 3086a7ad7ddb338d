/*
 * Stand-in for the workplace host's usage-rights prerequisite (Torderel.Arbeitsplatz.Core.PlugIns
 * .NukoPrerequisiteForBulkCheck): it asks the host's usage control (Nuko) whether the rights with
 * the given codes of a component are granted. The usage control is a licence service of the maker
 * and is not rebuilt; its stand-in always refuses, so the check is never fulfilled.
 */
using System.Collections.Generic;

namespace Torderel.Arbeitsplatz.Core.PlugIns
{
    public class NukoPrerequisiteForBulkCheck : Prerequisite
    {
        public NukoPrerequisiteForBulkCheck(string componentId, IList<string> functionKeysToLockOnFailure, IList<string> rightCodes)
            : base(componentId, functionKeysToLockOnFailure)
        {
            RightCodes = rightCodes ?? new List<string>();
        }

        public IList<string> RightCodes { get; }

        public override void Check()
        {
            IsFulfilled = false;
        }
    }
}
