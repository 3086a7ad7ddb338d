/*
 * Builds argument groups from a JSON configuration file. The file-level method reads the text
 * through the file-system service, parses it into a JObject with the JSON service and passes the
 * result on. The content walker then turns each top-level property into one group, and every
 * argument inside a group becomes a name plus a list of string values. The two helper services are
 * resolved lazily from the injected WorkItem, so WorkItem must be set before either one is used.
 */
using Torderel.Framework.ObjectBuilder;
using Torderel.Framework.PlugInModel;
using Torderel.Framework.ServiceModel;
using Torderel.Framework.WorkItemModel;
using Torderel.TaskCreator.Business.Exceptions;
using Torderel.TaskCreator.Interfaces;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Torderel.TaskCreator.Business.TaskKonfigurationService
{
    [Service(typeof(ITaskKonfigurationService))]
    public class TaskKonfigurationService : ITaskKonfigurationService
    {
        [ServiceDependency]
        public WorkItem WorkItem { get; set; }

        private IJsonService _jsonService;
        private IFileSystemService _fileSystemService;


        [Dependency]
        private IJsonService JsonService
        {
            get
            {
                if (null == _jsonService)
                    _jsonService = WorkItem.Services.Get<IJsonService>(true);
                return _jsonService;
            }
        }

        private IFileSystemService FileSystemService
        {
            get
            {
                if (null == _fileSystemService)
                    _fileSystemService = WorkItem.Services.Get<IFileSystemService>(true);
                return _fileSystemService;
            }
        }



        public List<IArgumentDataCollection> GetArgumentDataCollectionListFromKonfig(string konfigPath)
        {
            try
            {
                dynamic configContent = this.JsonService.ParseContentInJObject(this.FileSystemService.GetFileContentText(konfigPath));
                return GetArgumentDataCollectionListFromKonfigContent(configContent);
            }
            catch (Exception exception)
            {
                // Any failure, from reading the file to parsing or converting it, surfaces as an
                // InvalidConfigException with the cause as the inner exception.
                throw new InvalidConfigException("Config is invalid: ", exception);
            }
        }

        public List<IArgumentDataCollection> GetArgumentDataCollectionListFromKonfigContent(dynamic configContent)
        {
            var argumentDataCollectionList = new List<IArgumentDataCollection>();

            foreach (JProperty config in configContent)
            {
                IArgumentDataCollection argumentDataCollection = new ArgumentDataCollection();
                argumentDataCollection.ArgumentList = new List<IArgumentData>();

                // An object value, such as "Run_1": {"Path":"a","Args":"b"},
                // becomes a group of its child properties. Anything else, such as "TaskCreation":
                // "task_create", becomes a group with one argument and no command name.
                if (((JToken)config.Value).Type == JTokenType.Object)
                {
                    var commandName = config.Name;
                    // Only the text before the first underscore is kept, so "Run_1" and "Run_2"
                    // both give the command name "Run". A name without an underscore stays whole.
                    commandName = commandName.Split('_')[0];

                    argumentDataCollection = GetArgumentDataCollectionFromJToken((JToken)config.Value, commandName);
                    argumentDataCollectionList.Add(argumentDataCollection);
                }
                else
                {
                    argumentDataCollection = GetArgumentDataCollectionFromJProperty(config);
                    argumentDataCollectionList.Add(argumentDataCollection);
                }
            }

            return argumentDataCollectionList;
        }

        /// <summary>
        /// commandName defaults to null, which leaves the group without a command; the property
        /// service's command filter then skips that group.
        /// </summary>
        public IArgumentDataCollection GetArgumentDataCollectionFromJToken(JToken values, string commandName = null )
        {
            IArgumentDataCollection argumentDataCollection = new ArgumentDataCollection();

            argumentDataCollection.CommandName = commandName;

            argumentDataCollection.ArgumentList = new List<IArgumentData>();

            IArgumentData argumentData = new ArgumentData();

            foreach (var value in values)
            {
                // Each child must be a property, so the token passed in has to be a JSON object.
                var jProperty = (JProperty)value;

                argumentData = GetArgumentDataFromJProperty(jProperty);

                argumentDataCollection.ArgumentList.Add(argumentData);
            }

            return argumentDataCollection;
        }

        public IArgumentDataCollection GetArgumentDataCollectionFromJProperty(JProperty jProperty)
        {
            IArgumentDataCollection argumentDataCollection = new ArgumentDataCollection();
            argumentDataCollection.ArgumentList = new List<IArgumentData>();

            var argumentData = GetArgumentDataFromJProperty(jProperty);
            argumentDataCollection.ArgumentList.Add(argumentData);

            return argumentDataCollection;
        }

        public ArgumentData GetArgumentDataFromJProperty(JProperty argument)
        {
            List<string> argumentValues = new List<string>();
            ArgumentData argumentData = new ArgumentData();

            argumentData.ArgumentName = argument.Name;

            // An array gives one string per element, so "Days": [1, 2]
            // yields "1" and "2". Any other value is stored as a single string.
            if (((JToken)argument.Value).Type == JTokenType.Array)
            {
                foreach (var item in argument.Value)
                {
                    // Array elements must be plain values, because the cast fails on a nested
                    // array or object.
                    var value = (JValue)item;

                    argumentValues.Add(value.ToString());
                }
            }
            else
            {
                argumentValues.Add(argument.Value.ToString());
            }

            argumentData.ArgumentValues = argumentValues;

            return argumentData;
        }

    }
}
