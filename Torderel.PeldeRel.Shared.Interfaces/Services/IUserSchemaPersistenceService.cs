/*
 * Reads the users of the archive (Saperion's user table).
 */
using System;
using System.Linq.Expressions;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;

namespace Torderel.PeldeRel.Shared.Interfaces.Services
{
    public interface IUserSchemaPersistenceService
    {
        IUserSchema GetUser(Expression<Func<IUserSchema, bool>> filterExpression);
    }
}
