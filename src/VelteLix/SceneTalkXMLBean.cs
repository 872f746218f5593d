/*
 * Holds one scene-talk step as typed fields, filled from text by init through StringUtil
 * conversions chosen by each field's type; the class only stores the values and acts on none of
 * them.
 */
using System;



namespace VelteLix 
{
	public class SceneTalkXMLBean
	{
		
		/// <summary>
		/// Index and talkStep come through chgInt and hold numbers, while sceneID and the other ID
		/// fields stay text and compare as strings.
		/// </summary>
		public  int Index;		
		
		
		public  string sceneID;		
		
		
		public  int talkStep;		
		
		
		public  string touchOffCondition;		
		
		
		public  string operationKind;		
		
		
		public  string roleID;		
		
		
		/// <summary>
		/// waitTime, followSkillCDTime and effectPlayTime are float fields that can hold fractions,
		/// whereas followSkillLevel, createRoleXMLCharID and createRoleHP are ints read with
		/// chgInt.
		/// </summary>
		public  float waitTime;		
		
		
		public  string followID;		
		
		
		public  string followNearID;		
		
		
		public  string followSkill;		
		
		
		public  float followSkillCDTime;		
		
		
		public  int followSkillLevel;		
		
		
		public  string FindZombieNewID;		
		
		
		public  string FindZombieTargetID;		
		
		
		public  string changeTag;		
		
		
		public  string setPosTargetID;		
		
		
		public  string moveTargetID;		
		
		
		public  string createRoleID;		
		
		
		public  int createRoleXMLCharID;		
		
		
		public  int createRoleHP;		
		
		
		public  string createRoleLibPath;		
		
		
		public  string createRolePosTargetID;		
		
		
		public  string turnToRoleID;		
		
		
		public  string aniName;		
		
		
		/// <summary>
		/// aniLoop is the only flag in this record and is read with chgBool.
		/// </summary>
		public  bool aniLoop;		
		
		
		public  string effectLibPath;		
		
		
		public  float effectPlayTime;		
		
		
		public  string soundLibPath;		
		
		
		public  string chatMessage;		
		
		
		public  string chatAniName;		
		
		

		
		/// <summary>
		/// The constructor is empty, so every field stays null, 0 or false until init assigns it.
		/// </summary>
		public SceneTalkXMLBean()
		{
			
		}


       /// <summary>
       /// Takes thirty string arguments in declaration order; because they share one type the
       /// compiler cannot catch a swapped pair, so any change to the field list must be mirrored in
       /// every caller. Parameter names shadow the fields, hence the this prefix on each
       /// assignment.
       /// </summary>
       public void init(string Index, string sceneID, string talkStep, string touchOffCondition, string operationKind, string roleID, string waitTime, string followID, string followNearID, string followSkill, string followSkillCDTime, string followSkillLevel, string FindZombieNewID, string FindZombieTargetID, string changeTag, string setPosTargetID, string moveTargetID, string createRoleID, string createRoleXMLCharID, string createRoleHP, string createRoleLibPath, string createRolePosTargetID, string turnToRoleID, string aniName, string aniLoop, string effectLibPath, string effectPlayTime, string soundLibPath, string chatMessage, string chatAniName){ 
		
	  
		  this.Index = StringUtil.chgInt(Index);
	  
		  
		  // Every text field here goes through chgString, as in the other record classes, so a
		  // change to chgString affects all of them alike.
		  this.sceneID = StringUtil.chgString(sceneID);
	  
		  
		  this.talkStep = StringUtil.chgInt(talkStep);
	  
		  
		  this.touchOffCondition = StringUtil.chgString(touchOffCondition);
	  
		  
		  this.operationKind = StringUtil.chgString(operationKind);
	  
		  
		  this.roleID = StringUtil.chgString(roleID);
	  
		  
		  this.waitTime = StringUtil.chgFloat(waitTime);
	  
		  
		  this.followID = StringUtil.chgString(followID);
	  
		  
		  this.followNearID = StringUtil.chgString(followNearID);
	  
		  
		  this.followSkill = StringUtil.chgString(followSkill);
	  
		  
		  this.followSkillCDTime = StringUtil.chgFloat(followSkillCDTime);
	  
		  
		  this.followSkillLevel = StringUtil.chgInt(followSkillLevel);
	  
		  
		  this.FindZombieNewID = StringUtil.chgString(FindZombieNewID);
	  
		  
		  this.FindZombieTargetID = StringUtil.chgString(FindZombieTargetID);
	  
		  
		  this.changeTag = StringUtil.chgString(changeTag);
	  
		  
		  this.setPosTargetID = StringUtil.chgString(setPosTargetID);
	  
		  
		  this.moveTargetID = StringUtil.chgString(moveTargetID);
	  
		  
		  this.createRoleID = StringUtil.chgString(createRoleID);
	  
		  
		  this.createRoleXMLCharID = StringUtil.chgInt(createRoleXMLCharID);
	  
		  
		  this.createRoleHP = StringUtil.chgInt(createRoleHP);
	  
		  
		  this.createRoleLibPath = StringUtil.chgString(createRoleLibPath);
	  
		  
		  this.createRolePosTargetID = StringUtil.chgString(createRolePosTargetID);
	  
		  
		  this.turnToRoleID = StringUtil.chgString(turnToRoleID);
	  
		  
		  this.aniName = StringUtil.chgString(aniName);
	  
		  
		  this.aniLoop = StringUtil.chgBool(aniLoop);
	  
		  
		  this.effectLibPath = StringUtil.chgString(effectLibPath);
	  
		  
		  this.effectPlayTime = StringUtil.chgFloat(effectPlayTime);
	  
		  
		  this.soundLibPath = StringUtil.chgString(soundLibPath);
	  
		  
		  this.chatMessage = StringUtil.chgString(chatMessage);
	  
		  
		  this.chatAniName = StringUtil.chgString(chatAniName);
	  
        }
	}
	
}
