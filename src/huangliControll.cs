/*
 * Drives one object through a loop of animation states. From Idle it takes off, flies to Pos2 and
 * lands, then waits one Idle02 clip. It then takes off again, flies to Pos3 and back to startPos,
 * lands and returns to Idle. The first flag picks which leg is flown, scend marks that Pos3 was
 * reached, and isLand re-arms the Pos2 landing once the object is more than 10 units away from
 * Pos2.
 */
using UnityEngine;

public class huangliControll : MonoBehaviour {

	
	public GameObject huangli;

	public Transform startPos;

	public Transform Pos2;

	public Transform Pos3;

	public HuangliState curState;
	
	public Animation anim;
	
	private bool scend;
	
	private float Timer;
	public enum HuangliState
	{
		Idle,Idle02,Fly,TakeOff,Land
	}

	private bool first=true;

	private bool isLand=true;
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		switch(curState)
		{
		case HuangliState.Idle:
			first=true;

			if(anim.IsPlaying("Idle")==false)
			{
				ChangeState(HuangliState.TakeOff);
			}
			break;
		case HuangliState.Idle02:

			Timer+=Time.deltaTime;
			// The wait lasts exactly one Idle02 clip length; after it, first is cleared so the
			// next flight heads for Pos3.
			if(Timer>=anim["Idle02"].length){
				
				ChangeState(HuangliState.TakeOff);
				first=false;
				Timer=0;
			}
			break;
		case HuangliState.Fly:

			if(first)
			{
				// The step Time.deltaTime*20*0.5 moves the object 10 units per second, for example
				// 0.5 units in a 0.05 s frame.
				huangli.transform.position = Vector3.MoveTowards(huangli.transform.position,Pos2.transform.position,Time.deltaTime*20.0f*.5f);
				huangli.transform.LookAt(Pos2.transform.position);
			}
			else if(!scend)
			{
				huangli.transform.position = Vector3.MoveTowards(huangli.transform.position,Pos3.transform.position,Time.deltaTime*20.0f*.5f);
				huangli.transform.LookAt(Pos3.transform.position);
			}

			// isLand starts true, so this landing fires only after the object has been farther
			// than 10 units from Pos2.
			if(Vector3.Distance(huangli.transform.position,Pos2.transform.position)<=1.0f&&isLand==false)
			{
				ChangeState(HuangliState.Land);
				isLand=true;
			}

			if(Vector3.Distance(huangli.transform.position,Pos3.transform.position)<=1.0f)
			{
				scend=true;
			}
			if(scend)
			{
				huangli.transform.position = Vector3.MoveTowards(huangli.transform.position,startPos.transform.position,Time.deltaTime*20.0f*.5f);
				huangli.transform.LookAt(startPos.transform.position);
			}

			// The return to startPos ends in a landing when the object is within 0.5 units of it;
			// clearing scend lets a later flight head for Pos3 again.
			if(Vector3.Distance(huangli.transform.position,startPos.transform.position)<0.5f&&scend)
			{
				ChangeState(HuangliState.Land);
				scend=false;
			}


			if(Vector3.Distance(huangli.transform.position,Pos2.transform.position)>10)
			{
				isLand=false;
			}
			break;
		case HuangliState.TakeOff:
			if(anim.IsPlaying("TakeOff")==false)
			{
				ChangeState(HuangliState.Fly);
			}
			break;
		case HuangliState.Land:
			if(first)
			{
				if(anim.IsPlaying("Land")==false)
				{
					ChangeState(HuangliState.Idle02);
				}
			}
			else
			{
				if(anim.IsPlaying("Land")==false)
				{
					ChangeState(HuangliState.Idle);
				}
			}
			break;
		}
	}
	

	void ChangeState( HuangliState state )
	{
		// Returning when the state is unchanged keeps the crossfade from restarting on every
		// frame.
		if( curState == state ) return;
		curState = state;
		switch( state )
		{
		case HuangliState.Idle:
			anim.CrossFade("Idle");
			break;
		case HuangliState.Idle02:
			anim.CrossFade("Idle02");
			break;
		case HuangliState.Fly:
			anim.CrossFade("Fly");
			break;
		case HuangliState.TakeOff:
			anim.CrossFade("TakeOff");
			break;
		case HuangliState.Land:
			anim.CrossFade("Land");
			break;
		}
	}

	void OnEnable()
	{
		// If curState is already Idle, ChangeState returns early and no crossfade is issued.
		ChangeState(HuangliState.Idle);
		first=true;
	}
}
