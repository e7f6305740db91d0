using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the example's scene and plays it as a person would.</summary>
static partial class Play
{
    public static Hero Hero { get { return TheWorld.GetInstance().hero; } }

    /// <summary>A new run; settings stored before the start are set by the caller's action.</summary>
    public static Session New(StringWriter log = null, System.Action before = null)
    {
        Session session = new Session(log ?? new StringWriter());
        before?.Invoke();
        return session.Start();
    }

    /// <summary>A new run, tapped into play and waited until the bird flies.</summary>
    public static Session Round(StringWriter log = null, System.Action before = null)
    {
        Session session = New(log, before);
        session.Tap(0, -4.5f);
        session.Wait(2.5f);
        Assert.Equal(Hero.GamePlayStaus.Normal, Hero.nStatus);
        return session;
    }

    public static T Find<T>() where T : Object { return Object.FindObjectOfType<T>(); }

    public static GameObject Bird { get { return GameObject.Find("bird001"); } }

    /// <summary>Fires where the bird will be when the missile reaches its height, and waits for the hit.</summary>
    public static void HitBird(Session session)
    {
        Vector3 pos = Bird.transform.position;
        float speed = Find<MoveInScene>().getSpeed();
        float t = (pos.y + 4) / 10f + 2 * Session.Frame;
        float x = pos.x + (Hero.nDir / 2 > 0 ? 1 : -1) * speed * 0.8f * t;
        if (x > 2.5f) x = 5 - x;
        if (x < -2.5f) x = -5 - x;
        Fire(session, x);
    }

    public static string Label(UiShowIconNum label) { return Session.Read(label); }
}

static partial class Play
{
    /// <summary>Taps low at x and runs frames until the missile is gone.</summary>
    public static void Fire(Session session, float x)
    {
        session.Tap(x, -4.5f);
        for (int i = 0; i < 40 && Hero.pBullet != null; i++) session.Wait(Session.Frame);
    }

    /// <summary>Fires at the far side from the bird and waits until the missile is gone.</summary>
    public static void Miss(Session session)
    {
        Fire(session, Bird.transform.position.x > 0 ? -2.9f : 2.9f);
    }

    /// <summary>The missile's trigger message on the bird, with the bird at height y; the score gained.</summary>
    public static int Strike(float y)
    {
        Bird.transform.position = new Vector3(0, y, 0);
        int before = Hero.nScore;
        Transform missile = PathologicalGames.PoolManager.globalSpawPool.Spawn("missle");
        PathologicalGames.PoolManager.globalSpawPool.Despawn(missile);
        Bird.SendMessage("OnTriggerEnter", missile.GetComponent<Collider>());
        return Hero.nScore - before;
    }

    /// <summary>Ends the round: misses with no life left, then waits out the delay.</summary>
    public static void EndRound(Session session)
    {
        while (Hero.nLife >= 0) Miss(session);
        session.Wait(2f);
        Assert.Equal(Hero.GamePlayStaus.GameEnd, Hero.nStatus);
    }
}

class Recorder : IObserver
{
    public System.Collections.Generic.List<int> events = new System.Collections.Generic.List<int>();
    public void OnNotify(Observable obj, int nEventType, object objValue) { events.Add(nEventType); }
}
