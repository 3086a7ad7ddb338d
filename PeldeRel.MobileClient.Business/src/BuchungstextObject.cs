/*
 * Wraps one posting text as a substring filter on BUCHUNGSTEXT; setting Text replaces the
 * single-entry criteria list read by the base SearchString.
 */
using PeldeRel.MobileClient.Data;
using PeldeRel.MobileClient.Interface;
using System;
using System.Collections.Generic;

namespace PeldeRel.MobileClient.Business
{
  public class BuchungstextObject : BusinessObjectBase, ITextBoxObject
  {
    private BuchungstextMap buchungstextMap;

    public BuchungstextObject()
    {
      buchungstextMap = new BuchungstextMap();
    }

    private void UpdateBaseValues()
    {
      SearchCriterias = new System.Collections.Generic.List<string> 
      {
        buchungstextMap.SearchCriteria,
      };
    }

    /// <summary>
    /// Each assignment rebuilds the list, so the last value set wins.
    /// </summary>
    public string Text
    {
      set
      {
        buchungstextMap.Buchungstext = value;
        UpdateBaseValues();
      }
      get
      {
        return buchungstextMap.Buchungstext;
      }
    }

    public override string SearchString
    {
      get
      {
        return base.SearchString;
      }
    }

    private struct BuchungstextMap
    {
      private string buchungstext;
      private const string indexSearchField = "BUCHUNGSTEXT";

      public string Buchungstext
      {
        get
        {
          return buchungstext;
        }
        set
        {
          buchungstext = value;
        }
      }

      public string SearchCriteria
      {
        get
        {
          // Null or empty text gives an empty criterion and so an empty SearchString; otherwise
          // Miete becomes BUCHUNGSTEXT LIKE '%Miete%', with single quotes doubled, and a % in the
          // text acts as a wildcard too.
          if (!string.IsNullOrEmpty(buchungstext))
          {
            return indexSearchField + " LIKE '%" + buchungstext.Replace("'", "''") + "%'";
          }
          return string.Empty;
        }
      }
    }
  }
}
