/*
 * Stand-in for the host framework's description of a plug-in given by its assembly
 * (Torderel.Framework.PlugInModel.AssemblyPlugIn): name and assembly file.
 */
namespace Torderel.Framework.PlugInModel
{
    public class AssemblyPlugIn
    {
        public AssemblyPlugIn(string name, string assemblyFile)
        {
            Name = name;
            AssemblyFile = assemblyFile;
        }

        public string Name { get; }

        public string AssemblyFile { get; }
    }
}
