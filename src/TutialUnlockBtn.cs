/*
 * A MonoBehaviour holding an inspector-set stageIndex, which its empty Start never reads.
 */
using UnityEngine;
using Table;

public class TutialUnlockBtn : MonoBehaviour
{
    [SerializeField]
    private int stageIndex;

	void Start () {
		
	}
}
