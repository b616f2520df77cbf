/*
 * Drives a wheeled car by spinning each wheel rigidbody with torque every physics step, while
 * public static flags and axis values let other scripts request handbrake, flip or rightward
 * movement. Awake caches the smoke animator and sizes the radius array, then Start resets the
 * shared flags, sets the body's center of mass and reads each wheel's collider radius. Each
 * FixedUpdate computes velocity, reads keys, records speed in km/h and applies wheel torque, and
 * Update turns the same velocity into smoke force. Driving force stays zero until MoveCar sets
 * move_.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
[Serializable]
public class Move_main : MonoBehaviour
{
	public Move_main()
	{
		this.UserControlled = true;
		this.MaxSpeed = 130;
		this.Acceleration = 15f;
	}

	static Move_main()
	{
		Move_main.CurrentSpeed = 0;
		Move_main.CarMoveLeft = false;
		Move_main.CarMoveRight = false;
		Move_main.CarHandbrake = false;
		Move_main.CarFlip = false;
		Move_main.Reset = false;
		Move_main.axisH = 0f;
		Move_main.axisV = 0f;
	}

	public virtual void Awake()
	{
		// Awake must run before Start, which fills this array by wheel index.
		this.SmokeEmmiter = (ParticleAnimator)this.Smoke.GetComponent(typeof(ParticleAnimator));
		this.WheelRadius = new float[this.Wheels.Length];
	}

	public virtual void Start()
	{
		Move_main.CarMoveLeft = false;
		Move_main.CarMoveRight = false;
		Move_main.CarHandbrake = false;
		Move_main.CarFlip = false;
		Move_main.Reset = false;
		Move_main.axisH = 0f;
		this.CarBody.rigidbody.centerOfMass = this.CenterOfMass.transform.localPosition;
		int i = 0;
		// Each WheelRadius entry matches the wheel at the same index, so FixedUpdate can divide by
		// it.
		while (i <= this.Wheels.Length - 1)
		{
			this.WheelRadius[i] = ((SphereCollider)this.Wheels[i].GetComponent(typeof(SphereCollider))).radius;
			i++;
		}
		this.CalculateVelocity();
	}

	public virtual void FixedUpdate()
	{
		this.CalculateVelocity();
		this.GetUserInput();
		this.GetCurrentspeed();
		if (this.UserControlled)
		{
			int i = 0;
			while (i <= this.Wheels.Length - 1)
			{
				// Torque is velocity over radius times 10, so velocity 3 on a radius 0.5 wheel
				// gives 60 along the back axis.
				this.Wheels[i].rigidbody.AddTorque(Vector3.back * (this.Velocity / this.WheelRadius[i]) * 10f);
				i++;
			}
		}
	}

	public virtual void Update()
	{
		// Smoke rises with speed: a velocity of 3 sets an upward force of 60.
		float velocity = this.Velocity * 20f;
		Vector3 force = this.SmokeEmmiter.force;
		force.y = velocity;
		this.SmokeEmmiter.force = force;
	}

	public virtual float InputGetAxis(string axis)
	{
		float inputAxis = Input.GetAxis(axis);
		// Readings within 0.005 of zero count as 0, so a resting axis gives exactly zero.
		return (!(Mathf.Abs(inputAxis) <= 0.005f)) ? inputAxis : 0f;
	}

	public virtual void CalculateVelocity()
	{
		if (this.move_)
		{
			// The result is not accumulated; at Acceleration 15 and a 0.02 s step it is 3 every
			// step, well inside the ±MaxSpeed clamp.
			this.CurrentVelocity = this.Acceleration * 1f * Time.deltaTime * 10f;
			this.Velocity = Mathf.Clamp(this.CurrentVelocity, -this.MaxSpeed, this.MaxSpeed);
			Move_main.axisH = 1f;
			Move_main.CarMoveLeft = false;
			Move_main.CarMoveRight = true;
		}
	}

	public virtual void MoveCar()
	{
		this.move_ = true;
		Debug.Log("MoveCar");
		Move_main.axisH = 1f;
		Move_main.CarMoveRight = true;
		Move_main.CarMoveLeft = false;
	}

	public virtual void GetUserInput()
	{
		// Space or the shared flag locks every wheel's rotation as a handbrake.
		if (Input.GetKey(KeyCode.Space) || Move_main.CarHandbrake)
		{
			int i = 0;
			while (i <= this.Wheels.Length - 1)
			{
				this.Wheels[i].rigidbody.freezeRotation = true;
				i++;
			}
		}
		else
		{
			Move_main.CarHandbrake = false;
			int j = 0;
			while (j <= this.Wheels.Length - 1)
			{
				this.Wheels[j].rigidbody.freezeRotation = false;
				j++;
			}
		}
		if (Input.GetKey(KeyCode.R))
		{
			Application.LoadLevel(Application.loadedLevel);
		}
		// Flipping repeats each physics step while Z is held or CarFlip stays set.
		if (Input.GetKey(KeyCode.Z) || Move_main.CarFlip)
		{
			this.FlipCar();
		}
	}

	public virtual void FlipCar()
	{
		// Looking along the current forward with the default up keeps the heading but removes roll
		// and tilt about it.
		this.Ensemble.transform.rotation = Quaternion.LookRotation(this.Ensemble.transform.forward);
		Vector3 position = this.Car.transform.position;
		position.y = this.Car.transform.position.y + 0.2f;
		this.Car.transform.position = position;
	}

	public virtual void GetCurrentspeed()
	{
		// Rigidbody speed in m/s times 3.6 is km/h, truncated by the cast: 10 m/s gives 36.
		Move_main.CurrentSpeed = (int)(this.CarBody.rigidbody.velocity.magnitude * 3.6f);
		this.CurrentSpeedInKmph = Move_main.CurrentSpeed;
	}

	public virtual void Main()
	{
		// These name lookups overwrite any references assigned in the inspector.
		this.CarBody = GameObject.Find("Body");
		this.CenterOfMass = GameObject.Find("CoM");
		this.Smoke = GameObject.Find("Smoke");
		this.Ensemble = GameObject.Find("Ensemble");
	}

	public GameObject Car;

	public GameObject CarBody;

	public GameObject CenterOfMass;

	public GameObject Smoke;

	public GameObject Ensemble;

	public bool UserControlled;

	public int MaxSpeed;

	[NonSerialized]
	public static int CurrentSpeed;

	public int CurrentSpeedInKmph;

	public float Acceleration;

	private float Velocity;

	private ParticleAnimator SmokeEmmiter;

	private float CurrentVelocity;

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

	public float[] WheelRadius;

	public float[] WheelTorqueAmount;

	[NonSerialized]
	public static float axisH;

	[NonSerialized]
	public static float axisV;

	/// <summary>
	/// Set only by MoveCar; velocity and torque stay zero until then.
	/// </summary>
	public bool move_;
}
