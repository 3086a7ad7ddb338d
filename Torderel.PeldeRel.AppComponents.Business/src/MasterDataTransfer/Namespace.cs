/*
 * Exposes this namespace's name as the string TraceCategory for use in trace calls.
 */
namespace Torderel.PeldeRel.AppComponents.Business.MasterDataTransfer
{
  using System;

  /// <summary>
  /// Dummy-Klasse um den Namespace als Trace-Kategorie verwenden zu können
  /// </summary>
  internal sealed class Namespace
  {
    public static String TraceCategory = typeof (Namespace).Namespace;
  }
}
