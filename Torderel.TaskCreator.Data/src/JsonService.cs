/*
 * Parses JSON text into a Newtonsoft JObject, returned typed as object, and turns reader failures
 * into InvalidJsonContentException with the original error kept as inner exception.
 */
using Torderel.Framework.PlugInModel;
using Torderel.TaskCreator.Data.Exceptions;
using Torderel.TaskCreator.Interfaces;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Torderel.TaskCreator.Data
{
    [Service(typeof(IJsonService))]
    public class JsonService : IJsonService
    {
        public object ParseContentInJObject(string content)
        {
            try
            {
                // Only JsonReaderException is wrapped; any other exception propagates unchanged.
                return JObject.Parse(content);
            }
            catch (JsonReaderException e)
            {
                throw new InvalidJsonContentException("JsonContent could not parsed", e);
            }
        }
    }
}
