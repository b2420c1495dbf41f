/*
 * Pet animation states IDLE, STAND, RUN, SKILL, JUMP and ATTACK, numbered 0 to 5.
 */
using UnityEngine;

public enum Pet_Anim {
	IDLE,STAND,RUN,SKILL,JUMP,ATTACK
};
