/*
 * Lets the character ride a vehicle. driveVehicle toggles between mounting and dismounting.
 * Mounting parents the character to the vehicle, disables walking, caches the light, brake effects
 * and audio, hands the vehicle body to physics and shows the drive buttons; dismounting undoes
 * these steps and disables this component. While mounted, FixedUpdate reads the drive, stop and
 * goBackward flags set by UI buttons, applies motor and brake torque, updates the brake light,
 * skid effects and sound, syncs the wheel meshes and steers from the Horizontal axis.
 */
using UnityEngine;

public class vehicleController : MonoBehaviour {

    public GameObject vehicleToDrive;
    Transform steerMesh;
    Transform[] wheels;
    Transform[] wheelsMeshes;
    WheelCollider[] wColl;
    bool canControl;
    Rigidbody rb;
    public float vehicleSpeed;
    public Animator characterAnim;
    Vector3 localToWorld;
    public bool drive;
    public bool stop;
    public bool goBackward;
    Light redLight;
    Transform brakeEffect;
    Transform brakeEffect_sand;
    ParticleSystem ps;
    AudioSource audioS;
    public AudioClip bikeBrake;
    bool playBrakeSound;
    public builderHUD bHUD;
    public GameObject stop_btn;
    public GameObject gaz_btn;
    public GameObject hit_btn;
    public GameObject come_in;
    public ibotonCtrl iBooton;

    void FixedUpdate()
    {
        if (canControl)
        {
            if (drive)
            {
                wColl[0].motorTorque = vehicleSpeed;
                wColl[1].motorTorque = vehicleSpeed;
            }
            else if(!goBackward)
            {
                // Motor torque is cleared only when not reversing, so the reverse torque set
                // further down carries over between physics steps.
                wColl[0].motorTorque = 0;
                wColl[1].motorTorque = 0;
            }

            // The first test includes an rpm of 0, so the sound plays at a standstill and stops
            // only when the first wheel turns backward.
            if(wColl[0].rpm >= 0f )
            {
                if(!audioS.isPlaying)
                {
                    audioS.Play();
                }
            }
            else if (wColl[0].rpm <= 0f)
            {
                audioS.Stop();
            }

            // The braking branch runs while stop is held without drive. When stop is released, the
            // else-if clears the brakes and the light; when drive and stop are both held, neither
            // branch runs.
            if (!drive && stop )
            {
                redLight.enabled = true;
                RaycastHit hit;
                
                // The ray starts 1 unit above the vehicle and points down. No max distance is
                // passed, so this overload casts without a length limit.
                Physics.Raycast(vehicleToDrive.transform.position + Vector3.up, Vector3.down * 2f, out hit);

                // Sand ground shows the sand skid effect, and anything else, including no hit,
                // shows the regular one. stopEmitTire hides both.
                if (hit.transform != null && hit.transform.tag == "sand_coll")
                {
                    brakeEffect_sand.gameObject.SetActive(true);
                }
                else
                {
                    brakeEffect.gameObject.SetActive(true);
                }

                // playBrakeSound limits the brake clip to one attempt per 2 s. The clip plays only
                // if the first wheel is above 150 rpm, but the 2 s lock is set either way.
                if(!playBrakeSound)
                {
                    if (wColl[0].rpm >= 150f)
                    {
                        StartCoroutine(bHUD.audioManager("bicycleBreak", 0f));
                    }
                        
                    playBrakeSound = true;
                    Invoke("playBreakSound",2f);
                }

                // Reversing starts only once the first wheel has stopped or is turning backward
                // (rpm <= 0); the brakes are released and the light turns white.
                if (goBackward && wColl[0].rpm <= 0)
                {
                    redLight.color = Color.white;
                    wColl[0].motorTorque = -vehicleSpeed;
                    wColl[1].motorTorque = -vehicleSpeed;
                    wColl[0].brakeTorque = 0;
                    wColl[1].brakeTorque = 0;
                }
                else
                {
                    
                    redLight.color = Color.red;

                    // Otherwise the vehicle brakes: the second collider gets a very large brake
                    // torque, the first almost none, and the light shows red.
                    wColl[0].brakeTorque = 0.01f;
                    wColl[1].brakeTorque = 100000;
                }
                
            }
            else if (!stop)
            {
                redLight.enabled = false;
                
                // IsInvoking keeps stopEmitTire from being queued again on every physics step, so
                // it runs once, 3 s after braking ends.
                ps.Stop();
                if(!IsInvoking("stopEmitTire"))
                    Invoke("stopEmitTire", 3f);

                wColl[0].brakeTorque = 0f;
                wColl[1].brakeTorque = 0f;
            }

            Quaternion q;
            Vector3 p;
            // The second wheel mesh copies its collider's world pose. The first wheel mesh keeps a
            // fixed local position under steerMesh and copies only the rotation.
            wColl[1].GetWorldPose(out p, out q);
            wheelsMeshes[1].position = p;
            wheelsMeshes[1].rotation = q;

            Quaternion q2;
            Vector3 p2;
            wColl[0].GetWorldPose(out p2, out q2);
            
            wheelsMeshes[0].localPosition = new Vector3(0, -1.5f, 0.7f);
            wheelsMeshes[0].rotation = q2;

            float input = CnControls.CnInputManager.GetAxis("Horizontal");
    
            // The steer angle is the input times 25, so an input of 0.4 gives 10 degrees; the same
            // angle turns steerMesh.
            float steerAngle = input * 25f;
            wColl[0].steerAngle = steerAngle;
            steerMesh.localEulerAngles = new Vector3(0f, steerAngle, 0f);

            // Zeroing the z Euler angle every step keeps the vehicle from rolling over sideways.
            vehicleToDrive.transform.eulerAngles = new Vector3(vehicleToDrive.transform.eulerAngles.x, vehicleToDrive.transform.eulerAngles.y, 0);
        }
    }

