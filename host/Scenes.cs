// The scenes as the scene files would set them (the scene files are not here): Init, and Main
// with every object of the game, blank art, the data of stages 1 to 10, the store's items and the
// prefabs.
using UnityEngine;

namespace Host
{
    /// <summary>
    /// Builds both scenes by hand. Node makes a positioned GameObject on the UI layer and Add
    /// attaches a component; Label, Sprite, Btn and AdTexture combine those into widgets. The build
    /// methods then store the resulting components in each other's fields, so a field stays empty
    /// wherever no line here sets it.
    /// </summary>
    public static class Scenes
    {
        /// <summary>
        /// Node puts every object on this layer, and MainScene registers it in Engine.layers under
        /// the name "ui", so both refer to 8.
        /// </summary>
        const int UI_LAYER = 8;

        /// <summary>
        /// The three stage tables are read in parallel at index i-1, so entry k belongs to stage
        /// k+1; each needs at least ten entries, in the same order as the others.
        /// </summary>
        static readonly string[] stageNames = { "锄头", "扁担", "箩筐", "推车", "骡子", "石匠", "炸药", "矿车", "挖掘机", "移山神器" };
        /// <summary>
        /// Costs reach 75000000000, well past int's range, so they are kept as doubles.
        /// </summary>
        static readonly double[] stageCosts = { 15, 100, 1100, 12000, 130000, 1400000, 20000000, 330000000, 5100000000, 75000000000 };
        /// <summary>
        /// The same speeds are also written into each stage's desc text by MainScene, so a change
        /// here shows in both places.
        /// </summary>
        static readonly float[] stageSpeeds = { 0.1f, 1, 8, 47, 260, 1400, 7800, 44000, 260000, 1600000 };

        /// <summary>
        /// Builds Init as a single root object whose Init component gets a new Font. Building in
        /// Scene mode holds back Awake, because Propagate returns early while building is Scene;
        /// EndLoad then switches to Runtime and wakes the component.
        /// </summary>
        public static void InitScene()
        {
            Engine.building = Build.Scene;
            Add<global::Init>(Node("Init", null)).dynicfont = new Font();
            Engine.EndLoad();
        }

