/*
 * Smart-part form of a waiting progress dialog: a keyed, builder-aware window that reports
 * progress steps and raises Canceled.
 */
using Torderel.Framework.ObjectBuilder;

using System;

using Torderel.Framework.Collections;
using Torderel.Framework.PresentationModel;
using Torderel.Framework.PresentationModel.SmartParts;

namespace PeldeRel.Configuration.Interface.Waiting {
	public interface IWaitingProgressSmartPart : ISmartPart, IProgress, IWaitingSmartPart, IWindow, IKeyedObject, IBuilderAware {
		event EventHandler Canceled;
	}
}
