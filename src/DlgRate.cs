/*
 * Both handlers destroy the dialog; OnOpenURL opens URL before doing so.
 */
using UnityEngine;

public class DlgRate : MonoBehaviour {

    public string URL;

    public void OnClose()
    {
        Destroy(gameObject);
    }

    public void OnOpenURL()
    {
        Application.OpenURL(URL);
        Destroy(gameObject);
    }
}
