/*
 * Base for all filter objects: subclasses replace SearchCriterias with fresh clause lists, and
 * SearchString and CriteriaString both join the current list with AND on each read.
 */
using PeldeRel.MobileClient.Data;
using System;
using System.Collections.Generic;
using System.Text;

namespace PeldeRel.MobileClient.Business
{
  /// <summary>
  /// BusinessObjectBase
  /// </summary>
  public class BusinessObjectBase : IBusinessObjectBase
  {
    private int? uniqueId;
    private List<string> _searchCriterias;

    public BusinessObjectBase()
    {
      _searchCriterias = new List<string>();
    }

    /// <summary>
    /// Joins in list order; a clause is written bare when IndexOf finds it at position 0 and after
    /// AND otherwise, so [A = '1', B = ''] gives A = '1' AND B = '', and an empty list gives an
    /// empty string.
    /// </summary>
    private string CreateCriteriaString()
    {
      StringBuilder criterias = new StringBuilder();
      _searchCriterias.ForEach(c =>
      {
        if (_searchCriterias.IndexOf(c) == 0)
          criterias.Append(c);
        else
          criterias.Append(" AND " + c);
      });
      return criterias.ToString();
    }

    public virtual int? UniqueId
    {
      get
      {
        return uniqueId;
      }
      set
      {
        uniqueId = value;
      }
    }

    public virtual string SearchString
    {
      get
      {
        return CreateCriteriaString();
      }
    }

    public List<string> SearchCriterias
    {
      get
      {
        return _searchCriterias;
      }
      set
      {
        _searchCriterias = value;
      }
    }

    public string CriteriaString
    {
      get
      {
        return CreateCriteriaString();
      }
    }
  }
}
