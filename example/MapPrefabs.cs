// The map prefabs that Game and StageInfo share (MapMake, ItemController and EnemyLoad instantiate them),
// with the pieces of those scenes that hold them: the camera, the map colours (tag COLOR) and MapMake.
using MAP;
using UnityEngine;
using UnityEngine.AI;

public static class MapPrefabs
{
    // The camera that MapMake fits to the map.
    public static Camera Camera()
    {
        // Tagged MainCamera so Unity's Camera.main can find it. StableAspect is added before
        // CameraAutoMove because CameraAutoMove's "aspect" field takes that very component; its z
        // offset is -1.
        GameObject o = Make.Obj("Main Camera", null, "MainCamera");
        Camera cam = o.AddComponent<Camera>();
        StableAspect aspect = Make.Add<StableAspect>(o);
        Make.Add<CameraAutoMove>(o, "offset_z", -1f, "aspect", aspect);
        return cam;
    }

    // MapColor (tag COLOR) with the blinking colours of beds, targets and placeable walls.
    public static MapColor Colors(bool dependenceOnGame)
    {
        // The three ChangeColor components all end up on this one object, so MapColor tells them
        // apart only by the field each is assigned to. The Game scene passes true for
        // dependenceOnGame.
        GameObject o = Make.Obj("マップの色", null, "COLOR");
        return Make.Add<MapColor>(o,
            "color_bed", Blink(o, new Color(1, 1, 1), new Color(0.4f, 0.8f, 1)),
            "color_target", Blink(o, new Color(1, 1, 1), new Color(1, 0.9f, 0.2f)),
            "color_wall", Blink(o, new Color(0.8f, 0.8f, 0.8f), new Color(0.4f, 1, 0.4f)),
            "dependenceOnGame", dependenceOnGame);
    }

    /// <summary>
    /// Each call adds a new ChangeColor to o that fades between normal and highlight, with
    /// gradation on and a duration of 0.5.
    /// </summary>
    static ChangeColor Blink(GameObject o, Color normal, Color highlight)
    {
        return Make.Add<ChangeColor>(o, "defaultColor", normal, "highlightColor", highlight,
            "isActiveGradation", true, "duration", 0.5f);
    }

    // MapMake with every map prefab.
    public static MapMake MapMaker(GameObject o, MapMake.MAKE_MODE mode, Camera cam)
    {
        // Every prefab is built anew by this call, so each MapMake gets its own set. The camera
        // must already exist, since it fills mainCamera. The dummy material carries only a name.
        return Make.Add<MapMake>(o, "Wall_Obstacle_Radius", 0.5f, "makeMode", mode,
            "prefabBeds", Bed(), "prefabWalls", Wall(), "prefabTargets", Target(), "prefabEnters", Entrance(),
            "_prfbAttachAbleWalls", PlaceableWall(), "mainCamera", cam, "material_dummy", new Material { name = "使えない隠れ場所" });
    }

    public static GameObject Bed()
    {
        GameObject p = Host.Prefab("ベッド");
        p.tag = "BED";
        // The Renderer added just below is the one handed to ObjectHighlighter, which is set for
        // the PREPARETION phase and points of status BED.
        p.AddComponent<MapPoint>();
        Renderer r = p.AddComponent<Renderer>();
        p.AddComponent<BoxCollider>();
        p.AddComponent<Call_OnTouch>();
        Make.Add<ObjectHighlighter>(p, "rendererObj", r, "ActivePhase", Phase.PREPARETION, "ActiveStatus", POINT_TYPE.BED);
        return p;
    }

    public static GameObject Target()
    {
        GameObject p = Host.Prefab("隠れ場所");
        p.tag = "TARGET";
        // The renderer sits on a child object. The colour changer and the highlighter are both
        // given this child renderer, not one on the prefab root.
        Renderer r = Make.Obj("画像", p.transform).AddComponent<Renderer>();
        p.AddComponent<MapPoint>();
        p.AddComponent<TargetObject>();
        p.AddComponent<Call_OnTouch>();
        Make.Add<ChangeColor_Material>(p, "objectRenderer", r, "defaultColor", new Color(1, 1, 1), "highlightColor", new Color(1, 0.9f, 0.2f));
        Make.Add<ObjectHighlighter>(p, "rendererObj", r, "ActivePhase", Phase.PREPARETION, "ActiveStatus", POINT_TYPE.TARGET);
        return p;
    }

