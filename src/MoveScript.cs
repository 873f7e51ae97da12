/*
 * Moves a first-person character through a CharacterController in FixedUpdate, using the
 * moveController's input, while Update resets vertical velocity when the grounded state changes.
 * Horizontal speed is the walk or run speed, scaled by the scope, water and sitting states and
 * doubled while running. It is projected onto the ground under the player, and gravity builds up
 * while airborne. The same base speed drives the footstep cycle and the camera head bob. Named
 * triggers toggle the water state and the goose zone, and Fade and Death handle the player's death
 * and the reload through the Loading scene.
 */
using System;
using UnityEngine;
using UnityStandardAssets.Utility;
using Random = UnityEngine.Random;
using UnityEngine.SceneManagement;

public class MoveScript : MonoBehaviour
{


    public MoveController moveController;
    public UncertrainJoystick cameraController;
    Vector2 direction;
    private Vector3 m_MoveDir = Vector3.zero;
    private Quaternion m_CharacterTargetRot;
    private Quaternion m_CameraTargetRot;
    float speedSmooth = 1;
    public float smoothTime = 5;
    public bool smooth;
    private CharacterController m_CharacterController;
    [SerializeField] private float m_StickToGroundForce;
    [SerializeField] private float m_GravityMultiplier;
    [SerializeField] private float m_StepInterval;
    [SerializeField] private AudioClip[] m_FootstepSounds;
    [SerializeField] private AudioClip m_LandSound;
    [SerializeField] private UnityStandardAssets.Utility.CurveControlledBob m_HeadBob = new UnityStandardAssets.Utility.CurveControlledBob();
    private Camera m_Camera;
    private CollisionFlags m_CollisionFlags;
    private bool m_PreviouslyGrounded;
    [SerializeField] private bool isWalk;   // Whether the player is walking.
    [SerializeField] private float walkSpeed;
    [SerializeField] private float runSpeed;
    private float m_StepCycle;
    private float m_NextStep;
    private AudioSource m_AudioSource;
    private float speedIncreaceWater = 0.7f;
    private bool isWater;
    private bool isDead;
    public bool IsDead {
        get { return isDead; }
        set { isDead = value; }
    }
    private float speedSeetDown = 0;
    private bool isSeetDown;
    public GooseController gooseController;
    public WeaponScopedController weaponScopedController;
    public ScreenFader screenFader;
    public BoarSpawnScript boarSpawnScript;
    private bool usedMove;
    private bool gooseEnter;

    void Start () {
        // Death writes the same target before it loads the Loading scene.
        PlayerPrefs.SetString(Global.SCENE_TARGET_NAME, "Home");
        // The camera must be the first child; Fade and Death also use that child's own first
        // child.
        m_Camera = transform.GetChild(0).GetComponent<Camera>();
        m_HeadBob.Setup(m_Camera, m_StepInterval);
        m_CharacterController = GetComponent<CharacterController>();
        m_StepCycle = 0f;
        m_NextStep = m_StepCycle / 2f;
        m_AudioSource = GetComponent<AudioSource>();
        m_CharacterTargetRot = transform.localRotation;
        m_CameraTargetRot = m_Camera.transform.localRotation;
    }

    // Update is called once per frame
    void Update () {
        // Zeroing y on landing and on leaving the ground means a fall starts from rest rather than
        // from the downward stick-to-ground push.
        if (!m_PreviouslyGrounded && m_CharacterController.isGrounded)
        {
            PlayLandingSound();
            m_MoveDir.y = 0f;
        }

        if (!m_CharacterController.isGrounded && m_PreviouslyGrounded)
        {
            m_MoveDir.y = 0f;
        }
        m_PreviouslyGrounded = m_CharacterController.isGrounded;
    }

    public void WeaponScoped(bool value){
        if (value)
        {
            // Halves movement speed while scoped; FixedUpdate multiplies this into the base speed.
            speedSmooth = 0.5f;
        }
        else {
            speedSmooth = 1;
        }
    }

