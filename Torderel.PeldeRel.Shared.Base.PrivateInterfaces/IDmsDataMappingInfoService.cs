/*
 * Answers how data transfer objects are stored: the column of a property, the master column of a
 * property of a related object (for filters such as folder.Area.Identifier), a mapped property by
 * name, the mapped properties and the relations of a type, and the table of a type.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Torderel.PeldeRel.Shared.Interfaces.Services;

namespace Torderel.PeldeRel.Shared.Base.PrivateInterfaces
{
    public interface IDmsDataMappingInfoService
    {
        string GetColumnNameForProperty(PropertyInfo propertyInfo);

        string GetParentColumnNameForProperty(PropertyInfo[] parentChain, PropertyInfo propertyInfo);

        PropertyInfo GetPropertyFromName(Type typeOfDto, string propertyName);

        IEnumerable<DataMappingInfo> GetMappingInfos(Type typeOfDto);

        IEnumerable<DataMappingInfoForRelations> GetMappingInfosForRelations(Type typeOfDto);

        string GetTableNameFromDtoType(Type typeOfDto);
    }
}
