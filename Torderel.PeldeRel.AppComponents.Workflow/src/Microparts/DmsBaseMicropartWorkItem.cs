/*
 * Provides a common base for micropart work items: it lazily fetches and caches framework services
 * from the work item's Services container and offers two helpers for derived classes. Each service
 * property queries the container on first read and keeps the result in a private field. A null
 * result is not cached, so the next read queries again. ToSmartPartControl turns a smart part into
 * the object the UI can host, and FormatResourceString reads a text from a fixed resource set and
 * fills its placeholders.
 */
using System;
using Torderel.Framework.WorkItemModel;
using Torderel.Framework.Core;
using Torderel.Framework.PresentationModel;
using Torderel.Framework.PresentationModel.SmartParts;
using Torderel.Framework.Utility.Generic;
using Torderel.Framework.Diagnostics;
using Torderel.Framework.PresentationModel.WindowManager;
using Torderel.Framework.PresentationModel.Workspaces;
using Torderel.Framework.AppContainer;
using Torderel.Framework.Collections;
using Torderel.Framework.Diagnostics.CommonLogging;
using Torderel.Framework.Capabilities;
using Torderel.Framework.Messages;
using Torderel.Framework.ResourceDataModel;
using Torderel.Framework.Interface;
using System.Windows.Forms;
using Torderel.PeldeRel.AppComponents.PrivateInterface;
using Torderel.PeldeRel.Shared.Interfaces;
using System.Globalization;
using Torderel.PeldeRel.AppComponents.PrivateInterface.Workflow.Microparts;

namespace Torderel.PeldeRel.AppComponents.Workflow.Microparts
{
    /// <summary>
    /// Base-Class für alle Micropart-Workitem-Klassen
    /// </summary>
    public abstract class DmsBaseMicropartWorkItem : UIWorkItem, IDmsMicropartWorkItem
    {
        /// <summary>
        /// Caches for the lazy properties; only the getters below assign them.
        /// </summary>
        ISmartPartManager _smartPartManager;
        IWorkspaceManager _workspaceManager;
        IResourceDataManager _resourceDataManager;
        ITypeCatalog _typecatalog;
        Torderel.Framework.Messages.IMessageManager _messageManager;

        /// <summary>
        /// Convert an instance of this type to <see cref="WorkItem"/>.
        /// As this type is derived from <see cref="UIWorkItem"/> this method can simply return this.
        /// </summary>
        /// <returns>This object</returns>
        public WorkItem AsWorkItem()
        {
            return this;
        }

        /// <summary>
        /// SmartParts-Manager
        /// </summary>
        protected ISmartPartManager SmartPartManager
        {
            get
            {
                // The null check makes the lookup run until a non-null result is stored; derived
                // classes should read the property, not the field.
                if (_smartPartManager == null)
                {
                    _smartPartManager = Services.Get<ISmartPartManager>();
                }
                return _smartPartManager;
            }
        }
        /// <summary>
        /// Workspace-Manager
        /// </summary>
        protected IWorkspaceManager WorkspaceManager
        {
            get
            {
                if (_workspaceManager == null)
                {
                    _workspaceManager = Services.Get<IWorkspaceManager>();
                }
                return _workspaceManager;
            }
        }

        /// <summary>
        /// Resource-Data-Manager
        /// </summary>
        protected IResourceDataManager ResourceDataManager
        {
            get
            {
                if (_resourceDataManager == null)
                {
                    _resourceDataManager = Services.Get<IResourceDataManager>();
                }
                return _resourceDataManager;
            }
        }

        /// <summary>
        /// Typecatalog
        /// </summary>
        protected ITypeCatalog TypeCatalog
        {
            get
            {
                if (_typecatalog == null)
                {
                    _typecatalog = Services.Get<ITypeCatalog>();
                }
                return _typecatalog;
            }
        }

        /// <summary>
        /// MessageManager
        /// </summary>
        protected IMessageManager MessageManager
        {
            get
            {
                if (_messageManager == null)
                {
                    _messageManager = Services.Get<IMessageManager>();
                }
                return _messageManager;
            }
        }

        /// <summary>
        /// Cast to Control or platform object
        /// </summary>
        /// <param name="smartPart"></param>
        /// <returns></returns>
        protected object ToSmartPartControl(ISmartPart smartPart)
        {
            // Stays null when the smart part is neither a Control nor an adapter, so callers
            // receive null rather than an exception in that case.
            object result = null;
            if (null == smartPart)
            {
                throw new ArgumentNullException("smartPart", "smartPart is <null>");
            }

            // Sollte das "Formular" ein Control sein dann wird einfach ein entsprechender Cast durchgeführt.
            if (smartPart is Control)
                result = smartPart as Control;
            else if (smartPart.IsAdapter)
                result = smartPart.PlatformObject;

            return result;
        }

        /// <summary>
        /// Formatieren von Resource-Text.
        /// Wenn als Resource-Text "Hallo {0}!" hinterlegt ist, so wird bei <code>FormatResourceString("TestMessage", "Welt");</code>
        /// "Hallo Welt!" als zurückgegebenen werden.
        /// </summary>
        /// <param name="resourceKey">Schlüssel für Resource</param>
        /// <param name="arguments">optionale Parameter</param>
        /// <returns>formatierter, fertiger Text</returns>
        protected string FormatResourceString(string resourceKey, params object[] arguments)
        {
            if (String.IsNullOrEmpty(resourceKey))
                throw new ArgumentNullException("resourceKey", "NO resource-key given!");

            // The text is always read from this one resource set, so keys from other sets cannot
            // be used here.
            var result = ResourceDataManager.Get<string>(resourceKey, "Torderel.PeldeRel.AppComponents.Microparts.Resources.Text");
            // Formatting is skipped when the text is empty or no arguments are given, so a call
            // without arguments returns a stored text with literal braces unchanged. With
            // arguments, placeholders are filled using the current culture, so a number like
            // 1234.5 is written with that culture's separators.
            if (!String.IsNullOrEmpty(result) && arguments.Length > 0) {
                result = String.Format(CultureInfo.CurrentCulture, result, arguments);
            }

            return result;
        }

    }
}
