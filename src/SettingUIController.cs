using System;
using UnityEngine;

/// <summary>
/// The settings panel. Choosing a hand saves it and tells the HUD through settingHand.
/// </summary>
public class SettingUIController : MonoBehaviour
{
    /// <summary>
    /// Raised with the saved hand (0 left, 1 right) each time the hand setting changes.
    /// </summary>
    public static event Action<int> settingHand;

    public void SetLeftRightHand(int hand)
    {
        Singleton<GameDataSingleton>.Instance.setLeftRightHand(hand);
        if (settingHand != null)
            settingHand(Singleton<GameDataSingleton>.Instance.getLeftRightHand());
    }
}
