/// <summary>
/// Ids of the tray sounds: places in the sound pool that SceneContrl fills from its clip list.
/// </summary>
public static class Audio
{
    public const int 收起动物 = 19;
    public const int 动物列表关闭 = 20;
}
