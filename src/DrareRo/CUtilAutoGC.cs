/*
 * From Update, forces a managed garbage collection every 60 frames and unloads unused assets every
 * 3600 frames; frame 3600 does both.
 */
using System;
using UnityEngine;

namespace DrareRo
{
    public class CUtilAutoGC : CSingletonMono<CUtilAutoGC>
    {
        public const int GarbageCollectorFrameCount = 60;
        /// <summary>
        /// 60 * 60 frames, about one minute at 60 frames per second.
        /// </summary>
        public const int UnLoadUseResource = 60 * 60;

        public CUtilAutoGC()
        {
        }

        public void Begin()
        {
        }
        
        void Update()
        {
            // 强制垃圾回收
            if (Time.frameCount % GarbageCollectorFrameCount == 0)
            {
                System.GC.Collect();
            }

            // 强制资源回收
            if (Time.frameCount % UnLoadUseResource == 0)
            {
                Resources.UnloadUnusedAssets();
            }
        }
    }
}
