/*
 * Checks what the train does at the two junctions of a run started by the constructor: a requested
 * turn, an unrequested turn that ends the run, going straight, and whether an optional request
 * sets a quest. Each test starts with gameplay already shown, because play shows it half a second
 * later.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class JunctionTests : SceneTests
{
    public JunctionTests()
    {
        Play("play", "wait 0.5");
    }

    [Fact]
    public void RequestedTurnTakesEveryCarOntoTheBranch()
    {
        Play("request left must");
        Assert.True(game.ui.gameplay.leftIndicator.activeSelf);
        Play("direction 1", "speed 20", "wait 4");
        // A turn to the left branch puts every car at negative x.
        Assert.All(game.cars, c => Assert.True(c.transform.position.x < 0));
        Assert.True(Shows(game.ui.gameplay));
        int score = game.train.score;
        // The score must keep rising for a further second after the turn.
        Play("wait 1");
        Assert.True(game.train.score > score);
    }

    [Theory]
    [InlineData("1", -1)]
    [InlineData("-1", 1)]
    public void UnaskedTurnShowsTheContinueScreenASecondLater(string direction, float side)
    {
        Play("direction " + direction, "speed 20");
        // Steps until the run is lost. The waits that follow bracket the one-second delay before
        // the continue screen: it is still hidden at 0.9 s and shown at 1.0 s.
        RunUntil(() => game.train.isGameover);
        Play("wait 0.9");
        Assert.False(Shows(game.ui.continueTimer));
        Play("wait 0.1");
        Assert.True(Shows(game.ui.continueTimer));
        // The first car ends on the side of the turn it took. Direction 1 sends it to negative x,
        // and -1 to positive x.
        Assert.True(game.cars[0].transform.position.x * side > 0);
    }

    [Fact]
    public void StraightOnPassesBothJunctions()
    {
        Play("direction 0", "speed 20", "wait 6");
        Assert.True(game.cars[2].transform.position.z > 75);
        Assert.All(game.cars, c => Assert.Equal(0, c.transform.position.x));
        Assert.False(game.train.isGameover);
    }

    [Theory]
    [InlineData(1, true)]
    [InlineData(2, false)]
    public void OptionalRequestSetsAQuestThreeTimesInFour(int seed, bool quest)
    {
        // Seeding Unity's Random fixes the result of the optional request. Seed 1 gives a quest
        // and seed 2 does not.
        Random.InitState(seed);
        Play("request right");
        Assert.Equal(quest, game.ui.gameplay.rightIndicator.activeSelf);
        Assert.Equal(quest, game.cars.All(c => c.hasDirectionQuest));
    }
}
