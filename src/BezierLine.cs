/*
 * Samples a cubic Bezier curve from four control transforms into a point list, then moves Ball
 * along those points one per tick and deactivates its own GameObject at the end. OnEnable rebuilds
 * the points and resets the step index, Update advances it, and OnDrawGizmos redraws the same
 * curve in yellow.
 */
using UnityEngine;
using System.Collections.Generic;

public class BezierLine : MonoBehaviour {

	//显示用时
	public float Timer;
	//创建一次物体的时间
	private float Time1 = 0.005f;

	//创建三个位置
	public List<Transform> Game_Trans;
	//创建物体的位置
	private List<Vector3> Points = new List<Vector3>(); 
	//创建中间促使的物体速度
	public float MoveSpeed = 2;
	public GameObject Ball;
	private int i;
	private bool isPlayer;
	void Awake () {

	}
	void OnEnable()
	{
		ThirdOrder ();
		isPlayer = true;
		i = 0;
	}

	void Update () {
		if(isPlayer)
		{
			Timer += Time.deltaTime;
			
			// Time1 is 0.005 s, which is shorter than a 60 fps frame, so at that rate one point is
			// consumed every frame.
			if(Timer > Time1)
			{
				i ++ ;
				if(i >= Points.Count - 1)
				{
					isPlayer = false;
					gameObject.SetActive(false);
					return;
				}
				Timer = 0f;
				// With t of 1 the Lerp returns Points[i + 1], so with 100 points the ball visits
				// Points[2] to Points[99], and the object turns off when i reaches 99.
				Ball.transform.position = Vector3.Lerp (Points [i], Points [i + 1], 1f);
			}

		}
	}

	/// <summary>
	/// 2阶贝塞尔曲线
	/// </summary>
	public void SecondOrder()
	{
		Points = new List<Vector3>();
		for(int i = 0 ; i < 200 ; i ++)
		{
			Vector3 Temp1 = Vector3.Lerp(Game_Trans [0].position, Game_Trans [1].position, i / 100f);
			Vector3 Temp2 = Vector3.Lerp(Game_Trans [1].position, Game_Trans [2].position, i / 100f);
			Vector3 Temp3 = Vector3.Lerp(Temp1, Temp2, i / 100f);
			Points.Add (Temp3);
		}
	}

	public void ThirdOrder()
	{
		Points = new List<Vector3>();
		// Uses de Casteljau steps with t = i / 100, so t runs from 0 to 0.99 and Points gets 100
		// samples; at i = 50 every Lerp takes a midpoint.
		for(int i = 0 ; i < 100 ; i ++)
		{
			Vector3 Temp1 = Vector3.Lerp(Game_Trans [0].position, Game_Trans [1].position, i / 100f);
			Vector3 Temp2 = Vector3.Lerp(Game_Trans [1].position, Game_Trans [2].position, i / 100f);
			Vector3 Temp3 = Vector3.Lerp(Game_Trans [2].position, Game_Trans [3].position, i / 100f);
			Vector3 Temp4 = Vector3.Lerp(Temp1, Temp2, i / 100f);
			Vector3 Temp5 = Vector3.Lerp(Temp2, Temp3, i / 100f);
			Vector3 Temp6 = Vector3.Lerp(Temp4, Temp5, i / 100f);
			Points.Add (Temp6);
		}
	
	}

	public void OnDrawGizmos()
	{
		ThirdOrder ();
		Gizmos.color = Color.yellow;
		for(int i = 0 ; i < Points.Count - 1 ; i ++)
		{
			Gizmos.DrawLine(Points[i] , Points[i + 1]);
		}
	}

}
