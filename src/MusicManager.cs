/*
 * Plays background music and sound effects through two AudioSources that Start adds to this
 * GameObject, one for each. Every call loads its clip by name from the Resources Music folder.
 * Volumes come from stored settings and fall back to 0.5 when nothing is stored.
 */
using UnityEngine;


public class MusicManager : MonoBehaviour {
		 
	private  const string MUSIC_BG = "menu_musicBG";	//背景音乐
	private  const string MUSIC_EFFECT = "menu_musicEffect";	//音效
    public AudioSource m_audio;
    public AudioSource m_audioEffect;
    public AudioClip m_AudioClip;

    public float musicValue;
    public float musicEffectValue;

    public void Awake()
    {
    }

    /// <summary>
    /// Both sources are created here, so Play, PlayEffect and the volume setters need Start to have
    /// run first.
    /// </summary>
    private void Start()
    { 
        m_audio = gameObject.AddComponent<AudioSource>();
        m_audioEffect = gameObject.AddComponent<AudioSource>();

        musicValue = GetMusicBgValue();
        SetMusicValue(musicValue);

        musicEffectValue = GetMusicEffectValue();
        SetMusicEffectValue(musicEffectValue);
    }

	public void InitMusicInfo()
	{
	}

	public void Play(string strName,bool isLoop = false)
	{
        if (null == m_audio)
        {
            InitMusicInfo();
        }

		// m_AudioClip is shared with PlayEffect, so it holds whichever clip was loaded last, and
		// Stop checks that shared field.
		m_AudioClip = LoadMusic (strName);

		m_audio.Stop ();

        
		// A one-shot plays on top of the source without replacing its clip, while looped music
		// becomes the source's clip.
		if(!isLoop)
		{
			m_audio.PlayOneShot(m_AudioClip);
		}
		else
		{
			m_audio.clip = m_AudioClip;
			m_audio.loop = true;
			m_audio.Play();
		}
	}

    public void PlayEffect(string strName, bool isLoop = false, float speed = 1)
    {
        if (null == m_audioEffect)
        {
            Debug.LogError("m_audio is null");
            InitMusicInfo();
            return;
        }

        m_AudioClip = LoadMusic(strName);
        // When no clip with that name exists under Resources/Music, Resources.Load gives null and
        // the effect is skipped.
        if (m_AudioClip == null)
        {
            return;
        }
        if (!isLoop)
        {
            // Pitch is set only for one-shots and stays on the source, so later looped effects
            // play at the last speed given.
            m_audioEffect.pitch = speed;
            m_audioEffect.PlayOneShot(m_AudioClip);
        }
        else
        {
            m_audioEffect.clip = m_AudioClip;
            m_audioEffect.loop = true;
            m_audioEffect.Play();
        }
    }

    public void SetMusicValue( float value)
    {
        m_audio.volume = value;
    }

    public void SetMusicEffectValue(float value)
    {
        m_audioEffect.volume = value;
    }


	public void Stop()
	{
		if(m_AudioClip != null)
		{
			m_audio.Stop();
			m_AudioClip = null;
		}
	}

    public void StopAll()
    {
    }

	private AudioClip LoadMusic(string strName)
	{
		AudioClip audio = Resources.Load("Music/"+strName,typeof(AudioClip)) as AudioClip;
		return audio;
	}


	private float GetMusicBgValue()
	{
		string temp = StoringInformation.GetString(MUSIC_BG);

		// An empty stored string means no setting yet and gives 0.5; any other text must parse as
		// a float, or float.Parse throws.
		float value = (temp.Length == 0) ? 0.5f : float.Parse(temp);

		return value;

	}

	private float GetMusicEffectValue()
	{
		string temp = StoringInformation.GetString(MUSIC_EFFECT);

		float value = (temp.Length == 0) ? 0.5f : float.Parse (temp);

		return value;
	}
}
