/*
 * Checks that a duration (xs:duration text) lies in the range allowed for a task property.
 */
namespace Torderel.TaskCreator.Interfaces
{
    public interface ITaskTimeIntervalForPropertyService
    {
        bool CheckTaskRandomDelayIsInInterval(string propertyTime);

        bool CheckTaskRepetitionDurationIsInInterval(string propertyTime);

        bool CheckTaskRepetitionIntervalIsInInterval(string propertyTime);

        bool CheckTaskRestartIntervalIsInInterval(string propertyTime);

        bool CheckDeleteExpiredTaskAfterIsInInterval(string propertyTime);
    }
}
