/*
 * Joins the progress and waiting contracts and adds a Canceled notification event.
 */
using System;

namespace PeldeRel.Configuration.Interface.Waiting {
	public interface IWaitingProgress : IProgress, IWaiting, IDisposable {
		event EventHandler Canceled;
	}
}
