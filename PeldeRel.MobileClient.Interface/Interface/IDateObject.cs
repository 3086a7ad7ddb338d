/*
 * The document date field of the export viewer's filter, which can be switched on and off.
 */
using System;
using PeldeRel.MobileClient.Data;

namespace PeldeRel.MobileClient.Interface
{
  public interface IDateObject : IBusinessObjectBase
  {
    DateTime DokumentDatum { get; set; }
    bool IsActive { get; set; }
  }
}
