/*
 * Keeps the events of an Office document switched off while it lives; disposing it switches them
 * on again.
 */
using System;

namespace Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration
{
    public interface IOiNoEventsGuard : IDisposable
    {
    }
}
