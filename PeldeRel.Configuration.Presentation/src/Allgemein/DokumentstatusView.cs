/*
 * Registers the status view as a smart part under its SmartPart name and builds its controls. The
 * grid's rows come through the binding source, which is filled in OnLoad.
 */
using System.Windows.Forms;

using Torderel.Framework;
using Torderel.Framework.PresentationModel.SmartParts;
using Torderel.Framework.WorkItemModel;
using PeldeRel.Configuration.Interface.Services;
using PeldeRel.Configuration.Interface.Business;
using PeldeRel.Configuration.Presentation.Dao;
using PeldeRel.Configuration.Interface;

namespace PeldeRel.Configuration.Presentation.Allgemein
{
    [SmartPart("PeldeRel.Configuration.Presentation.DokumentstatusView")]
    public partial class DokumentstatusView : UserControl
    {
        /// <summary>
        /// Created with the view and never replaced; OnLoad points it at the controller's status
        /// list and hands it to the grid as its data source.
        /// </summary>
        private readonly BindingSource bindingSourceDokumentstatus = new BindingSource();

        #region public DokumentstatusView() 

        public DokumentstatusView()
        {
            InitializeComponent();
        }

        #endregion
    }
}
