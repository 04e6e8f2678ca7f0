/*
 * Plays one-shot effects and looping menu music through two AudioSources that Start adds, with
 * volumes taken from save1's 0 to 3 levels. general must be on the same GameObject, because Start
 * looks it up there.
 */
using UnityEngine;

//効果音
public enum se_name { LOCK, BONUS, BTN2, BTN4, CHIDORI, HOWTO }

public class sound : MonoBehaviour
{
	general general1;
	AudioSource se_source;
	AudioSource bgm_source;

	//==========================================================
	void Start()
	{
		general1 = GetComponent<general>();
		se_source = gameObject.AddComponent<AudioSource>();
		bgm_source = gameObject.AddComponent<AudioSource>();
		bgm_source.loop = true;

		//メニューの曲
		music_setting_play();
	}
	//==========================================================
	//効果音を１回鳴らす
	public void PlaySound(se_name name, float pitch = 1.0f)
	{
		// The path comes from the enum name, as in "se/LOCK". There is one source for effects, so
		// a new effect replaces one that is still playing.
		se_source.clip = Resources.Load<AudioClip>("se/" + name);
		se_source.pitch = pitch;
		se_source.Play();
	}
	//音量 (3が最大、0が無音)
	public void volume_init()
	{
		// A level of 3 gives 1.0, 2 gives about 0.667 and 0 gives silence.
		se_source.volume = general1.save1.volume_se / 3.0f;
		bgm_source.volume = general1.save1.volume_bgm / 3.0f;
	}
	//メニューの曲を最初から鳴らす
	public void music_setting_play()
	{
		volume_init();
		bgm_source.clip = Resources.Load<AudioClip>("bgm/menu");
		bgm_source.Play();
	}
}
