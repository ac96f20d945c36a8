/// <summary>
/// 存档数据：载入后调用SDInstall把数据应用到游戏。
/// </summary>
public interface ISDInstall
{
    void SDInstall();
}
