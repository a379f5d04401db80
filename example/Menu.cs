// The MainMenu scene: the garage (cars, upgrades, weapons), the shop and the other windows.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using static Example.Build;

namespace Example
{
    static class Menu
    {
        /// <summary>
        /// Indexed by stat row. Row i gets UpdateBTN._id i and bars[i], and rows 0 to 3 are wired
        /// below to speed, armor, handling and damage in that order.
        /// </summary>
        static readonly string[] Stats = { "Speed", "Armor", "Handling", "Damage" };
        /// <summary>
        /// Indexed by the product number given to Store. Shop items 0 to 4 use the same order, the
        /// no-money window offers 1 and 3, and the no-ads window uses 4.
        /// </summary>
        static readonly string[] Products = { "money500", "money1000", "fullpack", "allweapons", "noads" };

        /// <summary>
        /// Builds the whole menu scene in one pass. It looks prefabs and assets up by name, so
        /// Build.Assets and Prefabs.Build must have run first; "WeaponItem" is registered by
        /// Prefabs. Windows are created before the buttons that call them, because each listener is
        /// bound to a window instance.
        /// </summary>
        public static void Build()
        {
            new GameObject("CarDataManager", typeof(CarDataManager));
            new GameObject("LevelDataManager", typeof(LevelDataManager));
            // The in-app controller and the ads script share one object, and only the controller
            // is kept.
            var inapp = new GameObject("InappController", typeof(InappController), typeof(GoogleMobileAdsDemoScript)).GetComponent<InappController>();
            var ui = new GameObject("UIController").AddComponent<UIController>();

            var garage = new GameObject("Garage3D");
            GameObject carPivot = Child(garage, "CarPivot");
            GameObject cameraRig = Child(garage, "CameraRig");
            Add<Camera>(cameraRig, "MenuCamera", 0, 2, -8);
            GameObject podium = Child(garage, "Podium");

            var menu = new GameObject("MainMenu").AddComponent<MainMenu>();
            var upgrades = new GameObject("UpgradeController").AddComponent<UpgradeController>();
            var weapons = new GameObject("WeaponPanel").AddComponent<WeaponPanel>();
            menu.cars = new List<CarInMenu>();
            menu.carGarageRoot = Child(carPivot, "CarRoot").transform;
            menu.lightings = Child(garage, "Lightings");
            menu.weaponScrollItemPrfab = A<GameObject>("WeaponItem");
            weapons.mineObject = Child(garage, "MinePreview");
            weapons.rocketObject = Child(garage, "RocketPreview");
            weapons.weaponImagesList = List<Sprite>(Names("weaponIcon", 11));
            weapons.activeSprite = A<Sprite>("activeSlot");
            weapons.defaultSprite = A<Sprite>("defaultSlot");
            weapons.lockSprite = A<Sprite>("lockSlot");

            GameObject canvas = Canvas();
            // Only the main panel starts visible; every other popup is built hidden.
            MainPanel main = Popup<MainPanel>(canvas, "MainPanel", true);
            GameObject panel = main.gameObject;
            ui.m_ShopWindow = Popup<ShopPopup>(canvas, "ShopPopup");
            ui.m_SettingWindow = Popup<Settings>(canvas, "Settings");
            ui.m_LeaderboardWindow = Popup<LeaderboardMain>(canvas, "LeaderboardMain");
            ui.m_DailyWindow = Popup<DailyMain>(canvas, "DailyMain");
            ui.m_NameWindow = Popup<NickName>(canvas, "NickName");
            ui.m_LevelWindow = Popup<LevelChange>(canvas, "LevelChange");
            ui.m_NoAdsWindow = Popup<NoAdsWindow>(canvas, "NoAdsWindow");
            ui.m_ConfirmWindow = Popup<ConfirmWindow>(canvas, "ConfirmWindow");
            var noMoney = Popup<NoMoneyWindow>(canvas, "NoMoneyWindow");
            var levelInfo = Popup<LevelPopup>(canvas, "LevelPopup");
            // These four windows get the same close button at (400, 250). The shop, no-money,
            // no-ads, nickname, level and confirm windows get their close, cancel, done or back
            // buttons in their own builders.
            foreach (PopupBase window in new PopupBase[] { ui.m_SettingWindow, ui.m_LeaderboardWindow, ui.m_DailyWindow, levelInfo })
                Tap(Btn(window.gameObject, "CloseBTN", 400, 250, window.ClosePopup));

            // The top bar.
            menu.moneyLabel = Label(panel, "MoneyLabel", "", -500, 320);
            Tap(Btn(panel, "AddMoneyBTN", -420, 320, noMoney.ClickToNoMoneyBTN));
            ui.m_NameWindow.nickLabel = Label(panel, "NickLabel", "", -200, 320);
            Tap(Btn(panel, "NickBTN", -120, 320, ui.m_NameWindow.OpenNickNameWindow));
            Tap(Btn(panel, "SettingsBTN", 300, 320, ui.m_SettingWindow.OpenPopup));
            Tap(Btn(panel, "LeaderboardBTN", 380, 320, ui.m_LeaderboardWindow.OpenPopup));
            // The daily button is tagged with the daily sound type instead of going through Tap.
            Btn(panel, "DailyBTN", 460, 320, ui.m_DailyWindow.OpenPopup).gameObject.AddComponent<SoundChecker>().type = SoundChecker.soundsType.daily;
            Tap(Btn(panel, "NoAdsBTN", 540, 320, ui.m_NoAdsWindow.OpenNoAdsWindow));
            Button shop = Btn(panel, "ShopBTN", 540, 240, ui.m_ShopWindow.OpenPopup);
            Tap(shop);
            // The shine image is a child of the shop button and is handed to AnimationShopBtn.
            shop.gameObject.AddComponent<AnimationShopBtn>().shine = Img(shop.gameObject, "Shine").gameObject;

            // The car.
            GameObject car = Node(panel, "Garage");
            menu.nameCarLabel = Label(car, "CarName", "", 0, 250);
            menu.lockIcon = Img(car, "LockIcon", "lock", 0, 0).gameObject;
            Label(menu.lockIcon, "Label", "Locked");
            Tap(Btn(car, "PrevCarBTN", -300, 0, menu.PrevCar));
            Tap(Btn(car, "NextCarBTN", 300, 0, menu.NextCar));
            Button buy = Btn(car, "BuyCarBTN", 0, -200, menu.OpenConfirmWindow);
            Tap(buy);
            menu.buyCarBTN = buy.gameObject;
            menu.buyCarLabel = Label(menu.buyCarBTN, "Price");
            // Two listeners run in order: the level window opens, then the main panel closes.
            Button play = Btn(car, "PlayBTN", 0, -200, ui.m_LevelWindow.OpenPopup, main.ClosePopup);
            Tap(play);
            menu.playBTN = play.gameObject;
            var playAnimation = menu.playBTN.AddComponent<PlayBtn>();
            playAnimation.spot1 = Img(menu.playBTN, "Spot1");
            playAnimation.spot2 = Img(menu.playBTN, "Spot2");
            playAnimation.backs = Img(menu.playBTN, "Backs");
            var lights = menu.playBTN.AddComponent<AnimationsButtons>();
            // Both light images start 500 pixels to the left of the play button.
            lights.lights = new List<GameObject> { Img(menu.playBTN, "Light0", null, -500).gameObject, Img(menu.playBTN, "Light1", null, -500).gameObject };
            lights.reflection = Img(menu.playBTN, "Reflection").gameObject;
            GameObject carView = Node(car, "CarView", 0, 50);
            // RotateCar is added before TankDragPreview because the next line reads it back with
            // GetComponent on the same object.
            carView.AddComponent<RotateCar>().cam = carPivot;
            carView.AddComponent<TankDragPreview>().tankRotator = carView.GetComponent<RotateCar>();
            Node(car, "CameraView", 0, 150).AddComponent<MoveCam>().cam = cameraRig;
            var podiumView = Node(car, "PodiumView", 0, -100).AddComponent<MovePodium>();
            podiumView.cam = cameraRig;
            podiumView.podium = podium;

            // The upgrades: a bar, a price and a button per stat.
            GameObject stats = Node(panel, "Upgrades", -450, 0);
            var bars = new Slider[4];
            var prices = new Text[4];
            var names = new Text[4];
            for (int i = 0; i < 4; i++)
            {
                // Rows step down 80 pixels, so y is 120, 40, -40 and -120 for Speed, Armor,
                // Handling and Damage.
                GameObject row = Node(stats, Stats[i], 0, 120 - 80 * i);
                names[i] = Label(row, "Name");
                bars[i] = Bar(row, "Bar", 0, -20);
                prices[i] = Label(row, "Price", "", 120);
                var update = Btn(row, "UpdateBTN", 200, 0).gameObject.AddComponent<UpdateBTN>();
                // The id is the row index, which matches the Stats order and the bars wired below.
                update._id = i;
                // The listener is added on the button that Btn created on the same object, after
                // _id is set.
                update.GetComponent<Button>().onClick.AddPersistentListener(update.OnClick);
            }
            upgrades.speedForeground = bars[0];
            upgrades.armorForeground = bars[1];
            upgrades.handingForeground = bars[2];
            upgrades.damageForeground = bars[3];
            upgrades.speedLabel = prices[0];
            upgrades.armorLabel = prices[1];
            upgrades.handingLabel = prices[2];
            upgrades.damageLabel = prices[3];
            upgrades.speedNameLabel = names[0];
            upgrades.armorNameLabel = names[1];
            upgrades.handingNameLabel = names[2];
            upgrades.damageNameLabel = names[3];

            menu._weaponScrollGrid = Node(panel, "Weapons", 0, -300);

            // Each window's inner controls are built by its own helper after the top bar and the
            // garage.
            Shop(ui.m_ShopWindow);
            NoMoney(noMoney);
            NoAds(ui.m_NoAdsWindow);
            Nick(ui.m_NameWindow);
            // The confirm window's two buttons and its question are built inline rather than in a
            // helper.
            Tap(Btn(ui.m_ConfirmWindow.gameObject, "ConfirmBTN", -100, -100, ui.m_ConfirmWindow.ConfirmBuy));
            Tap(Btn(ui.m_ConfirmWindow.gameObject, "CancelBTN", 100, -100, ui.m_ConfirmWindow.CloseConfirmWindow));
            Label(ui.m_ConfirmWindow.gameObject, "Question", "Buy this car?");
            // Levels gets main so that its back button can reopen the main panel that Play closes.
            Levels(ui.m_LevelWindow, main, levelInfo);
        }

