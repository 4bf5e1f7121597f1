using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The lobby's sound ids; the clip played is the id's name (Resources/Sound/&lt;name&gt;). The other
/// sound id names the callers use are aliases of it.
/// </summary>
public enum SoundType
{
	BACK_LOBBY,
	BACK_ROOM,
	BANDERADuQ_UICLICK,
	BANDERADuQ_UICLOSE,
	BANDERDADU_UICLICK,
	BANDERQ_UICLICK,
	BIRDSPARTY_BUTTON_CLICL,
	BULL_HONG,
	BUTTON_BACK_LOBBY_SOUND,
	BUTTON_CLICK,
	BUTTON_CLOSE,
	BUTTON_COMMON_CLICK,
	Btn_Click,
	Btn_RandomQuick,
	ButtonClick,
	ButtonSe,
	Button_click,
	COMMON_BUTTON_DEFAULT,
	Click,
	Close,
	DOMINO_CLICK,
	DOMINO_CLOSE,
	EID_BUTTON_CLICK,
	EID_BUTTON_CLOSE,
	Ef_4garage_off,
	FivePoker_Bouns,
	FivePoker_CLICK,
	FivePoker_Fulsh,
	GAME2_SITIN,
	GAME_BUTTONSCLICKED,
	LOBBY_BACKGROUND_MUSIC,
	LOBBY_PLAY,
	LOBBY_PLAY_EFFECT,
	MAIL_CLOSE_BTN,
	RES_SFX_BUTONCLICK,
	ROULETTE_CLICK2,
	SE_CLICK,
	SHOT_BUTTON_CLICK,
	SHOT_SHORT_COMMON,
	SND_CLOSEWINDOW,
	SND_OPENWINDOW,
	SOUND_COMMON,
	SOUND_COMMON_BACK,
	SOUND_COMMON_CLICK,
	SevenPoker_CARD_DEALER,
	SevenPoker_CARD_FLIPPING,
	Sound_bgm,
	Sound_btn,
	Start_Game,
	TIPS_BACK_LOBBY_OPERATE_SUCCEED_SOUND,
	UI,
	UISound_btnClick,
	Valentine_Click,
	WheelBtnEnd,
	see_g6_click,
	xs,
	xu,
	// the table games' sounds
	OGLOK_CLICK,
	ROULETTE_BETCONFIRM,
	ROULETTE_BETWIN,
	ROULETTE_BG,
	ROULETTE_CHIPADDON,
	ROULETTE_CHIPS,
	ROULETTE_LUCKYWIN,
	ROULETTE_NOMOREBET,
	ROULETTE_PLACEYOURBETS,
	ROULETTE_STARTDEALING,
	SICBO_BG,
	SICBO_CHIPS_ADD,
	SICBO_CLICK,
	SICBO_WIN,
	SICBO_WIN_LUCK,
	SevenPoker_BG,
	SevenPoker_CARDTYPE_4OFKIND,
	SevenPoker_CARDTYPE_5OFKIND,
	SevenPoker_CARDTYPE_ROYALFLUSH,
	SevenPoker_CARDTYPE_STRAIGHTFLUSH,
	SevenPoker_CHIPS_MOVETO_TABLE,
	SevenPoker_CHIPS_REDEEM,
	SevenPoker_CHIPS_TAKEOUT,
	SevenPoker_CLICK,
	SevenPoker_CLOSE,
	SevenPoker_FUL_GOLD,
	SevenPoker_GAME_BET,
	SevenPoker_GAME_FOLD,
	SevenPoker_GAME_IN,
	SevenPoker_GAME_LOSE,
	SevenPoker_GAME_OUT,
	SevenPoker_GAME_WIN,
	SevenPoker_GAME_WIN_BIG,
	SevenPoker_JIPPY_LOOP,
	SevenPoker_JIPPY_WIN,
	UI_BUTTONCLICK,
	FIVEDRAGON_BG_DRAGON,
	FIVEDRAGON_BG_LOBBY,
	FIVEDRAGON_CLICK,
	FIVEDRAGON_CREDIT_CHANGE,
	FIVEDRAGON_CREDIT_WIN,
	FIVEDRAGON_FREEGAME_FIRE,
	FIVEDRAGON_GAMBLE_TURN,
	FIVEDRAGON_GAMBLE_WIN,
}

/// <summary>
/// Plays effects and music by clip name: the names of the sound tables (LocManager's
/// Get*SoundName) or a SoundType. Nothing plays while the mute flag (PlayerPrefs SharedKeys.SoundMute) is 1.
/// </summary>
public partial class SoundManager : MonoSingleton<SoundManager>
{
	public static readonly string ClipFolder = "Sound/";

	private bool mMute;

	private AudioSource mEffectSource;

	private Dictionary<string, AudioSource> mLoopSources = new Dictionary<string, AudioSource>();

	private void Awake()
	{
		this.mEffectSource = base.gameObject.AddComponent<AudioSource>();
		this.ApplyMuteSetting();
	}

	/// <summary>
	/// Re-reads the mute flag; a sound looping when it turns on is stopped.
	/// </summary>
	public void ApplyMuteSetting()
	{
		this.mMute = PlayerPrefs.GetInt(SharedKeys.SoundMute, 0) == 1;
		if (this.mMute)
		{
			foreach (AudioSource source in this.mLoopSources.Values)
			{
				source.Stop();
			}
		}
	}

	/// <summary>
	/// Plays the clip once, or over and over (music) when loop is set, until StopSound.
	/// </summary>
	public void PlayEffect(string clipName, bool loop = false)
	{
		if (this.mMute || string.IsNullOrEmpty(clipName))
		{
			return;
		}
		if (this.mEffectSource == null)
		{
			this.Awake();
		}
		AudioClip clip = Resources.Load<AudioClip>(ClipFolder + clipName);
		if (!loop)
		{
			this.mEffectSource.PlayOneShot(clip);
			return;
		}
		AudioSource source;
		if (!this.mLoopSources.TryGetValue(clipName, out source))
		{
			source = base.gameObject.AddComponent<AudioSource>();
			this.mLoopSources[clipName] = source;
		}
		source.clip = clip;
		source.loop = true;
		source.Play();
	}

	public void PlayEffect(SoundType sound, bool loop = false)
	{
		this.PlayEffect(sound.ToString(), loop);
	}

	/// <summary>
	/// Stops a looping clip started by PlayEffect.
	/// </summary>
	public void StopSound(string clipName)
	{
		AudioSource source;
		if (clipName != null && this.mLoopSources.TryGetValue(clipName, out source))
		{
			source.Stop();
		}
	}

	public void StopSound(SoundType sound)
	{
		this.StopSound(sound.ToString());
	}
}
