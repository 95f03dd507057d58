// Stand-in for NGUI: type skeleton
using UnityEngine;
public partial class UILabel : UIWidget { public enum Effect{None} }
public partial class UISprite : UIWidget { }
public partial class UITexture : UIWidget { }
public partial class UIWidget : UIRect { }
public partial class UIRect : MonoBehaviour { }
public partial class UIPanel : UIRect { }
public partial class UIButton : UIButtonColor { }
public partial class UIButtonColor : MonoBehaviour { }
public partial class UIScrollView : MonoBehaviour { }
public partial class UIEventListener : MonoBehaviour { }
public partial class RealTime : MonoBehaviour { }
public partial class UITweener : MonoBehaviour { }
public partial class TweenPosition : UITweener { }
public partial class TweenScale : UITweener { }
public partial class TweenRotation : UITweener { }
public partial class TweenAlpha : UITweener { }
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
