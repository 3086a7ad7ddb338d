/*
 * The editing-info requests of the multi-index dialog for a field edited by browsing a value list:
 * the initial editing info (the same as the field handler gives for the field), and the editing info
 * reset to none (no list, no hierarchy), which clears the dialog's list for the field.
 */
using System;
using Torderel.PeldeRel.AppComponents.Interfaces.DomainModel;

namespace Torderel.PeldeRel.AppComponents.PrivateInterface.Business.Microparts
{
    public static class DmsMultiIndexFieldHandlerManagerExtensions
    {
        public static MultiIndexFieldEditingInfo RequestInitialEditingDataByBrowsing(this IDmsMultiIndexFieldHandlerManager manager, MultiIndexField field)
        {
            return manager.RequestInitialEditingData(field);
        }

        public static MultiIndexFieldEditingInfo RequestResetInitialEditingData(this IDmsMultiIndexFieldHandlerManager manager, MultiIndexField field)
        {
            if (field == null)
                throw new ArgumentNullException(nameof(field));
            return new MultiIndexFieldEditingInfo(field);
        }
    }
}
