/*
 * Stand-in for the host framework's manager of data elements (Torderel.Framework.Dataelements
 * .IDataelementManager), which a presentation hands to its views; the parts call none of its members.
 */
namespace Torderel.Framework.Dataelements
{
    public interface IDataelementManager
    {
    }
}
