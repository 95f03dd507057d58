using System;
using UnityEngine;

/// <summary>
/// One kind of train car: its prefab and its weight when a train's body cars are drawn.
/// </summary>
[Serializable]
public class TrainPart
{
	public GameObject prefab;
	public int Odd = 100;
}
