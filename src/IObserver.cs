using System;

/// <summary>
/// Implementers shown here filter by nEventType themselves; objValue's type varies with the event.
/// </summary>
public interface IObserver
{
    /// <summary>
    /// 当事件发生时，被东通知者应实现该方法
    /// </summary>
    /// <param name="objValue">Object value.</param>
	void OnNotify(Observable obj , int nEventType , object objValue);
}
