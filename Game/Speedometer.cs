/*
 * Converts a speed in m/s to km/h and maps the range from 0 to the base maximum onto 0 to
 * maxAngle, then rotates the needle by the negative of that angle.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityAtoms.BaseAtoms;

public class Speedometer : MonoBehaviour
{
    [SerializeField] float maxAngle;
    [SerializeField] Transform needlePivot;
    public void HandleSpeedometer(float _currentSpeed)
    {
        float angle = MapValue.Map(_currentSpeed * 3.6f, 0f, GameManager_GameSettings.Instance.GetBaseSpeedMax(), 0f, maxAngle);
        // Mathf.Min keeps the rotation at or below 0, so a negative mapped angle leaves the needle
        // at 0.
        needlePivot.transform.localEulerAngles = new Vector3(0f, 0f, Mathf.Min(0f, -angle));
    }
}
