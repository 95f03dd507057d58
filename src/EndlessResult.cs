using UnityEngine;

public class EndlessResult : MonoBehaviour
{
   static EndlessResult _instance;
    /// <summary>
    /// The instance set in Awake; before that, or once it is gone, the window is looked up in the
    /// scene (null when there is none).
    /// </summary>
    public static EndlessResult Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<EndlessResult>();
            }
            return _instance;
        }
    }
	void Awake () 
	{
		_instance = this;
	}
	// Use this for initialization
	void Start () 
	{
        // Fills the card once from the user data; SetRank may later overwrite the rank.
        name.text = UserInfo.AvatarName;
        rank.text = RankChangeSystem.Instance.LastRank.ToString();
        
        head.spriteName = UserInfo.AvatarHead;
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

    /// <summary>
    /// Sets the displayed rank regardless of the value read in Start.
    /// </summary>
    public void SetRank(int v_rank)
    {
        rank.text = v_rank.ToString();
    }

    [SerializeField]
	private UILabel name;
	[SerializeField]
	private UILabel rank;
	[SerializeField]
	private UISprite head;
        
}
