/*
 * Callback for objects that need to know when a track has finished loading.
 */
using UnityEngine;

namespace Cyz.Common
{
    public interface IFoxTrackListener
    {
        void LoadTrackComplete();
    }
}
