/*
 * Makes sure this object has a road child. In Start, if no direct child's name contains "Road", it
 * creates RoadPrefab under this transform at the local origin with unit scale.
 */
using UnityEngine;

public class ExtRoadPrefab : MonoBehaviour
{
    [SerializeField]
    GameObject RoadPrefab;

    void Start()
    {
        if (RoadPrefab != null)
        {
            // Only direct children are scanned, so a road nested deeper is not found and a new
            // copy is created.
            if (!FindRoad())
            {
                GameObject goRoad = Instantiate(RoadPrefab) as GameObject;
                // The parent is set first so the local position and scale that follow are relative
                // to this object.
                goRoad.transform.parent = this.transform;
                goRoad.transform.localPosition = Vector3.zero;
                goRoad.transform.localScale = Vector3.one;
            }
        }
    }

    void Update()
    {
    
    }

    bool FindRoad()
    {
        bool b_Find = false;
        for (int i = 0; i < transform.childCount; i++)
        {
            if (transform.GetChild(i).name.Contains("Road"))
            {
                b_Find = true;
                break;
            }
        }

        return b_Find;
    }
}
