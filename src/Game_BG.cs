/*
 * Background choices for UI screens. COUNT equals the number of Mission entries, which is 11.
 */
using UnityEngine;

/// <summary>
/// 用户操作界面的背景图
/// </summary>
public enum Game_BG {
	Mission_0,
	Mission_1,
	Mission_2,
	Mission_3,
	Mission_4,
	Mission_5,
	Mission_6, 
	Mission_7,
	Mission_8,
	Mission_9,
	Mission_10,
	
	COUNT
}
