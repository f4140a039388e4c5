/*
 * Moves the ball in the game scene, with VGame.IsGameRunning gating both movement and collisions.
 * Update keeps the ball at its starting x and z, holds a fixed dive speed during a super jump,
 * switches a rising jump to falling once vertical speed turns negative, has VGame check floors to
 * break and lowers the camera. Contact with anything under an object whose name starts with Coca
 * kills the ball unless a super jump is on; any other contact bounces it up, except during a super
 * jump.
 */
using DrareRo;
using UnityEngine;

/// <summary>
/// 小球：落在楼层上弹起，落在饼干上死亡，超级跳时加速下落击碎楼层，相机跟随下落
/// </summary>
public class VPlayer : MonoBehaviour, IMsgSender
{
    public static VPlayer Instance { get; private set; }

    private Rigidbody _Body;
    private Transform _Camera;
    private Vector3 _CameraOffset;
    private Vector3 _Spot;
    private EJumpState _State = EJumpState.JUMP_DOWN;

    void Awake()
    {
        Instance = this;
        _Body = GetComponent<Rigidbody>();
        _Spot = transform.position;
    }

    void Start()
    {
        _Camera = Camera.main.transform;
        _CameraOffset = _Camera.position - transform.position;
    }

    void Update()
    {
        // 小球固定在塔外的位置，只上下移动
        transform.position = new Vector3(_Spot.x, transform.position.y, _Spot.z);
        if (!VGame.Instance.IsGameRunning)
        {
            return;
        }

        JSON_Config config = VDataManager.Config;
        if (_State == EJumpState.SUPER_JUMP)
        {
            // Reset every frame so gravity and contacts cannot change the dive: JumpForce 10 with
            // SuperJumpMuti 2, for example, gives 20 units per second downward.
            _Body.velocity = Vector3.down * config.JumpForce * config.SuperJumpMuti;
        }
        else if (_State == EJumpState.JUMP_UP && _Body.velocity.y < 0)
        {
            _State = EJumpState.JUMP_DOWN;
        }

        VGame.Instance.CheckFloorBoom(transform.position);

        // 相机只向下跟随
        Vector3 target = _Camera.position;
        // Min lets the target only drop, keeping the starting height offset to the ball, so the
        // camera never rises when the ball bounces.
        target.y = Mathf.Min(target.y, transform.position.y + _CameraOffset.y);
        // Each frame closes CameraFollow × deltaTime of the gap, e.g. 5 × 0.02 moves a tenth of
        // the remaining distance.
        _Camera.position = Vector3.Lerp(_Camera.position, target, config.CameraFollow * Time.deltaTime);
    }

    void OnCollisionEnter(Collision collision)
    {
        if (!VGame.Instance.IsGameRunning)
        {
            return;
        }

        if (IsCoca(collision.transform))
        {
            if (VGame.Instance.InSuperJump)
            {
                // 超级跳击碎饼干
                collision.collider.enabled = false;
                // Disabling that collider stops it from blocking or touching the ball again, so
                // the dive carries on.
                return;
            }
            CSoundManager.Instance.PlayEffect(VSoundData.EFFECT_DEAD);
            _Body.velocity = Vector3.zero;
            // Kinematic keeps physics from moving the dead ball until Relife clears it.
            _Body.isKinematic = true;
            VGame.Instance.Die();
            return;
        }

        if (_State == EJumpState.SUPER_JUMP)
        {
            return;
        }
        _State = EJumpState.JUMP_UP;
        _Body.velocity = Vector3.up * VDataManager.Config.JumpForce;
        VGame.Instance.ResetAddScore();
        CSoundManager.Instance.PlayEffect(VSoundData.EFFECT_JUMP);
    }

    void OnTriggerEnter(Collider other)
    {
        // VFloor is looked up on the parent of the collider's object; a collider with no parent
        // gives null and is ignored.
        VFloor floor = other.transform.parent != null ? other.transform.parent.GetComponent<VFloor>() : null;
        if (_State == EJumpState.SUPER_JUMP && floor != null)
        {
            floor.OnPlayerPass();
        }
    }

    private static bool IsCoca(Transform trans)
    {
        for (; trans != null; trans = trans.parent)
        {
            if (trans.name.StartsWith("Coca"))
            {
                return true;
            }
        }
        return false;
    }

    public void SetSuperJump(bool isSuper)
    {
        VGame.Instance.InSuperJump = isSuper;
        if (isSuper)
        {
            _State = EJumpState.SUPER_JUMP;
            CMsgDispatcher.DispatchMessage(this, ECustomMessageType.SUPER_JUMP_START);
            CSoundManager.Instance.PlayEffect(VSoundData.EFFECT_SUPERJUMP);
            // The energy bar empties over SlashTime, and its end callback ends the super jump.
            CUIBase<VUI_Game>.UIInstance.ScaleEnergyToEmpty(VDataManager.Config.SlashTime, () => SetSuperJump(false));
        }
        else
        {
            _State = EJumpState.JUMP_DOWN;
            CMsgDispatcher.DispatchMessage(this, ECustomMessageType.SUPER_JUMP_END);
        }
    }

    public void Relife()
    {
        CUIBase<VUI_Result>.DestroyUI();
        VGame.Instance.Relife();
        CSoundManager.Instance.PlayEffect(VSoundData.EFFECT_RELIFE);
        _State = EJumpState.JUMP_DOWN;
        _Body.isKinematic = false;
        _Body.velocity = Vector3.zero;
    }
}
