/*
 * The data of the tray's event that the behaviour of the index mask changed.
 */
using System;

namespace PeldeRel.Dokumentekorb.Public
{
    public class IndexMaskBehaviorDataChangedEventArgs : EventArgs
    {
        public IndexMaskBehaviorDataChangedEventArgs(IndexMaskBehaviorData newIndexMaskBehaviorData)
        {
            NewIndexMaskBehaviorData = newIndexMaskBehaviorData;
        }

        public IndexMaskBehaviorData NewIndexMaskBehaviorData { get; }
    }
}
