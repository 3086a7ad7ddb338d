/*
 * The full-text field of the export viewer's filter.
 */
using PeldeRel.MobileClient.Data;

namespace PeldeRel.MobileClient.Interface
{
  public interface IVolltextObject : IBusinessObjectBase
  {
    string Volltext { get; set; }
  }
}
