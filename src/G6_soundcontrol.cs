using UnityEngine;

public class G6_soundcontrol : MonoBehaviour
{
	public AudioSource TAsoundsource;

	public AudioSource UIsoundsource;

	public AudioSource Monsoundsource;

	public AudioClip[] AllClip;

	public AudioSource soundsource;

	public AudioSource musicsource;

	public AudioSource quessource;

	public AudioSource questipsource;

	public bool canplay;

	public G6_Soundboardani SBcon;

	public AudioClip questip;

	public AudioClip quessound;

	public AudioClip bgmusic;

	public GameObject btnred;

	public GameObject btnyellow;

	private void Start()
	{
		this.musicsource.clip = this.bgmusic;
		if (BackgroundMusicController.IsOff)
		{
			this.musicsource.volume = 0f;
		}
		else
		{
			this.musicsource.volume = 0.5f;
		}
	}

	public void playques()
	{
		if (this.canplay)
		{
			this.quessource.clip = this.quessound;
			this.quessource.Play();
			this.SBcon.voiceplay();
			this.questipsource.Stop();
		}
	}

	public void playquestip()
	{
		if (this.canplay)
		{
			this.questipsource.clip = this.questip;
			this.questipsource.Play();
			this.btnred.SetActive(false);
			this.btnyellow.SetActive(true);
			this.quessource.Stop();
			this.SBcon.voicestop();
		}
	}

	private void Update()
	{
		if (this.questipsource.clip != null)
		{
			if (this.questipsource.isPlaying)
			{
				this.btnred.SetActive(false);
				this.btnyellow.SetActive(true);
			}
			else
			{
				this.btnred.SetActive(true);
				this.btnyellow.SetActive(false);
			}
		}
		if (this.quessource.clip != null && this.quessound != null && this.quessource.clip.name == this.quessound.name && !this.quessource.isPlaying)
		{
			this.SBcon.voicestop();
		}
	}

	public void playTAsound(string clipname)
	{
		int num = this.Findclip(clipname);
		if (num < this.AllClip.Length + 2)
		{
			this.TAsoundsource.clip = this.AllClip[num];
			this.TAsoundsource.Play();
		}
	}

	public void playMonkeysound(string clipname)
	{
		int num = this.Findclip(clipname);
		if (num < this.AllClip.Length + 2)
		{
			this.Monsoundsource.clip = this.AllClip[num];
			this.Monsoundsource.Play();
		}
	}

	public void playUIsound(string clipname)
	{
		int num = this.Findclip(clipname);
		if (num < this.AllClip.Length + 2)
		{
			this.UIsoundsource.clip = this.AllClip[num];
			this.UIsoundsource.Play();
		}
	}

	private int Findclip(string clipname)
	{
		for (int i = 0; i < this.AllClip.Length; i++)
		{
			if (this.AllClip[i].name == clipname)
			{
				return i;
			}
		}
		return this.AllClip.Length + 2;
	}
}
