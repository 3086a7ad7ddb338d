/*
 * Reads a context container from the XML text that travels with a document (the XmlSerializer form
 * of ContextContainer, e.g. <ContextContainer><Workflow>DmsOutbox</Workflow></ContextContainer>).
 */
using System.IO;
using System.Xml.Serialization;

namespace Torderel.PeldeRel.Shared.Interfaces
{
    [DmsService(typeof(IContextContainerSerializer))]
    public sealed class ContextContainerSerializer : IContextContainerSerializer
    {
        public T Deserialize<T>(string serializedContextContainer) where T : class
        {
            var type = typeof(T).IsAssignableFrom(typeof(ContextContainer)) ? typeof(ContextContainer) : typeof(T);
            using (var reader = new StringReader(serializedContextContainer))
                return (T)new XmlSerializer(type).Deserialize(reader);
        }
    }
}
