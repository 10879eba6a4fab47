/*
 * Fills the attached popup list with every known language, shows the current one, and switches the
 * active language whenever another entry is picked.
 */
using UnityEngine;

/// <summary>
/// Allows language selection via a popup list.
/// </summary>

[AddComponentMenu("NGUI/Interaction/Language Selection")]
[RequireComponent(typeof(UIPopupList))]
public class LanguageSelection : MonoBehaviour
{
	UIPopupList mList;

	void Awake () { mList = GetComponent<UIPopupList>(); Refresh(); }
	/// <summary>
	/// Runs after Awake, so mList is already cached when the change handler is attached.
	/// </summary>
	void Start () { EventDelegate.Add(mList.onChange, delegate() { Localization.language = UIPopupList.current.value; }); }
	/// <summary>
	/// Force-refresh all labels.
	/// </summary>
	public void Refresh ()
	{
		if (mList != null && Localization.knownLanguages != null)
		{
			mList.Clear();

			for (int i = 0, imax = Localization.knownLanguages.Length; i < imax; ++i)
				mList.items.Add(Localization.knownLanguages[i]);

			// Selects the active language so the popup opens showing it.
			mList.value = Localization.language;
		}
	}
}
