/*
 * Installs itself as the calling thread's COM message filter when constructed and puts the
 * previous filter back when disposed, so that outgoing COM calls rejected by a busy server are
 * retried instead of failing. The constructor must run on an STA thread. Registration stores the
 * filter it replaced in OldMessageFilter and sets IsRegistered, and revocation reads both of them
 * back. The three IOleMessageFilter callbacks each return a fixed answer and open a trace scope
 * that records their arguments and result.
 */
using Torderel.PeldeRel.OI.AddIn.OfficeAdapters.OpCodes;

using Torderel.PeldeRel.Shared.Interfaces.Recorder.Implementation;

using System;
using System.Runtime.InteropServices;
using System.Threading;

#pragma warning disable SA1649 // File name should match first type name

namespace Torderel.PeldeRel.OI.AddIn.OfficeAdapters
{
	/// <summary>
	/// Workaround to prevent errors like the following 'Call was rejected by callee'
	/// </summary>
	public sealed class ExcelComMessageFilter : IOleMessageFilter, IDisposable
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ExcelComMessageFilter"/> class.
		/// </summary>
		/// <exception cref="InvalidOperationException">COM-message-filter can only be set in STA-thread!</exception>
		public ExcelComMessageFilter()
		{
			this.RegisterMessageFilter();
		}

		/// <summary>
		/// Handles the in coming call.
		/// </summary>
		/// <param name="dwCallType">Type of the dw call.</param>
		/// <param name="htaskCaller">The htask caller.</param>
		/// <param name="dwTickCount">The dw tick count.</param>
		/// <param name="lpInterfaceInfo">The lp interface information.</param>
		/// <returns></returns>
		public int HandleInComingCall([In] uint dwCallType, [In] IntPtr htaskCaller, [In] uint dwTickCount, [In, MarshalAs(UnmanagedType.LPArray)] InterfaceInfo[] lpInterfaceInfo)
		{
			// 0 is SERVERCALL_ISHANDLED, so every incoming call is accepted no matter its type or
			// how long it has waited.
			var value = 0;

			using (var scope = DmsRecorder.RecordScope(Reasons.Detail, OpCodes.AdapterInfrastructureModule.HandleInComingCall, string.Format("call-type = {0} | ticks = {1}", dwCallType, dwTickCount), tag: this))
			{
				scope.SetScopeReturnValue(string.Format("result = {0}", value));
			}

			return value;
		}

		/// <summary>
		/// Retries the rejected call.
		/// </summary>
		/// <param name="htaskCallee">The htask callee.</param>
		/// <param name="dwTickCount">The dw tick count.</param>
		/// <param name="dwRejectType">Type of the dw reject.</param>
		/// <returns></returns>
		public int RetryRejectedCall([In] IntPtr htaskCallee, [In] uint dwTickCount, [In] uint dwRejectType)
		{
			// -1 tells COM to cancel the call, so the caller gets the rejection as an error for
			// every reject type except the one tested below.
			var value = -1;

			using (var scope = DmsRecorder.RecordScope(Reasons.Detail, OpCodes.AdapterInfrastructureModule.RetryRejectedCall, string.Format("reject-type = {0} | ticks = {1}", dwRejectType, dwTickCount), tag: this))
			{
				// A non-negative return is the number of milliseconds COM waits before it retries,
				// so a busy server is asked again about once a second until it accepts.
				if (dwRejectType == 2)
				{
					// flag = SERVERCALL_RETRYLATER(all method-calls of the method-filter-interface expect a return value of multi-thread-apartment-state seem this thread should retry its call)
					value = 1000;
				}

				scope.SetScopeReturnValue(string.Format("result = {0}", value));
			}

			return value;
		}

		/// <summary>
		/// Messages the pending.
		/// </summary>
		/// <param name="htaskCallee">The htask callee.</param>
		/// <param name="dwTickCount">The dw tick count.</param>
		/// <param name="dwPendingType">Type of the dw pending.</param>
		/// <returns></returns>
		public int MessagePending([In] IntPtr htaskCallee, [In] uint dwTickCount, [In] uint dwPendingType)
		{
			// 2 is PENDINGMSG_WAITDEFPROCESS: while an outgoing call waits, pending window
			// messages get default processing and the call keeps waiting.
			var value = 2;

			using (var scope = DmsRecorder.RecordScope(Reasons.Detail, OpCodes.AdapterInfrastructureModule.MessagePending, string.Format("pending-type = {0} | ticks = {1}", dwPendingType, dwTickCount), tag: this))
			{
				scope.SetScopeReturnValue(string.Format("result = {0}", value));
			}

			return value;
		}

		/// <summary>
		/// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
		/// </summary>
		public void Dispose()
		{
			// There is no finalizer, so the previous filter is only restored when Dispose is
			// called explicitly.
			this.Dispose(true);
		}

		private IOleMessageFilter OldMessageFilter
		{
			get;
			set;
		}

		private bool IsRegistered
		{
			get;
			set;
		}

		private void Dispose(bool disposing)
		{
			if (disposing)
			{
				this.RevokeMessageFilter();
			}
		}

		private void RegisterMessageFilter()
		{
			// CoRegisterMessageFilter only works in a single-threaded apartment, and this check
			// runs before the trace scope opens, so this failure is not traced.
			if (Thread.CurrentThread.GetApartmentState() != ApartmentState.STA)
			{
				throw new InvalidOperationException("COM-message-filter can only be set in STA-thread!");
			}

			using (var scope = DmsRecorder.RecordScope(Reasons.Info, OpCodes.AdapterInfrastructureModule.RegisterMessageFilter, tag: this))
			{
				IOleMessageFilter old;
				// old receives the filter that was installed before, which is null when none was.
				var status = NativeMethods.CoRegisterMessageFilter(this, out old);

				// On a failing HRESULT, OldMessageFilter and IsRegistered stay unset, so a later
				// Dispose does nothing.
				if (status != 0)
				{
					throw new InvalidOperationException("COM message-filter could NOT be registered!");
				}

				scope.RecordInformation("Registering COM message-filter SUCCESSFULL!");

				this.OldMessageFilter = old;

				scope.RecordInformation("old message-filter = " + (this.OldMessageFilter != null ? "OK" : "<null>"));

				// Set last, so the flag is true only after a successful registration.
				this.IsRegistered = true;
			}
		}

		private void RevokeMessageFilter()
		{
			using (var scope = DmsRecorder.RecordScope(Reasons.Info, OpCodes.AdapterInfrastructureModule.RevokeMessageFilter, string.Format("registered = {0}", this.IsRegistered), tag: this))
			{
				if (this.IsRegistered)
				{
					IOleMessageFilter supplied;
					// Reinstalls the previous filter (null removes filtering entirely), and
					// supplied receives this instance. The status is only traced, and the state
					// below is cleared whatever it is.
					var status = NativeMethods.CoRegisterMessageFilter(this.OldMessageFilter, out supplied);

					scope.RecordInformation(string.Format("revoke-result = {0}", status));

					// Only a COM wrapper is released. A managed previous filter is just dropped.
					if (this.OldMessageFilter != null && Marshal.IsComObject(this.OldMessageFilter))
					{
						Marshal.ReleaseComObject(this.OldMessageFilter);

						scope.RecordInformation("OLD message-filter RELEASED!");
					}

					// Clearing both values makes a second Dispose skip the revoke.
					this.OldMessageFilter = null;
					this.IsRegistered = false;

					scope.RecordInformation("current message-filter RESET");
				}
			}
		}
	}
}
