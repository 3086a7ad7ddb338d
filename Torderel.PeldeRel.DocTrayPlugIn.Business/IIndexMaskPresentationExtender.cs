/*
 * An extender of an index mask: a part of the mask with a view of its own (SmartPartType) and a
 * part of the mask configuration (Key, MaskConfigurationKey). The mask hands it the index data to
 * reset, store and restore, asks it for its archive fields and its validation, and tells it the id
 * of the archived document (Save). It tells of its changes (Visible among them), which the mask
 * and the extender's view follow.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Torderel.Framework.Extenders;
using Torderel.Framework.Messages;
using Torderel.Framework.Validation;

namespace Torderel.PeldeRel.DocTrayPlugIn.Business
{
    public interface IIndexMaskPresentationExtender : IExtender, INotifyPropertyChanged
    {
        string Key { get; }

        /// <summary>Whether the extender shows in the mask (for the filing configuration chosen).</summary>
        bool Visible { get; }

        Type SmartPartType { get; }

        string MaskConfigurationKey { get; set; }

        void CreateNewIndexData();

        IDictionary<string, string> StoreIndexData();

        void PrepareRestoreIndexData();

        void RestoreIndexData(IDictionary<string, string> indexData);

        void FinishRestoreIndexData();

        IDictionary<string, string> GetArchiveData();

        IValidationResultCollection Validate();

        bool Save(Guid documentGuid);

        void DetermineConfigurationAndVisibility();

        bool ConfirmMessageDisplay(IMessageObject messageObject);

        bool ConfirmConfigurationValue(string controlName, ConfiguredProperty configuredProperty, bool preferredValue);
    }
}
