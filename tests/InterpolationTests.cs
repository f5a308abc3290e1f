/*
 * Checks Interpolation's helpers against fixed numbers: moves that step by real frame time and
 * snap within an epsilon, random ranges, rounding and a time format.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class InterpolationTests : WorldTest
{
    [Fact]
    public void MovesStepByRealTimeNeverGoPastTheTargetAndLandOnItWithinEpsilon()
    {
        // A tenth of a real second under half time scale: the speeds count per real second.
        Time.timeScale = 0.5f;
        // One frame takes 0.1 real seconds; at timeScale 0.5 a scaled delta would be 0.05. The 0.2
        // below is 2 × 0.1, so the moves use real time.
        Host.Frame(0.1f);

        Assert.Equal(0.2f, Interpolation.LinearMoveTowards(0f, 1f, 2f), 5);
        Assert.Equal(0.8f, Interpolation.LinearMoveTowards(1f, 0f, 2f), 5);
        // 0.9 + 0.2 would pass 1, so the move stops on the target.
        Assert.Equal(1f, Interpolation.LinearMoveTowards(0.9f, 1f, 2f));
        Assert.Equal(new Vector3(0f, 0.2f, 0f), Interpolation.LinearMoveTowards(Vector3.zero, new Vector3(0f, 1f, 0f), 2f));
        Assert.Equal(new Vector3(0.1f, 0f, 0f), Interpolation.LinearMoveTowards(Vector3.zero, new Vector3(0.1f, 0f, 0f), 2f));

        // MoveTowards covers speed × delta of the remaining distance: 5 × 0.1 is half of 10. At
        // speed 50 the fraction passes 1, so it lands on 10.
        Assert.Equal(5f, Interpolation.MoveTowards(0f, 10f, 5f, 0.001f), 5);
        Assert.Equal(10f, Interpolation.MoveTowards(0f, 10f, 50f, 0.001f));
        // Within the 0.001 epsilon the value snaps to the target, here and in each component of
        // the vector and the colour.
        Assert.Equal(10f, Interpolation.MoveTowards(9.9995f, 10f, 1f, 0.001f));
        Assert.Equal(Vector3.one, Interpolation.MoveTowards(new Vector3(1f, 1f, 0.9995f), Vector3.one, 1f, 0.001f));
        Assert.Equal(Color.white, Interpolation.MoveTowards(new Color(1f, 1f, 1f, 0.9995f), Color.white, 1f, 0.001f));

        Assert.Equal(3f, Interpolation.LinearMoveTowardsNoTimeScale(2f, 3f, 5f));
        // Without time scale the step uses no frame time: 2 + 5 clamps to 3, and 0.5 of the
        // remaining 1 gives 2.5.
        Assert.Equal(2.5f, Interpolation.MoveTowardsNoTimeScale(2f, 3f, 0.5f, 0.001f));
    }

    [Fact]
    public void RandomRangesStayInsideAndTheIntegerOneExcludesItsMaximum()
    {
        var ints = new HashSet<int>();
        for (int i = 0; i < 300; i++)
        {
            ints.Add(Interpolation.RandomIntInRage(0, 3));
            Assert.InRange(Interpolation.RandomFloatInRange(1f, 3f), 1f, 3f);
        }

        // 300 draws of RandomIntInRage(0, 3) must show each of 0, 1 and 2, and never 3.
        Assert.Equal(new HashSet<int> { 0, 1, 2 }, ints);
    }

    [Fact]
    public void RoundingGoesToTheNearestStepAndTimesFormatAsHoursMinutesSecondsAndMilliseconds()
    {
        Assert.Equal(50f, Interpolation.RoundToNearest(74f, 50f));
        Assert.Equal(100f, Interpolation.RoundToNearest(76f, 50f));
        // Rounding goes to the nearest multiple on both sides of zero: 74 goes to 50, and 76 and
        // -76 go to 100 and -100.
        Assert.Equal(-100f, Interpolation.RoundToNearest(-76f, 50f));

        // 83456 ms is 1 min 23.456 s, and 3723000 ms is 1 h 2 min 3 s.
        Assert.Equal("00:01:23.456", Interpolation.MillisecondsToFormattedString(83456f));
        Assert.Equal("01:02:03.000", Interpolation.MillisecondsToFormattedString(3723000f));
        Assert.Equal("00:00:00.000", Interpolation.MillisecondsToFormattedString(0f));
    }
}
