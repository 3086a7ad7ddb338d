/*
 * Stand-in for the host framework's description of a plug-in given by its assembly
 * (Torderel.Framework.PlugInModel.AssemblyPlugIn): name, assembly name and the file or folder it is
 * loaded from.
 */
namespace Torderel.Framework.PlugInModel
{
    public class AssemblyPlugIn
    {
        public AssemblyPlugIn(string name, string assemblyFile)
            : this(name, name, assemblyFile)
        {
        }

        public AssemblyPlugIn(string name, string assemblyName, string path)
        {
            Name = name;
            AssemblyName = assemblyName;
            AssemblyFile = path;
        }

        public string AssemblyName { get; }

        public string Name { get; }

        public string AssemblyFile { get; }
    }
}
