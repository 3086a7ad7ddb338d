/*
 * Pairs a mandant id, held as a string and hidden, with the display name that drop-downs show.
 */
namespace PeldeRel.Configuration.Interface.Business
{
  public interface IBoMandant
  {
    // MANDANT	INTEGER	NOT_NULL
    [ListDropDownInfo(Visible = false)]
    string MandantId { get; set; }

    // MANDANT_BEZ	CHAR	100
    [ListDropDownInfo(Visible = true)]
    string MandantBez { get; set; }
  }
}
