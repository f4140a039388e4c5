/*
 * Fetches an image over HTTP through CHttpSequence and, on success, sets a sprite on the Image
 * that covers the whole downloaded texture with a centred pivot; the optional callback receives
 * the success flag even when loading failed or the Image is gone.
 */
using UnityEngine;
using UnityEngine.UI;

namespace DrareRo
{
    /// <summary>
    /// 从网址加载图片到 Image
    /// </summary>
    public static class CImageURLLoader
    {
        public static void LoadURLImage(Image image, string url, DelegateURLImageLoadComplete callback = null)
        {
            CHttpSequence.Instance.CreateHttpLoader(url, (www, isSuccess) =>
            {
                // The image may have been destroyed while loading.
                if (isSuccess && image != null)
                {
                    Texture2D texture = www.texture;
                    image.sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
                }
                if (callback != null)
                    callback(isSuccess);
            });
        }
    }
}
