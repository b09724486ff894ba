// Stand-in for NGUI's widgets, not NGUI itself: each widget is a behaviour holding its one value,
// and nothing is drawn.
using UnityEngine;

public class UILabel : MonoBehaviour { public string text; }

public class UISprite : MonoBehaviour { }

public class UISlider : MonoBehaviour { public float value; }

public class TweenColor : MonoBehaviour { }
