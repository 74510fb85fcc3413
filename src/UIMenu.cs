/*
 * Holds the menu's no-ads popup and shows it when OpenNoAds is called, through the static instance
 * set in Awake.
 */
using UnityEngine;

/// <summary>
/// Main menu popups.
/// </summary>
public class UIMenu : MonoBehaviour
{
    public static UIMenu instance;
    public GameObject NoAds;

    void Awake()
    {
        instance = this;
    }

    public void OpenNoAds()
    {
        NoAds.SetActive(true);
    }
}
