/*
 * A part of the index masks that the administrator configures (a mask or an extender of it, by its
 * key), with its configurations.
 */
using System.Collections.Generic;

namespace Torderel.PeldeRel.DocTrayPlugIn.Business
{
    public interface IConfigurableMaskPart
    {
        string Type { get; }

        string Name { get; }

        IList<IAvailableMaskConfiguration> Configurations { get; }
    }
}
