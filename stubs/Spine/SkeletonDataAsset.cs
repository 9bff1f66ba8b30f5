// Stand-in for Spine.Unity.SkeletonDataAsset (the art asset a skeleton is read from): holds one SkeletonData, blank until animations are added to it.
using UnityEngine;

namespace Spine.Unity
{
    public class SkeletonDataAsset : ScriptableObject
    {
        global::SkeletonData skeletonData;

        public global::SkeletonData GetSkeletonData(bool quiet)
        {
            if (skeletonData == null)
            {
                skeletonData = new global::SkeletonData();
            }
            return skeletonData;
        }
    }
}
