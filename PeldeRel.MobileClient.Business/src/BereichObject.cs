/*
 * Holds an area's id and name; only the name feeds the filter. Setting BereichBezeichnung rebuilds
 * the one-entry criteria list, giving an ARP_BEREICH_BEZ equality clause, while BereichId and
 * UniqueId are stored without touching the filter.
 */
using PeldeRel.MobileClient.Data;
using PeldeRel.MobileClient.Interface;
using System;


namespace PeldeRel.MobileClient.Business
{
  public class BereichObject : BusinessObjectBase, IBereichObject
  {
    private string bereichId;
    private BereichBezeichnungMap _bereichBezeichnungMap;

    public BereichObject()
    {
      _bereichBezeichnungMap = new BereichBezeichnungMap();
    }

    private void UpdateBaseValues()
    {
      SearchCriterias = new System.Collections.Generic.List<string> 
      {
        _bereichBezeichnungMap.SearchCriteria,
      };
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

    /// <summary>
    /// Kept only as data; it never appears in SearchCriterias or SearchString.
    /// </summary>
    public string BereichId
    {
      set
      {
        bereichId = value;
      }
      get
      {
        return bereichId;
      }
    }

    /// <summary>
    /// ARP_BEREICH_BEZ
    /// </summary>
    public string BereichBezeichnung
    {
      set
      {
        _bereichBezeichnungMap.BereichBezeichnung = value;
        UpdateBaseValues();
      }
      get
      {
        return _bereichBezeichnungMap.BereichBezeichnung;
      }
    }

    public override string SearchString
    {
      get
      {
        return base.SearchString;
      }
    }

    /// <summary>
    /// Returns the name alone, null until BereichBezeichnung has been set.
    /// </summary>
    public string DisplayValue
    {
      get
      {
        return _bereichBezeichnungMap.BereichBezeichnung;
      }
    }

    private struct BereichBezeichnungMap
    {
      private string bereichBezeichnung;
      private const string indexSearchField = "ARP_BEREICH_BEZ";

      public string BereichBezeichnung
      {
        get
        {
          return bereichBezeichnung;
        }
        set
        {
          bereichBezeichnung = value;
        }
      }

      public string SearchCriteria
      {
        get
        {
          // Exact match with single quotes doubled; a null name still produces ARP_BEREICH_BEZ =
          // '' rather than an empty criterion, unlike the LIKE filters for remarks and posting
          // texts.
          return indexSearchField + " = '" + bereichBezeichnung?.Replace("'", "''") + "'";
        }
      }
    }
  }
}
