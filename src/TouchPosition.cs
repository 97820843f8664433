/// <summary>
/// Named screen regions for touch input, numbered 0 through 8.
/// </summary>
public enum TouchPosition {
	Top = 0,
	Middle = 1,
	Bottom = 2,
	TopLeft = 3,
	TopRight = 4,
	MiddleRight2 = 5,
	MiddleRight = 6,
	BottomLeft = 7,
	BottomRight = 8,
}
