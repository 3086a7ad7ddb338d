/*
 * Stand-in for the host framework's operation code (Torderel.Framework.Diagnostics.RealTimeTracing
 * .OPCode): domain, application, component, module and number that name one traced operation. It
 * is written as "Domain.application.component.module.code".
 */
namespace Torderel.Framework.Diagnostics.RealTimeTracing
{
    public sealed class OPCode
    {
        public OPCode(OPDomain domain, int application, int component, int module, int code, OPCodeTags tags = OPCodeTags.None)
        {
            Domain = domain;
            Application = application;
            Component = component;
            Module = module;
            Code = code;
            Tags = tags;
        }

        /// <summary>A code built by name: the component (domain), its module (application), the functional area (component) and the module.</summary>
        public OPCode(OPDomain component, int compModule, System.Enum functional, System.Enum module, int code, OPCodeTags tags = OPCodeTags.None)
            : this(component, compModule, System.Convert.ToInt32(functional), System.Convert.ToInt32(module), code, tags)
        {
        }

        public OPDomain Domain { get; }

        public int Application { get; }

        public int Component { get; }

        public int Module { get; }

        public int Code { get; }

        public OPCodeTags Tags { get; }

        public override string ToString()
        {
            return string.Format("{0}.{1}.{2}.{3}.{4}", Domain, Application, Component, Module, Code);
        }
    }
}
