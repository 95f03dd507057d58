/// <summary>
/// The moments of the game that listeners (gift packs, the stage start) wait for. packs.xml names
/// them by member name.
/// </summary>
public enum GameNode
{
    NewUser,
    EnterGame,
    EnterShop,
    StartFighting,
    EndFighting,
    EndNewTrain,
    BackToMain,
    ExitGame
}
