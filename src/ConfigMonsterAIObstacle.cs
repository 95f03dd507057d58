/*
 * Turns table rows into obstacle entries, groups them by ID with summed weights, and draws one
 * entry's three obstacle IDs with a chance proportional to its weight. FetchObstacleGroup needs
 * initDict to have built __dict from the list that reset fills.
 */
using Assets.Scripts.gamelogic.script;
using UnityEngine;
using System;
using System.Collections.Generic;

public class ConfigMonsterAIObstacle : AbstractConfig
{
		Dictionary<int, AIObstacleGroup> __dict;
		public List<AIObstacleEntry> list;
		public int[] FetchObstacleGroup (int GroupID)
		{
				if (__dict.ContainsKey (GroupID)) {
						AIObstacleGroup group = __dict [GroupID];
						// prob lies in 1..iTotalProb because the upper bound is exclusive; with
						// weights 30 and 70, a draw of 45 skips the first entry and returns the
						// second.
						int prob = UnityEngine.Random.Range (1, group.iTotalProb + 1);
						int probAccu = 0;
						foreach(AIObstacleEntry entry in group.listEntry)
						{
							probAccu += entry.Prob;
							if (probAccu >= prob)
							{
								return entry.ObstacleArray;
							}
						}
				} else {
						Debugger.LogError ("Invalid MonsterAIObstacle ID: #" + GroupID);
				}
				// Also reached when every weight in the group is zero.
				return null;
		}
		public override void reset (List< List<string>> data)
		{
				list = new List<AIObstacleEntry> ();
				foreach (List<string> item in data) {
						AIObstacleEntry entry=new AIObstacleEntry();
						entry.GroupID=int.Parse(item[0]);
						entry.Prob=int.Parse(item[1]);
						entry.ObstacleArray[0]=int.Parse(item[2]);
						entry.ObstacleArray[1]=int.Parse(item[3]);
						entry.ObstacleArray[2]=int.Parse(item[4]);
						list.Add(entry);
				}
		}
		protected override void generalList ()
		{
		}
		protected override void initDict ()
		{
			__dict = new Dictionary<int, AIObstacleGroup> ();
				foreach(AIObstacleEntry entry in list)
				{
						if(!__dict.ContainsKey(entry.GroupID))
						{
								__dict[entry.GroupID]=new AIObstacleGroup();
						}
						__dict[entry.GroupID].iTotalProb+=entry.Prob;
						__dict[entry.GroupID].listEntry.Add(entry);
				}
		}
}
