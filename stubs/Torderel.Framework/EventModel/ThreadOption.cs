/*
 * Stand-in for the host framework's delivery thread of an event or state change (Torderel.Framework
 * .EventModel.ThreadOption), under the spellings the parts use.
 */
namespace Torderel.Framework.EventModel
{
    public enum ThreadOption
    {
        /// <summary>On the thread that fires.</summary>
        Publisher,
        PublisherThread = Publisher,
        Caller = Publisher,

        /// <summary>On the user-interface thread.</summary>
        UserInterface,
        Main = UserInterface,

        /// <summary>On a pool thread.</summary>
        Background
    }
}
