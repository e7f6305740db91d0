/// <summary>
/// Event numbers as EM_ACTYPE and HeroEvent fix them; HeroRevive is one that nothing sends.
/// </summary>
public class NotifyCenter
{
    public enum EventDefine
    {
        HeroFail = 1,
        HeroScoreChanged = 2,
        HeroBomb = 5,
        HeroFeatherChanged = 6,
        LifeLineRunEnd = 7,
        BaseScoreChanged = 9,
        HeroRevive = 11,
    }
}

public enum NOTIFY_EVENT
{
    BULLET_ESCAPE = 1,
    HERO_HIT = 2,
    HERO_DIE = 5,
    GAME_START = 8,
    INFO_GLFLY = 9,
    BIRD_FLAP = 10,
}
