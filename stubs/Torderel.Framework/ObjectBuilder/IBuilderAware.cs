/*
 * Stand-in for an object the host's object builder tells of its life (Torderel.Framework
 * .ObjectBuilder.IBuilderAware): after it is built into a work item, under its id, and when it is
 * taken down.
 */
namespace Torderel.Framework.ObjectBuilder
{
    public interface IBuilderAware
    {
        void OnBuiltUp(string id);

        void OnTearingDown();
    }
}
