using System.Collections.Generic;
using BlockBlast;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds in code the scene that Unity would load for one level. Prefabs are kept inactive, as
/// assets outside the scene; panels that open later start hidden.
/// </summary>
public static class Scene
{
    /// <summary>
    /// Indexed [x, y], 5 by 5. Each tile sits at local (x, y, 0) under an unparented Board object
    /// at the origin, so its world position is also (x, y, 0).
    /// </summary>
    public static Tile[,] Board;
    public static LightningEffect Effect;
    public static GiftPanel Gift;
    public static FloatingCloud[] Clouds;

    public static void Build()
    {
        // Objects from an earlier Build drop out of the engine's lists, so frames no longer update
        // them and FindObjectsOfType no longer finds them.
        Engine.Clear();

        ReferanceHandler referance = new GameObject("ReferanceHandler").AddComponent<ReferanceHandler>();
        // One sprite for each of the ten PlayObjectColor values 0 to 9, so Balls[(int)subType] in
        // GetSpriteByMainType is in range for every defined colour.
        referance.Balls = new Sprite[10];
        for (int i = 0; i < referance.Balls.Length; i++)
        {
            // The cast gives names such as "BallNone" for 0 and "BallRed" for 1.
            referance.Balls[i] = Blank("Ball" + (PlayObject.PlayObjectColor)i, 100);
        }
        referance.BallBlock = Blank("BallBlock", 100);
        referance.BallIce = Blank("BallIce", 100);
        referance.BallCream = Blank("BallCream", 100);
        // Instantiate wakes a copy only if it is active, so copies of these inactive templates
        // stay asleep until they are activated.
        referance.BallPrefab = Prefab("Ball");
        referance.Lightning = Prefab("Lightning");
        GameObject part = Prefab("LightningPart");
        // 30 pixels at 100 per unit gives the part a 0.3 by 0.3 sprite.
        Child("Sprite", part).AddComponent<SpriteRenderer>().sprite = Blank("LightningPart", 30);
        // The template is inactive, so this Lightning's Awake does not run on it.
        referance.Lightning.AddComponent<Lightning>().lightningPartPrefab = part;

        GameHandler game = new GameObject("GameHandler").AddComponent<GameHandler>();
        game.MoveDownSpeed = 1;
        // Program picks colours from 1 up to this value, which is Red to Yellow.
        game.MaxColor = 4;

        Audio audio = new GameObject("Audio").AddComponent<Audio>();
        // Awake has already run by this point; it only sets the static instance, so Source and
        // Clips can be filled afterwards.
        audio.Source = audio.gameObject.AddComponent<AudioSource>();
        // The name must match the one passed to playSound, which looks clips up by name.
        audio.Clips = new[] { AudioClip.Create("BlockBlast-Lightning", 44100, 1, 44100, false) };

        GameObject instructionsObject = new GameObject("InstructionsPanel");
        // Deactivating before AddComponent holds off the panel's Awake until the panel is first
        // shown.
        instructionsObject.SetActive(false);
        InstructionsPanel instructions = instructionsObject.AddComponent<InstructionsPanel>();
        instructions.BoostParent = Child("Boost", instructionsObject);
        instructions.BringDownParent = Child("BringDown", instructionsObject);
        new GameObject("PanelController").AddComponent<PanelController>().InstructionsPanel = instructions;

        UIStartObjectivesPanel startPanel = new GameObject("UIStartObjectivesPanel").AddComponent<UIStartObjectivesPanel>();
        LevelObjectives objectives = new GameObject("LevelObjectives").AddComponent<LevelObjectives>();
        for (int i = 0; i < 4; i++)
        {
            GameObject icon = Child("Objective" + i, objectives.gameObject);
            // The four icons sit at x -3, -1, 1 and 3, with y 8.
            icon.transform.localPosition = new Vector3(-3 + 2 * i, 8, 0);
            objectives.ObjectivesImagesUI.Add(icon.AddComponent<Image>());
            objectives.ObjectivesTextsUI.Add(Child("Count", icon).AddComponent<Text>());
            GameObject tick = Child("Tick", icon);
            // Ticks start hidden.
            tick.SetActive(false);
            objectives.ObjectivesImagesVUI.Add(tick);

            GameObject startIcon = Child("StartObjective" + i, startPanel.gameObject);
            objectives.StartObjectivesImagesUI.Add(startIcon.AddComponent<Image>());
            objectives.StartObjectivesTextsUI.Add(Child("Count", startIcon).AddComponent<Text>());
        }
        objectives.Finger = Child("Finger", objectives.gameObject);
        objectives.Finger.SetActive(false);

        Board = new Tile[5, 5];
        GameObject board = new GameObject("Board");
        for (int x = 0; x < 5; x++)
        {
            for (int y = 0; y < 5; y++)
            {
                GameObject cell = Child("Tile" + x + "_" + y, board);
                cell.transform.localPosition = new Vector3(x, y, 0);
                Board[x, y] = cell.AddComponent<Tile>();
                Board[x, y].X = x;
                Board[x, y].Y = y;
            }
        }

        GameObject effect = new GameObject("LightningEffect");
        effect.SetActive(false);
        Child("Sprite", effect).AddComponent<SpriteRenderer>().sprite = Blank("LightningCentre", 100);
        // 100 pixels gives a 1 by 1 unit centre sprite.
        Effect = effect.AddComponent<LightningEffect>();

        GameObject gift = new GameObject("GiftPanel");
        gift.SetActive(false);
        Gift = gift.AddComponent<GiftPanel>();

        // Passing typeof(RectTransform) gives the object a RectTransform, which the cast below
        // needs.
        GameObject sky = new GameObject("CloudsPanel", typeof(RectTransform));
        sky.SetActive(false);
        ((RectTransform)sky.transform).sizeDelta = new Vector2(800, 200);
        Clouds = new FloatingCloud[2];
        for (int i = 0; i < Clouds.Length; i++)
        {
            GameObject cloud = new GameObject("Cloud" + i, typeof(RectTransform));
            // With false, localPosition is kept, so the x set next is measured relative to the
            // sky.
            cloud.transform.SetParent(sky.transform, false);
            ((RectTransform)cloud.transform).sizeDelta = new Vector2(200, 100);
            // The two clouds start at opposite sides, -499 and 499.
            cloud.transform.localPosition = new Vector3(i == 0 ? -499 : 499, 0, 0);
            Clouds[i] = cloud.AddComponent<FloatingCloud>();
        }

        GameObject store = new GameObject("IAPController");
        store.AddComponent<IAPController>();
        // Paid is false by default, so a purchase's action does not run.
        store.AddComponent<IAPMobile>();
    }

    /// <summary>
    /// The sprite is pixels/100 units on each side: 100 gives 1 by 1, 30 gives 0.3 by 0.3.
    /// </summary>
    static Sprite Blank(string name, int pixels)
    {
        Sprite sprite = Sprite.Create(new Texture2D(pixels, pixels), new Rect(0, 0, pixels, pixels), new Vector2(0.5f, 0.5f));
        sprite.name = name;
        return sprite;
    }

    static GameObject Prefab(string name)
    {
        GameObject prefab = new GameObject(name);
        prefab.SetActive(false);
        return prefab;
    }

    static GameObject Child(string name, GameObject parent)
    {
        GameObject child = new GameObject(name);
        // With false, localPosition stays zero, so the child starts at its parent's position.
        child.transform.SetParent(parent.transform, false);
        return child;
    }
}
