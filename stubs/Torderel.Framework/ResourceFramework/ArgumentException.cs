/*
 * Stand-in for the host framework's argument exception with a resource text
 * (Torderel.Framework.ResourceFramework.ArgumentException).
 */
namespace Torderel.Framework.ResourceFramework
{
    public class ArgumentException : System.ArgumentException
    {
        public ArgumentException(string message) : base(message)
        {
        }
    }
}
