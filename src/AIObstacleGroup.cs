/*
 * Data holders for obstacle entries, each with a group ID, a probability weight and three obstacle
 * IDs.
 */
using System.Collections.Generic;

[System.Serializable]
public class AIObstacleEntry
{
    public int GroupID;
    public int Prob;
    public int[] ObstacleArray = new int[3];
}

public class AIObstacleGroup
{
   public int iTotalProb = 0;
   public List<AIObstacleEntry> listEntry = new List<AIObstacleEntry>();
}
