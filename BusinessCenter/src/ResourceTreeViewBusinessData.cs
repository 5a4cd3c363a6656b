/*
 * Carries a single IsFold flag for the resource tree view; false until set.
 */
using System;

namespace BusinessCenter
{
    public class ResourceTreeViewBusinessData : BusinessData
    {
        public ResourceTreeViewBusinessData()
        { }

        /// <summary>
        /// 判定埋藏和折叠
        /// </summary>
        public Boolean IsFold { get; set; }

    }
}
