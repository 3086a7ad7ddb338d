/*
 * A configuration of a mask part (by the key the mask names it with): the settings of its controls
 * by control name.
 */
using System.Collections.Generic;

namespace Torderel.PeldeRel.DocTrayPlugIn.Business
{
    public interface IAvailableMaskConfiguration
    {
        string Id { get; }

        string Name { get; }

        IDictionary<string, IMaskControlConfiguration> ControlConfiguration { get; }
    }
}
