/*
 * MonoBehaviour declaring two delegate shapes that take an index and a server DateTime.
 */
using System;
using UnityEngine;

public class ServerTime : MonoBehaviour
{
	public delegate void ServerMillisecondDelegate(int iIndex, System.DateTime serverTime);

    public delegate void ServerSecondDelegate(int iIndex, System.DateTime serverTime);

}
