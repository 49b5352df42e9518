/*
 * Drives one player's car from that player's input axes. Update reads input and integrates a
 * scalar speed, currentSpeed, through acceleration, coasting drag, braking and extra drag on the
 * "Radice" layer. FixedUpdate pushes the rigidbody along its forward axis by that speed and
 * applies steering torque. Tuning values come from GameManager_GameSettings at Start, with km/h
 * values converted to m/s. Engine and brake sounds follow speed and input, and a button asks
 * RespawnManager to respawn this player.
 */
using UnityEngine;
using UnityAtoms;

public class PlayerInputHandler : MonoBehaviour
{
    [SerializeField] PlayerID playerID;
    [SerializeField] Rigidbody rb;
    [SerializeField] CarController carController;
    [SerializeField] Speedometer speedometer;
    [SerializeField] Transform steeringWheel;

    [Header("Audio")]
    public AudioSource accelerationSound;

    float speedMax;
    float steeringSpeed;
    float accelerationForce;
    float decelerationForce;
    float hitDecelerationForce;
    float breakForce;
    float reverseMax;
    float steeringWheelSpeed;
    float maxSteeringWheelRotation;

    float accelerationInput;
    float steeringInput;
    float breakInput;

    float currentSpeed;

    float previousZ;
    float time;

    bool breaking;

    public PlayerID ID => playerID;

    public Rigidbody GetRigidbody => rb;

    private void Start()
    {
        // Dividing by 3.6 turns km/h into m/s, so 90 km/h becomes 25. Hit deceleration and reverse
        // max are converted the same way, while the other forces are used as given.
        speedMax = GameManager_GameSettings.Instance.GetBaseSpeedMax() / 3.6f;
        steeringSpeed = GameManager_GameSettings.Instance.GetSteeringSpeed();
        accelerationForce = GameManager_GameSettings.Instance.GetAccelerationForce();
        decelerationForce = GameManager_GameSettings.Instance.GetDecelerationForce();
        hitDecelerationForce = GameManager_GameSettings.Instance.GetHitDecelerationForce() / 3.6f;
        breakForce = GameManager_GameSettings.Instance.GetBreakForce();
        reverseMax = GameManager_GameSettings.Instance.GetReverseMaxKmH() / 3.6f;
        steeringWheelSpeed = GameManager_GameSettings.Instance.GetSteeringWheelSpeed();
        maxSteeringWheelRotation = GameManager_GameSettings.Instance.GetMaxSteeringWheelRotation();
    }

    void Update()
    {
        // Order matters here: HandleSpeedInput reads breaking before HandleBreakInput updates it,
        // so it uses the previous frame's state, and while braking accelerationInput keeps its
        // last value.
        HandleSpeedInput();
        HandleSteeringInput();
        HandleBreakInput();
        HandleHonkInput();
        HandleAcceleration();
        HandleDeceleration();
        HandleBreak();
        // Hit deceleration only applies while a wheel is on the "Radice" layer.
        if (WheelsOnRoot())
        {
            HandleHitDeceleration();
        }

        HandleSelectButton();
    }
    void FixedUpdate()
    {
        HandleSteering();
        HandleMovement();
    }

    #region Handle inputs funcs

    void HandleSteeringInput()
    {
        // Axis names join an InputID name with this player's ID, so each player needs matching
        // axes defined in the Input Manager.
        steeringInput = Input.GetAxis(InputID.Horizontal.ToString() + playerID.ToString());
    }

    void HandleSpeedInput()
    {
        if (breaking)
        {
            return;
        }

        accelerationInput = Input.GetAxis(InputID.Acceleration.ToString() + playerID.ToString());
    }

    void HandleBreakInput()
    {
        breakInput = Input.GetAxis(InputID.Break.ToString() + playerID.ToString());

        breaking = breakInput > 0;

        // A dot product above 0.5 means the car moves within 60 degrees of the way it faces, and
        // sqrMagnitude above 5 means faster than about 2.24 m/s. Only then does the brake sound
        // play, and the early return skips the stop and engine-sound logic below.
        if (Vector3.Dot(transform.forward, rb.velocity.normalized) > 0.5f && breakInput > 0)
        {
            if (rb.velocity.sqrMagnitude > 5)
            {
                Singleton<AudioManager>.Instance.Play(AudioID.Break);
                return;
            }
        }

        Singleton<AudioManager>.Instance.Stop(AudioID.Break);

        // When the motion is not mostly forward, for example while reversing, the engine sound is
        // started if it is silent.
        if (!(Vector3.Dot(transform.forward, rb.velocity.normalized) > 0.5f) && !accelerationSound.isPlaying)
        {
            accelerationSound.Play();
        }
    }

    void HandleHonkInput()
    {
        if (Input.GetButtonDown(InputID.Honk.ToString() + playerID.ToString()))
        {
            Singleton<AudioManager>.Instance.Play(AudioID.Honk);
        }
        else if (Input.GetButtonUp(InputID.Honk.ToString() + playerID.ToString()))
        {
            Singleton<AudioManager>.Instance.Stop(AudioID.Honk);
        }
    }
    #endregion

