-- Game config tables, loaded into SQLite by SimpleSQLManager at start.
-- Goods types (GoodsFactory.Types): 0 gold, 1 diamonds, 2 item, 3 gun, 4 hero, 5 real-world prize.
-- Units (GoodsFactory.UnitList): 0 AD (paid through the SDK), 1 gold, 2 diamonds.

CREATE TABLE Goods (id INTEGER PRIMARY KEY, price INTEGER, unit INTEGER, payPoint INTEGER, goods TEXT, push TEXT);
-- payPoint: the billing SDK's code; goods: what the buyer gets; push: the push gift that offers it.
-- Heroes (goods 1, 8, 47, 68), GameGoodsID.MaxSkill/Gold29/Diamond29 (51-53), guns (101-106).
INSERT INTO Goods VALUES (1, 6, 0, 1001, '4,102,1', NULL);
INSERT INTO Goods VALUES (8, 12, 0, 1008, '4,103,1', NULL);
INSERT INTO Goods VALUES (47, 6, 0, 1047, '4,101,1', NULL);
INSERT INTO Goods VALUES (68, 18, 0, 1068, '4,104,1', 'rolePush');
INSERT INTO Goods VALUES (51, 6, 0, 1051, '', NULL);
INSERT INTO Goods VALUES (52, 29, 0, 1052, '0,1,30000', NULL);
INSERT INTO Goods VALUES (53, 29, 0, 1053, '1,2,600', NULL);
INSERT INTO Goods VALUES (101, 0, 1, 1101, '3,1101,1', NULL);
INSERT INTO Goods VALUES (102, 3000, 1, 1102, '3,1102,1', NULL);
INSERT INTO Goods VALUES (103, 300, 2, 1103, '3,1103,1', NULL);
INSERT INTO Goods VALUES (104, 12, 0, 1104, '3,1104,1', NULL);
INSERT INTO Goods VALUES (106, 30, 0, 1106, '3,1206,1', NULL);
-- LotteryMgr's silver and gold draws (71, 72): price in diamonds.
INSERT INTO Goods VALUES (71, 100, 2, 1071, '', NULL);
INSERT INTO Goods VALUES (72, 300, 2, 1072, '', NULL);

CREATE TABLE Items (id INTEGER PRIMARY KEY, name TEXT, pic TEXT, type INTEGER, get TEXT);
-- type 1 material, 2 weapon piece, 3 real-world prize; a row with a weapon's id holds that gun's sources.
INSERT INTO Items VALUES (2015, 'M4A1碎片', 'UI/Item/m4a1_piece', 2, '666');
INSERT INTO Items VALUES (2019, 'AK47碎片', 'UI/Item/ak47_piece', 2, '666');
INSERT INTO Items VALUES (2023, 'M249碎片', 'UI/Item/m249_piece', 2, '666');
INSERT INTO Items VALUES (3001, '强化石', 'UI/Item/qianghuashi', 1, '1,201,666');
INSERT INTO Items VALUES (4001, '技能点', 'UI/Item/jinengdian', 1, '');
INSERT INTO Items VALUES (5001, '抽奖钥匙', 'UI/Item/yaoshi', 1, '');
INSERT INTO Items VALUES (1, '10元话费', 'UI/Item/huafei', 3, '');
INSERT INTO Items VALUES (1102, 'AK47', 'UI/Gun/ak47', 2, '666');
INSERT INTO Items VALUES (1101, 'M4A1', 'UI/Gun/m4a1', 2, '2,201,401');
INSERT INTO Items VALUES (1103, 'M249', 'UI/Gun/m249', 2, '501,601,701,801,901');
INSERT INTO Items VALUES (5101, '白银宝箱', 'UI/Item/box_silver', 1, '');
INSERT INTO Items VALUES (5102, '黄金宝箱', 'UI/Item/box_gold', 1, '');
INSERT INTO Items VALUES (6001, '清凉面包', 'UI/Item/mianbao', 1, '666');

