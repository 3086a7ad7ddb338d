/*
 * Stand-in for the host framework's argument-null exception with a resource text
 * (Torderel.Framework.ResourceFramework.ArgumentNullException).
 */
namespace Torderel.Framework.ResourceFramework
{
    public class ArgumentNullException : System.ArgumentNullException
    {
        public ArgumentNullException(string paramName) : base(paramName)
        {
        }
    }
}
