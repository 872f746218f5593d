/*
 * Collects damage per target and applies it in batches. Bullets and buffs call applyDamage, which
 * merges each hit into one pending record per GameObject, doubles some hits as crits and shows a
 * floating number. A hit that would take an enemy to zero health is applied at once. A Timer,
 * running between start and stop, hands each pending record to the target's enemy, player or item
 * receivers, clears the map, and refreshes the zombie list that bullets scan. Number popups are
 * throttled to one per 0.15 s, and the extras are rescheduled.
 */
using System.Collections;
using UnityEngine;

namespace VelteLix
{
    public class DamageManager : EventDispatcher
    {
        /// <summary>
        /// Single shared instance, created on the first read of instance.
        /// </summary>
        private static DamageManager _instance;
        private Timer _timer;
        /// <summary>
        /// Pending damage keyed by target GameObject; each value is a BulletInfo or a BuffDmgInfo,
        /// because each applyDamage overload skips a target that already holds the other type.
        /// </summary>
        private HashMap _damageMap;
        /// <summary>
        /// Objects tagged Zombie, refreshed only on timer ticks that have pending damage; null
        /// before the first such tick.
        /// </summary>
        private GameObject[] _zombies;
        /// <summary>
        /// getTimer() value when a popup was last shown, used for the 0.15 s throttle.
        /// </summary>
        private float _lastNumEffectTime;
        /// <summary>
        /// One event object reused for every throttled popup; its data holds hitGo and dmg.
        /// </summary>
        private Events _numEffectEvt;

        /// <summary>
        /// Counts shown popups; a hit is a crit when this count divides evenly by
        /// MathUtil.randomInt(3, 5). It starts at 0, so the first hit always crits.
        /// </summary>
        private int _hpCount;

        public DamageManager()
        {
            init();
        }

