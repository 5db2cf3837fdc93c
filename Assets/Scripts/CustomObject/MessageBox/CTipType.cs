/// <summary>
/// Three tip kinds, addition, mercenary and weapon, numbered from 0.
/// </summary>
public enum CTipType {
	Addition,
	Mercenary,
	Weapon
}
