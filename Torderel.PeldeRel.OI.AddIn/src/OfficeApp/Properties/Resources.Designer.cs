/*
 * Access to the add-in's resources (Resources.resx): the ribbon XML of Word and Excel, of
 * PowerPoint and of Outlook's mail, appointment, contact, task and explorer windows, and the
 * bitmaps of the ribbon's buttons.
 */
namespace Torderel.PeldeRel.OI.AddIn.OfficeApp.Properties
{
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Resources()
        {
        }

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (ReferenceEquals(resourceMan, null))
                    resourceMan = new global::System.Resources.ResourceManager("Torderel.PeldeRel.OI.AddIn.OfficeApp.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        internal static string UI_WW_EX
        {
            get { return ResourceManager.GetString("UI_WW_EX", resourceCulture); }
        }

        internal static string UI_PP
        {
            get { return ResourceManager.GetString("UI_PP", resourceCulture); }
        }

        internal static string UI_MailCompose
        {
            get { return ResourceManager.GetString("UI_MailCompose", resourceCulture); }
        }

        internal static string UI_MailRead
        {
            get { return ResourceManager.GetString("UI_MailRead", resourceCulture); }
        }

        internal static string UI_Appointment
        {
            get { return ResourceManager.GetString("UI_Appointment", resourceCulture); }
        }

        internal static string UI_Contact
        {
            get { return ResourceManager.GetString("UI_Contact", resourceCulture); }
        }

        internal static string UI_Task
        {
            get { return ResourceManager.GetString("UI_Task", resourceCulture); }
        }

        internal static string UI_OutlookExplorer
        {
            get { return ResourceManager.GetString("UI_OutlookExplorer", resourceCulture); }
        }

        internal static global::System.Drawing.Bitmap query
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("query", resourceCulture); }
        }

        internal static global::System.Drawing.Bitmap archive
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("archive", resourceCulture); }
        }

        internal static global::System.Drawing.Bitmap archivenew
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("archivenew", resourceCulture); }
        }

        internal static global::System.Drawing.Bitmap archiveadd
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("archiveadd", resourceCulture); }
        }

        internal static global::System.Drawing.Bitmap config
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("config", resourceCulture); }
        }

        internal static global::System.Drawing.Bitmap insert
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("insert", resourceCulture); }
        }

        internal static global::System.Drawing.Bitmap sendmode
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("sendmode", resourceCulture); }
        }
    }
}
