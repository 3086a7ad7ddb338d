/*
 * Describes one saved search filter as it is listed, with both creator and filter name shown. The
 * list sorts by creator through the Default comparer, and GetFilterWhereStatusChange returns rows
 * of this shape.
 */
namespace PeldeRel.Configuration.Interface.Business
{
  public interface IFilter
  {
    [ListInfo(Visible = true, SortComparer = SortComparer.Default, Sort = true)]
    [Localization("PeldeRel.Configuration.Resources.Default", ResourceEntry = "Filter_Ersteller")]
    string Ersteller { get; set; }

    [ListInfo(Visible = true)]
    [Localization("PeldeRel.Configuration.Resources.Default", ResourceEntry = "Filter_Name")]
    string Filtername { get; set; }
  }
}
