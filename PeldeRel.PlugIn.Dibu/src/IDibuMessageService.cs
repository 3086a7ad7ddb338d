/*
 * Displays an exception in the context of a given UI work item.
 */
using Torderel.Framework.PresentationModel;

using System;

namespace PeldeRel.PlugIn.Dibu
{
  public interface IDibuMessageService
  {
    void ShowException(UIWorkItem workItem, Exception ex);
  }
}
