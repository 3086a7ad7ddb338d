/*
 * Keeps a mask's order fields (order number, name, temporary order number and responsibility) in
 * step with the order stored for the number, as the client and case-file semantics do for theirs.
 * ExecuteSemanticForMask first formats the number (e.g. "06-5" gives "2006 - 000005") and mirrors
 * it between Order.Id and the temporary OrderId, depending on which field changed. It then reads
 * the order through the persistence service and either fills responsibility and name, the client
 * of the order and its company, branch and subject group, or clears the other order fields when
 * the edited name does not match the record. DeleteOrderInfo is the shared reset for empty input.
 */
using System;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
using Torderel.PeldeRel.Shared.Interfaces.Recorder;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Torderel.PeldeRel.Shared.Interfaces.Services;
using Torderel.PeldeRel.Shared.Saperion.Presentation.GlobalConstants;

namespace Torderel.PeldeRel.Shared.Saperion.Presentation
{
    /// <summary>
    /// Registered as an IMaskSemanticBase under the argument "Order_MaskSemantic".
    /// </summary>
    [DmsService(typeof(IMaskSemanticBase), Argument = "Order_MaskSemantic")]
    public class MaskSemanticOrder : MaskBaseService, IMaskSemanticBase
    {
        /// <summary>
        /// Only ever set by DmsServiceProvider.GetService, which gets it by reference from the
        /// property below.
        /// </summary>
        private IOrderPersistenceService _orderPersistenceService;

        private IOrderPersistenceService OrderPersistenceService => DmsServiceProvider.GetService(ref _orderPersistenceService);

        /// <summary>
        /// A null mask makes no change. The bool that ExecuteSemanticForMask returns is dropped
        /// here.
        /// </summary>
        public void Execute(string sourceField, IMask nativeMask)
        {
            if (nativeMask != null)
            {
                ExecuteSemanticForMask(sourceField, nativeMask);
            }
        }

