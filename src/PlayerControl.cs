/*
 * Drives the player from joystick events and HUD calls. Joystick events set stopMovement, the
 * animation state and TargetRotation. FixedUpdate then runs forward and turns toward that
 * rotation, or, while aiming, steps along the dominant stick axis with its facing locked to the
 * camera pivot plus AimAngleOffset. Aim toggles aiming and the camera view, and Fire casts a ray
 * from the camera pivot to damage zombies.
 */
using System.Collections;
using UnityEngine;

public class PlayerControl : MonoBehaviour
{
    /// <summary>
    /// Each member's integer value is what the Animator receives as "State", so reordering changes
    /// the numbers sent.
    /// </summary>
    public enum AnimState
    {
        Idle,
        Run,
        Walk,
        Aim,
        AimLeftWalt,
        AimRightWalk,
        AimBackWalk,
        AimForwardWalk,
        Fire,//Aim and fire
        Reload,
        Hit,
        Die
    }

    public const float ROTATE_SPEED = 15.0f;

    public float walkSpeed = 5;
    /// <summary>
    /// runSpeed applies when not aiming; walkSpeed applies while aiming and is scaled by the stick
    /// axis.
    /// </summary>
    public float runSpeed = 5;
    /// <summary>
    /// True while no finger is on the joystick; FixedUpdate moves the player only when it is false.
    /// </summary>
    public bool stopMovement = true;

    public CNAbstractController MovementJoystick;

    private CharacterController _characterController;
    private Transform _mainCameraTransform;
    private Transform _transformCache;
    private Transform _playerTransform;

    public Animator playerAnimator;

    public Transform cameraPivot;

    bool isAiming = false;
    public CameraFollowExample cam;
    AnimState currAnimState = AnimState.Idle;

    Quaternion TargetRotation;

    private MouseLook _MouseLook;

    private HudScript hud;
    /// <summary>
    /// Degrees added to the camera pivot's yaw while aiming: 30 when standing in Aim, 0 when
    /// walking.
    /// </summary>
    float AimAngleOffset = 30;
    // Use this for initialization
    void Start()
    {
        _mainCameraTransform = Camera.main.GetComponent<Transform>();
        _transformCache = GetComponent<Transform>();

        _playerTransform = transform;
        _MouseLook = FindObjectOfType<MouseLook>();
        // add a delegate for the event
        MovementJoystick.ControllerMovedEvent += OnJoyStickMoved;
        MovementJoystick.FingerLiftedEvent += OnJoyStickFingerLift;
        MovementJoystick.FingerTouchedEvent += OnJoyStickFingerDown;
        TargetRotation = transform.rotation;
        hud = FindObjectOfType<HudScript>();
    }

    private void OnJoyStickMoved(Vector3 movement, CNAbstractController controller)
    {
        if (!isAiming)
        {
            // Stick x and y map to world x and z, then the pivot's yaw is added; e.g. stick (0, 1)
            // with pivot yaw 90 faces world +x.
            TargetRotation = Quaternion.LookRotation(new Vector3(movement.x, 0.0f, movement.y));
            TargetRotation.eulerAngles += new Vector3(0f, cameraPivot.eulerAngles.y, 0f);
        }
        // The animator's child is pushed back to local height 0 once it drifts above 0.01.
        if (playerAnimator.gameObject.transform.localPosition.y > 0.01)
        {
            playerAnimator.gameObject.transform.localPosition = new Vector3(playerAnimator.gameObject.transform.localPosition.x, 0, playerAnimator.gameObject.transform.localPosition.z);
        }
    }


    private void OnJoyStickFingerLift(CNAbstractController controller)
    {

        stopMovement = true;
        if (!isAiming)
        {
            AimAngleOffset = 0;
            setPlayAnimState(AnimState.Idle);
        }
        else
        {
            setPlayAnimState(AnimState.Aim);
            AimAngleOffset = 30;
        }
    }

    /// <summary>
    /// Lets callers without the controller reference trigger the same finger-lift handling.
    /// </summary>
    public void OnJoystickFingerLiftEvent()
    {
        OnJoyStickFingerLift(MovementJoystick);
    }



    private void OnJoyStickFingerDown(CNAbstractController controller)
    {
        stopMovement = false;

        if (!isAiming)
        {
            AimAngleOffset = 30;
            setPlayAnimState(AnimState.Run);
        }
        else
        {

            setPlayAnimState(AnimState.Walk);
            AimAngleOffset = 0;

        }
    }

