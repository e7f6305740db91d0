/*
 * Moves an object diagonally within gameCoordinate's limits and bounces off the edges. m_nDir
 * holds 0–3: its high bit means rightward and its low bit upward. A boss rolls its own turns and
 * publishes its position and direction to the hero. Other objects pick a direction that differs
 * from the hero's.
 */
using UnityEngine;

public class MoveInScene : MonoBehaviour {
	private int m_nDir;
	private float m_fStopTime = 0f;
	public float fMoveSpeed = 2.12f;
	public bool bBoss = false;
	public float fScope = 0.5f;
	private int m_nArgu = 0;
	private Vector2[] vecSpeed;
	private float m_fSpeed = 2.12f;
	public float getSpeed(){
		return m_fSpeed;
	}

	/// <summary>
	/// Clamped to the range fMoveSpeed to 10.
	/// </summary>
	public void AddSpeed(float fSpeed){
		m_fSpeed += fSpeed;
		if(m_fSpeed < fMoveSpeed){
			m_fSpeed = fMoveSpeed;
		}
		if(m_fSpeed > 10f){
			m_fSpeed = 10f;
		}
	}

	// Use this for initialization
	void Start () {
		if(bBoss){
			GenDir();
		}
		m_fSpeed = fMoveSpeed;
		vecSpeed = new Vector2[2];
		vecSpeed[0] = new Vector2(Mathf.Cos(30f*Mathf.Deg2Rad), Mathf.Sin(30f*Mathf.Deg2Rad));
		vecSpeed[1] = new Vector2(Mathf.Cos(45f*Mathf.Deg2Rad), Mathf.Sin(45f*Mathf.Deg2Rad));
	}

	void Awake(){
		if(bBoss){
			TheWorld.GetInstance().hero.fScope = fScope;
		}
	}

	void GenDir(){
		if(bBoss){
			int nRand = Random.Range(0, 8);
			if(nRand > 4){
				// Flips the up bit (3 chances in 8) or else the right bit, so the boss always
				// turns; 2 becomes 3 or 0.
				m_nDir = (m_nDir % 2 > 0) ? m_nDir - 1 : m_nDir + 1;
			}else{
				m_nDir = (m_nDir / 2 > 0) ? m_nDir - 2 : m_nDir + 2;
			}
			TheWorld.GetInstance().hero.nDir = m_nDir;
		}else{
			// Adding 1–3 modulo 4 never gives the hero's direction: a hero direction of 3 plus 1
			// gives 0.
			m_nDir = (TheWorld.GetInstance().hero.nDir + Random.Range(1, 4)) % 4;
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(TheWorld.GetInstance().hero.Die){
			m_fSpeed = fMoveSpeed / 3f;
		}else{
			if(TheWorld.GetInstance().hero.Pause){
				// Paused time builds up here; because it stays below Time.time, it triggers a new
				// direction on resume.
				m_fStopTime += Time.deltaTime;
				return;
			}
		}

		if(m_fStopTime > Time.time){
			return;
		}

		if(m_fStopTime > 0){
			GenDir();
			m_fStopTime = 0f;
		}
		
		Vector3 curPos = transform.position;
		int nX = m_nDir / 2 > 0 ? 1 : -1;
		int nY = m_nDir % 2 > 0 ? 1 : -1;
		float fDisX = (nX * m_fSpeed * Time.deltaTime) * vecSpeed[m_nArgu].x;
		float fDisY = (nY * m_fSpeed * Time.deltaTime) * vecSpeed[m_nArgu].y;

		GameCoordinate gameCoord = TheWorld.GetInstance().gameCoordinate;
		// A bounce only changes the direction code; this frame's step keeps the old signs, so the
		// turn shows from the next frame.
		if(((curPos.x + fDisX) < gameCoord.getLeftLimit() + fScope)){
			nX = 1;
		}else if((curPos.x + fDisX) > (gameCoord.getRightLimit() - fScope)){
			nX = -1;
		}
		
		if((curPos.y + fDisY) < (gameCoord.getButtom() + fScope)){
			nY = 1;
		}else if((curPos.y + fDisY) > (gameCoord.getTop() - fScope)){
			nY = -1;
		}

		int nNewDir = (nX > 0 ? 2 : 0) + (nY > 0 ? 1 : 0);
		if(m_nDir != nNewDir){
			m_nArgu = Random.Range(0, 7) < 2 ? 0 : 1;
		}
		m_nDir = nNewDir;
		transform.Translate(new Vector3(fDisX,fDisY,0), Space.Self);

		if(bBoss){
			TheWorld.GetInstance().hero.pos = transform.position;
			TheWorld.GetInstance().hero.nDir = m_nDir;
		}
	}

	public void Stop(float fStopTime){
		// Only a later end time replaces the stored one, so a shorter stop never cuts a longer one
		// short.
		float fTargetTime = fStopTime + Time.time;
		if(fTargetTime > m_fStopTime){
			m_fStopTime = fTargetTime;
		}
	}
}
