/*
 * Builds the two scenes by hand from GameObjects and components so that the game's scripts find
 * what they look up by name, tag, reference or collider. Small helpers make named, tagged and
 * parented objects and trigger boxes. Panel and the wiring for each object set the references
 * whose layout matters, and Fill then gives each remaining public reference a blank child or asset
 * by reflection, so explicit wiring is always done first. Scene 0 holds the bridge, the audio and
 * a UI root whose direct children are the panels. Scene 1 puts templates under an inactive Prefabs
 * object, then adds the controllers, the track pieces, the player and the start screen.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Xml;
using Cinemachine;
using UnityEngine;
using UnityEngine.Rendering.PostProcessing;

/// <summary>
/// The game's two scenes, built in code as the editor would lay them out: the objects, components,
/// references, tags, names and colliders that the scripts look up. Art is blank placeholders;
/// numbers the inspector would hold are the scripts' defaults or plain values.
/// </summary>
public static class Scenes
{
    #region building blocks
    /// <summary>
    /// With a parent, the local position, rotation and scale are reset so the object sits at the
    /// parent's origin; the active flag is set last, after the tag and the parent.
    /// </summary>
    static GameObject Obj(string name, Transform parent = null, bool active = true, string tag = "Untagged")
    {
        GameObject go = new GameObject(name);
        go.tag = tag;
        if (parent != null)
        {
            go.transform.parent = parent;
            go.transform.localPosition = Vector3.zero;
            go.transform.localRotation = Quaternion.identity;
            go.transform.localScale = Vector3.one;
        }
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// Same as the Obj above, then moved to localPosition within the parent, or within the world
    /// when there is none.
    /// </summary>
    static GameObject Obj(string name, Transform parent, Vector3 localPosition, bool active = true, string tag = "Untagged")
    {
        GameObject go = Obj(name, parent, active, tag);
        go.transform.localPosition = localPosition;
        return go;
    }

    /// <summary>
    /// The child object is created and given one component of type T, which is returned; its active
    /// flag comes from active.
    /// </summary>
    static T Child<T>(Transform parent, string name, bool active = true) where T : Component, new()
    {
        return Obj(name, parent, active).AddComponent<T>();
    }

    // An object tagged and named for what the player meets there.
    static GameObject Contact(string tag, Transform parent, Vector3 localPosition, bool isTrigger = true, bool active = true)
    {
        // Name and tag are both the given tag, so Nth matches it either way; the box is a trigger
        // unless isTrigger is false, which gives a solid collider.
        GameObject go = Obj(tag, parent, localPosition, active, tag);
        go.AddComponent<BoxCollider>().isTrigger = isTrigger;
        return go;
    }

    static T Panel<T>(Transform uiRoot, bool active, Action<T, Transform> wire = null) where T : Component, new()
    {
        // The panel object is named after its type, such as "InGamePanel", and that name is what
        // Click looks up and what Screen prints in brackets.
        T panel = Child<T>(uiRoot, typeof(T).Name, active);
        if (wire != null)
        {
            // wire runs before Fill, so the references it sets are already non-null and Fill
            // leaves them alone.
            wire(panel, panel.transform);
        }
        Fill(panel);
        return panel;
    }

    // Fills each public reference of the game's script that nothing has set, as the inspector would:
    // a child object named after the field, carrying the field's type, or a blank asset.
    static void Fill(Component c)
    {
        foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
        {
            Type t = f.FieldType;
            object value = f.GetValue(c);
            // Only public instance fields that are declared in the game's own assembly, still null
            // and of a UnityEngine.Object type are filled; fields declared in other assemblies,
            // strings, numbers, lists, arrays and anything already set are left as they are.
            if (f.DeclaringType.Assembly != typeof(GameData).Assembly || value != null || !typeof(UnityEngine.Object).IsAssignableFrom(t))
            {
                continue;
            }
            if (t == typeof(Transform) || t == typeof(GameObject))
            {
                // A Transform or GameObject field gets a new child named after the field, and the
                // field receives the object itself or its transform, to match its type.
                GameObject go = Obj(f.Name, c.transform);
                value = t == typeof(GameObject) ? go : go.transform;
            }
            else if (typeof(Component).IsAssignableFrom(t))
            {
                GameObject go = Obj(f.Name, c.transform);
                // The generic AddComponent is closed over the field's type through reflection, so
                // the child gets exactly that component type.
                value = typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(t).Invoke(go, null);
                if (value is UISprite sprite)
                {
                    // A sprite filled this way uses the field's name as its sprite name, which is
                    // what Screen prints in parentheses.
                    sprite.spriteName = f.Name;
                }
            }
            else
            {
                // Any other Object type, such as a material or a texture, is created with its
                // parameterless constructor and named after the field.
                UnityEngine.Object asset = (UnityEngine.Object)Activator.CreateInstance(t);
                asset.name = f.Name;
                value = asset;
            }
            f.SetValue(c, value);
        }
    }

    static Texture[] Textures(string name, int count)
    {
        // Names run from name0 upward: Textures("uRoad", 3) gives uRoad0, uRoad1 and uRoad2.
        Texture[] textures = new Texture[count];
        for (int i = 0; i < count; i++)
        {
            textures[i] = new Texture { name = name + i };
        }
        return textures;
    }
    #endregion

    #region scene 0: the UI root, the platform bridge and the audio
    public static void BuildScene0()
    {
        // GameData's Awake reads the language through GameBridge.Instance.
        Obj("GameBridge").AddComponent<GameBridge>();

        GameObject audio = Obj("AudioManager");
        AudioManager audioManager = audio.AddComponent<AudioManager>();
        // Four AudioSources share the AudioManager's object, and Game.Screen reports the first of
        // them as the music.
        for (int i = 0; i < 4; i++)
        {
            audio.AddComponent<AudioSource>();
        }
        // The volumes are set, and the other references filled, after all four sources exist.
        audioManager.backgroundMusicVolume = 1f;
        audioManager.soundEffectsVolume = 1f;
        Fill(audioManager);

        // Game.Click accepts only objects whose top ancestor is this root's transform, so every
        // panel is built under it.
        GameObject root = Obj("UIRoot");
        root.AddComponent<UIManager>();
        Transform ui = root.transform;
        // Only the loading panel starts active; the others are built hidden, each under its own
        // type name.
        Panel<LoadingPanel>(ui, true);
        Panel<CommonPanel>(ui, false, (p, t) =>
        {
            // The popup tweens and the purchasing mask start inactive, and their labels are their
            // children, so a label is hidden in the hierarchy whenever its parent is.
            p.tweenScalePopTip = Child<TweenScale>(t, "tweenScalePopTip", false);
            p.alredayBuyLabel = Child<UILabel>(p.tweenScalePopTip.transform, "alredayBuyLabel");
            p.giftGetDiamondTweenScale = Child<TweenScale>(t, "giftGetDiamond", false);
            p.giftGetDiamondTweenAlpha = p.giftGetDiamondTweenScale.gameObject.AddComponent<TweenAlpha>();
            p.giftDiaLabel = Child<UILabel>(p.giftGetDiamondTweenScale.transform, "giftDiaLabel");
            p.purchasingMask = Obj("purchasingMask", t, false);
            p.purchasingLabel = Child<UILabel>(p.purchasingMask.transform, "purchasingLabel");
        });
        Panel<GameMainPanel>(ui, false);
        Panel<InGamePanel>(ui, false, (p, t) =>
        {
            // The pause popup, the drag-to-start button and both extra-score effects start
            // inactive; the button also carries a sprite, so Screen lists it when it is shown.
            p.popPausePanelTrans = Obj("popPausePanel", t, false).transform;
            p.dragToGameBtn = Child<UIButton>(t, "dragToGameBtn", false);
            p.dragToGameBtn.gameObject.AddComponent<UISprite>().spriteName = "dragToGameBtn";
            p.tweenScale_ExtraScore = Child<TweenScale>(t, "extraScore", false);
            p.extraScoreLabel = Child<UILabel>(p.tweenScale_ExtraScore.transform, "extraScoreLabel");
            p.extra_CollsionLabel = Child<UILabel>(t, "extra_CollsionLabel", false);
            p.tweenPos_Extra_Collsion = p.extra_CollsionLabel.gameObject.AddComponent<TweenPosition>();
        });
        Panel<RankPanel>(ui, false, (p, t) =>
        {
            // Ranking rows are parented to the grid's transform; both row objects start inactive
            // and are filled by RankRow.
            p.itemParentTrans = Child<UIGrid>(t, "itemGrid").transform;
            p.rankItemObj = RankRow(t, "rankItem");
            p.myItem = RankRow(t, "myItem").GetComponent<RankItem>();
        });
        Panel<SkinPanel>(ui, false, (p, t) =>
        {
            // The skin grid holds one ready cell built by SkinCell, while the buy popup and the
            // two reward tweens start hidden.
            p.itemParent = Child<UIGrid>(t, "itemGrid").transform;
            p.item = SkinCell(p.itemParent);
            p.popBuySkinTrans = Obj("popBuySkin", t, false).transform;
            p.tipLb = Child<UILabel>(p.popBuySkinTrans, "tipLb");
            p.vedioCanGetDiaNumLb = Child<UILabel>(p.popBuySkinTrans, "vedioCanGetDiaNumLb");
            p.getNewSkinTweenScale = Child<TweenScale>(t, "getNewSkin", false);
            p.getSkinTipLabel = Child<UILabel>(p.getNewSkinTweenScale.transform, "getSkinTipLabel");
            p.getDiaTweenScale = Child<TweenScale>(t, "getDia", false);
            p.getDiaTweenAlpha = p.getDiaTweenScale.gameObject.AddComponent<TweenAlpha>();
            p.vedioGetDiaRewardLb = Child<UILabel>(p.getDiaTweenScale.transform, "vedioGetDiaRewardLb");
        });
        Panel<SignPanel>(ui, false);
        Panel<ShopPanel>(ui, false);
        Panel<SetPanel>(ui, false, (p, t) =>
        {
            // Six sprites in on/off pairs for music, sound and shake, each sprite name equal to
            // its object name, added to the list in this order.
            p.btnSelectInfoSpList = new List<UISprite>();
            foreach (string name in new[] { "musicOn", "musicOff", "soundOn", "soundOff", "shakeOn", "shakeOff" })
            {
                UISprite sprite = Child<UISprite>(t, name);
                sprite.spriteName = name;
                p.btnSelectInfoSpList.Add(sprite);
            }
        });
        Panel<RevivePanel>(ui, false);
        Panel<OverPanel>(ui, false, (p, t) =>
        {
            // The reward tween and the change mask start hidden, while doubleBtn stays active with
            // its two labels.
            p.getDiaTweenScale = Child<TweenScale>(t, "getDia", false);
            p.getDiaTweenAlpha = p.getDiaTweenScale.gameObject.AddComponent<TweenAlpha>();
            p.vedioGetCoinAniLabel = Child<UILabel>(p.getDiaTweenScale.transform, "vedioGetCoinAniLabel");
            Transform doubleBtn = Obj("doubleBtn", t).transform;
            p.doubleLabel = Child<UILabel>(doubleBtn, "doubleLabel");
            p.vedioCoinNumlabel = Child<UILabel>(doubleBtn, "vedioCoinNumlabel");
            p.tweenAlpha_ChangeMask = Child<TweenAlpha>(t, "changeMask", false);
        });
        Panel<TipPanel>(ui, false, (p, t) =>
        {
            // The tip tween and its label are active children, and the tip panel itself starts
            // hidden.
            p.tipTween = Child<TweenScale>(t, "tipBg");
            p.tipLabel = Child<UILabel>(p.tipTween.transform, "tipLabel");
        });
        Panel<EffectPanel>(ui, false);
    }

    static GameObject RankRow(Transform parent, string name)
    {
        // The row starts inactive, and its remaining references are filled at once, because
        // RankRow is called inside the panel's wiring, before the panel's own Fill.
        RankItem row = Child<RankItem>(parent, name, false);
        Fill(row);
        return row.gameObject;
    }

    // The first cell stands in the grid; SkinPanel reuses it and copies it for the other skins.
    static GameObject SkinCell(Transform grid)
    {
        SkinItem cell = Child<SkinItem>(grid, "skinItem");
        Transform t = cell.transform;
        // The selection mark, the three icons and the equip badge start hidden, while the cell,
        // diamondTex and the number label stay active.
        cell.selectedTex = Child<UISprite>(t, "selectedTex", false);
        cell.diamondTex = Child<UISprite>(t, "diamondTex");
        cell.diamondIcon = Child<UISprite>(cell.diamondTex.transform, "diamondIcon", false);
        cell.adsIocn = Child<UISprite>(cell.diamondTex.transform, "adsIocn", false);
        cell.shareIcon = Child<UISprite>(cell.diamondTex.transform, "shareIcon", false);
        cell.diaNumLabel = Child<UILabel>(cell.diamondTex.transform, "diaNumLabel");
        cell.successEquipSp = Child<UISprite>(t, "successEquipSp", false);
        cell.successEquipLabel = Child<UILabel>(cell.successEquipSp.transform, "successEquipLabel");
        // Fill comes after the explicit references, so only what is left unset gets a blank child.
        Fill(cell);
        return cell.gameObject;
    }
    #endregion

    #region scene 1: the start screen and the track
    public static void BuildScene1()
    {
        // Templates live under this inactive object: they keep their own active flags but are
        // inactive in the hierarchy, so Nth, and with it enter and leave, never matches a
        // template.
        Transform prefabs = Obj("Prefabs", null, false).transform;

        GameController gc = Obj("GameController").AddComponent<GameController>();
        gc.materialList = new List<Material>();
        // Five named materials, in this order.
        foreach (string name in new[] { "flatRoad", "uRoad", "building", "balloon", "cloud" })
        {
            gc.materialList.Add(new Material { name = name });
        }
        gc.scoreLineMaterial = new Material { name = "scoreLine" };
        // Three theme colours. The fog, balloon and cloud arrays all hold this same array object,
        // and the texture arrays are sized from its length: 3 × 3 = 9 flat-road textures and 3
        // each for U-roads and buildings.
        Color[] themeColors = { new Color(0.95f, 0.75f, 0.8f), new Color(0.6f, 0.8f, 0.95f), new Color(0.7f, 0.9f, 0.7f) };
        gc.fogColorArray = themeColors;
        gc.flatURoadColorArray = Textures("flatRoad", themeColors.Length * 3);
        gc.uRoadColorArray = Textures("uRoad", themeColors.Length);
        gc.buildingColorArray = Textures("building", themeColors.Length);
        gc.balloonColorArray = themeColors;
        gc.cloundColorArray = themeColors;
        Fill(gc);

        Obj("EventSender").AddComponent<EventSender>();
        Obj("InputManager").AddComponent<InputManager>();

        CameraManager cm = Obj("CameraManager").AddComponent<CameraManager>();
        // Both virtual cameras and the camera effect start inactive.
        cm.came_CommonFollow = Child<CinemachineVirtualCamera>(cm.transform, "came_CommonFollow", false).gameObject;
        cm.came_TunnelFollow = Child<CinemachineVirtualCamera>(cm.transform, "came_TunnelFollow", false).gameObject;
        cm.cameEffect = Obj("cameEffect", cm.transform, false);
        Fill(cm);

        // The track is built before the player, and the player before the start screen, which
        // parents the first skin model to the player.
        BuildTrack(prefabs);
        Transform player = BuildPlayer();

        // The start platform, with its Start trigger at its centre, and the ChangeWhite and
        // ChangeBlack triggers are placed at fixed world points below the origin.
        GameObject platform = Obj("platform", null, new Vector3(0, -30, 10));
        Contact("Start", platform.transform, Vector3.zero);
        Contact("ChangeWhite", null, new Vector3(0, -10, 4));
        Contact("ChangeBlack", null, new Vector3(0, -20, 8));

        // The death floor is a solid box rather than a trigger; it is renamed DeathFlat but keeps
        // the Death tag, so Nth reaches it by either word.
        GameObject deathFlat = Contact("Death", null, new Vector3(0, -50, 0), false);
        deathFlat.name = "DeathFlat";
        deathFlat.AddComponent<DeathFlatControl>();

        BuildStartScreen(player);
    }

    static Transform BuildPlayer()
    {
        GameObject player = Obj("Player");
        Rigidbody body = player.AddComponent<Rigidbody>();
        // Gravity is off, and the downward ConstantForce of 10 is built disabled, so the body
        // feels no pull while that component stays disabled.
        body.useGravity = false;
        body.drag = 0.2f;
        ConstantForce force = player.AddComponent<ConstantForce>();
        force.force = new Vector3(0, -10, 0);
        force.enabled = false;
        player.AddComponent<Animator>();
        PlayerController pc = player.AddComponent<PlayerController>();
        // Six stages each, and every real speed is ten above the stage speed at the same index.
        pc.stageSpeedArray = new List<float> { 20, 22, 24, 26, 28, 30 };
        pc.realSpeedArray = new List<float> { 30, 32, 34, 36, 38, 40 };
        player.AddComponent<PlayerCollisionManager>();
        PlayerAnimatorController pac = player.AddComponent<PlayerAnimatorController>();
        // The trail is active, and the four particle effects start inactive.
        pac.trailObj = Obj("trail", player.transform);
        pac.swimWaterEffect = Child<ParticleSystem>(player.transform, "swimWaterEffect", false);
        pac.collisionEffect = Child<ParticleSystem>(player.transform, "collisionEffect", false);
        pac.firstScoreLineEffect = Child<ParticleSystem>(player.transform, "firstScoreLineEffect", false);
        pac.secondScoreLineEffect = Child<ParticleSystem>(player.transform, "secondScoreLineEffect", false);
        return player.transform;
    }

    static void BuildStartScreen(Transform player)
    {
        StartEffectController sec = Obj("StartEffectController").AddComponent<StartEffectController>();
        Transform t = sec.transform;
        sec.doorAnimator = Child<Animator>(t, "door");
        sec.objArray = new[] { Obj("startBuildings", t), Obj("startClouds", t) };
        SpriteRenderer black = Child<SpriteRenderer>(t, "blackEffect", false);
        // The black fade sprite is fully transparent, with alpha 0, and its object starts
        // inactive.
        black.color = new Color(0, 0, 0, 0);
        sec.changeBlackEffect = black.transform;
        sec.rotateTrans = Obj("startCameraPivot", t, new Vector3(0, 0.6877f, 0)).transform;
        sec.playerModelParent = Obj("playerModels", t).transform;
        sec.bornTrans = Obj("bornPos", null, new Vector3(0, -2, 0)).transform;
        sec.commonPos = Obj("commonPos").transform;
        sec.scoreTextMeshList = new List<TextMesh>();
        // Two best-score boards, each with a TextMesh child named bestScoreText, added to the list
        // in board order.
        for (int i = 0; i < 2; i++)
        {
            sec.scoreTextMeshList.Add(Child<TextMesh>(Obj("bestScoreBoard" + i, t).transform, "bestScoreText"));
        }

        // One model for each skin's PrefabName: the first worn by the player, the others parked.
        XmlDocument skins = new XmlDocument();
        // Skins come from the SkinData text asset in Resources; each SkinData element under the
        // root, at any depth, yields one model named by its PrefabName attribute.
        skins.LoadXml(Resources.Load<TextAsset>("SkinData").text);
        foreach (XmlElement skin in skins.DocumentElement.GetElementsByTagName("SkinData"))
        {
            // currentPlayerModel is still null only for the first element, so that model is made
            // active under the player and the rest go inactive under playerModels.
            bool worn = sec.currentPlayerModel == null;
            GameObject model = Obj(skin.GetAttribute("PrefabName"), worn ? player : sec.playerModelParent, worn);
            // Each model gets an Animator with a blank Avatar named after the model.
            model.AddComponent<Animator>().avatar = new Avatar { name = model.name };
            if (worn)
            {
                sec.currentPlayerModel = model.transform;
            }
        }
        // Fill runs last, after currentPlayerModel and the other references have been set.
        Fill(sec);
    }

    static void BuildTrack(Transform prefabs)
    {
        GeneratePath gp = Obj("GeneratePath").AddComponent<GeneratePath>();
        gp.pathManagerAllTrans = Obj("PathManager").transform;
        // PathParent is created under PathManager at a fixed local point but is kept in no field.
        Obj("PathParent", gp.pathManagerAllTrans, new Vector3(0, -32, 14));
        // The diamond template is a trigger under Prefabs, and the tunnel below shares it.
        gp.diamonPrefab = Contact("Diamond", prefabs, Vector3.zero);
        // Each road list holds a single template built by Road, tagged FlatRoad or URoad.
        gp.flatRoad_1 = new List<GameObject> { Road("FlatRoad1", "FlatRoad", prefabs) };
        gp.flatRoad_2 = new List<GameObject> { Road("FlatRoad2", "FlatRoad", prefabs) };
        gp.flatRoad_3 = new List<GameObject> { Road("FlatRoad3", "FlatRoad", prefabs) };
        gp.uRoad_1 = new List<GameObject> { Road("URoad1", "URoad", prefabs) };
        gp.uRoad_2 = new List<GameObject> { Road("URoad2", "URoad", prefabs) };

        // The water-ball piece is a solid box tagged WaterBall, with an inactive trigger sign and
        // a Water trigger one unit below its origin.
        GameObject waterBall = Obj("WaterBallRoad", prefabs, true, "WaterBall");
        waterBall.AddComponent<BoxCollider>();
        Obj("sign", waterBall.transform, false).AddComponent<BoxCollider>().isTrigger = true;
        Contact("Water", waterBall.transform, new Vector3(0, -1, 0));
        gp.circleSpecialRoad = new List<GameObject> { waterBall };
        gp.tunnelSpecialRoad = new List<GameObject> { Tunnel(prefabs, gp.diamonPrefab) };
        // The building and cloud templates are plain objects with no collider.
        gp.builingPrefabList = new List<GameObject> { Obj("Building", prefabs) };
        gp.cloundBalloonList = new List<GameObject> { Obj("Cloud", prefabs) };
    }

    // A road piece: its road-type tag, the sign that places the next piece and marks the path, the
    // score line (with a second line beside it), and the hidden boost and pop.
    static GameObject Road(string name, string tag, Transform prefabs)
    {
        GameObject road = Obj(name, prefabs, true, tag);
        road.AddComponent<BoxCollider>();
        Transform t = road.transform;
        // Along the piece's local z the boost trigger sits at 2, the pop at 4 and the sign at 6.
        Obj("sign", t, new Vector3(0, 0, 6)).AddComponent<BoxCollider>().isTrigger = true;
        GameObject line = Obj("scoreLine", t, false);
        // The score line starts hidden, and its mesh has only bounds, 0.2 by 12 by 0.1; scoreLine2
        // is its child, 1.5 to the side, so the two hide together.
        line.AddComponent<MeshFilter>().sharedMesh = new Mesh { name = "scoreLine", bounds = new Bounds(Vector3.zero, new Vector3(0.2f, 12f, 0.1f)) };
        Obj("scoreLine2", line.transform, new Vector3(1.5f, 0, 0));
        // Both start inactive; the boost is a trigger and the pop a solid box, with their tags
        // taken from StringManager.
        Contact(StringManager.Tag_AddSpeed, t, new Vector3(0, 0.5f, 2), true, false);
        Contact(StringManager.Tag_Pop, t, new Vector3(0, 0.5f, 4), false, false);
        return road;
    }

    // The tunnel with TunnelSetting's references and the triggers that PlayerCollisionManager
    // handles, in the order the player passes them.
    static GameObject Tunnel(Transform prefabs, GameObject diamond)
    {
        GameObject tunnel = Obj("Tunnel", prefabs);
        TunnelSetting ts = tunnel.AddComponent<TunnelSetting>();
        Transform t = tunnel.transform;
        // Along local z: TunnelGenerate at 2, TunnelFlatOver at 4, ChangeCamera at 6, the tunnel
        // road at 50 with PassOver a further 50 along it (100), TunnelDestroy at 104,
        // OverTunnelCamera at 110, and this sign at 120, a plain object with no collider.
        Obj("sign", t, new Vector3(0, 0, 120));
        Contact("TunnelGenerate", t, new Vector3(0, 0, 2));
        Transform flatOver = Obj("flatOver", t, new Vector3(0, 0, 4)).transform;
        Contact("TunnelFlatOver", flatOver, Vector3.zero);
        // The camera follow target is a child of flatOver named by
        // StringManager.TunnelCameFollowTrans and carries TunnelCameraTarTransFollow.
        Obj(StringManager.TunnelCameFollowTrans, flatOver).AddComponent<TunnelCameraTarTransFollow>();
        Contact("ChangeCamera", t, new Vector3(0, 0, 6));
        // The tunnel road is a solid box three units down, tagged by
        // StringManager.Tag_Road_TunnelRoad.
        GameObject road = Contact(StringManager.Tag_Road_TunnelRoad, t, new Vector3(0, -3, 50), false);
        Contact("PassOver", road.transform, new Vector3(0, 0, 50));
        Contact("TunnelDestroy", t, new Vector3(0, 0, 104));
        Contact("OverTunnelCamera", t, new Vector3(0, 0, 110));
        MeshRenderer mesh = Child<MeshRenderer>(t, "tunnelMesh");
        mesh.material = new Material { name = "tunnel" };
        ts.tunneltrans = mesh.transform;
        ts.flatPreList = new List<GameObject>();
        // Three inactive flat templates, each with an Obstacle trigger three units below its
        // origin.
        for (int i = 0; i < 3; i++)
        {
            GameObject flat = Obj("tunnelFlat" + i, t, false);
            Contact("Obstacle", flat.transform, new Vector3(0, -3, 0));
            ts.flatPreList.Add(flat);
        }
        // Flat placement points sit at z 20 and 60, and the tunnel's start and end points at z 5
        // and 100.
        ts.flatTransFirst = Obj("flatPosFirst", t, new Vector3(0, -3, 20)).transform;
        ts.flatTrans = Obj("flatPos", t, new Vector3(0, -3, 60)).transform;
        ts.tunnelStartPoint = Obj("tunnelStart", t, new Vector3(0, 0, 5)).transform;
        ts.tunnelEndPoint = Obj("tunnelEnd", t, new Vector3(0, 0, 100)).transform;
        // Two tunnel textures, tunnel0 and tunnel1.
        ts.colorTunnel = new List<Texture>(Textures("tunnel", 2));
        ts.diamonPrefab = diamond;
        return tunnel;
    }
    #endregion
}
