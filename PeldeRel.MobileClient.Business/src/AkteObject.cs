/*
 * Holds AkteNummer, AkteKurzRubrum and AkteReferat and turns them into an exact-match filter
 * expression over RA_AKTEN_NR, RA_RUBRUM and RA_REFERAT. Each setter stores its value in one of
 * three private map structs and then rebuilds the shared SearchCriterias list from the fields set
 * so far, so SearchString joins their clauses with AND. Until a setter has run, the list is empty
 * and SearchString is empty. DisplayValue joins number and caption for display.
 */
using PeldeRel.MobileClient.Data;
using PeldeRel.MobileClient.Interface;
using System;

namespace PeldeRel.MobileClient.Business
{
  public class AkteObject : BusinessObjectBase, IAkteObject
  {
    private AkteKurzRubrumMap _akteKurzRubrumMap;
    private AkteNummerMap _akteNummerMap;
    private AkteReferatMap _akteReferatMap;

    /// <summary>
    /// Stellt in seinen Eigenschaften alle Properties 
    /// aus ITA wie Akte und Auftrag zur Verfürung.
    /// </summary>
    public AkteObject()
    {
      _akteNummerMap = new AkteNummerMap();
      _akteKurzRubrumMap = new AkteKurzRubrumMap();
      _akteReferatMap = new AkteReferatMap();
    }

    /// <summary>
    /// Aktualisiert die Suchkriterien
    /// </summary>
    private void UpdateBaseValues()
    {
      // Rebuilds the list from the maps every time; a field never set adds no clause, so with
      // only AkteNummer set to 123 the result is RA_AKTEN_NR = '123'.
      SearchCriterias = new System.Collections.Generic.List<string>();
      if (_akteNummerMap.AkteNummer != null)
        SearchCriterias.Add(_akteNummerMap.SearchCriteria);
      if (_akteKurzRubrumMap.AkteKurzRubrum != null)
        SearchCriterias.Add(_akteKurzRubrumMap.SearchCriteria);
      if (_akteReferatMap.AkteReferat != null)
        SearchCriterias.Add(_akteReferatMap.SearchCriteria);
    }

    /// <summary>
    /// Id zur Akte, die sie eindeutig identifiziert
    /// </summary>
    public override int? UniqueId
    {
      get
      {
        return base.UniqueId;
      }
      set
      {
        base.UniqueId = value;
      }
    }

    /// <summary>
    /// RA_AKTEN_NR
    /// </summary>
    public string AkteNummer
    {
      get
      {
        return _akteNummerMap.AkteNummer;
      }
      set
      {
        _akteNummerMap.AkteNummer = value;
        UpdateBaseValues();
      }
    }

    /// <summary>
    /// RA_RUBRUM
    /// </summary>
    public string AkteKurzRubrum
    {
      get
      {
        return _akteKurzRubrumMap.AkteKurzRubrum;
      }
      set
      {
        _akteKurzRubrumMap.AkteKurzRubrum = value;
        UpdateBaseValues();
      }
    }

    /// <summary>
    /// RA_REFERAT
    /// </summary>
    public string AkteReferat
    {
      get
      {
        return _akteReferatMap.AkteReferat;
      }
      set
      {
        _akteReferatMap.AkteReferat = value;
        UpdateBaseValues();
      }
    }

    /// <summary>
    /// A null part concatenates as empty, so a number alone gives the number followed by one space.
    /// </summary>
    public string DisplayValue
    {
      get
      {
        return _akteNummerMap.AkteNummer + " " + _akteKurzRubrumMap.AkteKurzRubrum;
      }
    }

    public override string SearchString
    {
      get
      {
        return CriteriaString;
      }
    }

    /// <summary>
    /// Zum Mappen der Akte in der DataTable
    /// </summary>
    private struct AkteNummerMap
    {
      private string _akteNummer;
      private const string indexSearchField = "RA_AKTEN_NR";

      public string AkteNummer
      {
        get
        {
          return _akteNummer;
        }
        set
        {
          _akteNummer = value;
        }
      }

      public string SearchCriteria
      {
        get
        {
          // Single quotes are doubled so the value stays one string literal: Haus'A becomes
          // RA_AKTEN_NR = 'Haus''A'. A null value yields RA_AKTEN_NR = '' because the
          // null-conditional result concatenates as empty.
          return indexSearchField + " = '" + _akteNummer?.Replace("'", "''") + "'";
        }
      }
    }

    /// <summary>
    /// Zum Mappen des KurzRubrum in der DataTable
    /// </summary>
    private struct AkteKurzRubrumMap
    {
      private string _akteKurzRubrum;
      private const string indexSearchField = "RA_RUBRUM";

      public string AkteKurzRubrum
      {
        get
        {
          return _akteKurzRubrum;
        }
        set
        {
          _akteKurzRubrum = value;
        }
      }

      public string SearchCriteria
      {
        get
        {
          // Same quoting and null rule as the number map, on RA_RUBRUM.
          return indexSearchField + " = '" + _akteKurzRubrum?.Replace("'", "''") + "'";
        }
      }
    }

    /// <summary>
    /// Zum Mappen des AkteReferat in der DataTable
    /// </summary>
    private struct AkteReferatMap
    {
      private string _akteReferat;
      private const string indexSearchField = "RA_REFERAT";

      public string AkteReferat
      {
        get
        {
          return _akteReferat;
        }
        set
        {
          _akteReferat = value;
        }
      }

      public string SearchCriteria
      {
        get
        {
          // Same quoting and null rule as the number map, on RA_REFERAT.
          return indexSearchField + " = '" + _akteReferat?.Replace("'", "''") + "'";
        }
      }
    }
  }
}
