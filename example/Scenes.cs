// The example's prefabs and its two scenes, built in code as the engine's editor would hold them:
// "Boot" (K_Controller with its controls, and the account panel) and "Battle".
using System;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    private static readonly string[] FloorNames = Enum.GetNames(typeof(ObjColorType));
    private static readonly Color[] FloorColors = { Color.red, Color.yellow, Color.blue, Color.green, new Color(0.5f, 0, 1) };

    /// <summary>Registers the prefabs and both scenes; the flags are K_Controller's.</summary>
    public static void Register(bool isSponsor, bool isVersion, bool isEnterGame)
    {
        RegisterPrefabs();
        Host.RegisterScene("Boot", () => BuildBoot(isSponsor, isVersion, isEnterGame));
        Host.RegisterScene(K_Data.SceneName, BuildBattle);
    }

    private static void RegisterPrefabs()
    {
        for (int i = 0; i < FloorNames.Length; i++)
        {
            string tag = FloorNames[i] + "Floor";
            Color color = FloorColors[i];
            Host.Prefab("ScenesObj/Floor/Prefab/" + tag, go =>
            {
                go.tag = tag;
                go.AddComponent<BoxCollider2D>().size = new Vector2(2.25f, 2.25f);
                go.AddComponent<SpriteRenderer>().color = color;
            });
        }
        foreach (string name in Enum.GetNames(typeof(ObjType)))
            Host.Prefab("ScenesObj/Other/Prefab/" + name, go =>
            {
                go.tag = name;
                go.AddComponent<BoxCollider2D>().size = new Vector2(0.5f, 0.5f);
                Obj("Text", go.transform).AddComponent<TextMeshPro>();
            });
        // The pop-up's animation ends by hiding it: K_EffectCtrl stands in for it.
        Host.Prefab("ScenesObj/Other/Prefab/AddJump", go =>
        {
            go.AddComponent<AddJumpCtrl>().addJumpText = Obj("Text", go.transform).AddComponent<TextMeshPro>();
            go.AddComponent<K_EffectCtrl>().time = 1;
        });
        foreach (string name in Enum.GetNames(typeof(K_EffectType)).Concat(new[] { "JumpLeft", "JumpRight" }))
            Host.Prefab(K_PubType.EffectPath + "/" + name, go =>
            {
                if (name == nameof(K_EffectType.FinishRun))
                    go.AddComponent<FinishRunCtrl>().trans = go.transform;
                else
                    go.AddComponent<K_EffectCtrl>().time = 0.5f;
            });
    }

    private static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0, bool active = true)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent);
        go.transform.localPosition = new Vector3(x, y, 0);
        go.SetActive(active);
        return go;
    }

    private static T UI<T>(string name, Transform parent, float x, float y) where T : Component
    {
        return Obj(name, parent, x, y).AddComponent<T>();
    }

    private static void Label(Transform parent, string chinese, string english)
    {
        var label = UI<K_LanguageCtrl>("Label", parent, 0, 0);
        label.chinese = chinese;
        label.english = english;
    }

    private static void BuildBoot(bool isSponsor, bool isVersion, bool isEnterGame)
    {
        var ctrl = Obj("K_Controller").AddComponent<K_Controller>();
        Transform root = ctrl.transform;
        ctrl.isSponsor = isSponsor;
        ctrl.isVersion = isVersion;
        ctrl.isEnterGame = isEnterGame;
        ctrl.loadingSceneAnim = Obj("LoadingScene", root, 450, 800, false).AddComponent<Animator>();

        ctrl.loginCtrl = UI<K_LoginCtrl>("LoginCtrl", root, 0, 0);
        ctrl.loginCtrl.enterGameBtn = Obj("EnterGameBtn", ctrl.loginCtrl.transform, 450, 300, false);
        Label(ctrl.loginCtrl.enterGameBtn.transform, "進入遊戲", "Enter Game");

        ctrl.versionCtrl = UI<K_VersionCtrl>("VersionCtrl", root, 0, 0);
        ctrl.versionCtrl.versionPanel = Obj("VersionPanel", ctrl.versionCtrl.transform, 450, 800, false);
        Label(ctrl.versionCtrl.versionPanel.transform, "有新版本，請更新", "A new version is out, please update");

        ctrl.assetBundleCtrl = UI<K_AssetBundleCtrl>("AssetBundleCtrl", root, 0, 0);
        ctrl.assetBundleCtrl.progressArticle = UI<Image>("ProgressArticle", ctrl.assetBundleCtrl.transform, 450, 200);
        ctrl.assetBundleCtrl.progressText = UI<Text>("ProgressText", ctrl.assetBundleCtrl.transform, 450, 250);

        ctrl.propagandaCtrl = Obj("PropagandaCtrl", root, 450, 600, false).AddComponent<K_PropagandaCtrl>();
        ctrl.sponsorCtrl = UI<K_SponsorCtrl>("SponsorCtrl", root, 450, 800);
        ctrl.admobCtrl = UI<K_AdmobCtrl>("AdmobCtrl", root, 0, 0);

        var account = Obj("K_AccountCtrl").AddComponent<K_AccountCtrl>();
        Transform accountRoot = account.transform;
        account.panel = Obj("Panel", accountRoot, 450, 800, false);
        account.loginPanel = Obj("LoginPanel", account.panel.transform, 0, 0);
        account.saveDateTimeText = UI<Text>("SaveDateTimeText", account.panel.transform, 0, 200);
        Label(Obj("SaveBtn", account.panel.transform, -150, -200).transform, "存檔", "Save");
        Label(Obj("LoadBtn", account.panel.transform, 150, -200).transform, "讀檔", "Load");
        account.gameDataConfirm = Obj("GameDataConfirm", accountRoot, 450, 800, false);
        account.gameDataConfirmContentText = UI<Text>("ContentText", account.gameDataConfirm.transform, 0, 0);
        account.gameDataRun = Obj("GameDataRun", accountRoot, 450, 800, false);
        account.gameDataRunContentText = UI<Text>("ContentText", account.gameDataRun.transform, 0, 0);
        account.messagePanel = Obj("MessagePanel", accountRoot, 450, 800, false);
        account.messageContentText = UI<Text>("ContentText", account.messagePanel.transform, 0, 0);
    }

    private static void BuildBattle()
    {
        var camera = Obj("Main Camera", null, 0, 0);
        camera.tag = "MainCamera";
        camera.transform.position = new Vector3(0, 0, -10);
        camera.AddComponent<Camera>();
        camera.AddComponent<K_CameraRange>();
        Transform canvas = Obj("Canvas").transform;

        var game = Obj("GameController").AddComponent<GameController>();
        game.audioSource = game.gameObject.AddComponent<AudioSource>();
        game.scenesObjAnim = Obj("ScenesObj").AddComponent<Animator>();
        game.bgUp = Obj("BgUp").transform;
        game.timeText = UI<TextMeshProUGUI>("TimeText", canvas, 150, 1550);
        game.speedText = UI<TextMeshProUGUI>("SpeedText", canvas, 750, 1550);
        game.finishText = UI<TextMeshProUGUI>("FinishText", canvas, 450, 1500);
        game.playPanel = Obj("PlayPanel", canvas, 450, 800);
        game.recordFinishText = UI<TextMeshProUGUI>("RecordFinishText", game.playPanel.transform, 0, 200);
        game.recordTimeText = UI<TextMeshProUGUI>("RecordTimeText", game.playPanel.transform, 0, 100);
        game.newRecord = Obj("NewRecord", game.playPanel.transform, 0, 300);
        game.teachAnim = Obj("Teach", canvas, 450, 800).AddComponent<Animator>();
        game.teachingLeft = Obj("TeachingLeft", canvas, 225, 800, false);
        game.teachingRight = Obj("TeachingRight", canvas, 675, 800, false);
        game.teachingBounce = Obj("TeachingBounce", canvas, 450, 400, false);
        game.teachingTryIt = Obj("TeachingTryIt", canvas, 450, 400, false);

        var cube = Obj("IceCube", null, 0, 4);
        game.iceCubeCtrl = cube.AddComponent<IceCubeCtrl>();
        game.iceCubeCtrl.body2D = cube.AddComponent<Rigidbody2D>();
        cube.AddComponent<BoxCollider2D>().size = new Vector2(0.5f, 0.5f);
        game.iceCubeCtrl.spriteRenderer = cube.AddComponent<SpriteRenderer>();
        game.iceCubeCtrl.jumpCountText = UI<TextMeshProUGUI>("JumpCountText", canvas, 0, 0);
        game.iceCubeCtrl.comboText = UI<TextMeshProUGUI>("ComboText", canvas, 450, 1200);

        foreach (float x in new[] { -3.06f, 3.06f })
        {
            var wall = Obj(x < 0 ? "WallLeft" : "WallRight", null, x, 0);
            wall.tag = "Wall";
            wall.AddComponent<BoxCollider2D>().size = new Vector2(0.5f, 20);
        }
        var death = Obj("DeathZone", null, 0, -7);
        death.tag = "Death";
        death.AddComponent<BoxCollider2D>().size = new Vector2(20, 2);
    }
}
