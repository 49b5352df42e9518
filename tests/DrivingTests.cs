/*
 * Drives the car of a freshly built main scene through player-one axes and buttons, advances
 * simulated time, then checks forward speed, rotation, sound state and the speedometer needle. The
 * constructor calls StartMain after the base constructor has reset the scene, time scale and
 * input, so no state carries between tests.
 */
using UnityEngine;
using Xunit;

public class DrivingTests : GameTest
{
    readonly MainScene main;

    public DrivingTests() => main = StartMain();

    /// <summary>
    /// Forward speed is the body's velocity along world z, so reversing reads negative.
    /// </summary>
    float Speed => main.body.velocity.z;

    [Fact]
    public void Throttle_PushesTheCarUpToMaxSpeed_EngineFollows_ThenDecaysToZero()
    {
        Input.SetAxis("AccelerationP1", 1f);
        Run(4f);
        Assert.Equal(25f, Speed, 2);
        AudioSource engine = main.sounds[AudioID.Acceleration];
        // Engine pitch is speed squared over 730: at the top speed of 25 that is 625 / 730, about
        // 0.856, and volume must match it.
        Assert.Equal(25f * 25f / 730f, engine.pitch, 3);
        Assert.Equal(engine.pitch, engine.volume);
        Input.SetAxis("AccelerationP1", 0f);
        Run(6f);
        Assert.Equal(0f, Speed, 3);
    }

    [Fact]
    public void Brake_SlowsThenReversesDownToReverseMax_SoundingOnlyWhenFastForward()
    {
        Input.SetAxis("AccelerationP1", 1f);
        Run(0.1f);
        Input.SetAxis("AccelerationP1", 0f);
        Input.SetAxis("BreakP1", 1f);
        Run(0.02f);
        Assert.False(main.sounds[AudioID.Break].isPlaying);
        Input.SetAxis("BreakP1", 0f);
        Input.SetAxis("AccelerationP1", 1f);
        Run(3f);
        Input.SetAxis("AccelerationP1", 0f);
        Input.SetAxis("BreakP1", 1f);
        // After only 0.1 s of throttle the brake stays silent, but after 3 s it sounds, so the
        // brake sound needs enough forward speed.
        Run(0.02f);
        Assert.True(main.sounds[AudioID.Break].isPlaying);
        Run(1.5f);
        Assert.Equal(-5f, Speed, 2);
        Assert.False(main.sounds[AudioID.Break].isPlaying);
    }

    [Fact]
    public void Steering_TurnsTheCar_AndTheSteeringWheelStopsAtItsMaxRotation()
    {
        Input.SetAxis("HorizontalP1", 1f);
        Run(1f);
        Assert.InRange(main.car.transform.localEulerAngles.y, 5f, 90f);
        // localEulerAngles reports angles from 0 to 360, so a wheel turned to -90 reads 270.
        Assert.Equal(360f - 90f, main.steeringWheel.localEulerAngles.z, 3);
    }

    [Fact]
    public void AWheelOffTheGround_StopsAccelerationAndSteering()
    {
        main.car.transform.position = new Vector3(199.5f, 0.5f, 0f);
        Input.SetAxis("AccelerationP1", 1f);
        Input.SetAxis("HorizontalP1", 1f);
        Run(1f);
        Assert.Equal(0f, Speed);
        Assert.Equal(Vector3.zero, main.car.transform.localEulerAngles);
        Assert.Equal(Vector3.zero, main.steeringWheel.localEulerAngles);
    }

    [Fact]
    public void HitDeceleration_AppliesWhileAnyWheelIsOnRadice()
    {
        main.car.transform.position = new Vector3(0f, 0.5f, 199f);
        Input.SetAxis("AccelerationP1", 1f);
        Run(0.5f);
        Assert.Equal(0f, Speed);
    }

    [Fact]
    public void HonkButton_HonksWhileHeld()
    {
        Input.PressButton("HonkP1");
        Run(0.04f);
        Assert.True(main.sounds[AudioID.Honk].isPlaying);
        Input.ReleaseButton("HonkP1");
        Run(0.02f);
        Assert.False(main.sounds[AudioID.Honk].isPlaying);
    }

    [Fact]
    public void RespawnButton_PutsTheCarBackOnItsSpawnPoint_Stopped()
    {
        Input.SetAxis("AccelerationP1", 1f);
        Run(1f);
        Input.PressButton("RespawnButtonP1");
        Run(0.02f);
        Assert.Equal(main.spawnPoint.position, main.car.transform.position);
        Assert.Equal(Vector3.zero, main.body.velocity);
    }

    [Fact]
    public void Speedometer_NeedleFollowsSpeed_AndStaysAtZeroInReverse()
    {
        Input.SetAxis("AccelerationP1", 1f);
        Run(1.5f);
        // At 15 m/s the needle expects 15 × 3.6 = 54 km/h, mapped as 54 / 90 × 240 = 144 degrees
        // and read back as 360 − 144 = 216.
        Assert.Equal(360f - 15f * 3.6f / 90f * 240f, main.needle.localEulerAngles.z, 1);
        Input.SetAxis("AccelerationP1", 0f);
        Input.SetAxis("BreakP1", 1f);
        Run(2f);
        Assert.Equal(0f, main.needle.localEulerAngles.z);
    }
}
