/*
 * Filters on DOKU_DATUM by one document date that can be switched on and off. The clause is
 * computed only when DokumentDatum is set, so IsActive must be set first: enabling it afterwards
 * leaves the filter empty until the date is assigned again.
 */
using PeldeRel.MobileClient.Data;
using PeldeRel.MobileClient.Interface;
using System;

namespace PeldeRel.MobileClient.Business
{
  public class DateObject : BusinessObjectBase, IDateObject
  {
    private DokumentDatumMap _dokumentDatum;

    public DateObject()
    {
      _dokumentDatum = new DokumentDatumMap();
    }

    private void UpdateBaseValues()
    {
      SearchCriterias = new System.Collections.Generic.List<string>
      {
        _dokumentDatum.SearchCriteria
      };
    }

    public DateTime DokumentDatum
    {
      get
      {
        return _dokumentDatum.DokumentDatum;
      }
      set
      {
        _dokumentDatum.DokumentDatum = value;
        UpdateBaseValues();
      }
    }

    public bool IsActive
    {
      get
      {
        return _dokumentDatum.IsActive;
      }
      set
      {
        _dokumentDatum.IsActive = value;
      }
    }

    public override string SearchString
    {
      get
      {
        return CriteriaString;
      }
    }

    private struct DokumentDatumMap
    {
      private DateTime _dokumentDatum;
      private const string IndexSearchField = "DOKU_DATUM";

      public DateTime DokumentDatum
      {
        get
        {
          return _dokumentDatum;
        }
        set
        {
          _dokumentDatum = value;
        }
      }

      public string SearchCriteria
      {
        get
        {
          // No clause while inactive or while the date is still DateTime.MinValue, the default of
          // an unset DateTime. The date is written with the current culture's short date pattern
          // and no time part.
          if (this.IsActive && _dokumentDatum != DateTime.MinValue)
          {
            return IndexSearchField + " = '" + _dokumentDatum.ToShortDateString() + "'";
          }
          return string.Empty;
        }
      }

      public bool IsActive 
      { 
        get;
        set;
      }
    }
  }
}
