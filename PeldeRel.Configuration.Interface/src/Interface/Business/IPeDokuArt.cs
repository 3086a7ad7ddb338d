/*
 * Describes the second document type list with the same layout: a nullable number at 15 percent
 * beside the text at 85 percent. Both columns search by contained alphanumeric text, the list
 * sorts on the text, and the GUID is hidden.
 */
namespace PeldeRel.Configuration.Interface.Business
{
  public interface IPeDokuArt
  {
    // PEDOKUART_NR	INTEGER	
    [ListDropDownInfo(Visible = true, SearchStrategy = DropDownSearchStrategy.ContainsAlphanumeric, WidthPercent = 15)]
    int? PeDokuartNr { get; set; }

    // PEDOKUART_BEZ	CHAR	50	
    [ListDropDownInfo(Visible = true, SearchStrategy = DropDownSearchStrategy.ContainsAlphanumeric, WidthPercent = 85, Sort = true)]
    string PeDokuartBez { get; set; }

    // PEDOKUART_GUID	GUID	O
    [ListDropDownInfo(Visible = false)]
    string PeDokuartGuid { get; set; }
  }
}