    bool WheelsOnRoot()
    {
        for (int i = 0; i < carController.wheels.Length; i++)
        {
            if (carController.wheels[i].hit.collider != null && carController.wheels[i].hit.collider.gameObject.layer == LayerMask.NameToLayer("Radice"))
            {
                return true;
            }
        }

        return false;
    }

    bool WheelsOnGround()
    {
        // Returns true only when every wheel reports a hit; an empty wheel array also returns
        // true.
        for (int i = 0; i < carController.wheels.Length; i++)
        {
            if (carController.wheels[i].hit.collider == null)
            {
                return false;
            }
        }

        return true;
    }

    #region Handle Vehicle Movement funcs

    void HandleMovement()
    {
        // VelocityChange ignores mass and is applied on every physics step, so a nonzero
        // currentSpeed keeps adding velocity along forward, and negative values push the car
        // backward.
        rb.AddForce(transform.forward * currentSpeed, ForceMode.VelocityChange);

        // Squared speed divided by 730 gives 1 at about 27 m/s (roughly 97 km/h); 13.5 m/s gives
        // about 0.25.
        float acceleration = rb.velocity.sqrMagnitude / 730;

        Singleton<AudioManager>.Instance.Play(AudioID.Acceleration, acceleration, acceleration);
    }

    void HandleSteering()
    {
        if (!WheelsOnGround())
        {
            return;
        }

        rb.AddRelativeTorque(Vector3.up * steeringInput * steeringSpeed);

        //Steering wheel rotation 
        steeringWheel.Rotate(Vector3.forward * (-steeringInput) * steeringWheelSpeed * Time.deltaTime);
        // Inside FixedUpdate, Time.deltaTime returns the fixed timestep. The wheel's z angle is
        // then clamped to plus or minus maxSteeringWheelRotation.
        steeringWheel.localEulerAngles = new Vector3(0f, 0f, ClampAngle.Clamp(steeringWheel.localEulerAngles.z, -maxSteeringWheelRotation, maxSteeringWheelRotation));
    }

    void HandleAcceleration()
    {
        if (!WheelsOnGround())
        {
            return;
        }

        if (accelerationInput > 0)
        {
            // Only positive input accelerates. The early return above skips acceleration, the
            // speed cap and the sound handling whenever any wheel is off the ground.
            currentSpeed += accelerationForce * accelerationInput * Time.deltaTime;
        }

        if (currentSpeed > speedMax)
        {
            currentSpeed = speedMax;
        }

        if (speedometer != null)
        {
            speedometer.HandleSpeedometer(currentSpeed);
        }

        //Handle car sounds
        float absSpeed = rb.velocity.sqrMagnitude / 730;

        if (accelerationInput > 0 || breakInput > 0)
        {
            if (!accelerationSound.isPlaying)
            {
                accelerationSound.Play();
            }
            else
            {
                if (breakInput > 0)
                {
                    // Braking multiplies the speed-based pitch and volume by ten.
                    absSpeed *= 10f;
                }

                accelerationSound.pitch = absSpeed;
                accelerationSound.volume = absSpeed;
            }
        }
        else
        {
            if (Mathf.Approximately(accelerationInput, 0) && accelerationSound.isPlaying)
            {
                accelerationSound.Stop();
            }
        }
    }

    void HandleDeceleration()
    {
        if (accelerationInput <= 0)
        {
            currentSpeed -= decelerationForce * Time.deltaTime;
        }

        // Speed may only go negative while braking, which is how the car reverses; otherwise it
        // stops at 0.
        if (currentSpeed < 0 && !breaking)
        {
            currentSpeed = 0;
        }
    }

    void HandleHitDeceleration()
    {
        currentSpeed -= hitDecelerationForce * Time.deltaTime;

        if (currentSpeed < 0 && !breaking)
        {
            currentSpeed = 0;
        }
    }

    void HandleBreak()
    {
        if (!breaking)
        {
            return;
        }

        currentSpeed -= breakForce * Time.deltaTime;

        // Braking keeps lowering speed past 0 into reverse, down to a limit of -reverseMax m/s.
        if (currentSpeed < -reverseMax)
        {
            currentSpeed = -reverseMax;
        }
    }
    #endregion

    void HandleSelectButton()
    {
        if (Input.GetButtonDown(InputID.RespawnButton.ToString() + playerID.ToString()))
        {
            RespawnManager.RespawnPlayer(this);
        }
    }

    /// <summary>
    /// Samples z travel once per second of accumulated time and returns that distance times 3.6,
    /// which is km/h along world z only; every other call returns 0.
    /// </summary>
    float GetKmh()
    {
        float kmh = 0;

        time += Time.deltaTime;

        if (time > 1)
        {
            time = 0;
            kmh = (transform.position.z - previousZ);
            previousZ = transform.position.z;
        }

        return kmh * 3.6f;
    }
}
