/// <summary>
/// The other app that each DMUIOurAppBtn stands for.
/// </summary>
public enum DMOurAppType {
    BrainScore,
    PrisonBreak,
    SnakePlane
}
