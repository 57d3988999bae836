// Stand-in for NGUI's UICamera: the event camera list and the entry point that delivers input events.
using System.Collections.Generic;
using UnityEngine;

public class UICamera : MonoBehaviour
{
    public static List<UICamera> list = new List<UICamera>();
    public bool allowMultiTouch = true;

    // Delivers an NGUI event (OnClick, OnDrag, ...) to the object's components, as NGUI does.
    public static void Notify(GameObject go, string funcName, object obj)
    {
        if (go != null && go.activeInHierarchy) go.SendMessage(funcName, obj);
    }

    void OnEnable() { if (!list.Contains(this)) list.Add(this); }
    void OnDisable() { list.Remove(this); }
    void OnDestroy() { list.Remove(this); }
}
