/*
 * The free-text field of the export viewer's filter (subject or posting text, by the exported
 * columns).
 */
using PeldeRel.MobileClient.Data;

namespace PeldeRel.MobileClient.Interface
{
  public interface ITextBoxObject : IBusinessObjectBase
  {
    string Text { get; set; }
  }
}
