/*
 * Swings the object back and forth forever about its local Y axis by MoveDis degrees, taking
 * |MoveDis| / CocaSpeed seconds per sweep.
 */
using UnityEngine;
using DG.Tweening;

public class VCoca : MonoBehaviour
{
    public float MoveDis;

    void Start()
    {
        float time = System.Math.Abs(MoveDis) / VDataManager.Config.CocaSpeed;
        this.transform.DOLocalRotate(new Vector3(0, MoveDis, 0), time, RotateMode.Fast).SetRelative(true).SetLoops(-1, LoopType.Yoyo);
    }
}
