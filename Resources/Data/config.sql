-- Game config tables, loaded into SQLite by SimpleSQLManager at start.
-- Goods types (GoodsFactory.Types): 0 gold, 1 diamonds, 2 item, 3 gun, 4 hero, 5 real-world prize.
-- Units (GoodsFactory.UnitList): 0 AD (paid through the SDK), 1 gold, 2 diamonds.

CREATE TABLE Goods (id INTEGER PRIMARY KEY, price INTEGER, unit INTEGER);

CREATE TABLE Items (id INTEGER PRIMARY KEY, name TEXT, pic TEXT, type INTEGER, get TEXT);

CREATE TABLE Reward (id INTEGER PRIMARY KEY, goods TEXT);

CREATE TABLE DropConfig (id INTEGER PRIMARY KEY,
    type1 INTEGER, id1 INTEGER, num1 INTEGER, type2 INTEGER, id2 INTEGER, num2 INTEGER,
    type3 INTEGER, id3 INTEGER, num3 INTEGER, type4 INTEGER, id4 INTEGER, num4 INTEGER,
    type5 INTEGER, id5 INTEGER, num5 INTEGER);
INSERT INTO DropConfig VALUES (130000, 0, 0, 500, 1, 0, 20, 2, 4001, 2, 2, 3001, 5, 3, 1102, 1);

CREATE TABLE LevelAttr (id INTEGER PRIMARY KEY, levelType INTEGER, name TEXT);

CREATE TABLE Lottery (id INTEGER PRIMARY KEY, activeTab INTEGER, boxtype INTEGER, icon INTEGER, rewardId INTEGER, weight INTEGER);

CREATE TABLE GuideAttr (id INTEGER PRIMARY KEY, guideStep INTEGER, guideSubStep INTEGER,
    arrowType INTEGER, blackType INTEGER, blueBgType INTEGER, fingerPosition TEXT,
    guideContent TEXT, guideContentPosition TEXT, guideContentSize TEXT, guideContentType INTEGER,
    guideReminderContent TEXT, guideReminderSize TEXT, guideReminderType INTEGER, maskType INTEGER);
INSERT INTO GuideAttr VALUES (1, 1, 1, 1, 0, 0, '0,0', '欢迎来到游戏！', '0,100', '400,200', 1, '点击开始', '300,80', 1, 0);
INSERT INTO GuideAttr VALUES (2, 1, 2, 2, 1, 1, '100,100,200,200', '选择一把枪', '0,-100', '400,200', 2, '点击这里', '300,80', 2, 1);
INSERT INTO GuideAttr VALUES (3, 2, 1, 3, 0, 2, '-200,0', '去商店看看', '100,0', '300,150', 2, '', '', 0, 0);

CREATE TABLE Talent (id INTEGER PRIMARY KEY, mid INTEGER, level INTEGER, "add" TEXT, attr TEXT, des TEXT,
    impactValue REAL, pic TEXT, spcost INTEGER, upcost INTEGER, unlockLv INTEGER);

CREATE TABLE Weapon (id INTEGER PRIMARY KEY, goodsId INTEGER, pushGift INTEGER, weaponModel TEXT, weaponName TEXT,
    weaponOrder INTEGER, weaponPic TEXT, weaponPieces TEXT, weaponType INTEGER);

CREATE TABLE Hero (id INTEGER PRIMARY KEY, goods_id INTEGER, heroName TEXT, heroDescribe TEXT, pic TEXT, pic_dikuang TEXT);
