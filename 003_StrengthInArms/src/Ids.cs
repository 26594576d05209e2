namespace Strength_In_Arms
{
    /// <summary>
    /// Body kinds of the PHYSICS segment, field 2.
    /// </summary>
    public enum Body_Type { POLYGON = 0, CIRCLE = 1, RECTANGLE = 2 }

    /// <summary>
    /// Music ids of the .mar lists.
    /// </summary>
    public enum Music { MUSIC_MENU = 1, Level_Defeat = 3, MUSIC_ECHOES_OF_WAR = 11 }

    /// <summary>
    /// Image prefab ids shown for a level.
    /// </summary>
    public enum Background { EMPTY = 113 }

    /// <summary>
    /// Shader ids of the .ear lists.
    /// </summary>
    public enum Shader { AMBIENT = 10 }

    /// <summary>
    /// Prefab ids the code names; EMPTY stands for no prefab.
    /// </summary>
    public enum Prefab_Index
    {
        EMPTY = 0,
        PLAYER_KNIGHT = 6000,
        BOULDER_HOOK = 5100,
        BOX_STAT = 5110,
        BOX_HEALTH = 5120,
        BOX_STRENGTH = 5130,
        BACKGROUND_VID = 9120,
        HUD_BG = 9900,
        HUD_NON = 9910,
        HUD_SEPARATOR = 9920
    }
}
