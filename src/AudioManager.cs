/*
 * Plays the game's looping background music and short sound effects from one object that persists
 * across scene loads and is reached through the static Instance. Start reads the music switch from
 * GameData and subscribes to its change event. It then splits the object's AudioSource components
 * into one music source and a pool of three effect sources. ChangeBGM swaps the music clip and
 * volume, and playSoundEffect rotates through the pool; the single isCanPlayMusic flag gates both.
 */
using UnityEngine;



// 管理游戏中的所有声音
// AudioManager.cs
public class AudioManager : MonoBehaviour
{

    /// <summary>
    /// Set in Awake, so callers running before any Awake see null; a later AudioManager's Awake
    /// replaces it.
    /// </summary>
    public static AudioManager Instance;

    public AudioClip bgm_MainPanel;
    public AudioClip bgm_ComonBg0;
    public AudioClip bgm_ComonBg1;
    public AudioClip bgm_ComonBg2;
    public AudioClip bgm_ComonBg3;
    public AudioClip bgm_ComonBg4;
    public AudioClip death_Flat;
    public AudioClip death_Obstacle;
    public AudioClip getDiamond;
    public AudioClip pop_OnFlat;
    public AudioClip pop_WaterBall;
    public AudioClip popSkyPro;
    public AudioClip signSuccess;
    public AudioClip getAddSpeed;
    public AudioClip getExtrolScore;
    public AudioClip dropWater;
    public AudioClip clickBtn;
    /// <summary>
    /// Start passes these through Mathf.Clamp01, so values outside 0..1 act there as the nearest
    /// bound.
    /// </summary>
    public float backgroundMusicVolume;
    public float soundEffectsVolume;

    // 背景音乐
    private AudioSource backgroundAudio;
    // 音效
    private AudioSource[] soundEffectsAudio;
    /// <summary>
    /// Pool slot for the next effect; it cycles 0, 1, 2, 0, so a fourth effect restarts the source
    /// of the oldest one.
    /// </summary>
    private int nextSoundEffectsAudioIndex;
    private bool isCanPlayMusic;
    public void Awake()
    {
        Instance = this;
        DontDestroyOnLoad(gameObject);

    }
    // 初始化
    public void Start()
    {
        Init();

        GameData.Instance.GameDataChangeEvent += HandleGameDataChangeEvent;
        // 给变量赋值
        AudioSource[] _audioSource = transform.GetComponents<AudioSource>();
        // Depends on component order on this GameObject: the first AudioSource is music and the
        // next three form the effect pool. Fewer than four sources throw IndexOutOfRangeException.
        backgroundAudio = _audioSource[0];
        soundEffectsAudio = new AudioSource[3];
        soundEffectsAudio[0] = _audioSource[1];
        soundEffectsAudio[1] = _audioSource[2];
        soundEffectsAudio[2] = _audioSource[3];

        // 设置背景音乐
        backgroundAudio.loop = true;
        backgroundAudio.volume = Mathf.Clamp01(backgroundMusicVolume);

        // 设置音效
        soundEffectsAudio[0].volume = Mathf.Clamp01(soundEffectsVolume);
        soundEffectsAudio[1].volume = Mathf.Clamp01(soundEffectsVolume);
        soundEffectsAudio[2].volume = Mathf.Clamp01(soundEffectsVolume);
    }
    void Init()
    {
        isCanPlayMusic = GameData.Instance.IsCanPlayBgm;
    }


    // 播放背景音乐
    public void playBackgroundMusic()
    {
        // Reached from the Music change handler, so toggling the setting starts or pauses the
        // current clip at once.
        if (isCanPlayMusic)
        {
            backgroundAudio.Play();
        }
        else
        {
            backgroundAudio.Pause();
        }
    }





    public void ChangeBGM(int typeIndex, bool isNeedPlay)
    {
        // Tracks 1 and 2 are set to the fixed levels 0.1 and 0.2; every other index uses
        // backgroundMusicVolume directly.
        if (typeIndex == 2)
        {
            backgroundAudio.volume = 0.2f;
        }
        else if(typeIndex ==1)
        {
            backgroundAudio.volume = 0.1f;
        }
        else
        {
            backgroundAudio.volume = backgroundMusicVolume;
        }
        // Index 5 selects the main-panel track; an index outside 0..5 keeps the current clip but
        // still applies the volume above.
        switch (typeIndex)
        {
            case 0:
                backgroundAudio.clip = bgm_ComonBg0;
                break;
            case 1:
                backgroundAudio.clip = bgm_ComonBg1;
                break;
            case 2:
                backgroundAudio.clip = bgm_ComonBg2;
                break;
            case 3:
                backgroundAudio.clip = bgm_ComonBg3;
                break;
            case 4:
                backgroundAudio.clip = bgm_ComonBg4;
                break;
            case 5:
                backgroundAudio.clip = bgm_MainPanel;
                break;
        }
        // With isNeedPlay false, the clip is only staged for a later Play call.
        if (isNeedPlay && isCanPlayMusic)
            backgroundAudio.Play();
    }
    // 播放声音
    public void playSoundEffect(SoundEffects soundEffect)
    {
        // Returning here while muted leaves the pool index unchanged.
        if (!isCanPlayMusic)
            return;
      
        AudioClip _audioClip = null;
        float _pitch = 1;
        float _volume = 1;

        switch (soundEffect)
        {
            case SoundEffects.ClickBalloon:
                break;
            case SoundEffects.Death_Flat:
                _audioClip = death_Flat;
                break;
            case SoundEffects.Death_Obstacle:
                _audioClip = death_Obstacle;
                break;
            case SoundEffects.GetDiamond:
                _audioClip = getDiamond;
                _volume = 0.6f;
                break;
            case SoundEffects.Pop_OnFlat:
                _audioClip = pop_OnFlat;
                break;
            case SoundEffects.Pop_WaterBall:
                _audioClip = pop_WaterBall;
                break;
            case SoundEffects.PopSkyPro:
                return;
            case SoundEffects.SignSuccess:
                _audioClip = signSuccess;
                _volume = 0.5f;
                break;
            case SoundEffects.GetAddSpeed:
                _audioClip = getAddSpeed;
                _volume = 0.5f;
                break;
            case SoundEffects.GetExtrolScore:
                _audioClip = getExtrolScore;
                _volume = 0.8f;
                break;
            case SoundEffects.ShareSuccess:
                break;
            case SoundEffects.DropWater:
                _audioClip = dropWater;
                break;
            case SoundEffects.ClickBtn:
                _audioClip = clickBtn;
                break;
            default:
                break;
        }
        // Each call overwrites the reused source's pitch, clip and volume, so the clamped volume
        // from Start holds only until that slot first plays.
        soundEffectsAudio[nextSoundEffectsAudioIndex].pitch = _pitch;
        soundEffectsAudio[nextSoundEffectsAudioIndex].clip = _audioClip;
        soundEffectsAudio[nextSoundEffectsAudioIndex].volume = _volume;
        soundEffectsAudio[nextSoundEffectsAudioIndex].Play();
        // Example: after slot 2 plays, (2 + 1) % 3 gives 0.
        nextSoundEffectsAudioIndex = (nextSoundEffectsAudioIndex + 1) % soundEffectsAudio.Length;
    }
    public void HandleGameDataChangeEvent(GameDataType type)
    {
        if (type == GameDataType.Music)
        {

            isCanPlayMusic = GameData.Instance.IsCanPlayBgm;
            playBackgroundMusic();
        }
    }
}
