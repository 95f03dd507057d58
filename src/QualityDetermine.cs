/*
 * Picks a Unity quality level from screen size, casting the QualityName value directly to a level
 * index.
 */
using UnityEngine;

public static class QualityDetermine {

    public static void SetQuality(QualityName quality)
    {
        QualitySettings.SetQualityLevel((int)quality);
    }

    public static void SetQuality()
    {
        SetQuality(DetermineQuality());
    }

    static QualityName DetermineQuality()
    {
        // The smaller side decides, so 1280x600 gives H_640.
        if (Screen.width <= 320 || Screen.height <= 320)
        {
            return QualityName.H_320;
        }
        else if (Screen.width <= 640 || Screen.height <= 640)
        {
            return QualityName.H_640;
        }
        else
        {
            return QualityName.H_Max;
        }
    }
}
