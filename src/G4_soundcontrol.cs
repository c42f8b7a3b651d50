/*
 * Plays named sound effects from AllClip on three sources and manages the question and tip clips.
 * canplay gates both of those clips, and each one stops the other, so only one plays at a time.
 * Update keeps the red and yellow buttons in step with the tip source and stops the voice-board
 * animation when the question clip ends.
 */
using UnityEngine;

public class G4_soundcontrol : MonoBehaviour {

	public AudioSource TAsoundsource;
	public AudioSource Monsoundsource;
	public AudioSource UIsoundsource;
	
	public AudioClip[] AllClip;
	
	int Findclip(string clipname)
	{
		// This is a linear search by clip name. It returns AllClip.Length + 2 as a "not found"
		// value, which the play methods treat as out of range.
		for(int i = 0 ; i < this.AllClip.Length ; i++){
			if(this.AllClip[i].name == clipname){
				return i;
			}
		}
		return this.AllClip.Length+2;
	}
	
	public void playTAsound(string clipname)
	{
		int songnum;
		songnum = Findclip(clipname);
		// Any index below the sentinel is a real match, so an unknown name plays nothing.
		if(songnum < this.AllClip.Length+2){
			TAsoundsource.clip = AllClip[songnum];
			TAsoundsource.Play();
		}
	}
	
	public void playMonkeysound(string clipname)
	{
		int songnum;
		songnum = Findclip(clipname);
		if(songnum < this.AllClip.Length+2){
			Monsoundsource.clip = AllClip[songnum];
			Monsoundsource.Play();
		}
	}
	
	public void playUIsound(string clipname)
	{
		int songnum;
		songnum = Findclip(clipname);
		if(songnum < this.AllClip.Length+2){
			UIsoundsource.clip = AllClip[songnum];
			UIsoundsource.Play();
		}
	}

	public AudioSource soundsource;
	public AudioSource musicsource;
	public AudioSource quessource;
	public AudioSource questipsource;
	public bool canplay = false;
	
	public G4_soundboardani SBcon;

	public AudioClip questip;
	public AudioClip quessound;
	public AudioClip bgmusic;
	
	public GameObject btnred;
	public GameObject btnyellow;
	
	// Use this for initialization
	void Start () {
		musicsource.clip = bgmusic;
		// The background music is set to silent when music is switched off, and to half volume
		// otherwise.
		if(BackgroundMusicController.IsOff){
			musicsource.volume = 0f;
		}else{
			musicsource.volume = 0.5f;
		}
	}
	
	public void playques(){
		if(canplay == true){
			quessource.clip = quessound;
			quessource.Play();
			SBcon.voiceplay();
			questipsource.Stop();
		}
	}
	
	public void playquestip(){
		if(canplay == true){
			questipsource.clip = questip;
			questipsource.Play();
			
			btnred.SetActive(false);
			btnyellow.SetActive(true);
			
			quessource.Stop();
			SBcon.voicestop();
		}
	}
	
	void Update () {
		// While the tip clip is playing the yellow button shows, and otherwise the red one does.
		if(questipsource.clip != null){
			if(questipsource.isPlaying == false){
				btnred.SetActive(true);
				btnyellow.SetActive(false);
			}
			else
			{
				btnred.SetActive(false);
				btnyellow.SetActive(true);
			}
		}
		// Compares clip names so the animation stops only when the finished clip is the current
		// question sound.
		if(quessource.clip != null && quessound != null && quessource.clip.name == quessound.name)
		{
			if(quessource.isPlaying == false){
				SBcon.voicestop();
			}
		}
	}
}
