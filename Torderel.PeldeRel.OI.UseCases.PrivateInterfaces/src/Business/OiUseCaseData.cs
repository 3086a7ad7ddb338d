/*
 * Holds the per-use-case working values of one document: save-as name, leaf position and
 * documents, target and original documents, flags and document properties. Unset values keep their
 * defaults, which are false, 0 or null. CopyFrom is the only copying path that OiDocument.Clone
 * uses for this data.
 */
using System;
using System.Collections.Generic;
using Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;

namespace Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.Business {
    public sealed class OiUseCaseData {
        public string SaveAsFullName { get; set; }

        public int LeafPosition { get; set; }

        public IDmsDocument LeafDocument { get; set; }

        public IDmsDocument LeafParentDocument { get; set; }

        public bool NativeSaved { get; set; }

        public bool IsDocumentStructure { get; set; }

        public IDmsDocument TargetDocument { get; set; }

        public string OriginalDmsDocumentXhDoc { get; set; }

        public IDmsDocument OriginalParentDocument { get; set; }

        public string OriginalRootDocumentXhDoc { get; set; }

        public bool IsExistingPhysicalFile { get; set; }

        public string CurrentDdcName { get; set; }

        public bool DocumentHasBeenClosed { get; set; }

        public bool ArchivingLockCheckSuccessfull { get; set; }

        public bool DmsDocumentPropertiesProvided { get; set; }

        public IReadOnlyDictionary<string, OiDocumentProperty> OiDocumentProperties { get; set; }

        public IReadOnlyList<IOfficeDocumentLinkAdapter> OiDocumentLegacyLinks { get; set; }

        public string OriginalDocumentFullName { get; set; }

        /// <summary>
        /// Copies every property one by one, and references such as the documents, the property
        /// dictionary and the link list are shared, not duplicated. A property added to this class
        /// must also be added here, or a cloned OiDocument will silently carry its default value. A
        /// null source throws ArgumentNullException before any field changes, so the target stays
        /// untouched.
        /// </summary>
        public void CopyFrom(OiUseCaseData source) {
            if(source == null) {
                throw new ArgumentNullException(nameof(source), "NO source-instance given!");
            }
            SaveAsFullName = source.SaveAsFullName;
            LeafPosition = source.LeafPosition;
            LeafDocument = source.LeafDocument;
            LeafParentDocument = source.LeafParentDocument;
            NativeSaved = source.NativeSaved;
            IsDocumentStructure = source.IsDocumentStructure;
            TargetDocument = source.TargetDocument;
            IsExistingPhysicalFile = source.IsExistingPhysicalFile;
            CurrentDdcName = source.CurrentDdcName;
            DocumentHasBeenClosed = source.DocumentHasBeenClosed;
            OriginalDmsDocumentXhDoc = source.OriginalDmsDocumentXhDoc;
            OriginalParentDocument = source.OriginalParentDocument;
            OriginalRootDocumentXhDoc = source.OriginalRootDocumentXhDoc;
            ArchivingLockCheckSuccessfull = source.ArchivingLockCheckSuccessfull;
            DmsDocumentPropertiesProvided = source.DmsDocumentPropertiesProvided;
            OiDocumentProperties = source.OiDocumentProperties;
            OiDocumentLegacyLinks = source.OiDocumentLegacyLinks;
            OriginalDocumentFullName = source.OriginalDocumentFullName;
        }
    }
}
