/// <summary>
/// TheWorld.Process runs this every frame; nothing in the game schedules work, so there is
/// nothing to run or collect.
/// </summary>
public class SchedulerMgr
{
    public void Update()
    {
    }

    public void GarbageCollection()
    {
    }
}
