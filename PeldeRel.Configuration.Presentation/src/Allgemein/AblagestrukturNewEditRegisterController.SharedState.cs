/*
 * Exposes the register, its area list and its access list as named shared state entries. The
 * state-changed handlers copy new values from shared state into the properties, and each setter
 * raises PropertyChanged with the state key as the property name so bound views refresh.
 */
#pragma warning disable 618,612,414,1573,1591
#pragma warning restore 108,114

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Torderel.PeldeRel.AppComponents.Interfaces.Extensions;
using Torderel.PeldeRel.AppComponents.Interfaces.Extensions.Event;
using PeldeRel.Configuration.Interface.Business.ARP;
using Torderel.Framework.ActionModel;
using Torderel.Framework.DataBoundItems;
using Torderel.Framework.EventModel;
using Torderel.Framework.PresentationModel;
using Torderel.Framework.StateModel;
using Torderel.Framework.WorkItemModel;

#region CSharp legacy support
using ArgumentException = Torderel.Framework.ResourceFramework.ArgumentException;
using ArgumentNullException = Torderel.Framework.ResourceFramework.ArgumentNullException;
#endregion //CSharp legacy support

#region VisualBasic legacy support
#endregion //VisualBasic legacy support

namespace PeldeRel.Configuration.Presentation.Allgemein
{
  public sealed partial class AblagestrukturNewEditRegisterController
  {
    #region declaration (public)
    #region declaration (StateField)
    private IArpRegister register;

    /// <summary>
    /// The same key names the shared state entry, the StateChanged subscription below and the
    /// PropertyChanged notification, so all three must stay equal.
    /// </summary>
    [State("PeldeRel.Configuration.Ablagestruktur.Register")]
    public IArpRegister Register
    {
      get { return this.register; }
      set
      {
        // There is no equality check, so assigning the same register still raises a notification.
        this.register = value;
        FirePropertyChanged("PeldeRel.Configuration.Ablagestruktur.Register");
      }
    }

    private IList<IArpBereich> bereichCollection;

    [State("PeldeRel.Configuration.Ablagestruktur.RegisterBereichCollection")]
    public IList<IArpBereich> BereichCollection
    {
      get { return this.bereichCollection; }
      // Outside code can read the list, but only BereichCollectionChanged replaces it.
      private set
      {
        this.bereichCollection = value;
        FirePropertyChanged("PeldeRel.Configuration.Ablagestruktur.RegisterBereichCollection");
      }
    }

    private List<string> zugriffsliste;

    [State("PeldeRel.Configuration.Ablagestruktur.RegisterZugriffsliste")]
    public List<string> Zugriffsliste
    {
      get { return this.zugriffsliste; }
      private set
      {
        this.zugriffsliste = value;
        FirePropertyChanged("PeldeRel.Configuration.Ablagestruktur.RegisterZugriffsliste");
      }
    }
    #endregion declaration (StateField)
    #endregion declaration (public)

    #region implementation (StateSubscriptions)
    #region implementation (public)
    /// <summary>
    /// Delivered on the user interface thread, so the resulting PropertyChanged reaches bound
    /// controls on the thread that owns them.
    /// </summary>
    [StateChanged("PeldeRel.Configuration.Ablagestruktur.Register", ThreadOption = ThreadOption.UserInterface)]
    public void RegisterChanged(Object sender, StateChangedEventArgs e)
    {
      // A null event argument leaves the current register unchanged.
      if (e != null)
      {
        // A new value that is not an IArpRegister becomes null here, which clears the register
        // instead of keeping the old one.
        this.Register = e.NewValue as IArpRegister;
      }
    }

    [StateChanged("PeldeRel.Configuration.Ablagestruktur.RegisterBereichCollection", ThreadOption = ThreadOption.UserInterface)]
    public void BereichCollectionChanged(Object sender, StateChangedEventArgs e)
    {
      if (e != null)
      {
        this.BereichCollection = e.NewValue as IList<IArpBereich>;
      }
    }

    [StateChanged("PeldeRel.Configuration.Ablagestruktur.RegisterZugriffsliste", ThreadOption = ThreadOption.UserInterface)]
    public void ZugriffslisteChanged(Object sender, StateChangedEventArgs e)
    {
      if (e != null)
      {
        // Only a List<string> is accepted; any other type, such as a string array, is stored as
        // null.
        this.Zugriffsliste = e.NewValue as List<string>;
      }
    }

    #endregion implementation (public)
    #endregion implementation (StateSubscriptions)

    #region declaration (INotifyPropertyChanged)
    /// <summary>
    /// Keeps subscribed views out of any serialization of the controller.
    /// </summary>
    [field: NonSerializedAttribute()]
    public event PropertyChangedEventHandler PropertyChanged;
    #endregion declaration (INotifyPropertyChanged)

    #region implementation (IDisposable)
    public void Dispose()
    {
    }
    #endregion implementation (IDisposable)

    #region declaration (PropertyChangedSupport)
    private void FirePropertyChanged(string property)
    {
      // Without subscribers, no event arguments are built and nothing is raised.
      if (PropertyChanged != null)
      {
        this.PropertyChanged(this, new PropertyChangedEventArgs(property));
      }
    }
    #endregion declaration (PropertyChangedSupport)
  }
}
