/*
 * Exposes a stage's shield object as a flag; with no object assigned, it reads false and ignores
 * writes.
 */
using UnityEngine;


public class StageController : CmnBase
{
	public GameObject m_goShield = null;


	public bool isShielded
	{
		get {
			if( m_goShield == null )
			{
				return false;
			}
			return m_goShield.activeSelf;
		}
		set {
			if( m_goShield == null )
			{
				return;
			}
			m_goShield.SetActive( value );
		}
	}
}
