/*
 * Wraps a late-bound COM server pool object and logs every access through DmsRecorder. Each
 * getter, setter and method opens a recorder scope with Reasons.GenericComCalls, its own op code
 * and a "get", "set" or empty label. It stores a value on the scope and disposes the scope when
 * the using block ends, whether the COM call returned or threw.
 */
namespace Torderel.PeldeRel.Shared.Saperion.LowLevel.Api
{
	using Shared.Interfaces.Recorder;
	using Shared.Interfaces.Recorder.Implementation;

	public class ServerPool:LateBoundComObject,IServerPool
	{
		public ServerPool( object o )
			: base( o )
		{
		}

		#region IServerPool Members

		public int MaxUse
		{
			get {
				using (var scope = DmsRecorder.RecordScope(Reasons.GenericComCalls, OpCodes.ServerPoolModule.MaxUse, "get")) {
					// Unboxing needs the COM value to be a boxed int; any other type throws
					// InvalidCastException before a value is set on the scope.
					var result = (int) this["MaxUse"];
					scope.SetScopeReturnValue(result);
					return result;
				}
			}

			set {
				using (var scope = DmsRecorder.RecordScope(Reasons.GenericComCalls, OpCodes.ServerPoolModule.MaxUse, "set")) {
					// The incoming value is set on the scope before the COM write is attempted, so
					// it is there even if the write throws.
					scope.SetScopeReturnValue(value);
					this["MaxUse"] = value;
				}
			}
		}

		public bool MaxUsePercent
		{
			get {
				using (var scope = DmsRecorder.RecordScope(Reasons.GenericComCalls, OpCodes.ServerPoolModule.MaxUsePercent, "get")) {
					var result = (bool) this["MaxUsePercent"];
					scope.SetScopeReturnValue(result);
					return result;
				}
			}

			set {
				using (var scope = DmsRecorder.RecordScope(Reasons.GenericComCalls, OpCodes.ServerPoolModule.MaxUsePercent, "set")) {
					scope.SetScopeReturnValue(value);
					this["MaxUsePercent"] = value;
				}
			}
		}

		public string Name
		{
			get {
				using (var scope = DmsRecorder.RecordScope(Reasons.GenericComCalls, OpCodes.ServerPoolModule.Name, "get")) {
					var result = (string) this["Name"];
					scope.SetScopeReturnValue(result);
					return result;
				}
			}

			set {
				using (var scope = DmsRecorder.RecordScope(Reasons.GenericComCalls, OpCodes.ServerPoolModule.Name, "set")) {
					scope.SetScopeReturnValue(value);
					this["Name"] = value;
				}
			}
		}

		public IMedium Medium
		{
			get {
				using (var scope = DmsRecorder.RecordScope(Reasons.GenericComCalls, OpCodes.ServerPoolModule.Medium, "get")) {
					// Only whether a wrapper came back is logged, as "success" or "fail", not the
					// medium object itself.
					var result = Api.Medium.CreateObject(this["Medium"]);
					scope.SetScopeReturnValue(result != null ? "success" : "fail");
					return result;
				}
			}
		}

		public bool Refresh()
		{
			using (var scope = DmsRecorder.RecordScope(Reasons.GenericComCalls, OpCodes.ServerPoolModule.Refresh, "")) {
				// The cast throws InvalidCastException if Invoke returns anything other than a
				// boxed bool.
				var result = (bool) Invoke("Refresh");
				scope.SetScopeReturnValue(result);
				return result;
			}
		}

		public bool Delete()
		{
			using (var scope = DmsRecorder.RecordScope(Reasons.GenericComCalls, OpCodes.ServerPoolModule.Delete, "")) {
				var result = (bool) Invoke("Delete");
				scope.SetScopeReturnValue(result);
				return result;
			}
		}

		#endregion

		#region Dynamically create API object

		/// <summary>
		/// Maps a null COM reference to null instead of wrapping it.
		/// </summary>
		internal static IServerPool CreateObject( object o )
		{
			if( o == null ) {
				return null;
			}
			return new ServerPool( o );
		}

		#endregion
	}
}