    public static GameObject Entrance()
    {
        // A bare point with only a tag and a MapPoint: no renderer, collider or touch handler.
        GameObject p = Host.Prefab("入口");
        p.tag = "ENTER";
        p.AddComponent<MapPoint>();
        return p;
    }

    public static GameObject Wall()
    {
        GameObject p = Host.Prefab("壁");
        p.tag = "WALL ";
        // NavMeshObstacle makes the wall block navigation-mesh agents, while the BoxCollider
        // serves physics and raycasts.
        p.AddComponent<NavMeshObstacle>();
        p.AddComponent<BoxCollider>();
        return p;
    }

    public static GameObject PlaceableWall()
    {
        GameObject p = Host.Prefab("設置壁");
        p.tag = "ATTACHABLEWALL";
        // The visible part and its collider live on the child "inside", so the highlighter is
        // wired to the child's renderer, with status ATTACHABLEWALL.
        GameObject inside = Make.Obj("inside", p.transform);
        Renderer r = inside.AddComponent<Renderer>();
        inside.AddComponent<BoxCollider>();
        p.AddComponent<attachableWallData>();
        p.AddComponent<ItemObject>();
        Make.Add<ObjectHighlighter>(p, "rendererObj", r, "ActivePhase", Phase.PREPARETION, "ActiveStatus", POINT_TYPE.ATTACHABLEWALL);
        p.AddComponent<Call_OnTouch>();
        p.AddComponent<BoxCollider>();
        return p;
    }

    public static GameObject Trap()
    {
        // The Game scene hands this prefab to ItemController as its itemPrefab.
        GameObject p = Host.Prefab("罠");
        p.tag = "TRAP";
        p.AddComponent<ItemObject>();
        p.AddComponent<Call_OnTouch>();
        p.AddComponent<Renderer>();
        p.AddComponent<BoxCollider>();
        return p;
    }

    // A teacher: a picture (frames 0-2 walking, 3-4 breaking) and a balloon for searching or trapped.
    public static GameObject Enemy()
    {
        GameObject p = Host.Prefab("先生");
        // The balloon draws on its own child renderer, separate from the picture renderer on the
        // root.
        Renderer balloon = Make.Obj("吹き出し", p.transform).AddComponent<Renderer>();
        Renderer r = p.AddComponent<Renderer>();
        // The picture fades from grey (0.6) to white on the root renderer. The picture renderer is
        // shared with EnemyAnimation.
        ChangeColor_Material color = Make.Add<ChangeColor_Material>(p, "objectRenderer", r,
            "defaultColor", new Color(0.6f, 0.6f, 0.6f), "highlightColor", new Color(1, 1, 1));
        // EnemyDataObject is built first because EnemyAI, EnemyAnimation and EnemyAnimation_Sub
        // each take it as their "enemy" field. It also holds the colour changer and the prefab's
        // own transform.
        EnemyDataObject data = Make.Add<EnemyDataObject>(p, "colorChanger", color, "enemyTransform", p.transform);
        Make.Add<EnemyAI>(p, "enemy", data);
        Make.Add<EnemyAnimation>(p, "enemy", data, "objectRenderer", r, "move_FirstNumber", 0, "move_EndNumber", 2,
            "break_FirstNumber", 3, "break_EndNumber", 4, "move_clipSpeed", 0.2f);
        // Swaps the balloon between two textures, each carrying only a name: one for searching,
        // one for being trapped.
        Make.Add<EnemyAnimation_Sub>(p, "enemy", data, "objectRenderer", balloon,
            "texture_SEARCH", new Texture2D { name = "探している" }, "texture_TRAP", new Texture2D { name = "罠にかかった" });
        return p;
    }
}
