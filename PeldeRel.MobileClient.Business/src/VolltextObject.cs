/*
 * Builds a full-text filter on VOLLTEXT in which the word OR separates alternatives. Setting
 * Volltext computes the clause once, stores it in the map next to the raw text, and rebuilds the
 * one-entry criteria list that the base SearchString joins.
 */
using System;
using PeldeRel.MobileClient.Data;
using PeldeRel.MobileClient.Interface;

namespace PeldeRel.MobileClient.Business
{
  public class VolltextObject : BusinessObjectBase, IVolltextObject
  {
    private VolltextMap _volltextMap;

    public VolltextObject()
    {
      _volltextMap = new VolltextMap();
    }

    private void UpdateBaseValues()
    {
      SearchCriterias = new System.Collections.Generic.List<string> 
      {
        _volltextMap.SearchCriteria,
      };
    }

    /// <summary>
    /// Splits on the case-sensitive whole word OR and makes one trimmed LIKE clause per non-blank
    /// piece, quotes doubled: Miete OR Kaution gives ( ( VOLLTEXT LIKE '%Miete%' ) OR ( VOLLTEXT
    /// LIKE '%Kaution%' ) ). Null or empty text, or text without non-blank pieces, yields an empty
    /// string.
    /// </summary>
    private string ResolveInnerOr(string text)
    {
      if (!string.IsNullOrEmpty(text))
      { 
        string[] splitedText = System.Text.RegularExpressions.Regex.Split(text, @"\bOR\b");
        System.Text.StringBuilder returnString = new System.Text.StringBuilder("(");
        int stringCounter = 0;
        foreach(string str in splitedText)
        {
          if (str.Trim().Length == 0)
          {
            continue;
          }
          if (stringCounter == 0)
          {
            returnString.Append(" ( " + _volltextMap.IndexSearchField + " LIKE '%" + str.Trim().Replace("'", "''") + "%' ) ");
          }
          else 
          {
            returnString.Append("OR ( " + _volltextMap.IndexSearchField + " LIKE '%" + str.Trim().Replace("'", "''") + "%' ) ");
          }

          stringCounter++;
        }
        if (stringCounter == 0)
        {
          return string.Empty;
        }
        returnString.Append(")");
        return returnString.ToString();
      }
      return string.Empty;
    }
    
    public string Volltext
    {
      get
      {
        return _volltextMap.Volltext;
      }
      set
      {
        _volltextMap.Volltext = value;
        _volltextMap.SearchCriteria = ResolveInnerOr(value);
        UpdateBaseValues();
      }
    }

    public override string SearchString
    {
      get
      {
        return base.SearchString;
      }
    }

    private struct VolltextMap
    {
      private string _volltext;
      private string _searchCriteria;
      private const string indexSearchField = "VOLLTEXT";

      public string Volltext
      {
        get
        {
          return _volltext;
        }
        set
        {
          _volltext = value;
        }
      }

      /// <summary>
      /// Exposed so ResolveInnerOr uses the same column name as the map.
      /// </summary>
      public string IndexSearchField
      {
        get
        {
          return indexSearchField;
        }
      }

      /// <summary>
      /// Returns the stored clause only while raw text is present, so clearing Volltext clears the
      /// filter as well.
      /// </summary>
      public string SearchCriteria
      {
        get
        {
          if (!string.IsNullOrEmpty(_volltext))
          {
            return _searchCriteria;
          }
          return string.Empty;
        }
        set 
        {
          _searchCriteria = value;
        }
      }
    }
  }
}