        public static DamageManager instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new DamageManager();
                }
                return _instance;
            }
        }

        private void init()
        {
            _timer = new Timer(200, 0);
            _timer.addEventListener(Events.TIMER, timerTick);
            _damageMap = new HashMap(null);
            _numEffectEvt = new Events();
        }

        /// <summary>
        /// Both start and stop discard pending damage, so hits queued before start are never
        /// dispatched.
        /// </summary>
        public void start()
        {
            _timer.start();
            _damageMap.clear();
        }

        public void stop()
        {
            _timer.stop();
            _damageMap.clear();
        }

        public GameObject[] zombiesArray()
        {
            return _zombies;
        }

        private void timerTick(Events evt)
        {
            // When nothing is pending, the zombie list is left as it is.
            ArrayList goList = _damageMap.getKeyList();
            if (goList.Count == 0)
            {
                return;
            }

            _zombies = FindTag.instance.finds("Zombie", false);

            BulletInfo bulletInfo;
            BuffDmgInfo buffInfo;
            GameObject go;
            int dataLen = goList.Count;
            for (int i = 0; i < dataLen; i++)
            {
                go = goList[i] as GameObject;
                if (go == null)
                {
                    continue;
                }
                // Both casts are tried; the one matching the stored type decides which receivers
                // are called.
                bulletInfo = _damageMap.get(go) as BulletInfo;
                buffInfo = _damageMap.get(go) as BuffDmgInfo;
                if (bulletInfo == null && buffInfo == null)
                {
                    continue;
                }

                // One record can reach several receivers; the item path uses SendMessage, which
                // ignores objects without an ApplyDamage method.
                if (bulletInfo != null)
                {
                    if (bulletInfo.enemyController != null)
                    {
                        bulletInfo.enemyController.ApplyDamage(bulletInfo);
                    }
                    if (bulletInfo.playerController != null) {
                        bulletInfo.playerController.ApplyDamage(bulletInfo);
                    }

                    if (bulletInfo.damagableItem != null)
                    {
                        go.SendMessage("ApplyDamage", bulletInfo, SendMessageOptions.DontRequireReceiver);
                    }
                }
                else if (buffInfo != null)
                {
                    if (buffInfo.enemyController != null)
                    {
                        buffInfo.enemyController.ApplyDamage(buffInfo);
                    }
                    if (buffInfo.playerController != null)
                    {
                        buffInfo.playerController.ApplyDamage(buffInfo);
                    }


                    if (buffInfo.damagableItem != null)
                    {
                        go.SendMessage("ApplyDamage", buffInfo, SendMessageOptions.DontRequireReceiver);
                    }
                }
            }

            // Cleared after dispatch, so each tick applies the damage summed since the previous
            // tick once.
            _damageMap.clear();
        }

        /// <summary>
        /// Refuses buff damage for a target that already holds bullet damage this tick.
        /// </summary>
        public void applyDamage(GameObject go, BuffDmgInfo iBulletInfo)
        {
            if (go == null || iBulletInfo == null)
            {
                return;
            }
            object obj = _damageMap.get(go);
            if (obj != null && obj.GetType() != typeof(BuffDmgInfo))
            {
                return;
            }

            // A crit doubles dmg on the caller's own record in place, so a 10 becomes 20 both here
            // and in the passed object.
            bool boom = false;
            if (_hpCount % MathUtil.randomInt(3, 5) == 0) {
                boom = true;
                iBulletInfo.dmg = iBulletInfo.dmg * 2;
            }

            // On the first hit a record is created from the incoming buff, applier, dmgType and
            // duration and stored; each hit then adds its dmg and overwrites buff, dmgType and
            // duration, and boom stays true once set.
            BuffDmgInfo bulletInfo = (BuffDmgInfo)obj;
            if (bulletInfo == null)
            {
                bulletInfo = new BuffDmgInfo(0, iBulletInfo.buff, iBulletInfo.applier, iBulletInfo.dmgType, iBulletInfo.duration);
                _damageMap.put(go, bulletInfo);
            }
            bulletInfo.dmg += iBulletInfo.dmg;
            bulletInfo.buff = iBulletInfo.buff;
            bulletInfo.dmgType = iBulletInfo.dmgType;
            bulletInfo.duration = iBulletInfo.duration;
            bulletInfo.boom = bulletInfo.boom ? bulletInfo.boom : boom;
            // Receiver components are looked up once per pending record.
            if (bulletInfo.enemyController == null)
            {
                bulletInfo.enemyController = go.GetComponent<LocalEnemyController>();
            }
			if(bulletInfo.playerController == null)
			{
                bulletInfo.playerController = go.GetComponent<SinglePlayerController>();
			}
            if (bulletInfo.damagableItem == null)
            {
                bulletInfo.damagableItem = go.GetComponent<DamagableItem>();
            }
            // Lethal totals are applied now instead of at the tick. With 30 health and 18 pending,
            // a 12 hit makes 30, and 30 - 30 <= 0 triggers it; the record is then removed.
            if (bulletInfo.enemyController != null && bulletInfo.enemyController.currentHealth - bulletInfo.dmg <= 0)
            {
                bulletInfo.enemyController.ApplyDamage(bulletInfo);
                _damageMap.remove(go);
            }
            // Only enemies and items get a popup, and an item already at zero Life gets none.
            if (bulletInfo.damagableItem != null || bulletInfo.enemyController != null)
            {
                if (bulletInfo.damagableItem != null && bulletInfo.damagableItem.Life <= 0)
                {
                    return;
                }
                ShowHPNumber(go, iBulletInfo.dmg, boom); 
            }
        }

        /// <summary>
        /// Same flow as the buff overload, but the record is created before the crit roll, and
        /// shooter, direction, effect and weaponData are overwritten from the latest hit.
        /// </summary>
        public void applyDamage(GameObject go, BulletInfo iBulletInfo)
        {
            if (go == null || iBulletInfo == null)
            {
                return;
            }
            object obj = _damageMap.get(go);
            if (obj != null && obj.GetType() != typeof(BulletInfo))
            {
                return;
            }

            BulletInfo bulletInfo = (BulletInfo)obj;
            if (bulletInfo == null)
            {
                bulletInfo = new BulletInfo();
                _damageMap.put(go, bulletInfo);
            }

            bool boom = false;
            if (_hpCount % MathUtil.randomInt(3, 5) == 0) {
                boom = true;
                iBulletInfo.dmg = iBulletInfo.dmg * 2;
            }
            bulletInfo.dmg += iBulletInfo.dmg;
            bulletInfo.shooter = iBulletInfo.shooter;
            bulletInfo.direction = iBulletInfo.direction;
            bulletInfo.effect = iBulletInfo.effect;
            bulletInfo.weaponData = iBulletInfo.weaponData;
            bulletInfo.boom = bulletInfo.boom ? bulletInfo.boom : boom;
            if (bulletInfo.enemyController == null)
            {
                bulletInfo.enemyController = go.GetComponent<LocalEnemyController>();
            }
            if(bulletInfo.playerController == null)
            {
                bulletInfo.playerController = go.GetComponent<SinglePlayerController>();
            }
            if (bulletInfo.damagableItem == null)
            {
                bulletInfo.damagableItem = go.GetComponent<DamagableItem>();
            }
            if (bulletInfo.enemyController != null && bulletInfo.enemyController.currentHealth - bulletInfo.dmg <= 0)
            {
                bulletInfo.enemyController.ApplyDamage(bulletInfo);
                _damageMap.remove(go);
            }
            if (bulletInfo.damagableItem != null || bulletInfo.enemyController != null)
            {
                if (bulletInfo.damagableItem != null && bulletInfo.damagableItem.Life <= 0)
                {
                    return;
                }
                ShowHPNumber(go, iBulletInfo.dmg, boom); 
            }
        }

        /// <summary>
        /// Within 0.15 s of the last shown popup, the hit goes to BatchManager with a 0.15 delay
        /// instead; delayed popups are shown without the crit marker.
        /// </summary>
        private void ShowHPNumber(GameObject hitGo, float dmg, bool boom = false)
        {
                float minTime = 0.15f;
                if(getTimer() - _lastNumEffectTime < minTime)
                {
                    _numEffectEvt.data.put("hitGo", hitGo);
                    _numEffectEvt.data.put("dmg", dmg);
                    BatchManager.instance.addTask(_numEffectEvt, delayPlayEffectMethod, minTime, true);
                    return;
                }
                _lastNumEffectTime = getTimer();
                // Damage is truncated for display, so 12.9 shows 12; the popup sits 1.5 above the
                // road under the target.
                int hp = (int)dmg;
                Vector3 pos = CommonFunction.getRoadPosition(hitGo.transform.position);
                pos.y += 1.5f;
                // Critical hits show a larger marker instead of the number; every shown number
                // advances the crit counter.
                _hpCount++;
                if (boom) {
                    GameUtil.playNumberEffect("B", pos, null, false, 1.7f);
                } else {
                    GameUtil.playNumberEffect("" + hp, pos, null, false, 1f);
                }
        }

        /// <summary>
        /// BatchManager calls this; it reads the shared event data at run time and skips a missing
        /// target or zero damage.
        /// </summary>
        private void delayPlayEffectMethod(Events evt)
        {
            GameObject hitGo = (GameObject)evt.data.get("hitGo");
            float dmg = (float)evt.data.get("dmg");
            if (hitGo == null || dmg == 0)
            {
                return;
            }
            ShowHPNumber(hitGo, dmg);
        }
    }
}
