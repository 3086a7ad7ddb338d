/*
 * Parses JSON text into a JSON object.
 */
namespace Torderel.TaskCreator.Interfaces
{
    public interface IJsonService
    {
        object ParseContentInJObject(string content);
    }
}
