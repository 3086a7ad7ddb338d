/*
 * Names a use case of the office integration for the user: the text that messages show for a
 * member of OiUseCase.
 */
using System;

namespace Torderel.PeldeRel.AppComponents.Interfaces.OfficeIntegration.MetaData
{
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = false)]
    public sealed class UseCaseAttribute : Attribute
    {
        public UseCaseAttribute(string useCaseName)
        {
            UseCaseName = useCaseName;
        }

        public string UseCaseName { get; }
    }
}
