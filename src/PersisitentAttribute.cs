/// <summary>
/// Keeps a set of PersistentFlags bits in one lazily created instance, mirrored to PlayerData as an
/// int. Init must run to load the stored bits, which default to 0. SetPersistentAttr ORs in a flag
/// and saves only when none of its bits were already set, and HasPersistentAttr is true when any
/// bit overlaps. Purge drops the instance, so the next Instance starts empty until Init runs.
/// </summary>
public class PersisitentAttribute : ISubModule, IPurge, IUpdate
{
    const string Key_PersistentFlags = "PersistentFlags";


    PersistentFlags persistentFlags;

    static PersisitentAttribute s_instance;

    public static PersisitentAttribute Instance
    {
        get
        {
            if (s_instance == null)
                s_instance = new PersisitentAttribute();

            return s_instance;
        }
    }

    void SavePersistentFlags()
    {
        PlayerData.SetInt(Key_PersistentFlags, (int)persistentFlags);
    }

    public void SetPersistentAttr(PersistentFlags flag)
    {
        if ((persistentFlags & flag) == 0)
        {
            persistentFlags = persistentFlags | flag;
            SavePersistentFlags();
        }
    }

    public bool HasPersistentAttr(PersistentFlags flag)
    {
        return (persistentFlags & flag) != 0;
    }


    public void Init()
    {
        persistentFlags = (PersistentFlags)PlayerData.GetInt(Key_PersistentFlags, 0);
    }

    public void Start()
    {
    }

    public void Update()
    {
    }

    public void Purge()
    {
        s_instance = null;
    }

    public void PrePurge()
    {
    }
}