CREATE TABLE Reward (id INTEGER PRIMARY KEY, goods TEXT);
-- The local draw's slots (Lottery, activeType 1); 7004 and 7007 show the boxes.
INSERT INTO Reward VALUES (7001, '0,1,1000');
INSERT INTO Reward VALUES (7002, '1,2,50');
INSERT INTO Reward VALUES (7003, '2,4001,3');
INSERT INTO Reward VALUES (7004, '2,5101,1');
INSERT INTO Reward VALUES (7005, '2,3001,5');
INSERT INTO Reward VALUES (7006, '0,1,3000');
INSERT INTO Reward VALUES (7007, '2,5102,1');
INSERT INTO Reward VALUES (7008, '3,1103,1');

CREATE TABLE DropConfig (id INTEGER PRIMARY KEY,
    type1 INTEGER, id1 INTEGER, num1 INTEGER, type2 INTEGER, id2 INTEGER, num2 INTEGER,
    type3 INTEGER, id3 INTEGER, num3 INTEGER, type4 INTEGER, id4 INTEGER, num4 INTEGER,
    type5 INTEGER, id5 INTEGER, num5 INTEGER);
INSERT INTO DropConfig VALUES (130000, 0, 0, 500, 1, 0, 20, 2, 4001, 2, 2, 3001, 5, 3, 1102, 1);
-- LotteryMgr's boxes: 140001 silver, 140002 gold.
INSERT INTO DropConfig VALUES (140001, 0, 1, 500, 0, 1, 1000, 1, 2, 10, 2, 4001, 1, 2, 3001, 2);
INSERT INTO DropConfig VALUES (140002, 0, 1, 3000, 1, 2, 50, 2, 4001, 3, 2, 3001, 10, 3, 1103, 1);

CREATE TABLE LevelAttr (id INTEGER PRIMARY KEY, levelType INTEGER, name TEXT);
-- levelType (TFW.LevelType): 1 story, 2 endless, 4 PVP, 5 treasure, 6 melee, 7 boss, 8 gun king, 9 weapon master.
INSERT INTO LevelAttr VALUES (1, 1, '第1关 新兵训练');
INSERT INTO LevelAttr VALUES (2, 1, '第2关 丛林突围');
INSERT INTO LevelAttr VALUES (3, 1, '第3关 港口夜袭');
INSERT INTO LevelAttr VALUES (4, 1, '第4关 城市巷战');
INSERT INTO LevelAttr VALUES (5, 1, '第5关 雪山基地');
INSERT INTO LevelAttr VALUES (6, 1, '第6关 最终决战');
INSERT INTO LevelAttr VALUES (201, 2, '无尽挑战');
INSERT INTO LevelAttr VALUES (401, 4, '排位赛');
INSERT INTO LevelAttr VALUES (501, 5, '寻宝');
INSERT INTO LevelAttr VALUES (601, 6, '乱斗');
INSERT INTO LevelAttr VALUES (701, 7, 'Boss挑战');
INSERT INTO LevelAttr VALUES (801, 8, '枪王争霸');
INSERT INTO LevelAttr VALUES (901, 9, '武器大师');

CREATE TABLE LevelTypeAttr (id INTEGER PRIMARY KEY, unlockLevel INTEGER);
-- A mode (id = levelType) opens once the story progress (LevelPatternMgr) reaches unlockLevel; no row: always open.
INSERT INTO LevelTypeAttr VALUES (2, 3);
INSERT INTO LevelTypeAttr VALUES (4, 4);
INSERT INTO LevelTypeAttr VALUES (5, 2);
INSERT INTO LevelTypeAttr VALUES (6, 4);
INSERT INTO LevelTypeAttr VALUES (7, 3);
INSERT INTO LevelTypeAttr VALUES (8, 5);
INSERT INTO LevelTypeAttr VALUES (9, 6);

