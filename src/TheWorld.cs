/*
 * A lazily created single instance that owns the game's managers and the hero and gives every
 * script access to them through GetInstance. The constructor builds the managers, and Init loads
 * their saved state. Process runs the per-frame scheduler and input work. Fini shuts down the ad
 * and game-center objects, which are assigned from outside through their setters.
 */
using UnityEngine;
using System;

public class TheWorld
{
	private Observable m_pNotifyCenter;
	private UIMgr m_pUIMgr;
	private SoundMgr m_pSoundMgr;
    private GameCoordinate m_pGameCoordinate;
    private InputMgr m_pInput;
    private SchedulerMgr m_pSchedulerMgr;
    private StrMgr m_pStrMgr;
    private Admob m_pAD;
    private GameCenter m_pGameCenter;
    private Hero m_pHero;

    public GenScenceMgr genScenceMgr;
	
	/// <summary>
	/// The constructor is private, so GetInstance is the only way to get the instance.
	/// </summary>
	private TheWorld()
	{
        m_pUIMgr = new UIMgr();
        m_pSchedulerMgr = new SchedulerMgr();
        m_pNotifyCenter = new Observable();
        m_pSoundMgr = new SoundMgr();
        m_pGameCoordinate = new GameCoordinate();
        m_pInput = new InputMgr();
        m_pStrMgr = new StrMgr();
        // Hero setters call GetInstance, so they must not run in this constructor, before
        // m_Instance is assigned.
        m_pHero = new Hero();
    }
	
	private static TheWorld m_Instance = null;
	
	public Observable notifyCenter
	{
		get
		{
			return m_pNotifyCenter;
		}
	}
	
	public SoundMgr soundMgr
	{
		get
		{
			return m_pSoundMgr;
		}
	}
	
	public UIMgr uiMgr
	{
		get
		{
			return m_pUIMgr;
		}
	}
	
	public GameCoordinate gameCoordinate
	{
		get
		{
			return m_pGameCoordinate;
		}
	}

    public InputMgr pInput
    {
        get
        {
            return m_pInput;
        }
    }

    public SchedulerMgr schedulerMgr
    {
        get
        {
            return m_pSchedulerMgr;

        }
    }

    public StrMgr strMgr
    {
        get
        {
            return m_pStrMgr;
        }
    }

    public Admob admob
    {
        get
        {
            return m_pAD;
        }
        set
        {
            m_pAD = value;
        }
    }

    public GameCenter gameCenter
    {
        get
        {
            return m_pGameCenter;

        }
        set
        {
            m_pGameCenter = value;
        }
    }
    public Hero hero
    {
        get
        {
            return m_pHero;
        }
    }
	
	public static TheWorld GetInstance()
	{
		if(m_Instance == null)
		{
			// Created on first use, so the first access to any manager triggers construction.
			m_Instance = new TheWorld();
		}
		
		return m_Instance;
	}

    public void Init()
    {
        // One try covers all the Inits: if one throws, the exception is logged and the remaining
        // Inits are skipped.
        try
        {
            m_pSoundMgr.Init();
            m_pGameCoordinate.Init();
            m_pNotifyCenter.Init();
            m_pInput.Init();
            m_pHero.Init();
        }
        catch (Exception exp)
        {
			Debug.LogError(exp);
        }
    }

    public void Save()
    {
     
    }

    public void Fini()
    {
        // admob and gameCenter must both be set before this call, or it throws
        // NullReferenceException.
        admob.OnDestroy();
        gameCenter.OnDestry();
    }

    public void Reset()
    {
       
    }
	
	public void Process(float dt)
	{
        try
        {
            // Each frame, the scheduler update runs before GarbageCollection, and input is read
            // last.
            schedulerMgr.Update();
            schedulerMgr.GarbageCollection();
            pInput.DetectMouse();
        }
        catch(Exception exp)
        {
			Debug.LogError(exp);
        }
	}
}
