/*
 * Keeps the player's integral total in a singleton that is created on first access. It loads the
 * total from player data when built and writes it back on every change. Spending succeeds only
 * when the total covers the cost.
 */
using System;
using UnityEngine;
using System.Timers;

public class IntegralMgr : Events.Dispatcher {

	private static readonly String keyName = "IntegralCollected";

	public void Init()
	{
		_integral = PlayerData.GetInt (keyName, 0);
	}

	public int integral {
		get
		{
			return _integral;	
		}
		protected set
		{
			Debugger.Log("integral:" + _integral + "value:" + value);
			_integral = value;
			PlayerData.SetInt(keyName, _integral);
		}	
	}

	private int _integral = 0;

	private IntegralMgr()
	{
		Init();
	}

	private static IntegralMgr _IntegralMgr;

	public static IntegralMgr Instance {

		get {
			if( _IntegralMgr == null){
				_IntegralMgr = new IntegralMgr();
			}
			return _IntegralMgr;
		}
	}

	public void AddIntegral(int addIntegral){
		integral += addIntegral;
		Debugger.Log("AddIntegral: " + integral);
	}

	/// <summary>
	/// For example, with 30 held, spending 50 returns false and leaves 30.
	/// </summary>
	public bool SpendIntegral(int spendIntegral){
		if (integral < spendIntegral)
			return false;
		AddIntegral (-spendIntegral);
		return true;
	}
}
