/*
 * A saved query (filter) of a DMS context: its id, name and description, and whether it belongs
 * to its user rather than to the office.
 */
using System;

namespace Torderel.PeldeRel.Business.Queries
{
    public interface IQuery
    {
        Guid Guid { get; }

        string Name { get; }

        string Description { get; }

        bool UserOwner { get; }
    }
}
