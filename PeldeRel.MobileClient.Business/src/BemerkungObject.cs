/*
 * Wraps one free-text remark as a substring filter on the BETREFF column: setting Text rebuilds
 * the single-entry criteria list, and SearchString hands it to the base join.
 */
using PeldeRel.MobileClient.Data;
using PeldeRel.MobileClient.Interface;
using System;
using System.Collections.Generic;


namespace PeldeRel.MobileClient.Business
{
  public class BemerkungObject : BusinessObjectBase, ITextBoxObject
  {
    private BemerkungMap bemerkungMap;

    public BemerkungObject()
    {
      bemerkungMap = new BemerkungMap();
    }

    private void UpdateBaseValues()
    {
      SearchCriterias = new System.Collections.Generic.List<string> 
      {
        bemerkungMap.SearchCriteria,
      };
    }

    public string Text
    {
      set
      {
        bemerkungMap.Bemerkung = value;
        UpdateBaseValues();
      }
      get
      {
        return bemerkungMap.Bemerkung;
      }
    }

    public override string SearchString
    {
      get
      {
        return base.SearchString;
      }
    }

    private struct BemerkungMap
    {
      private string bemerkung;
      private const string indexSearchField = "BETREFF";

      public string Bemerkung
      {
        get
        {
          return bemerkung;
        }
        set
        {
          bemerkung = value;
        }
      }

      public string SearchCriteria
      {
        get
        {
          // Null or empty text yields an empty criterion, so SearchString is empty too; otherwise
          // it is a contains match, for example Miete gives BETREFF LIKE '%Miete%', with single
          // quotes doubled.
          if (!string.IsNullOrEmpty(bemerkung))
          {
            return indexSearchField + " LIKE '%" + bemerkung.Replace("'", "''") + "%'";
          }
          return string.Empty;
        }
      }
    }
  }
}
