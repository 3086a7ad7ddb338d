/*
 * Windows Forms dialog for one area. On load it wires the OK and Cancel buttons to action sources
 * found through the controller, binds ID, name and access list to the controller's area, and picks
 * a create or edit title. The controller is injected through the CreateNew property and must
 * already hold the area when the view loads, because nothing is bound later. Help opens a help
 * file only when that file exists under the program directory.
 */
using System;
using System.IO;
using System.Windows.Forms;

using Torderel.Framework.PresentationModel;
using Torderel.Framework.PresentationModel.Help;
using Torderel.Framework.Messages;
using PeldeRel.Configuration.Interface.Services;
using Torderel.Framework.PresentationModel.SmartParts;
using Torderel.Framework.ObjectBuilder;
using Torderel.Framework.ActionModel;

namespace PeldeRel.Configuration.Presentation.Allgemein
{
    [SmartPart("PeldeRel.Configuration.Presentation.AblagestrukturNewEditBereichView")]
    public partial class AblagestrukturNewEditBereichView : UserControl, ISmartPartInfoProvider
    {
        public event EventHandler RefreshSmartPartInfo;

        public AblagestrukturNewEditBereichView()
        {
            InitializeComponent();
        }

        [CreateNew]
        public AblagestrukturNewEditBereichController Controller
        {
            get;
            set;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            txtBereichsBezDdma.SetProperty("BackColor", System.Drawing.Color.FromArgb(251, 250, 208));

            // An action source that is not found leaves its button without a handler, and no error
            // is shown.
            IActionSource bereichSpeichernAction = Controller.ActionSourceHost.GetActionSource("PeldeRel.Configuration.Presentation.AblagestrukturNewEditBereichSaveChangesAction");
            if (bereichSpeichernAction != null)
                bereichSpeichernAction.AddNewActionTargetBinding(btnSpeichern, "Click");

            IActionSource bereichCloseAction = Controller.ActionSourceHost.GetActionSource("PeldeRel.Configuration.Presentation.AblagestrukturNewEditBereichCloseAction");
            if (bereichCloseAction != null)
                bereichCloseAction.AddNewActionTargetBinding(btnAbbrechen, "Click");

            // The list is assigned before the bindings are added, so the SelectedValue binding has
            // entries to match.
            if (Controller.Zugriffsliste != null)
                cmbZugriffsliste.DataSource = Controller.Zugriffsliste;

            if (Controller.Bereich != null)
            {
                bindingSourceBereich.DataSource = Controller.Bereich;

                SetDataBindings();
                // Relies on SetDataBindings having just filled the name box: an empty name gives
                // the title "Bereich anlegen", any other name gives "Bereich bearbeiten".
                if (string.IsNullOrEmpty(txtBereichsBezDdma.Text))
                    windowSmartPartInfo.Title = "Bereich anlegen";
                else
                    windowSmartPartInfo.Title = "Bereich bearbeiten";

                // Raised so the hosting window can fetch the changed title through
                // GetSmartPartInfo.
                FireRefreshSmartPartInfo();

                txtBereichsBezDdma.Focus();
            }
        }

        /// <summary>
        /// OnPropertyChanged writes each edit back to the area as it is typed, not when the control
        /// loses focus. This is called once per load, because a second call would add a second
        /// binding for the same property, which Windows Forms rejects.
        /// </summary>
        private void SetDataBindings()
        {
            txtBereichsId.DataBindings.Add(new Binding("Text", bindingSourceBereich, "ID", true, DataSourceUpdateMode.OnPropertyChanged));
            txtBereichsBezDdma.DataBindings.Add(new Binding("Text", bindingSourceBereich, "NameDms", true, DataSourceUpdateMode.OnPropertyChanged));

            cmbZugriffsliste.DataBindings.Add(new Binding("SelectedValue", bindingSourceBereich, "Zugriffsliste", true, DataSourceUpdateMode.OnPropertyChanged));
        }

        #region ISmartPartInfoProvider-Member

        public ISmartPartInfo GetSmartPartInfo(Type smartPartInfoType)
        {
            // Delegates to the designer's provider, which holds the dialog's window settings and
            // title.
            return infoProvider.GetSmartPartInfo(smartPartInfoType);
        }

        private void FireRefreshSmartPartInfo()
        {
            if (RefreshSmartPartInfo != null)
                RefreshSmartPartInfo(this, EventArgs.Empty);
        }

        #endregion


        #region Controlevents

        private void HelpButtonClick(object sender, EventArgs e)
        {
            var install = Controller.WorkItem.Services.Get<ISystemManager>().PeldeRelProgramDir;
            // The help file path is built by plain concatenation onto the program directory. A
            // missing help manager or help link ends the click silently, while a missing file
            // shows message DMS90030.
            if (File.Exists(install + "\\KonfigTool\\DMSKONFIG.chm"))
            { 
                IHelpManager helpManager = Controller.WorkItem.Services.Get<IHelpManager>();
                if (helpManager != null)
                {
                    IHelpLink helpLink = helpManager.GetHelpLink("HelpLink.PeldeRel.Configuration.AblagestrukturNewEditBereichView");
                    if (helpLink != null)
                    {
                        HelpObjectInfo helpObjectInfo = new HelpObjectInfo(Controller.WorkItem);
                        helpManager.HelpProvider.ExecuteHelpLink(helpObjectInfo, helpLink);
                    }
                }
            }
            else
                Controller.WorkItem.Services.Get<IMessageManager>().Show("DMS90030");
        }

        #endregion
    }
}
