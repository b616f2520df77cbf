/*
 * Drives a car by spinning each wheel rigidbody with torque proportional to a velocity built from
 * the Horizontal input. Steering state lives in static fields that Gui and the sound controllers
 * read or write, and Start resets them on each scene load. Each FixedUpdate computes Velocity,
 * then applies the handbrake, reload and flip keys, then stores the body speed in km/h, and
 * applies wheel torque when UserControlled is set. Update feeds Velocity into the smoke particles'
 * upward force.
 */
using System.Linq;
using System;
using System.Runtime.CompilerServices;
using Boo.Lang.Runtime;
using UnityScript.Lang;
using UnityEngine;

[Serializable]
[RequireComponent(typeof(Rigidbody))]
public class Move : MonoBehaviour
{
    public GameObject Car;

    public GameObject CarBody;

    public GameObject CenterOfMass;

    public GameObject Smoke;

    public GameObject Ensemble;

    // User controlled?
    public bool UserControlled;

    public int MaxSpeed;

    /// <summary>
    /// Body speed in km/h, kept static so Gui can display it without a reference to the car.
    /// </summary>
    [NonSerialized]
    public static int CurrentSpeed;

    // Displays the car's speed in Km/h
    public int CurrentSpeedInKmph;

    public float Acceleration;

    /// <summary>
    /// Clamped drive value used for both wheel torque and smoke force; its sign gives the
    /// direction.
    /// </summary>
    float Velocity;

    // Add ParticleAnimator force to the Smoke particle emitter object when the car accelerates so that if fades out slower and spreads further away.
    ParticleAnimator SmokeEmmiter;

    // The current speed (acceleration) of the car
    float CurrentVelocity;

    // Steering
    [NonSerialized]
    public static bool CarMoveLeft;

    [NonSerialized]
    public static bool CarMoveRight;

    [NonSerialized]
    public static bool CarHandbrake;

    [NonSerialized]
    public static bool CarFlip;

    [NonSerialized]
    public static bool Reset;

    public GameObject[] Wheels;

    // Each wheel's radius, taken from its sphere collider
    public float[] WheelRadius;

    public float[] WheelTorqueAmount;

    // For mobile device buttons, assign custom values to axes
    [NonSerialized]
    public static float axisH;

    // For mobile device buttons, 'Vertical' axis isn't used, but still can be assigned custom values if needed
    [NonSerialized]
    public static float axisV;

    public Move()
    {
        UserControlled = true;
        MaxSpeed = 130;
        Acceleration = 15F;
    }

    static Move()
    {
    }

    public virtual void Awake()
    {
        // Replaces any inspector array with one slot per wheel, so WheelRadius always matches the
        // length of Wheels.
        SmokeEmmiter = (ParticleAnimator)Smoke.GetComponent(typeof(ParticleAnimator));
        WheelRadius = new float[Wheels.Length];
    }

    public virtual void Start()
    {
        CarMoveLeft = false;
        CarMoveRight = false;
        CarHandbrake = false;
        CarFlip = false;
        Reset = false;
        axisH = 0;
        // centerOfMass is in the body's local space, so the marker's localPosition fits only if
        // the marker is a direct child of the body.
        CarBody.rigidbody.centerOfMass = CenterOfMass.transform.localPosition;
        int i = 0;
        while (i <= Wheels.Length - 1)
        {
            // Each wheel must carry a SphereCollider; its radius is read once here and reused for
            // every torque step.
            WheelRadius[i] = ((SphereCollider)Wheels[i].GetComponent(typeof(SphereCollider))).radius;
            i++;
        }
        CalculateVelocity();
    }

    public virtual void FixedUpdate()
    {
        // Order matters: Velocity must be fresh before the torque loop, and GetUserInput runs
        // first so the handbrake freeze is set in the same step.
        CalculateVelocity();
        GetUserInput();
        GetCurrentspeed();
        if (UserControlled)
        {
            int i = 0;
            while (i <= Wheels.Length - 1)
            {
                // Torque is Velocity over radius times 10 about the back axis: with Acceleration
                // 15, full input and a 0.02 s step, Velocity is 15*1*0.02*10 = 3, so a wheel of
                // radius 0.5 gets 3/0.5*10 = 60.
                Wheels[i].rigidbody.AddTorque(Vector3.back * (Velocity / WheelRadius[i]) * 10);
                i++;
            }
        }
    }

