/*
 * Stand-in for the help file lookup of the running program: <program name>.chm in the folder
 * Hilfe beside the program.
 */
using System;
using System.IO;
using System.Reflection;

namespace TORDEREL.DMS.Base
{
    public static class ComponentHelp
    {
        public static string Filename
        {
            get
            {
                string name = (Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly()).GetName().Name;
                return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Hilfe", name + ".chm");
            }
        }
    }
}
