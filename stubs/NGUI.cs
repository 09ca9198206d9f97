// Replacement for NGUI, which can't be had here: the widgets and messages the game calls (UILabel,
// UISprite, UIButtonMessage, UIButton, UICheckbox, UICamera, NGUITools). A tap on an object sends it
// OnClick, as NGUI's camera would.
using UnityEngine;

public class UIWidget : MonoBehaviour {
    public Color color = Color.white;
}

public class UILabel : UIWidget {
    public string text = "";
}

public class UISprite : UIWidget {
    public string spriteName = "";
    public float fillAmount = 1;
}

/// <summary>
/// On a click, sends functionName to target, while this component is enabled.
/// </summary>
public class UIButtonMessage : MonoBehaviour {
    public GameObject target;
    public string functionName;

    void OnClick() {
        if (enabled && target != null) {
            target.SendMessage(functionName);
        }
    }
}

public class UIButton : MonoBehaviour {
}

/// <summary>
/// A click flips the box and calls onStateChange with the new state.
/// </summary>
public class UICheckbox : MonoBehaviour {
    public delegate void OnStateChange(bool state);

    public bool isChecked;
    public OnStateChange onStateChange;

    void OnClick() {
        isChecked = !isChecked;
        if (onStateChange != null) onStateChange(isChecked);
    }
}

public class UICamera : MonoBehaviour {
    public LayerMask eventReceiverMask;
}

public static class NGUITools {
    /// <summary>
    /// A copy of the prefab under parent, at its origin with a scale of one.
    /// </summary>
    public static GameObject AddChild(GameObject parent, GameObject prefab) {
        GameObject child = Object.Instantiate(prefab);
        child.transform.SetParent(parent.transform);
        child.transform.localPosition = Vector3.zero;
        child.transform.localScale = Vector3.one;
        return child;
    }
}