        /// <summary>
        /// Builds Main. Engine.sceneLoader calls it at the end of the frame in which Init asks for
        /// Main. The order follows the fields: Factory data first, then the root singletons, then
        /// the UI tree, then the prefabs in Asset mode, and last the pages and dialogs that refer
        /// to those prefabs. EndLoad then wakes every active component in build order.
        /// </summary>
        public static void MainScene()
        {
            Engine.layers["ui"] = UI_LAYER;
            Engine.building = Build.Scene;
            Factory factory = Add<Factory>(Node("Factory", null));
            // Eleven entries, one more than there are stages.
            factory.counts = new[] { 10, 2, 2, 3, 3, 4, 4, 5, 5, 6, 6 };
            // Stages run from 1 to 10 as children stage_1 to stage_10 of the Factory. The tables
            // are read at i-1, so stage 1 takes entry 0.
            for (int i = 1; i <= 10; i++)
            {
                Level level = Add<Level>(Node("stage_" + i, factory.transform));
                level.index = i;
                level.itemName = stageNames[i - 1];
                level.cost = stageCosts[i - 1];
                level.speed = stageSpeeds[i - 1];
                // The sprite name is computed from the stage number: stage 3 gives 20000 + 300 =
                // "20300", and stage 10 gives "21000".
                level.itemSprite = (20000 + i * 100).ToString();
                level.background = "bg" + i;
                level.desc = string.Format("每个{0}每秒派出{1}个儿孙", stageNames[i - 1], stageSpeeds[i - 1]);
            }
            Item hoe = Thing(factory, 0, "铁锄", Item.TYPE.点击物, Item.ACTIVITE.关卡物品, 100, "每次点击派出20个儿孙", "需要1个锄头");
            hoe.click = 20;
            Item mansion = Thing(factory, 1, "豪宅", Item.TYPE.点击物, Item.ACTIVITE.前置物品, 20000, "每次点击派出400个儿孙，产量x1.5", "手动点击100次后解锁");
            mansion.click = 400;
            mansion.globalAdd = 1.5f;
            // preItem holds another item's itemName, so these chains depend on the exact strings
            // passed to Thing: 豪宅 points to 铁锄, 庄园 to 豪宅, 宫殿 to 庄园, and 蓄电池 to 5号电池.
            mansion.preItem = "铁锄";
            Item manor = Thing(factory, 2, "庄园", Item.TYPE.点击物, Item.ACTIVITE.前置物品, 2000000, "每次点击派出10000个儿孙，产量x2", "需要先买豪宅");
            manor.click = 10000;
            manor.globalAdd = 2;
            manor.preItem = "豪宅";
            Item palace = Thing(factory, 3, "宫殿", Item.TYPE.点击物, Item.ACTIVITE.前置物品, 500000000, "每次点击派出1000000个儿孙，产量x3", "需要先买庄园");
            palace.click = 1000000;
            palace.globalAdd = 3;
            palace.preItem = "庄园";
            Item seed = Thing(factory, 4, "良种", Item.TYPE.增加部分产量, Item.ACTIVITE.关卡物品, 500, "锄头的产量翻倍", "需要5个锄头");
            seed.preAmount = 5;
            seed.add = 2;
            Thing(factory, 5, "5号电池", Item.TYPE.宠物盒子, Item.ACTIVITE.无, 1000, "最多可存3次电击", string.Empty).globalAdd = 3;
            Item battery = Thing(factory, 6, "蓄电池", Item.TYPE.宠物盒子, Item.ACTIVITE.前置物品, 100000, "最多可存10次电击", "需要先买5号电池");
            battery.globalAdd = 10;
            battery.preItem = "5号电池";

            // These singletons are roots with fixed names that other code looks up. Game.Look
            // reads the children of SoundPlay, and the Android stub sends OnWeChatResp to the root
            // named WeiXinApi.
            NewBie newBie = Add<NewBie>(Node("NewBie", null));
            SoundPlay sound = Add<SoundPlay>(Node("SoundPlay", null));
            sound.click = new AudioClip("click", 0.2f);
            sound.fuck = new AudioClip("fuck", 1.5f);
            sound.common = new AudioClip("common", 60);
            sound.eat = new AudioClip("eat", 30);
            Add<FrameControl>(Node("FrameControl", null));
            Add<MM>(Node("MM", null));
            Add<WeiXinApi>(Node("WeiXinApi", null));
            Ad ad = Add<Ad>(Node("Ad", null));

            // UI is the root that Game.Start waits for and that Game.Look walks. Look prints each
            // path with the "UI/" and "UI/scroll/" prefixes cut off.
            Transform ui = Node("UI", null).transform;
            GameObject camera = Node("Camera", ui);
            camera.tag = "Player";
            Add<Camera>(camera);
            UIAtlas atlas = Add<UIAtlas>(Node("atlas", ui));
            TitleInfo title = Add<TitleInfo>(Node("title", ui, 0, 440));
            title.total = Label("total", title.transform, string.Empty);
            title.speed = Label("speed", title.transform, string.Empty);
            Add<FullWidth>(Sprite("bar", title.transform, "60000").gameObject);
            // The game, store and system pages hang under scroll, so Look prints their objects as
            // game/..., store/... and system/....
            Transform scroll = Add<UIScrollView>(Node("scroll", ui)).transform;

            // Prefabs: a worker, a stage row, a stage-10 piece, the store and owned item, "Hp".
            Engine.building = Build.Asset;
            // In Asset mode these objects have no parent, so they stay outside the UI tree that
            // Look walks. They serve as templates that Engine.Clone copies, which also wakes each
            // copy when it is made at run time.
            GameObject man = Node("man", null);
            Add<UISprite>(man);
            Add<TweenPosition>(man);
            Add<TweenAlpha>(man);
            Add<TweenRotation>(man).to = new Vector3(0, 0, 90);
            Add<Man>(man);
            // Hp is the only prefab put into Engine.resources, under its own name, so it is
            // reached by that name rather than through a field.
            GameObject hp = Node("Hp", null, 0, 60);
            Add<UILabel>(hp);
            // The other tweens here keep the stub default of 0.3 seconds.
            Add<TweenPosition>(hp).duration = 0.5f;
            Add<TweenAlpha>(hp);
            Add<HpCtr>(hp);
            Engine.resources["Hp"] = hp;
            // The piece prefab starts with an empty sprite name; the stage-row prefab gets it as
            // itemPrefab.
            GameObject piece = Sprite("piece", null, string.Empty).gameObject;
            // StageRow and ItemPrefab run while building is still Asset, so every object in the
            // row and item trees is part of a prefab too.
            GameObject row = StageRow(man, piece, atlas);
            GameObject storeItem = ItemPrefab(false);
            GameObject myItem = ItemPrefab(true);
            // Back to Scene mode before the pages, so their components wait for EndLoad like the
            // rest of the scene.
            Engine.building = Build.Scene;

            // GameUI gets the worker and stage-row prefabs. Look counts each active object with a
            // Man component as one worker and does not walk below it, so active copies of man
            // appear only in the workers total.
            GameUI game = Add<GameUI>(Node("game", scroll));
            factory.game = game;
            game.personPrefab = man;
            game.levelPrefab = row;
            game.outPos = new Vector3(0, 150, 0);
            Add<MaskAni>(Sprite("clouds", game.transform, "60010").gameObject);
            game.house = Btn("house", game.transform, "10000", 0, 250);
            newBie.arraw0 = Sprite("arrow0", game.transform, "arrow").gameObject;
            game.root = Node("people", game.transform).transform;
            Button lightning = Btn("lightning", game.transform, "21040", 200, 350);
            Add<Lighting>(lightning.gameObject).amountLabel = Label("amount", lightning.transform, string.Empty);
            GameObject eatFlag = Sprite("eatFlag", game.transform, "30010_1").gameObject;
            // The flag is inactive at EndLoad, so its components are not woken then; they wake
            // only when something later activates it.
            eatFlag.SetActive(false);
            newBie.arraw2 = Sprite("arrow2", game.transform, "arrow").gameObject;
            newBie.arraw2_label = Label("arrow2_label", game.transform, "点击智叟把它赶走").gameObject;
            ad.ad1 = AdTexture("ad_left", game.transform);
            ad.ad2 = AdTexture("ad_right", game.transform);
            // charge and share are made at the same spot, (0, 330). LeftRight receives both
            // transforms, as l and r.
            Button charge = Btn("charge", game.transform, "60003", 0, 330);
            Button share = Btn("share", game.transform, "60005", 0, 330);
            ShareInfo shareInfo = Add<ShareInfo>(share.gameObject);
            shareInfo.func = Label("func", share.transform, "分享");
            shareInfo.desc = Label("desc", share.transform, string.Empty);
            LeftRight leftRight = Add<LeftRight>(game.gameObject);
            leftRight.l = charge.transform;
            leftRight.r = share.transform;

            StoreUI store = Add<StoreUI>(Node("store", scroll));
            store.itemPrefab = storeItem;
            Toy toy = Add<Toy>(Btn("zap", store.transform, "21040", 0, 300).gameObject);
            toy.currLabel = Label("count", toy.transform, string.Empty);
            toy.maxLabel = Label("max", toy.transform, string.Empty);
            store.root = Node("grid", store.transform).transform;

            GameObject system = Node("system", scroll);
            Stat stat = Add<Stat>(Node("stats", system.transform));
            stat.totalLabel = Label("total", stat.transform, string.Empty);
            stat.maxLabel = Label("max", stat.transform, string.Empty);
            stat.birthLabel = Label("birth", stat.transform, string.Empty);
            stat.clickTotalLabel = Label("clickTotal", stat.transform, string.Empty);
            stat.clickLabel = Label("clicks", stat.transform, string.Empty);
            stat.eatLabel = Label("pests", stat.transform, string.Empty);
            stat.autoFuckLabe = Label("zapped", stat.transform, string.Empty);
            stat.totalEatLabel = Label("eaten", stat.transform, string.Empty);
            LastFuck recent = Add<LastFuck>(Node("recent", system.transform));
            // The four recent entries are listed twice, index for index: as GameObjects in items
            // and as Buttons in buttons. Each entry sits 60 below the one before, so pest1 is at y
            // 0 and pest4 at y -180.
            recent.items = new GameObject[4];
            recent.buttons = new Button[4];
            for (int i = 0; i < 4; i++)
            {
                recent.buttons[i] = Btn("pest" + (i + 1), recent.transform, "60020", 0, -60 * i);
                recent.items[i] = recent.buttons[i].gameObject;
                Sprite("auto", recent.items[i].transform, "21040");
                Sprite("icon", recent.items[i].transform, string.Empty);
                Label("time", recent.items[i].transform, string.Empty);
                Label("Label", recent.items[i].transform, string.Empty);
            }
            MyItems myItems = Add<MyItems>(Node("items", system.transform, 0, -300));
            myItems.itemPrefab = myItem;
            // The boutique ad texture is also handed to MyItems as its ad transform, so both refer
            // to one object.
            ad.ad3 = AdTexture("ad_boutique", system.transform);
            myItems.ad = ad.ad3.transform;
            sound.on_off = Btn("sound", system.transform, "60100_1", 200, 400);

            Transform tabs = Node("tabs", ui, 0, -430).transform;
            Add<Ratio>(tabs.gameObject);
            newBie.arraw3 = Sprite("arrow3", tabs, "arrow").gameObject;
            // Operate sits on the tabs object and receives the three tab buttons and the three
            // pages they refer to.
            Operate operate = Add<Operate>(tabs.gameObject);
            operate.gameBtn = Btn("game_tab", tabs, "60030", -180, 0);
            operate.storeBtn = Btn("store_tab", tabs, "60031", 0, 0);
            operate.systemBtn = Btn("system_tab", tabs, "60032", 180, 0);
            operate.gameUI = game.gameObject;
            operate.storeUI = store.gameObject;
            operate.systemUI = system;
            operate.eatFlag = eatFlag;
            operate.storeFlag = Sprite("storeFlag", operate.storeBtn.transform, "new").gameObject;

            // The pest is a button directly under UI, outside scroll. Its speech label sits in a
            // separate bubble object, also under UI, not under the pest.
            Eater eater = Add<Eater>(Btn("pest", ui, "30010_1").gameObject);
            Add<TweenPosition>(eater.gameObject);
            Add<TweenAlpha>(eater.gameObject);
            eater.sayContent = new[] { "你们挖不完的！", "山这么高，何苦呢？", "儿孙再多也没用！" };
            eater.say = Label("say", Node("bubble", ui).transform, string.Empty);
            ad.texture = AdTexture("ad_start", ui);

            BuyDialog buy = Add<BuyDialog>(Node("buy_dialog", ui));
            buy.iconSprite = Sprite("icon", buy.transform, string.Empty);
            buy.titleLabel = Label("title", buy.transform, string.Empty);
            buy.costLabel = Label("cost", buy.transform, string.Empty);
            // Tweens start switched off in the tween stub, so the cost label turns red and grows
            // to 1.2 only when code plays these tweens.
            TweenColor flash = Add<TweenColor>(buy.costLabel.gameObject);
            flash.to = Color.red;
            Add<TweenScale>(buy.costLabel.gameObject).to = new Vector3(1.2f, 1.2f, 1);
            buy.totalLabel = Label("total", buy.transform, string.Empty);
            buy.descLabel = Label("desc", buy.transform, string.Empty);
            buy.buy = Btn("buy", buy.transform, "60040");
            buy.close = Btn("close", buy.transform, "60041");

            MessageBox message = Add<MessageBox>(Node("message", ui));
            message.backgroundBtn = Btn("background", message.transform, "60042");
            message.icon = Sprite("icon", message.transform, string.Empty);
            message.titleLabel = Label("title", message.transform, string.Empty);
            message.clueLabel = Label("clue", message.transform, string.Empty);
            message.lockLabel = Label("lock", message.transform, string.Empty);
            // Several dialogs have a child named close. Tap("close") goes through Engine.Find,
            // which returns the first active match in creation order; a longer path such as
            // buy_dialog/close picks a single one.
            message.closeBtn = Btn("close", message.transform, "60041");

            ChargeDialog chargeDialog = Add<ChargeDialog>(Node("charge_dialog", ui));
            // This is the same charge button built on the game page.
            chargeDialog.openBtn = charge;
            chargeDialog.descLabel = Label("desc", chargeDialog.transform, string.Empty);
            ChargeItemInfo chargeItem = Add<ChargeItemInfo>(Node("item", chargeDialog.transform));
            chargeItem.func = Label("func", chargeItem.transform, string.Empty);
            chargeDialog.submitBtn = Btn("pay", chargeDialog.transform, "60043");
            chargeDialog.closeBtn = Btn("close", chargeDialog.transform, "60041");

            WeiXin weiXin = Add<WeiXin>(Node("share_dialog", ui));
            weiXin.shareBtn = share;
            weiXin.texture = Add<UITexture>(Node("picture", weiXin.transform));
            // Look lists a UITexture only once mainTexture is set. It prints the widget's own
            // width and height, which are 100x100 by default, not the texture's size.
            weiXin.texture.mainTexture = new Texture2D(UIAtlas.SIZE, UIAtlas.SIZE);
            // Look prints the value of a UIInput when the object has no other text to show.
            weiXin.input = Add<UIInput>(Node("input", weiXin.transform));
            weiXin.submit = Btn("send", weiXin.transform, "60044");
            weiXin.close = Btn("close", weiXin.transform, "60041");

            UnlockDialog unlock = Add<UnlockDialog>(Node("unlock_dialog", ui));
            unlock.titleLabel = Label("title", unlock.transform, string.Empty);
            unlock.clueLabel = Label("clue", unlock.transform, string.Empty);
            unlock.unlock = Btn("unlock", unlock.transform, "60045");
            Engine.EndLoad();
        }

