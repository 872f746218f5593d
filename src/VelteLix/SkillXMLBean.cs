/*
 * Holds one skill definition as typed fields that init fills from twenty-eight positional strings,
 * choosing chgString, chgInt, chgFloat or chgBool by each field's type.
 */
namespace VelteLix 
{
	public class SkillXMLBean
	{
		
		public  string skillName;		
		
		
		public  string skillID;		
		
		
		public  string heroKind;		
		
		
		public  int unlockLevel;		
		
		
		public  int unlockMoney;		
		
		
		/// <summary>
		/// clickSceneToPlay, isShake and canAttackFly are this record's three flags, each read with
		/// chgBool.
		/// </summary>
		public  bool clickSceneToPlay;		
		
		
		public  bool isShake;		
		
		
		/// <summary>
		/// delay, armsSpeed, moveRange, armsRange and backWardsForce are float fields and can hold
		/// fractions.
		/// </summary>
		public  float delay;		
		
		
		public  bool canAttackFly;		
		
		
		public  string arms;		
		
		
		public  float armsSpeed;		
		
		
		public  string armsMoveKind;		
		
		
		public  float moveRange;		
		
		
		public  float armsRange;		
		
		
		public  float backWardsForce;		
		
		
		public  string attackEffect;		
		
		
		public  string skillAttackSound;		
		
		
		public  string attackedEffect;		
		
		
		public  string skillAttackedSound;		
		
		
		public  string baseSkill;		
		
		
		public  string attackRoleSound;		
		
		
		public  string attackBuildingSound;		
		
		
		/// <summary>
		/// Of the five stone values, hurtStone and hpStone are ints read with chgInt while
		/// timeStone, speedStone and rangeStone are floats; StoneLevelXMLBean stores all five as
		/// floats, so code combining the two records converts between the types.
		/// </summary>
		public  float timeStone;		
		
		
		public  int hurtStone;		
		
		
		public  float speedStone;		
		
		
		public  float rangeStone;		
		
		
		public  int hpStone;		
		
		
		public  string icon;		
		
		

		
		/// <summary>
		/// The constructor leaves every field at null, 0 or false; init must be called to populate
		/// the record.
		/// </summary>
		public SkillXMLBean()
		{
			
		}


       /// <summary>
       /// Positional and all string-typed, so a caller passing arguments in another order still
       /// compiles but fills the wrong fields; parameters shadow fields, which is why each line
       /// uses this.
       /// </summary>
       public void init(string skillName, string skillID, string heroKind, string unlockLevel, string unlockMoney, string clickSceneToPlay, string isShake, string delay, string canAttackFly, string arms, string armsSpeed, string armsMoveKind, string moveRange, string armsRange, string backWardsForce, string attackEffect, string skillAttackSound, string attackedEffect, string skillAttackedSound, string baseSkill, string attackRoleSound, string attackBuildingSound, string timeStone, string hurtStone, string speedStone, string rangeStone, string hpStone, string icon){ 
		
	  
		  this.skillName = StringUtil.chgString(skillName);
	  
		  
		  this.skillID = StringUtil.chgString(skillID);
	  
		  
		  this.heroKind = StringUtil.chgString(heroKind);
	  
		  
		  this.unlockLevel = StringUtil.chgInt(unlockLevel);
	  
		  
		  this.unlockMoney = StringUtil.chgInt(unlockMoney);
	  
		  
		  this.clickSceneToPlay = StringUtil.chgBool(clickSceneToPlay);
	  
		  
		  this.isShake = StringUtil.chgBool(isShake);
	  
		  
		  this.delay = StringUtil.chgFloat(delay);
	  
		  
		  this.canAttackFly = StringUtil.chgBool(canAttackFly);
	  
		  
		  this.arms = StringUtil.chgString(arms);
	  
		  
		  this.armsSpeed = StringUtil.chgFloat(armsSpeed);
	  
		  
		  this.armsMoveKind = StringUtil.chgString(armsMoveKind);
	  
		  
		  this.moveRange = StringUtil.chgFloat(moveRange);
	  
		  
		  this.armsRange = StringUtil.chgFloat(armsRange);
	  
		  
		  this.backWardsForce = StringUtil.chgFloat(backWardsForce);
	  
		  
		  this.attackEffect = StringUtil.chgString(attackEffect);
	  
		  
		  this.skillAttackSound = StringUtil.chgString(skillAttackSound);
	  
		  
		  this.attackedEffect = StringUtil.chgString(attackedEffect);
	  
		  
		  this.skillAttackedSound = StringUtil.chgString(skillAttackedSound);
	  
		  
		  this.baseSkill = StringUtil.chgString(baseSkill);
	  
		  
		  this.attackRoleSound = StringUtil.chgString(attackRoleSound);
	  
		  
		  this.attackBuildingSound = StringUtil.chgString(attackBuildingSound);
	  
		  
		  this.timeStone = StringUtil.chgFloat(timeStone);
	  
		  
		  this.hurtStone = StringUtil.chgInt(hurtStone);
	  
		  
		  this.speedStone = StringUtil.chgFloat(speedStone);
	  
		  
		  this.rangeStone = StringUtil.chgFloat(rangeStone);
	  
		  
		  this.hpStone = StringUtil.chgInt(hpStone);
	  
		  
		  this.icon = StringUtil.chgString(icon);
	  
	  
        }
	}
	
}
