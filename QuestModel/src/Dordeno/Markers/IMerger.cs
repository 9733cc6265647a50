/*
 * Merges one list of marker lists into another, with a Reset call and disposal.
 */
using System;

namespace Dordeno.Markers
{
    public interface IMerger : IDisposable
    {
        void Merge(MarkersListsList sortedMarkers, MarkersListsList mergedMarkers);
        void Reset();
    }
}
