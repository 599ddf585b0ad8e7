/// <summary>
/// 菜单界面索引 (Common.uiIndex)
/// </summary>
public class UIIndex
{
	/// <summary>
	/// The five indices run 0 to 4, with no gaps or repeats.
	/// </summary>
	public const int MAINMENU = 0;

	public const int NORMAL = 1;

	public const int GAME = 2;

	public const int ROLECHIOSCE = 3;

	public const int ROLEUPLV = 4;
}
