/*
 * Describes one document type entry for a two-column drop-down: a nullable number at 15 percent
 * and its text at 85 percent, filling the full width. Both columns match contained alphanumeric
 * text, the list sorts by the text, and the GUID stays hidden.
 */
namespace PeldeRel.Configuration.Interface.Business
{
  public interface IPaDokuArt
  {
    // PADOKUART_NR	INTEGER	
    [ListDropDownInfo(Visible = true, SearchStrategy = DropDownSearchStrategy.ContainsAlphanumeric, WidthPercent = 15)]
    int? PaDokuartNr { get; set; }

    // PADOKUART_BEZ	CHAR	50	
    [ListDropDownInfo(Visible = true, SearchStrategy = DropDownSearchStrategy.ContainsAlphanumeric, WidthPercent = 85, Sort = true)]
    string PaDokuartBez { get; set; }

    // PADOKUART_GUID	GUID	O
    [ListDropDownInfo(Visible = false)]
    string PaDokuartGuid { get; set; }
  }
}
