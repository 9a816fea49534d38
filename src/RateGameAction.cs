/*
 * Requests a game rating once. While it is enabled and not yet invoked, it listens for the main
 * menu's map panel being shown. The first showing after requiredMission is completed raises
 * onRateNeeded and stores a PlayerPrefs flag, so the request is not repeated. Rate opens the
 * market details page for this app's identifier.
 */
using System;
using UnityEngine;

public class RateGameAction : MonoBehaviour
{
    public event Action<RateGameAction> onRateNeeded;

    [SerializeField] private MissionData requiredMission;

    private const string SAVE_KEY = "IS_RATED";

    private bool isInvoked;

    #region lifeCycle

    private void OnEnable()
    {
        Load();
        if (!isInvoked)
        {
            MonoSingletone<UIController>.Instance.mainMenuScreen.mapPanel.onShow += CheckRate;
        }
    }

    private void OnDisable()
    {
        if (MonoSingletone<UIController>.Instance != null)
        {
            MonoSingletone<UIController>.Instance.mainMenuScreen.mapPanel.onShow -= CheckRate;
        }
    }

    #endregion

    private void CheckRate()
    {
        if (isInvoked == false && requiredMission != null && requiredMission.isCompleted)
        {
            if (onRateNeeded != null)
            {
                onRateNeeded.Invoke(this);
            }

            isInvoked = true;
            Save();
        }
    }

    private void Save()
    {
        PlayerPrefs.SetString(SAVE_KEY, isInvoked.ToString());
        PlayerPrefs.Save();
    }

    private void Load()
    {
        // Only the key's presence matters; any stored value, even "False", counts as already
        // invoked.
        if (PlayerPrefs.HasKey(SAVE_KEY))
        {
            isInvoked = true;
        }
    }

    public void Rate()
    {
        Application.OpenURL("market://details?id=" + Application.identifier);
    }
}
