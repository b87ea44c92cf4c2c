/*
 * Plays rounds in process and checks the avatar's movement, coin scoring, ring clearing and the
 * missile hit that ends a round. Missiles are recycled where a test needs to survive its first
 * ring.
 */
using Popup;
using UnityEngine;
using Xunit;

public class PlayTests
{
    [Fact]
    public void SpaceStartsTheAvatarAndATapSwitchesItsDirection()
    {
        InProcess.Game();
        InProcess.StartRound();
        var player = InProcess.Find<PlayerController>();
        // The avatar stays still after the round starts, until Space is pressed.
        Assert.False(player.isStarted);
        HostPlayer.PressKey(KeyCode.Space);
        InProcess.Wait(0.1f);
        Assert.True(player.isStarted);
        var clockwise = player.Clockwise;
        var moved = player.transform.localPosition;
        // Starting at the top of the ring and moving clockwise, x grows.
        Assert.True(moved.x > 0, "it sets off clockwise from the top");
        InProcess.Click("Game/TapArea");
        // A tap flips the sign of Clockwise, and the avatar then moves back along the ring.
        Assert.Equal(-clockwise, player.Clockwise);
        InProcess.Wait(0.1f);
        Assert.True(player.transform.localPosition.x < moved.x, "it turns back the other way round the ring");
    }

    [Fact]
    public void EachCoinRaisesTheScoreAndAClearedRingRaisesLevelAndMissiles()
    {
        InProcess.Game();
        InProcess.StartRound();
        var missiles = InProcess.Find<MissileController>();
        float speed = missiles.missileSpeedTime, interval = missiles.shootTime;
        // Removes the missiles in flight, so the first ring is cleared without a hit.
        InProcess.Find<MissileController>().RecycleAllMissles();
        HostPlayer.PressKey(KeyCode.Space);
        InProcess.Wait(1);
        var score = int.Parse(InProcess.Text("Game/Score"));
        Assert.InRange(score, 3, 30);
        var sparkle = InProcess.Find<ParticleSystem>("CoinPfx(Clone)");
        // The coin pickup sparkle is green: g is 1 and r is 0.
        Assert.Equal(1f, sparkle.main.startColor.g);
        Assert.Equal(0f, sparkle.main.startColor.r);
        InProcess.Wait(10, () => InProcess.Text("Game/Level") == "002");
        Assert.Equal("002", InProcess.Text("Game/Level"));
        // The first ring holds 37 coins, and the next ring is refilled with the same 37.
        Assert.Equal("00037", InProcess.Text("Game/Score"));
        // Missile speed is scaled by 1.03 once per level, so at level 2 it is the default times
        // 1.0609.
        Assert.Equal(GameConfig.DefaultMissileSpeed * Mathf.Pow(1.03f, 2), missiles.missileSpeedTime, 3);
        Assert.True(missiles.missileSpeedTime > speed && missiles.shootTime < interval);
        Assert.Equal(37, InProcess.Find<CoinController>().coinContainer.childCount);
    }

    [Fact]
    public void AMissileHitEndsTheRoundWithScoreAndLevel()
    {
        InProcess.Game();
        InProcess.StartRound();
        int score = -1, level = -1, shownScore = -2;
        // The listener records the score and level passed to it, and the score label at that
        // moment, so they can be compared.
        InProcess.Find<GameController>().SetOnGameOverListener((s, l) => { score = s; level = l; shownScore = int.Parse(InProcess.Text("Game/Score")); });
        InProcess.PlayUntil(() => score >= 0);
        Assert.Equal(shownScore, score);
        Assert.InRange(level, 1, 5);
        // With this listener set, the hit opens no popup.
        Assert.False(PopupSystem.Instance.HasAnyPopAppear());
    }
}
