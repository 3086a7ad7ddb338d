/*
 * Bundles the state the use cases track for one open Office document: adapters, chosen profile,
 * DMS documents and three lazily created data holders. Assigning DocumentAdapter, including
 * through the constructor, takes ApplicationAdapter from the adapter when none is set yet and
 * subscribes to its Disposed event. Clone shares the adapters, profile and DMS documents, and
 * gives the copy new holders filled by CopyFrom.
 */
using System;
using Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration;
using Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration.OiProfileTypes;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;

namespace Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.Business {
    public sealed class OiDocument {
        public OiDocument(OiUseCase useCase, IOfficeDocumentAdapter documentAdapter) {
            UseCase = useCase;
            DocumentAdapter = documentAdapter;
        }

        public OiUseCase UseCase { get; }

        public IOfficeApplicationAdapter ApplicationAdapter { get; set; }

        private IOfficeDocumentAdapter _documentAdapter;

        public IOfficeDocumentAdapter DocumentAdapter {
            get { return _documentAdapter; }
            // An ApplicationAdapter that is already set is kept; only a null one is taken from the
            // new adapter.
            set {
                if(_documentAdapter != null) {
                    _documentAdapter.Disposed -= OnDocumentAdapterDisposed;
                }
                _documentAdapter = value;
                if(_documentAdapter != null) {
                    if(ApplicationAdapter == null) {
                        ApplicationAdapter = _documentAdapter.ApplicationAdapter;
                    }
                    _documentAdapter.Disposed += OnDocumentAdapterDisposed;
                }
            }
        }

        public OiProfileBase Profile { get; set; }

        public IDmsDocument DmsDocument { get; set; }

        public IDmsDocument AssociatedRootDocument { get; set; }

        private OiUseCaseData _useCaseData;
        /// <summary>
        /// Created on first read, so this never returns null; OutlookData and LawyerData behave the
        /// same way.
        /// </summary>
        public OiUseCaseData UseCaseData {
            get {
                if(_useCaseData == null) {
                    _useCaseData = new OiUseCaseData();
                }
                return _useCaseData;
            }
        }

        private OiOutlookData _outlookData;
        public OiOutlookData OutlookData {
            get {
                if(_outlookData == null) {
                    _outlookData = new OiOutlookData();
                }
                return _outlookData;
            }
        }

        private OiLawyerData _lawyerData;
        public OiLawyerData LawyerData {
            get {
                if(_lawyerData == null) {
                    _lawyerData = new OiLawyerData();
                }
                return _lawyerData;
            }
        }

        public OiDocument Clone() {
            OiDocument clone = new OiDocument(UseCase, DocumentAdapter) {
                ApplicationAdapter = ApplicationAdapter,
                AssociatedRootDocument = AssociatedRootDocument,
                DocumentAdapter = DocumentAdapter,
                DmsDocument = DmsDocument,
                Profile = Profile
            };
            // Reading the getters on both sides creates any holder that does not exist yet, so the
            // source has all three holders after a clone.
            clone.UseCaseData.CopyFrom(UseCaseData);
            clone.OutlookData.CopyFrom(OutlookData);
            clone.LawyerData.CopyFrom(LawyerData);
            return clone;
        }

        /// <summary>
        /// From then on DocumentAdapter reads null, while ApplicationAdapter keeps its value.
        /// </summary>
        private void OnDocumentAdapterDisposed(object sender, EventArgs e) {
            if(_documentAdapter != null) {
                _documentAdapter.Disposed -= OnDocumentAdapterDisposed;
                _documentAdapter = null;
            }
        }
    }
}
