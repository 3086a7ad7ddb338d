/*
 * Stand-in for the host framework's reach of an event publication (Torderel.Framework.EventModel
 * .PublicationScope): every subscriber, those of the publisher's work item, or those of it and its
 * descendants.
 */
namespace Torderel.Framework.EventModel
{
    public enum PublicationScope
    {
        Global,
        WorkItem,
        Descendants
    }
}
