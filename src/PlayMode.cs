/// <summary>
/// 游戏模式 (Common.playMode)
/// </summary>
public class PlayMode
{
	public const int 一般模式 = 0;

	public const int 困难模式 = 1;

	public const int NewbieMode = 2;
}
