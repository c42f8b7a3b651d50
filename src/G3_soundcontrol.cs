/*
 * Holds the game's audio sources and clips. Question and tip playback are gated by canplay and cut
 * each other off. Update keeps the red and yellow tip buttons in step with the tip source and
 * stops the sound-board animation once the question clip ends. The play*sound methods look a clip
 * up by name in AllClip and play it on the interface, monkey or UI source.
 */
using UnityEngine;

public class G3_soundcontrol : MonoBehaviour {
    public AudioSource BOsoundsource;
    public AudioSource UIsoundsource;
    public AudioSource[] Monsoundsource;
    public AudioSource soundsource;
    public AudioSource musicsource;
    public AudioSource quessource;
	public AudioSource questipsource;
    public G3_Soundboardani SBcon;
    public AudioClip g3bgmusic;
    public AudioClip[] AllClip;//已经声明好的列表
    public bool canplay;
	
	public AudioClip questip ;
	public AudioClip quessound ;
	
	public GameObject btnred;
	public GameObject btnyellow;
	
	// Use this for initialization
	void Start () 
	{
        // Background music is muted when the shared switch is off; otherwise it is set to half
        // volume.
        if(BackgroundMusicController.IsOff)
		{
			musicsource.volume = 0.0f;
		}
		else
		{
			musicsource.volume = 0.5f;
		}
		
   }

    //播放题目听觉
    public void playques()
    {
		if(canplay)//全局允许开关
		{
	        quessource.clip = quessound;
	        quessource.Play();
	        SBcon.voiceplay();
			questipsource.Stop();
			
		}

    }

    public void playquestip()
    {
		
		if(canplay)//全局允许开关
		{
	        questipsource.clip = questip;
	        questipsource.Play();
			btnred.SetActive(false) ;
			btnyellow.SetActive(true);
			quessource.Stop();
			SBcon.voicestop(); 
			
		}
		
    }

    //判断切换状态
	
	void Update()
	{
	   // Yellow shows while the tip plays and red once it stops. Nothing changes until a tip clip
	   // has been assigned.
	   if(questipsource.clip != null)
	   {
			if(questipsource.isPlaying)
			{
				btnred.SetActive(false) ;
			btnyellow.SetActive(true);
			}
			else
			{
				btnred.SetActive(true) ;
			btnyellow.SetActive(false);
			}
			
       }
       
	   
	   //如果没有按循环键则两个音频完后gw_voice停下来
	   if(quessource.clip != null && quessound != null && quessource.clip.name == quessound.name)
	   {
		   if(quessource.isPlaying == false)
		   {
			    SBcon.voicestop(); 
		   }
	   }
	   
	}
	
  


    //播放interface上的声音
    public void playBOsound(string clipname)
    {
        int i = Findclip(clipname);
        if (i < AllClip.Length + 2)
        {
            BOsoundsource.clip = AllClip[i];
            BOsoundsource.Play();

        }
    }

    //播放猴子身上的声音
    public void playMonkeysound(string clipname, int monnum)
    {
        int i = Findclip(clipname);
        if (i < AllClip.Length + 2)
        {
            Monsoundsource[monnum].clip = AllClip[i];
            Monsoundsource[monnum].Play();
        }
    }

    //播放interface上场上的不属于两者的声音
    public void playUIsound(string clipname)
    {
        int i = Findclip(clipname);
        if (i < AllClip.Length + 2)
        {
            UIsoundsource.clip = AllClip[i];
            UIsoundsource.Play();
        }
    }

    /// <summary>
    /// Returns the first index whose clip name matches. When none matches it returns AllClip.Length
    /// + 2, which fails the callers' bounds test, so nothing plays.
    /// </summary>
    int Findclip(string clipname)
    {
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
