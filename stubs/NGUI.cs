// Stand-in for the NGUI user-interface add-on: widgets that hold what the game shows (label text and
// alpha, sprite names, textures, slider values) and button states. Nothing is drawn.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = new Color(1, 1, 1, 1);
	public float alpha { get { return color.a; } set { color.a = value; } }
}

public class UILabel : UIWidget
{
	public string text = "";
}

public class UISprite : UIWidget
{
	public string spriteName = "";
}

public class UITexture : UIWidget
{
	public Texture2D mainTexture;
}

public class UISlider : MonoBehaviour
{
	public float value;
}

public class UIButtonColor : MonoBehaviour
{
	public enum State { Normal, Hover, Pressed, Disabled }

	public State state { get; protected set; }

	public virtual void SetState(State state, bool instant) { this.state = state; }
}

public class UIButton : UIButtonColor
{
	public string normalSprite = "";
	public string hoverSprite = "";
}
