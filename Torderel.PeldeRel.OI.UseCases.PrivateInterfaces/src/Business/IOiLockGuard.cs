/*
 * Keeps a DMS document in the lock state it was put in while it lives; disposing it sets the
 * document back.
 */
using System;

namespace Torderel.PeldeRel.OI.UseCases.PrivateInterfaces.Business
{
    public interface IOiLockGuard : IDisposable
    {
    }
}
