/*
 * One level of an outliner field of an archive mask.
 */
namespace Torderel.PeldeRel.Shared.Saperion
{
    public interface IOutlinerLevel
    {
        string DefName { get; }
        string TargetField { get; }
        string SelectField { get; }
        string JoinField { get; }
        string HomeField { get; }
        string EditMask { get; }
    }
}
