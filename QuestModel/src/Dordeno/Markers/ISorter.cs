/*
 * Sorts a flat list of detected markers into a list of marker lists, and is disposable.
 */
using System;

namespace Dordeno.Markers
{
    public interface ISorter : IDisposable
    {
        void Sort(MarkersList detectedMarkers, MarkersListsList sortedMarkers);
    }
}
