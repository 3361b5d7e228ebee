/*
 * Fallback UIInf with no visible effect: showNotePanel only logs an error, alerts and panels are
 * ignored, and getPanel always returns null.
 */
using UnityEngine;

public class EmptyGameDataInf : UIInf {
    public void showNotePanel(NOTE_FROM from, NOTE_REASON reason, string data = "") {
        Debug.LogError("这里需要显示提示框");
    }

    public void ShowAlertTip(string message) {
    }


    public void ShowPanel(string panelName, int depth = 0)
    {
    }

    public GameObject getPanel(string panelName) {
        return null;
    }
}
