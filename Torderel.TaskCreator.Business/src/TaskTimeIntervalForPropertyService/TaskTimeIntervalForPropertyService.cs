/*
 * Decides whether a duration string in xs:duration form, such as "PT5M", lies inside a fixed
 * inclusive range for one of five task properties. Each Check method parses the input and its two
 * limit constants with XmlConvert.ToTimeSpan, then hands the three TimeSpans to
 * CheckTaskPropertyIsInInterval. Malformed input makes XmlConvert throw FormatException, and the
 * trigger service catches that and turns it into its own exceptions.
 */
using System.Xml;
using Torderel.Framework.PlugInModel;
using Torderel.TaskCreator.Interfaces;

namespace Torderel.TaskCreator.Business.TaskTimeIntervalForPropertyService
{
    [Service(typeof(ITaskTimeIntervalForPropertyService))]
    public class TaskTimeIntervalForPropertyService : ITaskTimeIntervalForPropertyService
    {
        /// <summary>
        /// Random delay may range from one second to 31 days, both ends included.
        /// </summary>
        private const string RandomDelayPropertyTimeMinimum = "PT1S";
        private const string RandomDelayPropertyTimeMaximum = "P31D";

        /// <summary>
        /// A repetition duration may range from one minute to 999 years.
        /// </summary>
        private const string RepetitionDurationPropertyTimeMinimum = "PT1M";
        private const string RepetitionDurationPropertyTimeMaximum = "P999Y";

        /// <summary>
        /// A repetition interval may range from one minute to 31 days; the trigger service's error
        /// text quotes these limits.
        /// </summary>
        private const string RepetitionIntervalPropertyTimeMinimum = "PT1M";
        private const string RepetitionIntervalPropertyTimeMaximum = "P31D";

        private const string RestartIntervalPropertyTimeMinimum = "PT1M";
        private const string RestartIntervalPropertyTimeMaximum = "P31D";

        /// <summary>
        /// CheckTaskPropertyIsInInterval skips a zero minimum, so this property has only the upper
        /// limit of 24855 days.
        /// </summary>
        private const string DeleteExpiredTaskAfterPropertyTimeMinimum = "PT0S";
        private const string DeleteExpiredTaskAfterPropertyTimeMaximum = "P24855D";

        public bool CheckTaskRandomDelayIsInInterval(string propertyTime)
        {
            // Parsing happens before any comparison, so bad input throws rather than returning
            // false, and the limit constants are parsed again on every call.
            var converted = XmlConvert.ToTimeSpan(propertyTime);
            var mininum = XmlConvert.ToTimeSpan(RandomDelayPropertyTimeMinimum);
            var maximum = XmlConvert.ToTimeSpan(RandomDelayPropertyTimeMaximum);

            return CheckTaskPropertyIsInInterval(converted, mininum, maximum);
        }

        public bool CheckTaskRepetitionDurationIsInInterval(string propertyTime)
        {
            var converted = XmlConvert.ToTimeSpan(propertyTime);
            var mininum = XmlConvert.ToTimeSpan(RepetitionDurationPropertyTimeMinimum);
            var maximum = XmlConvert.ToTimeSpan(RepetitionDurationPropertyTimeMaximum);

            return CheckTaskPropertyIsInInterval(converted, mininum, maximum);
        }

        public bool CheckTaskRepetitionIntervalIsInInterval(string propertyTime)
        {
            var converted = XmlConvert.ToTimeSpan(propertyTime);

            var mininum = XmlConvert.ToTimeSpan(RepetitionIntervalPropertyTimeMinimum);
            var maximum = XmlConvert.ToTimeSpan(RepetitionIntervalPropertyTimeMaximum);

            return CheckTaskPropertyIsInInterval(converted, mininum, maximum);
        }

        public bool CheckTaskRestartIntervalIsInInterval(string propertyTime)
        {
            var converted = XmlConvert.ToTimeSpan(propertyTime);

            var mininum = XmlConvert.ToTimeSpan(RestartIntervalPropertyTimeMinimum);
            var maximum = XmlConvert.ToTimeSpan(RestartIntervalPropertyTimeMaximum);

            return CheckTaskPropertyIsInInterval(converted, mininum, maximum);
        }

        public bool CheckDeleteExpiredTaskAfterIsInInterval(string propertyTime)
        {
            var converted = XmlConvert.ToTimeSpan(propertyTime);

            var mininum = XmlConvert.ToTimeSpan(DeleteExpiredTaskAfterPropertyTimeMinimum);
            var maximum = XmlConvert.ToTimeSpan(DeleteExpiredTaskAfterPropertyTimeMaximum);

            return CheckTaskPropertyIsInInterval(converted, mininum, maximum);
        }

        /// <summary>
        /// Both bounds are inclusive, and a bound whose TotalMilliseconds is zero or less is not
        /// checked at all. Example with PT1M..P31D: PT30S fails the lower test, PT1M equals the
        /// minimum and passes, P31D passes, and P32D fails the upper test.
        /// </summary>
        public bool CheckTaskPropertyIsInInterval(System.TimeSpan timeSpanPropertyTime, System.TimeSpan propertyTimeMinimum, System.TimeSpan propertyTimeMaximum)
        {
            if (propertyTimeMinimum.TotalMilliseconds > 0 && timeSpanPropertyTime < propertyTimeMinimum)
                return false;

            if (propertyTimeMaximum.TotalMilliseconds > 0 && timeSpanPropertyTime > propertyTimeMaximum)
                return false;

            return true;
        }
    }
}
