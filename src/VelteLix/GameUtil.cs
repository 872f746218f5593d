/*
 * Static helpers for a Unity game that drive camera shake, colour, fade and scale tweens, 2D
 * sprite and UI effect lookups, building data stored in SaveData components, walkable-grid maths,
 * camera setup and parabolic path generation. Shake requests go through one shared CameraShake
 * instance and are started after a short BatchManager delay, and cancelShakeNow removes that
 * pending task. Building helpers read and write a SceneBuildingBean kept in each object's SaveData
 * under the key "SceneBuildingBean", then resolve it against the GameData XML maps. Static fields
 * hold a reusable helper transform pair for lookAt, a cached sine table flag for getSinPath and
 * screen-bound limits fixed at type initialization.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

namespace VelteLix {
    /// <summary>
    /// Stateless apart from its private static fields, so every method can be called without an
    /// instance, and the shared helpers persist between calls.
    /// </summary>
    public class GameUtil {
        /// <summary>
        /// Created on the first lookAt call and reused by every later call; the child is the helper
        /// object's only child.
        /// </summary>
        private static GameObject _lookAtGoParent = null;
        private static GameObject _lookAtGoChild = null;
        /// <summary>
        /// Records whether GameData.sinPath was last built for the half-arc or full-arc shape, so
        /// getSinPath can tell when the cached table no longer matches.
        /// </summary>
        private static bool _sinPathIsHalf = false;

        //判断2D对象是否在屏幕内的判定边界
        private static int isInScreenBorder = 50;
        /// <summary>
        /// These limits are computed once when the class is first used, so a later resolution
        /// change is not reflected. Together they allow a 50-pixel margin on every side of the
        /// screen.
        /// </summary>
        private static int isInScreenW = Screen.width + isInScreenBorder;
        private static int isInScreenH = Screen.height + isInScreenBorder;
        private static int isInScreenMinX = -isInScreenBorder;
        private static int isInScreenMinY = -isInScreenBorder;

        //修改游戏物体的Shader
        public static void changeBodyShader(GameObject go, string shaderName) {
            // The shader is looked up before the null check on go, and only a SkinnedMeshRenderer
            // on go itself is changed, not renderers on its children.
            Shader shader = Shader.Find(shaderName);
            if (shader == null || go == null) {
                return;
            }
            SkinnedMeshRenderer renderer = go.GetComponent<SkinnedMeshRenderer>();
            if (renderer == null) {
                return;
            }
            // Renderer.materials returns the renderer's own material instances, so the shader
            // change affects only this object and not other objects sharing the same material
            // asset.
            Material[] materials = renderer.materials;
            for (int i = 0; i < materials.Length; i++) {
                materials[i].shader = shader;
            }
        }

        /// <summary>
        /// 摄像机普通抖动一次
        /// </summary>
        public static void commonShakeCamera() {
            shakeCamera(4, new Vector3(0.3f, 0.6f, 0.3f), new Vector3(0.1f, 0, 0.1f), 0.1f, 100, 0.2f);
        }

        /// <summary>
        /// 建筑物爆炸
        /// </summary>
        public static void buildingBoomShake() {
            shakeCamera(7, new Vector3(0, 1f, 0), new Vector3(0, 0.9f, 0), 0.1f, 180, 0.1f);
        }

        //摄像机游戏中物品销毁镜头抖动
        public static void damagableItemDestoryShakeCamera() {
            shakeCamera(3, new Vector3(1, 1.8f, 1), new Vector3(0, 0f, 0), 0.14f, 100, 0.2f);
        }

        //摄像机游戏中攻击镜头抖动
        public static void attackShakeCamera(float amount) {
            shakeCamera(7, new Vector3(0, 3f * amount, 0), new Vector3(0, 1.9f * amount, 0), 0.15f, 180, 0.1f);
        }

        //角色死亡时的震屏
        public static void deadShakeCamera() {
            shakeCamera(3, new Vector3(0, 0.9f, 0), new Vector3(0, 0.5f, 0), 0.1f, 80, 0.24f);
        }

        public static void shakeCamera() {
            // Replays whatever shake settings the shared CameraShake instance already holds, after
            // the same 0.08 second delay the parameterised overload uses.
            BatchManager.instance.addTask(null, shakeDelayMethod, 0.08f);
        }

        //相机震动
        public static void shakeCamera(int numberOfShakes, Vector3 shakeAmount, Vector3 ratAmount, float distance, float speed, float decay) {
            if (Thinksquirrel.Utilities.CameraShake.instance == null)
                return;
            // A running shake is replaced only if the new one scores at least as high. The score
            // is the squared shake amount plus the shake count plus the squared rotation amount.
            // For example, a running attackShakeCamera(1) scores 9 + 7 + 3.61 = 19.61, while a new
            // commonShakeCamera scores 0.54 + 4 + 0.02 = 4.56, so the common shake is dropped.
            // Equal scores cancel the running shake and restart it.
            if (Thinksquirrel.Utilities.CameraShake.instance.IsShaking()) {
                //取到当前的震动值以及参数值，如果当前参数值大于新的参数值
                //则退出函数，避免目前震动被新的参数值所覆盖
                Vector3 oldShakeAmount = Thinksquirrel.Utilities.CameraShake.instance.shakeAmount;
                int oldNumberOfShakes = Thinksquirrel.Utilities.CameraShake.instance.numberOfShakes;
                Vector3 oldRatAmount = Thinksquirrel.Utilities.CameraShake.instance.rotationAmount;
                // Despite the variable names, oldSqur holds the incoming request's score and
                // newSqur holds the running shake's score.
                float oldSqur = Vector3.SqrMagnitude(shakeAmount) + numberOfShakes + Vector3.SqrMagnitude(ratAmount);
                float newSqur = Vector3.SqrMagnitude(oldShakeAmount) + oldNumberOfShakes + Vector3.SqrMagnitude(oldRatAmount);
                if (newSqur > oldSqur)
                    return;
                //如果当前震动幅度小于准备要发生的幅度，则把当前的震动取消
                Thinksquirrel.Utilities.CameraShake.instance.CancelShake();
            }
            // Every parameter is written onto the shared instance before the delayed Shake call,
            // because shakeDelayMethod passes no arguments and reads only these fields.
            Thinksquirrel.Utilities.CameraShake.instance.numberOfShakes = numberOfShakes;
            Thinksquirrel.Utilities.CameraShake.instance.shakeAmount = shakeAmount;
            Thinksquirrel.Utilities.CameraShake.instance.rotationAmount = ratAmount;
            Thinksquirrel.Utilities.CameraShake.instance.distance = distance;
            Thinksquirrel.Utilities.CameraShake.instance.speed = speed;
            Thinksquirrel.Utilities.CameraShake.instance.decay = decay;
            BatchManager.instance.addTask(null, shakeDelayMethod, 0.08f, true);
        }


        private static void shakeDelayMethod(Events evt) {
            // Fired by BatchManager and reads the shake settings last written to the shared
            // instance.
            Thinksquirrel.Utilities.CameraShake.instance.Shake();
        }

        public static void cancelShakeNow() {
            // Stops the running shake and also removes any pending delayed start, so a shake
            // queued in the last 0.08 seconds cannot begin afterwards.
            Thinksquirrel.Utilities.CameraShake.instance.stopNow = true;
            BatchManager.instance.removeTask(shakeDelayMethod);
        }

        //通过动画库名称来找到对应的小怪配置信息
        public static RoleXMLBean findRoleXMLWithLibName(string libName) {
            return null;
        }

        //直接改变颜色
        public static void changeColorNow(GameObject go, Color color) {
            if (go == null) {
                return;
            }
            // Only materials that expose a _Color property are changed. Accessing
            // renderer.material gives each object its own material instance.
            if (go.renderer != null && go.renderer.material != null && go.renderer.material.HasProperty("_Color")) {
                go.renderer.material.SetColor("_Color", color);
            }

            foreach (Transform t in go.transform) {
                // Children named "TouchBox" or "Shadow" are skipped together with their whole
                // subtrees.
                if (t.name == "TouchBox" || t.name == "Shadow")
                    continue;

                if (t == null) {
                    continue;
                }
                if (t.renderer != null && t.renderer.material != null && t.renderer.material.HasProperty("_Color")) {
                    t.renderer.material.SetColor("_Color", color);
                }
                // Recursion happens only for children that have children of their own. The
                // recursive call colours that child's renderer a second time before moving on to
                // its descendants.
                if (t.childCount > 0) {
                    changeColorNow(t.gameObject, color);
                }
            }
        }

        //利用itween改变颜色
        public static void changeColor(GameObject go, Color color) {
            if (go == null) {
                return;
            }
            // Stops every iTween running on go and on its children first, so an earlier colour,
            // move or scale tween cannot fight the new colour tween.
            iTween.Stop(go, true);
            // Starts after a 0.2 second delay and finishes 0.2 seconds later, fading all four
            // channels together, including alpha.
            iTween.ColorTo(go,
                    iTween.Hash("r", color.r, "g", color.g, "b", color.b, "a", color.a, "time", 0.2f, "delay", 0.2f));
        }

        public static void changeColor(GameObject go, Color color, float time) {
            if (go == null) {
                return;
            }
            iTween.Stop(go, true);
            // The same value is used for both the delay and the duration. For example, a time of
            // 0.5 means no change for 0.5 seconds, and the target colour is reached at 1 second.
            iTween.ColorTo(go,
                    iTween.Hash("r", color.r, "g", color.g, "b", color.b, "a", color.a, "time", time, "delay", time));
        }

        //改变透明度
        public static void changeAlpha(GameObject go, float alpha, float time) {
            if (go == null) {
                return;
            }
            iTween.Stop(go, true);
            // Like changeColor, this stops all tweens on the object and its children before fading
            // alpha over the given time.
            iTween.FadeTo(go, alpha, time);
        }

        //LookAt轴转方式有问题，需要按下面的方式处理
        public static void lookAt(Transform transform, Vector3 targetPos) {
            // The helper pair is built once: a parent at the origin and a child rotated 90 degrees
            // about X under it. The child's rotation is what makes the tilt below work.
            if (_lookAtGoParent == null) {
                _lookAtGoParent = new GameObject("LookAtGoParent");
                _lookAtGoChild = new GameObject("LookAtGoChild");
                _lookAtGoChild.transform.parent = _lookAtGoParent.transform;

                Transform parentTF = _lookAtGoParent.transform;
                Transform childTF = _lookAtGoChild.transform;
                parentTF.localPosition = Vector3.zero;
                parentTF.localScale = Vector3.one;
                parentTF.localRotation = Quaternion.Euler(Vector3.zero);

                Vector3 rotation = new Vector3(90, 0, 0);
                childTF.localPosition = Vector3.zero;
                childTF.localScale = Vector3.one;
                childTF.localRotation = Quaternion.Euler(rotation);
            }
            Transform pTransform = _lookAtGoParent.transform;
            Transform cTransform = _lookAtGoChild.transform;
            // The parent is moved onto the object. After LookAt the parent's forward axis points
            // at the target, and the object is temporarily parented to the tilted child.
            pTransform.position = transform.position;
            Transform oldParent = transform.parent;
            transform.parent = cTransform;

            pTransform.LookAt(targetPos);
            // With zero local position and rotation, the object takes the child's world pose. The
            // 90 degree X tilt maps the object's local +Y axis onto the parent's forward, so the
            // object's up axis ends up pointing at targetPos while its position stays where it
            // was.
            transform.localPosition = Vector3.zero;
            transform.localRotation = Quaternion.Euler(Vector3.zero);
            Vector3 pos = transform.position;
            Vector3 angle = transform.rotation.eulerAngles;

            // The original parent is restored first and the captured world pose re-applied
            // afterwards, because reparenting alone would keep a pose relative to the helper.
            transform.parent = oldParent;
            transform.position = pos;
            transform.rotation = Quaternion.Euler(angle);
        }

        //利用JSON工具克隆一个对象
        public static object clone(object src) {
            if (src == null) {
                return null;
            }
            // Deep copy by a JSON round trip: only what JsonUtil serialises survives, and the
            // result has src's runtime type rather than its declared type. The caller must cast
            // the returned object.
            string json = JsonUtil.toJson(src);
            return JsonUtil.toObject(json, src.GetType());
        }

        //获取屏幕截图
        public static byte[] getScreenShot() {
            // Captures the full screen as RGB with no mipmaps, reading whatever is in the active
            // render target at the moment of the call, and returns PNG-encoded bytes. The
            // Texture2D is not destroyed here.
            Texture2D tex = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
            tex.ReadPixels(new Rect(0, 0, Screen.width * 1f, Screen.height * 1f), 0, 0);
            tex.Apply();
            byte[] bytes = tex.EncodeToPNG();
            return bytes;
        }

        //得到来一定等级的宝石数量
        public static float getStoneLevelData(string name, int level) {
            // The name is passed through StringUtil.chgSpace before the empty check. A level of 0
            // returns 0 without any lookup.
            name = StringUtil.chgSpace(name);
            if (name == string.Empty || level == 0) {
                return 0;
            }
            // The level is looked up in the stone map under its string form, and the value is read
            // by reflection from the field named name plus "Stone". For example, "fire" at level 3
            // reads fireStone from entry "3" and casts it to float.
            StoneLevelXMLBean bean = (StoneLevelXMLBean)GameData.stoneLevelXMLMap.get(level + "");
            if (bean == null) {
                return 0;
            }
            return (float)ClassUtil.getFieldValue(bean, name + "Stone");
        }

        public static Vector3 WorldToUIPosition(Vector3 worldPos) {
            // Returns viewport coordinates from Camera.main: x and y run from 0 to 1 across the
            // visible area, and z is the distance from the camera.
            Vector3 vp = Camera.main.WorldToViewportPoint(worldPos);
            return vp;
        }

        public static Vector3 screenToUI(Vector3 screenPos) {
            Vector3 ui = new Vector3();
            // Expects viewport-style coordinates from 0 to 1. x is scaled to the reference width.
            // y is scaled to that width times the screen's height-to-width ratio and then negated,
            // so upward screen positions become negative UI y values.
            ui.x = screenPos.x * GameConstants.normalScreenW;
            ui.y = screenPos.y * ((float)Screen.height / (float)Screen.width * GameConstants.normalScreenW);
            ui.y = -1f * ui.y;
            return ui;
        }

        public static Vector3 GetWorldPos(Vector2 screenPos, float floorHeight = 0) {
            if (GameData.camera == null) {
                return Vector3.zero;
            }
            Vector3 small;
            float dis;
            // Casts a ray from GameData.camera through the screen point and intersects it with a
            // plane: z = 0 in 2D scenes, or y = floorHeight otherwise.
            Ray ray = GameData.camera.ScreenPointToRay(screenPos);

            if (TouchControl.instance.is2DScene) {
                dis = -ray.origin.z / ray.direction.z;
            } else {
                // Solves origin.y + dis * direction.y = floorHeight. For example, an origin at
                // height 10, a direction y of -0.5 and a floor of 0 give dis = 20.
                dis = -(ray.origin.y - floorHeight) / ray.direction.y;
            }
            small = ray.GetPoint(dis);
            return small;
        }

        //商店值上商品列表中得到一个ShopGoodsListBean
        public static ShopGoodsListBean getGoodsListBeanByID(string goodsID) {
            return (ShopGoodsListBean)GameData.shopGoodsListXMLMap.get(goodsID);
        }

        public static void shakeBuilding(GameObject go, float amount, float time) {
            if (go == null) {
                return;
            }
            Vector3 initVector = Vector3.zero;
            initVector.x = amount;
            // Shakes along X only, by the given amount, for the given time. Any tween already
            // running on the object itself is stopped first.
            iTween.Stop(go);
            iTween.ShakePosition(go, initVector, time);

            // In 2.5D mode the hierarchy's positions and scales are rounded to integers 0.05
            // seconds after the shake ends, undoing the fractional offsets left by iTween.
            if (GameData.is25D) {
                Events tempEvt = new Events();
                tempEvt.data.put("go", go);
                BatchManager.instance.addTask(tempEvt, animationComplete, time + 0.05f);
            }
        }

        public static void scaleAnimation(GameObject go, float wave) {
            float time = 0.2f;
            scaleAnimation(go, wave, time);
        }

        /// <summary>
        /// Pulses the scale up by a factor of 1 + wave and back again. For example, a wave of 0.1
        /// on an original scale of 1 grows to 1.1 over time and returns to 1 after a second time
        /// span, 2 * time in total.
        /// </summary>
        public static void scaleAnimation(GameObject go, float wave, float time) {
            if (go == null) {
                return;
            }
            Vector3 v;
            SaveData save = go.GetComponent<SaveData>();
            // When the object has no SaveData yet, this call only attaches the component and plays
            // no pulse; the pulse runs on later calls.
            if (save == null) {
                save = go.AddComponent<SaveData>();
            } else {
                // The first recorded scale is kept and reused, so repeated pulses always return to
                // the original size instead of compounding from a mid-pulse scale.
                if (!save.data.contains("oldLocalScale")) {
                    save.data.put("oldLocalScale", go.transform.localScale);
                }
                v = (Vector3)save.data.get("oldLocalScale");
                iTween.ScaleTo(go, iTween.Hash("scale", v * (1 + wave), "easetype", iTween.EaseType.easeInQuad,
                        "time", time, "delay", 0));
                // The return tween is delayed by one time span, so it starts when the grow tween
                // finishes.
                iTween.ScaleTo(go, iTween.Hash("scale", v, "easetype", iTween.EaseType.easeInQuad,
                        "time", time, "delay", time));

                if (GameData.is25D) {
                    Events tempEvt = new Events();
                    tempEvt.data.put("go", go);
                    // The 0.05 second margin puts the integer rounding just after both tweens have
                    // finished.
                    BatchManager.instance.addTask(tempEvt, animationComplete, time * 2 + 0.05f);
                }
            }
        }

        /// <summary>
        /// Scheduled callback for shakeBuilding and scaleAnimation. It expects the animated object
        /// under the key "go" in the event data, and logs and returns on missing data.
        /// </summary>
        private static void animationComplete(Events evt) {
            if (evt == null || evt.data == null) {
                Debug.Log("evt is null" + evt);
                return;
            }
            GameObject go = (GameObject)evt.data.get("go");
            if (go == null) {
                Debug.Log("go is null");
                return;
            }
            fromat2DTransform(go.transform);
        }

        //格式化整个Transform
        public static void fromat2DTransform(Transform transform) {
            // Rounds this transform and then each child. A child with children is rounded in the
            // loop and again by the recursive call, which leaves it unchanged because rounding
            // whole numbers has no effect.
            transform.localScale = format2DVector(transform.localScale);
            transform.localPosition = format2DVector(transform.localPosition);
            for (int i = 0, len = transform.childCount; i < len; i++) {
                Transform child = transform.GetChild(i);
                child.localScale = format2DVector(child.localScale);
                child.localPosition = format2DVector(child.localPosition);

                if (child.transform.childCount > 0) {
                    fromat2DTransform(child);
                }
            }
        }

        //格式化Vector3
        public static Vector3 format2DVector(Vector3 pos) {
            // Rounds each component to the nearest integer, for example (1.4, 2.6, -0.7) becomes
            // (1, 3, -1).
            pos.x = Mathf.RoundToInt(pos.x);
            pos.y = Mathf.RoundToInt(pos.y);
            pos.z = Mathf.RoundToInt(pos.z);
            return pos;
        }

        //根据角度得到3D XZ轴对应的方向
        public static Vector3 getAngleDir(float angle) {
            // Converts degrees to a unit direction on the XZ plane, measured from +Z toward +X: 0
            // gives (0, 0, 1) and 90 gives (1, 0, 0). y is always 0.
            float rad = angle / 180.0f * Mathf.PI;
            Vector3 dir = Vector3.zero;
            dir.x = Mathf.Sin(rad);
            dir.z = Mathf.Cos(rad);
            return dir;
        }

        //得到方向上一定距离后的位置
        public static Vector3 getDirDistancePos(Vector3 dir, float distance) {
            // Rescales dir to the given length. For example, dir (3, 0, 4) with distance 10 gives
            // magnitude 5, factor 2 and result (6, 0, 8). A distance of 0, or a zero-length dir,
            // returns dir unchanged rather than a zero vector.
            if (distance == 0) {
                return dir;
            }
            float moveMagnitude = dir.magnitude;
            if (moveMagnitude == 0) {
                return dir;
            }
            float f = distance / moveMagnitude;
            Vector3 pos = Vector3.zero;
            pos.x = f * dir.x;
            pos.y = f * dir.y;
            pos.z = f * dir.z;
            return pos;
        }

        //获取攻击动作在什么地方产生有效攻击
        public static float getAttackAniPercent(string aniName) {
            // Returns the configured fraction of the attack animation. A missing entry, or a value
            // outside the range greater than 0 up to 1, falls back to 0.8 and logs.
            AttackAniXMLBean bean = (AttackAniXMLBean)GameData.attackAniXMLMap.get(aniName);
            if (bean == null) {
                Debug.Log("没有找到攻击动作的时间百分比配置:" + aniName);
                return 0.8f;
            }
            if (bean.percent > 0 && bean.percent <= 1) {
                return bean.percent;
            }
            Debug.Log("没有找到攻击动作的时间百分比配置:" + aniName);
            return 0.8f;
        }

        //获取攻击动作目标范围的角度
        public static float getAttackAniAngle(string aniName) {
            AttackAniXMLBean bean = (AttackAniXMLBean)GameData.attackAniXMLMap.get(aniName);
            if (bean == null) {
                Debug.Log("没有找到攻击动作的扇形攻击区域配置:" + aniName);
                return GameConstants.maxLookAtAngle;
            }
            // Valid angles are greater than 0 and at most 180. Anything else, or a missing entry,
            // falls back to GameConstants.maxLookAtAngle.
            if (bean.angle > 0 && bean.angle <= 180) {
                return bean.angle;
            }
            Debug.Log("没有找到攻击动作的扇形攻击区域配置:" + aniName);
            return GameConstants.maxLookAtAngle;
        }

        //创建一个UI字动画效果
        public static void playUITextEffect(string str,Vector3 pos,float height,Transform followTransform,bool mustFront) {
            if (GameData.is25D) {
                // In 2.5D mode every effect is forced to z = 1, whatever depth the caller passed.
                pos.z = 1;
            }
            UITextEffectPlayer player = new UITextEffectPlayer();
            player.play(str,pos,height,followTransform,mustFront);
        }

        //在场景上播放UI字符，UI目前有些字符变大会显示不全,目前这个函数是公用的
        public static UINumberEffectPlayer playNumberEffect(string str,Vector3 pos,Transform followTransform,bool mustFront,float scale = 1) {
            if (GameData.is25D) {
                pos.z = 1;
            }
            int maxCount = 0;
            // Limits how many number effects can play at once. Normally the limit is 8. At low FPS
            // it is 3 + fpsPercent / 8, so an fpsPercent of 40 gives 8 and 16 gives 5. When the
            // limit is reached, null is returned and nothing plays.
            if (GameData.lowFPS) {
                maxCount = 3 + (int)(GameData.fpsPercent / 8);
            }else {
                maxCount = 8;
            }
            if (UINumberEffectPlayer.playerList.Count >= maxCount) {
                return null;
            }
            UINumberEffectPlayer number = new UINumberEffectPlayer();
            // The height argument is fixed at 0.7 for number effects. The scale defaults to 1.
            number.play(str,pos,0.7f,followTransform,mustFront,scale);
            return number;
        }

        //创造聊天云的效果
        public static ChatCloudEffectPlayer playChatCloudEffect(string str, Vector3 pos, Transform followTransfrom = null,float delay = 0) {
            if (GameData.is25D) {
                pos.z = 1;
            }
            // While the game is paused with a time scale of 0 no chat cloud is created, and
            // callers get null.
            if (Time.timeScale == 0) {//暂停后不显示聊天云
                return null;
            }
            ChatCloudEffectPlayer player = new ChatCloudEffectPlayer();
            player.play(str, pos, followTransfrom, delay);
            return player;
        }

        //获取一个2DSprite的宽度
        public static float getSpriteWidth(tk2dBaseSprite sprite) {
            if (sprite == null) {
                return 0;
            }
            // Extents are half-sizes, so doubling gives the full width of the sprite's bounds;
            // height below works the same way.
            return sprite.GetBounds().extents.x * 2;
        }

        //获取一个2DSprite的高度
        public static float getSpriteHeight(tk2dBaseSprite sprite) {
            if (sprite == null) {
                return 0;
            }
            return sprite.GetBounds().extents.y * 2;
        }

        //获取场景某一个sprite
        public static tk2dBaseSprite get2DSprite(GameObject go, string childName) {
            if (go == null) {
                return null;
            }
            // Searches go and all its descendants. An empty name, after chgSpace, returns the
            // first sprite in the array; otherwise the first sprite whose GameObject name matches
            // exactly is returned, or null if none matches.
            tk2dBaseSprite[] array = go.GetComponentsInChildren<tk2dBaseSprite>();
            if (array == null || array.Length == 0) {
                return null;
            }
            childName = StringUtil.chgSpace(childName);
            if (childName == string.Empty) {
                return array[0];
            }
            tk2dBaseSprite child = null;
            for (int i = 0;i<array.Length;i++) {
                child = array[i];
                if (child == null) {
                    continue;
                }
                if (child.gameObject.name == childName) {
                    return child;
                }
            }
            return null;
        }

        //获得当前城市的评价等级
        public static string getCityIsGood() {
            // Returns the constant "good" that getChatCloudMessage uses to pick a message list.
            return "good";
        }

        public static string getChatCloudMessage(string roleLibName,bool isKind) {
            // Looks up chat lines by role library name and picks one list by city level and the
            // isKind flag. With getCityIsGood returning "good", the lists used are bean.good when
            // isKind is false and bean.kingGood when it is true.
            ChatCloudBean bean = (ChatCloudBean)GameData.chatCloudXMLMap.get(roleLibName);
            if (bean == null) {
                return string.Empty;
            }
            string msg = string.Empty;
            int index;
            string level = getCityIsGood();
            List<string> chatList = null;

            if (!isKind) {
                if (level == "good") {
                    chatList = bean.good;
                }else if (level == "normal") {
                    chatList = bean.normal;
                }else if (level == "bad") {
                    chatList = bean.bad;
                }
            }else {
                if(level == "normal" || level == "good") {
                    chatList = bean.kingGood;
                }else if (level == "bad") {
                    chatList = bean.kingBad;
                }
            }

            if (chatList == null || chatList.Count == 0) {
                Debug.Log("chatList is null : " + roleLibName);
                return string.Empty;
            }
            // The random index is clamped into the range 0 to Count - 1, so the list access stays
            // in range whatever range MathUtil.random returns.
            index = (int)MathUtil.random(0, chatList.Count);
            index = index < 0 ? 0 : index;
            index = index > chatList.Count - 1? chatList.Count -1 : index;
            msg = chatList[index];

            // An empty chosen line is logged and returned as string.Empty, the same value returned
            // when no list is found.
            if (msg == string.Empty) {
                Debug.Log("msg is null : " + roleLibName);
                return string.Empty;
            }
            return msg;
        }

        //获取某场景建筑的种类
        public static string getBuildingKindName(GameObject go) {
            // Goes from the object's SaveData bean to its goods ID, then to the shop entry, and
            // takes the kind from that entry's libName. Any missing step gives string.Empty.
            string goodsID = GameUtil.getGoodsID(go);
            if (goodsID == string.Empty) {
                return string.Empty;
            }
            ShopGoodsListBean goodsListBean = (ShopGoodsListBean)GameData.shopGoodsListXMLMap.get(goodsID);
            if (goodsListBean == null) {
                return string.Empty;
            }
            return getBuildingKindName(goodsListBean.libName);
        }

        //从库名中获取某场景建筑的种类
        public static string getBuildingKindName(string libName) {
            libName = StringUtil.chgSpace(libName);
            string[] strs = null;
            // Takes the last path segment and returns the second underscore-separated part. For
            // example, "a/b/x_house_1" becomes "x_house_1", then "house". A name with no
            // underscore returns string.Empty.
            if(libName.IndexOf("/") >= 0) {
                strs = libName.Split('/');
                libName = strs[strs.Length - 1];
            }
            strs = libName.Split('_');
            if (strs.Length < 2) {
                return string.Empty;
            }

            return StringUtil.chgSpace(strs[1]);
        }

        //判断某一个物体是否在屏幕内
        public static bool isInScreen(Transform transform) {
            // A null transform returns false even when GameData.alwaysInScreen is set, because the
            // null check runs first.
            if (transform == null) {
                return false;
            }
            bool result = true;
            if (GameData.alwaysInScreen) {
                return true;
            }
            if (Camera.main == null) {
                return false;
            }
            Vector3 scPos = Camera.main.WorldToScreenPoint(transform.position);
            // A negative z means the point is behind the camera, so it counts as off screen
            // whatever its x and y are.
            if (scPos.z < 0) {
                result = false;
            }else {
                // The point must lie within the 50-pixel margin around the screen. For example, x
                // = -40 still counts as inside, but x = -60 does not.
                if (scPos.x > isInScreenW || scPos.x < isInScreenMinX || scPos.y > isInScreenH || scPos.y < isInScreenMinY) {
                    result = false;
                }
            }
            return result;
        }

        //通过MapID得到一个建筑物的信息
        public static SceneBuildingBean getBuildBean(string mapID) {
            // Always returns null; the mapID argument is not read.
            SceneBuildingBean bean = null;
            return bean;
        }

        //通过一个游戏对象得到建筑物的信息
        public static SceneBuildingBean getBuildBean(GameObject go) {
            SceneBuildingBean bean = null;
            if (go == null) {
                return null;
            }
            // Returns null when go has no SaveData; unlike scaleAnimation or disabledCollider,
            // this method never adds the component.
            SaveData save = go.GetComponent<SaveData>();
            if (save == null) {
                return null;
            }
            bean = (SceneBuildingBean)save.data.get("SceneBuildingBean");
            return bean;
        }

        //设置建筑物的信息
        public static void setBuildBean(GameObject go,SceneBuildingBean buildingBean) {
            SaveData save = null;
            if (go == null) {
                return;
            }
            // The bean is stored only when SaveData already exists, so objects without it are
            // silently ignored.
            save = go.GetComponent<SaveData>();
            if (save == null) {
                return;
            }
            save.data.put("SceneBuildingBean", buildingBean);
        }

        //通过一个游戏对象得到建筑物的编号
        public static string getGoodsID(GameObject go) {
            if (go == null) {
                Debug.Log("go is null");
                return string.Empty;
            }
            SaveData save = go.GetComponent<SaveData>();
            if (save == null) {
                return string.Empty;
            }
            SceneBuildingBean bean = (SceneBuildingBean)save.data.get("SceneBuildingBean");
            if (bean == null) {
                return string.Empty;
            }
            // The goods ID is passed through StringUtil.chgSpace, so callers compare it in that
            // form.
            return StringUtil.chgSpace(bean.goodsID);
        }

        //获得一个游戏对象的地图ID
        public static string getMapID(GameObject go) {
            // Returns the bean's mapID as stored; it is not passed through chgSpace.
            SceneBuildingBean bean = getBuildBean(go);
            if (bean == null) {
                return string.Empty;
            }
            return bean.mapID;
        }

        //根据动画库名称和级别查找ShopGoodsListBean对象
        public static ShopGoodsListBean getGoodsListBean(string libName,int level) {
            // Linear scan over all shop entries. It returns the first entry, in key-list order,
            // whose libName and level both match exactly.
            ArrayList keys = GameData.shopGoodsListXMLMap.getKeyList();
            if (keys == null || keys.Count == 0) {
                return null;
            }
            ShopGoodsListBean bean = null;
            for (int i = 0, len = keys.Count; i < len; i++) {
                bean = (ShopGoodsListBean)GameData.shopGoodsListXMLMap.get(keys[i]);
                if (bean == null) {
                    continue;
                }
                if (bean.libName == libName && bean.level == level) {
                    return bean;
                }
            }
            return null;
        }

        //根据编号查找ShopGoodsListBean对象
        public static ShopGoodsListBean getGoodsListBean(string goodsID) {
            // Scans every entry and compares goodsID exactly. Unlike getGoodsListBeanByID, it does
            // not rely on the map key being equal to the goods ID.
            ArrayList keys = GameData.shopGoodsListXMLMap.getKeyList();
            if (keys == null || keys.Count == 0) {
                return null;
            }
            ShopGoodsListBean bean = null;
            for (int i = 0, len = keys.Count; i < len; i++) {
                bean = (ShopGoodsListBean)GameData.shopGoodsListXMLMap.get(keys[i]);
                if (bean == null) {
                    continue;
                }
                if (bean.goodsID == goodsID) {
                    return bean;
                }
            }
            return null;
        }

        //得到一个游戏物体的动画组件
        public static tk2dSpriteAnimator getSpriteAnimation(GameObject go) {
            if (go == null)
                return null;
            tk2dSpriteAnimator animator = go.GetComponent<tk2dSpriteAnimator>();
            return animator;
        }

        //得到一个游戏物品下的某一个子对象的动画组件
        public static tk2dSpriteAnimator getSpriteAnimation(GameObject go,string childName) {
            if (go == null)
                return null;
            // Looks the child up by name with GameObjectUtil.findChild and reads the animator from
            // that child only.
            GameObject child = GameObjectUtil.findChild(go,childName);
            if (child == null)
                return null;
            tk2dSpriteAnimator animator = child.GetComponent<tk2dSpriteAnimator>();
            return animator;
        }

        //iPhone震动
        public static void shakePhone() {
            // Triggers the device's vibration through Unity's Handheld API.
            Handheld.Vibrate();
        }

        /// 禁用游戏物体的碰撞体 
        public static void disabledCollider(GameObject go) {
            // Colliders are "disabled" by shrinking them to zero size instead of turning the
            // component off. The original sizes are saved in SaveData so enabledCollider can
            // restore them.
            if (go == null || go.collider == null) {
                return;
            }
            SaveData save = go.GetComponent<SaveData>();
            if (save == null) {
                save = go.AddComponent<SaveData>();
            }
            Vector3 boxSize = go.collider.bounds.size;
            // A collider whose world bounds are already zero is treated as disabled, and nothing
            // is saved again, so the stored original sizes are not overwritten with zeros.
            if (boxSize == Vector3.zero) {
                return;
            }

            BoxCollider boxCollider = go.GetComponent<BoxCollider>();
            if (boxCollider != null && boxCollider.size != Vector3.zero) {
                save.data.put("BoxCollider.Size", boxCollider.size);
                boxCollider.size = Vector3.zero;
            }

            CharacterController characterController = go.GetComponent<CharacterController>();
            if (characterController != null && characterController.radius > 0 && characterController.height > 0) {
                // CharacterController radius and height are stored under keys that begin with
                // "Rigidbody". enabledCollider reads the same keys, so both methods must keep them
                // in step.
                save.data.put("Rigidbody.radius", characterController.radius);
                save.data.put("Rigidbody.height", characterController.height);
                characterController.radius = 0;
                characterController.height = 0;
            }
        }

        /// 开启游戏物体的碰撞体 
        public static void enabledCollider(GameObject go) {
            if (go == null || go.collider == null) {
                return;
            }
            SaveData save = go.GetComponent<SaveData>();
            if (save == null) {
                save = go.AddComponent<SaveData>();
            }
            // Returns early unless at least one size was saved by disabledCollider. Otherwise it
            // writes the saved box size and controller dimensions back.
            if (!save.data.contains("BoxCollider.Size") && !save.data.contains("Rigidbody.radius") && !save.data.contains("Rigidbody.height")) {
                return;
            }

            BoxCollider boxCollider = go.GetComponent<BoxCollider>();
            if (boxCollider != null) {
                // The saved values stay in SaveData after being restored, so a later enable
                // restores the same sizes again.
                Vector3 boxSize = (Vector3)save.data.get("BoxCollider.Size");
                boxCollider.size = boxSize;
            }

            CharacterController characterController = go.GetComponent<CharacterController>();
            if (characterController != null) {
                float radius = (float)save.data.get("Rigidbody.radius");
                float height = (float)save.data.get("Rigidbody.height");
                characterController.radius = radius;
                characterController.height = height;
            }
        }

        //返回一个范围对象的占格信息
        public static Rect getBoundsGrid(GameObject go,bool isBig = false) {
            // Returns the collider's footprint in grid cells on the XZ plane. Width and height are
            // counted in cells, and x and y are the cell offsets from the walkable range's origin.
            Rect result = new Rect();
            if (go == null) {
                return result;
            }
            Rect range = GameData.sceneWalkableRange;
            //减掉父级的原点偏移
            float cellWidth = isBig ? GameConstants.bigCellWidth : GameConstants.cellWidth;

            Collider collider = go.GetComponent<Collider>();
            if (collider == null) {
                return result;
            }
            Bounds b = collider.bounds;
            result.width = Mathf.Abs(b.min.x - b.max.x) / cellWidth;
            result.height = Mathf.Abs(b.min.z - b.max.z) / cellWidth;
            // Rounds the size up to whole cells and forces at least 1. For example, bounds 2.3
            // wide with a cellWidth of 1 take 3 cells, and a 0.0 width becomes 1.
            result.width = result.width > (int)result.width ? (int)result.width + 1 : result.width;
            result.height = result.height > (int)result.height ? (int)result.height + 1 : result.height;
            if (result.width <= 0) {
                result.width = 1;
            }
            if (result.height <= 0) {
                result.height = 1;
            }
            // Offsets use the absolute distance from the range origin, rounded to the nearest
            // cell. For example, min.x 5.4 with range.x 0 gives x = 5.
            result.x = Mathf.Abs(b.min.x - range.x) / cellWidth;
            result.y = Mathf.Abs(b.min.z - range.y) / cellWidth;
            result.x = Mathf.Round(result.x);
            result.y = Mathf.Round(result.y);
            return result;
        }

        //返回一个寻址格的世界坐标
        public static Vector3 getWalkableWorldPos(int x,int y,bool isBig = false) {
            float cellWidth;
            if (isBig) {
                cellWidth = GameConstants.bigCellWidth;
            }else {
                cellWidth = GameConstants.cellWidth;
            }
            Vector3 result = Vector3.zero;
            // Returns the centre of cell (x, y) on the XZ plane. For example, a cellWidth of 1 and
            // cell (2, 3) give range origin plus (2.5, 3.5), with y = 0.
            result.x = GameData.sceneWalkableRange.x + cellWidth * (x + 0.5f);
            result.z = GameData.sceneWalkableRange.y + cellWidth * (y + 0.5f);
            return result;
        }

        //返回一个物体可以寻址的格子范围
        public static Rect getWalkableRange(GameObject go,bool isBig = false) {
            float x, y, w, h;
            int rows;
            float cellWidth;
            if (isBig) {
                cellWidth = GameConstants.bigCellWidth;
                rows = (int)(GameConstants.bigSceneWidth / cellWidth);
            } else {
                cellWidth = GameConstants.cellWidth;
                // The cell-count limit is pathGridRows divided by cellWidth here, and
                // bigSceneWidth divided by the big cell width in the other branch. The same limit
                // caps both axes.
                rows = (int)(GameConstants.pathGridRows / cellWidth);//整个场景横格子数
            }
            //全部按照未旋转状态产生可寻址格子
            Rect grid = getBoundsGrid(go, isBig);
            x = grid.x;
            y = grid.y;
            h = grid.height;
            w = grid.width;
            int xx = (int)(x);
            int yy = (int)(y);
            // Converts the footprint to start and end indices, clamps the start to 0 and the end
            // to the row limit, and keeps at least one cell. For example, x 5 with width 3 gives 5
            // to 8, width 3. If clamping makes the end no greater than the start, the end is
            // bumped by 1.
            int wth = (int)(x + w);
            int hth = (int)(y + h);
            xx = xx < 0 ? 0 : xx;
            yy = yy < 0 ? 0 : yy;
            wth = wth > rows ? rows : wth;
            hth = hth > rows ? rows : hth;
            wth = wth <= xx ? wth + 1 : wth;
            hth = hth <= yy ? hth + 1 : hth;
            grid.x = xx;
            grid.y = yy;
            grid.width = wth - xx;
            grid.height = hth - yy;
            return grid;
        }

        #region 摄像机

        //主城场景摄像机，以玩家为原点
        public static void startFirstPersonCamera(Rect moveRange) {
            FollowTarget follow = GameData.followTarget;
            Vector3 v1 = new Vector3(GameData.minGrid.x, 0, GameData.minGrid.y);
            Vector3 v2 = new Vector3(GameData.maxGrid.x, 0, GameData.maxGrid.y);
            // The camera target is placed at the midpoint of minGrid and maxGrid on the XZ plane,
            // and the follow target 1 unit above it.
            Vector3 min = v1 + (v2 - v1) / 2;
            min.y = 0;
            GameData.cameraTarget.transform.position = min;
            min.y = 1;
            GameData.followTarget.transform.position = min;
            GameData.followTarget.transform.rotation = Quaternion.Euler(Vector3.zero);
            // The camera is moved to a free position that AStarManager.findSpace picks near its
            // current position, using radius argument 2.
            min = AStarManager.instance.findSpace(GameData.camera.transform.position,2f,Vector3.zero);
            GameData.camera.transform.position = min;
            GameData.cameraTarget.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
            
            float dis = 3;
            float height = 1;
            TouchControl.instance.setCameraKind(GameConstants.CameraPerspective);
            TouchControl.instance.is2DScene = false;
            TouchControl.instance.setCameraDH(dis, height, 1);
            TouchControl.instance.setHeightPercent(0.5f);

            // First-person mode locks camera movement and zoom, disables scroll-view dragging and
            // stops following the target.
            TouchControl.instance.setMoveEnable(false);
            TouchControl.instance.setCameraToPosition();
            TouchControl.instance.setMoveRange(moveRange);     //设置摄影机镜头区域
            TouchControl.instance.setMaxDistance(true);     //控制镜头的距离
            TouchControl.instance.setZoomEnabled(false);   //阻止缩放
            TouchControl.instance.setScrollViewDragEnabled(false, false, new Rect(0, 0, 0, 0));
            follow.stopFollow();
        }

        //主城场景摄像机，以玩家为原点
        public static void startThirdPersonCamera(Rect moveRange,float distance,float height) {
            FollowTarget follow = GameData.followTarget;
            Vector3 v1 = new Vector3(GameData.minGrid.x,0,GameData.minGrid.y);
            Vector3 v2 = new Vector3(GameData.maxGrid.x,0,GameData.maxGrid.y);
            Vector3 min = v1 + (v2 - v1) / 2;
            min.y = 0;
            GameData.cameraTarget.transform.position = min;
            min.y = 1;
            GameData.followTarget.transform.position = min;
            GameData.followTarget.transform.rotation = Quaternion.Euler(Vector3.zero);
            GameData.cameraTarget.transform.rotation = Quaternion.Euler(new Vector3(0,0,0));

            TouchControl.instance.setCameraKind(GameConstants.CameraPerspective);
            TouchControl.instance.is2DScene = false;
            TouchControl.instance.setCameraDH(distance,height,1);
            TouchControl.instance.setHeightPercent(0.5f);

            // Third-person mode uses the caller's distance and height, allows movement and zoom,
            // and starts following. The setup is otherwise the same as startFirstPersonCamera,
            // except that the camera is not moved to a free space.
            TouchControl.instance.setMoveEnable(true);
            TouchControl.instance.setCameraToPosition();
            TouchControl.instance.setMoveRange(moveRange);     //设置摄影机镜头区域
            TouchControl.instance.setMaxDistance(true);     //控制镜头的距离
            TouchControl.instance.setZoomEnabled(true);   //允许缩放
            TouchControl.instance.setScrollViewDragEnabled(false,false,new Rect(0,0,0,0));
            follow.startFollow();
        }
        #endregion

        //获取建筑物的血量信息
        public static int getBuildingHP(string goodsID,int level) {
            ShopGoodsListBean goodsListBean = (ShopGoodsListBean)GameData.shopGoodsListXMLMap.get(goodsID);
            if (goodsListBean == null) {
                Debug.Log("goodsListBean is null, goodsID:" + goodsID);
                return 0;
            }
            // A level of 0 or below is treated as level 1. HP is the shop entry's base hp scaled
            // by 1 + hpAdd for that level, so hp 1000 with hpAdd 0.25 gives 1250, truncated to an
            // int.
            level = level <= 0 ? 1 : level;
            BuildingLevelUpXMLBean buildingLevelUpBean = (BuildingLevelUpXMLBean)GameData.buildingLevelUpXMLMap.get(level + "");
            if (buildingLevelUpBean == null) {
                Debug.Log("buildingLevelUpBean is null, level:" + level);
                return 0;
            }
            int hp = (int)(goodsListBean.hp * (1f + buildingLevelUpBean.hpAdd));
            return hp;
        }

        //获取游戏可以显示的屏幕宽度
        public static float getGameScreenWidth() {
            float clientScr = (float)Screen.width / (Screen.height);
            float fitScr = GameConstants.normalScreenW / GameConstants.normalScreenH;
            float screenWidth = GameConstants.normalScreenW;
            // Only screens wider than the reference aspect grow the width; narrower or equal
            // screens keep the reference width. For example, with a 960 by 640 reference, a 2:1
            // screen gives 2 * 640 = 1280.
            if (clientScr > fitScr) {
                float height = GameConstants.normalScreenH;
                screenWidth = clientScr * height;
            }
            return screenWidth;
        }

        //根据一个点，范围，和力指数增加这个范围内3D物体的爆炸物理效果
        public static void explosion(Vector3 explosionPos,float radius,float power) {
            foreach (Collider col in Physics.OverlapSphere(explosionPos, radius)) {
                if (col == null) {
                    continue;
                }
                if (col.rigidbody == null) {
                    continue;
                }
                // Applies an impulse that falls off over the radius, with no upward modifier.
                // Colliders without a Rigidbody are skipped.
                col.rigidbody.AddExplosionForce(power, explosionPos, radius, 0, ForceMode.Impulse);
            }
        }

        //寻找某一点一定长度内可以行走的格子
        public static void searchRangePath(Vector3 pos,int searchLength,Dispatcher.Method method) {
            // When mainTick is null the request is dropped and the callback is never invoked.
            if (Main.instance.mainTick != null) {
                Main.instance.mainTick.searchRangePath(pos,searchLength,method);
            }
        }

        //模拟抛物线？
        public static float[] simulateGravitySplitTime() {
            // Returns a symmetric 10-entry timing table that rises and then mirrors back down.
            // getSinPath uses only its length, 10, as the number of path points.
            float[] result = new float[10];
            result[0] = 0;
            result[1] = 0.07f;
            result[2] = 0.1f;
            result[3] = 0.15f;
            result[4] = 0.18f;
            result[5] = result[4];
            result[6] = result[3];
            result[7] = result[2];
            result[8] = result[1];
            result[9] = result[0];
            return result;
        }

        //抛物线的路线根据参数
        public static Vector3[] getSinPath(Vector3 srcPos,Vector3 destPos,float height,bool isHalf) {
            Vector3[] path = null;
            float[] sinPath = GameData.sinPath;
            float arc;
            float arc2;
            int POINTNUM = simulateGravitySplitTime().Length;
            // The sine table is kept in GameData and rebuilt only when it is missing, its length
            // differs from the point count, or it was built for the other arc mode.
            if (sinPath == null || sinPath.Length != POINTNUM || _sinPathIsHalf != isHalf) {
                sinPath = new float[POINTNUM];
                arc2 = Mathf.PI / 2;
                if (isHalf) {
                    arc = Mathf.PI / 2;
                    arc2 = arc;
                }else {
                    arc = Mathf.PI;
                }
                // Full arc: sin goes from 0 to pi in 9 steps of pi/9, so the path starts and ends
                // at the straight line and peaks near the middle. Half arc: sin goes from pi/2 to
                // pi in steps of pi/18, so the path starts at full height and descends to the line
                // at the end.
                float add = arc / (POINTNUM - 1);
                for (int i = 0;i< POINTNUM;i++) {
                    if (isHalf) {
                        sinPath[i] = Mathf.Sin(arc2 + i * add);
                    }else {
                        sinPath[i] = Mathf.Sin(i * add);
                    }
                }
                GameData.sinPath = sinPath;
                _sinPathIsHalf = isHalf;
            }
            float dis_X = destPos.x - srcPos.x;
            float dis_Y = destPos.y - srcPos.y;
            float dis_Z = destPos.z - srcPos.z;
            // The straight line from src to dest is split into POINTNUM - 1 equal steps, and the
            // sine table times height is added to y only.
            float s_x = dis_X / (POINTNUM - 1);
            float s_y = dis_Y / (POINTNUM - 1);
            float s_z = dis_Z / (POINTNUM - 1);
            Vector3 v;
            path = new Vector3[POINTNUM];
            for (int i = 0;i < POINTNUM;i++) {
                v = new Vector3();
                v.x = srcPos.x + s_x * i;
                // For example, src (0, 0, 0), dest (9, 0, 0) and height 2 in full-arc mode put
                // point 4 at x = 4 and y = 2 * sin(4 * pi / 9), about 1.97. The first and last
                // points sit on src and dest.
                v.y = srcPos.y + s_y * i + sinPath[i] * height;
                v.z = srcPos.z + s_z * i;
                path[i] = v;
            }
            return path;
        }
    }
}