        /// <summary>
        /// Tags a button with the tap sound type. Most buttons in the menu pass through here.
        /// </summary>
        static void Tap(Button button) => button.gameObject.AddComponent<SoundChecker>().type = SoundChecker.soundsType.tap;

        // An in-app button: a tap asks the store, whose answer calls complete or failed.
        static void Store(Button button, int product, UnityAction complete, UnityAction failed)
        {
            var store = button.gameObject.AddComponent<IAPButton>();
            // The product id comes from Products by index, so product must be 0 to 4.
            store.productId = Products[product];
            store.onPurchaseComplete.AddPersistentListener(complete);
            store.onPurchaseFailed.AddPersistentListener(failed);
            // The click only starts the purchase. complete or failed is called later through the
            // store component's events.
            button.onClick.AddPersistentListener(store.Purchase);
        }

        static Button Item(GameObject parent, string name, float x, float y, int id, bool consumable)
        {
            // id both picks the product and is stored in shopItem._id.
            var item = Btn(parent, name, x, y).gameObject.AddComponent<shopItem>();
            item._id = id;
            Store(item.GetComponent<Button>(), id, item.SuccessInapp, item.FailInapp);
            // The price text is derived from the id: id 0 gives "$1.99" and id 4 gives "$5.99".
            item.priceLabel = Label(item.gameObject, "Price", "$" + (id + 1) + ".99", 0, -40);
            // Consumable items get a money label. The others get a Bought label that starts
            // hidden.
            if (consumable) item.moneyInapp = Label(item.gameObject, "Money");
            else
            {
                item.boughtLabel = Label(item.gameObject, "Bought");
                item.boughtLabel.gameObject.SetActive(false);
            }
            return item.GetComponent<Button>();
        }

