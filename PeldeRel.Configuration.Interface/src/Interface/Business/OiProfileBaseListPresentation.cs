/*
 * Shapes an office-integration profile for a grid that shows only the profile name. It matches the
 * archive list presentation except that Active is hidden too. Every profile member is redeclared
 * with new, so list hints come from this type. Each redeclared property keeps its own value, apart
 * from the OiProfileBase member of the same name.
 */
using System.Collections.Generic;
using System.Drawing;
using Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration;
using Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration.OiProfileTypes;

namespace PeldeRel.Configuration.Interface.Business
{
    public class OiProfileBaseListPresentation : OiProfileBase
    {
        /// <summary>
        /// Passes the first application to the base constructor, while the third becomes this
        /// type's Application. Mappings and that application are get-only and cannot change after
        /// construction.
        /// </summary>
        public OiProfileBaseListPresentation(OiApplication application, IReadOnlyCollection<FieldMapping> mappings, OiApplication application1) : base(application)
        {
            this.Mappings = mappings;
            this.Application = application1;
        }

        [ListInfo(Visible = false)]
        [Localization("PeldeRel.Configuration.Resources.Default", ResourceEntry = "Oi_Profile_Active")]
        public bool Active { get; set; }

        /// <summary>
        /// The only member with Visible = true, so a grid built from these hints shows the name
        /// alone.
        /// </summary>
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
