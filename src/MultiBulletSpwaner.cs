/*
 * Shotgun variant of BulletSpawner that fires a fan of bulletNumPerRound bullets per call, spread
 * evenly across angleRange around the aim direction. InitSpawner fixes the fan spacing before
 * building the pool through the base class. Spawn walks the pool, giving each idle bullet the next
 * yaw offset. If the pool runs out before a full round, it grows the pool by one round and reports
 * false. randomAngle and warmUpTime are accepted but not used by this override.
 */
using UnityEngine;
using System.Collections.Generic;
using VelteLix;


[System.Serializable]
public class MultiBulletSpwaner : BulletSpawner
{
    public int bulletNumPerRound; // 每轮发射子弹数
    public float angleRange; // 子弹发射的角度范围
    private float angleInterval; // 子弹之间的角度偏差，等于 angleRange / (bulletNumPerRound - 1)
    public override List<GameObject> InitSpawner(int size, float bulletSpeed, float bulletLifeTime,
        string gunName, BulletInfo bulletInfo, bool canKillPlayer, GameObject preBulletPrefab = null, bool destoryOldBullet = true)
    {
        // Raising the count to 2 keeps the divisor (bulletNumPerRound - 1) above zero. For
        // example, angleRange 30 with 4 bullets gives an interval of 10 and offsets of -15, -5, 5
        // and 15.
        if (bulletNumPerRound < 2)
        {
            bulletNumPerRound = 2;
        }
        angleInterval = angleRange / (bulletNumPerRound - 1);
        return base.InitSpawner(size, bulletSpeed, bulletLifeTime, gunName, bulletInfo, canKillPlayer, preBulletPrefab, destoryOldBullet);
    }
    public override bool Spawn(float dmg, float randomAngle = 0, float warmUpTime = 0, WeaponData iWeaponData = null, GameObject preBulletGo = null)
    {
        int i = 0;
        GameObject singleBulletGo;
        // The first bullet of the round starts at the left edge of the fan, -angleRange / 2.
        float angleOffset = -angleRange * 0.5f;

        ZiDanKeEffect ziDanKe;
        IKTarget ikTarget;
        string modelName = string.Empty;
        // 指定枪口位置

        if (iWeaponData != null)
        {
            modelName = StringUtil.chgSpace(iWeaponData.modelName);
            modelName = StringUtil.chgSpace(modelName.Split('_')[0]);
            modelName = modelName.ToLower();
        }

        if (flashLight == null && weapon != null)
        {
            // 手炮 和 散射 由于资源绑定时枪灯光为null，只有在开火调用时才能进行补绑定
            weapon.refreshGunFlashLight();
        }
        ziDanKe = getZiDanKe();
        if (ziDanKe != null)
        {
            // 射击枪口播放子弹壳
            ziDanKe.play();
        }

        GameObject qiangKou = getQiangKou();


        // 指定枪口位置
        Vector3 spawnPos = qiangKou.transform.position;
        QiangKouAnchor anchor = getQiangKouAnchor();
        if (anchor != null)
        {
            spawnPos = anchor.position;
        }

        Vector3 bulletForwad;
        ikTarget = null;
        if (weapon != null && weapon.movementMoter != null)
        {
            ikTarget = weapon.movementMoter.ikTarget;
        }

        if (ikTarget != null && ikTarget.close == false)
        {
            bulletForwad = ikTarget.AimIKTarget.transform.position - spawnPos;  // 前方准星
        }
        else if (bulletForward != null)
        {
            GameObject bulletForwardGo = bulletForward.gameObject;
            bulletForwad = new Vector3(bulletForwardGo.transform.forward.x, 0f, bulletForwardGo.transform.forward.z);
        }
        else
        {
            bulletForwad = qiangKou.transform.forward;
        }

        for (int j = 0; j < bulletInstanceList.Count; j++)
        {
            singleBulletGo = bulletInstanceList[j];
            if (singleBulletGo == null)
            {
                continue;
            }
            // Only idle bullets use up an angle; active entries are passed over without advancing
            // angleOffset.
            if (singleBulletGo.activeSelf == false)
            {
                // With preBulletGo the pooled object is replaced, and the method returns false
                // right after firing that single object.
                if (preBulletGo != null)
                {
                    singleBulletGo = preBulletGo;
                }
                // 枪口位置
                singleBulletGo.transform.position = spawnPos;
                // 每次三颗喷出的子弹位置有对应的角度偏差
                Quaternion angleOff = Quaternion.AngleAxis(angleOffset, Vector3.up);

                // The aim comes first, then the offset is multiplied on the right, so each bullet
                // turns about its own up axis relative to the aim.
                singleBulletGo.transform.forward = bulletForwad;
                singleBulletGo.transform.rotation = singleBulletGo.transform.rotation * angleOff;

                // Pushes each bullet a random 0.1 to 0.6 of the unit bulletForwad along its own fan angle
                // so the bullets do not overlap at the muzzle; the push does not depend on how far
                // the aim target is.
                singleBulletGo.transform.position += angleOff * bulletForwad.normalized * MathUtil.random(0.1f, 0.6f);
                // The bullet is activated before its Bullet settings below are refreshed, unlike
                // in the base Spawn.
                singleBulletGo.SetActive(true);
                Bullet bulletScript = singleBulletGo.GetComponent<Bullet>();
                bulletScript.enabled = true;
                // 激活子弹对象池中管理的子弹对象
                // 复用的子弹信息要更新，同理genBullet中的initBullet中的设置
                bulletScript.bulletInfo.weaponData = iWeaponData;
                if (weapon != null && weapon.gunTransforms != null)
                {
                    bulletScript.gunTransforms = weapon.gunTransforms;
                }
                if (playerGo != null)
                {
                    bulletScript.playerGo = playerGo;
                }
                // Speed comes from the weapon data when it is given, whereas the base Spawn keeps
                // the speed set at pool creation.
                if (iWeaponData != null)
                {
                    bulletScript.speed = iWeaponData.speed;
                }
                if (dmg > 0)
                {
                    bulletScript.bulletInfo.dmg = dmg;
                }

                if (flashLight != null)
                {
                    flashLight.Flash();
                }
                i++;
                angleOffset += angleInterval;
                if (preBulletGo != null)
                {
                    return false;
                }
            }
            // Checked after every entry, so the method returns true as soon as a full round is
            // out.
            if (i == bulletNumPerRound)
            {
                return true;
            }
        }

        // Reached only when the pool held fewer idle bullets than a round. Bullets already fired
        // stay in flight, and the pool grows by one round, for example from 12 to 15 with 3 per
        // round. The new bullets are used on the next call.
        Debug.Log("扩充子弹数量:" + bulletSize);

        int oldSize = bulletSize;
        ExpendBulletObjAmount(oldSize + bulletNumPerRound);
        return false;
    }
}
