/// <summary>
/// Names the settings entries, each with an explicit fixed integer value.
/// </summary>
public enum SettingType {
	MUSIC = 0,
	SOUND = 1,
	NOTIFICATION = 2,
	MAIL = 3,
	HELP = 4,
	FACEBOOK = 5
}
