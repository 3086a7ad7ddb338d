/*
 * Row shape for drop-down lists. The number takes 15 percent of the width, the sorted description
 * takes 85 percent, and both are searched with ContainsAlphanumeric.
 */
namespace PeldeRel.Configuration.Interface.Business
{
    public interface IAbsenderEmpfaenger
    {
        [ListDropDownInfo(Visible = true, SearchStrategy = DropDownSearchStrategy.ContainsAlphanumeric, WidthPercent = 15)]
        string AbsEmpfNr { get; set; }

        [ListDropDownInfo(Visible = true, SearchStrategy = DropDownSearchStrategy.ContainsAlphanumeric, WidthPercent = 85, Sort = true)]
        string AbsEmpfBez { get; set; }
    }
}
