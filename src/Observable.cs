using System.Collections.Generic;

/// <summary>
/// Notify center: every registered observer gets each event. Observers may register, leave or
/// notify again from inside OnNotify, so each notification walks a copy of the list and skips
/// the ones that left meanwhile.
/// </summary>
public class Observable
{
    private List<IObserver> m_listObserver = new List<IObserver>();

    public void Init()
    {
        m_listObserver.Clear();
    }

    public void RegistObserver(IObserver pObserver)
    {
        if (!m_listObserver.Contains(pObserver))
        {
            m_listObserver.Add(pObserver);
        }
    }

    public void UnRegistObserver(IObserver pObserver)
    {
        m_listObserver.Remove(pObserver);
    }

    public void Notify(int nEventType, object objValue)
    {
        foreach (IObserver pObserver in m_listObserver.ToArray())
        {
            if (m_listObserver.Contains(pObserver))
            {
                pObserver.OnNotify(this, nEventType, objValue);
            }
        }
    }
}
