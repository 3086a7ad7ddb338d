/*
 * The base of the data transfer objects: it keeps the property values and the states of the object
 * (see AlterStates) and names its table. Setting a property to another value marks the object
 * MARKED_FOR_MODIFICATION, which Modified reports; values given at creation (Initialize) do not.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Torderel.PeldeRel.Shared.Base.PrivateInterfaces;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;

namespace Torderel.PeldeRel.Shared.Base.Data.Dto.Tables
{
    public abstract class DmsBaseDto : IDmsBaseDto, IStateAlterable, IMappingInfoProvider
    {
        private readonly Dictionary<string, object> values = new Dictionary<string, object>();
        private AlterStates states;

        protected DmsBaseDto(string tableName)
        {
            TableName = tableName;
        }

        public string TableName { get; }

        public bool Modified => HasState(AlterStates.MARKED_FOR_MODIFICATION);

        public bool HasState(AlterStates state)
        {
            return state == AlterStates.Unchanged ? states == AlterStates.Unchanged : (states & state) == state;
        }

        public void SetState(AlterStates state)
        {
            states = state == AlterStates.Unchanged ? AlterStates.Unchanged : states | state;
        }

        public void RemoveState(AlterStates state)
        {
            states &= ~state;
        }

        protected void Initialize(string propertyName, object value)
        {
            values[propertyName] = value;
        }

        protected T Get<T>([CallerMemberName] string propertyName = null)
        {
            return values.TryGetValue(propertyName, out var value) ? (T)value : default(T);
        }

        protected void Set<T>(T value, [CallerMemberName] string propertyName = null)
        {
            if (EqualityComparer<T>.Default.Equals(Get<T>(propertyName), value))
                return;
            values[propertyName] = value;
            SetState(AlterStates.MARKED_FOR_MODIFICATION);
        }
    }
}