        /// <summary>
        /// Builds the stage-row prefab. The root sprite sits 150 below its parent and carries
        /// LevelInfo, which receives the background, mask, labels, add button, bar, two line
        /// sprites, the item and people holders, and the worker prefab and atlas passed in.
        /// </summary>
        static GameObject StageRow(GameObject man, GameObject piece, UIAtlas atlas)
        {
            GameObject row = Sprite("level", null, string.Empty, 0, -150).gameObject;
            LevelInfo info = Add<LevelInfo>(row);
            info.background = Sprite("bg", row.transform, "60050");
            info.mask = Sprite("mask", row.transform, "60051").gameObject;
            info.totalLabel = Label("name", row.transform, string.Empty);
            info.speedLabel = Label("speed", row.transform, string.Empty);
            info.addBtn = Btn("add", row.transform, "60052", 200, 0);
            Add<UIDragScrollView>(info.addBtn.gameObject);
            info.bar = Sprite("bar", row.transform, "60053").gameObject;
            // The two line sprites sit 60 and 90 below the row and start with no sprite name.
            info.lines = new[] { Sprite("line1", row.transform, string.Empty, 0, -60), Sprite("line2", row.transform, string.Empty, 0, -90) };
            info.itemRoot = Node("items", row.transform).transform;
            info.personRoot = Node("people", row.transform).transform;
            info.arraw = Sprite("arrow", info.addBtn.transform, "arrow").gameObject;
            info.arraw.SetActive(false);
            info.itemPrefab = piece;
            info.personPrefab = man;
            info.atlas = atlas;
            info.rect = new Rect(0, -30, 0, -135);
            return row;
        }

