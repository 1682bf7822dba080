/*
 * Lazily builds one persistent GameObject holding a background-music AudioSource and a pool of
 * MaxSoundCount effect sources. It plays clips loaded from Resources under Sounds/ and caches each
 * clip by name in one dictionary that music and effects share. The music and effect switches
 * persist in PlayerPrefs as 1 or -1, so a stored 0 means no choice was saved yet. Pooled effects
 * return the index of the source used, and callers pass it back to stop that sound.
 */
using System.Collections.Generic;
using UnityEngine;

public class SoundService : MonoBehaviour {

    private const string kKeyForMusicOn = "MusicIsOn";
    private const string kKeyForAudioOn = "AudioIsOn";

    private AudioSource bgAS;
    public const int MaxSoundCount = 5;

    private Dictionary<int, AudioSource> soundASDic;
    private Dictionary<string, AudioClip> soundResDic;

    private static SoundService mInst = null;

    public static SoundService Instance {
        get {
            if (mInst == null) {
                Create();
            }
            return mInst;
        }
    }

    private static void Create() {
        GameObject go = new GameObject("_SoundService");
        GameObject.DontDestroyOnLoad(go);

        // AddComponent runs Awake at once, which loads the saved switches; the dictionaries and
        // sources are assigned only after that, so Awake must not touch them.
        mInst = go.AddComponent<SoundService>();
        mInst.soundResDic = new Dictionary<string, AudioClip>();
        mInst.soundASDic = new Dictionary<int, AudioSource>();

        GameObject bgChild = new GameObject("music player");
        mInst.bgAS = bgChild.AddComponent<AudioSource>();
        mInst.bgAS.playOnAwake = false;
        mInst.bgAS.volume = 0.6f;
        bgChild.transform.parent = go.transform;
        bgChild.transform.position = Vector3.zero;

        // Pool keys run from 0 to MaxSoundCount - 1, and these are the IDs that PlaySoundSingel
        // returns and StopSingelSound accepts.
        for (int i = 0; i < MaxSoundCount; i++) {
            GameObject child = new GameObject("sound" + i.ToString());
            AudioSource a = child.AddComponent<AudioSource>();
            a.playOnAwake = false;
            mInst.soundASDic.Add(i, a);
            child.transform.position = Vector3.zero;
            child.transform.parent = go.transform;
        }
    }

    bool mIsMusicOn;
    public bool IsMusicOn {
        get {
            return mIsMusicOn;
        }
        set {
            // Turning music on resumes the current clip rather than choosing a new one. Saving 1
            // or -1 keeps an explicit choice distinct from the unset value 0.
            mIsMusicOn = value;
            if (!mIsMusicOn) {
                StopBgMusic();
            } else {
                ResumeBgMusic();
            }

            if (value) {
                PlayerPrefs.SetInt(kKeyForMusicOn, 1);
            } else {
                PlayerPrefs.SetInt(kKeyForMusicOn, -1);
            }

        }
    }

    bool mIsAudioOn;
    public bool IsAudioOn {
        get {
            return mIsAudioOn;
        }
        set {
            // Sounds already playing keep playing; this switch only blocks new plays.
            mIsAudioOn = value;

            if (value) {
                PlayerPrefs.SetInt(kKeyForAudioOn, 1);
            } else {
                PlayerPrefs.SetInt(kKeyForAudioOn, -1);
            }
        }
    }

    void Awake() {
        // GetInt returns 0 for a missing key, so on first launch both switches default to on.
        if (PlayerPrefs.GetInt(kKeyForMusicOn) == 0) {
            //default mIsMusicOn;
            mIsMusicOn = true;
        } else {
            mIsMusicOn = PlayerPrefs.GetInt(kKeyForMusicOn) == 1;
        }

        if (PlayerPrefs.GetInt(kKeyForAudioOn) == 0) {
            mIsAudioOn = true;
        } else {
            mIsAudioOn = PlayerPrefs.GetInt(kKeyForAudioOn) == 1;
        }

    }

    public void Load() {
    }


