/*
 * Detects markers in a webcam or still texture into a MarkersList, and returns an int.
 */
using System;
using UnityEngine;

namespace Dordeno.Markers
{
    public interface IDetector : IDisposable
    {
        int Detect(WebCamTexture texture, LineOrder lineOrder, MarkersList markers);
        int Detect(Texture2D texture, LineOrder lineOrder, MarkersList markers);
    }
}