    private void FixedUpdate()
    {
        // Example: runSpeed 4, scoped 0.5 and in water 0.7 give 1.4, and sitting forces 0. The run
        // doubling comes later, so the step cycle and head bob get this value without it.
        float speed = isWalk ? walkSpeed : runSpeed;
        speed *= speedSmooth;
        if (isWater) {
            speed *= speedIncreaceWater;
        }
        if (isSeetDown) {
            speed = 0;
        }
        Vector3 desiredMove = transform.forward * moveController.InputDirection.y + transform.right * moveController.InputDirection.x;

        // get a normal for the surface that is being touched to move along it
        RaycastHit hitInfo;
        Physics.SphereCast(transform.position, 0.5f, Vector3.down, out hitInfo,
                           1f, Physics.AllLayers, QueryTriggerInteraction.Ignore);
        // Normalizing keeps diagonal input from moving faster and leaves zero input as a zero
        // vector.
        desiredMove = Vector3.ProjectOnPlane(desiredMove, hitInfo.normal).normalized;

        float coefRun;
        if (moveController.IsRun())
        {
            // The first-move analytics event is sent once; the stored pref key blocks repeats
            // across sessions.
            if (!PlayerPrefs.HasKey(Global.PARAMETER_USED_MOVE))
            {
                Analytics.SendMessage(Analytics.MESSAGE_USED_MOVE);
                PlayerPrefs.SetInt(Global.PARAMETER_USED_MOVE, 1);
            }
            // RunStart and RunStop are called on every physics step, not only when the running
            // state changes; with no horizontal movement, RunStop is called even while the run
            // flag is set.
            weaponScopedController.RunStart();
            coefRun = 2;
        }
        else {
            if (!PlayerPrefs.HasKey(Global.PARAMETER_USED_MOVE) && (moveController.InputDirection.x != 0 || moveController.InputDirection.y != 0))
            {
                Analytics.SendMessage(Analytics.MESSAGE_USED_MOVE);
                PlayerPrefs.SetInt(Global.PARAMETER_USED_MOVE, 1);
            }
            coefRun = 1;
            weaponScopedController.RunStop();
        }

        if ((desiredMove.x == 0) && (desiredMove.z == 0)) {
            weaponScopedController.RunStop();
        }

        m_MoveDir.x = desiredMove.x * speed * coefRun;
        m_MoveDir.z = desiredMove.z * speed * coefRun;


        if (m_CharacterController.isGrounded)
        {
            // When grounded, y is a constant downward push; when airborne, gravity is added each
            // step and y carries over between steps.
            m_MoveDir.y = -m_StickToGroundForce;

        }
        else
        {
            m_MoveDir += Physics.gravity * m_GravityMultiplier * Time.fixedDeltaTime;
        }
        m_CollisionFlags = m_CharacterController.Move(m_MoveDir * Time.fixedDeltaTime);

        ProgressStepCycle(speed);
        UpdateCameraPosition(speed);
    }

    private void RotateSelf()
    {

        float yRot = cameraController.inputDirection.y;
        float xRot = cameraController.inputDirection.x;

        // Each call turns the target a further -162 degrees about y, while camera pitch is set
        // directly from the negated x input.
        m_CharacterTargetRot *= Quaternion.Euler(0f, -162, 0);
        m_CameraTargetRot = Quaternion.Euler(-xRot, 0, 0);

        if (smooth)
        {
            transform.localRotation = Quaternion.Slerp(
            transform.localRotation, m_CharacterTargetRot,
                smoothTime * Time.deltaTime
            );
            m_Camera.transform.localRotation = m_CameraTargetRot;
        }
        else
        {

            transform.localRotation = m_CharacterTargetRot;
            m_Camera.transform.localRotation = m_CameraTargetRot;
        }



    }

    private void ProgressStepCycle(float speed)
    {
        // The cycle advances only when the body moves and there is input. Running multiplies speed
        // by runSpeed. Example: with velocity 4, speed 4, walking and a fixed timestep of 0.02, it
        // gains 0.16 per step.
        if (m_CharacterController.velocity.sqrMagnitude > 0 && (moveController.InputDirection.x != 0 || moveController.InputDirection.y != 0))
        {
            m_StepCycle += (m_CharacterController.velocity.magnitude + (speed * (isWalk ? 1f : runSpeed))) * Time.fixedDeltaTime;
        }

        if (!(m_StepCycle > m_NextStep))
        {
            return;
        }

        // A footstep plays each time the cycle passes the threshold, and the next one is due
        // m_StepInterval later.
        m_NextStep = m_StepCycle + m_StepInterval;

        PlayFootStepAudio();
    }

