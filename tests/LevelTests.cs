/*
 * Checks the level scripts' behaviour through Level. xUnit makes a new instance for each test, so
 * the constructor rebuilds Level1 with the robot chosen, starts it and records the score. Each
 * test then drives animation states, frames, contacts and button presses, and asserts on component
 * flags, velocities, animator calls and the score. The score is compared with the recorded value
 * rather than zero, since it carries over from earlier tests.
 */
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
using Xunit;

// The scene, the score and PlayerPrefs are static.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class LevelTests
{
    readonly Level level;
    readonly int score;

    public LevelTests()
    {
        // Set again for every test because one test leaves bus2 behind in the static prefs.
        PlayerPrefs.SetString("selectedbus", "bus1");
        level = new Level();
        level.Start();
        score = ScoreManager.score;
    }

    /// <summary>
    /// Sets the state and runs a frame so the state is in effect before the contacts that follow.
    /// </summary>
    void Act(Megatron2AnimationStates state)
    {
        level.character.currentState = state;
        level.Frame();
    }

    bool Running(MonoBehaviour vehicle) => vehicle.GetComponent<EnemyCar>().enabled;
    Vector3 Velocity() => level.vehicle.GetComponent<Rigidbody>().velocity;
    Animator Anim(MonoBehaviour behaviour) => behaviour.GetComponent<Animator>();

    void AssertVehicleDead()
    {
        var v = level.vehicle;
        Assert.False(Running(v) || v.enemyShoot.enabled || v.enemyShoot2.enabled || v.nav.enabled);
        Assert.True(v.GetComponent<ParticleSystem>().isPlaying && v.GetComponent<AudioSource>().isPlaying);
        Assert.False(v.Surrender.activeSelf || v.GetComponent<bl_MiniMapItem>().enabled);
        var materials = v.ColoredModel.GetComponent<Renderer>().materials;
        Assert.Equal(new[] { Color.black, Color.black }, new[] { materials[0].color, materials[1].color });
        // The kick and bullet tests each make two contacts, so this requires the score to rise by
        // scoreValue only once per death.
        Assert.Equal(score + v.scoreValue, ScoreManager.score);
    }

    [Fact]
    public void KickStopsTheVehicleAndPushesItAlongThePlayersFacing()
    {
        level.robot.transform.forward = new Vector3(1, 0, 0);
        Act(Megatron2AnimationStates.Kick);
        level.Touch(level.vehicle, level.foot);
        level.Touch(level.vehicle, level.foot);
        AssertVehicleDead();
        Assert.Equal(new Vector3(100000, 200000, 0), Velocity());
    }

    [Fact]
    public void BulletStopsTheVehicleAndLiftsItOnly()
    {
        level.Hit(level.vehicle, level.bullet);
        level.Hit(level.vehicle, level.bullet);
        AssertVehicleDead();
        Assert.Equal(new Vector3(0, 200000, 0), Velocity());
    }

    [Fact]
    public void BurningAwayAllHealthStopsTheVehicleWithoutForce()
    {
        // Three burns of 50 must leave the vehicle running and five must stop it, so its health
        // starts between 150 and 250.
        for (int i = 0; i < 3; i++) level.vehicle.Burn(50, default);
        Assert.True(Running(level.vehicle));
        level.vehicle.Burn(50, default);
        level.vehicle.Burn(50, default);
        AssertVehicleDead();
        Assert.Equal(new Vector3(0, 0, 0), Velocity());
    }

    [Fact]
    public void FootWithoutKickLeavesTheVehicleRunning()
    {
        Act(Megatron2AnimationStates.Punch);
        level.Touch(level.vehicle, level.foot);
        // Even with the vehicle's own state at Kick, contact from the hand must not count as a
        // kick.
        level.vehicle.trono = TronAnimationStates.Kick;
        level.Touch(level.vehicle, level.hand);
        Assert.True(Running(level.vehicle));
        Assert.Equal(score, ScoreManager.score);
    }

    [Fact]
    public void CollisionsOtherThanBulletsDoNothing()
    {
        // Only the bullet's collisions count; the foot's must leave both enemies untouched.
        level.Hit(level.vehicle, level.foot);
        level.Hit(level.soldier, level.foot);
        Assert.True(Running(level.vehicle));
        Assert.Equal(200, level.soldier.EnemyHealth);
    }

    [Fact]
    public void PunchesKicksAndBulletsKillTheSoldier()
    {
        var s = level.soldier;
        Act(Megatron2AnimationStates.Punch);
        level.Touch(s, level.hand);
        Assert.Equal(170, s.EnemyHealth);
        Assert.Contains("EHitreaction", Anim(s).calls);
        Assert.True(s.GetComponent<AudioSource>().isPlaying);
        Act(Megatron2AnimationStates.Kick);
        level.Touch(s, level.foot);
        level.Hit(s, level.bullet);
        // The kick and bullet together take 150 more, from 170 to 20, so the next bullet must do
        // at least 20 to kill.
        Assert.Equal(20, s.EnemyHealth);
        level.Hit(s, level.bullet);
        Assert.Equal("Death", Anim(s).calls[^1]);
        // Components are checked only after a frame, so they may be turned off in Update rather
        // than at the hit.
        level.Frame();
        Assert.False(s.GetComponent<NavMeshAgent>().enabled || s.GetComponent<Roaming>().enabled);
        Assert.False(s.GetComponent<Collider>().enabled || s.col.enabled);
        Assert.False(s.surrender.activeSelf || s.GetComponent<bl_MiniMapItem>().enabled);
    }

    [Fact]
    public void PunchContactWhileKickingDoesNoDamage()
    {
        Act(Megatron2AnimationStates.Kick);
        level.Touch(level.soldier, level.hand);
        Assert.Equal(200, level.soldier.EnemyHealth);
    }

    [Fact]
    public void SoldierAttacksThePlayerAndTheCarWithinReach()
    {
        var s = level.soldier;
        level.Frame();
        // The robot at the origin is 5 from the soldier, within reach, so the first frame is
        // expected to stop the agent and attack.
        Assert.False(s.GetComponent<NavMeshAgent>().enabled);
        Assert.Equal(new Vector3(0, 0, -1), s.transform.forward);
        Assert.Equal(new[] { "EnemyPunch", "Run" }, Anim(s).calls);
        Assert.Equal(8, s.GetComponent<NavMeshAgent>().speed);
        // Transforming puts the car where the robot stood, still 5 away, so on the next frame the
        // test expects a kick, EKick, against the car.
        level.transformButton.onClick.Invoke();
        level.Frame();
        Assert.Contains("EKick", Anim(s).calls);
    }

    [Fact]
    public void SoldierDoesNotRunToAFarPlayer()
    {
        // 95 units from the soldier, out of reach.
        level.robot.transform.position = new Vector3(0, 0, 100);
        level.Frame();
        Assert.DoesNotContain("Run", Anim(level.soldier).calls);
        Assert.NotEqual(8, level.soldier.GetComponent<NavMeshAgent>().speed);
    }

    [Fact]
    public void Bus1TurnsTheRobotsRigOn()
    {
        Assert.True(level.robot.activeSelf && level.robotCamera.activeSelf && level.robotControls.activeSelf);
    }

    [Fact]
    public void OtherVehicleChoiceLeavesTheRobotsRigAsItWas()
    {
        PlayerPrefs.SetString("selectedbus", "bus2");
        // Building a second Level drops the first one's objects, so only these receive Start.
        var other = new Level();
        other.Start();
        Assert.False(other.robot.activeSelf || other.robotCamera.activeSelf || other.robotControls.activeSelf);
    }

    [Fact]
    public void YouWonShowsOnceNoSurrenderIsActive()
    {
        // YouWon must stay hidden after the vehicle is hit, while the soldier's Surrender is still
        // active, and show once DieEnemy has ended the soldier.
        level.Hit(level.vehicle, level.bullet);
        level.Frame();
        Assert.False(level.youWon.activeSelf);
        level.soldier.DieEnemy(200, default);
        level.Frame();
        Assert.True(level.youWon.activeSelf);
    }

    [Fact]
    public void PlayAgainLoadsLevel1Afresh()
    {
        level.playAgainButton.onClick.Invoke();
        Assert.Equal("Level1", SceneManager.GetActiveScene().name);
        Assert.Null(GameObject.FindGameObjectWithTag("Player"));
    }

    [Fact]
    public void TransformSwapsRobotAndCar()
    {
        level.robot.transform.position = new Vector3(1, 0, 2);
        level.transformButton.onClick.Invoke();
        // The car takes the robot's position, and on the way back the robot takes the car's.
        Assert.Equal(new Vector3(1, 0, 2), level.car.transform.position);
        Assert.False(level.robot.activeSelf || level.robotControls.activeSelf || level.robotCamera.activeSelf);
        Assert.True(level.car.activeSelf && level.carControls.activeSelf && level.carCamera.activeSelf);
        level.car.transform.position = new Vector3(3, 0, 4);
        level.transformButton.onClick.Invoke();
        Assert.Equal(new Vector3(3, 0, 4), level.robot.transform.position);
        Assert.True(level.robot.activeSelf && level.robotControls.activeSelf && level.robotCamera.activeSelf);
        Assert.False(level.car.activeSelf || level.carControls.activeSelf || level.carCamera.activeSelf);
    }
}
