/*
 * Holds the playfield bounds that SetInfo fills in and that other scripts read, such as BeeProxy
 * for its spawn and wander limits. Until SetInfo runs, the defaults describe a 6-by-8 field
 * centred on the origin.
 */
using UnityEngine;
/// <summary>
/// 负责坐标管理，获取坐标实时更新
/// </summary>
public class GameCoordinate
{
    private float m_fGameCenter = 0f;
    private float m_fBannerSize = 0f;

    // 游戏背景
    private float m_fLeft = -3f;
    private float m_fRight = 3f; 
    private float m_fTop = 4f;
    
    private float m_fBottom = -4f;

    //背景真实位置
    private float m_fBottomReal = -4f;

    //当前巅峰位置
    private float m_fMaxScoreTop = 4f;

    public GameCoordinate()
    {
    }

    public void Init()
    {
    }

    /// <summary>
    /// The parameter order differs from the field order: the real bottom comes before the banner
    /// size, and the bottom comes after it.
    /// </summary>
    public void SetInfo(float fLeft,float fRight,float fTop,float fButtomReal,float fBannerSize,float fButtom,float fMaxScoreTop)
    {
        m_fTop = fTop;
        m_fBottom = fButtom;
        m_fLeft = fLeft;
        m_fRight = fRight;
        m_fBannerSize = fBannerSize;
        m_fBottomReal = fButtomReal;
        m_fMaxScoreTop = fMaxScoreTop;
    }

    public float getLeftLimit()
    {
        return m_fLeft;
    }

    public float getRightLimit()
    {
        return m_fRight;
    }

    public float getCenter()
    {
        return m_fGameCenter;
    }

    public float getTop()
    {
        // The usable top leaves room for the banner; a top of 4 and a banner of 0.5 give 3.5.
        return m_fTop - m_fBannerSize;
    }



    public float getButtom()
    {
        return m_fBottom;
    }

    public float getButtomReal()
    {
        return m_fBottomReal;
    }

    public float getMaxScoreTop()
    {
        return m_fMaxScoreTop;
    }
}
