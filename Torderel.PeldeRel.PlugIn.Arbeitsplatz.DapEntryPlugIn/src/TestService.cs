/*
 * Registers a small service under ITestService through the Service attribute; reading its property
 * always returns the fixed text "Test", whatever was last assigned.
 */
using Torderel.Framework.PlugInModel;

namespace Torderel.PeldeRel.PlugIn.Arbeitsplatz.DapEntryPlugIn
{
    [Service(typeof(ITestService))]
    public sealed class TestService : ITestService
    {
        private string sampleField1;

        public string SampleProperty1
        {
            get
            {
                return "Test";
            }
            set
            {
                this.sampleField1 = value;
            }
        }

        public void SampleMethod1()
        {

        }
    }
}
