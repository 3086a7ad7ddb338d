/*
 * The name of an Office application as messages show it to the user.
 */
namespace Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration.Extensions
{
    public static class OiApplicationExtensions
    {
        public static string GetApplicationName(this OiApplication application)
        {
            // Word and Winword have the same value as MicrosoftWinWord, and PowerPoint as
            // MicrosoftPowerPoint, so these cases cover those names too.
            switch (application)
            {
                case OiApplication.MicrosoftWinWord:
                    return "Microsoft Word";
                case OiApplication.Excel:
                    return "Microsoft Excel";
                case OiApplication.MicrosoftPowerPoint:
                    return "Microsoft PowerPoint";
                case OiApplication.Outlook:
                    return "Microsoft Outlook";
                // Other members fall back to their enum name, so InternetExplorer gives
                // "InternetExplorer", and an undefined number such as 9 gives "9".
                default:
                    return application.ToString();
            }
        }
    }
}
