/*
 * Domain objects that a test builds and the data model access that reads them, in place of the
 * shared layer's access to the DMS database: Read applies the filter expressions to the objects of
 * the asked type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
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
            return new Access<TDto>(objects.OfType<TDto>().ToList());
        }

        private sealed class Access<TDto> : IDmsDataModelAccess<TDto> where TDto : class, IDmsBaseDto
        {
            private readonly IList<TDto> objects;

            public Access(IList<TDto> objects)
            {
                this.objects = objects;
            }

            public IEnumerable<TDto> Read(params Expression<Func<TDto, bool>>[] filterExpressions)
            {
                return objects.Where(o => filterExpressions.All(filter => filter.Compile()(o))).ToList();
            }
        }
    }

    internal sealed class Area : IArea
    {
        public int Identifier { get; set; }
        public string Description { get; set; }
    }

    internal sealed class Folder : IFolder
    {
        public int Identifier { get; set; }
        public string Name { get; set; }
        public IArea Area { get; set; }
    }

    internal sealed class Register : IRegister
    {
        public int Identifier { get; set; }
        public string Name { get; set; }
        public IFolder Folder { get; set; }
    }

    internal sealed class Company : ICompany
    {
        public int Identifier { get; set; }
        public string Number { get; set; }
        public string Name { get; set; }
    }

    internal sealed class Unit : IBranch, ISubjectGroup
    {
        public string Identifier { get; set; }
        public string Number { get; set; }
        public string Name { get; set; }
    }

    internal sealed class Client : IClient
    {
        public string Identifier { get; set; }
        public string Number { get; set; }
        public string Name { get; set; }
        public string Group { get; set; }
        public IBranch Branch { get; set; }
        public ISubjectGroup SubjectGroup { get; set; }
        public ICompany Company { get; set; }
    }

    internal sealed class CostCentre : ICostCentre
    {
        public string Identifier { get; set; }
        public string Number { get; set; }
        public string Name { get; set; }
        public ICompany Company { get; set; }
    }

    internal sealed class Order : IOrder
    {
        public string YearNumber { get; set; }
        public string Name { get; set; }
    }
}
