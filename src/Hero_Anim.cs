/// <summary>
/// Animation states for heroes, from idle through death, revival and win, plus five more states.
/// </summary>
public enum Hero_Anim { 
	IDLE,STAND,RUN,JUMP,ATTACK,BLOCK,EVADE,HURT,SKILL,SKILL_ATTACK,CAST,DEAD,RELIVE,WIN,
	PI_LAO,YUN_XUAN,MA_BI,BING_DONG,NIAN_ZHOU,
};
