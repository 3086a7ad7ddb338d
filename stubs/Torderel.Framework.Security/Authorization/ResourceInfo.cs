/*
 * Stand-in for a resource the host's authorization service is asked about
 * (Torderel.Framework.Security.Authorization.ResourceInfo): the component and the resource's URI.
 */
namespace Torderel.Framework.Security.Authorization
{
    public sealed class ResourceInfo
    {
        private ResourceInfo(string componentId, string resourceUri)
        {
            ComponentId = componentId;
            ResourceUri = resourceUri;
        }

        public string ComponentId { get; }

        public string ResourceUri { get; }

        public static ResourceInfo CreateResourceInfoForNonOrdinalResourceRequest(string componentId, string resourceUri, bool ordinal)
        {
            return new ResourceInfo(componentId, resourceUri);
        }
    }
}
