/*
 * Turns the scheduled check tasks held by the notification settings service into FileData rows for
 * the office-wide or per-user list. GetOfficeData and GetUserData each pass a scheduler type to
 * ReadData, which walks every scheduler of that type, its tasks and their actions. An exec
 * action's argument is read as a comma-separated list of filter GUIDs. Each GUID gets its name
 * from the send-message service and its last-check text from a file in the temp folder. Services
 * are looked up from the work item on every access, so nothing is cached between calls.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using PeldeRel.Notification.Interface;
using Torderel.Framework.Collections;
using Torderel.Framework.Diagnostics;
using Torderel.Framework.PresentationModel;
using Torderel.Framework.WorkItemModel;

namespace PeldeRel.Notification.Presentation
{
    public class MetaInfoController : Controller, INotifyPropertyChanged
    {
        /// <summary>
        /// Resolved from the work item services on every read, so each ReadData call uses the
        /// manager that is registered at that moment.
        /// </summary>
        private INotificationSettingsManager NotificationSettingsManager
        {
            get
            {
                using (Tracer.TraceMethod())
                {
                    INotificationSettingsManager result = WorkItem.Services.Get<INotificationSettingsManager>();
                    Tracer.SetMethodReturnValue(result);
                    return result;
                }
            }
        }

        private IList<FileData> ReadData(string fileType)
        {
            using (Tracer.TraceMethod(fileType))
            {
                var fileDataList = new List<FileData>();
                // Cast throws InvalidCastException if any item returned by ReadData is not an
                // ITaskScheduler. The Type match is an exact, case-sensitive string comparison.
                var taskSchedulers = NotificationSettingsManager.ReadData().Cast<ITaskScheduler>().Where(scheduler => scheduler.Type == fileType);
                foreach (var taskScheduler in taskSchedulers)
                {
                    foreach (var task in taskScheduler.Tasks)
                    {
                        // One FileData is added per action, not per task. A task with two actions
                        // yields two rows with the same Guid, and a task with no actions yields
                        // none.
                        foreach (var action in task.Actions)
                        {
                            var exec = action as IExecAction;
                            if (exec != null)
                            {
                                // Empty pieces are dropped, so an argument such as "a,,b" gives
                                // two pieces. Pieces that IsGuid rejects are skipped below, but
                                // the raw argument is still kept whole in FilterGuid.
                                var filterGuids = exec.Argument.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
                                IList<Filter> filters = new List<Filter>();
                                var guids = filterGuids.Where(filterGuid => Interface.Utilities.IsGuid(filterGuid))
                                .Select(filterGuid => new Guid(filterGuid));
                                foreach (var filterGuid in guids)
                                {
                                    // The GUID is passed in its default string form, the same form
                                    // used for the Filter's Guid and for the last-check file name.
                                    string filterName = WorkItem.Services.Get<ISendMessageService>().GetFilterName(filterGuid.ToString());
                                    Filter filter = new Filter()
                                    {
                                        Guid = filterGuid.ToString(),
                                        LastCheck = GetLastCheckDatetime(filterGuid.ToString()),
                                        Name = filterName
                                    };
                                    filters.Add(filter);
                                }
                                fileDataList.Add(new FileData()
                                {
                                    Guid = task.Key,
                                    Name = task.Name,
                                    FilterGuid = exec.Argument,
                                    Filter = filters
                                });
                            }
                            else
                            {
                                // Actions that are not exec actions still produce a row, with an
                                // empty FilterGuid and an empty filter list.
                                fileDataList.Add(new FileData()
                                {
                                    Guid = task.Key,
                                    Name = task.Name,
                                    FilterGuid = string.Empty,
                                    Filter = new List<Filter>()
                                });
                            }
                        }
                    }
                }
                Tracer.SetMethodReturnValue(fileDataList);
                return fileDataList;
            }
        }

        public IList<FileData> GetOfficeData()
        {
            using (Tracer.TraceMethod())
            {
                var data = ReadData("Office.File");
                Tracer.SetMethodReturnValue(data);
                return data;
            }
        }

        public IList<FileData> GetUserData()
        {
            using (Tracer.TraceMethod())
            {
                var data = ReadData("User.File");
                Tracer.SetMethodReturnValue(data);
                return data;
            }
        }

        /// <summary>
        /// Returns the whole content of the temp-folder file lastDMSDocCheck&lt;guid&gt;.txt as raw
        /// text, without parsing it as a date. Returns an empty string when the file does not
        /// exist.
        /// </summary>
        private string GetLastCheckDatetime(string guid)
        {
            using (Tracer.TraceMethod(guid))
            {
                // Path.GetTempPath ends with a directory separator, so plain concatenation yields
                // a file directly in the temp folder.
                string lastCheckFile = Path.GetTempPath() + "lastDMSDocCheck" + guid + ".txt";
                if (System.IO.File.Exists(lastCheckFile))
                {
                    // In .NET Framework, Encoding.Default is the system ANSI code page, so the
                    // file must be written in that encoding to read back correctly.
                    var reader = new StreamReader(lastCheckFile, Encoding.Default);
                    string datetime = reader.ReadToEnd();
                    reader.Close();
                    Tracer.SetMethodReturnValue(datetime);
                    return datetime;
                }
                Tracer.SetMethodReturnValue(string.Empty);
                return string.Empty;
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
