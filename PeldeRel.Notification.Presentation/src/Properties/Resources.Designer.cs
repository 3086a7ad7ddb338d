/*
 * The access to the presentation's resources: the texts of Properties/Resources.resx and the icon
 * PI_Dokumentenmanagement_System.ico, embedded beside them.
 */
namespace PeldeRel.Notification.Presentation.Properties
{
    using System.Drawing;
    using System.Globalization;
    using System.Resources;

    internal class Resources
    {
        private static ResourceManager resourceMan;

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new ResourceManager("PeldeRel.Notification.Presentation.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static CultureInfo Culture { get; set; }

        internal static Icon PI_Dokumentenmanagement_System_ImageIcon
        {
            get
            {
                using (var stream = typeof(Resources).Assembly.GetManifestResourceStream("PeldeRel.Notification.Presentation.Properties.PI_Dokumentenmanagement_System.ico"))
                {
                    return new Icon(stream);
                }
            }
        }
    }
}
