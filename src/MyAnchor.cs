using UnityEngine;

public class MyAnchor : MonoBehaviour {
	public enum Side{
		Left,
		Right,
	};
	public Side m_emSide = Side.Left;
	public float fXoffset = 0f;
	// NaN differs from any offset, so the first Update places the object.
	private float fXOffsetPre = float.NaN;
	private Side m_emSidePre = Side.Left;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		// Reruns only when offset or side changes, not when the coordinate limits move.
		if(fXoffset != fXOffsetPre ||
		   m_emSidePre != m_emSide){
			fXOffsetPre = fXoffset;
			m_emSidePre = m_emSide;

			if(m_emSide == Side.Left){
				transform.Translate(TheWorld.GetInstance().gameCoordinate.getLeftLimit() + fXoffset - transform.position.x, 0, 0, Space.Self);
			}else{
				// On the right the offset counts inward from the right limit.
				transform.Translate(TheWorld.GetInstance().gameCoordinate.getRightLimit() - fXoffset - transform.position.x, 0, 0, Space.Self);
			}
		}
	}
}
