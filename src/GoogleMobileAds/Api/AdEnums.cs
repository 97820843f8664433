/*
 * Enumerations for ad networks, banner screen positions and user gender; AdCompany values start at
 * 1, the others at 0.
 */
namespace GoogleMobileAds.Api {
	public enum AdCompany {
		Admob = 1,
		HeyzapInter = 2,
		Chartboost = 3,
		HeyzapVid = 4,
		UnityVid = 5,
		ChartboostReward = 6,
		HeyzapReward = 7,
	}

	public enum AdPosition {
		Top = 0,
		Bottom = 1,
		TopLeft = 2,
		TopRight = 3,
		BottomLeft = 4,
		BottomRight = 5,
	}

	public enum Gender {
		Unknown = 0,
		Male = 1,
		Female = 2,
	}
}
