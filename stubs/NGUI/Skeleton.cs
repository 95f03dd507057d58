// Stand-in for NGUI: type skeleton
using UnityEngine;
public partial class UILabel : UIWidget { public enum Effect{None} public string text; }
public partial class UISprite : UIWidget { public string spriteName; }
public partial class UITexture : UIWidget { }
public partial class UIWidget : UIRect { }
public partial class UIRect : MonoBehaviour { }
public partial class UIPanel : UIRect { }
public partial class UIButton : UIButtonColor { }
public partial class UIButtonColor : MonoBehaviour { }
public partial class UIScrollView : MonoBehaviour { }
public partial class UIEventListener : MonoBehaviour { public delegate void VoidDelegate(GameObject go); public VoidDelegate onClick; public static UIEventListener Get(GameObject go) { return null; } }
public partial class RealTime : MonoBehaviour { public static float deltaTime; }
public partial class UITweener : MonoBehaviour { public enum Style{Once,Loop,PingPong} public Style style; public AnimationCurve animationCurve; protected virtual void OnUpdate(float f, bool fin){} public static T Begin<T>(GameObject go, float d) where T : UITweener { return null; } public void SetOnFinished(EventDelegate.Callback c){} public void ResetToBeginning(){} public void PlayForward(){} }
public partial class TweenPosition : UITweener { }
public partial class TweenScale : UITweener { }
public partial class TweenRotation : UITweener { }
public partial class TweenAlpha : UITweener { public static TweenAlpha Begin(GameObject go, float d, float a) { return null; } }
public partial class UICamera : MonoBehaviour { }
public partial class EventDelegate { public delegate void Callback(); }
public partial class UIInput : MonoBehaviour { }
public partial class UIProgressBar : MonoBehaviour { }
public partial class UISlider : UIProgressBar { }
public partial class UIToggle : MonoBehaviour { }
public partial class SpringPanel : MonoBehaviour { }
public partial class UIPopupList : MonoBehaviour { }
public partial class UIDrawCall : MonoBehaviour { }
public partial class Localization { }
public partial class ByteReader { }
