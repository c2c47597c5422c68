/// <summary>
/// Phases of the splash logo fade sequence.
/// </summary>
internal enum FadeStatus {
	Paused,
	FadeIn,
	FadeWaiting,
	FadeOut
}

// This is the type of transition to happen after the logo sequence
public enum SplashType {
	LoadNextLevelThenFadeOut,
	FadeOutThenLoadNextLevel
}

// This is used to determine how to show the splash
public enum LogoPositioning {
	Centered,
	Stretched
}
