/*
 * Shapes an office-integration profile for the archive list grid, where only the Active flag and
 * the name are shown. Every profile member is redeclared with new, so the grid reads ListInfo and
 * Localization hints from this type. Each redeclared property has its own storage, so a value set
 * through the OiProfileBase member of the same name is not what it returns; callers fill these
 * properties directly.
 */
using System.Collections.Generic;
using System.Drawing;
using Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration;
using Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration.OiProfileTypes;

namespace PeldeRel.Configuration.Interface.Business
{
    public class OiProfileArchiveListPresentation : OiProfileBase
    {
        /// <summary>
        /// The first application goes only to the base constructor, and the third becomes this
        /// type's read-only Application. Mappings and that application are get-only, so both are
        /// fixed after construction.
        /// </summary>
        public OiProfileArchiveListPresentation(OiApplication application,
            IReadOnlyCollection<FieldMapping> mappings, OiApplication application1) : base(application)
        {
            this.Mappings = mappings;
            this.Application = application1;
        }
        /// <summary>
        /// Visible here but hidden in the base list presentation, so only the archive grid gets an
        /// active column.
        /// </summary>
        [ListInfo(Visible = true)]
        [Localization("PeldeRel.Configuration.Resources.Default", ResourceEntry = "Oi_Profile_Active")]
        public bool Active { get; set; }

        [ListInfo(Visible = true)]
        [Localization("PeldeRel.Configuration.Resources.Default", ResourceEntry = "Oi_Profile_Name")]
        public new string Name { get; set; }

        [ListInfo(Visible = false)]
        public new OiProfileStatus Status { get; set; }

        [ListInfo(Visible = false)]
        public new string SysClient { get; set; }

        [ListInfo(Visible = false)]
        public new string UserList { get; set; }

        [ListInfo(Visible = false)]
        public new string Ddc { get; set; }

        [ListInfo(Visible = false)]
        public new string Mask { get; set; }

        [ListInfo(Visible = false)]
        public new string SectionKey { get; set; }

        [ListInfo(Visible = false)]
        public new bool AskForFilename { get; set; }

        [ListInfo(Visible = false)]
        public new IReadOnlyCollection<FieldMapping> Mappings { get; }

        [ListInfo(Visible = false)]
        public new OiApplication Application { get; }

        [ListInfo(Visible = false)]
        public new string GroupList { get; set; }

        [ListInfo(Visible = false)]
        public new Image Image { get; set; }
    }
}
