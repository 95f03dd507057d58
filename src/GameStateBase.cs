/*
 * Base class for game states, holding a state id and an empty battle-end hook.
 */
using UnityEngine;

public enum GameStateType
{
	Null,
	MainMenu,

	StagePlay
}

public class GameStateBase
{
	protected int m_GameStateID;
	static float s_fLoadLightMapTime;


	protected void SetBattleEnd(bool isSucceed = false)
	{
	}
}
