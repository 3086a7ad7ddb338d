/*
 * A contract with one method that takes a string id; implementations decide what it does.
 */
namespace PeldeRel.Configuration.Interface
{
    public interface IContentManager
    {
        void DoSomething(string id);
    }
}
