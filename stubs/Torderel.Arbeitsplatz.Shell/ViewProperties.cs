/*
 * A view given on the shell's command line by its property values, for the execute-key request.
 */
using System.Collections.Generic;
using Torderel.Framework.PresentationModel.SmartParts;

namespace Torderel.Arbeitsplatz.Shell
{
    public sealed class ViewProperties : ISmartPartBase
    {
        private readonly IDictionary<string, string> values;

        public ViewProperties(IDictionary<string, string> values)
        {
            this.values = values;
        }

        public object PropertyRead(string propertyName)
        {
            string value;
            return values.TryGetValue(propertyName, out value) ? value : null;
        }
    }
}
