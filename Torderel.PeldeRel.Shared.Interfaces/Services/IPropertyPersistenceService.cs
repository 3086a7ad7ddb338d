/*
 * Persists the key/value settings of the DMS (u_dms_eigenschaften).
 */
using System;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;

namespace Torderel.PeldeRel.Shared.Interfaces.Services
{
    public interface IPropertyPersistenceService
    {
        IProperty GetPropertyByName(string name);

        int GetProperty(string name, int defaultValue);

        void SetPropertyDateTimeNow(string name);
    }
}
