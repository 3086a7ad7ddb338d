/*
 * Stand-in for the outcome of a part of the e-invoice recognition (Torderel.ZUGFeRD.Interface
 * .BusinessObjects.ResultType).
 */
namespace Torderel.ZUGFeRD.Interface.BusinessObjects
{
    public enum ResultType
    {
        None,
        Success,
        Warning,
        Error
    }
}
