using UnityEngine;

namespace Battlehub.SplineEditor
{
    /// <summary>
    /// Cubic Bézier curves joined end to end, in world space: control points 0-3 are the first curve,
    /// 3-6 the next, and so on.
    /// </summary>
    public class SplineBase : MonoBehaviour
    {
        private const int Steps = 32; // samples a curve when measuring
        public Vector3[] ControlPoints;
        private float[] m_lengths; // length up to each sample

        public int CurveCount
        {
            get { return (ControlPoints.Length - 1) / 3; }
        }

        public float Length
        {
            get { return Measure()[CurveCount * Steps]; }
        }

        /// <summary>
        /// s runs from 0 to CurveCount: its whole part picks the curve, the rest is t on it.
        /// </summary>
        public Vector3 GetPoint(float s)
        {
            int curve = Mathf.Min((int)s, CurveCount - 1);
            float t = s - curve;
            float u = 1 - t;
            int i = curve * 3;
            return u * u * u * ControlPoints[i] + 3 * u * u * t * ControlPoints[i + 1] + 3 * u * t * t * ControlPoints[i + 2] + t * t * t * ControlPoints[i + 3];
        }

        public Vector3 GetPointAt(float distance)
        {
            float[] lengths = Measure();
            int k = 1;
            while (k < lengths.Length - 1 && lengths[k] < distance)
            {
                ++k;
            }
            float t = Mathf.Clamp((distance - lengths[k - 1]) / (lengths[k] - lengths[k - 1]), 0, 1);
            return GetPoint((k - 1 + t) / Steps);
        }

        private float[] Measure()
        {
            if (m_lengths == null)
            {
                m_lengths = new float[CurveCount * Steps + 1];
                for (int k = 1; k < m_lengths.Length; ++k)
                {
                    m_lengths[k] = m_lengths[k - 1] + Vector3.Distance(GetPoint((k - 1f) / Steps), GetPoint((float)k / Steps));
                }
            }
            return m_lengths;
        }
    }
}
