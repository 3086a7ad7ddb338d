/*
 * Stand-in for the configuration database's application object: runs work with its manager.
 */
using System;

namespace Torderel.ConfigDB
{
    public class ConfigDBApplication
    {
        public void Run(Action<IConfigDBManager> work)
        {
            work(new ConfigDBManager());
        }
    }
}
