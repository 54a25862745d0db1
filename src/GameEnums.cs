/// <summary>
/// Game difficulty, from easiest to hardest.
/// </summary>
public enum GameLevel
{
    VeryEasy,
    Easy,
    Normal,
    Hard,
    VeryHard
}

/// <summary>
/// A facing as a horizontal sign: the stage feeds it to move() as horizontal input.
/// </summary>
public enum ImageFaceDirection
{
    DirectionLeft = -1,
    DirectionRight = 1
}

public enum followType
{
    air
}
