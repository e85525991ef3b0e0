// TEMPORARY: empty scene builders until their real ones are written (each helper deletes its line).
public static partial class Scenes
{
    static void Title() { }
    static void CharacterSelect() { }
    static void StageSelect() { }
    static void StageInfo() { }
    static void Game() { }
}
