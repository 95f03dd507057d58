/*
 * Cycles the scene through time-of-day stages. CheckGameTimeTrans raises a transition flag each
 * time the distance passes the next multiple of 300. ConvertToNextTime advances a wrapping index
 * into maps and applies the matching environment, and the same index picks the transition road id.
 * Instance is cleared in Awake and OnDisable and set in OnEnable.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameTime : MonoBehaviour {

	[System.Serializable]
	public class GameTimeLightmap{
		public GameTimeType type;
		public List<Texture2D> datas;
	}

	public static GameTime Instance;

	public List<GameTimeLightmap> maps;

	private int curIndex = 0;

	public int nexTime = 1;		// 一个开始是300米，这之后每300米转场一次

	public enum GameTimeType{
		Day,
		Dusk,
		Night
	}

	public void ConvertToNextTime(){
		curIndex ++;
		if( curIndex >= maps.Count ){
			curIndex = 0;
		} 

		List<Texture2D> datas = maps[curIndex].datas;
		LightmapData[] lightmap = new LightmapData[datas.Count];

		for( int i = 0 ; i < lightmap.Length ; i++ ){
			LightmapData data = new LightmapData();
			data.lightmapFar = datas[i];
			lightmap[i] = data;
		}

        // Environment ids are the stage index plus two, so stage 0 maps to environment 2.
        EnvironmentSetting.Instance.SetEnvironment(curIndex + 2);
	}

    public void ResetTime()
    {
        curIndex = 0;
        List<Texture2D> datas = maps[0].datas;
        LightmapData[] lightmap = new LightmapData[datas.Count];

        for (int i = 0; i < lightmap.Length; i++)
        {
            LightmapData data = new LightmapData();
            data.lightmapFar = datas[i];
            lightmap[i] = data;
        }

        EnvironmentSetting.Instance.SetEnvironment(curIndex + 2);        
    }


	public int GetTransRoadIndex(){
		// Index 0, and any index outside 0 to 2, gives 100000.
		if( curIndex == 0 ){
			return 100000;
		}else if( curIndex == 1 ){
			return 100001;
		}else if( curIndex == 2 ){
			return 100002;
		}

		return 100000;
	}

	public void CheckGameTimeTrans( float newDis ){
		// With nexTime at 1, a distance of 300 triggers and nexTime becomes 2, so the next trigger
		// waits for 600. One call advances at most one step, even after a large jump in distance.
		if( newDis >= 300 * nexTime){
			nexTime ++;
			SceneGen.Instance.GameTimeTrans = true;
		}
	}

	void OnEnable(){
		Debug.Log("gameTime onenable");
		Instance = this;
	}

	void Awake(){
		Instance = null;
	}

	void OnDisable(){
		Instance = null;
	}
}
