using Battlehub.SplineEditor;
using UnityEngine;
using Xunit;

// The stand-in's scene and PlayerPrefs are shared, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class SplineFollowTests
{
    private readonly SplineBase line;
    private readonly SplineFollow car;

    /// <summary>
    /// A straight track of 30 whose control points bunch at its ends, so its curve parameter is not its length.
    /// </summary>
    public SplineFollowTests()
    {
        Engine.Reset();
        line = new GameObject("Line").AddComponent<SplineBase>();
        line.ControlPoints = new Vector3[] { new Vector3(0, 0, 0), new Vector3(0, 0, 0), new Vector3(0, 0, 30), new Vector3(0, 0, 30) };
        car = new GameObject("Car").AddComponent<SplineFollow>();
        car.Spline = line;
        car.Offset = 5;
        car.Speed = 4;
    }

    [Fact]
    public void CarMovesSpeedTimesTimeAlongItsSplineAndStopsAtTheEnd()
    {
        Engine.Run(2);
        Assert.Equal(13, car.transform.position.z, 1);
        Engine.Run(10);
        Assert.Equal(30, car.transform.position.z, 1);
    }

    [Fact]
    public void UpdatePathMovesTheCarAtOnceButSettingSplineAndOffsetDoesNot()
    {
        Engine.Run(1);
        car.Spline = new GameObject("Other").AddComponent<SplineBase>();
        car.Offset = 20;
        Engine.Run(1);
        Assert.Equal(13, car.transform.position.z, 1);
        car.UpdatePath(line, 25, true);
        Assert.Equal(25, car.transform.position.z, 1);
    }
}
