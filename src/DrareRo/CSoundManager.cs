/*
 * Plays one-shot sound effects loaded from Resources on an AudioSource it adds to its own object,
 * and keeps an on/off switch saved through CLocalizeData under DISABLE_MUSIC. Awake reads the
 * switch, so a missing file (read as 0) means sound on; effects requested while off are dropped.
 */
using UnityEngine;

namespace DrareRo
{
    /// <summary>
    /// 音效管理。开关保存为 DISABLE_MUSIC (0 开, 1 关)
    /// </summary>
    public class CSoundManager : CSingletonMono<CSoundManager>
    {
        private AudioSource _Source;
        private bool _SoundOn;

        void Awake()
        {
            _Source = gameObject.AddComponent<AudioSource>();
            _SoundOn = CLocalizeData.LoadData<int>("DISABLE_MUSIC") == 0;
        }

        public void AbleSound()
        {
            _SoundOn = true;
            CLocalizeData.SaveData("DISABLE_MUSIC", 0);
        }

        public void DisableSound()
        {
            _SoundOn = false;
            CLocalizeData.SaveData("DISABLE_MUSIC", 1);
        }

        /// <summary>
        /// 播放音效，如 VSoundData.EFFECT_JUMP
        /// </summary>
        public void PlayEffect(string path)
        {
            if (_SoundOn)
                _Source.PlayOneShot(Resources.Load<AudioClip>(CResourcesManager.ToResourcesPath(path)));
        }
    }
}
