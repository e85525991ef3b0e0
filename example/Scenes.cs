// The scenes of the game, built in code the way Unity's scene files would build them.
using UnityEngine.SceneManagement;

public static partial class Scenes
{
    public static void Register()
    {
        SceneManager.Register("Title", Title);
        SceneManager.Register("CharacterSelect", CharacterSelect);
        SceneManager.Register("StageSelect", StageSelect);
        SceneManager.Register("StageInfo", StageInfo);
        SceneManager.Register("Game", Game);
    }
}
