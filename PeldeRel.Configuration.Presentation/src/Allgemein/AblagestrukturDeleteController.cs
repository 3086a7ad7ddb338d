/*
 * Holds the state of a dialog that deletes an area, folder or tab, and keeps that state in step
 * with the framework's shared state. Each property has one key, used in its State attribute, in
 * its change notification and in its StateChanged handler. A setter stores the value and raises
 * PropertyChanged with that key. A handler copies a non-null new value back through the same
 * setter on the user interface thread. The action source host is found lazily by walking up the
 * work item chain, and it is cached once found.
 */
using PeldeRel.Configuration.Interface.Business.ARP;
using Torderel.Framework.ActionModel;
using Torderel.Framework.Collections;
using Torderel.Framework.EventModel;
using Torderel.Framework.PresentationModel;
using Torderel.Framework.StateModel;
using Torderel.Framework.WorkItemModel;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace PeldeRel.Configuration.Presentation.Allgemein
{
  public sealed class AblagestrukturDeleteController : Controller, INotifyPropertyChanged, IDisposable
  {
    #region Fields

    private IArpBereich _Bereich;
    //bei Bereichslöschung wird ein Bereich mitgegeben
    private IArpOrdner _Ordner;
    //bei Ordnerlöschung wird ein Ordner mitgegeben
    private IArpRegister _Register;
    //bei Registerlöschung wird ein Register mitgegeben
    private IList<IArpBereich> _BereichCollection; 
    //für das moven von register
    //Allgemein
    private IActionSourceHost _ActionSourceHost;
    private List<string> _ListEntries;
    private string _MoveDocsToOtherStruct;

    #endregion

    #region Properties

    /// <summary>
    /// Searches this controller's WorkItem first, then each Parent in turn. If every level is
    /// searched and none qualifies, the result is null, and the whole search runs again on the next
    /// access.
    /// </summary>
    internal IActionSourceHost ActionSourceHost
    {
      get
      {
        if (_ActionSourceHost == null)
        {
          WorkItem current = WorkItem;
          while (current != null && _ActionSourceHost == null)
          {
            ICollection<IActionSourceHost> actionSourceHosts = current.Items.FindByType<IActionSourceHost>();
            // A host is taken only from a level that holds exactly one. For example, if the own
            // work item holds two hosts and its parent holds one, the parent's host is used.
            if (actionSourceHosts.Count == 1)
            {
              IEnumerator<IActionSourceHost> enumerator = actionSourceHosts.GetEnumerator();
              enumerator.MoveNext();
              _ActionSourceHost = enumerator.Current;
            }
            // The loop condition also checks the cached field, so the walk stops right after the
            // level that supplied a host.
            current = current.Parent;
          }
        }
        return _ActionSourceHost;
      }
    }

    [State("PeldeRel.Configuration.Ablagestruktur.AblagestrukturDeleteBereich")]
    public IArpBereich Bereich
    {
      get { return _Bereich; }
      set 
      { 
        _Bereich = value;
        // The notification uses the state key, not the property name, so listeners must compare
        // against these keys. A new property needs its key to match in all three places.
        FirePropertyChanged("PeldeRel.Configuration.Ablagestruktur.AblagestrukturDeleteBereich");
      }
    }

    [State("PeldeRel.Configuration.Ablagestruktur.AblagestrukturDeleteOrdner")]
    public IArpOrdner Ordner
    {
      get { return _Ordner; }
      set
      {
        _Ordner = value;
        FirePropertyChanged("PeldeRel.Configuration.Ablagestruktur.AblagestrukturDeleteOrdner");
      }
    }

    [State("PeldeRel.Configuration.Ablagestruktur.AblagestrukturDeleteRegister")]
    public IArpRegister Register
    {
      get { return _Register; }
      set
      {
        _Register = value;
        FirePropertyChanged("PeldeRel.Configuration.Ablagestruktur.AblagestrukturDeleteRegister");
      }
    }

    /// <summary>
    /// The key is spelled the same in this attribute, the notification and the handler. Changing
    /// only one of them breaks the link between them.
    /// </summary>
    [State("PeldeRel.Configuration.Ablagestruktur.AblagestrukturDeleteBereichColletion")]
    public IList<IArpBereich> BereichCollection
    {
      get { return _BereichCollection; }
      // The setter is private, so the list changes only through BereichColletionChanged.
      private set
      {
        _BereichCollection = value;
        FirePropertyChanged("PeldeRel.Configuration.Ablagestruktur.AblagestrukturDeleteBereichColletion");
      }
    }

    [State("PeldeRel.Configuration.Ablagestruktur.AblagestrukturDeleteListEntries")]
    public List<string> ListEntries
    {
      get { return _ListEntries; }
      private set
      {
        // The list is stored by reference, and changing its items raises no notification. Only
        // assigning a new list does.
        _ListEntries = value;
        FirePropertyChanged("PeldeRel.Configuration.Ablagestruktur.AblagestrukturDeleteListEntries");
      }
    }

    [State("PeldeRel.Configuration.Ablagestruktur.AblagestrukturDeleteMoveDocsToOtherStruct")]
    public string MoveDocsToOtherStruct
    {
      get { return _MoveDocsToOtherStruct; }
      set
      {
        _MoveDocsToOtherStruct = value;
        FirePropertyChanged("PeldeRel.Configuration.Ablagestruktur.AblagestrukturDeleteMoveDocsToOtherStruct");
      }
    }

    #endregion

    #region Events

    /// <summary>
    /// Tritt ein, wenn Bereich geändert wurde.
    /// </summary>
    [StateChanged("PeldeRel.Configuration.Ablagestruktur.AblagestrukturDeleteBereich", ThreadOption.UserInterface)]
    public void BereichChanged(object sender, StateChangedEventArgs e)
    {
      // A null new value is ignored, so clearing the shared state never clears the property here.
      // If the value has a different type, the as-cast turns it into null, and null is assigned.
      if (e.NewValue != null)
        Bereich = e.NewValue as IArpBereich;
    }

    /// <summary>
    /// Tritt ein, wenn Ordner geändert wurde.
    /// </summary>
    [StateChanged("PeldeRel.Configuration.Ablagestruktur.AblagestrukturDeleteOrdner", ThreadOption.UserInterface)]
    public void OrdnerChanged(object sender, StateChangedEventArgs e)
    {
      if (e.NewValue != null)
        Ordner = e.NewValue as IArpOrdner;
    }

    /// <summary>
    /// Tritt ein, wenn Register geändert wurde.
    /// </summary>
    [StateChanged("PeldeRel.Configuration.Ablagestruktur.AblagestrukturDeleteRegister", ThreadOption.UserInterface)]
    public void RegisterChanged(object sender, StateChangedEventArgs e)
    {
      if (e.NewValue != null)
        Register = e.NewValue as IArpRegister;
    }

    /// <summary>
    /// Tritt ein, wenn die BereichColletion geändert wurde.
    /// </summary>
    [StateChanged("PeldeRel.Configuration.Ablagestruktur.AblagestrukturDeleteBereichColletion", ThreadOption.UserInterface)]
    public void BereichColletionChanged(object sender, StateChangedEventArgs e)
    {
      if (e.NewValue != null)
        BereichCollection = e.NewValue as IList<IArpBereich>;
    }

    /// <summary>
    /// Tritt ein, wenn die ListEntries geändert wurde.
    /// </summary>
    [StateChanged("PeldeRel.Configuration.Ablagestruktur.AblagestrukturDeleteListEntries", ThreadOption.UserInterface)]
    public void ListEntriesChanged(object sender, StateChangedEventArgs e)
    {
      // The as-cast needs a List<string>. Any other string collection, such as a string array,
      // becomes null.
      if (e.NewValue != null)
        ListEntries = e.NewValue as List<string>;
    }

    /// <summary>
    /// Tritt ein, wenn die MoveDocsToOtherStructure geändert wurde.
    /// </summary>
    [StateChanged("PeldeRel.Configuration.Ablagestruktur.AblagestrukturDeleteMoveDocsToOtherStruct", ThreadOption.UserInterface)]
    public void MoveDocsToOtherStructChanged(object sender, StateChangedEventArgs e)
    {
      if (e.NewValue != null)
        MoveDocsToOtherStruct = e.NewValue as string;
    }

    #endregion

    #region INotifyPropertyChanged Members

    public event PropertyChangedEventHandler PropertyChanged;

    #endregion

    /// <summary>
    /// The body is empty, so disposing removes no PropertyChanged subscribers and keeps every
    /// field.
    /// </summary>
    public void Dispose()
    {}

        
    private void FirePropertyChanged(string property)
    {
      // With no subscribers, the change is stored but nobody is notified.
      if (PropertyChanged != null)
        PropertyChanged(this, new PropertyChangedEventArgs(property));
    } 

  }

}
