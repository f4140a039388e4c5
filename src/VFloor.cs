/*
 * Controls one generated floor ring. While the player's super jump is active, it swaps each
 * piece's solid mesh collider for a box trigger, and it breaks the ring apart once the ring is
 * passed. Awake collects the child colliders and subscribes to the jump messages, and OnDestroy
 * unsubscribes. BoomIt scatters or sinks the pieces and destroys the ring a second later.
 */
using UnityEngine;
using DrareRo;
using DG.Tweening;

public class VFloor : MonoBehaviour, IMsgReceiver
{
    public int Level = -1;
    private BoxCollider[] _ChildTriggers;
    private MeshCollider[] _ChildCollideres;


    /// <summary>
    /// All pieces must already be children here, because the collider arrays are captured only
    /// once.
    /// </summary>
    void Awake()
    {
        _ChildCollideres = this.GetComponentsInChildren<MeshCollider>();
        _ChildTriggers = this.GetComponentsInChildren<BoxCollider>();

        CMsgDispatcher.AddMessageHandler(this, ECustomMessageType.SUPER_JUMP_START, OnPlayerSuperStart);
        CMsgDispatcher.AddMessageHandler(this, ECustomMessageType.SUPER_JUMP_END, OnPlayerSuperEnd);

        // Without this, a floor created during a super jump would stay solid until the next start
        // message.
        if (CSingletonMono<VGame>.Instance.InSuperJump)
        {
            OnPlayerSuperStart();
        }

    }

    void OnDestroy()
    {
        CMsgDispatcher.RemoveAllMessageHandler(this);
    }

    /// <summary>
    /// Pieces are always blown outward, but they fade only when the player passes during a super
    /// jump.
    /// </summary>
    public void OnPlayerPass()
    {
        BoomIt(CSingletonMono<VGame>.Instance.InSuperJump,true);
    }

    public void OnPlayerSuperStart(params object[] parms)
    {
        // The two arrays are paired by index, so _ChildTriggers must hold at least as many entries
        // as _ChildCollideres, in matching order.
        for (int i = 0; i < _ChildCollideres.Length; i++)
        {
            _ChildCollideres[i].enabled = false;
            _ChildTriggers[i].enabled = true;
        }
    }

    public void OnPlayerSuperEnd(params object[] parms)
    {
        for (int i = 0; i < _ChildCollideres.Length; i++)
        {
            _ChildCollideres[i].enabled = true;
            _ChildTriggers[i].enabled = false;
        }
    }

    public void BoomIt(bool FadeOut = true,bool Boom = true)
    {
        // Detaching the ring stops the scene root's touch rotation from carrying the debris along.
        this.transform.SetParent(null);
        for (int i = 0; i < _ChildCollideres.Length; i++)
        {
            MeshCollider Collider = _ChildCollideres[i];
            Collider.enabled = false;
            Transform ChildTrans = Collider.transform;
            Vector3 TipsPos = ChildTrans.GetChild(0).position;
            
            if (Boom)
            {
                Vector3 Gap = (TipsPos - this.transform.position);
                ChildTrans.gameObject.layer = LayerMask.NameToLayer("DeadFloor");
                // The piece lands at twice its first child's offset from the ring centre, plus 2
                // units up; for example, a tip 1.5 units out lands 3 units out.
                Vector3 EndPos = this.transform.position + Gap * 2f;
                EndPos += Vector3.up * 2f;
                ChildTrans.DOJump(EndPos, 1f, 1, 1f);
            }
            else
            {
                ChildTrans.DOMoveY(-3, 0.5f).SetRelative(true);
            }

            if (FadeOut)
            {
                MeshRenderer render = Collider.GetComponent<MeshRenderer>();
                render.material.DOColor(new Color(1, 1, 1, 0), 0.5f);
            }
        }

        // This also disables the triggers, so nothing on the ring can be hit during the one-second
        // wait before it is destroyed.
        foreach (Collider c in GetComponentsInChildren<Collider>()) c.enabled = false;
        Destroy(this.gameObject, 1f);
    }
}
