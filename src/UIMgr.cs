/*
 * Stores the name of the scene to open and switches to the "loading" scene; GetNextScenceName
 * returns that name afterwards.
 */
using UnityEngine;
using System;

public class UIMgr : IObserver {

    public void LoadScence(string scenceName)
    {
        m_strNextScenceName = scenceName;
        Application.LoadLevel("loading");
    }

    public string GetNextScenceName()
    {
        return m_strNextScenceName;
    }

    public void MessageBox(string s)
    {
    }

    public void OnNotify(Observable obj, int nEventType, object objValue)
    { 
    }

    private string m_strNextScenceName;
}
