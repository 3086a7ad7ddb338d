/*
 * Gives each traced operation of the composite data model service a fixed OPCode that tracing
 * calls can refer to. Each public field is built once, when the class is first initialized, by
 * passing a per-operation number to the private Create helper. Create supplies the shared domain
 * and the argument values specific to this class. The field initializers run in declaration order,
 * but none reads another, so reordering them would not change any code.
 */
using Torderel.Framework.Diagnostics.RealTimeTracing;

namespace Torderel.PeldeRel.Shared.Base.Data.OpCodes
{
    /// <summary>
    /// Contains types and methods for monitoring execution of module: cl_Dms_Dat_CompSrv
    /// </summary>
    public sealed class DataModelCompositeServiceModule : SharedLayerDataComponent
    {
        /// <summary>
        /// Ties this class to its entry in the SharedLayerDataComponent.Module enumeration; as a
        /// const, the value is fixed at compile time and cannot be changed at run time.
        /// </summary>
        private const SharedLayerDataComponent.Module MODULE = SharedLayerDataComponent.Module.DmsDataModelCompositeService;
        /// <summary>
        /// Every code from this class shares OPDomain.Database and the leading arguments 9, 9, 3,
        /// and only the caller's number varies. Tags default to OPCodeTags.None because no field
        /// passes any. For example, Read = Create(3) yields new OPCode(OPDomain.Database, 9, 9, 3,
        /// 3, OPCodeTags.None). The numbers 1 to 8 are each used once, so no two fields here get
        /// identical arguments.
        /// </summary>
        private static OPCode Create(int code, OPCodeTags tags = OPCodeTags.None) { return new OPCode(OPDomain.Database, (int)Layer, 9, (int)MODULE, code, tags); }

        /// <summary>
        /// Monitoring definition for function: <see cref="Torderel.PeldeRel.Shared.Base.Data.DataModelCompositeService.GetInstance"/>
        /// </summary>
        public static readonly OPCode GetDataModelManager = Create(1);
        /// <summary>
        /// Monitoring definition for function: <see cref="Torderel.PeldeRel.Shared.Base.Data.DataModelCompositeService.ReadSingle"/>
        /// </summary>
        public static readonly OPCode ReadSingle = Create(2);
        /// <summary>
        /// Monitoring definition for function: <see cref="Torderel.PeldeRel.Shared.Base.Data.DataModelCompositeService.Read"/>
        /// </summary>
        public static readonly OPCode Read = Create(3);
        /// <summary>
        /// Monitoring definition for function: <see cref="Torderel.PeldeRel.Shared.Base.Data.DataModelCompositeService.ReadMultiple"/>
        /// </summary>
        public static readonly OPCode ReadMultiple = Create(4);
        /// <summary>
        /// Monitoring definition for function: <see cref="Torderel.PeldeRel.Shared.Base.Data.DataModelCompositeService.Update"/>
        /// </summary>
        public static readonly OPCode Update = Create(5);
        /// <summary>
        /// Monitoring definition for function: <see cref="Torderel.PeldeRel.Shared.Base.Data.DataModelCompositeService.Insert"/>
        /// </summary>
        public static readonly OPCode Insert = Create(6);
        /// <summary>
        /// Monitoring definition for function: <see cref="Torderel.PeldeRel.Shared.Base.Data.DataModelCompositeService.Delete"/>
        /// </summary>
        public static readonly OPCode Delete = Create(7);
        /// <summary>
        /// Monitoring definition for function: <see cref="Torderel.PeldeRel.Shared.Base.Data.DataModelCompositeService.Save"/>
        /// </summary>
        public static readonly OPCode Save = Create(8);
    }
}
