/*
 * Holds the stamp being created or edited for the stamp dialog and ties it to the
 * "PeldeRel.Configuration.StempelEditData" work-item state key. StempelChanged copies each new
 * non-null state value into Stempel. ActionSourceHost locates the dialog's action host by walking
 * up the work-item chain and caches it once found.
 */
using System;
using PeldeRel.Configuration.Interface.Base;
using PeldeRel.Configuration.Interface.Business;
using Torderel.Framework.ActionModel;
using Torderel.Framework.Collections;
using Torderel.Framework.EventModel;
using Torderel.Framework.PresentationModel;
using Torderel.Framework.StateModel;
using Torderel.Framework.WorkItemModel;

namespace PeldeRel.Configuration.Presentation.Allgemein.Stempelverwaltung
{
    /// <summary>
    /// Controller.
    /// </summary>
    /// <remarks>
    /// Stempelverwaltung.
    /// </remarks>
    public sealed class StempelverwaltungNewEditController : Controller, IDisposable
    {
        #region Member

        /// <summary>
        /// Null until the state key delivers a stamp.
        /// </summary>
        private IStempel stempel;
        private IActionSourceHost actionSourceHost;

        #endregion Member

        #region State

        /// <summary>
        /// Gets or Sets das IStempel für die Presentation
        /// </summary>
        [State("PeldeRel.Configuration.StempelEditData")]
        public IStempel Stempel
        {
            get => stempel;
            set => stempel = value;
        }

        #endregion State

        #region Events

        [StateChanged("PeldeRel.Configuration.StempelEditData", ThreadOption.UserInterface)]
        public void StempelChanged(object sender, StateChangedEventArgs e)
        {
            // A null state value keeps the current stamp; a value that is not an IStempel sets
            // Stempel to null through the as-cast.
            if (e.NewValue != null)
            {
                Stempel = e.NewValue as IStempel;
            }
        }

        #endregion Events

        #region Overrides of Component
        /// <summary>
        /// Releases the resources used by the component.
        /// </summary>
        public void Dispose()
        {
        }
        #endregion

        /// <summary>
        /// Gets the ActionSourceHost
        /// </summary>
        internal IActionSourceHost ActionSourceHost
        {
            get
            {
                if (actionSourceHost == null)
                {
                    // Walks from the own work item up through its parents and takes the host from
                    // the first level that holds exactly one; levels with none or several are
                    // skipped. A found host is cached, while a null result is searched for again
                    // on the next access.
                    for (var workitem = WorkItem; workitem != null && actionSourceHost == null; workitem = workitem.Parent)
                    {
                        var actionSourceHosts = workitem.Items.FindByType<IActionSourceHost>();
                        if (actionSourceHosts.Count == 1)
                        {
                            var actionSourceHostEnum = actionSourceHosts.GetEnumerator();
                            actionSourceHostEnum.MoveNext();
                            actionSourceHost = actionSourceHostEnum.Current;
                        }
                    }
                }
                return actionSourceHost;
            }
        }
    }
}
