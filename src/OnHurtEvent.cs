using UnityEngine;

/// <summary>
/// 怪物受伤事件：受伤的对象、当前血量、最大血量
/// </summary>
public delegate void OnHurtEvent(GameObject self, float currentHp, float maxHp);
