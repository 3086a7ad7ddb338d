/*
 * Gives the multi-index dialog the fields of the current request's archive as the partner setups
 * define them: for each partner of the partner loader (this component's own multi-index logic
 * plug-in first, then the configured partners) its setup is read, and every field of an archive of
 * that name, under any model of a field handler, becomes a multi-index field with its settings,
 * the field handler's name and type-catalog key, and its hint from the resources (the set its
 * hint resource handler key names, else the partner's). A partner without a setup gives no fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Torderel.Framework.PlugInModel;
using Torderel.PeldeRel.AppComponents.Business.Microparts;
using Torderel.PeldeRel.AppComponents.Interfaces.DomainModel;
using Torderel.PeldeRel.AppComponents.PrivateInterface;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Business.Microparts;
using Torderel.PeldeRel.AppComponents.PrivateInterface.OpCodes.MultiIndexDialog;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;

namespace Torderel.PeldeRel.AppComponents.Business.MultiIndexMicropart
{
    [Service(typeof(IDmsMultiIndexFieldProvider))]
    public sealed class DmsMultiIndexFieldProvider : DmsBaseMicropartService, IDmsMultiIndexFieldProvider
    {
        public IReadOnlyCollection<MultiIndexField> GetMultiIndexFields()
        {
            using (IRecorderScope scope = DmsRecorder.RecordScope(Reasons.Method, MultiIndexDialogModule.GetMultiIndexFields, null, TraceCategory.Microparts, this))
            {
                string archiveName = WorkItem.Services.Get<IDmsMultiIndexStateHandler>().RequestData?.ArchiveName;
                IDmsMultiIndexPartnerLoader partnerLoader = WorkItem.Services.Get<IDmsMultiIndexPartnerLoader>();
                var fields = new List<MultiIndexField>();
                foreach (IPlugInCategoryInfo partner in partnerLoader.GetPartnerComponents())
                {
                    IDmsMultiIndexPartnerSetupData setup = partnerLoader.GetPartnerSetup(partner.PlugInRef)?.Configuration;
                    if (setup == null)
                        continue;
                    foreach (IFieldHandler fieldHandler in setup.FieldHandlerList)
                        foreach (IArchive archive in fieldHandler.ModelList.SelectMany(model => model.ArchiveList))
                            if (string.Equals(archive.ArchiveName, archiveName, StringComparison.OrdinalIgnoreCase))
                                fields.AddRange(archive.FieldList.Select(field => ToMultiIndexField(field, fieldHandler, partner.PlugInRef)));
                }
                scope.SetScopeReturnValue(fields.Count);
                return fields;
            }
        }

        private MultiIndexField ToMultiIndexField(IField field, IFieldHandler fieldHandler, string plugInRef)
        {
            return new MultiIndexField
            {
                PhysicalName = field.PhysicalName,
                DisplayName = field.DisplayName,
                ControlType = field.ControlType,
                ValueList = field.ValueList,
                ValidateOnLeave = field.ValidateOnLeave,
                BackendValueType = field.BackendValueType,
                FormatString = field.FormatString,
                FormatType = field.FormatType,
                InputMask = field.InputMask,
                InputChars = field.InputChars,
                InputLength = field.InputLength,
                Hint = string.IsNullOrEmpty(field.HintResourceKey) ? null
                    : ResourceDataManager.Get<string>(field.HintResourceKey, string.IsNullOrEmpty(field.HintResourceHandlerKey) ? plugInRef : field.HintResourceHandlerKey),
                FieldHandler = new MultiIndexFieldHandler { Name = fieldHandler.Name, TypeKeyRef = fieldHandler.TypeKeyRef }
            };
        }
    }
}
