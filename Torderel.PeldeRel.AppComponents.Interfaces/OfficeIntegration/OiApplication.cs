/*
 * The applications the office integration works in. The add-in runs in Word, Excel, PowerPoint and
 * Outlook; the configuration also names profiles for other applications. Several names stand for
 * one application: the adapters, the use cases and the configuration each use their own.
 */
namespace Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration
{
    public enum OiApplication
    {
        Undefined = 0,
        None = Undefined,
        ApplicationUnknown = Undefined,
        MicrosoftWinWord = 1,
        Winword = MicrosoftWinWord,
        Word = MicrosoftWinWord,
        Excel = 2,
        MicrosoftPowerPoint = 3,
        PowerPoint = MicrosoftPowerPoint,
        Outlook = 4,
        MicrosoftOffice = 5,
        InternetExplorer = 6,
        GeneralApplication = 7
    }
}
