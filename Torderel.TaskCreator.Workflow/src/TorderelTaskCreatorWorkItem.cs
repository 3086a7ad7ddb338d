/*
 * Reads scheduled-task definitions and then either creates or deletes those tasks through the
 * scheduler service. The definitions come from a task configuration file at the given path or from
 * the raw command-line arguments. RunParametrized must be called instead of Run so that the inputs
 * are stored before OnRunStarted reads them. The services are looked up on first use and cached.
 * Every step is written to the user log, which must be set up first. Any exception is logged and
 * sent to Tracer rather than rethrown, so a failed run still returns normally.
 */
using Torderel.PeldeRel.Shared.Interfaces;
using Torderel.Framework.Diagnostics;
using Torderel.Framework.Diagnostics.Exceptions;
using Torderel.Framework.WorkItemModel;
using Torderel.TaskCreator.Interfaces;
using Torderel.TaskCreator.Interfaces.GlobalData;
using Torderel.TaskCreator.Workflow.Exceptions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Torderel.TaskCreator.Workflow
{
    [Framework.WorkItemModel.WorkItem(typeof(ITorderelTaskCreatorWorkItem))]
    public class TorderelTaskCreatorWorkItem : WorkItem, ITorderelTaskCreatorWorkItem
    {
        IAppKonfigurationService _appKonfigurationService;
        ITaskKonfigurationService _taskKonfigurationService;
        ITaskSchedulerService _taskSchedulerService;
        IConsoleArgumentService _consoleArgumentService;

        string[] Args { get; set; }
        string Konfigpath { get; set; }

        InstallationsContext InstallationsContext { get; set; }

        TaskConfigContext TaskConfigContext { get; set; }



        /// <summary>
        /// The service is looked up in Services on first access and kept in the field, so every
        /// later access reuses that same instance; the two properties below work the same way.
        /// </summary>
        ITaskKonfigurationService TaskKonfigurationService
        {
            get
            {
               return _taskKonfigurationService ?? (_taskKonfigurationService = Services.Get<ITaskKonfigurationService>(true));
            }
        }

   
        ITaskSchedulerService TaskSchedulerService
        {
            get
            {
                return _taskSchedulerService ?? (_taskSchedulerService = Services.Get<ITaskSchedulerService>(true));
            }
        }

        IConsoleArgumentService ConsoleArgumentService
        {
            get
            {
                return _consoleArgumentService ?? (_consoleArgumentService = Services.Get<IConsoleArgumentService>(true));
            }
        }

        /// <summary>
        /// OnRunStarted takes no parameters, so the inputs are stored in properties before Run
        /// triggers it; if Run is called directly, these keep their default values.
        /// </summary>
        public void RunParametrized(string[] arguments, InstallationsContext installationsContext, TaskConfigContext taskConfigContext, string konfigPath)
        {
            Args = arguments;
            Konfigpath = konfigPath;
            InstallationsContext = installationsContext;
            TaskConfigContext = taskConfigContext;
            Run();
        }

        protected override void OnRunStarted()
        {
            try
            {
                // This must come first, because every DmsProtocol.WriteLine after it, including
                // the ones in the catch block, writes to the log set up here.
                InitializeDmsProtocol();
                IList<IArgumentDataCollection> argumentDataCollectionList = new List<IArgumentDataCollection>();
                // Default and TaskKonfig both read the file at Konfigpath and differ only in the
                // log line; any other context parses Args instead.
                if (TaskConfigContext == TaskConfigContext.Default)
                {
                    DmsProtocol.WriteLine("AppKonfig-Key mitgegeben, lese TaskKonfigpfad aus AppKonfig ein");
                    argumentDataCollectionList = GetArgumentDataCollectionsFromTaskKonfig(Konfigpath);
                }
                else if (TaskConfigContext == TaskConfigContext.TaskKonfig)
                {
                    DmsProtocol.WriteLine("TaskKonfigpfad mitgegeben, lese TaskKonfig ein");
                    argumentDataCollectionList = GetArgumentDataCollectionsFromTaskKonfig(Konfigpath);
                }
                else
                {
                    DmsProtocol.WriteLine("Lese mitgegebene Argumente ein und erstellte ArgumentDataCollectionList");
                    argumentDataCollectionList = ConsoleArgumentService.GetArgumentDataCollectionListFromArray(Args);
                }
                
                // An empty list, for example from a missing configuration file, is turned into an
                // exception so that it reaches the error report in the catch block.
                if (argumentDataCollectionList.Count > 0)
                {
                    // Any context other than Remove creates tasks.
                    if (InstallationsContext == InstallationsContext.Remove)
                    {
                        DmsProtocol.WriteLine("Lösche Task aus angegebenen Folder");
                        TaskSchedulerService.DeleteTask(argumentDataCollectionList);
                    }
                    else
                    {
                        DmsProtocol.WriteLine("Erstelle Task anhand der ArgumentDataCollectionList");
                        TaskSchedulerService.BuiltTask(argumentDataCollectionList);
                    }
                }
                else
                {
                    DmsProtocol.WriteLine("Leere ArgumentDataCollectionList");
                    throw new EmptyArgumentDataCollectionList("Leere ArgumentDataCollectionList"); 
                }
               

                 

            }
            catch (Exception e)
            {
                // Only one level of inner exception is logged, and only its message; the exception
                // is then sent to Tracer and not rethrown.
                if (e.InnerException != null)
                {
                    DmsProtocol.WriteLine(e.GetType() + " " + e.Message + " " + e.InnerException.Message.ToString());
                    
                }
                else
                {
                    DmsProtocol.WriteLine(e.GetType() + " " + e.Message);
                   
                }
                
               
                Tracer.ForceDefaultExceptionTraceAndSend(new ExceptionTraceAndSendInformation()
                {
                    Exception = e,
                    ExceptionReportAppendix = "",
                    Trigger = TriggerForSendingExceptionInformation.Result,
                    IncludeInformationNotToBeSent = false

                });
            }
        }

        

        /// <summary>
        /// When the file is missing, this returns an empty list instead of throwing, and the
        /// emptiness check in OnRunStarted then raises the error.
        /// </summary>
        IList<IArgumentDataCollection> GetArgumentDataCollectionsFromTaskKonfig(string taskKonfig)
        {
            if (System.IO.File.Exists(taskKonfig))
            {
                return TaskKonfigurationService.GetArgumentDataCollectionListFromKonfig(taskKonfig);
            }
            DmsProtocol.WriteLine("Keine Konfigdatei unter " + taskKonfig + " gefunden");
            return new List<IArgumentDataCollection>();

        }

        static void InitializeDmsProtocol()
        {
            // The log file sits in the component's user log folder; Path.Combine joins that folder
            // with TorderelTaskCreator.log.
            string userLog = DmsConfigDb.GetComponentUserLogPath("K0005427"); 
            string call = System.IO.Path.Combine(userLog, "TorderelTaskCreator.log");
            DmsProtocol.InitializeProtocol("TorderelTaskCreator", null, null, call);

        }

        bool IsParameterInArguments(string[] args, string parameter)
        {
            return Args.Select(x => x.ToLower().Contains(parameter)).Contains(true);
        }
    }

}
