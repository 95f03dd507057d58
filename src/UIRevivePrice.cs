/*
 * Each frame copies the revive price from ReviveSystem into the assigned UIPrice; Awake logs an
 * error and destroys the object when none is assigned.
 */
using UnityEngine;
using System;

public class UIRevivePrice : MonoBehaviour {

	[SerializeField]
	private UIPrice price;


    private void Awake() {
        try
        {
            if (this.price == null)
            {
                throw new Exception("UIPrice 未赋值");
            }
        }
        catch (Exception ex)
        {
            Debugger.LogError(ex.Message);
            GameObject.Destroy(this.gameObject);
        }
        
    }

    void Update()
    {
        var tempPrice = ReviveSystem.Instance.GetPrice();
        this.price.setPrice(tempPrice);

    }
    

}
