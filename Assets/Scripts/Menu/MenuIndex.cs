/// <summary>
/// Menu ids that index Menu's menus array, in that order.
/// </summary>
public static class MenuIndex {
	public const int START = 0;
	public const int READY = 1;
	public const int SHOP = 2;
	public const int MERCENARY = 3;
	public const int PRIMITIVE_WEAPON = 4;
	public const int MORE = 5;
	public const int DAILYTASK = 6;
}