    void FixedUpdate()
    {
        if (!stopMovement)
        {
            if (!isAiming)
            {

                // Running always moves at full runSpeed whatever the stick magnitude, and it turns
                // 5% of the way toward TargetRotation each fixed step.
                transform.Translate(transform.forward * Time.deltaTime * runSpeed, Space.World);
                transform.rotation = Quaternion.Slerp(transform.rotation, TargetRotation, .05f);

            }
            else
            {
                // Only the dominant axis moves the player; e.g. Horizontal 0.6 and Vertical 0.3
                // strafe right at 0.6 × walkSpeed.
                if (Mathf.Abs(MovementJoystick.GetAxis("Horizontal")) > Mathf.Abs(MovementJoystick.GetAxis("Vertical")))
                {
                    transform.Translate(transform.right * MovementJoystick.GetAxis("Horizontal") * walkSpeed * Time.deltaTime, Space.World);

                }
                else
                {
                    transform.Translate(transform.forward * MovementJoystick.GetAxis("Vertical") * walkSpeed * Time.deltaTime, Space.World);
                }
            }

        }

        if (isAiming)
        {
            // While aiming, the body copies the camera pivot's pitch, yaw and roll on each fixed
            // step, with AimAngleOffset added to the yaw.
            transform.localEulerAngles = new Vector3(cameraPivot.eulerAngles.x, cameraPivot.eulerAngles.y + AimAngleOffset, cameraPivot.eulerAngles.z);
        }
    }

    public void Aim()
    {
        if (!isAiming)
        {
            isAiming = true;
            // This uses the offset still set by the previous state; the branch below then picks
            // the new one.
            transform.localEulerAngles = new Vector3(cameraPivot.eulerAngles.x, cameraPivot.eulerAngles.y + AimAngleOffset, cameraPivot.eulerAngles.z);
            if (currAnimState == AnimState.Run)
            {
                AimAngleOffset = 0;
                setPlayAnimState(AnimState.Walk);
            }
            else if (currAnimState == AnimState.Idle)
            {
                AimAngleOffset = 30;
                setPlayAnimState(AnimState.Aim);
            }
            cam.AimView();

            if (Constants.IsTutorial)
            {
                FindObjectOfType<Sniper3DGameplayTutorialManager>().Aim();
            }
        }
        else
        {
            // From Aim, aiming ends at once; from Walk, the state switches to Run and isAiming
            // clears only after 0.5 s through enableAiming.
            if (currAnimState == AnimState.Aim)
            {
                setPlayAnimState(AnimState.Idle);
                isAiming = false;
            }
            else if (currAnimState == AnimState.Walk)
            {
                setPlayAnimState(AnimState.Run);
                StartCoroutine(enableAiming(false));
            }

            cam.defaultView();
        }
    }

    private IEnumerator enableAiming(bool state)
    {
        yield return new WaitForSeconds(0.5f);
        isAiming = state;
    }

    void setPlayAnimState(AnimState state)
    {
        currAnimState = state;
        playerAnimator.SetInteger("State", (int)state);
    }
    public void Fire()
    {
        if (isAiming)
        {
            // The animation trigger plays even when the ray hits nothing.
            playerAnimator.SetTrigger("Fire");
            Debug.DrawRay(cameraPivot.position, cameraPivot.forward * 500, Color.red, 10);

            RaycastHit hit;
            // Uses the same 500-unit ray from the camera pivot that RayCastInterface casts.
            if (Physics.Raycast(cameraPivot.position, cameraPivot.forward, out hit, 500))
            {
                if (hit.collider.gameObject.tag == "Zombie")
                {
                    //Kill Zombie
                    hit.collider.gameObject.GetComponent<Zombie>().OnHit();
                    // A body hit deals MBulletDamage from MouseLook once; the head branch below
                    // doubles it.
                    hit.collider.gameObject.GetComponent<EnemyScript>().setDamage(_MouseLook.MBulletDamage, transform.position);
                }
                else if (hit.collider.gameObject.tag == "Head")
                {

                    //Kill With headshot
                    hit.collider.gameObject.GetComponentInParent<Zombie>().OnHit();
                    // Head colliders sit below the zombie, so its components are found on the
                    // parents.
                    hit.collider.gameObject.GetComponentInParent<EnemyScript>().setDamage(_MouseLook.MBulletDamage * 2, transform.position);
                    Constants.HeadShots++;
                    hud.ShowHeadShot();
                }

            }
        }

    }

    /// <summary>
    /// Returns the collider only for a "Zombie" tag; head hits, other hits and misses all return
    /// null.
    /// </summary>
    public Collider RayCastInterface()
    {
        RaycastHit hit;
        if (Physics.Raycast(cameraPivot.position, cameraPivot.forward, out hit, 500))
        {
            if (hit.collider.gameObject.tag == "Zombie")
            {
                return hit.collider;
            }
        }
        return null;
    }

    public void EnableMuzzle(bool flag)
    {
        _MouseLook.EnableMuzzle (flag);
    }
}
