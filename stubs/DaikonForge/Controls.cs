// Stand-in for the Daikon Forge GUI library's controls (dfControl, dfLabel, dfButton, dfPanel,
// dfSprite, dfGUIManager, dfMouseEventArgs): no drawing; a click raises Click on an enabled,
// interactive control of an active object.
using UnityEngine;

public delegate void MouseEventHandler (dfControl control, dfMouseEventArgs mouseEvent);

public class dfMouseEventArgs
{
}

public class dfControl : MonoBehaviour
{
	public Vector3 Position { get; set; }

	public bool IsInteractive { get; set; } = true;

	public float Opacity { get; set; } = 1;

	public event MouseEventHandler Click;

	public void Enable () { enabled = true; }

	public void OnClick (dfMouseEventArgs mouseEvent)
	{
		if (enabled && IsInteractive && gameObject.activeInHierarchy && Click != null)
			Click (this, mouseEvent);
	}
}

public class dfLabel : dfControl
{
	public string Text { get; set; }
}

public class dfButton : dfControl
{
	public string Text { get; set; }
}

public class dfPanel : dfControl
{
	public float Height { get; set; }
}

public class dfSprite : dfControl
{
}

public class dfGUIManager : MonoBehaviour
{
}
