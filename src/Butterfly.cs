/*
 * Moves one butterfly back and forth between its own start position and a target transform along a
 * curve around their midpoint. It also gives each listed skinned mesh a random material from mat.
 * Start records both endpoints and hides the target marker. Update advances the curve parameter
 * and, on arrival, swaps the endpoints and turns the butterfly around. The Three type skips the
 * flight.
 */
using UnityEngine;

public class Butterfly : MonoBehaviour 
{
	public enum ButterflyType
	{
		One,
		Three
	}
    [SerializeField, Header("飞行往返点, 单只有效")]
	private Transform targetTrans;
    [SerializeField, Header("飞行的蝴蝶,单只有效")]
	private GameObject butterfly;
    [SerializeField, Header(("蝴蝶类型(1 or 3)"))]
    private ButterflyType type;
	[SerializeField]
    private SkinnedMeshRenderer[] meshRenders;
	[SerializeField]
	private Material[] mat;
	
	private Vector3 startPos;
	private Vector3 targetPos;
	
	private float mFloat;
	private float mF2;
	private float mF1;

	[SerializeField, Header("单次飞行时间缩放比（飞行时间的倒数）, 单只有效")]
	private float timeScale = 1;
	
	
	void Start ()
	{
        if (type == ButterflyType.One)
        {
            startPos = transform.position;
            targetPos = targetTrans.position;

            mF1 = Random.Range(0f, 1f);
            mF2 = Random.Range(0.5f, 0.5f);
            

            targetTrans.GetComponent<MeshRenderer>().enabled = false;
            targetTrans.GetComponent<BoxCollider>().enabled = false;
        }
			foreach(SkinnedMeshRenderer rend in meshRenders)
			{
				rend.material = mat[Random.Range(0, mat.Length)];
			}
	}
	
	void Update () 
	{
		if(type == ButterflyType.Three) return;
		
		mFloat += Time.deltaTime * timeScale;
		Vector3 mid = (startPos+targetPos)*0.5f;
		mid-= new Vector3(0, 0, 0);
		Vector3 pla = startPos - mid;
		Vector3 tar = targetPos - mid;
		
		// Slerp clamps its parameter to 1, so the butterfly rests on the target until the distance
		// check below swaps the ends.
		butterfly.transform.position = Vector3.Slerp(pla, tar, mFloat);
		butterfly.transform.position += mid;
		
		
		if((butterfly.transform.position - targetPos).magnitude<0.05f)
		{
			mFloat = 0;
			Vector3 oldStart = startPos;
			startPos = targetPos;
			targetPos = oldStart;
            butterfly.transform.Rotate(Vector3.up * 180);
		}
	}
	
}
