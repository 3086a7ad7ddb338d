/*
 * Holds the receipt data that the viewer shows and turns it into viewer documents, OCR markers and
 * toolbar entries for BelegDetailView. ViewerData is bound to the work-item state key
 * "PeldeRel.Dibu.ViewerData". Every change to that key goes through OnIndexDataChanged into
 * the setter, which raises PropertyChanged so the view can redraw. RefreshViewerData writes back
 * to the same key, so a reload follows that same path. The services are resolved lazily on first
 * use. DibuBuchen is optional, and every booking action and navigation step checks it first.
 * LastProvidedDocId lets the view rebuild documents only when the id has changed.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Torderel.DocumentViewer.Contracts;
using Torderel.DocumentViewer.Contracts.Enums;
using Torderel.DocumentViewer.Contracts.Interfaces;
using Torderel.DocumentViewer.Interface;
using Torderel.Framework.Diagnostics;
using Torderel.Framework.EventModel;
using Torderel.Framework.ObjectBuilder;
using Torderel.Framework.PresentationModel;
using Torderel.Framework.ResourceDataModel;
using Torderel.Framework.ServiceModel;
using Torderel.Framework.StateModel;
using Torderel.Framework.WorkItemModel;
using Torderel.Irw.BusinessComponents.Common.External.Buchen.Interface;

namespace PeldeRel.PlugIn.Dibu.Presentation
{
	public class BelegDetailController : Controller, INotifyPropertyChanged
	{
		public BelegDetailController([ServiceDependency] WorkItem workItem)
		{
			// Each Lazy resolves its service only on the first Value access, so the constructor
			// itself never touches the service container.
			plugInLoader = new Lazy<IDibuPlugInLoader>(() => workItem.Services.Get<IDibuPlugInLoader>(true));
			controlsManager = new Lazy<IControlsManager>(() => workItem.Services.Get<IControlsManager>(true));
			resourceDataManager = new Lazy<IResourceDataManager>(() => workItem.Services.Get<IResourceDataManager>(true));
			indexDataConverter = new Lazy<IDibuIndexDataConverter>(() => workItem.Services.Get<IDibuIndexDataConverter>(true));
		}

		#region [ Dependencies ]
		
		/// <summary>
		/// When no IDibuBuchenDms is registered this stays null, and IsInBuchenModus and every
		/// booking-only path key off that null.
		/// </summary>
		[Dependency(NotPresentBehavior = NotPresentBehavior.ReturnNull)]
		public IDibuBuchenDms DibuBuchen { get; set; }

		/// <summary>
		/// Throw means the controller is never built without this dependency, which is why it is
		/// used without null checks.
		/// </summary>
		[Dependency(NotPresentBehavior = NotPresentBehavior.Throw)]
		public IDibuDocumentManagement DibuDocumentManagement { get; set; }

		private readonly Lazy<IDibuPlugInLoader> plugInLoader;
        private readonly Lazy<IControlsManager> controlsManager;
		private readonly Lazy<IResourceDataManager> resourceDataManager;
		private readonly Lazy<IDibuIndexDataConverter> indexDataConverter;

		#endregion

		#region [ INotifyPropertyChanged implementation ]

		public event PropertyChangedEventHandler PropertyChanged;

		#endregion

		#region [ State properties ]

		[State("PeldeRel.Dibu.ViewerData")]
		public IDibuViewerData ViewerData
		{
			get { return viewerData; }
			set
			{
				viewerData = value;
				OnPropertyChanged("ViewerData");
			}
		}

		private IDibuViewerData viewerData;

		/// <summary>
		/// Runs whenever the state entry is replaced, including by RefreshViewerData; a value that
		/// is not an IDibuViewerData becomes null through the as cast.
		/// </summary>
		[StateChanged("PeldeRel.Dibu.ViewerData", ThreadOption.Publisher)]
		public void OnIndexDataChanged(object sender, StateChangedEventArgs eventArgs)
		{
			Guard.ArgumentNotNull(eventArgs, "eventArgs");
			ViewerData = eventArgs.NewValue as IDibuViewerData;
		}

		#endregion

		#region [ Internal ]

		internal string DocumentNote
		{
			get
			{
				return ViewerData != null
					? ViewerData.Notiz
					: null;
			}
		}

		private string DocId
		{
			get
			{
				return ViewerData != null
					? ViewerData.Id
					: null;
			}
		}

		/// <summary>
		/// Set by ProvideViewerDocuments before its empty check, so an empty or null id is recorded
		/// too; it starts as null.
		/// </summary>
		private string LastProvidedDocId { get; set; }

		/// <summary>
		/// At start both ids are null, so this is false and the first UpdateViewer loads nothing.
		/// Once ViewerData carries Id "A", it is true until ProvideViewerDocuments records "A".
		/// </summary>
		internal bool HasDocIdChangedSinceLastProvide
		{
			get { return DocId != LastProvidedDocId; }
		}

		internal bool IsInBuchenModus
		{
			get { return DibuBuchen != null; }
		}

		/// <summary>
		/// Does nothing without a document id or outside IsInBuchenModus; exceptions are shown to
		/// the user instead of escaping into the toolbar or key handler.
		/// </summary>
		internal void OnAlsGebuchtMarkieren() 
		{
		    try
		    {
				if (IsDocIdEmpty) return;
				if (!IsInBuchenModus) return;
				DibuBuchen.RaiseAlsGebuchtMarkierenClicked();
            }
            catch (Exception exception)
            {
                ExceptionInfo.ShowException(WorkItem, exception);
            }
        }

        internal void OnMitBuchungVerbinden() 
		{
		    try
		    {
		        if (IsDocIdEmpty) return;
		        if (!IsInBuchenModus) return;
		        DibuBuchen.RaiseMitBuchungVerbindenClicked();
            }
            catch (Exception exception)
            {
                ExceptionInfo.ShowException(WorkItem, exception);
            }
        }

		/// <summary>
		/// Viewer data is reloaded only when the dialog returns Ok, so cancelling leaves the
		/// current display untouched.
		/// </summary>
		private void OnDokumentEigenschaften()
		{
			try
			{
				if (IsDocIdEmpty) return;

			    var dialogResult = DibuDocumentManagement.ShowIndexDialog(DocId);

			    if (dialogResult == DibuDialogResult.Ok)
			        RefreshViewerData();
            }
	        catch (Exception exception)
	        {
	            ExceptionInfo.ShowException(WorkItem, exception);
	        }
	    }

		/// <summary>
		/// Assigns through WorkItem.State rather than ViewerData directly, so OnIndexDataChanged
		/// and any other subscriber to that key get the new data.
		/// </summary>
		internal void RefreshViewerData()
		{
			var indexData = this.DibuDocumentManagement.GetIndexData(this.DocId);
			WorkItem.State["PeldeRel.Dibu.ViewerData"] = indexDataConverter.Value.ConvertToViewerData(indexData);
		}

		/// <summary>
		/// The two booking entries appear only when DibuBuchen exists; the properties entry is
		/// always added.
		/// </summary>
		internal void AddViewerToolBarEntries(IDocumentViewerUC documentViewer)
		{
			Guard.ArgumentNotNull(documentViewer, "documentViewer");

			if (DibuBuchen != null)
			{
				AddViewerToolBarEntry(documentViewer, "PeldeRel.PlugIn.Dibu.Commands.AlsGebuchtMarkieren", item => OnAlsGebuchtMarkieren());
				AddViewerToolBarEntry(documentViewer, "PeldeRel.PlugIn.Dibu.Commands.MitBuchungVerbinden", item => OnMitBuchungVerbinden());
            }

			AddViewerToolBarEntry(documentViewer, "PeldeRel.PlugIn.Dibu.Commands.DokumentEigenschaften", item => OnDokumentEigenschaften());

		}

        /// <summary>
        /// Text, hint and image are read from the plug-in resource set under commandKey plus the
        /// suffixes "_Text", "_Hint" and "_Image".
        /// </summary>
        private void AddViewerToolBarEntry(IDocumentViewerUC documentViewer, string commandKey, Action<UIElement> onClickCallback)
        {
			documentViewer.AddMenuEntry(
				resourceDataManager.Value.Get<string>(commandKey + "_Text", "PeldeRel.PlugIn.Dibu.Resources"),
				resourceDataManager.Value.Get<string>(commandKey + "_Hint", "PeldeRel.PlugIn.Dibu.Resources"),
				CreateBitmapImage(resourceDataManager.Value.Get<Image>(commandKey + "_Image", "PeldeRel.PlugIn.Dibu.Resources")),
				true,
				onClickCallback,
				MenuType.ToolbarAndContextMenuMainItem);

        }

		internal IDocumentViewerUC CreateViewer()
		{
			// The viewer is loaded through the plug-in loader before the controls manager is asked
			// to create an instance.
			plugInLoader.Value.LoadViewer();
			return controlsManager.Value.CreateDocumentViewer();
		}

		/// <summary>
		/// An empty id gives an empty collection, which clears the viewer. Otherwise all files for
		/// the id form one document, tagged with the id in upper case.
		/// </summary>
		internal ObservableCollection<IDocument> ProvideViewerDocuments()
		{
			LastProvidedDocId = DocId;

			if (IsDocIdEmpty)
				return new ObservableCollection<IDocument>();

			var documentPath = ProvideDocumentFiles();
			var fileDefinitions = documentPath.Select(CreateFileDefinition);
			var document = controlsManager.Value.createDocument(fileDefinitions);
			controlsManager.Value.setBelegGuidToDocument(document, DocId.ToUpperInvariant());
			return new ObservableCollection<IDocument> { document };
		}

		/// <summary>
		/// new Uri(path) accepts only an absolute path; a relative one throws UriFormatException.
		/// </summary>
		private static FileDefinition CreateFileDefinition(string path)
		{
			return new FileDefinition
			{
				FileSourceType = FileSourceType.FileInformation,
				FileUrl = new Uri(path),
				FileType = FileTypeHelper.GetFileType(path),
				FileName = Path.GetFileName(path)
			};
		}

		internal IMarker CreateMarker(MarkerType type, MarkerConfidence confidence, Rect rectangle, string name, string value)
		{
			// A new GUID string per call gives every marker its own id.
			return controlsManager.Value.createMarker(Guid.NewGuid().ToString(), type, confidence, rectangle, name, value);
		}

		internal bool IsOcrDataAvailable
		{
			get { return ViewerData.OcrElements.Any(); }
		}

		/// <summary>
		/// OCR markers are shown only in booking mode and only when OCR elements exist.
		/// </summary>
		internal bool ShouldShowOcrMarkers
		{
			get { return IsInBuchenModus && IsOcrDataAvailable; }
		}

		#endregion

		#region [ Buchen && PlugIns only ]

		internal void MovePrevious()
		{
			if (!IsInBuchenModus) return;
			DibuBuchen.Navigate(NavigationType.PreviousDocument);
		}

		internal void MoveNext()
		{
            if (!IsInBuchenModus) return;
			DibuBuchen.Navigate(NavigationType.NextDocument);
		}

		#endregion

		#region [ Private ]

		private void OnPropertyChanged(string propertyName)
		{
			var changedHandler = this.PropertyChanged;

			if (changedHandler != null)
				changedHandler(this, new PropertyChangedEventArgs(propertyName));
		}

		private IEnumerable<string> ProvideDocumentFiles()
		{
			return IsDocIdEmpty
				? new Collection<string>()
				: DibuDocumentManagement.ProvideFiles(DocId);
		}

		private bool IsDocIdEmpty
		{
			get { return ViewerData == null || string.IsNullOrEmpty(ViewerData.Id); }
		}

		/// <summary>
		/// WPF cannot use a System.Drawing.Image directly, so the image is saved as PNG and decoded
		/// again. With OnLoad caching the stream is read completely in EndInit, so disposing the
		/// MemoryStream afterwards leaves the image intact.
		/// </summary>
		private static BitmapImage CreateBitmapImage(Image image)
		{
			using (var memory = new MemoryStream())
			{
				image.Save(memory, System.Drawing.Imaging.ImageFormat.Png);
				memory.Position = 0;
				var bitmapImage = new BitmapImage();
				bitmapImage.BeginInit();
				bitmapImage.CacheOption = BitmapCacheOption.OnLoad;
				bitmapImage.StreamSource = memory;
				bitmapImage.EndInit();
				return bitmapImage;
			}
		}

		#endregion
	}
}
