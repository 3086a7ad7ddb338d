/*
 * The data-quality tool as far as its plug-ins need it. It builds the root work item through the
 * host framework, loads the framework's own services (among them the host's connection manager),
 * the shared data layer (part 021, whose connection manager and data-model access the plug-ins
 * use) and the plug-in assemblies with the plug-in manager (their [Service] classes become
 * services of the root), adds the issue-document holder and the system manager, and
 * creates each class marked with DQToolPlugInAttribute that implements IDQToolPlugIn. Run hands a plug-in the root work item, reads
 * its status and executes it: once, or package by package, moving the document position on by the
 * package size and finishing each archive whose highest document number the position has reached.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Torderel.Framework.Collections;
using Torderel.Framework.PlugInModel;
using Torderel.Framework.WorkItemModel;
using Torderel.PeldeRel.DQTool.PlugIn.Interface;
using Torderel.PeldeRel.DQTool.PlugIn.Interface.Helper;
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.PeldeRel.Shared.Base.Data.DataAccess;
using Torderel.PeldeRel.Shared.Interfaces.Services.Data;

namespace Torderel.PeldeRel.DQTool.Runner
{
    public sealed class DQToolRunner
    {
        public DQToolRunner(IEnumerable<Assembly> plugInAssemblies)
        {
            var assemblies = plugInAssemblies.ToList();
            RootWorkItem = new WorkItem();
            RootWorkItem.InitializeRootWorkItem();
            var typeCatalog = new TypeCatalog();
            RootWorkItem.Services.Add<ITypeCatalog>(typeCatalog);
            var plugInManager = new PlugInManager(RootWorkItem, typeCatalog);
            RootWorkItem.Services.Add<IPlugInManager>(plugInManager);
            plugInManager.LoadPlugIn(typeof(WorkItem).Assembly);
            plugInManager.LoadPlugIn(typeof(DmsDataModelConnectionManager).Assembly);
            foreach (var assembly in assemblies)
                plugInManager.LoadPlugIn(assembly);
            plugInManager.ActivatePlugIns();

            IssueDocumentHolder = new DQToolIssueDocumentHolderService();
            RootWorkItem.Services.Add<IDQToolIssueDocumentHolderService>(IssueDocumentHolder);
            SystemManager = new DQToolSystemManager(RootWorkItem);
            RootWorkItem.Services.Add<IDQToolSystemManager>(SystemManager);

            PlugIns = assemblies.SelectMany(assembly => assembly.GetTypes())
                                .Where(type => type.IsClass && !type.IsAbstract && typeof(IDQToolPlugIn).IsAssignableFrom(type)
                                               && type.GetCustomAttributes(typeof(DQToolPlugInAttribute), false).Any())
                                .Select(type => (IDQToolPlugIn)Activator.CreateInstance(type))
                                .OrderBy(plugIn => plugIn.PlugInId)
                                .ToList();
        }

        public WorkItem RootWorkItem { get; }

        public DQToolIssueDocumentHolderService IssueDocumentHolder { get; }

        public DQToolSystemManager SystemManager { get; }

        public IList<IDQToolPlugIn> PlugIns { get; }

        /// <summary>The plug-in assemblies of a folder: Torderel.PeldeRel.DQTool.PlugIn.*.dll without the contract.</summary>
        public static IEnumerable<Assembly> PlugInsIn(string folder)
        {
            return Directory.GetFiles(folder, "Torderel.PeldeRel.DQTool.PlugIn.*.dll")
                            .Where(path => Path.GetFileNameWithoutExtension(path) != typeof(IDQToolPlugIn).Assembly.GetName().Name)
                            .OrderBy(path => path, StringComparer.Ordinal)
                            .Select(Assembly.LoadFrom)
                            .ToList();
        }

        public DQToolPlugInStatus Run(IDQToolPlugIn plugIn)
        {
            plugIn.Initialize(RootWorkItem);
            var status = plugIn.GetPlugInStatus();
            if (!status.ExecuteByPackage)
                return plugIn.Execute();

            status.CurrentDocumentPosition = 0;
            do
            {
                status = plugIn.Execute();
                status.CurrentDocumentPosition += status.PackageSize;
                foreach (var archive in status.ArchiveSetup.Where(archive => !archive.IsFinished))
                {
                    if (status.CurrentDocumentPosition >= SystemManager.GetHighestDocumentNumber(archive.Archive))
                        archive.IsFinished = true;
                }
            }
            while (status.PackageSize > 0 && status.ArchiveSetup.Any(archive => !archive.IsFinished));
            return status;
        }
    }
}