        /// <summary>
        /// Returns true in two cases: when sourceField is empty and the order fields have been
        /// cleared, or when an order was found and every field write of the fill succeeded. It
        /// returns false for an empty field value, a name that does not match the record, an order
        /// that is not found, or a source field that is none of the three order fields.
        /// </summary>
        private bool ExecuteSemanticForMask(string sourceField, IMask nativeMask)
        {
            bool result = false;
            // This stays empty unless one of the three source-field branches below sets it.
            string orderNumber = string.Empty;

            // The using block disposes the scope on every return, including the early ones.
            using (IRecorderScope scope = DmsRecorder.RecordScope(Reasons.MaskSemantic, OpCodes.MaskSemanticsModule.ExecuteSemanticForMaskByOrder, "{0} | {1}",
                "Entering Execution of Masksemantic for Order - control: ", string.IsNullOrEmpty(sourceField) ? "<null or empty>" : sourceField))
            {
                // An empty sourceField names no particular field, so all four order fields are
                // cleared and the call counts as a success.
                if (string.IsNullOrEmpty(sourceField))
                {
                    DeleteOrderInfo(nativeMask);
                    return true;
                }

                // When the name was edited, the number comes from the temporary OrderId and is
                // copied into Order.Id. The name itself is checked against the stored order
                // further down.
                if (sourceField == MaskConstants.FieldNames.Order.Name)
                {
                    var name = GetSafeFieldValue(MaskConstants.FieldNames.Order.Name, nativeMask);
                    scope.RecordInformation("sourceField {0} | has value {1}", sourceField, name);
                    if (string.IsNullOrEmpty(name))
                    {
                        DeleteOrderInfo(nativeMask);
                        return false;
                    }

                    orderNumber = GetSafeFieldValue(MaskConstants.TemporaryFieldNames.OrderId, nativeMask);
                    SetFieldByName(MaskConstants.FieldNames.Order.Id, nativeMask, orderNumber);
                }

                if (sourceField == MaskConstants.FieldNames.Order.Id)
                {
                    orderNumber = GetSafeFieldValue(MaskConstants.FieldNames.Order.Id, nativeMask);
                    scope.RecordInformation("sourceField {0} | has value {1}", sourceField, orderNumber);
                    if (string.IsNullOrEmpty(orderNumber))
                    {
                        DeleteOrderInfo(nativeMask);
                        return false;
                    }

                    var formattedOrderNumber = string.Format(new UtilityHelper.InputFormatter(), "{0:OrderNumber}", orderNumber);
                    // The formatted number is written back into Order.Id only when formatting
                    // changed it, and is then mirrored into the temporary OrderId in either case.
                    if (!string.Equals(orderNumber, formattedOrderNumber))
                    {
                        orderNumber = formattedOrderNumber;
                        SetFieldByName(MaskConstants.FieldNames.Order.Id, nativeMask, orderNumber);
                    }

                    SetFieldByName(MaskConstants.TemporaryFieldNames.OrderId, nativeMask, orderNumber);
                }

                // A number arriving in the temporary OrderId is copied to Order.Id as it is,
                // without the formatting that the Id branch applies.
                if (sourceField == MaskConstants.TemporaryFieldNames.OrderId)
                {
                    orderNumber = GetSafeFieldValue(MaskConstants.TemporaryFieldNames.OrderId, nativeMask);
                    scope.RecordInformation("sourceField {0} | has value {1}", sourceField, orderNumber);
                    if (string.IsNullOrEmpty(orderNumber))
                    {
                        DeleteOrderInfo(nativeMask);
                        return false;
                    }

                    SetFieldByName(MaskConstants.FieldNames.Order.Id, nativeMask, orderNumber);
                }

                // Reached with an empty number only when sourceField matched none of the branches
                // above. The method then returns false without reading any order.
                if (string.IsNullOrEmpty(orderNumber))
                {
                    return result;
                }

                DmsRecorder.Record(Reasons.MaskSemantic, OpCodes.MaskSemanticsModule.GetOrderById, "Reading order for order number {0}", orderNumber);
                // When no order matches, no field is touched and result stays false, so the mask
                // keeps what was typed.
                var order = OrderPersistenceService.GetOrderByYearNumber(orderNumber);
                if (order != null)
                {
                    scope.RecordInformation("Order found, executing semantic");

                    // Only an edited name is checked against the record. On a mismatch the number
                    // and responsibility fields are cleared, but Name keeps the typed text, unlike
                    // DeleteOrderInfo, which also clears Name.
                    if (sourceField == MaskConstants.FieldNames.Order.Name && !string.Equals(order.Name, GetSafeFieldValue(MaskConstants.FieldNames.Order.Name, nativeMask)))
                    {
                        scope.RecordInformation("Data from Database (Ordername) does not correspond to maskinformation - clearing order");

                        SetFieldByName(MaskConstants.FieldNames.Order.Id, nativeMask, string.Empty);
                        SetFieldByName(MaskConstants.TemporaryFieldNames.OrderId, nativeMask, string.Empty);
                        SetFieldByName(MaskConstants.TemporaryFieldNames.OrderResponsibility, nativeMask, string.Empty);

                        return false;
                    }

                    scope.RecordInformation("Setting various order information");

                    // The first write sets result, and each later one is combined with &=. Because
                    // &= evaluates both sides, every write still runs after a failure, and result
                    // ends true only if all of them succeeded.
                    result = SetFieldByName(MaskConstants.TemporaryFieldNames.OrderResponsibility, nativeMask, order.ResponsibleEmployee);
                    result &= SetFieldByName(MaskConstants.FieldNames.Order.Name, nativeMask, order.Name);

                    // Client and company are written only when they carry a usable identifier: a
                    // non-empty string, or a company number above 0. Branch and subject group are
                    // written whenever the object exists, even with identifier 0. Fields whose
                    // source is absent keep their earlier value.
                    if (order.Client != null && !string.IsNullOrEmpty(order.Client.Identifier))
                    {
                        result &= SetFieldByName(MaskConstants.FieldNames.Client.Id, nativeMask, order.Client.Identifier);
                    }

                    if (order.Company != null && order.Company.Identifier > 0)
                    {
                        // The number is written as its decimal text, for example 12 gives "12".
                        result &= SetFieldByName(MaskConstants.FieldNames.Company.Id, nativeMask, Convert.ToString(order.Company.Identifier));
                    }

                    if (order.Branch != null)
                    {
                        result &= SetFieldByName(MaskConstants.FieldNames.Branch.Id, nativeMask, Convert.ToString(order.Branch.Identifier));
                    }

                    if (order.SubjectGroup != null)
                    {
                        result &= SetFieldByName(MaskConstants.FieldNames.SubjectGroup.Id, nativeMask, Convert.ToString(order.SubjectGroup.Identifier));
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Clears only the four order fields. Client, company, branch and subject group filled from
        /// an earlier order stay as they are.
        /// </summary>
        private void DeleteOrderInfo(IMask nativeMask)
        {
            DmsRecorder.Record(Reasons.MaskSemantic, OpCodes.MaskSemanticsModule.DeleteOrderInfo, "Deleting Order Information");

            SetFieldByName(MaskConstants.TemporaryFieldNames.OrderResponsibility, nativeMask, string.Empty);
            SetFieldByName(MaskConstants.FieldNames.Order.Id, nativeMask, string.Empty);
            SetFieldByName(MaskConstants.FieldNames.Order.Name, nativeMask, string.Empty);
            SetFieldByName(MaskConstants.TemporaryFieldNames.OrderId, nativeMask, string.Empty);
        }
    }
}
