/// <summary>
/// 战斗音效
/// </summary>
public enum BattleSE {
	/// <summary>
	/// Start is 0 and Rage is 6. The trailing comma is allowed, and a new member goes at the end so
	/// the others keep their numbers.
	/// </summary>
	Start,Win,Lose,Weapon,Hit,Skill,Rage,
}