        static void Shop(ShopPopup shop)
        {
            GameObject w = shop.gameObject;
            shop.mainLabel = Label(w, "MainLabel", "", 0, 300);
            shop.shopLabel = Label(w, "ShopLabel", "", 0, 250);
            shop.discriptionLabel = Label(w, "DiscriptionLabel", "Special offers", 0, 200);
            shop.noadsLabel = Label(w, "NoadsLabel", "", -400, 100);
            shop.weaponLabel = Label(w, "WeaponLabel", "", -200, 100);
            shop.fullGameLabel = Label(w, "FullGameLabel", "", 0, 100);
            shop.disc1Label = Label(w, "Disc1Label", "", 0, 60);
            shop.disc2Label = Label(w, "Disc2Label", "", 0, 30);
            shop.disc3Label = Label(w, "Disc3Label", "", 0, 0);
            string[] items = { "Money500", "Money1000", "FullPack", "AllWeapons", "NoAds" };
            // Items sit 200 pixels apart from x -400 to 400. Only the first two, the money packs,
            // are consumable.
            for (int i = 0; i < items.Length; i++) Item(w, items[i], -400 + 200 * i, -100, i, i < 2);
            Tap(Btn(w, "CloseBTN", 500, 300, shop.ClosePopup));
        }

        static void NoMoney(NoMoneyWindow window)
        {
            GameObject w = window.gameObject;
            window.mainLabel = Label(w, "MainLabel", "", 0, 200);
            window.moneySubWindow = Node(w, "MoneyOffer");
            window.moneyDiscriptionLabel = Label(window.moneySubWindow, "DiscriptionLabel");
            window.moneyValueLabel = Label(window.moneySubWindow, "ValueLabel", "", 0, -50);
            // Offers product 1, money1000, as a non-consumable item, so it gets the hidden Bought
            // label rather than a money label.
            Item(window.moneySubWindow, "BuyBTN", 0, -120, 1, false);
            window.weaponSubWindow = Node(w, "WeaponOffer");
            window.weaponDiscriptionLabel = Label(window.weaponSubWindow, "DiscriptionLabel");
            // Product 3 is allweapons, also built non-consumable.
            Item(window.weaponSubWindow, "BuyBTN", 0, -120, 3, false);
            Tap(Btn(w, "CloseBTN", 400, 200, window.CloseWindow));
        }

