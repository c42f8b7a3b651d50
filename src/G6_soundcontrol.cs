/*
 * Holds the game's audio sources and clips and keeps the play buttons in step with playback.
 * playquestip and playques each stop the other's source, so the tip and the question sound never
 * overlap. Both do nothing unless canplay is set. Every frame, Update shows the yellow button
 * while the tip is playing and the red one otherwise, and stops the sound board animation once the
 * question clip has finished.
 */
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
		musicsource.clip = bgmusic;
		// Background music starts at volume 0 when music is switched off, and at 0.5 otherwise.
		if (BackgroundMusicController.IsOff)
		{
			musicsource.volume = 0f;
		}
		else
		{
			musicsource.volume = 0.5f;
		}
	}

	public void playques()
	{
		if (canplay)
		{
			quessource.clip = quessound;
			quessource.Play();
			SBcon.voiceplay();
			questipsource.Stop();
		}
	}

	public void playquestip()
	{
		if (canplay)
		{
			questipsource.clip = questip;
			questipsource.Play();
			btnred.SetActive(false);
			btnyellow.SetActive(true);
			quessource.Stop();
			SBcon.voicestop();
		}
	}

	private void Update()
	{
		if (questipsource.clip != null)
		{
			if (questipsource.isPlaying)
			{
				btnred.SetActive(false);
				btnyellow.SetActive(true);
			}
			else
			{
				btnred.SetActive(true);
				btnyellow.SetActive(false);
			}
		}
		// The name comparison checks that the question source still holds the current question
		// clip before its end is treated as the end of the question.
		if (quessource.clip != null && quessound != null && quessource.clip.name == quessound.name && !quessource.isPlaying)
		{
			SBcon.voicestop();
		}
	}

	public void playTAsound(string clipname)
	{
		int songnum = Findclip(clipname);
		// Findclip returns AllClip.Length + 2 for an unknown name; that fails this test, so
		// nothing is played.
		if (songnum < AllClip.Length + 2)
		{
			TAsoundsource.clip = AllClip[songnum];
			TAsoundsource.Play();
		}
	}

	public void playMonkeysound(string clipname)
	{
		int songnum = Findclip(clipname);
		if (songnum < AllClip.Length + 2)
		{
			Monsoundsource.clip = AllClip[songnum];
			Monsoundsource.Play();
		}
	}

	public void playUIsound(string clipname)
	{
		int songnum = Findclip(clipname);
		if (songnum < AllClip.Length + 2)
		{
			UIsoundsource.clip = AllClip[songnum];
			UIsoundsource.Play();
		}
	}

	private int Findclip(string clipname)
	{
		// A linear search by clip name, in which the first match wins.
		for (int i = 0; i < AllClip.Length; i++)
		{
			if (AllClip[i].name == clipname)
			{
				return i;
			}
		}
		return AllClip.Length + 2;
	}
}