CREATE TABLE Lottery (id INTEGER PRIMARY KEY, activeType INTEGER, activeTab INTEGER, boxtype INTEGER, icon INTEGER, rewardId INTEGER, weight INTEGER);
-- The draw screen's local tab (activeType 1, Gamble.LocalActiveType): slot activeTab, drawn by weight;
-- boxtype > 0 opens that LotteryMgr box (1 silver, 2 gold) instead of giving rewardId.
INSERT INTO Lottery VALUES (1, 1, 1, 0, 0, 7001, 30);
INSERT INTO Lottery VALUES (2, 1, 2, 0, 0, 7002, 10);
INSERT INTO Lottery VALUES (3, 1, 3, 0, 0, 7003, 20);
INSERT INTO Lottery VALUES (4, 1, 4, 1, 1, 7004, 15);
INSERT INTO Lottery VALUES (5, 1, 5, 0, 0, 7005, 10);
INSERT INTO Lottery VALUES (6, 1, 6, 0, 0, 7006, 10);
INSERT INTO Lottery VALUES (7, 1, 7, 2, 1, 7007, 4);
INSERT INTO Lottery VALUES (8, 1, 8, 0, 2, 7008, 1);

CREATE TABLE GuideAttr (id INTEGER PRIMARY KEY, guideStep INTEGER, guideSubStep INTEGER,
    arrowType INTEGER, blackType INTEGER, blueBgType INTEGER, fingerPosition TEXT,
    guideContent TEXT, guideContentPosition TEXT, guideContentSize TEXT, guideContentType INTEGER,
    guideReminderContent TEXT, guideReminderSize TEXT, guideReminderType INTEGER, maskType INTEGER);
INSERT INTO GuideAttr VALUES (1, 1, 1, 1, 0, 0, '0,0,0.5', '欢迎来到游戏！', '0,100', '400,200', 1, '点击开始', '300,80', 1, 0);
INSERT INTO GuideAttr VALUES (2, 1, 2, 2, 1, 1, '100,100,0.5', '选择一把枪', '0,-100', '400,200', 2, '点击这里', '300,80', 2, 1);
INSERT INTO GuideAttr VALUES (3, 2, 1, 3, 0, 2, '200,0,0.5', '去商店看看', '100,0', '300,150', 2, '', '', 0, 0);
-- Steps 10-12: overlay rows covering each UIGuide branch (tip box by arrow type, notice, talking head, masks, blue backgrounds, finger).
INSERT INTO GuideAttr VALUES (10, 10, 1, 1, 0, 2, '0-200,-100,1', '点这里开火', '100,-50', '400,200', 3, '敌人来了', '', 1, 1);
INSERT INTO GuideAttr VALUES (11, 10, 2, 3, 1, 0, '150,80,0.5', '每天来签到', 'MainMenu/left/btnSign', '300,100', 3, '签到领奖励', '400,120', 2, 0);
INSERT INTO GuideAttr VALUES (12, 11, 1, 0, 0, 3, '-150,80,0.5', '看这里', '3D_Target', '200,100', 3, '', '', 0, 0);
INSERT INTO GuideAttr VALUES (13, 12, 1, 2, 0, 0, '', '向右', '0,0', '200,100', 3, '', '', 0, 0);
INSERT INTO GuideAttr VALUES (14, 12, 2, 4, 0, 0, '', '向下偏右', '0,0', '200,100', 3, '', '', 0, 0);
INSERT INTO GuideAttr VALUES (15, 12, 3, 5, 0, 0, '', '向上', '0,0', '200,100', 3, '', '', 0, 0);
INSERT INTO GuideAttr VALUES (16, 12, 4, 6, 0, 0, '', '向上偏右', '0,0', '200,100', 3, '', '', 0, 0);

CREATE TABLE Talent (id INTEGER PRIMARY KEY, mid INTEGER, level INTEGER, "add" TEXT, attr TEXT, des TEXT,
    impactValue REAL, pic TEXT, spcost INTEGER, upcost INTEGER, unlockLv INTEGER);
