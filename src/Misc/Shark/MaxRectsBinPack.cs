using System.Collections.Generic;
using UnityEngine;

namespace Shark
{
    /// <summary>
    /// Packs rectangles into a bin of a fixed size by the maximal-rectangles method: it keeps every
    /// largest free rectangle of the bin (they may overlap), puts each new rectangle into the free one
    /// that the heuristic picks, at its bottom-left corner, then cuts the placed rectangle out of all
    /// free rectangles and drops the free ones that another contains. Insert gives a rectangle of zero
    /// size when the new one fits nowhere.
    /// </summary>
    public class MaxRectsBinPack
    {
        public enum FreeRectChoiceHeuristic
        {
            /// <summary>
            /// The free rectangle that leaves the least area over; ties go to the smaller leftover side.
            /// </summary>
            RectBestAreaFit,
        }

        private bool m_bAllowRotations;
        private List<Rect> m_FreeRects = new List<Rect>();

        public MaxRectsBinPack(int nWidth, int nHeight, bool bAllowRotations)
        {
            m_bAllowRotations = bAllowRotations;
            m_FreeRects.Add(new Rect(0, 0, nWidth, nHeight));
        }

        public Rect Insert(int nWidth, int nHeight, FreeRectChoiceHeuristic method)
        {
            Rect node = FindPositionForNewNodeBestAreaFit(nWidth, nHeight);
            if (node.width == 0 || node.height == 0)
            {
                return node;
            }

            int nCount = m_FreeRects.Count;
            for (int i = 0; i < nCount; ++i)
            {
                if (SplitFreeNode(m_FreeRects[i], node))
                {
                    m_FreeRects.RemoveAt(i);
                    --i;
                    --nCount;
                }
            }
            PruneFreeList();
            return node;
        }

        private Rect FindPositionForNewNodeBestAreaFit(int nWidth, int nHeight)
        {
            Rect best = new Rect(0, 0, 0, 0);
            float fBestAreaFit = float.MaxValue;
            float fBestShortSideFit = float.MaxValue;
            for (int i = 0; i < m_FreeRects.Count; ++i)
            {
                Rect free = m_FreeRects[i];
                float fAreaFit = free.width * free.height - nWidth * nHeight;
                TryPlace(free, nWidth, nHeight, fAreaFit, ref best, ref fBestAreaFit, ref fBestShortSideFit);
                if (m_bAllowRotations)
                {
                    TryPlace(free, nHeight, nWidth, fAreaFit, ref best, ref fBestAreaFit, ref fBestShortSideFit);
                }
            }
            return best;
        }

        private void TryPlace(Rect free, int nWidth, int nHeight, float fAreaFit, ref Rect best, ref float fBestAreaFit, ref float fBestShortSideFit)
        {
            if (free.width < nWidth || free.height < nHeight)
            {
                return;
            }
            float fShortSideFit = Mathf.Min(free.width - nWidth, free.height - nHeight);
            if (fAreaFit < fBestAreaFit || (fAreaFit == fBestAreaFit && fShortSideFit < fBestShortSideFit))
            {
                best = new Rect(free.x, free.y, nWidth, nHeight);
                fBestAreaFit = fAreaFit;
                fBestShortSideFit = fShortSideFit;
            }
        }

        /// <summary>
        /// Adds the parts of free that used does not cover (up to four, one on each side of used), and
        /// tells whether they overlap, in which case free itself is to be removed.
        /// </summary>
        private bool SplitFreeNode(Rect free, Rect used)
        {
            if (used.x >= free.xMax || used.xMax <= free.x || used.y >= free.yMax || used.yMax <= free.y)
            {
                return false;
            }
            if (used.x > free.x)
            {
                m_FreeRects.Add(new Rect(free.x, free.y, used.x - free.x, free.height));
            }
            if (used.xMax < free.xMax)
            {
                m_FreeRects.Add(new Rect(used.xMax, free.y, free.xMax - used.xMax, free.height));
            }
            if (used.y > free.y)
            {
                m_FreeRects.Add(new Rect(free.x, free.y, free.width, used.y - free.y));
            }
            if (used.yMax < free.yMax)
            {
                m_FreeRects.Add(new Rect(free.x, used.yMax, free.width, free.yMax - used.yMax));
            }
            return true;
        }

        private void PruneFreeList()
        {
            for (int i = 0; i < m_FreeRects.Count; ++i)
            {
                for (int j = i + 1; j < m_FreeRects.Count; ++j)
                {
                    if (IsContainedIn(m_FreeRects[i], m_FreeRects[j]))
                    {
                        m_FreeRects.RemoveAt(i);
                        --i;
                        break;
                    }
                    if (IsContainedIn(m_FreeRects[j], m_FreeRects[i]))
                    {
                        m_FreeRects.RemoveAt(j);
                        --j;
                    }
                }
            }
        }

        private static bool IsContainedIn(Rect a, Rect b)
        {
            return a.x >= b.x && a.y >= b.y && a.xMax <= b.xMax && a.yMax <= b.yMax;
        }
    }
}
