/*
 * Stand-in for Infragistics.Win: the element of a control under the mouse; GetContext gives the
 * grid object of a type (header, row, cell) that the element belongs to, or null.
 */
using System;
using System.Linq;

namespace Infragistics.Win
{
  public class UIElement
  {
    private readonly object[] _contexts;

    public UIElement(params object[] contexts)
    {
      _contexts = contexts;
    }

    public UIElement LastElementEntered { get; set; }

    public object GetContext(Type type)
    {
      return _contexts.FirstOrDefault(context => context != null && type.IsInstanceOfType(context));
    }
  }
}
