using UnityEngine;

/// <summary>
/// Casts a ray down from each wheel every physics step, to find the ground under it.
/// </summary>
public class CarController : MonoBehaviour
{
    [System.Serializable]
    public class Wheel
    {
        public Transform wheel;
        public RaycastHit hit;
    }

    public Wheel[] wheels;
    [SerializeField] float rayLength;

    void FixedUpdate()
    {
        for (int i = 0; i < wheels.Length; i++)
        {
            Physics.Raycast(wheels[i].wheel.position, -wheels[i].wheel.up, out wheels[i].hit, rayLength);
        }
    }
}
