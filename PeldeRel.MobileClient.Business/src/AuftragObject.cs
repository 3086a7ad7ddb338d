/*
 * Holds an order's number and name and builds an AND-joined exact-match filter over AUFTRAG_AJ_NR
 * and AUFTRAG_BEZ. Either setter stores its value in the matching map struct and rebuilds the
 * criteria list from the values set so far; before that SearchString is empty.
 */
using PeldeRel.MobileClient.Data;
using PeldeRel.MobileClient.Interface;
using System;

namespace PeldeRel.MobileClient.Business
{
  public class AuftragObject : BusinessObjectBase, IAuftragObject
  {
    private AuftragBezeichnungMap _auftragBezeichnungMap;
    private AuftragNummerMap _auftragNummerMap;

    public AuftragObject()
    {
      _auftragNummerMap = new AuftragNummerMap();
      _auftragBezeichnungMap = new AuftragBezeichnungMap();
    }

    private void UpdateBaseValues()
    {
      // The number clause comes first; a value never set adds no clause, so with only
      // AuftragBezeichnung set to X the filter reads AUFTRAG_BEZ = 'X'.
      SearchCriterias = new System.Collections.Generic.List<string>();
      if (_auftragNummerMap.AuftragNummer != null)
        SearchCriterias.Add(_auftragNummerMap.SearchCriteria);
      if (_auftragBezeichnungMap.AuftragBezeichnung != null)
        SearchCriterias.Add(_auftragBezeichnungMap.SearchCriteria);
    }

    public override int? UniqueId
    {
      set
      {
        base.UniqueId = value;
      }
      get
      {
        return base.UniqueId;
      }
    }

    public string AuftragNummer
    {
      set
      {
        _auftragNummerMap.AuftragNummer = value;
        UpdateBaseValues();
      }
      get
      {
        return _auftragNummerMap.AuftragNummer;
      }
    }

    public string AuftragBezeichnung
    {
      get
      {
        return _auftragBezeichnungMap.AuftragBezeichnung;
      }
      set
      {
        _auftragBezeichnungMap.AuftragBezeichnung = value;
        UpdateBaseValues();
      }
    }

    /// <summary>
    /// Number, one space, name; unset parts contribute nothing, so the result can start or end with
    /// the space.
    /// </summary>
    public string DisplayValue
    {
      get
      {
        return _auftragNummerMap.AuftragNummer + " " + _auftragBezeichnungMap.AuftragBezeichnung;
      }
    }

    public override string SearchString
    {
      get
      {
        return CriteriaString;
      }
    }

    private struct AuftragNummerMap
    {
      private string auftragNummer;
      private const string indexSearchField = "AUFTRAG_AJ_NR";

      public string AuftragNummer
      {
        get
        {
          return auftragNummer;
        }
        set
        {
          auftragNummer = value;
        }
      }

      public string SearchCriteria
      {
        get
        {
          // Doubling single quotes keeps the value inside one literal; null becomes an empty
          // literal.
          return indexSearchField + " = '" + auftragNummer?.Replace("'", "''") + "'";
        }
      }
    }

    private struct AuftragBezeichnungMap
    {
      private string auftragBezeichnung;
      private const string indexSearchField = "AUFTRAG_BEZ";

      public string AuftragBezeichnung
      {
        get
        {
          return auftragBezeichnung;
        }
        set
        {
          auftragBezeichnung = value;
        }
      }

      public string SearchCriteria
      {
        get
        {
          // Same quoting rule for the name column.
          return indexSearchField + " = '" + auftragBezeichnung?.Replace("'", "''") + "'";
        }
      }
    }
  }
}
