/*
 * A fixed point in time of a notification: the time (HH:mm) and the weekdays it is on.
 */
namespace PeldeRel.Notification.Interface
{
    /// <summary>
    /// Row type of a grid: each property's ListInfo makes it a visible column with a share of the
    /// width, and its Localization attribute names the resource entry of its caption in the
    /// notification presentation's resources, giving one time column and seven weekday columns.
    /// </summary>
    public interface IPointOfTime
    {
        /// <summary>
        /// Time takes 37 percent and the seven weekdays 9 percent each, and 37 + 7 × 9 = 100, so
        /// the columns fill the grid exactly; changing one width means changing another to keep
        /// that total.
        /// </summary>
        [ListInfo(Visible = true, WidthPercent = 37)]
        [Localization("PeldeRel.Notification.Presentation.Properties.Resources", ResourceEntry = "PointOfTime.Time")]
        string Time { get; set; }

        /// <summary>
        /// The weekday columns run from Monday to Sunday. The ResourceEntry keys are plain strings
        /// in the form PointOfTime.&lt;day&gt;, so renaming a property leaves its caption key
        /// unchanged.
        /// </summary>
        [ListInfo(Visible = true, WidthPercent = 9)]
        [Localization("PeldeRel.Notification.Presentation.Properties.Resources", ResourceEntry = "PointOfTime.Monday")]
        bool Monday { get; set; }

        [ListInfo(Visible = true, WidthPercent = 9)]
        [Localization("PeldeRel.Notification.Presentation.Properties.Resources", ResourceEntry = "PointOfTime.Tuesday")]
        bool Tuesday { get; set; }

        [ListInfo(Visible = true, WidthPercent = 9)]
        [Localization("PeldeRel.Notification.Presentation.Properties.Resources", ResourceEntry = "PointOfTime.Wednesday")]
        bool Wednesday { get; set; }

        [ListInfo(Visible = true, WidthPercent = 9)]
        [Localization("PeldeRel.Notification.Presentation.Properties.Resources", ResourceEntry = "PointOfTime.Thursday")]
        bool Thursday { get; set; }

        [ListInfo(Visible = true, WidthPercent = 9)]
        [Localization("PeldeRel.Notification.Presentation.Properties.Resources", ResourceEntry = "PointOfTime.Friday")]
        bool Friday { get; set; }

        [ListInfo(Visible = true, WidthPercent = 9)]
        [Localization("PeldeRel.Notification.Presentation.Properties.Resources", ResourceEntry = "PointOfTime.Saturday")]
        bool Saturday { get; set; }

        [ListInfo(Visible = true, WidthPercent = 9)]
        [Localization("PeldeRel.Notification.Presentation.Properties.Resources", ResourceEntry = "PointOfTime.Sunday")]
        bool Sunday { get; set; }
    }
}
