/*
 * Moves the player's Rigidbody along a track. It keeps a forward speed that grows per score line
 * up to a cap for each stage, writes that speed into the velocity in ways that depend on the road
 * type, and turns touch input into sideways movement, gravity switching on U roads and rotation
 * about a pivot inside tunnels. Stage values come in pairs from stageSpeedArray and
 * realSpeedArray, indexed by how many stages have been crossed. Other components reach it through
 * the static Instance to set the road type, state and collision transform, and to pass touch
 * begin, move and release. FixedUpdate does nothing while state is 0; otherwise it snaps the
 * player to the collision transform's x and tracks which side of it the player is on.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class PlayerController : MonoBehaviour
{
    private Rigidbody rigiPlayer;
    private ConstantForce addConstantForce;
    /// <summary>
    /// Current forward speed. ChangeSpeedValue raises it up to currentRealSpeedMax, and
    /// ChangeStateSpeed resets it to stageSpeed unless isContinueScoreLine is set.
    /// </summary>
    public float speed = 15f;
    /// <summary>
    /// This default and the one on speed are overwritten in Start from stageSpeedArray[0].
    /// </summary>
    private float stageSpeed = 20f;
    public float tool_AddOrPopValue = 0.5f;
    public float tool_UpAddValue = 2f;
    public float currentRealSpeedMax = 50f;


    /// <summary>
    /// Parallel per-stage lists of base speed and speed cap. Start reads index 0 of both, so
    /// neither may be empty, and realSpeedArray must be at least as long as stageSpeedArray because
    /// ChangeStateSpeed indexes both with a bound taken from stageSpeedArray.
    /// </summary>
    public List<float> stageSpeedArray = new List<float>();
    public List<float> realSpeedArray = new List<float>();




    public float StageSpeed
    {
        get
        {
            return stageSpeed;
        }

        set
        {
            stageSpeed = value;
        }
    }




    /// <summary>
    /// Divisor for the per-score-line speed step.
    /// </summary>
    public int stageAllStepsNum = 7;

    /// <summary>
    /// Half-width around the platform's x that LimitPlayerPosForLeftRight allows.
    /// </summary>
    public float leftRightLimit = 2f;

    /// <summary>
    /// Degrees rotated per unit of clamped tunnel input; with deltaMax 1 the input is capped at
    /// 1.5, so one call turns at most 3 degrees.
    /// </summary>
    public float tunnelRotateSensity = 2f;
    public float playerCommonMoveSensity = 1.6f;
    public float EveryScoreLineAddSpeed
    {
        get
        {
            return everyScoreLineAddSpeed;
        }

        set
        {
            everyScoreLineAddSpeed = value;
        }
    }
    /// <summary>
    /// Cap on sideways input in Move when isNeedLimit is set; tunnel input is capped at 1.5 times
    /// this.
    /// </summary>
    public float deltaMax = 1f;

    /// <summary>
    /// Absolute world x beyond which tunnel rotation stops in that direction; it is not measured
    /// from tunnelPos.
    /// </summary>
    public float xLimit = 3f;
    public float constForceSensity = 1.3f;



    public bool IsContinueScoreLine
    {
        get
        {
            return isContinueScoreLine;
        }

        set
        {
            isContinueScoreLine = value;
        }
    }


    /// <summary>
    /// Target for centering and side checks. CheckPosIsCenter tolerates null, but CheckPosState and
    /// EnterTunnel(false) dereference it.
    /// </summary>
    private Transform currentCollisionTrans;

    private bool isNeedCheckPos;
    
     
    /// <summary>
    /// 0 halts FixedUpdate checks and, through SetState, restores gravity; 1 enables U-road gravity
    /// switching and centering when a touch ends.
    /// </summary>
    private int state;
    /// <summary>
    /// 1 when at or left of the collision transform's x, 2 when right of it, and 0 until the first
    /// check.
    /// </summary>
    private int posState;
    /// <summary>
    /// Set by TouchBegin on a U road in state 1 and cleared by TouchOver, so the side is tracked
    /// only while a touch is held.
    /// </summary>
    private bool isNeesCheckPosState;

    private Vector3 tarRotaVec;
    private Vector3 forwardVelocity;
    private Vector3 currentVelocity;
    private RoadType currentRoadType;
    private static PlayerController instance;


    
    private int startListIndex;
    private int speedArrayLength;


    private float everyScoreLineAddSpeed;
    private bool isContinueScoreLine ;

    /// <summary>
    /// Looked up by object name in Start; without such an object Start throws and the later speed
    /// setup does not run.
    /// </summary>
    private Transform currentBaseTrans;

    private bool isEnterTunnel;
    /// <summary>
    /// Pivot for tunnel rotation, captured by EnterTunnel(false).
    /// </summary>
    private Vector3 tunnelPos;

    public static PlayerController Instance
    {
        get
        {
            return instance;
        }
    }

    private bool isNeedLimit;

    /// <summary>
    /// One-shot flag: cleared just before the tunnel-center notification so it fires once per set.
    /// </summary>
    private bool isCheckInTunnelCenter;

    public bool IsCheckTunnelCenter
    {
        get
        {
            return isCheckInTunnelCenter;
        }

        set
        {
            isCheckInTunnelCenter = value;
        }
    }

    /// <summary>
    /// A missing Rigidbody or ConstantForce is logged and Awake stops, which leaves the later calls
    /// that use them to throw.
    /// </summary>
    void Awake()
    {
        instance = this;
        rigiPlayer = transform.GetComponent<Rigidbody>();
        if(rigiPlayer==null)
        {
            Debug.LogError("rigiPlayer null");
            return;
        }
        addConstantForce = transform.GetComponent<ConstantForce>();
        if (addConstantForce == null)
        {
            Debug.LogError("constantForce null");
            return;
        }
    }

    void Start()
    {
        currentBaseTrans = GameObject.Find("platform").transform;

        speed = stageSpeedArray[0];
        stageSpeed = stageSpeedArray[0];

        speedArrayLength = stageSpeedArray.Count;

        // The cap is reached in stageAllStepsNum equal increments: with base 20, cap 50 and 7
        // steps the step is 30 / 7, about 4.29.
        everyScoreLineAddSpeed = (realSpeedArray[0] - stageSpeedArray[0]) / stageAllStepsNum;
        currentRealSpeedMax = realSpeedArray[0];
        // The drag set on the Rigidbody is kept so that DragControl(true) can restore it after
        // turning drag off.
        dragValue = rigiPlayer.drag;
    }

    void Update()
    {
        
    }


    private float dragValue;

    void FixedUpdate()
    {
        if(state==0)
        {
            return;
        }
        // Centering runs before the side check, so in a frame where the player snaps to the target
        // x, posState is recorded as 1.
        if (isNeedCheckPos)
            CheckPosIsCenter();
        if (isNeesCheckPosState)
            CheckPosState();
    }

    public void AddForce_Impulse(Vector3 force)
    {
        rigiPlayer.AddRelativeForce(force, ForceMode.Impulse);
    }

    public void AddForce_Force(Vector3 force)
    {
        rigiPlayer.AddRelativeForce(force, ForceMode.Force);
    }

    public void AddForce_Acceleration(Vector3 force)
    {
        rigiPlayer.AddRelativeForce(force, ForceMode.Acceleration);
    }

    public void AddForce_VelocityChange(Vector3 force)
    {
        rigiPlayer.AddRelativeForce(force, ForceMode.VelocityChange);
    }
    int currentCrossStateNum ;

    /// <summary>
    /// With isFirst true no velocity is applied, but the death position is still initialised.
    /// </summary>
    public void AddStartSpeedFunc(bool isFirst)
    {
        if(!isFirst)
            AddStartSpeed();
        DeathFlatControl.Instance.StartInitDeathPos();
    }

    public void ZeroSpeed()
    {
        rigiPlayer.velocity = Vector3.zero;
    }

    /// <summary>
    /// Only the upper bound is enforced: 49.8 plus 0.5 gives 50 under a cap of 50, while a negative
    /// addValue can lower speed without any floor.
    /// </summary>
    public void ChangeSpeedValue(float addValue)
    {
        speed += addValue;
    
        if(speed >= currentRealSpeedMax )
        {
            speed = currentRealSpeedMax;
        }

    }

    /// <summary>
    /// The counter starts at 0, the index Start used, so the first crossing loads index 1. Once it
    /// reaches the list length the values stay at the last stage while the counter keeps growing.
    /// </summary>
    public void ChangeStateSpeed()
    {
        currentCrossStateNum++;
        if (currentCrossStateNum < speedArrayLength)
        {
            stageSpeed = stageSpeedArray[currentCrossStateNum];
            currentRealSpeedMax = realSpeedArray[currentCrossStateNum];
            everyScoreLineAddSpeed = (currentRealSpeedMax - stageSpeed) / stageAllStepsNum;
        }



        if (isContinueScoreLine)
        {
        }
        else
        {
            speed = stageSpeed;
        }
    }

    /// <summary>
    /// Speed is added first and then written into the velocity while keeping its vertical part.
    /// </summary>
    public void AddSpeedTool()
    {
        ChangeSpeedValue(tool_AddOrPopValue);
        UpdateSpeed(4);
    }

    /// <summary>
    /// The upward impulse is applied in world space every time, and forward speed is raised only
    /// when isCanUp is true.
    /// </summary>
    public void PopSpeedTool(bool isCanUp)
    {
        if(isCanUp)
        {
            ChangeSpeedValue(tool_AddOrPopValue);
            UpdateSpeed(4);
        }
       rigiPlayer.AddForce(Vector3.up * tool_UpAddValue, ForceMode.Impulse);
    }

    public void CollsionPop()
    {

    }

    public void AddStartSpeed()
    {
        rigiPlayer.velocity =Vector3.forward * speed;
        CameraManager.Instance.CameraEffectControl(true);
    }

    public void ReviveAddSpeed()
    {
        rigiPlayer.velocity = Vector3.forward * speed;
    }

    public void ChangeSpeedToStageSpeed()
    {
        speed = stageSpeed;
    }

    /// <summary>
    /// Every type clears x velocity. Types 1 and 2 reset speed to stageSpeed, types 3 and 4 use the
    /// current speed, types 2 and 4 keep the vertical velocity, and any other number leaves the
    /// velocity unchanged.
    /// </summary>
    public void UpdateSpeed(int type)
    {
        if (type == 1)
        {
            rigiPlayer.velocity = new Vector3(0, 0, stageSpeed);
            speed = stageSpeed;
        }
        else if (type == 2) //垂直方向保留 其余的归0
        {
            rigiPlayer.velocity = new Vector3(0, rigiPlayer.velocity.y, stageSpeed);
            speed = stageSpeed;
        }
        else if (type == 3) //U spe
        {
            rigiPlayer.velocity = new Vector3(0, 0, speed);
        }
        else if (type == 4) // common spe
        {
            rigiPlayer.velocity = new Vector3(0, rigiPlayer.velocity.y, speed);
        }
    }

    /// <summary>
    /// Gravity and the extra constant force are switched together, so the player is either pulled
    /// by both or by neither.
    /// </summary>
    public void ControllerGravity(bool isUseGravity)
    {
        rigiPlayer.useGravity = isUseGravity;
        addConstantForce.enabled = isUseGravity;
    }

    public void UpdateConstForce()
    {
        if (speed > 26)
        {
            
        }
        else
        {
            
        }
    }

    public void DragControl(bool isCanDrag)
    {
        if(isCanDrag)
        {
            rigiPlayer.drag = dragValue;
        }
        else
        {
            rigiPlayer.drag = 0;
        }
    }

    public void SetVelocityYToZero()
    {
        rigiPlayer.velocity = new Vector3(rigiPlayer.velocity.x, 0, rigiPlayer.velocity.z);
    }

    public void SetVelocityXToZero()
    {
        rigiPlayer.velocity = new Vector3(0, rigiPlayer.velocity.y, rigiPlayer.velocity.z);
    }

    public void SetVelocityZToZero()
    {
        rigiPlayer.velocity = new Vector3(rigiPlayer.velocity.x , rigiPlayer.velocity.y, 0);
    }

    public void ZeroXOrZVelocity()
    {
         SetVelocityXToZero();
    }

    /// <summary>
    /// True ends with only Y and Z rotation frozen. False sets every constraint flag except
    /// FreezeRotationZ, which freezes position and X and Y rotation.
    /// </summary>
    public void IsFreezeRotationY(bool freezeRo)
    {
        if(freezeRo)
        {
            rigiPlayer.constraints = ~RigidbodyConstraints.FreezeRotation;
            rigiPlayer.constraints = RigidbodyConstraints.FreezeRotationY;
            rigiPlayer.constraints |= RigidbodyConstraints.FreezeRotationZ;
        }
        else
        {
            rigiPlayer.constraints = ~RigidbodyConstraints.FreezeRotationZ;
        }
    }


    /// <summary>
    /// Ignored in state 1 and always turns drag off. Example: isChangeSpeed true,
    /// isContinueScoreLine false on a U road gives type 1, which resets to stage speed and clears
    /// vertical velocity.
    /// </summary>
    public void OnRoadFirst(bool isChangeSpeed)
    {
        if(state==1)
            return;
        DragControl(false);
        if(!isChangeSpeed)
        {
            UpdateSpeed(4);
        }
        else
        {
            if(isContinueScoreLine)
            {
                if (currentRoadType == RoadType.URoad)
                {
                    UpdateSpeed(3);
                }
                else
                {
                    UpdateSpeed(4);
                }
            }
            else
            {
                if (currentRoadType == RoadType.URoad)
                {
                    UpdateSpeed(1);
                }
                else
                {
                    UpdateSpeed(2);
                }
            } 
        }
    }

    /// <summary>
    /// The snap happens only within 0.1 units of the target x; farther away the check simply
    /// repeats next physics step.
    /// </summary>
    public void CheckPosIsCenter()
    {
        if (currentCollisionTrans == null)
            return;
        if(Mathf.Abs(transform.position.x - currentCollisionTrans.position.x)<0.1f)
        {
            transform.position = new Vector3(currentCollisionTrans.position.x, transform.position.y, transform.position.z);
            SetVelocityXToZero();
            if(currentRoadType == RoadType.Tunnel)
            {
                Debug.Log("检测是否是中心的时候的  设置X方向 为0    XXXXX");
            }
            // Centering stops after one snap and is turned on again by TouchOver on U roads and in
            // tunnels.
            SetIsNeedCheckPos(false);
            if(isEnterTunnel)
            {
                // Inside a tunnel the snap also tweens rotation back to zero over 0.2 seconds.
                RotateMyself();
              
            }

            if(isCheckInTunnelCenter)
            {
                isCheckInTunnelCenter = false;
                PlayerCollisionManager.Instance.OnTunnelCenter();
            }
        }
        else
        {
        }
    }

    public void SetCheckType()
    {
    }

    public void SetIsNeedCheckPos(bool b)
    {
        if (currentRoadType == RoadType.Tunnel)
        {
            Debug.Log("isCheckValue:" + b);
        }
        isNeedCheckPos = b;
    }

    /// <summary>
    /// A null target also turns centering off, so FixedUpdate never snaps toward a cleared target.
    /// </summary>
    public void SetCurrentCollisionTrans(Transform trans)
    {
        currentCollisionTrans = trans;
        if(trans == null)
        {
            SetIsNeedCheckPos(false);
        }
        else
        {
            
        }
    }

    /// <summary>
    /// State 0 clears the target and restores gravity, so a later state 1 needs a new collision
    /// transform before centering can run.
    /// </summary>
    public void SetState(int stateValue)
    {
        state = stateValue;
        if(state==0)
        {
            SetIsNeedCheckPos(false);
            SetCurrentCollisionTrans(null);
            ControllerGravity(true);
        }
        else if(state ==1)
        {
            
        }
    }

    public void SetRoadType(RoadType type)
    {
        currentRoadType = type;
    }

    /// <summary>
    /// Speed is applied first, then rotation is aligned with the current collision object, and the
    /// road type is cleared last.
    /// </summary>
    public void PassOverAdjustVelocity()
    {
        UpdateSpeed(4);
        if (currentCollisionTrans != null)
          rigiPlayer.rotation = currentCollisionTrans.rotation;
        else
        {
        }
        SetRoadType(RoadType.None);
    }


    /// <summary>
    /// Called every physics step while a touch is held on a U road, and it needs
    /// currentCollisionTrans to be set.
    /// </summary>
    public void CheckPosState()
    {
        if (transform.position.x <= currentCollisionTrans.position.x)
        {
            posState = 1;
        }
        else
        {
            posState = 2;
        }
    }

    public void SetDampState(bool valueBool)
    {
        isNeedLimit = valueBool;
    }


    /// <summary>
    /// 外部直接传进来左右的值
    /// </summary>
    public void Move(Vector3 vec)
    {


        // Tunnel movement uses only the x input, and the normal movement and gravity logic below
        // are skipped.
        if (isEnterTunnel)
        {
            TunnelMove(vec.x);
            return;
        }

        if (isNeedLimit)
        {
            // Clamping replaces the whole vector: input (1.4, 0.2, 0) with deltaMax 1 becomes (1,
            // 0, 0), while input within range keeps its y and z.
            if (vec.x > deltaMax)
            {
                vec = new Vector3(deltaMax, 0, 0);
            }
            if (vec.x < -deltaMax)
            {
                vec = new Vector3(-deltaMax, 0, 0);
            }
        }
        // Position is shifted directly instead of through velocity, so this sideways move is not
        // resisted by drag.
        rigiPlayer.position += vec* playerCommonMoveSensity;
        // Moving toward the side the player is already on turns gravity off, and moving away from
        // it turns gravity on. Zero input turns it off, and with posState 0 nonzero input leaves
        // it unchanged.
        if (currentRoadType == RoadType.URoad && state == 1)
        {
            if (vec.x <0)
            {
                if ( posState == 1)
                {
                    ControllerGravity(false);
                }
                else if ( posState == 2)
                {
                    ControllerGravity(true);
                }
            }
            else if (vec.x>0)
            {
                if (posState == 1)
                {
                    ControllerGravity(true);
                }
                else if ( posState == 2)
                {
                    ControllerGravity(false);
                }
            }
            else
            {
                ControllerGravity(false);
            }
        }
        
        if (currentRoadType == RoadType.CurveRoad)
        {

        }
    }

    private void RotateMyself()
    {
        transform.DORotate(Vector3.zero, 0.2f);
    }

    /// <summary>
    /// Clamps x to the platform's x plus or minus leftRightLimit, for example to the range -2 to 2
    /// when the platform is at 0 and the limit is 2.
    /// </summary>
    public void LimitPlayerPosForLeftRight()
    {
        if(transform.position.x<currentBaseTrans.position.x-leftRightLimit)
        {
            transform.position = new Vector3(currentBaseTrans.position.x - leftRightLimit, transform.position.y, transform.position.z);
            Debug.Log("leftlfetleftleft");
        }
        if(transform.position.x > currentBaseTrans.position.x + leftRightLimit)
        {
            transform.position = new Vector3(currentBaseTrans.position.x + leftRightLimit, transform.position.y, transform.position.z);
            Debug.Log("RightRightRight");
        }
    }

    /// <summary>
    /// Skipped during death or pause. Centering resumes on U roads and in tunnels, and gravity is
    /// restored unless a revive is in progress.
    /// </summary>
    public void TouchOver()
    {
        if (GameController.Instance.GameState == (int)GameStateCode.Death|| GameController.Instance.GameState == (int)GameStateCode.Pause)
            return;
        if(state==1)
        {
            if (currentRoadType == RoadType.URoad|| currentRoadType == RoadType.Tunnel)
            {
                SetIsNeedCheckPos(true);
            }
        }
        else if(state==0)
        {
            SetIsNeedCheckPos(false);
        }
        if (PlayerCollisionManager.Instance.IsRevive)
        {

        }
        else
        {
            ControllerGravity(true);
        }
        

        isNeesCheckPosState = false;
    }

    /// <summary>
    /// Only death blocks it, so a touch during pause can still start side tracking and stop tunnel
    /// motion.
    /// </summary>
    public void TouchBegin()
    {
        if (GameController.Instance.GameState == (int)GameStateCode.Death)
            return;
        if (state==1&&currentRoadType == RoadType.URoad)
        {
            isNeesCheckPosState = true;
        }

        // In a tunnel, gravity and the x and y velocity are cleared so the player moves only by
        // the rotation in TunnelMove.
        if(isEnterTunnel)
        {
            ControllerGravity(false);
            SetVelocityXToZero();
            SetVelocityYToZero();
        }
    }

    public void EnterTurnArea(int type)
    {
    }

    public void DoTurnAni()
    {
    }

    public void EnterTurnAreaEnd(int type ,Transform trans)
    {
    }

    public void RotateAniOver()
    {
    }

    private void StartTurnCamera()
    {
        
    }

    private void StartCommonCamera()
    {
    }


    /// <summary>
    /// Two separate calls: false records the pivot from the current collision transform, and true
    /// marks the tunnel as entered. A pivot that was never captured is still zero.
    /// </summary>
    public void EnterTunnel(bool isChangeIsEnterState)
    {
        if(isChangeIsEnterState)
        {             
            isEnterTunnel = true;
        }
        else
        {
            tunnelPos = currentCollisionTrans.position;
        }
    }

    /// <summary>
    /// Example: with deltaMax 1, an offset of 2 is clamped to 1.5 and rotates 3 degrees about the z
    /// axis through the pivot at the player's own z.
    /// </summary>
    private void TunnelMove(float offset)
    {
        ControllerGravity(false);
        Vector3 vec = new Vector3(tunnelPos.x, tunnelPos.y, transform.position.z);
        if(offset>deltaMax*1.5f)
        {
            offset = deltaMax * 1.5f;
        }
        if(offset<-deltaMax*1.5f)
        {
            offset = -deltaMax * 1.5f;
        }

        if (offset > 0)
        {
            // Rotation toward a side is refused once x is at that side's limit, while rotation
            // back toward the center is still allowed.
            if(transform.position.x>=xLimit)
            {
                return;
            }
            transform.RotateAround(vec, Vector3.forward, offset * tunnelRotateSensity);
        }
        else if (offset < 0)
        {
            if(transform.position.x <= -xLimit)
            {
                return;
            }
            transform.RotateAround(vec, Vector3.forward, offset * tunnelRotateSensity);
        }
    }

    private void KeepAimPointNoRotate()
    {

    }


    public void OutTunnel()
    {
        isEnterTunnel = false;

    }

    /// <summary>
    /// Waits 2.2 seconds, stops the player, then applies the start speed and initialises the death
    /// position, as AddStartSpeedFunc(false) does.
    /// </summary>
    IEnumerator WaitAddStartSpeed()
    {
        yield return new WaitForSeconds(2.2f);
        rigiPlayer.velocity = Vector3.zero;
        AddStartSpeed();
        DeathFlatControl.Instance.StartInitDeathPos();
    }

}