    /// <summary>
    /// 播放游戏背景音乐
    /// </summary>
    /// <param name="name">Name is file name of the Sound's resource. Do't includes the path.</param>
    /// <param name="loop"></param>
    public void PlayBgMusic(string name, bool loop) {
        if (!mIsMusicOn) {
            return;
        }

        AudioClip audioClip = null;
        // A cached clip is reused. Otherwise the clip is loaded from Resources/Sounds and cached
        // only if the load succeeds, so a missing file plays nothing and is retried on every call.
        if (soundResDic.TryGetValue(name, out audioClip)) {
            this.bgAS.clip = audioClip;
            this.bgAS.loop = loop;
            this.bgAS.volume = 0.6f;
            this.bgAS.Play();
        } else {
            audioClip = Resources.Load("Sounds/" + name) as AudioClip;
            if (audioClip) {
                soundResDic.Add(name, audioClip);
                this.bgAS.clip = audioClip;
                this.bgAS.loop = loop;
                this.bgAS.volume = 0.6f;
                this.bgAS.Play();
            }
        }
    }

    public void PauseBgMusic() {
        if (this.bgAS.isPlaying) {
            this.bgAS.Pause();
        }
    }

    public void ResumeBgMusic() {
        if (!mIsMusicOn) {
            return;
        }
        this.bgAS.Play();
    }

    public void StopBgMusic() {
        bgAS.Stop();
    }

    /// <summary>
    /// PlayClipAtPoint makes its own temporary source at this object's position, so these sounds
    /// bypass the pool and cannot be stopped through it.
    /// </summary>
    public void PlaySoundSimple(string name, bool loop = false) {
        if (!mIsAudioOn) {
            return;
        }

        AudioClip audioClip = null;
        if (soundResDic.TryGetValue(name, out audioClip)) {
            AudioSource.PlayClipAtPoint(audioClip, transform.position);
        } else {
            audioClip = Resources.Load("Sounds/" + name) as AudioClip;
            if (audioClip) {
                soundResDic.Add(name, audioClip);
                AudioSource.PlayClipAtPoint(audioClip, transform.position);
            }
        }
    }

    /// <summary>
    /// Returns the pool index now playing the clip, or -1 when audio is off, the clip fails to load
    /// or every source is busy. For example, with sources 0 and 1 playing, the clip goes to source
    /// 2 and 2 is returned.
    /// </summary>
    public int PlaySoundSingel(string name, bool loop) {
        if (!mIsAudioOn) {
            return -1;
        }
        AudioClip audioClip = null;
        if (soundResDic.TryGetValue(name, out audioClip)) {
            int idleASID = GetIdleAS();
            if (idleASID == -1) {
                return -1;
            } else {
                AudioSource asc = soundASDic[idleASID];
                asc.clip = audioClip;
                asc.loop = loop;
                asc.Play();

                return idleASID;
            }
        } else {
            audioClip = Resources.Load("Sounds/" + name) as AudioClip;
            if (audioClip) {
                soundResDic.Add(name, audioClip);

                int idleASID = GetIdleAS();
                if (idleASID == -1) {
                    return -1;
                } else {
                    AudioSource asc = soundASDic[idleASID];
                    asc.clip = audioClip;
                    asc.loop = loop;
                    asc.Play();
                    return idleASID;
                }
            }
        }
        return -1;
    }

    public void StopSingelSound(int asID) {
        // An ID of -1, or one of MaxSoundCount or more, is ignored. Clearing the clip means the
        // source no longer holds the asset.
        if (asID != -1 && asID < MaxSoundCount) {
            AudioSource asc = soundASDic[asID];

            asc.clip = null;
            asc.loop = false;
            asc.Stop();
        }
    }

    public void StopAllSingelSound() {
        for (int i = 0; i < MaxSoundCount; i++) {
            AudioSource asc = soundASDic[i];
            asc.Stop();
            asc.clip = null;
        }
    }

    /// <summary>
    /// First-fit scan from index 0; any source whose isPlaying is false counts as free.
    /// </summary>
    private int GetIdleAS() {
        int asID = -1;
        for (int i = 0; i < MaxSoundCount; i++) {
            AudioSource asc = soundASDic[i];
            if (!asc.isPlaying) {
                asID = i;
                break;
            }
        }
        return asID;
    }

    //注意场景切换时要释放所有音频资源
    public void PurgeSoundResource() {
        // Every source is stopped and cleared along with the cache, so none still refers to a
        // dropped clip; later plays reload from Resources.
        StopAllSingelSound();
        this.bgAS.Stop();
        soundResDic.Clear();
        this.bgAS.clip = null;
        for (int i = 0; i < MaxSoundCount; i++) {
            soundASDic[i].clip = null;
        }
    }

}
