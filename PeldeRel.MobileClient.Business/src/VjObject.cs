/*
 * Declares a class with only an empty parameterless constructor and no other members.
 */
namespace PeldeRel.MobileClient.Business
{
    public class VjObject
    {
        public VjObject()
        {

        }
    }
}