-- Each talent (mid) has a row per level up to its cap (first/second/third talent of a hero: 20/10/5).
-- spcost (skill points, item 4001) and upcost (gold) are the price of the next level; unlockLv is the
-- level of the hero's first talent that unlocks this one.
WITH RECURSIVE lv(n) AS (SELECT 1 UNION ALL SELECT n + 1 FROM lv WHERE n < 20),
t(mid, cap, name, des, step, unlock) AS (VALUES
    (1, 20, '生命值+', '强壮：提升生命值', 20, 1), (2, 10, '换弹时间', '快手：缩短换弹时间', 0.02, 5),
    (3, 5, '暴击+', '致命：提升暴击伤害', 5, 10), (4, 20, '攻击力+', '勇猛：提升攻击力', 10, 1),
    (5, 10, '换弹时间', '熟练：缩短换弹时间', 0.025, 5), (6, 5, '防御力+', '坚韧：提升防御力', 8, 10))
INSERT INTO Talent SELECT mid * 100 + n, mid, n, name, name, des, step * n, 'UI/Talent/talent' || mid, n, n * 100, unlock
    FROM t JOIN lv ON n <= cap;

CREATE TABLE Weapon (id INTEGER PRIMARY KEY, goodsId INTEGER, pushGift INTEGER, weaponModel TEXT, weaponName TEXT,
    weaponOrder INTEGER, weaponPic TEXT, weaponPieces TEXT, weaponType INTEGER,
    starter INTEGER, onSale INTEGER, quality INTEGER, maxLevel INTEGER, combat INTEGER);
-- weaponModel: Resources/Model/Weapon/<name>; starter: a new player owns and wears it; onSale 0: held back.
INSERT INTO Weapon VALUES (1101, 101, 0, 'm4a1', 'M4A1', 1, 'UI/Gun/m4a1', '2,2015,20', 1, 1, 1, 1, 10, 100);
INSERT INTO Weapon VALUES (1102, 102, 52, 'ak47', 'AK47', 2, 'UI/Gun/ak47', '2,2019,30', 1, 0, 1, 2, 10, 150);
INSERT INTO Weapon VALUES (1103, 103, 53, 'm249', 'M249', 3, 'UI/Gun/m249', '2,2023,40', 2, 0, 1, 3, 10, 220);
INSERT INTO Weapon VALUES (1104, 104, 0, 'awm', 'AWM', 4, 'UI/Gun/awm', '2,2023,50', 4, 0, 1, 4, 1, 300);
INSERT INTO Weapon VALUES (1206, 106, 0, 'golden_ak', '黄金AK', 4, 'UI/Gun/golden_ak', '2,2019,60', 1, 0, 0, 4, 10, 400);

CREATE TABLE Hero (id INTEGER PRIMARY KEY, goods_id INTEGER, heroName TEXT, heroDescribe TEXT, pic TEXT, pic_dikuang TEXT,
    heroModel TEXT, starter INTEGER, talents TEXT, combat INTEGER, defense INTEGER, maxHP INTEGER, maxDefense INTEGER, hp INTEGER, maxCombat INTEGER);
-- heroModel: Resources/Model/Hero/<name>; starter: a new player owns and wears it; talents: its three talents' mids.
INSERT INTO Hero VALUES (101, 47, '杰克', '退役特种兵，擅长突击。', 'UI/Hero/jack', 'UI/Hero/jack_bg', 'jack', 1, '1,2,3', 500, 50, 1000, 100, 600, 900);
INSERT INTO Hero VALUES (102, 1, '艾米', '狙击手，百步穿杨。', 'UI/Hero/amy', 'UI/Hero/amy_bg', 'amy', 0, '4,5,6', 650, 40, 1200, 90, 700, 1100);
INSERT INTO Hero VALUES (103, 8, '雷恩', '重装战士，皮糙肉厚。', 'UI/Hero/ryan', 'UI/Hero/ryan_bg', 'ryan', 0, '1,2,3', 800, 80, 1600, 160, 900, 1400);
INSERT INTO Hero VALUES (104, 68, '凯特', '特工，身手敏捷。', 'UI/Hero/kate', 'UI/Hero/kate_bg', 'kate', 0, '4,5,6', 900, 60, 1800, 120, 1000, 1500);
