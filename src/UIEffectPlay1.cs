/*
 * Plays a particle effect prefab under this widget, triggered by whichever lifecycle event or
 * click is chosen in type. PlayEffect creates the instance on first use, copies the widget's depth
 * to its particle systems, and restarts it by toggling it off and on. Update then destroys the
 * instance delay seconds after the last play. StopEffect only hides it, and OnDisable destroys it
 * when destroyOnDisable is set.
 */
using UnityEngine;

[RequireComponent(typeof(UIWidget))]
public class UIEffectPlay1 : MonoBehaviour {

    [SerializeField]
    private GameObject effPrefab;
    [SerializeField]
    private bool destroyOnDisable;
    [SerializeField]
    private Type type;
    public enum Type
    {
        None,
        Awake,
        OnEnable,
        Start,
        Click
    }
    [SerializeField]
    float delay = 1;
    /// <summary>
    /// Countdown to destroying the instance. PlayEffect resets it to delay, so each replay extends
    /// the effect's life.
    /// </summary>
    [SerializeField]
    float curTime = 1;
    void Update()
    {
        curTime -= Time.deltaTime;
        if (curTime <= 0 && eff != null)
        {
            Destroy(eff);
            eff = null;
        }
    }
    private GameObject eff;
    private int depth
    {
        get
        {
            // Falls back to 0 when Awake found no widget.
            return _wdg == null ? 0 : _wdg.depth;
        }
    }

    private UIWidget _wdg;

    private void checkEffect()
    {
        if (eff == null)
        {
            eff = Instantiate(effPrefab) as GameObject;
            eff.SetActive(false);

            Transform tran = eff.transform;
            tran.parent = this.transform;
            tran.localEulerAngles = Vector3.zero;
            tran.localPosition = Vector3.zero;
            tran.localScale = Vector3.one;

            ResetParticleDepthRecurs(tran);
        }
    }

    private void ResetParticleDepthRecurs(Transform root)
    {
        if(root == null)
        {
            return;
        }
        ResetParticleDepth(root.gameObject);

        int childCount = root.childCount;
        for(int i = 0; i < childCount; i++)
        {
            ResetParticleDepthRecurs(root.GetChild(i));
        }
    }

    private void ResetParticleDepth(GameObject root)
    {
        // Each node with a particle system gets a UIParticleSystem, added if absent, and set to
        // the widget's depth.
        if (root.particleSystem != null)
        {
            UIParticleSystem uiParticle = root.GetComponent<UIParticleSystem>();
            if (uiParticle == null)
            {
                uiParticle = root.AddComponent<UIParticleSystem>();
            }
            uiParticle.depth = depth;
        }
    }

    
    public  void PlayEffect()
    {
        curTime = delay;
        checkEffect();
        // Deactivating first makes activation restart the effect even when it is already showing.
        eff.SetActive(false);
        eff.SetActive(true);
    }

    public void StopEffect()
    {
        if(eff != null)
        {
            eff.SetActive(false);
        }
    }

    void Awake()
    {
        _wdg = GetComponent<UIWidget>();
        // Searches children when this object has no widget of its own. If both fail, depth stays
        // 0.
        if(_wdg == null)
        {
            _wdg = GetComponentInChildren<UIWidget>();
        }

        if(_wdg == null)
        {
            Debugger.LogError("get UIWidget fail on gameobject : " + this.gameObject.name);
        }

        TryPlayEffect(Type.Awake);
    }

    void Start()
    {
        TryPlayEffect(Type.Start);
        
    }

    void OnEnable()
    {
        TryPlayEffect(Type.OnEnable);
    }

    void OnClick()
    {
        TryPlayEffect(Type.Click);
    }

    void OnDestroy()
    {
        if(eff != null)
        {
            DestroyImmediate(eff);
        }
    }

    void OnDisable()
    {
        if (destroyOnDisable)
        {
            if (eff)
            {
                Destroy(eff);
                eff = null;
            }
        }
    }

    void TryPlayEffect(Type tryType)
    {
        if (type == tryType)
        {
            PlayEffect();
        }
    }
}
