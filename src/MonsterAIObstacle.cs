using UnityEngine;

/// <summary>
/// A row of small monsters across the three lanes of a road clip. As its clip is laid, the row is
/// drawn from the group's arrangements (ConfigMonsterAIObstacle): each lane's number names its
/// monster (SceneGen/Monsters/Monster_number), 0 leaves the lane free.
/// </summary>
public class MonsterAIObstacle : MonoBehaviour
{
	public int GroupID = 1;

	const string MonsterFolder = "SceneGen/Monsters/Monster_";

	void Awake()
	{
		int[] row = Global.Instance.configList.configMonsterAIObstacle.FetchObstacleGroup(GroupID);
		for (int lane = 0; row != null && lane < row.Length && lane < SceneGen.listLane.Length; lane++)
		{
			GameObject prefab = row[lane] > 0 ? Resources.Load<GameObject>(MonsterFolder + row[lane]) : null;
			if (prefab)
			{
				GameObject monster = Instantiate(prefab, transform.position + SceneGen.listLane[lane], Quaternion.identity) as GameObject;
				monster.transform.parent = transform;
				monster.SetActive(true);
			}
		}
	}
}
