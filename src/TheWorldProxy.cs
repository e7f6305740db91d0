/*
 * Hosts the global TheWorld object. Awake initializes it along with its sound, input and string
 * managers, Update advances it by the frame time, and quitting or pausing finalizes or saves it.
 * The Escape key is a two-press exit: the first press shows pExitInfo for two seconds, and a
 * second press inside that window quits.
 */
using UnityEngine;

public class TheWorldProxy : MonoBehaviour {

    public Animator pAnimater = null;
    public int DefaultLanguage;
    public GameObject pExitInfo;
    public float fClickTime = 0.2f;
    /// <summary>
    /// Time at which the exit prompt expires; 0 means no prompt is pending.
    /// </summary>
    float fLastExit = 0;

	// Use this for initialization
	void Awake () {
        Application.targetFrameRate = 60;
        TheWorld.GetInstance().Init();
        TheWorld.GetInstance().soundMgr.SetBackground(GetComponent<AudioSource>());
        TheWorld.GetInstance().pInput.SetClickTime(fClickTime);
        TheWorld.GetInstance().strMgr.Init(DefaultLanguage);
    }

	// Update is called once per frame
	void Update () {
        TheWorld.GetInstance().Process(Time.deltaTime);
        if (fLastExit > 0 && fLastExit < Time.time)
        {
            fLastExit = 0;
            pExitInfo.SetActive(false);
        }

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Uses a near-zero test instead of == 0 for the float; while a window is open the
            // value is a future Time.time.
            if (fLastExit < 0.0001)
            {
                fLastExit = Time.time + 2.0f;
                pExitInfo.SetActive(true);
                pAnimater.enabled = true;
                pAnimater.Play(0);
            }
            else
                Application.Quit();
        }
	}

    void OnApplicationQuit()
    {
        TheWorld.GetInstance().Fini();
    }

    void OnApplicationPause(bool bSave)
    {
        // bSave is true when the app goes to the background, so progress is stored then as well as
        // at quit.
        if (bSave)
            TheWorld.GetInstance().Save();
    }
}
