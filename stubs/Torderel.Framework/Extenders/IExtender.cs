/*
 * Stand-in for the host framework's extender (Torderel.Framework.Extenders.IExtender): a part that
 * extends another object where it can (CanExtend) while it is active.
 */
namespace Torderel.Framework.Extenders
{
    public interface IExtender
    {
        bool IsActive { get; set; }

        bool CanExtend(object extendee, IExtenderContext extenderContext);
    }
}
