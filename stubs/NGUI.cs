// Stand-in for the NGUI asset package: the widgets the game reads and writes (UILabel, UISprite,
// UIButton, UIProgressBar, UIPopupList), EventDelegate lists, Localization and TweenAlpha. Nothing is
// drawn: a widget only holds its values.
using System.Collections.Generic;
using UnityEngine;

public class UILabel : MonoBehaviour
{
    public string text = "";
}

public class UISprite : MonoBehaviour
{
    public string spriteName = "";
    [SerializeField] float mFillAmount = 1f;

    /// <summary>How much of the sprite shows, 0 to 1.</summary>
    public float fillAmount { get => mFillAmount; set => mFillAmount = Mathf.Clamp01(value); }
}

public class UIButton : MonoBehaviour
{
    public bool isEnabled = true;
}

public class UIProgressBar : MonoBehaviour
{
    [SerializeField] float mValue = 1f;

    public float value { get => mValue; set => mValue = Mathf.Clamp01(value); }
}

public class UIPopupList : MonoBehaviour
{
    /// <summary>The list whose onChange is running.</summary>
    public static UIPopupList current;

    public List<string> items = new List<string>();
    public List<EventDelegate> onChange = new List<EventDelegate>();
    [SerializeField] string mSelected;

    /// <summary>The chosen item; choosing a different one runs onChange with current set to this list.</summary>
    public string value
    {
        get => mSelected;
        set
        {
            if (mSelected == value) return;
            mSelected = value;
            UIPopupList previous = current;
            current = this;
            try { EventDelegate.Execute(onChange); }
            finally { current = previous; }
        }
    }

    public void Clear() => items.Clear();
}

public class EventDelegate
{
    public delegate void Callback();

    readonly Callback callback;

    public EventDelegate(Callback call) { callback = call; }

    public static EventDelegate Add(List<EventDelegate> list, Callback callback)
    {
        var d = new EventDelegate(callback);
        list.Add(d);
        return d;
    }

    /// <summary>Calls each delegate of the list in order.</summary>
    public static void Execute(List<EventDelegate> list)
    {
        if (list == null) return;
        foreach (EventDelegate d in list.ToArray()) d.callback?.Invoke();
    }
}

/// <summary>The known languages. The chosen language is kept in PlayerPrefs "Language".</summary>
public static class Localization
{
    static readonly List<string> languages = new List<string>();

    /// <summary>The languages added through Set, in the order they were added.</summary>
    public static string[] knownLanguages => languages.ToArray();

    /// <summary>Adds a language, once.</summary>
    public static void Set(string language)
    {
        if (!languages.Contains(language)) languages.Add(language);
    }

    /// <summary>The remembered language if it is known, else the first known one (null when none is).</summary>
    public static string language
    {
        get
        {
            string saved = PlayerPrefs.GetString("Language", null);
            if (saved != null && languages.Contains(saved)) return saved;
            return languages.Count > 0 ? languages[0] : null;
        }
        set
        {
            if (value == null || !languages.Contains(value))
            {
                Debug.LogWarning("Localization: unknown language " + value);
                return;
            }
            PlayerPrefs.SetString("Language", value);
        }
    }
}

/// <summary>Fades a widget's alpha (value) over unscaled time.</summary>
public class TweenAlpha : MonoBehaviour
{
    public float value = 1f;

    float from, to, duration, elapsed;
    bool running;

    /// <summary>Gets or adds the TweenAlpha on go and moves its value from where it is to alpha over duration seconds.</summary>
    public static TweenAlpha Begin(GameObject go, float duration, float alpha)
    {
        TweenAlpha tw = go.GetComponent<TweenAlpha>();
        if (tw == null) tw = go.AddComponent<TweenAlpha>();
        tw.from = tw.value;
        tw.to = alpha;
        tw.duration = duration;
        tw.elapsed = 0f;
        tw.running = duration > 0f;
        if (!tw.running) tw.value = alpha;
        tw.enabled = true;
        return tw;
    }

    void Update()
    {
        if (!running) return;
        elapsed += Time.unscaledDeltaTime;
        value = Mathf.Lerp(from, to, elapsed / duration);
        if (elapsed >= duration) running = false;
    }
}
