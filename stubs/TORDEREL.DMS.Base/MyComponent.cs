/*
 * Stand-in for the component description of the running program. Its data folder is
 * TORDEREL/<program name> in the user's application-data folder, made when first asked for.
 */
using System;
using System.IO;
using System.Reflection;

namespace TORDEREL.DMS.Base
{
    public class MyComponent
    {
        private static readonly MyComponent instance = new MyComponent();

        public static MyComponent Instance
        {
            get { return instance; }
        }

        public string DataPath
        {
            get
            {
                string name = (Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly()).GetName().Name;
                string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "TORDEREL", name);
                Directory.CreateDirectory(path);
                return path;
            }
        }
    }
}
