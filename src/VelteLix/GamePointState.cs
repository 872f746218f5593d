using UnityEngine;
using com.mirelin.gamelog;

namespace VelteLix{
/// <summary>
/// String keys for badge and event tracking. Changing a value orphans any state already stored
/// under the old key.
/// </summary>
public class GamePointState{
    public GamePointState(){
    }
    /// <summary>
    /// Used when entering the game and must be kept.
    /// </summary>
    public static string LOGIN_GAME                 = "login"                 ; //进入游戏时 要用 不能删除 空值 不要
    /// <summary>
    /// For most badge keys here, an empty stored value means the badge shows next time.
    /// </summary>
    public static string ENTER_SHOP_COUNT           = "enterShopCount"        ; //进入增强界面 btnShop 增强界面  空值 下次就显示红点
    public static string GIFT_COUNT                 = "giftCount"             ; //主界面 大礼包  空值 下次就显示红点
    public static string ACHIEVEMENT_COUNT          = "achievementCount"      ; //成就  空值 下次就显示红点
    public static string LUCKY_CHEEL_COUNT          = "luckyCheelCount"       ; //幸运转盘 发放奖励时  空值 下次就显示红点
    public static string DAILY_TASK_COUNT           = "dailyTaskCount"        ; //每日任务 完成后清楚  空值 下次就显示红点
    public static string SKILL_COUNT                = "skillCount" ;            //主界面 技能红点提示  按钮 空值 下次就显示红点
    public static string INNATE_COUNT               = "innateCount" ;           //主界面 宝石披风 空值 下次就显示红点
    public static string PROP_COUNT                 = "propCount" ;             //主界面 道具 空值 下次就显示红点
    public static string WEAPON_COUNT               = "weaponCount"  ;          //主界面 武器 btnOpenGun 换武器界面  空值 下次就显示红点
    /// <summary>
    /// Changing to a gun below level 10 uses this key. Clicking elsewhere does not clear it; the
    /// gun level is checked instead.
    /// </summary>
    public static string CHANGE_GUN_COUNT           = "changeGunCount"  ;       //主界面 武器    更改武器非10级枪是这个 点其他不消失用检测等级枪

    /// <summary>
    /// Shared badge keys. They are cleared, then a request is sent when the window closes and the
    /// state is rebuilt from the reply.
    /// </summary>
    public static string APPLY_HP_COUNT             = "applyHpCount";           //通用红点 天天礼包 去掉  界面关闭时 去请求 请求回来后初始化
    public static string APPLY_SKILL_COUNT          = "applySkillCount";        //通用红点 去掉           界面关闭时 去请求 请求回来后初始化
    public static string APPLY_PROP_COUNT           = "applyPropCount";         //通用红点 去掉           界面关闭时 去请求 请求回来后初始化
    /// <summary>
    /// Temporary badge keys, filled with an empty value when the related window closes.
    /// </summary>
    public static string CLICK_GOLD_COUNT           = "clickGoldCount";         //临时红点 金币icon      关闭填空   不填充也关闭
    public static string CLICK_DIAMOND_COUNT        = "clickDiamondCount";      //临时红点 帐户         关闭填空
    public static string CLICK_LUCKY_CHEEL_COUNT    = "clickLuckyCheelCount";   //临时红点 幸运转盘        关闭填空
    public static string FINISH_DAILY_COUNT         = "finishDailyCount";       //临时红点 每日任务        完成任务 关闭填空
    public static string SHOP_DIAMOND_COUNT         = "shopDiamondCount";       //临时红点 商城内钻石   进入增强 关闭填空    
    public static string INITIAL_WEAPON_COUNT       = "initialWeaponCount";     //临时红点 武器tab  继续游戏 消失标记
    public static string INITIAL_SKILL_COUNT        = "initialSkillCount";      //临时红点 技能tab  游戏启动标记
    public static string INITIAL_PROP_COUNT         = "initialPropCount";       //临时红点 道具tab  首次进入游戏
    /// <summary>
    /// The value's casing differs from the field name. Keep the value as is, because it is the
    /// stored key.
    /// </summary>
    public static string ENDLESS_MODUL_COUNT        = "endLessmodulCount";      //无尽模式
    public static string CONSUME_RECORD_LIST        = "consumeRecordList";      //消费记录
    public static string ENTER_SENCE_LIST       = "enterSenceList";         //章节、关卡 玩家你进入的那种模式 每个关卡，无尽 闯关
    public static string FINISH_SENCE_LIST      = "finishSenceList";        //章节、关卡 玩家你通过的那种模式 每个关卡，无尽 闯关
    public static string BUY_GOLD_COUNT_LIST    = "buyGoldCountList";       //购买金币数量列表
    public static string BUY_DIAMOND_COUNT_LIST = "buyDiamondCountList";    //购买钻石数量列表
    /// <summary>
    /// The value's spelling differs from the field name. Keep the value as is, because it is the
    /// stored key.
    /// </summary>
    public static string IS_FIRSHT_GETLOGINGIFT = "isFirstGetLoginGift";    //是否第一次点击签到
    public static string IS_FIRSHT_LOGINGIFTCLOSE = "isFirstLoginGiftClose";    //是否第一次关闭签到
    public static string CHAO_ZHI_GIFT = "chaoZhiGift";
    public static string CHONG_ZHI_HAOLI = "chongZhiHaoLi";
    public static string GET_DAYTASKGIFT = "getDayTaskGift";
    public static string GET_ACHIEVEGIFT = "getAchievementGift";
    public static string UNLOCK_HERO = "unLockHero";
    public static string UNLOCK_HERO_FAILED = "unLockHeroFailed";
    public static string BORN_AGAIN = "bornAgain";
    public static string AUTO_FIRE_YES = "autoFireYes";
    public static string AUTO_FIRE_NO = "autoFireNo";
    public static string BUY_GUN_COUNT = "buyGunCount";//增强界面购买枪械次数
    public static string TRAIN_HERO = "trainHero";
    public static string NEW_PLAYER_GUIDE = "newPlayerGuide";
    public static string DOWNLOAD_SCENE = "downLoadScene";
    public static string DOWNLOAD_SCENE_SUCCESS = "downLoadSceneSuccess";
}
}
