/*
 * Draws a number as a row of digit sprites and can roll it toward a target. SetNum jumps to a
 * value at once. SetNumEx only sets a target, which Update approaches at fSpeed units per second
 * and clamps so it never overshoots. setNum lays out the digits left to right by atlas width,
 * hides unused sprites and shifts the object by a pivot offset, which getOffset returns.
 */
using UnityEngine;

public class UiShowIconNum : MonoBehaviour {

	public enum EmPivate{
		Left,
		Center,
		Right,
	}	

	public UISprite[] listSprite;

	public string strSpritePre = "num";

	private bool bInit;

	public EmPivate pPivate;

	private Vector3 vecLocalPos;

	private float fScale = 1;

	private float fOffSet;

	private float m_fValue;
	private int m_nTargetValue;
	public float fSpeed = 1;

	public float getOffset()
	{
		return fOffSet;
	}

	public void SetNumEx(int num)
	{
		m_nTargetValue = num;
	}

	public bool IsFinish()
	{
		// Compares an int with a float exactly; Update's clamp sets m_fValue to exactly the
		// target, so this becomes true.
		return m_nTargetValue == m_fValue;
	}

	// Update is called once per frame
	void Update () {

		if(m_nTargetValue != m_fValue)
		{
			float fDelta = 0;
			if (m_nTargetValue > m_fValue)
			{
				fDelta = fSpeed * Time.deltaTime;
			
				if (m_fValue + fDelta > m_nTargetValue)
				{
					fDelta = m_nTargetValue - m_fValue;
				}
			}
			else
			{
				fDelta = -fSpeed * Time.deltaTime;
				if (m_fValue + fDelta < m_nTargetValue)
				{
					fDelta = m_nTargetValue - m_fValue;
				}
			}

			setNum(m_fValue + fDelta);
		}		
	}

	void setNum(float num)
	{
		m_fValue = num;
		// The digits come from the value truncated to an int. A negative value shows no digits,
		// and digits beyond the length of listSprite are not drawn.
		string numStr = ((int)num).ToString();
		
		int nNumSize = numStr.Length;
		if(num < 0)
		{
			nNumSize = 0;
		}
		int nTotal = listSprite.Length;
		float fOffSetEx = 0;
		for(int i = 0 ; i < nTotal ; i++)
		{
			if(i < nNumSize)
			{
				listSprite[i].enabled = true;
					
				listSprite[i].spriteName = strSpritePre + numStr[i];
				
				listSprite[i].transform.localPosition = new Vector3(fOffSetEx , 0 , 0);
				UISpriteData da = listSprite[i].GetAtlasSprite();
				listSprite[i].width = da.width;
				fOffSetEx = fOffSetEx + da.width;
			}
			else
			{
				listSprite[i].enabled = false;
			}
		}

		if(pPivate == EmPivate.Right)
		{
			// A Right pivot shifts by the full scaled width and a Center pivot by half: three
			// digits 20 wide at scale 1 give -60 or -30.
			fOffSet = - fOffSetEx * fScale;
		}
		else if(pPivate == EmPivate.Center)
		{
			fOffSet = - fOffSetEx * 0.5f * fScale;
		}
		else
		{
			fOffSet = 0;
		}
		
		transform.localPosition = vecLocalPos + new Vector3(fOffSet , 0 , 0);
	}

	public void SetNum(int num)
	{
		m_nTargetValue = num;
		setNum(num);
	}

	void OnEnable()
	{
		Init();
	}

	// Use this for initialization
	void Start ()
	{
		Init();
	}

	void Init()
	{
		if(bInit)
		{
			return;
		}
		bInit = true;
		vecLocalPos = transform.localPosition;
		fScale = transform.localScale.x;
		m_fValue = 0;
	}
}
