/*
 * Holds one row with a map button name, an id, a name, two int columns (hp and money) and three
 * file names, all filled from string cells by init.
 */
namespace VelteLix {
    using UnityEngine;

    public class BarrierXMLBean {
        public string mapButtonName;
        public string id;
        public string name;
        public int hp;
        public int money;
        public string pathFileName;
        public string sceneFileName;
        public string waveFileName;

        /// <summary>
        /// id stays a string through chgString, whereas ChatCloudXMLBean converts its id with
        /// chgInt.
        /// </summary>
        public void init(string mapButtonName, string id, string name, string hp, string money, string pathFileName, string sceneFileName, string waveFileName) {
            this.mapButtonName = StringUtil.chgString(mapButtonName);
            this.id = StringUtil.chgString(id);
            this.name = StringUtil.chgString(name);
            this.hp = StringUtil.chgInt(hp);
            this.money = StringUtil.chgInt(money);
            this.pathFileName = StringUtil.chgString(pathFileName);
            this.sceneFileName = StringUtil.chgString(sceneFileName);
            this.waveFileName = StringUtil.chgString(waveFileName);
        }
    }
}
