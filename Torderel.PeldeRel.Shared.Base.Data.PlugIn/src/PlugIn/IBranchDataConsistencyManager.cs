/*
 * Keeps the branches (N_KZL_NL) consistent with their companies.
 */
namespace Torderel.PeldeRel.Shared.Base.Data.PlugIn
{
    public interface IBranchDataConsistencyManager
    {
        void DeleteGuidForBranchMissingCompany();
    }
}
