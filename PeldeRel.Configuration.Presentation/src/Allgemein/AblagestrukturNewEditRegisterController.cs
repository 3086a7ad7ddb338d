/*
 * Lazily finds the single action source host for this controller by searching its own work item
 * and then each parent work item. The first host found is cached, so later reads skip the search.
 */
#pragma warning disable 618,612,414,1573,1591
#pragma warning restore 108,114

using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using PeldeRel.Configuration.Interface.Business.ARP;
using Torderel.Framework.ActionModel;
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
  public sealed partial class AblagestrukturNewEditRegisterController : Controller, INotifyPropertyChanged, IDisposable
  {
    #region declaration (_controller)
    #endregion declaration (_controller)

    #region implementation (_controller)
    /// <summary>
    /// Cache for the host found by ActionSourceHost. It stays null until a search succeeds, so a
    /// failed search runs again on the next read.
    /// </summary>
    private IActionSourceHost actionSourceHost;

    internal IActionSourceHost ActionSourceHost
    {
      get
      {
        if (this.actionSourceHost == null)
        {
          // Stops at the root work item or as soon as a host has been cached.
          for (WorkItem wi = base.WorkItem; wi != null && this.actionSourceHost == null; wi = wi.Parent)
          {
            var actionSourceHosts = wi.Items.FindByType<IActionSourceHost>();

            // A work item holding zero or several hosts is skipped and the search moves to its
            // parent; for example, two hosts here and one in the parent yields the parent's host.
            if (actionSourceHosts.Count == 1)
            {
              var actionSourceHostsEnumerator = actionSourceHosts.GetEnumerator();
              actionSourceHostsEnumerator.MoveNext();
              this.actionSourceHost = actionSourceHostsEnumerator.Current;
            }
          }
        }

        return this.actionSourceHost;
      }
    }
    #endregion implementation (_controller)
  }
}
