/*
 * Speed-boost pad. A driver-layer collider entering it puts the driving singleton into accelerate
 * mode and records the driver's x position. It also plays the clip when effects are enabled, and
 * Update stops that clip once the boss flag asks for it.
 */
using UnityEngine;

public class Accelerator : MonoBehaviour
{

	[SerializeField()]
	private AudioSource audios;

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(BossBehaviour.Instance != null && BossBehaviour.Instance.IsStopAccelerateClip )
		{
			if( audios != null )
				audios.Stop();
		}
	}

	void OnTriggerEnter(Collider col)
	{
		if( col.gameObject.layer == Layer.DRIVER)
		{
			SimDriving.Instance.SwitchForwardMode( SimDriving.ForwardMode.Accelerate );
			SimDriving.Instance.OnShowAccelerateEff();

			SimDriving.Instance.pos_x = SimDriving.Position.x;
			SimDriving.Instance.IsAccelerate = true ;
			
			if( BossBehaviour.Instance != null )
				BossBehaviour.Instance.IsStopAccelerateClip = false;

			if( audios != null ){
				if( GameSetting.Instance.isEffOn )
					audios.Play();
			}
		}
	}
}
