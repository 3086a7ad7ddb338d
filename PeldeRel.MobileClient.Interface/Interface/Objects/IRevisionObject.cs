/*
 * The details of one revision of a document: its number, its comment and its index data.
 */
using System.Collections.Generic;

namespace PeldeRel.MobileClient.Interface.Objects
{
  public interface IRevisionObject
  {
    int? RevisionNr { get; }
    string RevisionComment { get; }
    Dictionary<string, string> IndexData { get; }
  }
}
