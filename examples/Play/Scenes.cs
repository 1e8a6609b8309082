// The engine's part of the game: builds each scene in code with the objects and wiring its scripts
// read, as Unity would load them from the scene files. Objects are named after the fields that hold them.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>The objects that `show` reports as panels while they are active.</summary>
    public static readonly HashSet<string> panels = new HashSet<string>();

    /// <summary>The panels the scripts raise to block input: while one is active, `click` refuses.</summary>
    public static readonly HashSet<string> covers = new HashSet<string> { "lockScene", "lockScreen", "img_lock_scene", "loading" };

    /// <summary>Registers the six scenes in build order.</summary>
    public static void Register()
    {
        // Each scene name is paired with the method that builds its objects, in the order the
        // scenes are numbered.
        SceneManager.AddScene(SceneName.SCENE_START, BeginScene);
        SceneManager.AddScene(SceneName.SCENE_CHARACTER_SELECTION, SelectCharacter);
        SceneManager.AddScene(SceneName.SCENE_SONG_SELECTION, SelectSong);
        SceneManager.AddScene(SceneName.SCENE_MAIN_PLAY, MainPlay);
        SceneManager.AddScene(SceneName.TUTORIAL, TutorialScene);
        // "AdsGame" has an empty builder, so this code creates no objects for it.
        SceneManager.AddScene("AdsGame", () => { });
    }

    static void BeginScene()
    {
        Camera();
        GameObject audio = Obj("AudioManager");
        audio.AddComponent<DontDestroyOnLoad>();
        // The manager has one entry, the CharacterSelect sound. If the WAV file is missing,
        // Resources.Load returns null and the clip is null.
        audio.AddComponent<AudioManager>().gameAudios = new[] { new AudioManager.GameAudio
        {
            clip = Resources.Load<AudioClip>("Sounds/CharacterSelect"), name = AudioName.CharacterSelect, type = AudioType.Sound,
        } };

        var start = Obj<StartSceneController>("StartSceneController");
        start.btn_start = Button("btn_start");
        start.btn_info = Button("btn_info");
        start.btn_open_popup_exit_confirm = Button("btn_open_popup_exit_confirm");
        // The popup starts inactive; btn_cancel and btn_ok are its children, so they are hidden
        // with it.
        start.popupExitConfirm = Panel("popupExitConfirm", null, false);
        start.btn_cancel = Button("btn_cancel", start.popupExitConfirm.transform);
        start.btn_ok = Button("btn_ok", start.popupExitConfirm.transform);
        // lockScene starts inactive and is listed in covers, so click refuses only while a script
        // turns it on.
        start.lockScene = Panel("lockScene", null, false);
        // toturial is left active, so it and btn_ok_toturial show from the first frame.
        start.toturial = Panel("toturial");
        start.btn_ok_toturial = Button("btn_ok_toturial", start.toturial.transform);
    }

    static void SelectCharacter()
    {
        Camera();
        // Resources caches each asset by path, so every scene that loads "Datas/Characters" gets
        // the same CharacterData object.
        var characters = Resources.Load<CharacterData>("Datas/Characters");
        Transform prefabs = Prefabs();

        // The item sits under the inactive prefabs holder, so only the clones made from it run;
        // its size of 200 by 200 is copied into those clones.
        var item = Obj<CharacterUISelection>("CharacterItem", prefabs);
        item.GetComponent<RectTransform>().sizeDelta = new Vector2(200, 200);
        item.btnClick = Button("btn_character", item.transform);
        // The avatar is the Image that Button added to the button's own object, not a separate
        // child.
        item.avatar = item.btnClick.GetComponent<Image>();
        item.lockGO = Panel("lock", item.transform);
        item.content = Obj("content", item.transform);
        item.outlineSelected = Image("outlineSelected", item.transform, "outline").gameObject;
        // The selection outline starts hidden.
        item.outlineSelected.SetActive(false);
        item.anim = item.gameObject.AddComponent<Animator>();

        var view = Obj<CharacterSelectionView>("CharacterSelectionView");
        view.itemPrefab = item.gameObject;
        var scroll = Obj<ScrollRect>("scrollRect");
        // This scroll is horizontal only, unlike the song and ranking lists, which scroll only
        // vertically.
        scroll.vertical = false;
        view.container = Obj("container", scroll.transform);
        scroll.content = view.container.GetComponent<RectTransform>();
        view.imgCharPreview = Image("imgCharPreview", view.transform);
        view.animCharPreview = view.imgCharPreview.gameObject.AddComponent<Animator>();
        view.imgInfoPreview = Image("imgInfoPreview", view.transform);
        view.animInfoPreview = view.imgInfoPreview.gameObject.AddComponent<Animator>();
        view.imgBgPreview1 = Image("imgBgPreview1", view.transform, "bg_preview1");
        view.imgBgPreview2 = Image("imgBgPreview2", view.transform, "bg_preview2");
        view.btnSelected = Button("btnSelected", view.transform);
        view.animBtnSelected = view.btnSelected.gameObject.AddComponent<Animator>();
        view.sprBuy = new Sprite("spr_buy");
        view.sprUnlock = new Sprite("spr_unlock");
        view.btnBack = Button("btnBack", view.transform);
        // lockScreen starts inactive and is listed in covers.
        view.lockScreen = Panel("lockScreen", null, false);

        var voice = Obj<CharacterVoiceController>("voiceController");
        // There is one voice entry per character in the data, named character0, character1 and so
        // on.
        voice.characterAudio = new CharacterVoiceController.CharacterAudio[characters.list.Count];
        for (int i = 0; i < characters.list.Count; i++)
            voice.characterAudio[i].name = "character" + i;

        var picker = Obj<CharacterSelectionScrollView>("CharacterSelectionScrollView");
        picker.charData = characters;
        picker.view = view;
        picker.voiceController = voice;
        picker.scrollRect = scroll;
    }

    static void SelectSong()
    {
        Camera();
        var songs = Resources.Load<SongList>("Datas/Songs");
        var characters = Resources.Load<CharacterData>("Datas/Characters");
        Transform prefabs = Prefabs();

        var item = Obj<SongUISelection>("SongItem", prefabs);
        // The song list scrolls vertically, so if its container holds clones of this item,
        // ScrollSnapRect takes their height of 200 as the page height.
        item.GetComponent<RectTransform>().sizeDelta = new Vector2(600, 200);
        item.btnClick = Button("btn_song", item.transform);
        item.avatar = item.btnClick.GetComponent<Image>();
        item.icon_thumb = Image("icon_thumb", item.transform);

        var view = Obj<SongSelectionView>("SongSelectionView");
        view.itemPrefab = item.gameObject;
        var scroll = Obj<ScrollRect>("scrollSnapRect");
        // With horizontal off, ScrollSnapRect measures and snaps along y.
        scroll.horizontal = false;
        view.container = Obj("container", scroll.transform);
        scroll.content = view.container.GetComponent<RectTransform>();
        view.imgBgPreview = Image("imgBgPreview", view.transform);
        view.btnSelected = Button("btnSelected", view.transform);
        view.animBtnSelected = view.btnSelected.gameObject.AddComponent<Animator>();
        view.btnBack = Button("btnBack", view.transform);
        view.img_thumb_status = Image("img_thumb_status", view.transform);
        // img_lock_scene starts inactive and is listed in covers.
        view.img_lock_scene = Panel("img_lock_scene", null, false);

        var viewData = Obj<SongSelectionViewData>("SongSelectionViewData");
        viewData.btn_lock = new Sprite("btn_lock");
        viewData.btn_play = new Sprite("btn_play");
        viewData.icon_thumb_lock = new Sprite("icon_thumb_lock");
        viewData.icon_thumb_play = new Sprite("icon_thumb_play");

        var info = Obj<SongInfoView>("SongInfoView");
        info.txtSongName = Text("txtSongName", info.transform);
        info.txtSinger = Text("txtSinger", info.transform);
        info.txtLevel = Text("txtLevel", info.transform);
        info.txtHightscore = Text("txtHightscore", info.transform);
        // The info view gets an array holding one five-star LevelView.
        info.levelView = new[] { Stars(info.transform) };
        var infoData = Obj<SongInfoViewData>("SongInfoViewData");
        infoData.img_status_lock = new Sprite("img_status_lock");
        infoData.img_status_play = new Sprite("img_status_play");
        infoData.img_lemon_on = new Sprite("img_lemon_on");
        infoData.img_lemon_off = new Sprite("img_lemon_off");

        GameObject fadeObject = Obj("songFade");
        fadeObject.AddComponent<AudioSource>();
        // SongFade is added to the same object as the AudioSource.
        var fade = fadeObject.AddComponent<SongFade>();
        fade.songData = songs;

        var confirm = Obj<PopupSongConfirm>("popupSongConfirm", null, false);
        // The popup is built with Obj rather than Panel, so its name is added to panels by hand.
        panels.Add(confirm.name);
        confirm.songFade = fade;
        confirm.txtSongName = Text("txtSongName", confirm.transform);
        confirm.txtSinger = Text("txtSinger", confirm.transform);
        confirm.levelView = Stars(confirm.transform);
        confirm.btnOk = Button("btnOk", confirm.transform);
        confirm.btnCancel = Button("btnCancel", confirm.transform);
        confirm.btnRanking = Button("btnRanking", confirm.transform);

        var selection = Obj<SongSelection>("SongSelection");
        selection.songData = songs;
        selection.characterData = characters;
        selection.songFade = fade;
        selection.view = view;
        selection.viewData = viewData;
        selection.viewInfo = info;
        selection.viewInfoData = infoData;
        // ScrollSnapRect is added after the ScrollRect already exists on the same object, which
        // ScrollSnapRect looks up in Awake.
        selection.scrollSnapRect = scroll.gameObject.AddComponent<ScrollSnapRect>();
        selection.popupSongConfirm = confirm;
        // Each call to Ranking builds a new popup and its own RankItem prefab under this scene's
        // holder.
        selection.popupRanking = Ranking(characters, prefabs);
        selection.notification = Notification();
        selection.inAppPurchase = Obj<InAppPurchase>("inAppPurchase");
        selection.inAppPurchase.songSelection = selection;
        // "loading" starts inactive and is listed in covers.
        selection.loading = Panel("loading", null, false);
    }

    static void MainPlay()
    {
        Camera();
        var characters = Resources.Load<CharacterData>("Datas/Characters");
        Transform prefabs = Prefabs();
        // The touch effect is a prefab under the inactive holder; both the pooled notes and the
        // special taps are given it to clone.
        GameObject effect = Obj("TouchEffect", prefabs);
        effect.AddComponent<SpriteRenderer>();
        Pool(prefabs, effect);

        var song = Obj<AudioSource>("song");
        var play = Obj<PlayNoteSong>("PlayNoteSong");
        // Passing a null parent makes the circles roots, at x = 1.5, 2.5, 3.5 and 4.5.
        play.listRadius = Circles(null);
        play.specialTaps = SpecialTaps(effect, false);
        play.audio = song;
        play.isDelay = true;

        var input = Obj<InputDetect>("inputDetect");
        GameObject pausePopup = Panel("pausePopup", null, false);
        // The pause popup's only text reads "PAUSE"; it starts hidden with the popup.
        Text("txtPause", pausePopup.transform, "PAUSE");
        var pause = Obj<PauseButtonUI>("PauseButtonUI");
        pause.inputDetect = input.gameObject;
        // btnPause carries no script of its own; its only listener hands the popup to
        // PauseButtonUI.ClickPause.
        Button("btnPause").onClick.AddListener(() => pause.ClickPause(pausePopup));

        var setup = Obj<GameSetup>("GameSetup");
        setup.songAudio = song;
        // The finish panel is built inactive, so GameSetup holds a hidden object.
        setup.finishPanel = FinishPanel(characters, prefabs).gameObject;
    }

    static void TutorialScene()
    {
        Camera();
        Transform prefabs = Prefabs();
        GameObject effect = Obj("TouchEffect", prefabs);
        effect.AddComponent<SpriteRenderer>();
        Pool(prefabs, effect);

        var tutorial = Obj<Tutorial>("Tutorial");
        // The circles are children of this inactive holder, so they start inactive with it.
        tutorial.circles = Obj("circles", null, false);
        tutorial.listRadius = Circles(tutorial.circles.transform);
        tutorial.specialTaps = SpecialTaps(effect, true);
        tutorial.inputDetect = Obj<InputDetect>("inputDetect");
        tutorial.stopScenelayout = Panel("stopScenelayout", null, false);
        // The pointer icon is a root object with the point_icon sprite, hidden at the start.
        tutorial.pointIcon = Image("pointIcon", null, "point_icon").gameObject;
        tutorial.pointIcon.SetActive(false);
        tutorial.blackScene = Obj("blackScene");
        tutorial.blackScene.AddComponent<Animator>();
        Button next = Button("nextbutton");
        // The next button calls tutorial.PlayNextScene and starts hidden.
        next.onClick.AddListener(tutorial.PlayNextScene);
        tutorial.nextbutton = next.gameObject;
        tutorial.nextbutton.SetActive(false);
    }

    static FinishPanelUI FinishPanel(CharacterData characters, Transform prefabs)
    {
        // The finish panel is an inactive root listed in panels; everything below is built inside
        // it unless it is made with a null parent.
        GameObject panel = Panel("finishPanel", null, false);
        var finish = panel.AddComponent<FinishPanelUI>();
        finish.characterData = characters;
        finish.characterImage = Image("characterImage", panel.transform);
        finish.songName = Text("songName", panel.transform);
        finish.singerName = Text("singerName", panel.transform);
        // Here i runs from 1 to 5 to name difficult1 to difficult5, so the list index is i − 1.
        // Each image is set to alpha 0.5, which show reports as a colour.
        for (int i = 1; i <= 5; i++)
        {
            finish.difficultLists.Add(Image("difficult" + i, panel.transform, "difficult"));
            finish.difficultLists[i - 1].color = new Color(1f, 1f, 1f, 0.5f);
        }
        finish.perfectText = Text("perfectText", panel.transform);
        finish.goodText = Text("goodText", panel.transform);
        finish.badText = Text("badText", panel.transform);
        finish.missText = Text("missText", panel.transform);
        finish.scoreText = Text("scoreText", panel.transform);
        finish.btnOk = Button("btnOk", panel.transform);
        finish.btnRanking = Button("btnRanking", panel.transform);
        finish.btnInputRanking = Button("btnInputRanking", panel.transform);
        finish.charVoiceResult = Obj<CharacterVoiceResult>("charVoiceResult", panel.transform);
        // The new-high-score panel holds btnFireworks; it and the three fireworks panels all start
        // inactive.
        finish.newhighScore = Panel("newhighScore", panel.transform, false);
        finish.btnFireworks = Button("btnFireworks", finish.newhighScore.transform);
        finish.fireworks1 = Panel("fireworks1", panel.transform, false);
        finish.fireworks2 = Panel("fireworks2", panel.transform, false);
        finish.fireworks3 = Panel("fireworks3", panel.transform, false);
        // The popupRanking and notification built here are new objects, separate from those in
        // song selection.
        finish.popupRanking = Ranking(characters, prefabs);
        finish.notification = Notification();
        finish.loading = Panel("loading", null, false);

        // The name popup is an inactive root registered as a panel. Its buttons are named
        // btnOkName and btnCancelName, so "click btnOk" reaches the finish panel's button, not
        // this one.
        var input = Obj<InputUserNameRanking>("inputUserNameRanking", null, false);
        panels.Add(input.name);
        // This InputField is the one that "type inputName TEXT" fills.
        input.inputName = Obj<InputField>("inputName", input.transform);
        input.txtMessage = Text("txtMessage", input.transform);
        input.btnOk = Button("btnOkName", input.transform);
        input.btnCancel = Button("btnCancelName", input.transform);
        finish.inputUserNameRanking = input;
        return finish;
    }

    static PopupRanking Ranking(CharacterData characters, Transform prefabs)
    {
        var item = Obj<PlayerUIRankSelection>("RankItem", prefabs);
        item.GetComponent<RectTransform>().sizeDelta = new Vector2(600, 80);
        // The highlight Image on the item's root starts disabled, so show leaves it out until a
        // script enables it.
        Image highlight = item.gameObject.AddComponent<Image>();
        highlight.sprite = new Sprite("highlight");
        highlight.enabled = false;
        item.img_avatar = Image("img_avatar", item.transform);
        item.img_icon_rank = Image("img_icon_rank", item.transform);
        item.img_icon_rank.gameObject.SetActive(false);
        item.txt_rank = Text("txt_rank", item.transform);
        item.txt_name = Text("txt_name", item.transform);
        item.txt_score = Text("txt_score", item.transform);

        // The popup starts as an inactive root registered as a panel.
        var popup = Obj<PopupRanking>("popupRanking", null, false);
        panels.Add(popup.name);
        popup.characterData = characters;
        popup.itemPrefabs = item.gameObject;
        popup.btnExit = Button("btnExit", popup.transform);
        popup.btnFindMyRanking = Button("btnFindMyRanking", popup.transform);
        popup.scrollRect = Obj<ScrollRect>("scrollRect", popup.transform);
        popup.scrollRect.horizontal = false;
        // The list content stacks its items vertically with 10 units between them.
        var content = Obj<VerticalLayoutGroup>("content", popup.scrollRect.transform);
        content.spacing = 10;
        popup.content = content.transform;
        popup.scrollRect.content = content.GetComponent<RectTransform>();
        // The three sprites are in rank order: top1, top2, top3.
        popup.sprTop3 = new[] { new Sprite("top1"), new Sprite("top2"), new Sprite("top3") };
        return popup;
    }

    static Message Notification()
    {
        var message = Obj<Message>("notification", null, false);
        panels.Add(message.name);
        // The title, content and yes/no buttons sit under the popup child, not directly under the
        // notification.
        message.popup = Obj("popup", message.transform);
        message.title = Text("title", message.popup.transform);
        message.content = Text("content", message.popup.transform);
        message.btnYes = Button("btnYes", message.popup.transform);
        message.btnNo = Button("btnNo", message.popup.transform);
        return message;
    }

    /// <summary>The Note prefab (child 0 a ring, child 1 the tap) and the four judgement texts, in PoolID order.</summary>
    static void Pool(Transform prefabs, GameObject effect)
    {
        // Children are created in order, so ring is child 0 and tap is child 1, as the summary
        // states.
        GameObject note = Obj("Note", prefabs);
        var data = note.AddComponent<DataTap>();
        data.time = 1f;
        GameObject ring = Obj("ring", note.transform);
        ring.AddComponent<SpriteRenderer>();
        // The ring's ChangedColor reads the same DataTap that the tap uses.
        ring.AddComponent<ChangedColor>().dataTap = data;
        var tap = Obj<TapSystem>("tap", note.transform);
        tap.gameObject.AddComponent<CircleCollider2D>().radius = 0.5f;
        tap.data = data;
        tap.touchEffectPrefab = effect;

        var pool = Obj<PoolingSystem>("PoolingSystem");
        // PoolingSystem indexes this array by (int)PoolID, so the order must stay Note, GreatText,
        // NiceText, BadText, MissText: PoolID.BadText = 3 picks the text reading "Bad".
        pool.prefabs = new[] { note, Text("GreatText", prefabs, "Great").gameObject, Text("NiceText", prefabs, "Nice").gameObject,
            Text("BadText", prefabs, "Bad").gameObject, Text("MissText", prefabs, "Miss").gameObject };
    }

    /// <summary>Four circles, their radii on the positive x axis.</summary>
    static List<Transform> Circles(Transform parent)
    {
        var circles = new List<Transform>();
        for (int i = 0; i < 4; i++)
        {
            Transform circle = Obj("circle" + i, parent).transform;
            // Circle i is placed at x = 1.5 + i, giving 1.5, 2.5, 3.5 and 4.5 on the x axis.
            circle.position = new Vector3(1.5f + i, 0, 0);
            circles.Add(circle);
        }
        return circles;
    }

    /// <summary>Four special taps left of the centre: a root with DataTap and SpecialTapAnimation, and an inactive tap child.</summary>
    static List<TapSystem> SpecialTaps(GameObject effect, bool isTutorial)
    {
        var taps = new List<TapSystem>();
        for (int i = 0; i < 4; i++)
        {
            GameObject root = Obj("specialTap" + i);
            // Special tap i is placed at x = −1.5 − i, giving −1.5 to −4.5, mirroring the circles.
            root.transform.position = new Vector3(-1.5f - i, 0, 0);
            var data = root.AddComponent<DataTap>();
            data.time = 2f;
            var animation = root.AddComponent<SpecialTapAnimation>();
            animation.dataTap = data;
            // Of the three animation frames, only frame0 starts active.
            for (int frame = 0; frame < 3; frame++)
                animation.spriteSheet.Add(Obj<SpriteRenderer>("frame" + frame, root.transform, frame == 0));
            // The tap child starts inactive and takes its tutorial flag from the caller.
            var tap = Obj<TapSystem>("specialTapNote", root.transform, false);
            tap.gameObject.AddComponent<CircleCollider2D>().radius = 0.5f;
            tap.touchEffectPrefab = effect;
            tap.isTutorial = isTutorial;
            taps.Add(tap);
        }
        return taps;
    }

    static LevelView Stars(Transform parent)
    {
        var level = Obj<LevelView>("levelView", parent);
        // The five stars are named star1 to star5 and all use the star sprite.
        level.levelElement = new Image[5];
        for (int i = 0; i < 5; i++)
            level.levelElement[i] = Image("star" + (i + 1), level.transform, "star");
        return level;
    }

    static void Camera()
    {
        // The camera sits 10 units back on z, looking at the plane where the circles and taps lie.
        Obj<Camera>("Main Camera").transform.position = new Vector3(0, 0, -10);
    }

    /// <summary>Prefabs wait in an inactive holder, so only their clones run.</summary>
    static Transform Prefabs()
    {
        // Every scene builder calls this, so each scene gets its own holder.
        return Obj("prefabs", null, false).transform;
    }

    static GameObject Obj(string name, Transform parent = null, bool active = true)
    {
        var go = new GameObject(name);
        // Passing false keeps the local position and scale; a null parent makes the object a root.
        go.transform.SetParent(parent, false);
        // An object left active under an inactive parent, such as a prefab's children, still does
        // not run.
        go.SetActive(active);
        return go;
    }

    static T Obj<T>(string name, Transform parent = null, bool active = true) where T : Component
    {
        return Obj(name, parent, active).AddComponent<T>();
    }

    static GameObject Panel(string name, Transform parent = null, bool active = true)
    {
        // The name is recorded before the object is made; show and click match on the name only.
        panels.Add(name);
        return Obj(name, parent, active);
    }

    static Button Button(string name, Transform parent = null)
    {
        GameObject go = Obj(name, parent);
        // The Image is added first, so every button has a picture, which the item avatar fields
        // take.
        go.AddComponent<Image>();
        return go.AddComponent<Button>();
    }

    static Text Text(string name, Transform parent, string text = "")
    {
        var label = Obj<Text>(name, parent);
        label.text = text;
        return label;
    }

    static Image Image(string name, Transform parent, string sprite = null)
    {
        var image = Obj<Image>(name, parent);
        // Without a sprite name, the Image has no sprite and show prints no image line for it.
        if (sprite != null)
            image.sprite = new Sprite(sprite);
        return image;
    }
}
