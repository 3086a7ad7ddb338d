/*
 * Smart-part form of a plain waiting window: keyed, builder-aware and shown as a window, with only
 * its display text added.
 */
using Torderel.Framework.ObjectBuilder;

using Torderel.Framework.Collections;
using Torderel.Framework.PresentationModel;
using Torderel.Framework.PresentationModel.SmartParts;

namespace PeldeRel.Configuration.Interface.Waiting {
	public interface IWaitingSmartPart : ISmartPart, IWindow, IKeyedObject, IBuilderAware {
		string Text { get; set; }
	}
}
