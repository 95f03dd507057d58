/*
 * Hides itself on enable unless Global.Instance.fightAgainst is set.
 */
using UnityEngine;

public class PropAttack : Prop {

	void OnEnable()
    {
        if (!Global.Instance.fightAgainst)
            gameObject.SetActive(false);
    }
}
