/*
 * Stand-in for an object known by a key (Torderel.Framework.Collections.IKeyedObject).
 */
namespace Torderel.Framework.Collections
{
    public interface IKeyedObject
    {
        string Key { get; }
    }
}
