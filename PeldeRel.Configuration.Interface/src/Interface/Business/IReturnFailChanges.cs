/*
 * Reports one document whose status change failed; ISaperionAccessController hands it back through
 * an out parameter. The document number is the only shown and sorted column, while error type,
 * cause and info stay hidden.
 */
namespace PeldeRel.Configuration.Interface.Business
{
  public interface IReturnFailChanges
  {
    [ListInfo(Visible = true, Sort = true, SortComparer = SortComparer.Default)]
    string DokuNr { get; set; }

    [ListInfo(Visible = false)]
    ErrorType Error { get; set; }

    [ListInfo(Visible = false)]
    string Ursache { get; set; }

    [ListInfo(Visible = false)]
    string Info { get; set; }
  }
}