    public void driveVehicle()
    {
        if (!canControl)
        {
           

            // The wheel lookups run only for vehicles tagged vehicle_two_wheels; the rest of
            // mounting runs for any tag.
            if(vehicleToDrive.tag == "vehicle_two_wheels")
            {
                wheels = new Transform[2];
                wheelsMeshes = new Transform[2];
                wColl = new WheelCollider[2];

                wheelsMeshes[0] = vehicleToDrive.transform.FindChild("meshes").FindChild("steer_mesh").FindChild("front_wheel_mesh");
                wheelsMeshes[1] = vehicleToDrive.transform.FindChild("meshes").FindChild("back_wheel_mesh");
                steerMesh = vehicleToDrive.transform.FindChild("meshes").FindChild("steer_mesh");
                wheels[0] = vehicleToDrive.transform.FindChild("colliders").GetChild(0);
                wheels[1] = vehicleToDrive.transform.FindChild("colliders").GetChild(1);
                wColl[0] = wheels[0].GetComponent<WheelCollider>();
                wColl[1] = wheels[1].GetComponent<WheelCollider>();
            }

            // Cancels builderHUD's pending walkAudioFunc invokes while the character rides.
            bHUD.CancelInvoke("walkAudioFunc");

            transform.GetComponent<CharacterController>().enabled = false;
            transform.GetComponent<mainCharacterCtrl>().enabled = false;
            // Reparenting keeps the world pose, and the next two lines then place the character at
            // the seat offset (0, 1.3, 0.56) in the vehicle's local space.
            transform.SetParent(vehicleToDrive.transform, true);
            transform.localPosition = new Vector3(0f, 1.3f, 0.56f);
            transform.localRotation = Quaternion.identity;
            redLight = vehicleToDrive.transform.FindChild("effects").FindChild("redLight").GetComponent<Light>();
            brakeEffect = vehicleToDrive.transform.FindChild("effects").FindChild("brakeEffect");
            brakeEffect_sand = vehicleToDrive.transform.FindChild("effects").FindChild("brakeEffect_sand");
            audioS = vehicleToDrive.GetComponent<AudioSource>();
            ps = brakeEffect.GetComponent<ParticleSystem>();
            // The rigidbody becomes non-kinematic so physics moves it, and the NavMeshAgent is
            // disabled while the player drives.
            vehicleToDrive.GetComponent<Rigidbody>().isKinematic = false;
            vehicleToDrive.GetComponent<NavMeshAgent>().enabled = false;
            stop_btn.SetActive(true);
            gaz_btn.SetActive(true);
            characterAnim.Play("bike_idle");
            canControl = true;
            globalData.dataGlobal.naMaszynie = true;
            iBooton.sprawdzKomendy();
        }
        else
        {
            // On dismount, the same brake torques as the braking branch are set. Later in this
            // branch the rigidbody goes back to kinematic and the agent is re-enabled.
            wColl[0].brakeTorque = 0.01f;
            wColl[1].brakeTorque = 100000;

            transform.SetParent(null);
            // The character is lifted 2 units and keeps only its yaw, so it stands upright.
            transform.position = new Vector3(transform.position.x, transform.position.y + 2, transform.position.z);
            transform.eulerAngles = new Vector3(0f, transform.rotation.eulerAngles.y, 0f);
            transform.GetComponent<CharacterController>().enabled = true;
            transform.GetComponent<mainCharacterCtrl>().enabled = true;
            transform.GetComponent<vehicleController>().enabled = false;
            characterAnim.Play("idle_maincharacter");
            stop_btn.SetActive(false);
            gaz_btn.SetActive(false);
            come_in.SetActive(false);
            vehicleToDrive.GetComponent<Rigidbody>().isKinematic = true;
            vehicleToDrive.GetComponent<NavMeshAgent>().enabled = true;
            // canControl goes back to false, so the next driveVehicle call mounts again.
            canControl = !canControl;
            globalData.dataGlobal.naMaszynie = false;
            iBooton.sprawdzKomendy();
        }
    }

    /// <summary>
    /// Hides both skid effects; it is scheduled 3 s after braking ends.
    /// </summary>
    void stopEmitTire()
    {
        brakeEffect.gameObject.SetActive(false);
        brakeEffect_sand.gameObject.SetActive(false);
    }

    void playBreakSound()
    {
        // Releases the 2 s brake-sound lock set in FixedUpdate.
        playBrakeSound = false;
    }
}
