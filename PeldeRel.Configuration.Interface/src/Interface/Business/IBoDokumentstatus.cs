/*
 * Pairs a document status id, hidden in drop-downs, with the display text that drop-downs show.
 */
namespace PeldeRel.Configuration.Interface.Business
{
  public interface IBoDokumentstatus
  {
    // DOKU_STATUS_ID	INTEGER	NOT_NULL
    [ListDropDownInfo(Visible = false)]
    int DokuStatusId { get; set; }

    // DOKU_STATUS_BEZ	CHAR	30
    [ListDropDownInfo(Visible = true)]
    string DokuStatusBez { get; set; }
  }
}
