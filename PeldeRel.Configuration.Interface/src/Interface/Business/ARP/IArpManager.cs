/*
 * Contract for reading and editing the three-level filing tree of areas, folders and registers.
 * Lookups take string ids, while the IdMultiple checks take int ids. Every add, modify, delete and
 * exist call answers with a bool. CheckDocsBeforeDelete takes one node per level and returns an
 * int count. Both ChangeArpValuesForDocument overloads take an IProgress, so work over many
 * documents can report its progress.
 */
using System.Collections.Generic;

namespace PeldeRel.Configuration.Interface.Business.ARP
{
  using PeldeRel.Configuration.Interface.Waiting;

  public interface IArpManager
  {
    IList<IArpBereich> GetBereichCollection();

    IList<IArpBereich> GetBoBereichCollection();

    IArpBereich GetBereich(string id);

    IArpOrdner GetOrdner(string id);

    IArpRegister GetRegister(string id);

    /// <summary>
    /// Takes the folder that the empty register is created for.
    /// </summary>
    IArpRegister GetEmptyRegister(IArpOrdner ordner);

    List<string> GetZugriffsliste();

    bool AddBereich(IArpBereich bereich);
    
    bool AddOrdner(IArpOrdner ordner);
    
    bool AddRegister(IArpRegister register);
    
    bool DeleteBereich(IArpBereich bereich);

    bool DeleteOrdner(IArpOrdner ordner);
    
    bool DeleteRegister(IArpRegister register);

    int CheckDocsBeforeDelete(IArpBereich bereich, IArpOrdner ordner = null, IArpRegister register = null);

    bool ChangeArpValuesForDocument(IArpBereich oldBereich, IArpOrdner oldOrdner, IArpRegister oldRegister, IArpRegister newRegister, IArpOrdner newOrdner, IProgress progress);

    bool ModifyBereich(IArpBereich bereich);

    bool ModifyOrdner(IArpOrdner ordner);
    
    bool ModifyRegister(IArpRegister register);
    
    bool ExistBereich(IArpBereich bereich);

    bool ExistOrdner(IArpOrdner ordner);

    bool ExistRegister(IArpRegister register);

    bool ChangeArpValuesForDocument(string oldName, IArpBereich bereich, IArpOrdner ordner, IArpRegister register, IProgress progress);

    bool ExistRegisterIdMultiple(int id);

    bool ExistOrdnerIdMultiple(int id);

    bool ExistBereichIdMultiple(int id);

    bool UpdateArpCounters();
  }
}