        /// <summary>
        /// Builds an item-button prefab 100 below its parent. With onlyShow true, as used for the
        /// owned list, the lock, owned and new flags start inactive; the store version starts with
        /// all three active.
        /// </summary>
        static GameObject ItemPrefab(bool onlyShow)
        {
            ItemCtr item = Add<ItemCtr>(Btn("item", null, "60060", 0, -100).gameObject);
            Add<UIDragScrollView>(item.gameObject);
            item.onlyShow = onlyShow;
            item.icon = Sprite("icon", item.transform, string.Empty);
            item.lockFlag = Sprite("lock", item.transform, "60061").gameObject;
            item.buyFlag = Sprite("owned", item.transform, "60062").gameObject;
            item.newFlag = Sprite("new", item.transform, "60063").gameObject;
            foreach (GameObject flag in new[] { item.lockFlag, item.buyFlag, item.newFlag })
                flag.SetActive(!onlyShow);
            item.arraw = Sprite("arrow", item.transform, "arrow").gameObject;
            item.arraw.SetActive(false);
            return item.gameObject;
        }

        /// <summary>
        /// Makes one Item as child item_&lt;index&gt; of the Factory at level 1, with sprite name
        /// 40000 + index*5: index 0 gives "40000" and index 6 gives "40030". The caller sets
        /// type-specific fields such as click, globalAdd, add, preItem and preAmount on the
        /// returned Item.
        /// </summary>
        static Item Thing(Factory factory, int index, string name, Item.TYPE type, Item.ACTIVITE activite, float cost, string desc, string lockDesc)
        {
            Item item = Add<Item>(Node("item_" + index, factory.transform));
            item.index = index;
            item.itemName = name;
            item.type = type;
            item.activite = activite;
            item.cost = cost;
            item.level = 1;
            item.spriteName = (40000 + index * 5).ToString();
            item.desc = desc;
            item.lockDesc = lockDesc;
            return item;
        }

