/*
 * Turns its own GameObject off once m_DelayTimeInSeconds have passed since the last enable; each
 * enable restarts the count from zero.
 */
using UnityEngine;

public class Delay : MonoBehaviour 
{
    public float m_DelayTimeInSeconds;
    public float m_CurrentTime;

    private bool m_Active;

	public Delay()
	{
		m_Active = false;
		m_CurrentTime = 0.0f;
	}

    void Update() 
    {
        if (m_Active)
        {
            m_CurrentTime += Time.deltaTime;

            // A delay of zero or less disables the object on its first Update.
            if (m_CurrentTime >= m_DelayTimeInSeconds)
            {
                gameObject.active = false;
            }
        }
    }
    
    void OnEnable()
    {
        m_CurrentTime = 0.0f;
        m_Active = true;
    }

    void OnDisable()
    {
        m_Active = false;
    }
}
