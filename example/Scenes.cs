/*
 * Builds each scene as a tree of GameObjects in code. Fill makes, by reflection, a child object or
 * placeholder sprite for each public field a script declares and leaves unset. Each builder then
 * moves those children under their parents with Under, hides pages by zero scale with Hide or
 * turns objects off with Deactivate, and sets starting values. Builders run while Engine.LoadScene
 * holds off Awake, so scripts wake only after the whole tree and its fields are in place. The Menu
 * also builds the Ads object with the ad scripts, when no active one exists.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

// The scenes, built in code as a designer sets them in Unity: each unset field of a script gets a
// child named after it; pages are hidden until shown (scaled to zero or inactive).
public static class Scenes
{
    public static void BuildMenu()
    {
        // Tagged MainCamera so that Camera.main, which needs the tag, finds it.
        MainCamera();
        GameObject menuObject = new GameObject("Menu");
        menuObject.AddComponent<AudioSource>();
        Menu menu = menuObject.AddComponent<Menu>();
        // Eleven sprites each, named spinner0 to spinner10 and dots0 to dots10; Fill ignores array
        // fields, so these are set by hand.
        menu.sprite_spinner = Sprites("spinner");
        menu.sprite_dots = Sprites("dots");
        // Only fields still null get a child, so the values set above are kept.
        Fill(menu);
        // With an Animator whose Index is unset, Host.IsShown counts these as hidden until a
        // script sets Index to a nonzero value.
        foreach (GameObject animated in new[] { menu.spinner_Menu, menu.fidgetText_Menu, menu.spinnerText_Menu, menu.settingsBtn_Menu,
            menu.backBtn, menu.spinner_PS, menu.spinnerdot_PS, menu.pre_PS, menu.next_PS, menu.coins_PS })
            animated.AddComponent<Animator>();
        // Hidden pages are only scaled to zero and stay active, so their scripts still wake and
        // update, unlike the objects turned off below.
        Hide(menu.withFriend_Menu, menu.playBtn_menu, menu.moreGames_menu, menu.settings_Panel, menu.panelT_Store, menu.claim_PS,
            menu.more_PS, menu.playWithF_PS, menu.play_P, menu.lockObj, menu.exitPage, menu.page_successfulUnlockSpinner,
            menu.page_noCoinsAvailable, menu.page_successfullyGetCoins);
        Deactivate(menu.loadingObj, menu.fadeObj, menu.valid, menu.invalid);
        // The sign-in image starts with the signInG sprite that Fill made.
        menu.signInImage.sprite = menu.signInG;
        // Under moves an object Fill made beside the others into its page, so it hides and shows
        // with that parent; its local position is kept.
        Under(menu.spinner_PS, menu.player_Image);
        Under(menu.spinnerdot_PS, menu.playerDot_Image);
        Under(menu.lockObj, menu.priceText_Spinner);
        Under(menu.loadingObj, menu.loadingText);
        Under(menu.settings_Panel, menu.SoundImage, menu.MusicImage);
        // Ten store buttons, numbered 1 to 10 in spinnerNo, each under panelT_Store with its own
        // fields filled under its own object.
        for (int i = 1; i <= 10; i++)
        {
            SpinnerButtons spinnerButton = Add<SpinnerButtons>("SpinnerButton" + i, menu.panelT_Store);
            spinnerButton.spinnerNo = i;
            Fill(spinnerButton);
        }
        // GameObject.Find sees only active objects; an Ads object still present from an earlier
        // load is reused, so the ad scripts are not built twice.
        if (!GameObject.Find("Ads"))
            BuildAds();
    }

    // The ads and services object, kept across scenes once the Menu has built it.
    static void BuildAds()
    {
        GameObject ads = new GameObject("Ads");
        ads.AddComponent<JAllCalls>();
        // The default XML is the same shipped ServerXML.xml that Host points JAds at.
        ads.AddComponent<JAdController>().defaultXml = new TextAsset(File.ReadAllText(Path.Combine(Host.DataFolder, "ServerXML.xml")));
        ads.AddComponent<JApplovin>();
        JMoreGamesManager houseAds = ads.AddComponent<JMoreGamesManager>();
        ads.AddComponent<JFacebook>();
        ads.AddComponent<JGoogleAds>();
        ads.AddComponent<JUnityAds>();
        ads.AddComponent<JIronSourceAds>();
        ads.AddComponent<JGoogleServices>();
        ads.AddComponent<JInApp>();
        // Only the house-ads manager gets its fields filled; the other services get no children.
        Fill(houseAds);
        // The ad camera and canvas start off, and the pages below start inactive, so no ad shows
        // until a script opens one.
        houseAds.adsCam.enabled = false;
        houseAds.adCanvas.enabled = false;
        Under(houseAds.adCanvas.gameObject, houseAds.exit1Page, houseAds.exit2Page, houseAds.moregamePage, houseAds.bigAdPage, houseAds.smallAdBanner);
        Deactivate(houseAds.exit1Page, houseAds.exit2Page, houseAds.moregamePage, houseAds.bigAdPage, houseAds.smallAdBanner);
        // A page with one icon gets a child with the bare name; with more, they are numbered from
        // 1, e.g. MoreGameIcon1 to MoreGameIcon4 on the more-games page.
        houseAds.moreGamesIcon = Icons("MoreGameIcon", 4, houseAds.moregamePage);
        houseAds.featureGameIcon = Icons("FeatureGameIcon", 1, houseAds.moregamePage)[0];
        houseAds.exit1GameIcon = Icons("ExitGameIcon", 1, houseAds.exit1Page)[0];
        houseAds.exit2GameIcon = Icons("Exit2GameIcon", 3, houseAds.exit2Page);
        houseAds.bigAdIcon = Icons("BigAdIcon", 1, houseAds.bigAdPage)[0];
        houseAds.smallAdIcon = Icons("SmallAdIcon", 1, houseAds.smallAdBanner)[0];
    }

    // InGame and InGame2: one spinner of 0 to 11 is shown and spun with swipes.
    public static void BuildSpinGame()
    {
        GameManager gm = GameManagerObject();
        GameObject spinners = new GameObject("Spinners");
        // Twelve slots, index 0 to 11, each holding a Spinner group and the SpriteRenderer of its
        // Body.
        gm.spinners = new GameObject[12];
        gm.spinner_allSprite = new SpriteRenderer[12];
        for (int i = 0; i < 12; i++)
        {
            gm.spinners[i] = Add("Spinner" + i, spinners);
            // All start inactive, so none shows or updates until a script activates one.
            gm.spinners[i].SetActive(false);
            // The Body child carries the physics, collider, renderer and handlers; its parent only
            // groups it.
            GameObject body = Add("Body", gm.spinners[i]);
            body.AddComponent<Rigidbody2D>();
            body.AddComponent<SpinnerHandler>();
            body.AddComponent<CircleCollider2D>();
            gm.spinner_allSprite[i] = body.AddComponent<SpriteRenderer>();
            body.AddComponent<SwipeHandler>();
        }
        // The spin gauge starts empty.
        gm.spinFillAmount.fillAmount = 0;
        gm.spinFillAmount.gameObject.AddComponent<FilledAnimator>();
        Under(gm.upgradePanel, gm.speedPriceText, gm.greasePriceText);
        gm.upgradePanel.transform.localPosition = new Vector3(-178, 0);
        gm.fadeObjUpgrade.SetActive(false);
        // The score-beat object gets a target, a child of GameManager at (0, 200) in local space.
        MoveTo moveTo = gm.scoreBeatObj.AddComponent<MoveTo>();
        moveTo.moveToObj = Add("scoreBeatPlace", gm.gameObject).transform;
        moveTo.moveToObj.localPosition = new Vector3(0, 200);
    }

    // InGame3: spinners 0 to 11 with FidgetPlayer on a field of dots; the field is a world-space
    // canvas scaled to a hundredth.
    public static void BuildArena()
    {
        // At a scale of 0.01, grid steps of 1000 are 10 world units apart. A spinner of scale 50
        // has a lossy scale of 0.5, so its collider of radius 1 reaches 0.5 and its detector of
        // radius 3 reaches 1.5.
        GameObject field = new GameObject("Field");
        field.transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
        // The four names are fields Fill leaves null in this scene; the arena has no upgrade
        // panel.
        GameManager gm = GameManagerObject("speedPriceText", "greasePriceText", "upgradePanel", "fadeObjUpgrade");
        gm.spinners = new GameObject[12];
        gm.spinner_allSprite = new SpriteRenderer[12];
        for (int i = 0; i < 12; i++)
        {
            GameObject spinner = gm.spinners[i] = Add("Spinner" + i, field);
            spinner.SetActive(false);
            spinner.tag = "Spinners";
            spinner.transform.localScale = new Vector3(50, 50, 50);
            // Drag 0.5 divides the velocity each frame by 1 + dt × 0.5, about 1.0167 at 1/30 s.
            spinner.AddComponent<Rigidbody2D>().drag = 0.5f;
            spinner.AddComponent<CircleCollider2D>().radius = 1;
            // The body and its detector child both carry a FidgetPlayerCollider, told apart by
            // colliderType: Eat here, Detection below.
            spinner.AddComponent<FidgetPlayerCollider>().colliderType = "Eat";
            gm.spinner_allSprite[i] = spinner.AddComponent<SpriteRenderer>();
            FidgetPlayer player = spinner.AddComponent<FidgetPlayer>();
            Fill(player);
            player.sizeTxt.text = "1";
            player.playerName.text = "YOU";
            CircleCollider2D detector = player.detector.AddComponent<CircleCollider2D>();
            detector.radius = 3;
            // The detector is a trigger, so its overlaps raise OnTriggerEnter2D on both sides
            // rather than collisions.
            detector.isTrigger = true;
            player.detector.AddComponent<FidgetPlayerCollider>().colliderType = "Detection";
        }
        // x takes 10 values and y takes 11, giving 110 dots from (-5000, -6000) to (4000, 4000) in
        // field space.
        for (int x = -5000; x <= 4000; x += 1000)
            for (int y = -6000; y <= 4000; y += 1000)
            {
                GameObject dot = Add("Dot", field);
                dot.tag = "dots";
                dot.transform.localPosition = new Vector3(x, y);
                dot.transform.localScale = new Vector3(30, 30, 30);
                // Dots have triggers but no Rigidbody2D, so they meet only bodies, and each
                // meeting raises OnTriggerEnter2D.
                dot.AddComponent<CircleCollider2D>().isTrigger = true;
                dot.AddComponent<SpriteRenderer>();
            }
    }

    static GameManager GameManagerObject(params string[] unused)
    {
        // Both game scenes get a camera carrying PlayerCam.
        MainCamera().AddComponent<PlayerCam>();
        GameObject gmObject = new GameObject("GameManager");
        gmObject.AddComponent<AudioSource>();
        GameManager gm = gmObject.AddComponent<GameManager>();
        // Made by hand because Fill does not handle arrays.
        gm.inGameContent = new[] { Add("InGameContent", gmObject) };
        // Field names passed in unused are left null by Fill.
        Fill(gm, unused);
        // The HUD texts and gauge move under InGameContent, so they follow that object.
        Under(gm.inGameContent[0], gm.coinsTxt_InGame, gm.spinTxt_InGame, gm.xType_InGame, gm.swipe_LimitTxt, gm.spinFillAmount);
        Under(gm.levelComObj, gm.rewardTxt_N, gm.spinTxt, gm.bestTxt, gm.player1SpinsText, gm.player2SpinsText, gm.winnerNameText,
            gm.sizeText, gm.bestSizeText, gm.coinsTxt);
        // These AudioSources start disabled.
        gm.levelComObj.AddComponent<AudioSource>().enabled = false;
        gm.effectObj.AddComponent<AudioSource>().enabled = false;
        Under(gm.loadingObj, gm.loadingText);
        // These start inactive until a script turns them on.
        Deactivate(gm.levelComObj, gm.pauseObj, gm.loadingObj, gm.coinsObjs, gm.scoreBeatObj, gm.effectObj, gm.targetReached);
        gm.coinsObjToMove.transform.localPosition = new Vector3(300, 500);
        Hide(gm._page_insufficentCoins, gm._page_successfullyGetCoins, gm._pageSuccessfullyUpgraded);
        return gm;
    }

    static GameObject MainCamera()
    {
        GameObject camera = new GameObject("Main Camera") { tag = "MainCamera" };
        camera.AddComponent<Camera>();
        return camera;
    }

    static GameObject Add(string name, GameObject parent)
    {
        GameObject go = new GameObject(name);
        // A new child keeps localPosition zero, so it sits on its parent.
        go.transform.parent = parent.transform;
        return go;
    }

    static T Add<T>(string name, GameObject parent) where T : Component
    {
        return Add(name, parent).AddComponent<T>();
    }

    // Each unset object, component or sprite field of the script gets a child or sprite named after it.
    static void Fill(Component script, params string[] unused)
    {
        // With DeclaredOnly and Public, inherited and private fields are never filled.
        foreach (FieldInfo field in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
        {
            // A field is skipped when it is already set, named in unused, or marked
            // HideInInspector.
            if (field.GetValue(script) != null || unused.Contains(field.Name) || field.IsDefined(typeof(HideInInspector)))
                continue;
            // A GameObject field gets an empty child named after it, a component field gets a
            // child carrying that component, and a Sprite field gets a sprite of that name outside
            // the scene; other types are untouched.
            if (field.FieldType == typeof(GameObject))
                field.SetValue(script, Add(field.Name, script.gameObject));
            else if (typeof(Component).IsAssignableFrom(field.FieldType))
                field.SetValue(script, Add(field.Name, script.gameObject).AddComponent(field.FieldType));
            else if (field.FieldType == typeof(Sprite))
                field.SetValue(script, new Sprite { name = field.Name });
        }
    }

    static Sprite[] Sprites(string name)
    {
        // Eleven sprites, name0 to name10.
        return Enumerable.Range(0, 11).Select(i => new Sprite { name = name + i }).ToArray();
    }

    static MoreGameIcon[] Icons(string name, int count, GameObject page)
    {
        return Enumerable.Range(1, count)
            .Select(i => new MoreGameIcon { adImage = Add<Image>(count == 1 ? name : name + i, page) }).ToArray();
    }

    static void Under(GameObject parent, params Component[] children)
    {
        // Reparenting keeps localPosition, so the child's world position follows its new parent.
        foreach (Component child in children)
            child.transform.parent = parent.transform;
    }

    static void Under(GameObject parent, params GameObject[] children)
    {
        foreach (GameObject child in children)
            child.transform.parent = parent.transform;
    }

    static void Hide(params GameObject[] pages)
    {
        foreach (GameObject page in pages)
            page.transform.localScale = new Vector3(0, 0, 0);
    }

    static void Deactivate(params GameObject[] objects)
    {
        foreach (GameObject go in objects)
            go.SetActive(false);
    }
}
