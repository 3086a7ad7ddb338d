/*
 * Shows a modal dialog that lists a stored document's folders and files as a tree and returns the
 * chosen leaf documents. SelectSubDocuments sets checkbox mode and the root document, fills one
 * image list with three resource images plus shell icons for a fixed extension list, then calls
 * ShowDialog; OnLoad builds the tree recursively from the composer's sub-documents and expands it.
 * Each node's Tag holds an OiSelectedSubDocument naming its parent and 1-based position. In
 * single-select mode, selecting or double-clicking a node stores a one-item selection; in
 * multi-select mode, the OK handler collects every checked non-folder node. SelectSubDocuments
 * reads that stored selection only after ShowDialog returns OK, so CheckBoxes and RootDocument
 * must be set before the form loads.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Torderel.PeldeRel.OI.UseCases.PrivateInterfaces;
using Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.Business;
using Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.Exceptions;
using Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.Presentation;
using Torderel.PeldeRel.OI.UseCases.Presentation.Properties;
using Torderel.PeldeRel.OI.UseCases.Presentation.Services;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;
using Torderel.PeldeRel.Shared.Interfaces.Services;
using Torderel.PeldeRel.Shared.Saperion.Data;
using Torderel.PeldeRel.Shared.Saperion.Interfaces.Data;
using Torderel.Framework.Interop;
using Torderel.Framework.Interop.ShellApi;
using OpCodes = Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.OpCodes;

namespace Torderel.PeldeRel.OI.UseCases.Presentation.Dialogs
{
    /// <summary>
    /// <see cref="Form"/> to select sub-documents.
    /// </summary>
    [DmsService(typeof(IOiSubDocumentSelectionDialog))]
    public class SubDocumentSelectionDialog : OiDialogBaseForm, IOiSubDocumentSelectionDialog, IDisposable
    {
        #region Constants

        // default icon-keys
        private const string DefaultFolderImageKey = "FI_Dokumentenablage_16x16";
        /// <summary>
        /// Every folder below the root gets this key, while the root node uses
        /// DefaultFolderImageKey. All three default keys are added from resources before the tree
        /// is filled, so nodes can refer to them without asking the shell.
        /// </summary>
        private const string DefaultSubFolderImageKey = "FI_Dokumentenablage_Datei_16x16";
        /// <summary>
        /// Fallback key for documents whose extension gave no shell icon, whose file name is empty,
        /// or whose lookup threw.
        /// </summary>
        private const string DefaultDocumentImageKey = "FI_Datei_16x16";

        // prefixes and suffixes
        private const string DefaultFolderName = "Teil-Dokument";
        /// <summary>
        /// QueryDocumentIcon builds its keys as this prefix plus an underscore and the extension,
        /// and DisposeImages removes only keys starting with it, so the three resource images stay
        /// in the list.
        /// </summary>
        private const string DefaultImageKeyPrefix = "OI_ICON";

        #endregion

        #region Fields

        /// <summary>
        /// This and the next field are filled on first use by the NativeDocumentComposer and
        /// DocumentPropertyAccess properties and then reused.
        /// </summary>
        private IDmsNativeDocumentComposer _nativeDocumentComposer;
        private IDmsDocumentPropertyAccess _documentPropertyAccess;
        /// <summary>
        /// Maps an upper-case extension with its dot, such as ".PDF", to an image key. It is filled
        /// first from the predefined extensions and then on demand for any other extension found in
        /// the tree.
        /// </summary>
        private IDictionary<string, string> _iconImageKeys;
        /// <summary>
        /// Created on first access by PreDefinedExtension; it is never changed after that.
        /// </summary>
        private IReadOnlyList<string> _preDefinedExtension;
        /// <summary>
        /// One image list serves both the tree nodes and the preview picture box, which looks
        /// images up by the same keys.
        /// </summary>
        private ImageList _imageListTree;

        #endregion

        #region Construction

        /// <summary>
        /// Ctor. of <see cref="SubDocumentSelectionDialog"/>.
        /// </summary>
        public SubDocumentSelectionDialog()
        {
            // Builds the controls and wires the OK, Cancel, AfterCheck and AfterSelect handlers;
            // the double-click handler is wired later in OnLoad, once the checkbox mode is known.
            InitializeComponent();
        }
        #endregion

        #region Implementation of 'IOiSubDocumentSelectionDialog'

        /// <summary>
        /// Displays a SELECTION-DIALOG for sub-documents found in the given PARENT-document. Upon successful selection
        /// returns a selected sub-document or <c>null</c> when none of the sub-docs is selected.
        /// </summary>
        /// <param name="rootDocument">NATIVE-DMS-document with the sub-documents.</param>
        /// <param name="multipleSelect">Parameter to indicate whether multiple sub-documents can be selected.</param>
        /// <returns>Selected sub-document or <c>null</c> in case of none selected sub-doc.</returns>
        /// <exception cref="OiUseCaseException">Error getting the selected sub-document(s).</exception>
        public IReadOnlyCollection<OiSelectedSubDocument> SelectSubDocuments(IDmsDocument rootDocument, bool multipleSelect)
        {
            // Checked before the recorder scope, because the scope reads rootDocument.Subject.
            if (rootDocument == null)
            {
                throw new ArgumentNullException(nameof(rootDocument), @"NO root-document given!");
            }

            // Stays null unless the dialog ends with OK and a selection was stored.
            IReadOnlyCollection<OiSelectedSubDocument> selectedDocument = null;

            // The recorder scope wraps the whole dialog run, so the result recorded at its end
            // covers both OK and Cancel.
            using (var scope = DmsRecorder.RecordScope(Reasons.DetailedDebug, OpCodes.UseCasePresentationModule.SelectSubDocuments, rootDocument.Subject, stateDetail: null, instance: this))
            {
                try
                {
                    // initialize the multiple choice
                    treeViewDocStructure.CheckBoxes = multipleSelect;

                    // set data for presentation
                    labelDocSubject.Text = rootDocument.Subject;

                    // set document to be analyzed
                    RootDocument = rootDocument;

                    // prepare the image-list for the file extensions
                    PrepareImageListFromExtensions(ImageListTree, PreDefinedExtension);

                    // set image-list for the tree-view
                    treeViewDocStructure.ImageList = ImageListTree;

                    // Kept outside the using block so it can be recorded after the parent window
                    // wrapper is disposed.
                    DialogResult dlgResult;
                    using (var windowParent = OfficeApplicationDialogParent.GetWindowParent())
                    {
                        // Blocks until the form closes; OnLoad, building the tree and all
                        // selection handlers run inside this call.
                        dlgResult = ShowDialog(windowParent);
                        if (dlgResult == DialogResult.OK)
                        {
                            // Every value ever stored in SelectedSubDocuments is a List<T> or
                            // null, and List<T> implements IReadOnlyList<T>, so this as-cast
                            // yields the stored list itself or null when OK was pressed with
                            // nothing chosen.
                            selectedDocument = SelectedSubDocuments as IReadOnlyList<OiSelectedSubDocument>;
                        }
                        else
                        {
                            // Any result other than OK, including closing by Escape or the
                            // window's close box, drops a choice made while browsing so the
                            // instance holds no stale selection.
                            SelectedSubDocuments = null;
                        }
                    }

                    // The result is recorded for every outcome, not just OK.
                    scope.RecordInformation($"dialog-result = {dlgResult}");
                }
                catch (Exception ex) when (DmsExceptionHelper.IsSystemException(ex) == false)
                {
                    // report error
                    DmsRecorder.RecordError(Reasons.DetailedDebug, OpCodes.UseCasePresentationModule.SelectSubDocuments, null, ex);

                    // Only exceptions the filter treats as non-system are wrapped with the
                    // document's subject; system exceptions leave the method unchanged and are not
                    // recorded here.
                    throw new OiUseCaseException($"Bei der Anzeige des Teildokumente-Auswahldialogs für das DMS-Dokument '{rootDocument.Subject}' ist ein schwerwiegender Fehler (Exception) aufgetreten.\n\n'{ex.Message}'", ex);
                }

                // Records the count, or "<null>" when nothing was returned; for example three
                // checked documents give "selected sub-docs = 3".
                scope.SetScopeReturnValue($"selected sub-docs = {selectedDocument?.Count.ToString(CultureInfo.CurrentCulture) ?? "<null>"}");
            }

            // Null means either Cancel or OK without a selection; callers cannot tell the two
            // apart from this value.
            return selectedDocument;
        }

        /// <summary>
        /// Free ANY used RESOURCE.
        /// </summary>
        public void Dispose()
        {
            // detach events
            DetachMouseDoubleClickInSingleSelect();

            // free resources
            DisposeImages();

            // dispose form, suppress finalize
            base.Dispose(true);
            // Detaching first means no double-click can reach a handler while images are being
            // released; SuppressFinalize ends the sequence after the form's own disposal.
            GC.SuppressFinalize(this);
        }
        #endregion

        #region Methods and Functions

        /// <inheritdoc />
        protected override async void OnLoad(EventArgs e)
        {
            // do center the window on the parent
            CenterToParent();

            // fill tree-view with document contents
            PrepareDmsDocumentDataForTree(RootDocument);

            // wait a while to let fill the tree
            await Task.Delay(30);

            // now we can show all nodes expanded! (Means at first we must prepare all nodes with all information!)
            treeViewDocStructure.ExpandAll();

            // set force forgroundness
            ForceForgroundAndFocused(treeViewDocStructure);

            // attach events
            AttachMouseDoubleClickInSingleSelect();
        }

        /// <summary>
        /// Set by SelectSubDocuments before ShowDialog and read by OnLoad to build the tree; it is
        /// not cleared afterwards.
        /// </summary>
        private IDmsDocument RootDocument { get; set; }
        /// <summary>
        /// Replaced as a whole, never appended to: single-select stores a new one-item list,
        /// multi-select stores the collected list, and Cancel sets null.
        /// </summary>
        private IList<OiSelectedSubDocument> SelectedSubDocuments { get; set; }

        /// <summary>
        /// The service is resolved on first access and cached, so every later call goes to the same
        /// instance.
        /// </summary>
        private IDmsNativeDocumentComposer NativeDocumentComposer => _nativeDocumentComposer ?? (_nativeDocumentComposer = DmsServiceProvider.GetService<IDmsNativeDocumentComposer>());
        private IDmsDocumentPropertyAccess DocumentPropertyAccess => _documentPropertyAccess ?? (_documentPropertyAccess = DmsServiceProvider.GetService<IDmsDocumentPropertyAccess>());
        /// <summary>
        /// Created empty on first access; PrepareImageListFromExtensions and
        /// GetImageKeyBasedOnDocumentExtension both add to it.
        /// </summary>
        private IDictionary<string, string> IconImageKeys => _iconImageKeys ?? (_iconImageKeys = new Dictionary<string, string>());
        /// <summary>
        /// Created on first access, so callers always receive a list rather than null.
        /// </summary>
        private ImageList ImageListTree => _imageListTree ?? (_imageListTree = new ImageList());
        /// <summary>
        /// Entries are upper-case with a leading dot, the same form
        /// GetImageKeyBasedOnDocumentExtension produces from Path.GetExtension and ToUpper, so
        /// lookups in IconImageKeys match them.
        /// </summary>
        private IReadOnlyList<string> PreDefinedExtension => _preDefinedExtension ?? (_preDefinedExtension = new List<string>{".DOC", ".DOCX", ".DOT", ".DOTX", ".DOCM", ".DOTM", ".XLS", ".XLSX", ".XLT", ".XLTX", ".XLSM", ".XLTM", ".PPT", ".PPTX", ".POT", ".POTX", ".PPTM", ".POTM", ".PDF", ".HTM", ".HTML", ".TXT"});

        /// <summary>
        /// Prepare data of DMS-document (and their sub-documents) for the tree-view-control.
        /// </summary>
        /// <param name="rootDocument">Root-document (or folder) with sub-documents (or -folders).</param>
        private void PrepareDmsDocumentDataForTree(IDmsDocument rootDocument)
        {
            // Guarded here because OnLoad passes RootDocument unchecked.
            if (rootDocument == null)
            {
                throw new ArgumentNullException(nameof(rootDocument), "NO root-document given!");
            }

            // The subject is the scope's detail text, so the null guard above must run first.
            using (var scope = DmsRecorder.RecordScope(Reasons.DetailedDebug, OpCodes.UseCasePresentationModule.PrepareDmsDocumentDataForTree,
                                                       rootDocument.Subject, stateDetail: null, instance: this))
            {
                // add root document
                TreeNode rootNode = AddRootDocumentNode(rootDocument);

                // The root node is added before its children so the recursive step has a node
                // already in the tree to attach to.
                scope.RecordInformation("root-node ADDED!");

                // show root's sub-documents
                ShowSubDocumentOfParentDocument(rootDocument, rootNode);

                // Reached only after the whole tree, at every depth, has been filled.
                scope.RecordInformation("root-node SHOWN!");
            }
        }

        /// <summary>
        /// Show sub-documents of the given parent document.
        /// </summary>
        /// <param name="parentDocument">Parent-document with sub-documents.</param>
        /// <param name="parentNode">Tree-node where put the sub-documents as plain tree-node below.</param>
        /// <param name="recursionLevel">Level of recursion (<i>default</i> = 0)</param>
        private void ShowSubDocumentOfParentDocument(IDmsDocument parentDocument, TreeNode parentNode, int recursionLevel = 0)
        {
            // Both arguments are checked before the recorder scope, which reads the parent's XhDoc
            // and the node's text.
            if (parentDocument == null)
            {
                throw new ArgumentNullException(nameof(parentDocument), "NO parent-document given!");
            }

            // A null node would leave no place to attach children.
            if (parentNode == null)
            {
                throw new ArgumentNullException(nameof(parentNode), "NO parent-node given!");
            }

            // The recursion level appears only in this recorded text; nothing limits the depth.
            using (var scope = DmsRecorder.RecordScope(Reasons.DetailedDebug, OpCodes.UseCasePresentationModule.ShowSubDocumentOfParentDocument,
                                                       $"XHDOC = {parentDocument.XhDoc ?? "<null>"} | parent-node = {parentNode.Text} | recursion = {recursionLevel}", stateDetail: null, instance: this))
            {
                // Positions are 1-based and count folders and documents alike within one parent;
                // the root node uses 0. For example, the third child of a folder gets LeafPosition
                // 3 with that folder as LeafParent.
                int positionIndex = 1;

                // Children are shown in the order the composer returns them, and positionIndex
                // follows that same order.
                foreach (var child in NativeDocumentComposer.GetSubDocuments(parentDocument))
                {
                    // The document type decides the icon, the node text and whether to recurse.
                    var docType = DocumentPropertyAccess.GetDocumentType(child);
                    // Recorded for every child, before any node is created.
                    scope.RecordInformation($"doc-type = {docType}");

                    // determine image-key used for this kind off document
                    string imageKey = docType == DocumentType.Folder ? DefaultSubFolderImageKey : GetImageKeyBasedOnDocumentExtension(child);

                    // now we show the sub-doc
                    string nodeText = GetNodeTextForDocumentType(docType, child);
                    // Recorded before the node is built, so the text shows even if adding the node
                    // fails.
                    scope.RecordInformation("node-text = " + nodeText);
                    // The Tag is what later selection code reads back; nodes without it are
                    // ignored when deriving a selection.
                    TreeNode node = new TreeNode(nodeText)
                    {
                        ImageKey = imageKey,
                        SelectedImageKey = imageKey,
                        Tag = new OiSelectedSubDocument
                        {
                            LeafParent = parentDocument,
                            LeafPosition = positionIndex,
                            SelectedSubDocument = child
                        }
                    };
                    // The node is added before recursing so its children attach to a node already
                    // placed in the tree.
                    parentNode.Nodes.Add(node);

                    // go down in recursion
                    if (docType == DocumentType.Folder)
                    {
                        // Only folders are descended into; the level grows by one per folder.
                        ShowSubDocumentOfParentDocument(child, node, recursionLevel + 1);
                    }

                    // increment positions
                    ++positionIndex;
                }
            }
        }

        /// <summary>
        /// Query the <b>PELDEREL</b> for adecuate icon to be shown in the tree-view.
        /// </summary>
        /// <param name="childDocument">CHILD-document, i.e. tree-node to be added as child in the tree-view-control.</param>
        /// <returns>Key for the image-list.</returns>
        private string GetImageKeyBasedOnDocumentExtension(IDmsDocument childDocument)
        {
            // Stays null through every path that finds no usable key, so the check at the end can
            // apply the default.
            string imageKey = null;

            // Checked before the scope, which reads FileFullName.
            if (childDocument == null)
            {
                throw new ArgumentNullException(nameof(childDocument), "NO child-dcoument given!");
            }

            // A null file name is recorded as "<null>" instead of failing the scope.
            using (var scope = DmsRecorder.RecordScope(Reasons.DetailedDebug, OpCodes.UseCasePresentationModule.GetImageKeyBasedOnDocumentExtension,
                                                       childDocument.FileFullName ?? "<null>", stateDetail: null, instance: this))
            {
                // Non-system failures during lookup are recorded and swallowed, and the default
                // key below takes over.
                try
                {
                    // check for file-extension
                    if (string.IsNullOrEmpty(childDocument.FileFullName) == false)
                    {
                        // get the extension
                        string extension = Path.GetExtension(childDocument.FileFullName).ToUpper(CultureInfo.CurrentCulture);
                        // For example "C:\docs\report.pdf" gives ".PDF", the same form used in
                        // PreDefinedExtension.
                        scope.RecordInformation("extension = " + extension);

                        // query icon for the extension
                        if (IconImageKeys.ContainsKey(extension))
                        {
                            // Predefined extensions and any extension already seen are answered
                            // here without asking the shell again.
                            imageKey = IconImageKeys[extension];
                        }
                        else
                        {
                            // An unseen extension is queried once, and its icon is added to the
                            // shared image list.
                            imageKey = QueryDocumentIcon(ImageListTree, extension);
                            // A null key means the shell gave no icon for this extension.
                            if (string.IsNullOrEmpty(imageKey))
                            {
                                // use default image-key
                                imageKey = DefaultDocumentImageKey;
                            }

                            // add extension with key to dictionary
                            IconImageKeys.Add(extension, imageKey);
                        }
                    }
                }
                catch (Exception ex) when (DmsExceptionHelper.IsSystemException(ex) == false)
                {
                    // report error
                    DmsRecorder.RecordError(Reasons.DetailedDebug, OpCodes.UseCasePresentationModule.GetImageKeyBasedOnDocumentExtension, null, ex);
                }

                // Covers an empty or null file name and any swallowed exception.
                if (string.IsNullOrEmpty(imageKey))
                {
                    scope.RecordInformation("NO file-fullname -> using default-image!");
                    // Every path therefore returns a non-empty key.
                    imageKey = DefaultDocumentImageKey;
                }

                // The returned key is recorded for every child document.
                scope.SetScopeReturnValue("imageKey = " + imageKey);
            }

            // Never null or empty here, because of the default applied above.
            return imageKey;
        }

        /// <summary>
        /// Query the icon for a given file-extension via Win-API (!?)
        /// </summary>
        /// <param name="imageList">Image-list to add found image.</param>
        /// <param name="extension">File-extension.</param>
        /// <returns>Unique key in image-list for the icon found, or <c>null</c> in case of NOT found an icon for the given file-extension.</returns>
        private string QueryDocumentIcon(ImageList imageList, string extension)
        {
            // Stays null when the icon cannot be turned into a bitmap.
            string imageKey = null;

            // The image list must exist, since the found icon is added to it.
            if (imageList == null)
            {
                throw new ArgumentNullException(nameof(imageList), "NO image-list given!");
            }

            // Empty extensions are rejected, so the key built below always has at least one
            // character to work with.
            if (string.IsNullOrEmpty(extension))
            {
                throw new ArgumentNullException(nameof(extension), "NO extension given!");
            }

            // The extension is the scope's detail text.
            using (var scope = DmsRecorder.RecordScope(Reasons.DetailedDebug, OpCodes.UseCasePresentationModule.QueryDocumentIcon,
                                                       extension, stateDetail: null, instance: this))
            {
                // get the icon by extension from Win-API
                var fileInfo = new SHFILEINFO();
                // With UseFileAttributes the shell resolves the icon from the extension and
                // FILE_ATTRIBUTE_NORMAL alone, so no file with that name has to exist. The icon
                // handle is delivered in fileInfo.hIcon; the returned handle is only recorded.
                var handle = Shell.SHGetFileInfo(extension, Shell.FILE_ATTRIBUTE_NORMAL, ref fileInfo, Marshal.SizeOf(fileInfo), (ShellFileInfoFlags.Icon | ShellFileInfoFlags.LargeIcon | ShellFileInfoFlags.UseFileAttributes));

                // check result
                scope.RecordInformation("icon-handle = " + ((handle != IntPtr.Zero) ? "OK" : "<null>"));

                // convert from handle to an icon
                Icon icon = Icon.FromHandle(fileInfo.hIcon).Clone() as Icon;
                // Clone gives a managed copy independent of the native handle, which lets the
                // handle the shell returned be released right away with DestroyIcon.
                int result = NativeMethods.DestroyIcon(fileInfo.hIcon);
                // DestroyIcon's result is recorded only; it does not change the outcome.
                scope.RecordInformation($"icon = {(icon != null ? "OK" : "<null>")} | result = {result}");

                // add icon as bitmap to the image-list
                Bitmap image = icon?.ToBitmap();
                icon?.Dispose();
                // A null bitmap leaves imageKey null, and callers then use the default document
                // key.
                if (image != null)
                {
                    // prepare unqiue key for image-list
                    imageKey = "OI_ICON_" + extension.Substring(1);

                    // add to image-list
                    imageList.Images.Add(imageKey, image);
                    // The key recorded here is the one stored in IconImageKeys by the caller.
                    scope.RecordInformation("ADDED to image-list! (key = " + imageKey + ")");
                }
                else
                {
                    // The method then returns null.
                    scope.RecordInformation("icon as bitmap = <null>");
                }

                // Records the outcome paired with its extension, including a null key.
                scope.SetScopeReturnValue($"imageKey = {imageKey} for {extension}");
            }

            // Null when no image was added.
            return imageKey;
        }

        /// <summary>
        /// Get node-text according to document-type and their attributes.
        /// </summary>
        /// <param name="docType">Type of given document.</param>
        /// <param name="document">NATIVE DMS-document with its attributes like 'files-fullname'.</param>
        /// <returns>Text for the tree-node.</returns>
        private string GetNodeTextForDocumentType(DocumentType docType, IDmsDocument document)
        {
            // The document type alone is not enough; each branch reads the document's own fields.
            if (document == null)
            {
                throw new ArgumentNullException(nameof(document), "NO document given!");
            }

            // Every branch of the switch assigns it.
            string nodeText;

            // Folders get a descriptive name; documents and all other types get the bare file
            // name.
            switch (docType)
            {
                // Folders fall back in turn through Subject, Name, the name from the property
                // service and finally DefaultFolderName, so a folder node never gets empty text.
                case DocumentType.Folder:

                    // get the subject of the folder
                    nodeText = document.Subject;
                    // An empty subject moves on to the document's Name.
                    if (string.IsNullOrEmpty(nodeText))
                    {
                        // fall back to the document-name
                        nodeText = document.Name;
                    }

                    // Asks the property service only when both Subject and Name are empty.
                    if (string.IsNullOrEmpty(nodeText))
                    {
                        // fall back to the name from the document-properties
                        nodeText = DocumentPropertyAccess.GetName(document);
                    }

                    // The constant is the last resort.
                    if (string.IsNullOrEmpty(nodeText))
                    {
                        // use a default-value for the folder
                        nodeText = DefaultFolderName;
                    }

                    // The folder name chain ends here.
                    break;

                // For example "C:\docs\report.pdf" shows as "report.pdf"; a null FileFullName
                // gives null text.
                case DocumentType.Document:

                    // use the file-name only (without whole path)
                    nodeText = Path.GetFileName(document.FileFullName);
                    // Documents use no fallback chain.
                    break;

                // Any other document type is shown like a document.
                default:

                    // Same rule as documents: the file name without its directory.
                    nodeText = Path.GetFileName(document.FileFullName);
                    // No fallback applies here either.
                    break;
            }

            // May be null or empty for non-folders whose FileFullName is missing.
            return nodeText;
        }

        /// <summary>
        /// Add root-document to the tree-view-control.
        /// </summary>
        /// <param name="rootDocument">Root-document with its sub-documents.</param>
        /// <returns>Root-node.</returns>
        private TreeNode AddRootDocumentNode(IDmsDocument rootDocument)
        {
            // Checked before the node text reads Subject and Name.
            if (rootDocument == null)
            {
                throw new ArgumentNullException(nameof(rootDocument), "NO root-document given!");
            }

            // add root-node with file-location as tool-tip to instance-var and view
            TreeNode node = new TreeNode(string.IsNullOrEmpty(rootDocument.Subject) ? rootDocument.Name : rootDocument.Subject)
            {
                ToolTipText = rootDocument.FileFullName, 
                ImageKey = DefaultFolderImageKey, 
                SelectedImageKey = DefaultFolderImageKey, 
                Tag = new OiSelectedSubDocument { LeafParent = null, LeafPosition = 0, SelectedSubDocument = rootDocument }
            };
            // The root is the only top-level node; everything else hangs below it.
            treeViewDocStructure.Nodes.Add(node);

            // we return root-node
            return node;
        }

        /// <summary>
        /// Free images in image-list.
        /// </summary>
        private void DisposeImages()
        {
            // Non-system failures while releasing images are recorded and do not stop disposal.
            try
            {
                // The property creates the list when it is missing, so this test always passes.
                if (ImageListTree != null)
                {
                    // Only shell-derived images are released; the resource images stay.
                    foreach (string key in ImageListTree.Images.Keys)
                    {
                        // Keys built by QueryDocumentIcon start with DefaultImageKeyPrefix; the
                        // three default keys do not.
                        if (string.IsNullOrEmpty(key) == false && key.StartsWith(DefaultImageKeyPrefix))
                        {
                            // The bitmap is disposed before it is removed from the list.
                            ImageListTree.Images[key]?.Dispose();
                            // Removal by key takes out the entry whose bitmap was just disposed.
                            ImageListTree.Images.RemoveByKey(key);
                        }
                    }
                }

                // release the image-list itself
                ImageListTree.Dispose();
            }
            catch (Exception ex) when (DmsExceptionHelper.IsSystemException(ex) == false)
            {
                // record error
                DmsRecorder.RecordError(Reasons.DetailedDebug, OpCodes.UseCasePresentationModule.DisposeImages, null, ex);
            }
        }

        /// <summary>
        /// Derive selected document from given tree-node.
        /// </summary>
        /// <param name="node">Tree-node for selected item.</param>
        /// <param name="scope">Recorder-scope for recording (i.e. logging).</param>
        private void DeriveSelectedDocumentFromNode(TreeNode node, IRecorderScope scope)
        {
            // Both arguments are required, because every outcome is recorded in the given scope.
            if (node == null)
            {
                throw new ArgumentNullException(nameof(node), @"NO tree-node given!");
            }

            // The scope comes from the calling handler.
            if (scope == null)
            {
                throw new ArgumentNullException(nameof(scope), @"NO scope given!");
            }

            // Nodes without an OiSelectedSubDocument tag are only recorded and change nothing.
            if (node.Tag is OiSelectedSubDocument selection)
            {
                // we search the item with a real document
                TreeNode docNode;
                // A document node is used as it is. A folder, or the root when it is a folder,
                // stands for the first document found beneath it.
                if (DocumentPropertyAccess.GetDocumentType(selection.SelectedSubDocument) == DocumentType.Document)
                {
                    // when the selection is a document we simply use the node!
                    docNode = node;
                }
                else
                {
                    // we check whether there is a sub-document within the folder
                    docNode = FindDocumentNode(node);
                }

                // now we get the document data to be shown
                if (docNode != null)
                {
                    // document found!
                    scope.RecordInformation("SELECTED node = " + docNode.Text);

                    // record presentation data in dialog
                    labelSelectDocument.Text = docNode.Text;
                    // The preview shows the same image the node uses, looked up by its
                    // selected-image key.
                    pictureBoxDocument.Image?.Dispose();
                    pictureBoxDocument.Image = treeViewDocStructure.ImageList.Images[docNode.SelectedImageKey];

                    // set current selection
                    SetSelectedSubDocument(docNode.Tag as OiSelectedSubDocument);
                }
                else
                {
                    // document NOT found!
                    scope.RecordInformation("could NOT find a document!");

                    // reset presentation data in dialog!
                    labelSelectDocument.Text = @"<kein Dokument selektiert>";
                    // Only the preview is reset; SelectedSubDocuments keeps whatever was chosen
                    // before, so an empty folder does not clear an earlier choice.
                    pictureBoxDocument.Image = null;
                }
            }
            else
            {
                // record error
                scope.RecordInformation("ERROR: NO selected document!");
            }
        }

        /// <summary>
        /// Query selected sub-documents.
        /// </summary>
        private void DeriveSelectedSubDocuments()
        {
            // Runs only from the OK handler in multi-select mode.
            using (var scope = DmsRecorder.RecordScope(Reasons.DetailedDebug, OpCodes.UseCasePresentationModule.DeriveSelectedSubDocuments,
                                                       "MULTIPLE select", stateDetail: null, instance: this))
            {
                // An empty tree stores nothing and leaves the selection unchanged.
                if (treeViewDocStructure.Nodes.Count > 0)
                {
                    // get the file-fullnames of the selected sub-docs for presentation
                    IList<OiSelectedSubDocument> selectedSubDocuments = new List<OiSelectedSubDocument>();
                    // Walks the whole tree depth-first and appends each checked document in tree
                    // order.
                    RetrieveSelectedSubDocuments(treeViewDocStructure.Nodes, selectedSubDocuments, scope);

                    // The count recorded here is the number of checked documents, not folders.
                    scope.RecordInformation($@"{selectedSubDocuments.Count} sub-docs SELECTED!");

                    // With nothing checked the stored selection stays as it was; in multi-select
                    // mode it is never set elsewhere, so OK then returns null.
                    if (selectedSubDocuments.Count > 0)
                    {
                        // set current result list
                        SetSelectedSubDocuments(selectedSubDocuments);

                        // From here the collected list is what SelectSubDocuments returns.
                        scope.RecordInformation("current selection SET!");
                    }
                }
                else
                {
                    // record error
                    scope.RecordInformation("ERROR: tree-view does NOT contain nodes!");
                }
            }
        }

        /// <summary>
        /// Recursive retrieve selected sub-docs for given tree-node collection.
        /// </summary>
        /// <param name="nodes">Nodes to evaluate.</param>
        /// <param name="list">List where to store selected sub-documents.</param>
        /// <param name="scope">Recorder-scope for recodring.</param>
        private void RetrieveSelectedSubDocuments(TreeNodeCollection nodes, IList<OiSelectedSubDocument> list, IRecorderScope scope)
        {
            // All three arguments are required; the same list and scope are passed down through
            // every recursion level.
            if (nodes == null)
            {
                throw new ArgumentNullException(nameof(nodes), "NO node given!");
            }

            // The caller owns the list; this method only appends to it.
            if (list == null)
            {
                throw new ArgumentNullException(nameof(list), "NO list given!");
            }

            // Recording happens at every level, so the scope must exist.
            if (scope == null)
            {
                throw new ArgumentNullException(nameof(scope), "NO recorder-scope given!");
            }

            // Recorded once for each collection visited, at every level.
            scope.RecordInformation($"enumerating {nodes.Count} nodes...");

            // check all nodes
            foreach (TreeNode node in nodes)
            {
                // when node is checked
                if (node.Checked)
                {
                    // get the node-tag
                    if (node.Tag is OiSelectedSubDocument)
                    {
                        // Checked folders add nothing themselves; their documents are reached
                        // through the recursion below. A checked document is taken even when its
                        // folder is unchecked.
                        if (DocumentPropertyAccess.GetDocumentType(((OiSelectedSubDocument)node.Tag).SelectedSubDocument) != DocumentType.Folder)
                        {
                            // add info for selected sub-doc to list
                            list.Add((OiSelectedSubDocument)node.Tag);
                        
                            // Recorded for each document taken.
                            scope.RecordInformation("sub-doc " + node.Text + " ADDED!");
                        }
                    }
                    else
                    {
                        // record error
                        scope.RecordInformation("ERROR: NO selected sub-doc-info for node " + node.Text);
                    }
                }

                // going recursive the sub-docs
                if (node.Nodes.Count > 0)
                {
                    // Recursion runs whether or not the node itself is checked.
                    scope.RecordInformation("going recursive for " + node.Text + "...");
                    // The same list collects results from all levels in depth-first order.
                    RetrieveSelectedSubDocuments(node.Nodes, list, scope);
                }
            }
        }

        /// <summary>
        /// Find first entry in given TREE-node (that must be located on folder-node) which is NOT a folder.
        /// </summary>
        /// <param name="node">Tree-node that contains a sub-document.</param>
        /// <returns>First sub-document-node found or <c>null</c> in case of NONE found.</returns>
        private TreeNode FindDocumentNode(TreeNode node)
        {
            // Stays null when no document is found anywhere below the given node.
            TreeNode firstDocNode = null;

            // Called with a node from the selection handlers or from its own recursion.
            if (node == null)
            {
                throw new ArgumentNullException(nameof(node), @"NO node given!");
            }

            // Nodes without an OiSelectedSubDocument tag give null.
            if (node.Tag is OiSelectedSubDocument selection)
            {
                // Only folders are searched; any other node is its own answer.
                if (DocumentPropertyAccess.GetDocumentType(selection.SelectedSubDocument) == DocumentType.Folder)
                {
                    // go all sub-documents
                    foreach (TreeNode subNode in node.Nodes)
                    {
                        // Children without a tag are skipped.
                        if (subNode.Tag is OiSelectedSubDocument subSelection)
                        {
                            // The first non-folder child in node order wins before any deeper
                            // search.
                            if (DocumentPropertyAccess.GetDocumentType(subSelection.SelectedSubDocument) != DocumentType.Folder)
                            {
                                // it's a document
                                firstDocNode = subNode;
                                // The first document ends the loop over this folder's children.
                                break;
                            }

                            // find further folders with first document found
                            firstDocNode = FindDocumentNode(subNode);
                            // A sub-folder is searched depth-first before later siblings. For
                            // example, folder A holding empty folder B and then c.pdf: B returns
                            // null, so the loop goes on and returns c.pdf.
                            if (firstDocNode != null)
                            {
                                // A document found deeper ends the search at every level above.
                                break;
                            }
                        }
                    }
                }
                else
                {
                    // A document node passed in is returned unchanged.
                    firstDocNode = node;
                }
            }

            // Null when the folder holds no document at any depth.
            return firstDocNode;
        }

        /// <summary>
        /// Prepare images for all file-extensions.
        /// </summary>
        /// <param name="imageList">Image-list where to add all found images.</param>
        /// <param name="extensions">List of file-extensions to get images for.</param>
        private void PrepareImageListFromExtensions(ImageList imageList, IReadOnlyList<string> extensions)
        {
            // The three default images and all shell icons go into this list.
            if (imageList == null)
            {
                throw new ArgumentNullException(nameof(imageList), @"NO image-list given!");
            }

            // An empty list is treated like null and rejected.
            if (extensions == null || extensions.Count == 0)
            {
                throw new ArgumentNullException(nameof(extensions), @"NO file-extensions given!");
            }

            // The count of extensions is the scope's detail text.
            using (var scope = DmsRecorder.RecordScope(Reasons.DetailedDebug, OpCodes.UseCasePresentationModule.PrepareImageListFromExtensions,
                                                       $"count = {extensions.Count}", stateDetail: null, instance: this))
            {
                // add folder/folder-file-icons as default (no query of these icons required!)
                imageList.Images.Add(DefaultFolderImageKey, Resources.FI_Dokumentenablage_16x16);
                // The resource images are added before any shell query, so the default keys exist
                // for the fallback used below and for folder nodes.
                imageList.Images.Add(DefaultSubFolderImageKey, Resources.FI_Dokumentenablage_Datei_16x16);
                // DefaultDocumentImageKey is the fallback for every extension without an icon.
                imageList.Images.Add(DefaultDocumentImageKey, Resources.FI_Datei_16x16);

                // now query the icons for all file-extensions
                foreach (string extension in extensions)
                {
                    // Each predefined extension is queried through the shell before the dialog is
                    // shown.
                    scope.RecordInformation("querying image for " + extension + "...");
                    // A null result means no bitmap was added for this extension.
                    string imageKey = QueryDocumentIcon(imageList, extension);
                    scope.RecordInformation("querying DONE -> imageKey = " + imageKey);

                    // Extensions without an icon still get an entry, so later lookups do not query
                    // them again.
                    if (string.IsNullOrEmpty(imageKey))
                    {
                        // use default key
                        imageKey = DefaultDocumentImageKey;
                    }

                    // Skips extensions already mapped, for example when the same dialog instance
                    // is shown again and the dictionary still holds the earlier run's keys.
                    if (IconImageKeys.ContainsKey(extension) == false)
                    {
                        // add information
                        IconImageKeys.Add(extension, imageKey);
                        // Recorded only when a new mapping is added.
                        scope.RecordInformation("extenion " + extension + " ADDED with '" + imageKey + "'");
                    }
                }
            }
        }

        /// <summary>
        /// CHECK or UNCHECK all (recursive) (sub-)nodes with new state.
        /// </summary>
        /// <param name="checkState">Check-state to be set for all (sub-)nodes of given node collection.</param>
        /// <param name="nodes">Collection of (sub)-nodes to be updated.</param>
        private void SetCheckStateForDescendants(bool checkState, TreeNodeCollection nodes)
        {
            // The node count may be null, and the recorded text then shows it as empty.
            using (var scope = DmsRecorder.RecordScope(Reasons.DetailedDebug, OpCodes.UseCasePresentationModule.SetCheckStateForDescendants,
                                                       $"count nodes = {nodes?.Count}", stateDetail: null, instance: this))
            {
                // A null or empty collection does nothing.
                if (nodes != null && nodes.Count > 0)
                {
                    // Only direct children are set here. Setting Checked raises AfterCheck for
                    // each child, and OnDocStructureAfterCheck cascades again for child folders,
                    // so the state reaches every depth.
                    foreach (TreeNode node in nodes)
                    {
                        // Each assignment re-enters OnDocStructureAfterCheck through the tree's
                        // event.
                        node.Checked = checkState;
                        // Recorded once per node, at every depth the cascade reaches.
                        scope.RecordInformation($"check-state {checkState} SET for node {node.Text}");
                    }
                }
            }
        }

        /// <summary>
        /// Check whether the given node references a document-folder.
        /// </summary>
        /// <param name="node">Tree-node as reference for a document-folder.</param>
        /// <returns><c>true</c> when node references a document-folder, <c>false</c> otherwise.</returns>
        private bool IsFolderNode(TreeNode node)
        {
            // Stays false for null nodes, untagged nodes and nodes without a document.
            bool isFolder = false;
            // The null-conditional lets the check handlers pass a possibly null node.
            if (node?.Tag is OiSelectedSubDocument selection)
            {
                // The property service is asked only when a document exists.
                if (selection.SelectedSubDocument != null && DocumentPropertyAccess.GetDocumentType(selection.SelectedSubDocument) == DocumentType.Folder)
                {
                    // Only folder-type documents set this.
                    isFolder = true;
                }
            }

            // True only for tagged folder nodes.
            return isFolder;
        }

        /// <summary>
        /// Attach mouse-double-click event when in single select mode.
        /// </summary>
        private void AttachMouseDoubleClickInSingleSelect()
        {
            // do only in single-select
            if (treeViewDocStructure.CheckBoxes == false)
            {
                // Double-click confirms only in single-select mode; in checkbox mode it does
                // nothing beyond the tree's own behavior. CheckBoxes is set before ShowDialog, so
                // the mode is known when OnLoad runs this.
                treeViewDocStructure.NodeMouseDoubleClick += OnDocStructureNodeDoubleClick;
            }
        }

        /// <summary>
        /// Detach mouse-double-click event when in single select mode.
        /// </summary>
        private void DetachMouseDoubleClickInSingleSelect()
        {
            // do only in single-select
            if (treeViewDocStructure.CheckBoxes == false)
            {
                // Uses the same test as attaching, so it removes exactly the handler that was
                // added as long as CheckBoxes has not changed in between.
                treeViewDocStructure.NodeMouseDoubleClick -= OnDocStructureNodeDoubleClick;
            }
        }

        /// <summary>
        /// Set information about a selected sub-document (the current selection).
        /// </summary>
        /// <param name="selectedSubDocument">Selected sub-document.</param>
        private void SetSelectedSubDocument(OiSelectedSubDocument selectedSubDocument)
        {
            // Called only with a node's tag, which must be an OiSelectedSubDocument.
            if (selectedSubDocument == null)
            {
                throw new ArgumentNullException(nameof(selectedSubDocument), @"NO selected sub-doc given");
            }

            // The selection's text form is the scope's detail.
            using (var scope = DmsRecorder.RecordScope(Reasons.DetailedDebug, OpCodes.UseCasePresentationModule.SetSelectedSubDocument,
                                                       selectedSubDocument.ToString(), stateDetail: null, instance: this))
            {
                // Replaces any earlier selection with a new list holding just this entry.
                SelectedSubDocuments = new List<OiSelectedSubDocument> {selectedSubDocument};

                // Recorded once the new selection is in place.
                scope.RecordInformation("SELECTED sub-doc SET!");
            }
        }

        /// <summary>
        /// Set information about a sub-document selections (the current selections)
        /// </summary>
        /// <param name="selectedSubDocs">Sub-document selections.</param>
        private void SetSelectedSubDocuments(IList<OiSelectedSubDocument> selectedSubDocs)
        {
            // An empty list is rejected like null; the caller stores nothing when no document was
            // checked.
            if (selectedSubDocs == null || selectedSubDocs.Count == 0)
            {
                // DeriveSelectedSubDocuments checks the count first, so this is not reached from
                // it.
                throw new ArgumentNullException(nameof(selectedSubDocs), "NO sub-docs selected!");
            }

            // Stores the caller's list reference itself, not a copy.
            SelectedSubDocuments = selectedSubDocs;
        }

        /// <summary>
        /// Set information about the selected sub-documents to the default (<c>null</c>).
        /// </summary>
        private void ResetSelectedSubDocuments()
        {
            // Null is the "nothing selected" state that SelectSubDocuments returns.
            SelectedSubDocuments = default(IList<OiSelectedSubDocument>);
        }
        #endregion

        #region Event-Handling

        /// <summary>
        /// Event-handling for clicking the OK-button.
        /// </summary>
        /// <param name="sender">Sender of event.</param>
        /// <param name="e">Event-arguments.</param>
        private void OnButtonOkClicked(object sender, EventArgs e)
        {
            // do we need a multiple select?
            if (treeViewDocStructure.CheckBoxes)
            {
                // get selection
                DeriveSelectedSubDocuments();
            }

            // close the dialog
            Close();
        }

        /// <summary>
        /// Event-handling for clicking the Cancel-button.
        /// </summary>
        /// <param name="sender">Sender of event.</param>
        /// <param name="e">Event-arguments.</param>
        private void OnButtonCancelClicked(object sender, EventArgs e)
        {
            // reset selection
            ResetSelectedSubDocuments();

            // close the dialog
            Close();
        }

        /// <summary>
        /// Event-handling for selecting tree-node in the document-structure.
        /// </summary>
        /// <param name="sender">Sender of event.</param>
        /// <param name="e">Event-arguments.</param>
        private void OnDocStructureAfterSelect(object sender, TreeViewEventArgs e)
        {
            // Selection events without a node are ignored.
            if (e?.Node != null)
            {
                // The node's full path is the scope's detail text.
                using (var scope = DmsRecorder.RecordScope(Reasons.DetailedDebug, OpCodes.UseCasePresentationModule.OnDocStructureAfterSelect,
                                                           e.Node.FullPath, stateDetail: null, instance: this))
                {
                    // in mulple select the selection is derived when clicking the Ok-button
                    if (treeViewDocStructure.CheckBoxes)
                    {
                        // In checkbox mode, selection only moves the highlight; the result is
                        // collected when OK is pressed.
                        scope.RecordInformation("MULTIPLE-select");
                        // Leaving the using block here still ends the recorder scope.
                        return;
                    }

                    // we should derive selected element
                    scope.RecordInformation("SINGLE-select");
                    // Updates the preview and stores the single selection on every selection
                    // change.
                    DeriveSelectedDocumentFromNode(e.Node, scope);
                }
            }
        }

        /// <summary>
        /// Event-handling for checking tree-node in the document-structure.
        /// </summary>
        /// <param name="sender">Sender of event.</param>
        /// <param name="e">Event-arguments.</param>
        private void OnDocStructureAfterCheck(object sender, TreeViewEventArgs e)
        {
            // The path falls back to "<null>" when no node is given.
            using (var scope = DmsRecorder.RecordScope(Reasons.DetailedDebug, OpCodes.UseCasePresentationModule.OnDocStructureAfterCheck,
                                                       e?.Node?.FullPath ?? "<null>", stateDetail: null, instance: this))
            {
                // Only folder nodes cascade; checking a document changes just that node.
                if (IsFolderNode(e?.Node))
                {
                    // cascade checked state to descendant nodes
                    bool state = e?.Node?.Checked ?? false;
                    // Children take the folder's new state, and child folders cascade on through
                    // their own AfterCheck events.
                    SetCheckStateForDescendants(state, e?.Node?.Nodes);

                    // Recorded once per folder whose state was passed down.
                    scope.RecordInformation($"check-state {state} APPLIED!");
                }
            }
        }

        /// <summary>
        /// Event-handling for a double-click onto a single select tree-node
        /// </summary>
        /// <param name="sender">Sender of events.</param>
        /// <param name="e">Event-arguments.</param>
        /// <remarks>This event and method is only attached and active when tree-view is NO multiple-choice!</remarks>
        private async void OnDocStructureNodeDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // Attached only in single-select mode.
            using (var scope = DmsRecorder.RecordScope(Reasons.Information, OpCodes.UseCasePresentationModule.OnDocStructureNodeDoubleClick,
                                                       null, stateDetail: null, instance: this))
            {
                // Double-clicking a folder does nothing here, so the tree's own expand or collapse
                // is left alone.
                if (e?.Node != null && IsFolderNode(e.Node) == false)
                {
                    // Recorded before the selection is derived.
                    scope.RecordInformation($"ELEMENTARY node {e.Node} doube-clicked...");

                    // get the data for the selected document
                    DeriveSelectedDocumentFromNode(e.Node, scope);

                    // sync with main thread might fail some times -> so we better post/delay(20) for Ok-button-click
                    if (SynchronizationContext.Current != null)
                    {
                        // post click of Ok-button to main-thread
                        SynchronizationContext.Current.Post(state => { buttonOk.PerformClick(); }, null);
                        // The posted click runs on the UI thread after the current mouse event has
                        // finished.
                        scope.RecordInformation("Ok-button-click POSTED...");
                    }
                    else
                    {
                        // delay click on Ok-button to allow gathering of 'Ok'
                        await Task.Delay(20);
                        // buttonOk carries DialogResult.OK, so this click runs OnButtonOkClicked
                        // and ends ShowDialog with OK.
                        buttonOk.PerformClick();
                        // Recorded after the click has run.
                        scope.RecordInformation("Ok-button-click PERFORMED after delay...");
                    }
                }
            }
        }
        #endregion

        #region Designer

        /// <summary>
        /// Designer container, released in Dispose(bool) when it holds components.
        /// </summary>
        private IContainer components = null;
        private TableLayoutPanel tableLayoutBackground;
        /// <summary>
        /// Its DialogResult is OK and it is the form's AcceptButton, so a click or Enter runs
        /// OnButtonOkClicked and ends ShowDialog with OK.
        /// </summary>
        private Button buttonOk;
        /// <summary>
        /// Its DialogResult is Cancel and it is the CancelButton, so Escape runs the same reset as
        /// a click.
        /// </summary>
        private Button buttonCancel;
        /// <summary>
        /// CheckBoxes on this tree is the single switch between single-select and multi-select
        /// behavior throughout the class.
        /// </summary>
        private TreeView treeViewDocStructure;
        private Label label1;
        private Label labelDocSubject;
        private Label label2;
        /// <summary>
        /// Shows the image of the node chosen in single-select mode, looked up in the shared image
        /// list.
        /// </summary>
        private PictureBox pictureBoxDocument;
        /// <summary>
        /// Shows the chosen document's node text, or the fallback text when a folder holds no
        /// document.
        /// </summary>
        private Label labelSelectDocument;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Only the designer's component container is released here.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // Continues disposal in the base form.
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(SubDocumentSelectionDialog));
            this.tableLayoutBackground = new TableLayoutPanel();
            this.buttonOk = new Button();
            this.buttonCancel = new Button();
            this.treeViewDocStructure = new TreeView();
            this.label1 = new Label();
            this.labelDocSubject = new Label();
            this.label2 = new Label();
            this.pictureBoxDocument = new PictureBox();
            this.labelSelectDocument = new Label();
            this.tableLayoutBackground.SuspendLayout();
            ((ISupportInitialize)(this.pictureBoxDocument)).BeginInit();
            this.SuspendLayout();
            // 
            // tableLayoutBackground
            // 
            this.tableLayoutBackground.ColumnCount = 7;
            this.tableLayoutBackground.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 10F));
            this.tableLayoutBackground.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20F));
            this.tableLayoutBackground.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableLayoutBackground.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20F));
            this.tableLayoutBackground.ColumnStyles.Add(new ColumnStyle());
            this.tableLayoutBackground.ColumnStyles.Add(new ColumnStyle());
            this.tableLayoutBackground.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 10F));
            this.tableLayoutBackground.Controls.Add(this.buttonOk, 4, 8);
            this.tableLayoutBackground.Controls.Add(this.buttonCancel, 5, 8);
            this.tableLayoutBackground.Controls.Add(this.treeViewDocStructure, 1, 4);
            this.tableLayoutBackground.Controls.Add(this.label1, 1, 1);
            this.tableLayoutBackground.Controls.Add(this.labelDocSubject, 1, 2);
            this.tableLayoutBackground.Controls.Add(this.label2, 1, 5);
            this.tableLayoutBackground.Controls.Add(this.pictureBoxDocument, 1, 6);
            this.tableLayoutBackground.Controls.Add(this.labelSelectDocument, 2, 6);
            this.tableLayoutBackground.Dock = DockStyle.Fill;
            this.tableLayoutBackground.Location = new Point(0, 0);
            this.tableLayoutBackground.Name = "tableLayoutBackground";
            this.tableLayoutBackground.RowCount = 10;
            this.tableLayoutBackground.RowStyles.Add(new RowStyle(SizeType.Absolute, 10F));
            this.tableLayoutBackground.RowStyles.Add(new RowStyle());
            this.tableLayoutBackground.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            this.tableLayoutBackground.RowStyles.Add(new RowStyle(SizeType.Absolute, 10F));
            this.tableLayoutBackground.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tableLayoutBackground.RowStyles.Add(new RowStyle());
            this.tableLayoutBackground.RowStyles.Add(new RowStyle());
            this.tableLayoutBackground.RowStyles.Add(new RowStyle(SizeType.Absolute, 10F));
            this.tableLayoutBackground.RowStyles.Add(new RowStyle());
            this.tableLayoutBackground.RowStyles.Add(new RowStyle(SizeType.Absolute, 10F));
            this.tableLayoutBackground.Size = new Size(384, 362);
            this.tableLayoutBackground.TabIndex = 0;
            // 
            // buttonOk
            // 
            this.buttonOk.DialogResult = DialogResult.OK;
            this.buttonOk.Location = new Point(168, 329);
            this.buttonOk.Margin = new Padding(0, 0, 3, 0);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new Size(100, 23);
            this.buttonOk.TabIndex = 1;
            this.buttonOk.Text = "&OK";
            this.buttonOk.UseVisualStyleBackColor = true;
            this.buttonOk.Click += new EventHandler(this.OnButtonOkClicked);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Location = new Point(274, 329);
            this.buttonCancel.Margin = new Padding(3, 0, 0, 0);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new Size(100, 23);
            this.buttonCancel.TabIndex = 2;
            this.buttonCancel.Text = "&Abbrechen";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new EventHandler(this.OnButtonCancelClicked);
            // 
            // treeViewDocStructure
            // 
            this.tableLayoutBackground.SetColumnSpan(this.treeViewDocStructure, 5);
            this.treeViewDocStructure.Dock = DockStyle.Fill;
            this.treeViewDocStructure.Location = new Point(10, 53);
            this.treeViewDocStructure.Margin = new Padding(0);
            this.treeViewDocStructure.Name = "treeViewDocStructure";
            this.treeViewDocStructure.Size = new Size(364, 226);
            this.treeViewDocStructure.TabIndex = 0;
            this.treeViewDocStructure.AfterCheck += new TreeViewEventHandler(this.OnDocStructureAfterCheck);
            this.treeViewDocStructure.AfterSelect += new TreeViewEventHandler(this.OnDocStructureAfterSelect);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.tableLayoutBackground.SetColumnSpan(this.label1, 4);
            this.label1.Location = new Point(13, 10);
            this.label1.Name = "label1";
            this.label1.Size = new Size(124, 13);
            this.label1.TabIndex = 3;
            this.label1.Text = "Struktur des Dokuments:";
            // 
            // labelDocSubject
            // 
            this.labelDocSubject.AutoSize = true;
            this.tableLayoutBackground.SetColumnSpan(this.labelDocSubject, 5);
            this.labelDocSubject.Dock = DockStyle.Fill;
            this.labelDocSubject.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.labelDocSubject.Location = new Point(13, 23);
            this.labelDocSubject.Name = "labelDocSubject";
            this.labelDocSubject.Size = new Size(358, 20);
            this.labelDocSubject.TabIndex = 4;
            this.labelDocSubject.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.tableLayoutBackground.SetColumnSpan(this.label2, 4);
            this.label2.Location = new Point(10, 284);
            this.label2.Margin = new Padding(0, 5, 3, 3);
            this.label2.Name = "label2";
            this.label2.Size = new Size(170, 13);
            this.label2.TabIndex = 5;
            this.label2.Text = "Aktuell selektiertes Teil-Dokument:";
            // 
            // pictureBoxDocument
            // 
            this.pictureBoxDocument.Dock = DockStyle.Fill;
            this.pictureBoxDocument.Location = new Point(10, 300);
            this.pictureBoxDocument.Margin = new Padding(0);
            this.pictureBoxDocument.Name = "pictureBoxDocument";
            this.pictureBoxDocument.Size = new Size(20, 19);
            this.pictureBoxDocument.SizeMode = PictureBoxSizeMode.CenterImage;
            this.pictureBoxDocument.TabIndex = 6;
            this.pictureBoxDocument.TabStop = false;
            // 
            // labelSelectDocument
            // 
            this.labelSelectDocument.AutoSize = true;
            this.tableLayoutBackground.SetColumnSpan(this.labelSelectDocument, 4);
            this.labelSelectDocument.Dock = DockStyle.Fill;
            this.labelSelectDocument.Location = new Point(33, 303);
            this.labelSelectDocument.Margin = new Padding(3);
            this.labelSelectDocument.Name = "labelSelectDocument";
            this.labelSelectDocument.Size = new Size(338, 13);
            this.labelSelectDocument.TabIndex = 7;
            // 
            // SubDocumentSelectionDialog
            // 
            this.AcceptButton = this.buttonOk;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new Size(384, 362);
            this.Controls.Add(this.tableLayoutBackground);
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SubDocumentSelectionDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.Manual;
            this.Text = "Auswahl des Teildokuments...";
            this.tableLayoutBackground.ResumeLayout(false);
            this.tableLayoutBackground.PerformLayout();
            ((ISupportInitialize)(this.pictureBoxDocument)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