        static void NoAds(NoAdsWindow window)
        {
            GameObject w = window.gameObject;
            window.mainLabel = Label(w, "MainLabel", "", 0, 250);
            window.noadsLabel = Label(w, "NoadsLabel", "", 0, 200);
            window.noadsOfferText = Label(w, "OfferLabel", "", 0, 150);
            window.disc1Label = Label(w, "Disc1Label", "", 0, 100);
            window.disc2Label = Label(w, "Disc2Label", "", 0, 70);
            window.disc3Label = Label(w, "Disc3Label", "", 0, 40);
            window.image = Img(w, "Image").gameObject;
            Button buy = Btn(w, "BuyBTN", -100, -150);
            Tap(buy);
            // Product 4 is noads. Store adds no sound, so Tap is added by hand on the line before.
            Store(buy, 4, window.ClickBuy, window.FailInapp);
            // Only the cancel button's label is kept, so the window can set its text.
            window.cancelLabel = Label(Btn(w, "CancelBTN", 100, -150, window.CloseNoAdsWindow).gameObject, "Label", "Later");
        }

        static void Nick(NickName window)
        {
            GameObject w = window.gameObject;
            window.mainLabel = Label(w, "MainLabel", "", 0, 200);
            window.inputLabel = Node(w, "Input", 0, 100).AddComponent<InputField>();
            window.doneLabel = Label(Btn(w, "DoneBTN", 0, -200, window.CloseNickNameWindow).gameObject, "Label");
            for (int i = 0; i < 4; i++)
            {
                // Icons are 160 pixels apart, so x is -240, -80, 80 and 240 for icons 0 to 3.
                var icon = Btn(w, "Icon" + i, -240 + 160 * i, -50).gameObject.AddComponent<NickIcon>();
                icon._id = i;
                icon.chooseIcon = Img(icon.gameObject, "Chosen").gameObject;
                // ChangeIcon is wired after _id is set, on the icon's own button.
                icon.GetComponent<Button>().onClick.AddPersistentListener(icon.ChangeIcon);
            }
        }

        static void Levels(LevelChange window, MainPanel main, LevelPopup info)
        {
            GameObject w = window.gameObject;
            window.lockIcons = new List<GameObject>();
            // Loads the level list from Resources. A missing asset gives null, and reading
            // levelList then throws. An asset of another type fails the cast.
            List<LevelInformation> levels = ((LevelInformationList)Resources.Load("LevelInformationList")).levelList;
            for (int i = 0; i < levels.Count; i++)
            {
                // Btn<int> passes i to ChangeLevel, so each button reports its own zero-based
                // index. Buttons are 300 pixels apart, starting at x -300.
                Button level = Btn<int>(w, "Level" + i, -300 + 300 * i, 0, window.ChangeLevel, i);
                Tap(level);
                // The level number shown is one-based: index 0 reads "Level 1: " followed by its
                // location.
                Label(level.gameObject, "Name", "Level " + (i + 1) + ": " + levels[i].changeLocation);
                // lockIcons is filled in level order, so lockIcons[i] belongs to level i. The next
                // line relies on this.
                window.lockIcons.Add(Img(level.gameObject, "Lock", "lock").gameObject);
                Label(window.lockIcons[i], "Label", "Locked");
            }
            // Closes the level window and then reopens the main panel, undoing what Play did.
            Tap(Btn(w, "BackBTN", -500, 300, window.ClosePopup, main.OpenPopup));
            Tap(Btn(w, "InfoBTN", 500, 300, info.OpenPopup));
            Label(info.gameObject, "Info", "Kill enough enemies before the time runs out to open the next level.");
        }
    }
}
