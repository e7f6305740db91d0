// Stand-in for NGUI, the UI kit the scripts draw with: sprites, labels, panels and buttons that
// keep the state the scripts set. Nothing is drawn; the host reads that state.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UISpriteData
{
    public int width;
}

public class UISprite : MonoBehaviour
{
    public string spriteName = "";
    public float fillAmount = 1;
    public int width;
    public float alpha = 1;

    /// <summary>Blank art: every sprite of the atlas is 20 pixels wide.</summary>
    public UISpriteData GetAtlasSprite() { return new UISpriteData { width = 20 }; }
}

public class UILabel : MonoBehaviour
{
    public string text = "";
}

public class UIPanel : MonoBehaviour
{
    public float alpha = 1;
}

/// <summary>A handler a button calls: a method of a script, by name.</summary>
[Serializable]
public class EventDelegate
{
    public MonoBehaviour target;
    public string methodName;

    public EventDelegate() { }
    public EventDelegate(MonoBehaviour target, string methodName) { this.target = target; this.methodName = methodName; }

    public void Execute() { Engine.Call(target, methodName, null); }
}

public class UIButton : MonoBehaviour
{
    public List<EventDelegate> onClick = new List<EventDelegate>();

    /// <summary>The click message: runs the handlers only while the button is enabled.</summary>
    public void OnClick()
    {
        if (!enabled || !gameObject.activeInHierarchy) return;
        foreach (EventDelegate d in onClick.ToArray()) d.Execute();
    }
}

public static class NGUITools
{
    public static float soundVolume = 1;
}
