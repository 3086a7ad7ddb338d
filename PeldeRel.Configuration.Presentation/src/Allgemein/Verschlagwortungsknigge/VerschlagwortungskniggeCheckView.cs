/*
 * Shows the check results in a grid inside a modal dialog, with a record count below it and red
 * text in cells whose entry reports an error. On load it binds the grid to the controller's list
 * and builds a body context menu with edit and delete entries. It also trims the header context
 * menu, formats the columns and links a double click to the edit action. The controller's
 * "KniggeDataChanged" notification triggers a recount and recolouring. Grid selection goes into
 * work-item state for the controller, and the Delete key runs the delete action. The Controller
 * setter attaches the view to the controller's notifications.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using PeldeRel.Configuration.Interface;
using PeldeRel.Configuration.Interface.Business;
using Torderel.Framework.ActionModel;
using Torderel.Framework.ObjectBuilder;
using Torderel.Framework.PresentationModel.CommandBars;
using Torderel.Framework.PresentationModel.SmartParts;
using Torderel.Framework.Windows.Controls;

namespace PeldeRel.Configuration.Presentation.Allgemein.Verschlagwortungsknigge
{
    /// <summary>
    /// View
    /// </summary>
    /// <remarks>
    ///   Presentation
    /// </remarks>
    [SmartPart("PeldeRel.Configuration.Presentation.VerschlagwortungskniggeCheckView")]
    public partial class VerschlagwortungskniggeCheckView : System.Windows.Forms.UserControl, ISmartPartInfoProvider
    {
        #region Member

        private VerschlagwortungskniggeCheckController controller;
        private IGridPresentation gridPresentation;

        #endregion Member

        /// <summary>
        /// Konstruktor
        /// </summary>
        public VerschlagwortungskniggeCheckView()
        {
            InitializeComponent();
        }

        #region Overrides

        /// <summary>
        /// Raises the <see cref="E:System.Windows.Forms.Control.Load" /> event.
        /// </summary>
        /// <param name="e">An <see cref="T:System.EventArgs" /> that contains the event data.</param>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Setup runs only when the grid has been created; otherwise the grid stays unbound and
            // without menus.
            if (grdCheck.Created)
            {
                // Gives the grid the controller's work item before its command bar host is used
                // below.
                grdCheck.OwnerWorkItem = Controller.WorkItem;

                #region BodyContextMenu

		        // The same key is later assigned to BodyContextMenuKey, so the grid shows this
		        // template as its body context menu.
		        const string name = "bodyContextMenu";
                ICommandBarControlTemplate template = grdCheck.CommandBarHost.AddNewControlTemplate(name, name, CommandBarControlTemplateStyle.ToolMenu);
                // The template keys are the action source names, the same keys used further down
                // and in the key handler to fetch the edit and delete actions.
                ICommandBarControlTemplate editRow =
                    grdCheck.CommandBarHost.AddNewControlTemplate("PeldeRel.Configuration.Presentation.VerschlagwortungskniggeCheckEditRowAction", "Bearbeiten", CommandBarControlTemplateStyle.VisualStudioMenu);
                ICommandBarControlTemplate deleteRow =
                    grdCheck.CommandBarHost.AddNewControlTemplate("PeldeRel.Configuration.Presentation.VerschlagwortungskniggeCheckDeleteAction", "Löschen", CommandBarControlTemplateStyle.VisualStudioMenu);
                template.AddControlTemplate(editRow);
                template.AddControlTemplate(deleteRow);
                grdCheck.BodyContextMenuKey = name;


                #endregion

                #region HeaderContextMenu
                // Removes the hide-column and grid-settings entries from the grid's header menu;
                // First throws InvalidOperationException if either entry is absent.
                ICommandBarControlTemplate headerContextMenu = grdCheck.CommandBarHost.GetControlTemplate("Torderel.Framework.Windows.Controls.GridHeaderContextMenu");
                headerContextMenu.RemoveControlTemplate(headerContextMenu.ControlTemplates.Where(x => x.Name == "Torderel.Framework.Windows.Controls.HideColumn").First());
                headerContextMenu.RemoveControlTemplate(headerContextMenu.ControlTemplates.Where(x => x.Name == "Torderel.Framework.Windows.Controls.GridSettings").First());
                #endregion

                // Binding the controller's own list instance lets later refills appear without
                // rebinding.
                grdCheck.DataSource = Controller.BeschreibungData;

                // The singular is used only for exactly one entry: 1 gives "1 Datensatz", 0 gives
                // "0 Datensätze", 3 gives "3 Datensätze".
                if (Controller.BeschreibungData.Count == 1)
                {
                    lblRows.Text = Controller.BeschreibungData.Count + " Datensatz";
                }
                else
                {
                    lblRows.Text = Controller.BeschreibungData.Count + " Datensätze";
                }

                GridPresentation.FormatGrid(grdCheck, typeof(IBetreffCheck));
                grdCheck.AutoColumnFormatting = true;

                // If no edit action source is registered, the double-click binding is skipped;
                // ActionSourceHost itself must be non-null here.
                IActionSource action = Controller.ActionSourceHost.GetActionSource("PeldeRel.Configuration.Presentation.VerschlagwortungskniggeCheckEditRowAction");
                action?.AddNewActionTargetBinding(grdCheck, "DoubleClickSelectedRow");

                // Runs after the data source is set, because it walks the bound rows.
                RunErrorProvider();
            }
        }

        #endregion

        #region EventHandler

        private void ControllerPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only the notification raised after a refill is handled; the state-key notification
            // from the list setter is ignored.
            if (e.PropertyName == "KniggeDataChanged")
            {
                if (Controller.BeschreibungData.Count == 1)
                {
                    lblRows.Text = Controller.BeschreibungData.Count + " Datensatz";
                }
                else
                {
                    lblRows.Text = Controller.BeschreibungData.Count + " Datensätze";
                }
                RunErrorProvider();
            }
        }

        /// <summary>
        /// Markiert Felder bei Fehlern
        /// </summary>
        private void RunErrorProvider()
        {
            // Each error code in Fehler maps to one cell: "1" to cell 1, "2" to cell 3 and "3" to
            // cell 5. Contains is a substring test, so a Fehler of "13" marks cells 1 and 5.
            foreach (var row in grdCheck.GetRows(0))
            {
                // Rows whose bound object is not an IBetreff are skipped.
                if (!(row.BindedObject is IBetreff obj)) continue;

                if (obj.Fehler.Contains("1"))
                {
                    row.GridCells[1].ForeColor = Color.Red;                    
                }

                if (obj.Fehler.Contains("2"))
                {
                    row.GridCells[3].ForeColor = Color.Red;                    
                }

                if (obj.Fehler.Contains("3"))
                {
                    row.GridCells[5].ForeColor = Color.Red;                    
                }
            }

        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the <see cref="IGridPresentation"/>
        /// </summary>
        /// <value>The grid presentation.</value>
        public IGridPresentation GridPresentation => gridPresentation
                                                     ?? (gridPresentation =
                                                         Controller.WorkItem.Services.Get<IGridPresentation>());


        /// <summary>
        /// Controller.
        /// </summary>
        /// <remarks>
        /// Controller.
        /// </remarks>
        [CreateNew]
        public VerschlagwortungskniggeCheckController Controller
        {
            get => controller;
            set
            {
                controller = value;
                // Each assigned controller gets the view's handler, which keeps the row count and
                // red marking in step with refills.
                controller.PropertyChanged += ControllerPropertyChanged;
            }
        }
        #endregion

        #region ISmartPartInfoProvider-Member

        public ISmartPartInfo GetSmartPartInfo(Type smartPartInfoType)
        {
            // Delegates to the designer-built provider, which holds the dialog's window settings
            // such as modality, the "Daten prüfen" title and Schließen as cancel button.
            return infoProvider.GetSmartPartInfo(smartPartInfoType);
        }

        #endregion ISmartPartInfoProvider-Member

        #region Event

        public event EventHandler RefreshSmartPartInfo;

        #endregion Event

        private void grdCheck_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The selected rows go into work-item state under the key the controller's
            // SelectedRowChanged listens on, so the controller's SelectedRow follows the grid.
            Controller.WorkItem.State["PeldeRel.Configuration.Verschlagwortungsknigge.BeschreibungSelectedRow"] = e.Selection.Rows;
        }

        private void GrdCheckKeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // Every key except Delete is ignored.
            if (e.KeyCode !=  System.Windows.Forms.Keys.Delete)
            {
                return;
            }
            // Runs the same delete action as the context menu entry.
            Controller.ActionSourceHost.GetActionSource("PeldeRel.Configuration.Presentation.VerschlagwortungskniggeCheckDeleteAction").Execute();
        }

        /// <summary>
        /// Löst das <see cref="E:RefreshSmartPartInfo"/> Ereignis aus.
        /// </summary>
        protected virtual void OnRefreshSmartPartInfo()
        {
            // The event is raised only when a handler is attached.
            if (RefreshSmartPartInfo != null)
            {
                RefreshSmartPartInfo(this, EventArgs.Empty);
            }
        }
    }
}