        /// <summary>
        /// A null parent makes a root. The object is placed at local (x, y, 0) and always gets
        /// UI_LAYER, whatever Engine.building holds at the time.
        /// </summary>
        static GameObject Node(string name, Transform parent, float x = 0, float y = 0)
        {
            GameObject go = new GameObject(name);
            go.transform.parent = parent;
            go.transform.localPosition = new Vector3(x, y, 0);
            go.layer = UI_LAYER;
            return go;
        }

        static T Add<T>(GameObject go) where T : Component
        {
            return go.AddComponent<T>();
        }

        static UILabel Label(string name, Transform parent, string text)
        {
            UILabel label = Add<UILabel>(Node(name, parent));
            label.text = text;
            return label;
        }

        /// <summary>
        /// Look lists a sprite only when spriteName is not empty, so a sprite made with an empty
        /// name shows nothing until code names it, unless it is also a button.
        /// </summary>
        static UISprite Sprite(string name, Transform parent, string sprite, float x = 0, float y = 0)
        {
            UISprite s = Add<UISprite>(Node(name, parent, x, y));
            s.spriteName = sprite;
            return s;
        }

        /// <summary>
        /// A button is a sprite with a Button component added. Look marks each object that has a
        /// Button as [tap].
        /// </summary>
        static Button Btn(string name, Transform parent, string sprite, float x = 0, float y = 0)
        {
            return Add<Button>(Sprite(name, parent, sprite, x, y).gameObject);
        }

        /// <summary>
        /// An ad is a UITexture with a Button and no texture, so Look shows it only as "[tap]"
        /// until a mainTexture is set.
        /// </summary>
        static UITexture AdTexture(string name, Transform parent)
        {
            UITexture texture = Add<UITexture>(Node(name, parent));
            Add<Button>(texture.gameObject);
            return texture;
        }
    }
}
