/*
 * Places debug markers: a red 5-pixel square on the scene's UI canvas, or a small sphere in world
 * space that is removed after a delay. It also lists the 2D colliders inside a circle.
 */
using UnityEngine;
using DrareRo;

namespace DrareRo
{
    public static class CTools
    {

        public static void DrawDebugPoint(Vector2 TargetPos)
        {
            // This needs a GameObject named Canvas that carries a Canvas component; the marker is
            // never destroyed.
            var canvas = GameObject.Find("Canvas").GetComponent<Canvas>();
            var go = new GameObject("DebugBall");
            var trans = go.AddComponent<RectTransform>();
            trans.sizeDelta = Vector2.one * 5f;
            var img = go.AddComponent<UnityEngine.UI.Image>();
            img.color = Color.red;
            trans.SetParent(canvas.transform);
            trans.anchoredPosition = TargetPos;
        }
        public static void DrawDebugPoint(Vector3 WorldPos,float time)
        {
            // The primitive comes with a SphereCollider, which is disabled so the marker does not
            // take part in physics.
            var go = GameObject.CreatePrimitive(PrimitiveType.Sphere);
            var ball = go.GetComponent<SphereCollider>();
            if (ball != null)
            {
                ball.enabled = false;
            }
            go.transform.localScale = Vector3.one / 10;
            go.transform.position = WorldPos;
            GameObject.Destroy(go, time);
        }
        public static Collider2D[] GetObjectsInCircle(Vector2 screenPosition, float radius)
        {
            // Returns every 2D collider overlapping the circle, or an empty array when none do.
            return Physics2D.OverlapCircleAll(screenPosition, radius);
        }
    }
}
