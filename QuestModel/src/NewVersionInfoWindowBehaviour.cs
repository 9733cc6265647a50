/*
 * Handles the new-version prompt's buttons. Download now runs DownloadNowCallback, which must be
 * set first, while the remind options store a later check date; each button closes the window.
 */
using UnityEngine;
using System;

public class NewVersionInfoWindowBehaviour : MonoBehaviour
{
    public Action DownloadNowCallback;

    public void DownloadNow()
    {
        DownloadNowCallback();

        Destroy(gameObject);
    }

    public void RemindInWeek()
    {
        PlayerPrefs.SetString("LastVersionCheckDate", DateTime.Today.AddDays(7).ToString());

        Destroy(gameObject);
    }

    public void DoItMyself()
    {
        PlayerPrefs.SetString("LastVersionCheckDate", DateTime.Today.AddMonths(1).ToString());

        Destroy(gameObject);
    }

}
