/*
 * Domain objects that a test builds (Moq objects with the values the test gives) and the data
 * model access that reads them, in place of the shared layer's access to the DMS database: Read
 * applies the filter expressions to the objects of the asked type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Moq;
using Torderel.PeldeRel.Shared.Interfaces.DomainModel;
using Torderel.PeldeRel.Shared.Interfaces.Services.Data;

namespace Torderel.PeldeRel.DQTool.Runner.Tests
{
    internal sealed class TestDataModelAccess : IDmsDataModelAccessService
    {
        private readonly List<IDmsBaseDto> objects = new List<IDmsBaseDto>();

        public TestDataModelAccess(params IDmsBaseDto[] objects)
        {
            this.objects.AddRange(objects);
        }

        public IDmsDataModelAccess<TDto> AsDataModelAccess<TDto>(IDictionary<string, string> contextInfos = null) where TDto : class, IDmsBaseDto
        {
            var access = new Mock<IDmsDataModelAccess<TDto>>();
            access.Setup(a => a.Read(It.IsAny<Expression<Func<TDto, bool>>[]>()))
                  .Returns((Expression<Func<TDto, bool>>[] filters) => objects.OfType<TDto>().Where(o => filters.All(filter => filter.Compile()(o))).ToList());
            return access.Object;
        }

        public static T Dto<T>(Expression<Func<T, bool>> values) where T : class, IDmsBaseDto
        {
            return Mock.Of(values);
        }
    }
}
