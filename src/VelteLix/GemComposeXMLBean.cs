/*
 * Holds one gem compose row: the strings ID and GemType, the ints GemNumber, GemLevel and money,
 * and six floats, all converted from strings by init.
 */
namespace VelteLix {
    using UnityEngine;

    public class GemComposeXMLBean {
        public string ID;
        public string GemType;
        public int GemNumber;
        public int GemLevel;
        public float FireGem;
        public float RangeGem;
        public float ClipGem;
        public float AimGem;
        /// <summary>
        /// TrueProbability and DisplayProbability are separate columns parsed independently, so
        /// nothing here keeps them equal.
        /// </summary>
        public float TrueProbability;
        public float DisplayProbability;
        public int money;

        /// <summary>
        /// The parameters copy the field names exactly, capitals included, so each assignment
        /// relies on this. to reach the field.
        /// </summary>
        public void init(string ID, string GemType, string GemNumber, string GemLevel, string FireGem, string RangeGem, string ClipGem, string AimGem, string TrueProbability, string DisplayProbability, string money) {
            this.ID = StringUtil.chgString(ID);
            this.GemType = StringUtil.chgString(GemType);
            this.GemNumber = StringUtil.chgInt(GemNumber);
            this.GemLevel = StringUtil.chgInt(GemLevel);
            this.FireGem = StringUtil.chgFloat(FireGem);
            this.RangeGem = StringUtil.chgFloat(RangeGem);
            this.ClipGem = StringUtil.chgFloat(ClipGem);
            this.AimGem = StringUtil.chgFloat(AimGem);
            this.TrueProbability = StringUtil.chgFloat(TrueProbability);
            this.DisplayProbability = StringUtil.chgFloat(DisplayProbability);
            this.money = StringUtil.chgInt(money);
        }
    }
}
