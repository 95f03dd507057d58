using UnityEngine;

namespace NSArena
{
	/// <summary>
	/// The claim button of the arena ladder: Enabled shows the claim button, Waiting the "claimed"
	/// one, Disabled neither.
	/// </summary>
	[System.Serializable]
	public class UIAwardButton
	{
		public enum State
		{
			Disabled,
			Enabled,
			Waiting,
		}

		[SerializeField]
		GameObject btnGet;

		[SerializeField]
		GameObject btnHasGot;

		public void SetState(State state)
		{
			btnGet.SetActive(state == State.Enabled);
			btnHasGot.SetActive(state == State.Waiting);
		}
	}
}
