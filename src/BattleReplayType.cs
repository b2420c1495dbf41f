/*
 * Kinds of battle replay: COM, PURGATORY, ARENA and MATCH, numbered 0 to 3.
 */
using UnityEngine;

public enum BattleReplayType{
	COM,PURGATORY,ARENA,MATCH
}
