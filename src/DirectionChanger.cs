/*
 * Holds route-switch data read by TrainController.OnChangeDirection: a direction tag, the spline
 * to move onto, and where to start on it.
 */
using UnityEngine;

public enum DIRECTION { STRAIGHT, LEFT, RIGHT }

public class DirectionChanger : MonoBehaviour
{
    public DIRECTION direction = DIRECTION.STRAIGHT;
    public Battlehub.SplineEditor.SplineBase newRoute;
    /// <summary>
    /// Becomes TrainController.initialOffset, the lead car's offset on newRoute; each following car
    /// sits one compartmentOffset further back.
    /// </summary>
    public float newRouteOffset = 0;
}
