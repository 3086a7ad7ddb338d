/*
 * A profile of notification settings: its caption and its type ("User.File"
 * for the user's own, "Office.File" for the office's).
 */
namespace PeldeRel.Notification.Interface
{
    public interface ISettingsProfile
    {
        [ListDropDownInfo(Visible = true, WidthPercent = 100)]
        string Caption { get; set; }

        string Type { get; set; }
    }
}
