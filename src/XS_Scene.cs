/// <summary>
/// Game scenes from SPLASH and LOGIN through battle and loading to OPENNING, numbered from 0.
/// </summary>
public enum XS_Scene {
	SPLASH,
	LOGIN,
	GAME_MAIN,
	BATTLE,
	STAGE,
	LOADING,
	OPENNING,
}
