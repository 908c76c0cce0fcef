public class LanguageManager
{
	public static string currentLang;	// "AR" or "EN", as stored in GAME_LANGUAGE.
}
