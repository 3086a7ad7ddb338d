/*
 * Holds mail-related state: attachments, selected mails, saved file names, the master document and
 * the files to archive. The collection getters create an empty list on first read, so they never
 * return null.
 */
using System;
using System.Collections.Generic;
using Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;

namespace Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.Business {
    public sealed class OiOutlookData {
        private IReadOnlyList<IOfficeAttachmentAdapter> _attachments;
        public IReadOnlyList<IOfficeAttachmentAdapter> Attachments {
            get {
                if(_attachments == null) {
                    _attachments = new List<IOfficeAttachmentAdapter>();
                }
                return _attachments;
            }
            // After Attachments is set to null, the next read returns a new empty list.
            set { _attachments = value; }
        }
        private ICollection<IOfficeDocumentAdapter> _selectedMails;
        public ICollection<IOfficeDocumentAdapter> SelectedMails {
            get {
                if(_selectedMails == null) {
                    _selectedMails = new List<IOfficeDocumentAdapter>();
                }
                return _selectedMails;
            }
            private set { _selectedMails = value; }
        }

        public IDmsDocument MasterDocument { get; set; }

        private ICollection<string> _savedFullNames;
        public ICollection<string> SavedFullNames {
            get {
                if(_savedFullNames == null) {
                    _savedFullNames = new List<string>();
                }
                return _savedFullNames;
            }
            private set { _savedFullNames = value; }
        }

        public IReadOnlyList<string> FilesToArchive { get; set; }

        /// <summary>
        /// Assigns references, not copies: after CopyFrom both instances share the same
        /// SelectedMails and SavedFullNames collections, so adding a name to one shows in the
        /// other. Reading source.Attachments first creates the source's empty list if it has none,
        /// and both instances then share that list.
        /// </summary>
        public void CopyFrom(OiOutlookData source) {
            if(source == null) {
                throw new ArgumentNullException(nameof(source), "NO source-instance given!");
            }
            Attachments = source.Attachments;
            SelectedMails = source.SelectedMails;
            SavedFullNames = source.SavedFullNames;
            MasterDocument = source.MasterDocument;
            FilesToArchive = source.FilesToArchive;
        }
    }
}
