/*
 * Caches one instance of each manager type in static fields, found by type in Awake, so other
 * scripts reach every manager through GameWorld instead of searching. The fields stay filled for
 * as long as the program runs.
 */
using UnityEngine;

/// <summary>
/// Global access to the scene's managers. The scene makes this the first Awake, so the other
/// scripts can use these from their own Awake on.
/// </summary>
public class GameWorld : MonoBehaviour
{
	public static GameManager mGM;
	public static Board mBoard;
	public static GameInfo mGameInfo;
	public static GameHud mGameHud;
	public static MainMenu mMainMenu;
	public static MenuUI mOptionMenu;
	public static MyFacebook mFacebook;
	public static LevelMgr mLevelMgr;
	public static BgmMgr mBgm;
	public static SfxMgr mSfx;
	public static Mass mMass;
	public static ColorBlockMgr mColorBlockMgr;
	public static SpecialBlockMgr mSpecialBlockMgr;
	public static EffectMgr mEffectMgr;

	void Awake()
	{
		// FindObjectOfType only sees active objects. Any type with no active instance when this
		// runs leaves its field null.
		mGM = FindObjectOfType(typeof(GameManager)) as GameManager;
		mBoard = FindObjectOfType(typeof(Board)) as Board;
		mGameInfo = FindObjectOfType(typeof(GameInfo)) as GameInfo;
		mGameHud = FindObjectOfType(typeof(GameHud)) as GameHud;
		mMainMenu = FindObjectOfType(typeof(MainMenu)) as MainMenu;
		mOptionMenu = FindObjectOfType(typeof(MenuUI)) as MenuUI;
		mFacebook = FindObjectOfType(typeof(MyFacebook)) as MyFacebook;
		mLevelMgr = FindObjectOfType(typeof(LevelMgr)) as LevelMgr;
		mBgm = FindObjectOfType(typeof(BgmMgr)) as BgmMgr;
		mSfx = FindObjectOfType(typeof(SfxMgr)) as SfxMgr;
		mMass = FindObjectOfType(typeof(Mass)) as Mass;
		mColorBlockMgr = FindObjectOfType(typeof(ColorBlockMgr)) as ColorBlockMgr;
		mSpecialBlockMgr = FindObjectOfType(typeof(SpecialBlockMgr)) as SpecialBlockMgr;
		// Each lookup searches the scene separately, and the order of these lookups does not
		// matter.
		mEffectMgr = FindObjectOfType(typeof(EffectMgr)) as EffectMgr;
	}
}
