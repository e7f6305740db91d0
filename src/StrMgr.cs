/*
 * Loads the localized string table for the chosen language index and answers lookups by key. Init
 * uses the saved language over its argument. SetLanguage switches language and saves it. Both
 * reload the table from a file named strres, then the index, then .dat.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;

public class StrMgr
{
    private int m_nLanguageIndex = 0;
    private Dictionary<string, string> m_mapStrInfo = new Dictionary<string, string>();

    public void SetLanguage(int nIndex)
    {
        // The same index does nothing, so the table is not reloaded.
        if (nIndex == m_nLanguageIndex)
        {
            return;
        }
        m_nLanguageIndex = nIndex;
        PlayerPrefs.SetInt("userLanguage", m_nLanguageIndex);
        LoadStr();
    }

    public int GetLanguage()
    {
        return m_nLanguageIndex;
    }

    private void LoadStr()
    {

        m_mapStrInfo.Clear();
        // For example, index 1 loads "strres1.dat". Empty or missing content leaves the table
        // empty, so every lookup falls back.
        var strContent=ConfigLoader.LoadTextAssert("strres" + m_nLanguageIndex.ToString() + ".dat", true);
        if(string.IsNullOrEmpty(strContent))
        {
            return;
        }
        StringReader str = new StringReader(strContent);
        try
        {
            string strLine = str.ReadLine();
            while (strLine != null)
            {
                // Each line must be exactly key#value; lines with no '#' or with more than one are
                // skipped.
                string[] ary = strLine.Split('#');
                if (ary.Length != 2)
                {
                    strLine = str.ReadLine();
                    continue;
                }
                // After this log, Dictionary.Add throws ArgumentException on the duplicate, ending
                // the load with later lines unread. The finally block still closes the reader.
                if (m_mapStrInfo.ContainsKey(ary[0]))
                {
					Debug.LogError("duplicate key: '" + ary[0] + "' in strres.dat");
                }
                m_mapStrInfo.Add(ary[0], ary[1]);

                strLine = str.ReadLine();
            }

        }
        finally
        {
            str.Close();
        }
    }
	
	public void  Init(int nIndex)
	{
        if (PlayerPrefs.HasKey("userLanguage"))
        {
            nIndex = PlayerPrefs.GetInt("userLanguage");
        }
        m_nLanguageIndex = nIndex;
        LoadStr();
    }

    public string getStr(string id)
    {
        if (m_mapStrInfo.ContainsKey(id))
        {
            return m_mapStrInfo[id];
        }
        // Missing keys return this placeholder rather than null.
        return "str error";
    }
}