    public virtual void Update()
    {
        // Smoke's upward force is Velocity times 20, so 3 gives 60 and reversing gives a negative
        // force; force is a struct, so it is copied, edited and assigned back.
        float emitterMultiply = Velocity * 20;
        Vector3 smokeForce = SmokeEmmiter.force;
        smokeForce.y = emitterMultiply;
        SmokeEmmiter.force = smokeForce;
    }

    public virtual float InputGetAxis(string axis)
    {
        float inputAxis = Input.GetAxis(axis);
        // Real input within 0.005 of zero gives way to the touch values axisH or axisV, so the
        // keyboard wins whenever a key moves the axis; any other axis name returns 0.
        if (Mathf.Abs(inputAxis) <= 0.005F)
        {
            if (axis == "Horizontal")
            { return axisH; }
            else
            {
                if (axis == "Vertical")
                { return axisV; }
                else
                {
                    return 0;
                }
            }
        }
        else
        {
            return inputAxis;
        }
    }

    public virtual void CalculateVelocity()
    {
        // Touch mode reads through InputGetAxis and leaves CarMoveLeft and CarMoveRight to Gui;
        // keyboard mode reads the raw axis and sets those flags itself, so the sound controllers
        // see the same flags in both modes.
        if (Gui.TouchButtonsEnabledGlobal)
        {
            CurrentVelocity = Acceleration * InputGetAxis("Horizontal") * Time.deltaTime * 10;
            // The clamp bounds this per-step value, not the car's speed: at Acceleration 15 and
            // full input the value is 150 times the step length, so it reaches MaxSpeed 130 only
            // if a step lasts about 0.87 s.
            Velocity = Mathf.Clamp(CurrentVelocity, -MaxSpeed, MaxSpeed);
        }
        if (! Gui.TouchButtonsEnabledGlobal)
        {
            CurrentVelocity = Acceleration * Input.GetAxis("Horizontal") * Time.deltaTime * 10;
            Velocity = Mathf.Clamp(CurrentVelocity, -MaxSpeed, MaxSpeed);
            // A negative axis marks left, a positive one marks right, and exactly 0 clears both.
            if (! (Input.GetAxis("Horizontal") >= 0))
            {
                CarMoveLeft = true;
                CarMoveRight = false;
            }
            else
            {
                if (! (Input.GetAxis("Horizontal") <= 0))
                {
                    CarMoveLeft = false;
                    CarMoveRight = true;
                }
                else
                {
                    CarMoveLeft = false;
                    CarMoveRight = false;
                }
            }
        }
    }

    public virtual void GetUserInput()
    {
        // Freezing rotation on each wheel rigidbody acts as the handbrake; when neither Space nor
        // the flag is active, the flag is also cleared here.
        if (Input.GetKey(KeyCode.Space) || CarHandbrake)
        {
            int i = 0;
            while (i <= Wheels.Length - 1)
            {
                Wheels[i].rigidbody.freezeRotation = true;
                i++;
            }
        }
        else
        {
            CarHandbrake = false;
            int i = 0;
            while (i <= Wheels.Length - 1)
            {
                Wheels[i].rigidbody.freezeRotation = false;
                i++;
            }
        }
        if (Input.GetKey(KeyCode.R))
        {
            // Reloading by index runs Start again, which resets the static flags.
            Application.LoadLevel(Application.loadedLevel);
        }
        // GetKey stays true while Z is held, so holding it flips the car and lifts it 0.2 units on
        // every physics step.
        if (Input.GetKey(KeyCode.Z) || CarFlip)
        { FlipCar(); }
    }

    public virtual void FlipCar()
    {
        // LookRotation on the current forward with the default up keeps the heading but removes
        // any roll, which sets the car upright.
        Ensemble.transform.rotation = Quaternion.LookRotation(Ensemble.transform.forward);
        Vector3 carPosition = Car.transform.position;
        carPosition.y = Car.transform.position.y + 0.2F;
        Car.transform.position = carPosition;
    }

    public virtual void GetCurrentspeed()
    {
        // Speed in units per second times 3.6 converts metres per second to km/h, truncated to an
        // int: 10 m/s shows 36.
        CurrentSpeed = (int)(CarBody.rigidbody.velocity.magnitude * 3.6F);
        CurrentSpeedInKmph = CurrentSpeed;
    }

    public virtual void Main()
    {
        // Looks up the four objects by name, overwriting the fields; each result is null if no
        // active object has that name.
        CarBody = GameObject.Find("Body");
        CenterOfMass = GameObject.Find("CoM");
        Smoke = GameObject.Find("Smoke");
        Ensemble = GameObject.Find("Ensemble");
    }
}
