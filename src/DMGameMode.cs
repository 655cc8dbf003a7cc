/// <summary>
/// Which mode the game is in, with None for neither.
/// </summary>
public enum DMGameMode {
    None,
    Home,
    Play
}
