using UnityEngine;

namespace Battlehub.SplineEditor
{
    /// <summary>
    /// Moves its car along a spline at Speed units a second. Spline and Offset say where the car starts;
    /// once it runs, only UpdatePath moves it to another place.
    /// </summary>
    public class SplineFollow : MonoBehaviour
    {
        public float Speed;
        public SplineBase Spline;
        public float Offset;
        public bool hasDirectionQuest;

        private SplineBase m_spline; // the spline the car runs on, null until placed
        private float m_distance;

        private void Update()
        {
            if (m_spline == null)
            {
                UpdatePath(Spline, Offset, true);
            }
            Move(m_distance + Speed * Time.deltaTime);
        }

        private void Move(float distance)
        {
            m_distance = Mathf.Clamp(distance, 0, m_spline.Length);
            transform.position = m_spline.GetPointAt(m_distance);
        }

        public void UpdatePath(SplineBase spline, float offset, bool move)
        {
            Spline = spline;
            Offset = offset;
            if (move)
            {
                m_spline = spline;
                Move(offset);
            }
        }

        public void UpdatePath(DirectionChanger route)
        {
            UpdatePath(route.newRoute, Offset, true);
        }

        /// <summary>
        /// A junction in the direction that the player chose turns the train onto its route.
        /// </summary>
        private void OnTriggerEnter(Collider other)
        {
            DirectionChanger dc = other.GetComponent<DirectionChanger>();
            if (dc != null && dc.direction == TrainController.getInstance.currentDirection)
            {
                TrainController.getInstance.ChangeTrainDirection(dc.direction);
                TrainController.getInstance.OnChangeDirection(dc);
            }
        }
    }
}
