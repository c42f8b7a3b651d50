/*
 * Drives the question strip. setquesblocktexture fills the picture blocks, the question sound or
 * the text from G3_MainGame's question data, and loads the tip sound. The other methods slide the
 * strip and the blocks in and out with iTween. setquesinit runs first, parking each block 1500
 * units left of its slot, so the +1500 moves in quesblockin and quesblockallin land it in place.
 * When the strip finishes entering, barinover hands control back to G3_MainGame. Block entries end
 * in blockinover, which stops the UI falling sound.
 */
using UnityEngine;

public class G3_quescontrol : MonoBehaviour {

	//关于题目的挂件
	//控制题目的进入出去
	//贴出题目
	//关联背景的拍手动画
	//关联旋转动画(听歌）
	//关联播放背景音乐
	
	public Transform[] quespic;
	//readly to use
	public Renderer[] quesren;
	public UILabel questip;
	public GameObject quesbar;
	public GameObject voiceblock;
	public G3_soundcontrol Soundcon;
	public UILabel questxt;
	public G3_loadassetbundle Assetresource;
	
    //贴图接口
	public void setquesblocktexture()
	{
		// Question type P holds image names. Each name is cut at ".jpg" to get the key into the
		// loaded resources, and block i gets the texture for entry i, so quesren needs at least as
		// many renderers as there are entries.
		if(G3_MainGame.qtype == "P")
		{
			questxt.text = string.Empty;
			for(int i = 0; i < G3_MainGame.quesarray.Count;i ++)
            {
				string tempname = G3_MainGame.quesarray[i].ToString();
				int j = tempname.IndexOf(".jpg");
                quesren[i].material.SetTexture(0, Assetresource.mResources[tempname.Substring(0,j)] as Texture2D);
            }
			
			
		}
		// Type S takes only the first entry, cut at ".mp3", as the clip that playques will play.
		if(G3_MainGame.qtype == "S")
		{
			questxt.text = string.Empty;
			string tempname = G3_MainGame.quesarray[0].ToString();
			int j = tempname.IndexOf(".mp3");
			Debug.Log(tempname.Substring(0,j)+"...............................");
			Soundcon.quessound = Assetresource.mResources[tempname.Substring(0,j)] as AudioClip;
			
		}
		else if(G3_MainGame.qtype == "T")
		{
			questxt.text = G3_MainGame.quesarray[0].ToString();
		}
		// This runs for every question type: the tip file name is also cut at ".mp3" to look up
		// its clip.
		string tempquestip = G3_MainGame.questipsound;
		int k = tempquestip.IndexOf(".mp3");
		Soundcon.questip = Assetresource.mResources[tempquestip.Substring(0,k)] as AudioClip;
		
		questip.text = "题目说明:" + G3_MainGame.questip;
		
		
	}
	
	//整个题目区的进场动画
	public void quesbarin()
	{
		iTween.MoveTo(quesbar
                      ,iTween.Hash("y"
                                   ,-295
                                   ,"time"
                                   ,1
                                   ,"easeType"
                                   ,iTween.EaseType.linear
			                        ,"oncomplete"
				                   ,"barinover"
				                    ,"oncompletetarget"
				                   ,gameObject//触发OnComplete要执行的函数的物体为脚本本身
                  					)
					  );
	}

	public void quesbarout()
	{
		iTween.MoveTo(quesbar
                      ,iTween.Hash("y"
                                   ,-600
                                   ,"time"
                                   ,1
                                   ,"easeType"
                                   ,iTween.EaseType.linear
                  					)
					  );
	}


	/// <summary>
	/// iTween calls this when quesbarin's move ends. The mask is closed before the monkeys are
	/// started.
	/// </summary>
	void barinover()
	{
        G3_MainGame.Maingameobject.GetComponent<G3_MainGame>().closemask();
		G3_MainGame.Maingameobject.GetComponent<G3_MainGame>().startmonkeyin();
		
	}




	//--------个别方块动画
	//题目块进入动画
    public void quesblockin(int i){
        iTween.MoveTo(quespic[i].gameObject,
						iTween.Hash(
							"x",quespic[i].position.x + 1500,
							"time",1,
							"easeType",iTween.EaseType.linear
						)
			          );
		iTween.RotateTo(quespic[i].gameObject,
						iTween.Hash(
							"z",-1800,
							"time",1,
							"easeType",iTween.EaseType.linear,
			                "oncomplete","blockinover",
				            "oncompletetarget",gameObject
						)
			          );
		
    }

    public void blockinover()
    {
        Soundcon.UIsoundsource.Stop();//下落并显示正确答案下落声音停止
    }

	//---------整组动画
	//进入操作台图片
    public void quesblockallin()
    {
		//首先播下落声音
		int num = G3_MainGame.quesarray.Count;
        Soundcon.playUIsound("SFX_Qin");

		//播放下落墙的下落动画
        iTween.RotateTo(this.gameObject,
						iTween.Hash(
							"time",1,"oncomplete","blockinover",
                            "oncompletetarget",gameObject//触发OnComplete要执行的函数的物体为脚本本身
						)
			          );
		//例子里的代码只能移动Transform类成员，如果想同时让Transform和其他成员动态改变，就需要使用ITween了
        for (int i = 0; i < num; i++)
        {
            iTween.MoveTo(quespic[i].gameObject,
						  iTween.Hash(
							"x",quespic[i].position.x + 1500,
							"time",1,
							"easeType",iTween.EaseType.linear
						  )
			             );
            iTween.RotateTo(quespic[i].gameObject,
						    iTween.Hash(
							"z",-1800,
							"time",1,
							"easeType",iTween.EaseType.linear
						    )
			             );
		}

        
    }

	//退出操作台图片，并且播放音频
    public void quesblockallout()
    {

		int num = G3_MainGame.quesarray.Count;
		//移出
        for (int i = 0; i < num; i++)
        {
            iTween.MoveTo(quespic[i].gameObject,
						  iTween.Hash(
							"y",-600,
							"time",1,
							"easeType",iTween.EaseType.linear
						  )
			             );

        }
		
		iTween.MoveTo(voiceblock,
						  iTween.Hash(
							"y",-600,
							"time",1,
							"easeType",iTween.EaseType.linear
						  )
			             );
		
    }
	
	//----------初始准备
	
	public void setquesinit()
	{
		//摆到屏幕左边
		int num = G3_MainGame.quesarray.Count;
		for(int i = 0; i < num; i++)
		{
			// Spaces the blocks 126 apart, centred on x = 0 once shifted by +1500. For 3 blocks, x
			// is -1626, -1500 and -1374, which end at -126, 0 and 126.
			quespic[i].position = new Vector3(-(num-1) * (55 + 8)+ 126*i - 1500,-325,quespic[i].position.z);
		}
		// The voice block is parked the same 1500 units left of x = 0, which is where voiceblockin
		// moves it.
		voiceblock.transform.position = new Vector3(-1500,-325,voiceblock.transform.position.z);
		
	}
	
	public void voiceblockin()
	{
		 Soundcon.playUIsound("SFX_Qin");
		 iTween.MoveTo(voiceblock,
						  iTween.Hash(
							"x",0,
							"time",1,
							"easeType",iTween.EaseType.linear
						  )
			             );
		iTween.RotateTo(voiceblock,
						iTween.Hash(
							"z",-1800,
							"time",1,
							"easeType",iTween.EaseType.linear,
			                "oncomplete","blockinover",
				            "oncompletetarget",gameObject
						)
			          );
	}

}
