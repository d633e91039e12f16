/*
 * Shows queued achievement notices through a single live instance. Awake stores it in a static
 * field and OnDestroy clears it. The static Show pushes an icon ID and text pair onto the queue,
 * switches the object and its renderer on, and sets its local y to 0.12.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class AchievementShow : MonoBehaviour
{
    public GameObject icon;
    public TextMesh text;
    [NonSerialized]
    private static AchievementShow _this;
    /// <summary>
    /// Entries come in pairs: each Show pushes an int icon ID and then its text, with spaces turned
    /// into underscores.
    /// </summary>
    private UnityScript.Lang.Array _queue;
    private float _time;

    static AchievementShow()
    {
    }

    public AchievementShow()
    {
        this._queue = new UnityScript.Lang.Array();
    }

    public virtual void Awake()
    {
        AchievementShow._this = this;
    }

    public virtual void OnDestroy()
    {
        AchievementShow._this = null;
    }

    public virtual void Show(string text)
    {
        AchievementShow.Show(0, text);
    }

    public static void Show(int iconID, string text)
    {
        // A call made before Awake or after OnDestroy finds _this null and is dropped without
        // effect.
        if (AchievementShow._this)
        {
            AchievementShow._this._queue.Push(iconID);
            AchievementShow._this._queue.Push(text.Replace(" ", "_"));
            AchievementShow._this.gameObject.SetActiveRecursively(true);
            AchievementShow._this.renderer.enabled = true;
            Vector3 localPosition = AchievementShow._this.transform.localPosition;
            localPosition.y = 0.12f;
            AchievementShow._this.transform.localPosition = localPosition;
        }
    }
}
