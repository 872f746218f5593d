/// <summary>
/// Main type of a boutique or lucky wheel prize (the MainType column): money and experience that
/// raise the character, a weapon, a skill, an innate talent, or a character to unlock.
/// </summary>
public enum BuyMainType
{
	Character = 1,
	Weapon = 3,
	Skill = 4,
	Innate = 5,
	Role = 6,
}
