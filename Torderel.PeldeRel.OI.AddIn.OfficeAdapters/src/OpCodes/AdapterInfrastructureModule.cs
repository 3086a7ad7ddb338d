/*
 * Defines the trace operation codes used by the COM message filter, one for each callback plus
 * registration and revocation. Each field is built by Create from the shared DomainIntegration,
 * ComponentIntegration3 and ComponentIntegration4 values, the AdapterInfrastructure module number
 * and a code from 1 to 5, so a traced scope can be matched to its operation.
 */
using Torderel.PeldeRel.AppComponents.Interfaces.OpCodes;

using Torderel.PeldeRel.OI.AddIn.OfficeAdapters.OpCodes;

using Torderel.Framework.Diagnostics.RealTimeTracing;

namespace Torderel.PeldeRel.OI.AddIn.OfficeAdapters.OpCodes
{
	/// <summary>
	/// Offers the RTT-OPCodes for infrastructure-related stuff of this component for OPECXEL etc.!
	/// </summary>
	public sealed class AdapterInfrastructureModule : OfficeIntegrationComponent
	{
		/// <summary>
		/// RTT-generator.
		/// </summary>
		/// <param name="code">RTT-Code.</param>
		/// <param name="tags">RTT-Tags.</param>
		/// <returns>RTT-Code for given parameters.</returns>
		private static OPCode Create(int code, OPCodeTags tags = OPCodeTags.None)
		{
			// MODULE is cast to int here, so the module number becomes part of every code this
			// class creates.
			return new OPCode(DomainIntegration, ComponentIntegration3, ComponentIntegration4, (int)MODULE, code, tags);
		}

		/// <summary>
		/// As a constant it is fixed at compile time, so the static field initializers that call
		/// Create can use it even though it is declared after Create.
		/// </summary>
		private const Module MODULE = Module.AdapterInfrastructure;

		/// <summary>
		/// HandleInComingCall from IMessageFilter!
		/// </summary>
		public static readonly OPCode HandleInComingCall = Create(1);

		/// <summary>
		/// RetryRejectedCall from IMessageFilter!
		/// </summary>
		public static readonly OPCode RetryRejectedCall = Create(2);

		/// <summary>
		/// MessagePending from IMessageFilter!
		/// </summary>
		public static readonly OPCode MessagePending = Create(3);

		/// <summary>
		/// Registration of the COM-message-filter!
		/// </summary>
		public static readonly OPCode RegisterMessageFilter = Create(4);

		/// <summary>
		/// Revoke of the COM-message-filter!
		/// </summary>
		public static readonly OPCode RevokeMessageFilter = Create(5);
	}
}
