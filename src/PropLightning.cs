/*
 * A Prop subclass that only adds a lightning prefab reference.
 */
using UnityEngine;

public class PropLightning : Prop 
{
    public GameObject lightningPrefab;
}
