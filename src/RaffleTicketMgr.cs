/*
 * Tracks the player's raffle ticket count in a singleton that is created on first access. It loads
 * the count from player data when built and saves it on each change.
 */
using System;
using UnityEngine;
using System.Timers;


public class RaffleTicketMgr : Events.Dispatcher {

	private static readonly String keyName = "RaffleTicketCollected";

	public void Init()
	{
		_Ticket = PlayerData.GetInt (keyName, 0);
	}

	public int Ticket {
		get
		{
			return _Ticket;	
		}
		// Every assignment stores the new count right away under the fixed key.
		protected set
		{
			Debugger.Log("Ticket:" + _Ticket);
			_Ticket = value;
			PlayerData.SetInt(keyName, _Ticket);
		}	
	}

	private int _Ticket = 0;

	private RaffleTicketMgr()
	{
		Init();
	}

	private static RaffleTicketMgr _TicketMgr;

	public static RaffleTicketMgr Instance {

		get {
			if( _TicketMgr == null){
				_TicketMgr = new RaffleTicketMgr();
			}
			return _TicketMgr;
		}
	}

	public void AddTicket(int addTicket){
		Ticket += addTicket;
	}

	/// <summary>
	/// When the count is too low, this returns false and changes nothing.
	/// </summary>
	public bool SpendTicket(int spendTicket){
		if (Ticket < spendTicket)
			return false;
		AddTicket (-spendTicket);
		return true;
	}
}
