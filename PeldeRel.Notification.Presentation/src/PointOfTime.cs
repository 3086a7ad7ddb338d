namespace PeldeRel.Notification.Presentation
{
    using PeldeRel.Notification.Interface;

    /// <summary>
    /// Class PointOfTime
    /// </summary>
    public class PointOfTime : IPointOfTime
    {
        /// <summary>
        /// Gets or sets time of point
        /// </summary>
        public string Time { get; set; }

        /// <summary>
        /// Gets or sets monday
        /// </summary>
        public bool Monday { get; set; }

        /// <summary>
        /// Gets or sets tuesday
        /// </summary>
        public bool Tuesday { get; set; }

        /// <summary>
        /// Gets or sets wednesday
        /// </summary>
        public bool Wednesday { get; set; }

        /// <summary>
        /// Gets or sets thursday
        /// </summary>
        public bool Thursday { get; set; }

        /// <summary>
        /// Gets or sets friday
        /// </summary>
        public bool Friday { get; set; }

        /// <summary>
        /// Gets or sets saturday
        /// </summary>
        public bool Saturday { get; set; }

        /// <summary>
        /// Gets or sets sunday
        /// </summary>
        public bool Sunday { get; set; }
    }
}
