/*
 * Holds the serialized driving tuning and exposes each value through a getter only, so scripts can
 * read them through Instance but cannot change them.
 */
using UnityEngine;

/// <summary>
/// The driving settings of the game; speeds are given in km/h.
/// </summary>
public class GameManager_GameSettings : Singleton<GameManager_GameSettings>
{
    /// <summary>
    /// The main scene sets 90, with acceleration 10, deceleration 5, hit deceleration 72, brake 20
    /// and reverse 18.
    /// </summary>
    [SerializeField] float baseSpeedMax;
    [SerializeField] float steeringSpeed;
    [SerializeField] float accelerationForce;
    [SerializeField] float decelerationForce;
    [SerializeField] float hitDecelerationForce;
    [SerializeField] float breakForce;
    [SerializeField] float reverseMaxKmH;
    [SerializeField] float steeringWheelSpeed;
    /// <summary>
    /// The main scene sets 90 here, beside a steering wheel speed of 180.
    /// </summary>
    [SerializeField] float maxSteeringWheelRotation;

    public float GetBaseSpeedMax() => baseSpeedMax;

    public float GetSteeringSpeed() => steeringSpeed;

    public float GetAccelerationForce() => accelerationForce;

    public float GetDecelerationForce() => decelerationForce;

    public float GetHitDecelerationForce() => hitDecelerationForce;

    public float GetBreakForce() => breakForce;

    public float GetReverseMaxKmH() => reverseMaxKmH;

    public float GetSteeringWheelSpeed() => steeringWheelSpeed;

    public float GetMaxSteeringWheelRotation() => maxSteeringWheelRotation;
}