    private void PlayFootStepAudio()
    {
        if (!m_CharacterController.isGrounded)
        {
            return;
        }
        if (!isWater) {
            int n = UnityEngine.Random.Range(1, 3);
            // Needs at least three clips; no sound plays while airborne or in water.
            m_AudioSource.clip = m_FootstepSounds[2];
            m_AudioSource.PlayOneShot(m_AudioSource.clip);
        }
    }

    private void PlayLandingSound()
    {
       
    }

    private void UpdateCameraPosition(float speed)
    {
        Vector3 newPos;
        if (m_CharacterController.velocity.magnitude > 0 && m_CharacterController.isGrounded)
        {
            // Bob strength uses the same speed formula as the step cycle; when still or airborne,
            // the camera keeps its last position.
            m_Camera.transform.localPosition =
                    m_HeadBob.DoHeadBob(m_CharacterController.velocity.magnitude + speed * (isWalk ? 1f : runSpeed));
            
            newPos = m_Camera.transform.localPosition; 
        }
        else
        {
            newPos = m_Camera.transform.localPosition;
        }
        m_Camera.transform.localPosition = newPos;
    }

    private void OnTriggerEnter(Collider other)
    {
        // Triggers are matched by exact GameObject name.
        if (other.gameObject.name.Equals("GooseSpawn")) {
            GooseSpawnCollider();
        }
        if (other.gameObject.name.Equals("WaterBasicDaytime")) {
            isWater = true;
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.name.Equals("GooseSpawn"))
        {
            ActivateGooseSpawnControll(false);
        }
        if (other.gameObject.name.Equals("WaterBasicDaytime"))
        {
            isWater = false;
        }
    }

    private void GooseSpawnCollider() {
        ActivateGooseSpawnControll(true);
    }

    private void ActivateGooseSpawnControll(bool value) {
        // Goose-zone analytics fire once per stored key. Entry and exit then forward true or false
        // to the goose controller, if one is set.
        if (!PlayerPrefs.HasKey(Global.PARAMETER_GOOSE_ENTER))
        {
            Analytics.SendMessage(Analytics.MESSAGE_GOOSE_ENTER);
            PlayerPrefs.SetInt(Global.PARAMETER_GOOSE_ENTER, 1);
        }
        if (gooseController != null)
        {
            gooseController.SendMessage("ActivateControll", value);
        }

    }

    private void SeetDown(bool value)
    {
        
        // Sitting shortens the controller to 4 and stops movement through isSeetDown; standing
        // restores 7, the same height Death resets to.
        if (value)
        {
            isSeetDown = true;
            m_CharacterController.height = 4;
        }
        else {
            isSeetDown = false;
            m_CharacterController.height = 7;
        }
    }

    public void Fade() {
        // Hides the camera's first child, which carries the WeaponScopedController used in Death,
        // marks the player dead and fades out.
        transform.GetChild(0).GetChild(0).gameObject.SetActive(false);
        IsDead = true;
        screenFader.FadeMe();
    }

    public void Death() {
        transform.GetChild(0).GetChild(0).gameObject.SetActive(true);
        if (transform.GetChild(0).GetChild(0).GetComponent<WeaponScopedController>().isScoped) {
            transform.GetChild(0).GetChild(0).GetComponent<WeaponScopedController>().Scoped();
        }
        // Puts the player back at a fixed position at standing height, clears the fade and
        // restores the boars before loading the Loading scene with Home as its target.
        transform.position = new Vector3(155, 29.05f, 545.8f);
        m_CharacterController.height = 7;
        screenFader.FadeMeClear();
        boarSpawnScript.Restore();
        IsDead = false;
        Analytics.SendMessagePlayerDead();
        PlayerPrefs.SetString(Global.SCENE_TARGET_NAME, "Home");
        SceneManager.LoadSceneAsync("Loading");
    }

}
