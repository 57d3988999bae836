// Stand-in for NGUI's controls (UIButton, UIToggle, UIInput, UIProgressBar, UISlider): plain values.
using UnityEngine;

public class UIButton : MonoBehaviour { }

public class UIToggle : MonoBehaviour
{
    bool mValue;

    public bool value { get => mValue; set => Set(value); }
    // Toggles under one parent form one group (as the game's views set them up): turning one on
    // turns its siblings off.
    public void Set(bool state, bool notify = true)
    {
        mValue = state;
        if (!state || transform.parent == null) return;
        foreach (Transform sibling in transform.parent)
        {
            UIToggle other = sibling.GetComponent<UIToggle>();
            if (other != null && other != this) other.mValue = false;
        }
    }

    void OnClick() { Set(true); }
}

public class UIInput : MonoBehaviour
{
    public string value { get; set; } = "";
}

public class UIProgressBar : MonoBehaviour
{
    float mValue;
    public float value { get => mValue; set => mValue = Mathf.Clamp01(value); }
}

public class UISlider : UIProgressBar { }
