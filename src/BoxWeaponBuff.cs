/*
 * Holds one weapon buff: player name, weapon id, name and type, and a duration. Each public
 * property reads and writes its private field with no checks.
 */
using System;


public class BoxWeaponBuff
{
    public String PlayerName { get; set; }
    private int weaponId;
    private string ModelName;
    private string weaponName;

    private string weaponType;

    public int WeaponId
    {
        get { return weaponId; }
        set { weaponId = value; }
    }
    public string WeaponName
    {
        get { return weaponName; }
        set { weaponName = value; }
    }
    /// <summary>
    /// No unit or range is enforced, so zero or negative values are stored as given.
    /// </summary>
    private int durationTime;

    public int DurationTime
    {
        get { return durationTime; }
        set { durationTime = value; }
    }
    public string WeaponType
    {
        get { return weaponType; }
        set { weaponType = value; }
    }


}
