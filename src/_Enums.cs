/*
 * Enumerations shared across the game for tiles, visual and music themes, buttons, piece colors
 * and specials, tutorial move limits, spawnable object kinds and particle effects. Members without
 * an explicit value count up by one from the member before, starting at 0.
 */
using UnityEngine;

public enum ConnectState
{
	c_ruld = 0,
	c_rul,
	c_rld,
	c_uld,
	c_rud,
	c_rl,
	c_ud,
	c_ru,
	c_ul,
	c_ld,
	c_rd,
	c_r,
	c_u,
	c_l,
	c_d,
	c_free,
	c_start,
}

public enum GraphicThemeType
{
	Normal,
	Night,
	Winter,
	Solar
}

public enum MusicTheme
{
	None,
	MenuTheme,
	GameplayTheme,
	FiestaTheme,
}
public enum ButtonType
{
	Pause,
	Reset,
	LevelMenu,
	Resume,
	Home,
	NextLevel,
	SoundOnOff,
	MusicOnOff,
	Shop,
	OtherGames,
	Facebook,
	OtherGamesSmall,
	LevelsSliderBack
}

/// <summary>
/// Red is 0, so White is 6 and Brick is 10.
/// </summary>
public enum FurrColor
{
	Red = 0,
	Green,
	Orange,
	Blue, 
	Violet,
	Black,
	White,
	Coin,
	JellyBox,
	JellyIce,
	Brick,
}

public enum InfoType
{
	Start,
	NoMoves,
}

public enum SpecialType
{
	/// <summary>
	/// Zero is the default of any unset SpecialType field, so such a field reads as None.
	/// </summary>
	None = 0,
	HorizontalNinja,
	VerticalNinja,
	Destroyer,
	Bomber,
	Shuffler
}

public enum TutorialAllowMoveOnlyInDir
{
	all,
	left,
	right,
	up,
	down
}

public enum PlayingObjectAllTypes
{
	/// <summary>
	/// None is 0, so NormalRandom is 1 and the groups below follow on from it.
	/// </summary>
	None = 0,

	NormalRandom,
	NormalRed,
	NormalGreen,
	NormalOrange,
	NormalBlue,
	NormalViolet,
	NormalWhite,
	NormalCoin,

	SpecialVerticalRandom,
	SpecialVerticalRed,
	SpecialVerticalGreen,
	SpecialVerticalOrange,
	SpecialVerticalBlue,
	SpecialVerticalViolet,
	SpecialVerticalWhite,

	SpecialHorizontalRandom,
	SpecialHorizontalRed,
	SpecialHorizontalGreen,
	SpecialHorizontalOrange,
	SpecialHorizontalBlue,
	SpecialHorizontalViolet,
	SpecialHorizontalWhite,


	SpecialBlack,
	SpecialBomber,
	SpecialShuffler,

	BasicSpecialsRandom,
	AllSpecialsRandom,
}



public enum ParticlesType
{
	Points = 0,
	BackExplosion,
	BasicExplosion,
	EndParticlesPuff,
	FiestaExplosion,
	StrongerExplosion,
	StrongerTextExplosion,
	CoinPoints,
	CoinExplosion,
	CoinEnd,
	SpecialExplosion,
	BrickParticle,
	IceBoxParticle,
}

public enum LevelButtonType
{

	Facebook,
	Back,
	MoreGames
}
